/*
 * Keeps the header of a medicine-return voucher and drives the rest of the voucher from it. Most
 * setters store a value and pass the property name to FirePropertyChanges. The branch for that
 * name reads the owning view model's body lines, charges and deductions, payments, footer and
 * master lists, then writes derived values back. It often does so by assigning other header
 * properties, so one change chains into further branches. Master records come through the
 * ListHelper and MasterPropertiesHelper created in the constructor, and most helper methods below
 * are called only from those branches.
 */
using PrivoLia.HospitalManagementModel;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.Constants;
using System.Collections.Generic;
using TalleTor.DataModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Header of the medicine-return voucher. Every setter that calls FirePropertyChanges both
    /// notifies bindings and runs the matching branch there. Assigning a header value can therefore
    /// rewrite body lines, charges, payments, footer and other header fields.
    /// </summary>
    public class HSPMedicinesReturnsNewHeaderData : HSPPatientBasicInfoData, INotifyPropertyChanged
    {
        /// <summary>
        /// Helper used here for the server date, exchange rates and the agent's parent record.
        /// GetCurrencyProperties creates its own ListHelper instead of using this one.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// The owning view model. Branches reach the body, charges, payments, footer and master
        /// lists only through it. Some reads go through its _headerData rather than through this
        /// object: CRS in its branch, the date in both disc structure passes, and the party in
        /// GetPartyWiseCurrencies. Those reads see whichever header the view model currently holds.
        /// </summary>
        private HSPMedicinesReturnsViewModel _viewModel;

        /// <summary>
        /// Source of the address, registration, bank, preference and balance records, each looked
        /// up by a master Id. The Set...Data methods read members of what it returns without null
        /// checks, so each lookup must return an object, even for an Id of 0.
        /// </summary>
        private MasterPropertiesHelper _mph;

        /// <summary>
        /// Needs the owning view model. The change branches read its body, charges and payments
        /// collections, its footer and its master lists, so it must be set before any header
        /// property changes.
        /// </summary>
        public HSPMedicinesReturnsNewHeaderData(
            HSPMedicinesReturnsViewModel viewModel)
        {
            // Field initializers have already run by this point. They filled every master
            // reference with a fresh instance and the dates with DateTime.Now by writing the
            // fields directly, so no FirePropertyChanges branch has run yet.
            lh = new ListHelper();
            // Nothing in this constructor triggers a branch. Storing the view model here matters
            // for the first property set after construction, because every branch reads it.
            _viewModel = viewModel;

            // One helper per header, reused by every address, registration, bank, preference and
            // balance lookup in the branches.
            _mph = new MasterPropertiesHelper();

            var serverDate = lh.GetServerDate();
            // The date is assigned to the field, not the property. The Date branch, with its
            // repricing and exchange rate fetch, therefore does not run during construction. The
            // server date replaces the DateTime.Now default, so the voucher date follows the
            // server clock.
            date = serverDate;
        }

        /// <summary>
        /// This method pushes every header change to listeners and then cascades it to the related
        /// fields and lines. For master references it keeps this rule: assigning null re-enters
        /// here through the setter, and the value is replaced with a fresh CommonMstData. Those
        /// properties are therefore never left null after a set, and the code below reads .Id
        /// without null checks. The re-entered call runs the branch once for the replacement, then
        /// the outer call carries on. Lookups placed after a null check can therefore run twice.
        /// </summary>
        private void FirePropertyChanges(String propertyName)
        {
            // PropertyChanged starts as an empty delegate and is never set to null in this class,
            // so this check always passes.
            if (this.PropertyChanged != null)
            {
                // A null or empty name neither raises PropertyChanged nor runs any branch, so the
                // call does nothing for it.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told before the dependent updates below run. A subscriber sees
                    // the new value, but not yet the refreshed addresses, rates or balances.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Only the branch's own records are reloaded here. Location and StorageBin are
                    // not rechecked or cleared, so a location chosen earlier stays after a branch
                    // change. The Location rule runs only when Location itself is assigned.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            // Assigning through the property re-enters this method for the
                            // replacement. When that inner call returns, the lookups below run
                            // again for the same Branch.
                            Branch = new CommonMstData();
                        }

                        // All three records are keyed by Branch.Id and are fetched whatever that
                        // Id is, including 0.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Branch.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);
                        AccountBankInfoData bankInfoData = _mph.GetMstBankInfoDataByGivenId(Branch.Id);

                        // The setters run in the order address, registration, bank. Each field
                        // assignment raises its own PropertyChanged, and none of those field names
                        // has a branch, so nothing further cascades from here.
                        SetBranchAddressData(addressData);
                        SetBranchRegistrationInfoData(registrationInfoData);
                        SetBranchBankInfoData(bankInfoData);
                    }
                    else if (propertyName == "Location")
                    {
                        // The rule below can assign null to Location. This replacement keeps
                        // Location non-null for the .Id reads in this branch, the StorageBin
                        // branch and the CRS branch.
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        // A location is kept only while a branch is chosen. With Branch.Id 0, a
                        // location with a positive Id is cleared. The null assignment comes back
                        // here and is replaced by a fresh CommonMstData.
                        if (Branch.Id == 0)
                        {
                            // A location whose Id is 0 or less passes untouched even without a
                            // branch, so only a real selection is cleared.
                            if (Location.Id > 0)
                            {
                                // Clearing the location neither clears StorageBin nor refreshes
                                // balances. The bin rule runs only when StorageBin is next
                                // assigned.
                                Location = null;
                            }
                        }
                    }
                    else if (propertyName == "Product")
                    {
                        // The header Product only gets the null replacement. No body line, rate or
                        // balance in this class reads it; the lines use their own Product.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PartyAlias")
                    {
                        // PartyAlias is not linked to Party here. Choosing an alias runs none of
                        // the party lookups, preferences or defaults.
                        if (PartyAlias == null)
                        {
                            PartyAlias = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        // Choosing a party fills the header in a fixed order: description, credit
                        // figures, group, balance and currency, then the due date, then the
                        // optional defaults, and last the addresses and registration. No setter
                        // compares old and new values, so reassigning the same party repeats all
                        // of it.
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }

                        // The preferences are read once here. They drive the credit figures, the
                        // currency, the due date and the optional price list, discount structure,
                        // executive, agent and transporter defaults below.
                        AccountPreferencesData accountPreferences = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);

                        // Party was replaced above if it was null, so this block also runs for the
                        // fresh instance and copies its values into the header.
                        if (Party != null)
                        {
                            // Description is overwritten with the party's description on every
                            // party choice, replacing any text entered before.
                            Description = Party.Description;
                            // CreditLimit and DueDays come from the same preferences record.
                            // PartyCreditDays therefore holds the same DueDays value that sets
                            // DueDate below.
                            PartyCreditLimit = accountPreferences.CreditLimit;
                            PartyCreditDays = accountPreferences.DueDays;
                            PartyLeadDays = accountPreferences.LeadDays;
                            // The party's Group is read directly, so it must be non-null. The name
                            // goes to the PartyGroup text and leaves PartyGroupData alone.
                            PartyGroup = Party.Group.Name;
                            // The balance is read by Party.Id through the master helper. Choosing
                            // a party is the only place in this class that refreshes it.
                            PartyBalance = _mph.GetAccountBalanceData(Party.Id);
                            // This runs before the due date and the defaults below. A party
                            // currency triggers the Currency branch, which refetches the exchange
                            // rate for the current Date.
                            GetPartyWiseCurrencies(accountPreferences);
                        }

                        // The due date counts from the header date at the moment the party is
                        // chosen. DueDays 30 gives the header date plus 30 days; zero or negative
                        // days give the header date itself. A later Date change does not move it,
                        // because the Date branch never touches DueDate.
                        if (accountPreferences.DueDays > 0)
                        {
                            // This uses the date field, which holds the same value as Date.
                            // DueDays 10 on a header dated day 5 of a month gives day 15; AddDays
                            // carries over month and year ends.
                            DueDate = date.AddDays(accountPreferences.DueDays);
                        }
                        else
                        {
                            // With zero or negative due days the due date equals the header date,
                            // including whatever time of day the date field holds.
                            DueDate = date;
                        }


                        // Each party-wise default is applied only under its own login option. The
                        // first entry in the view model's list with the preferred Id is taken.
                        // With no match the value is set to null, which the matching branch of
                        // this method turns into a fresh CommonMstData.
                        if (TalleTor.Constants.LoginUserOptions.EnablePartyWisePriceListInSales)
                        {
                            // Matching is by Id against the view model's list, so the header ends
                            // up holding that list's own instance rather than the PriceList object
                            // inside the preferences.
                            var priceListMstData = _viewModel.PriceListList
                            .Where(x => x.Id.Equals(accountPreferences.PriceList.Id)).ToList();
                            if (priceListMstData != null && priceListMstData.Count > 0)
                            {
                                // Assigning the found list runs the PriceList branch, which
                                // reprices every body line before the remaining defaults are
                                // applied.
                                PriceList = priceListMstData[0];
                            }
                            else
                            {
                                // The null goes through the PriceList branch, which reinstates a
                                // fresh instance and reprices every body line.
                                PriceList = null;
                            }
                        }

                        if (TalleTor.Constants.LoginUserOptions.EnablePartyWiseDiscStructuresInSales)
                        {
                            // Same Id match, this time against the view model's DiscStructureList;
                            // the header again takes the list's instance.
                            var discStructureMstData = _viewModel.DiscStructureList.Where(x => x.Id.Equals(accountPreferences.DiscStructure.Id)).ToList();

                            if (discStructureMstData != null && discStructureMstData.Count > 0)
                            {
                                // Assigning the match runs both discount passes over the body
                                // lines before the party's addresses are loaded.
                                DiscStructure = discStructureMstData[0];
                            }
                            else
                            {
                                // The DiscStructure branch replaces the null with a fresh
                                // instance. Its recursive call then sees a non-null value and runs
                                // both discount passes with that instance's Id.
                                DiscStructure = null;
                            }
                        }

                        if (TalleTor.Constants.LoginUserOptions.EnablePartyWiseExecutivesInSales)
                        {
                            // Matched against ExecutiveList. The instance chosen here is the one
                            // the Executive branch then shares with every body line.
                            var executiveMstData = _viewModel.ExecutiveList.Where(x => x.Id.Equals(accountPreferences.Executive.Id)).ToList();

                            if (executiveMstData != null && executiveMstData.Count > 0)
                            {
                                // The Executive branch writes this executive to every line when
                                // its Id is above 0, and clears the lines' executive otherwise.
                                Executive = executiveMstData[0];
                            }
                            else
                            {
                                // The null reaches the Executive branch. It reinstates a fresh
                                // instance and then copies it to the lines or clears the lines'
                                // executive, depending on its Id.
                                Executive = null;
                            }
                        }

                        if (TalleTor.Constants.LoginUserOptions.EnablePartyWiseAgentsInSales)
                        {
                            // Matched against AgentList. The matched agent's own Id then drives
                            // the address and registration lookups in the Agent branch.
                            var agentMstData = _viewModel.AgentList.Where(x => x.Id.Equals(accountPreferences.Agent.Id)).ToList();

                            if (agentMstData != null && agentMstData.Count > 0)
                            {
                                // Assigning the match reloads the agent's name, code, description,
                                // group, address and registration fields.
                                Agent = agentMstData[0];
                            }
                            else
                            {
                                // The null reaches the Agent branch. It reinstates a fresh
                                // instance and reloads the agent name, group, address and
                                // registration for that instance's Id.
                                Agent = null;
                            }
                        }

                        if (TalleTor.Constants.LoginUserOptions.EnablePartyWiseTransportersInSales)
                        {
                            // Matched against TransporterList. The Transporter branch only
                            // replaces null, so this choice changes no other header field or line.
                            var transporterMstData = _viewModel.TransporterList.Where(x => x.Id.Equals(accountPreferences.Transporter.Id)).ToList();

                            if (transporterMstData != null && transporterMstData.Count > 0)
                            {
                                Transporter = transporterMstData[0];
                            }
                            else
                            {
                                // The null comes back as a fresh instance through the Transporter
                                // branch. Nothing else is updated for a missing transporter.
                                Transporter = null;
                            }
                        }

                        // The billing and delivery addresses are read by separate lookups. Both,
                        // and the registration details, come from the same Party.Id.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Party.Id);
                        // The delivery address is a record separate from the billing address
                        // above, and it fills only the PartySec fields.
                        AccountAddressData deliveryaddressData = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);

                        // The billing address is applied last, after the currency and defaults.
                        // Once the whole branch has run, the header's Email and MobileNo therefore
                        // hold the party's values.
                        SetPartyAddressData(addressData);
                        SetPartyDeliveryAddressData(deliveryaddressData);
                        SetPartyRegistrationInfoData(registrationInfoData);
                    }
                    else if (propertyName == "PartyGroupData")
                    {
                        // PartyGroupData is independent of the PartyGroup text set from the party,
                        // and neither updates the other.
                        if (PartyGroupData == null)
                        {
                            PartyGroupData = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            // Assigning here re-enters for the fresh instance. With a non-empty
                            // body, that inner call already rewrites the lines and the description
                            // before this outer call goes on.
                            ContraAccount = new CommonMstData();
                            // This reads the field after the setter stored the fresh instance, so
                            // the description becomes that instance's Description, and it is set
                            // even when the body is empty.
                            ContraAccountDescription = contraAccount.Description;
                        }

                        // Lines and the description are touched only when the body has rows. The
                        // credit limit below updates either way.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            // After the replacement above ContraAccount is non-null. While the
                            // body has rows, every contra account set therefore rewrites the
                            // lines, and a null set rewrites them twice.
                            if (ContraAccount != null)
                            {
                                ContraAccountDescription = contraAccount.Description;

                                // With product-wise sales accounts, each line is set from the
                                // preferences looked up for its own Product.Id.
                                if (TalleTor.Constants.LoginUserOptions.EnableProductWiseSalesAccounts)
                                {
                                    // Select with a side-effecting lambda is deferred. The ToList
                                    // call is what forces every line to be visited; without it the
                                    // lines are left untouched. The same pattern is used
                                    // throughout this method and in
                                    // SetBodyProductBalanceByChangeOfBranchOrLocation.
                                    _viewModel._bodyDataSource.Select(x =>
                                    {
                                        // Each line's Product.Id is looked up separately, one
                                        // preferences read per line, including lines whose product
                                        // Id is 0.
                                        x.SetSalesAccountWhenProductChanged(_mph.GetMstPreferencesDataByGivenId(x.Product.Id));
                                        return x;
                                    }).ToList();
                                }
                                else
                                {
                                    // Without product-wise sales accounts, every line gets the
                                    // header contra account. The lines and the header then hold
                                    // the same object.
                                    _viewModel._bodyDataSource.Select(x =>
                                    {
                                        x.ContraAccount = contraAccount;
                                        return x;
                                    }).ToList();
                                }
                            }
                        }

                        // The credit limit always follows the contra account's preferences, even
                        // when the body is empty.
                        AccountPreferencesData accountPreferencesData = _mph.GetMstAccountPreferencesDataByGivenId(ContraAccount.Id);
                        // Only the credit limit comes from these preferences; this branch does not
                        // set ContraAccountBalance.
                        ContraAccountCreditLimit = accountPreferencesData.CreditLimit;
                    }
                    else if (propertyName == "STAccount")
                    {
                        // STAccount, VATAccount and CSTAccount only get the null replacement.
                        // Changing them leaves lines, charges and tax figures as they are.
                        if (STAccount == null)
                        {
                            STAccount = new CommonMstData();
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
                    else if (propertyName == "TransitBin")
                    {
                        // Changes to TransitBin, DamagedBin, ReturnBin and ReserveBin never
                        // refresh line balances; only the StorageBin branch does that.
                        if (TransitBin == null)
                        {
                            TransitBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DamagedBin")
                    {
                        if (DamagedBin == null)
                        {
                            DamagedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ReturnBin")
                    {
                        if (ReturnBin == null)
                        {
                            ReturnBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ReserveBin")
                    {
                        if (ReserveBin == null)
                        {
                            ReserveBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DiscStructure")
                    {
                        // The passes sit in the else. A null assignment therefore runs them once,
                        // from the inner call made by the replacement, instead of twice.
                        if (DiscStructure == null)
                        {
                            DiscStructure = new CommonMstData();
                        }
                        else
                        {
                            // The general pass runs first. The against-invoice pass runs second,
                            // and its matches overwrite the first.
                            GetDiscRateUsingDiscStructureProperties();
                            // This second pass does nothing unless AgainstInvNo is set and the
                            // structure's first row has QtyBase 1.
                            GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        // RoundoffAccount only gets the null replacement; nothing else is
                        // recomputed when it changes.
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxType")
                    {
                        // TaxType changes do not recompute line tax. Only the TaxClass, Date and
                        // Inclusive branches call SetTaxRates.
                        if (TaxType == null)
                        {
                            TaxType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        // Equals on these string names gives the same result as the == comparisons
                        // used in the other branches.
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }

                        // The same rule one level down: a storage bin with a positive Id is kept
                        // only while Location.Id is non-zero.
                        if (Location.Id == 0)
                        {
                            if (StorageBin.Id > 0)
                            {
                                // This clear happens only when Location.Id is 0. The balance
                                // refresh below then does nothing, because it needs a location Id
                                // above 0, and the same holds for the re-entered calls.
                                StorageBin = null;
                            }
                        }
                        // Balances are refreshed from the branch and location fields after the bin
                        // has settled. Changing the bin therefore recomputes stock on every line
                        // with a product.
                        SetBodyProductBalanceByChangeOfBranchOrLocation(branch.Id, location.Id);
                    }
                    else if (propertyName == "RejectedBin")
                    {
                        // The balance and reserved quantity code reads StorageBin, not
                        // RejectedBin, so this only gets the null replacement.
                        if (RejectedBin == null)
                        {
                            RejectedBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        // CashAccount gets only the null replacement; payments are not rewritten
                        // when it changes.
                        if (CashAccount == null)
                        {
                            CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        // The replacement re-enters. For a null assignment the lines and charges
                        // are therefore recomputed twice, once by the inner call and once by this
                        // one.
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        // SetTaxRates runs before SetInclFields on every line. The Date and
                        // Inclusive branches keep the same order.
                        if (TaxClass != null && this._viewModel._bodyDataSource != null)
                        {
                            // Unlike the Date branch, this recompute does not need TaxClass.Id
                            // above 0, so clearing the tax class still recomputes every line.
                            this._viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }
                        // Every charge and deduction takes the header TaxClass before the summary
                        // is recomputed.
                        if (this._viewModel._chargesDeductionDataSource != null)
                        {
                            _viewModel._chargesDeductionDataSource.Select(x =>
                            {
                                x.TaxClass = TaxClass;
                                return x;
                            }).ToList();

                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        // Lines are repriced on a date change only when a price list with an Id
                        // above 0 is set. A header without one keeps the line rates.
                        if (PriceList != null && PriceList.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            // Each line reprices itself through the same call the PriceList branch
                            // uses, and this happens before tax is recomputed below.
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                return x;
                            }).ToList();
                        }

                        // Tax is recomputed for the new date only when a tax class with an Id
                        // above 0 is set.
                        if (TaxClass != null && TaxClass.Id > 0 && _viewModel._bodyDataSource != null)
                        {
                            // Tax runs after repricing and before the exchange rate refetch, so
                            // the Rate re-raise in the ExchangeRate branch comes after both.
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }

                        // The rate is refetched for the new date with the current currency and
                        // rate type. Assigning it always raises the ExchangeRate branch, even when
                        // the value is unchanged. Line, charge and payment amounts are therefore
                        // recalculated on every Date change whenever the rate is above 0.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);

                        // Charges and deductions take the new Date before the summary is
                        // recomputed.
                        if (this._viewModel._chargesDeductionDataSource != null)
                        {
                            _viewModel._chargesDeductionDataSource.Select(x =>
                            {
                                // Each charge row takes the header's Date through its own
                                // property, one row at a time, and the summary is updated once
                                // afterwards.
                                x.Date = Date;
                                return x;
                            }).ToList();

                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        // A null assignment re-enters for the fresh instance. The lines are then
                        // repriced once in that inner call and again by the outer one.
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }

                        // Unlike the Date branch, this repricing also runs for a price list with
                        // Id 0 or less, so clearing the price list reprices every line.
                        if (PriceList != null && this._viewModel._bodyDataSource != null)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        // The replacement re-enters, so a null currency fetches the rate and the
                        // properties in the inner call and again below.
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                        // The rate is fetched before GetCurrencyProperties, so the ExchangeRate
                        // cascade finishes before the symbol and country change.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);

                        GetCurrencyProperties();
                    }
                    else if (propertyName == "ExchangeRateType")
                    {
                        // Currency and Date are used as they stand. Changing the rate type does
                        // not touch the symbol or the country.
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }

                        // A new rate type refetches the rate for the current currency and Date,
                        // which runs the ExchangeRate cascade.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }
                    else if (propertyName == "Agent")
                    {
                        // The agent affects the header only. No body line or charge is changed
                        // here, only the Agent fields.
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                        AgentName = Agent.Name;
                        // AgentGroup is the name of the agent's parent master record, looked up by
                        // ParentId.
                        AgentGroup = lh.GetCommonMstData(Agent.ParentId).Name;
                        // Code and description come straight from the agent object, while the
                        // group needs the extra lookup above.
                        AgentCode = Agent.Code;
                        AgentDescription = Agent.Description;

                        // Address and registration are keyed by Agent.Id, as the party lookups
                        // are. No bank details are read for the agent.
                        AccountAddressData addressData = _mph.GetMstAddressDataByGivenId(Agent.Id);
                        AccountRegistrationInfoData registrationInfoData = _mph.GetMstRegistrationInfoDataByGivenId(Agent.Id);

                        SetAgentAddressData(addressData);
                        SetAgentRegistrationInfoData(registrationInfoData);
                    }
                    else if (propertyName == "Transporter")
                    {
                        // Transporter only gets the null replacement. The Waybill, Vehicle and
                        // Driver text fields are separate and are not filled from it.
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        // VoucherType only gets the null replacement; VoucherSeries and VoucherNo
                        // are not touched here.
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        // CostCentre stays on the header only. Unlike Executive, it is not copied
                        // onto the lines.
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }

                        // An executive with an Id above 0 is copied to every line. Otherwise every
                        // line's executive is cleared to null.
                        if (Executive.Id > 0)
                        {
                            // Every line then references the same object as the header, not a copy
                            // of it.
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.Executive = Executive;
                                return x;
                            }).ToList();
                        }
                        else
                        {
                            // Clearing writes null onto the lines directly, so the lines never
                            // hold the fresh instance that the header keeps.
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.Executive = null;
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Toggling Inclusive recomputes tax and inclusive fields only when the
                        // body has rows.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.SetTaxRates();
                                x.SetInclFields();
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        // Division only gets the null replacement; no line or charge reads it
                        // here.
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // A rate of zero or less leaves every amount as it was; nothing below
                        // runs.
                        if (ExchangeRate > 0)
                        {
                            // Only lines with a product and a positive quantity have Rate
                            // re-raised.
                            _viewModel._bodyDataSource.Where(x => x.Product.Id > 0 && x.Qty > 0).Select(y =>
                            {
                                y.FirePropertyChanged("Rate");
                                return y;
                            }).ToList();

                            // Every charge and deduction gets the rate first, so the Charges and
                            // Deductions re-raised below already carry it.
                            _viewModel._chargesDeductionDataSource.Select(x =>
                            {
                                x.ExchangeRate = ExchangeRate;
                                return x;
                            }).ToList();

                            // Only rows with a positive amount are re-raised; rows at zero keep
                            // their values.
                            _viewModel._chargesDeductionDataSource.Where(x => x.Charges > 0).Select(y =>
                            {
                                y.FirePropertyChanged("Charges");
                                return y;
                            }).ToList();

                            // Deductions follow the same rule as charges: only rows above zero are
                            // re-raised, and they already carry the new rate.
                            _viewModel._chargesDeductionDataSource.Where(x => x.Deductions > 0).Select(y =>
                            {
                                y.FirePropertyChanged("Deductions");
                                return y;
                            }).ToList();

                            // Payments are re-raised, but unlike charges they are not given the
                            // new ExchangeRate here.
                            _viewModel._paymentsDataSource.Where(x => x.Amount > 0).Select(y =>
                            {
                                y.FirePropertyChanged("Amount");
                                return y;
                            }).ToList();

                            // The footer and summary are refreshed last, after the lines, charges
                            // and payments have been re-raised.
                            _viewModel.UpdateFooterData();
                            _viewModel.UpdateChargedDeductionsSummary();
                        }
                    }
                    else if (propertyName == "CRS")
                    {
                        // A null body skips the branch entirely. An empty body runs the filter and
                        // changes nothing.
                        if (_viewModel._bodyDataSource != null)
                        {
                            // CRS is read through the view model's header. Yes fills each line's
                            // reserved quantity for the current branch, location and bin. Any
                            // other value sets it to 0. Lines without a product are skipped in
                            // both cases.
                            if (_viewModel._headerData.CRS == (Int32)LandevelEnums.YesOrNo.Yes)
                            {
                                // Unlike SetBodyProductBalanceByChangeOfBranchOrLocation, this
                                // does not need branch or location Ids above 0 before the lookup.
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                                {
                                    x.ResQty = x.GetResQtyByBranchAndLocation(branch.Id, location.Id, StorageBin.Id, x.Product);
                                    return x;
                                }).ToList();
                            }
                            else
                            {
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                                {
                                    x.ResQty = 0;
                                    return x;
                                }).ToList();
                            }
                        }
                    }
                    else if (propertyName == "BarcodePolicyData")
                    {
                        // The replacement here is a BarcodePolicyMstData; every other null
                        // replacement in this method uses CommonMstData.
                        if (BarcodePolicyData == null)
                        {
                            BarcodePolicyData = new BarcodePolicyMstData();
                        }
                    }
                    else if (propertyName == "TaxClassForConfiguration")
                    {
                        // TaxClassForConfiguration only gets the null replacement; assigning it
                        // runs none of the TaxClass recompute.
                        if (TaxClassForConfiguration == null)
                        {
                            TaxClassForConfiguration = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SExecutive")
                    {
                        // SExecutive only gets the null replacement and, unlike Executive, is not
                        // copied onto lines.
                        if (SExecutive == null)
                        {
                            SExecutive = new CommonMstData();
                        }
                    }
                }
            }
        }

        public decimal GetContraAccountBalance()
        {
            decimal contraBalance = 0;

            return contraBalance;
        }

        /// <summary>
        /// Sets discounts on the body lines from the session's disc structure rows for the header
        /// DiscStructure. Rows must be effective on or before the Date of the view model's header.
        /// It needs EnableDiscStructureInSales and a non-empty session list; without them the lines
        /// keep their discounts.
        /// </summary>
        public void GetDiscRateUsingDiscStructureProperties()
        {
            // Both discount passes depend on this login option; with it off they leave every line
            // as it is.
            if (LoginUserOptions.EnableDiscStructureInSales)
            {
                if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
                {
                    if (DiscStructure.Id > 0)
                    {
                        // The rows come from the static LoginUserSession list and are not reloaded
                        // here.
                        var finalList = LoginUserSession._discStructureMstDataList
                       .Where(x => x.MstId.Equals(DiscStructure.Id))
                       .ToList();

                        // If no session row carries this structure's Id, no line is touched, not
                        // even by the SetDiscRateInDiscStructure fallback.
                        if (finalList != null && finalList.Count > 0)
                        {
                            // The QtyBase of the first matching row decides the mode for the whole
                            // structure. A value of 0 means one discount per product, chosen by
                            // date. Any other value means quantity slabs, handled in the else
                            // branch.
                            if (finalList[0].QtyBase == 0)
                            {
                                foreach (var data in _viewModel._bodyDataSource)
                                {
                                    // Lines without a product, or with a quantity of zero or less,
                                    // keep whatever discount they already had.
                                    if (data.Product.Id > 0 && data.Qty > 0)
                                    {
                                        IEnumerable<DiscStructureMstData> discStructureEnumerable;
                                        List<DiscStructureMstData> discStructureList;

                                        // Rows for the product itself and rows for its parent are
                                        // mixed and ranked only by EffectiveFrom. Whichever is
                                        // newest on or before the voucher date applies, so a
                                        // product row does not outrank a newer parent row. Both
                                        // sides compare .Date, which ignores the time of day.
                                        discStructureEnumerable = finalList.OrderByDescending(rd => rd.EffectiveFrom)
                                            .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                            .Where(rd => rd.ItemId.Equals(data.Product.Id) || rd.ItemId.Equals(data.Product.ParentId));

                                        if (discStructureEnumerable != null)
                                        {
                                            // ToList evaluates the sort and filters for this line
                                            // only. The header Date and the line's product Ids are
                                            // read at this point.
                                            discStructureList = discStructureEnumerable.ToList();

                                            // Only the first row is used. With a product row
                                            // effective on day 1 and a parent row on day 5, a
                                            // voucher on day 10 takes the day-5 row, while a
                                            // voucher on day 3 takes the day-1 row.
                                            if (discStructureList != null && discStructureList.Count > 0)
                                            {
                                                // A positive DiscRate is applied as the line rate.
                                                // The per-quantity amount is used only when the
                                                // row's DiscRate is zero or less.
                                                if (discStructureList[0].DiscRate > 0)
                                                    data.DiscRate = discStructureList[0].DiscRate;
                                                else
                                                {
                                                    // The rate is cleared before Disc is written, so
                                                    // Disc is the last value assigned. Disc is
                                                    // DiscPerQty times quantity, and RateMinusDiscPerQty
                                                    // is the unit rate less DiscPerQty. DiscPerQty 2.50
                                                    // with Qty 4 and Rate 20 gives Disc 10 and
                                                    // RateMinusDiscPerQty 17.50.
                                                    if (data.DiscRate > 0)
                                                    {
                                                        data.DiscRate = 0;
                                                    }
                                                    data.Disc = discStructureList[0].DiscPerQty * data.Qty;
                                                    data.RateMinusDiscPerQty = data.Rate - discStructureList[0].DiscPerQty;

                                                }
                                            }
                                            else
                                            {
                                                // This runs when no row for the product or its
                                                // parent is dated on or before the voucher date. The
                                                // line's SetDiscRateInDiscStructure then decides its
                                                // discount.
                                                data.SetDiscRateInDiscStructure();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Slab mode repeats the per-line filter with one more condition:
                                // the slab quantity must not exceed the line quantity.
                                foreach (var data in _viewModel._bodyDataSource)
                                {
                                    if (data.Product.Id > 0 && data.Qty > 0)
                                    {
                                        IEnumerable<DiscStructureMstData> discStructureEnumerable;
                                        List<DiscStructureMstData> discStructureList;

                                        // The second OrderByDescending does not refine the first.
                                        // It becomes the sort key. Because LINQ ordering is
                                        // stable, the earlier EffectiveFrom order only breaks ties
                                        // between rows of equal Qty. The result is the largest
                                        // slab first, and the newest date within a slab. With
                                        // slabs at Qty 10 and 50, a line of Qty 30 keeps only the
                                        // 10 slab after the Qty <= 30 filter. A line of Qty 60
                                        // takes the 50 slab.
                                        discStructureEnumerable = finalList.OrderByDescending(rd => rd.EffectiveFrom)
                                            .OrderByDescending(rd => rd.Qty)
                                            .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                            .Where(rd => rd.Qty <= data.Qty)
                                            .Where(rd => rd.ItemId.Equals(data.Product.Id) || rd.ItemId.Equals(data.Product.ParentId));

                                        if (discStructureEnumerable != null)
                                        {
                                            discStructureList = discStructureEnumerable.ToList();

                                            // With slabs at Qty 10 and 50 and a line of Qty 5, no
                                            // slab qualifies, and the else branch falls back to
                                            // SetDiscRateInDiscStructure.
                                            if (discStructureList != null && discStructureList.Count > 0)
                                            {
                                                if (discStructureList[0].DiscRate > 0)
                                                    data.DiscRate = discStructureList[0].DiscRate;
                                                else
                                                {
                                                    // Same rule as the date-only mode: the rate is
                                                    // cleared first, then Disc and RateMinusDiscPerQty
                                                    // come from the chosen slab's DiscPerQty.
                                                    if (data.DiscRate > 0)
                                                    {
                                                        data.DiscRate = 0;
                                                    }

                                                    // Disc scales with the whole line quantity, not only
                                                    // the part above the slab. A slab at Qty 10 with
                                                    // DiscPerQty 1 on a line of Qty 30 gives Disc 30.
                                                    data.Disc = discStructureList[0].DiscPerQty * data.Qty;
                                                    data.RateMinusDiscPerQty = data.Rate - discStructureList[0].DiscPerQty;

                                                }
                                            }
                                            else
                                            {
                                                // This runs when no slab at or below the line
                                                // quantity qualifies. The line falls back to
                                                // SetDiscRateInDiscStructure, as in the date-only
                                                // mode.
                                                data.SetDiscRateInDiscStructure();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // When no structure is chosen (Id 0 or less), every line goes through
                        // SetDiscRateInDiscStructure, including lines without a product or
                        // quantity.
                        _viewModel._bodyDataSource.Select(x =>
                        {
                            x.SetDiscRateInDiscStructure();
                            return x;
                        }).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// This is the discount pass for a return made against an invoice number. It is called
        /// right after GetDiscRateUsingDiscStructureProperties, so for the lines it matches, its
        /// results overwrite the general pass.
        /// </summary>
        public void GetDiscRateUsingDiscStructurePropertiesForAgainestInVoice()
        {
            // With AgainstInvNo false the discounts from the general pass stand unchanged.
            if (AgainstInvNo)
            {
                if (LoginUserOptions.EnableDiscStructureInSales)
                {
                    if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
                    {
                        if (DiscStructure.Id > 0)
                        {
                            var finalList = LoginUserSession._discStructureMstDataList
                           .Where(x => x.MstId.Equals(DiscStructure.Id))
                           .ToList();

                            // If no rows belong to this structure, every line keeps what the
                            // general pass gave it.
                            if (finalList != null && finalList.Count > 0)
                            {
                                // Only structures whose first row has QtyBase 1 are handled here.
                                // For any other value this method changes nothing.
                                if (finalList[0].QtyBase == 1)
                                {
                                    // Lines are visited in body order. Each match overwrites the
                                    // DiscRate, or the Disc and RateMinusDiscPerQty, that the
                                    // general pass set.
                                    foreach (var data in _viewModel._bodyDataSource)
                                    {
                                        // Only lines that carry a positive invoice quantity take
                                        // part. A line with InvQty 0 keeps what the general pass
                                        // gave it. When no slab qualifies there is no fallback
                                        // call, unlike the general pass.
                                        if (data.Product.Id > 0 && data.Qty > 0 && data.InvQty > 0)
                                        {
                                            IEnumerable<DiscStructureMstData> discStructureEnumerable;
                                            List<DiscStructureMstData> discStructureList;

                                            // This pass keeps only slabs strictly above the line
                                            // quantity, the reverse of the general pass. It orders
                                            // by EffectiveFrom alone, so the newest qualifying row
                                            // wins, not the nearest slab. With slabs at Qty 10 and
                                            // 50, a line of Qty 30 qualifies only for the 50 slab.
                                            discStructureEnumerable = finalList.OrderByDescending(rd => rd.EffectiveFrom)
                                                .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                                .Where(rd => rd.Qty > data.Qty)
                                                .Where(rd => rd.ItemId.Equals(data.Product.Id) || rd.ItemId.Equals(data.Product.ParentId));
                                            if (discStructureEnumerable != null)
                                            {
                                                discStructureList = discStructureEnumerable.ToList();

                                                if (discStructureList != null && discStructureList.Count > 0)
                                                {
                                                    // The first row is the newest by EffectiveFrom. Take
                                                    // a Qty 50 slab effective on day 1 and a Qty 100
                                                    // slab effective on day 5. On a voucher dated day 5
                                                    // or later, a line of Qty 30 takes the Qty 100 slab.
                                                    if (discStructureList[0].DiscRate > 0)
                                                        data.DiscRate = discStructureList[0].DiscRate;
                                                    else
                                                    {
                                                        if (data.DiscRate > 0)
                                                        {
                                                            data.DiscRate = 0;
                                                        }

                                                        // InvQty only decides whether a line takes part.
                                                        // Disc is still DiscPerQty times Qty, as in the
                                                        // general pass.
                                                        data.Disc = discStructureList[0].DiscPerQty * data.Qty;
                                                        data.RateMinusDiscPerQty = data.Rate - discStructureList[0].DiscPerQty;


                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only for a Currency.Id above 0. A null row leaves the previous symbol and country
        /// in place. DBNull columns come out as empty strings through ToString.
        /// </summary>
        public void GetCurrencyProperties()
        {
            if (Currency.Id > 0)
            {
                // A separate ListHelper is created for this lookup instead of using the lh field.
                DataRow dataRow = new ListHelper().GetCurrencyProperties(this.Currency.Id);
                if (dataRow != null)
                {
                    CurrencyCountry = dataRow["CurrencyCountry"].ToString();
                    CurrencySymbol = dataRow["CurrencySymbol"].ToString();
                }
            }
        }

        private void SetPartyAddressData(AccountAddressData addressData)
        {
            // PartyName comes from the Party object itself, not from the address record.
            PartyName = Party.Name;
            // None of these field names has a FirePropertyChanges branch, so each assignment only
            // notifies listeners.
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
            // The header's own Email and MobileNo are overwritten with the party's each time a
            // party is chosen. Anything typed into them earlier is replaced.
            Email = partyEmail;
            // Both values come from the fields just written, so they match the party's billing
            // address record.
            MobileNo = partyMobileNo;
        }

        private void SetPartyDeliveryAddressData(AccountAddressData addressData)
        {
            // Fills only the PartySec fields. The header's Email and MobileNo stay as
            // SetPartyAddressData set them.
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

        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            // The party's registration details are copied. No bank details are read for the party,
            // only for the branch.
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
            // Unlike the party version, no header contact field such as Email or MobileNo is
            // copied from the branch address.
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

        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            // The same seven registration fields as for the party and the agent, written under the
            // Branch names.
            BranchPAN = registrationInfoData.PAN;
            BranchTIN = registrationInfoData.TIN;
            BranchGST = registrationInfoData.GST;
            BranchCST = registrationInfoData.CST;
            BranchLicenceNo = registrationInfoData.LicenceNo;
            BranchCENo = registrationInfoData.CENo;
            BranchCEDivision = registrationInfoData.CEDivision;
        }

        private void SetBranchBankInfoData(AccountBankInfoData bankInfoData)
        {
            // The three bank slots are copied as sets: account number, bank name and branch
            // details for slots 1, 2 and 3 in turn.
            BranchAccountNo1 = bankInfoData.AccountNo1;
            BranchAccountNo2 = bankInfoData.AccountNo2;
            BranchAccountNo3 = bankInfoData.AccountNo3;
            BranchBankName1 = bankInfoData.BankName1;
            BranchBankName2 = bankInfoData.BankName2;
            BranchBankName3 = bankInfoData.BankName3;
            BranchDetails1 = bankInfoData.BranchDetails1;
            BranchDetails2 = bankInfoData.BranchDetails2;
            BranchDetails3 = bankInfoData.BranchDetails3;
        }

        private void SetAgentAddressData(AccountAddressData addressData)
        {
            // Agent contact details stay in the Agent fields; the header's Email and MobileNo keep
            // the party's values.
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

        private void SetAgentRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            // Fills the agent's registration fields from the record that the Agent branch looked
            // up by Agent.Id.
            AgentPAN = registrationInfoData.PAN;
            AgentTIN = registrationInfoData.TIN;
            AgentGST = registrationInfoData.GST;
            AgentCST = registrationInfoData.CST;
            AgentLicenceNo = registrationInfoData.LicenceNo;
            AgentCENo = registrationInfoData.CENo;
            AgentCEDivision = registrationInfoData.CEDivision;
        }

        /// <summary>
        /// Refreshes the stock figures on lines with a product, but only when both the branch Id
        /// and the location Id are above 0; otherwise lines keep their old figures. In the returns
        /// menu, ReturnBalance is read by bin only. In any other menu, Balance is read by branch,
        /// location and bin, and with CRS Yes the reserved quantity is refreshed too.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(Int64 branchId, Int64 locationId)
        {
            // The StorageBin branch is the only caller in this class, and it passes the branch and
            // location fields as they stand.
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0)
                {
                    // The menu check reads the view model's _menuItemId, so the same header
                    // refreshes different figures depending on that value.
                    if (_viewModel._menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.HSPMedicinesReturns))
                    {
                        // When the chosen bin equals EditBinId, each line's PendingRaisedQty is
                        // added to the balance read for it. A read of 8 with 2 pending shows 10.
                        if (StorageBin != null && StorageBin.Id == EditBinId)
                        {
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                // The return balance read takes only the storage bin and the
                                // product. branchId and locationId matter here only through the
                                // gate above.
                                x.ReturnBalance = x.GetBarcodeProductReturnBalanceByBranchAndLocation(StorageBin.Id, x.Product) + x.PendingRaisedQty;
                                return x;
                            }).ToList();
                        }
                        else
                        {
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                x.ReturnBalance = x.GetBarcodeProductReturnBalanceByBranchAndLocation(StorageBin.Id, x.Product);
                                return x;
                            }).ToList();
                        }
                    }
                    else
                    {
                        // The same EditBinId rule applies to Balance. A read of 8 with 2 pending
                        // shows 10.
                        if (StorageBin != null && StorageBin.Id == EditBinId)
                        {
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                // Balance is read by branch, location, bin and product, all four
                                // passed explicitly.
                                x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty;
                                return x;
                            }).ToList();
                        }
                        else
                        {
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                                return x;
                            }).ToList();
                        }

                        // Reserved quantity is refreshed here only outside the returns menu. The
                        // returns path leaves ResQty as it was.
                        if (_viewModel._headerData.CRS == (Int32)LandevelEnums.YesOrNo.Yes)
                        {
                            _viewModel._bodyDataSource.Where(y => y.Product.Id > 0).Select(x =>
                            {
                                // Uses the branch and location passed in. Here these are the same
                                // fields that the CRS branch reads directly.
                                x.ResQty = x.GetResQtyByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                                return x;
                            }).ToList();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the footer BillDiscRate from the newest party bill discount that is effective on or
        /// before the header date. A null party or an Id of 0 or less leaves the footer untouched.
        /// A party with no qualifying row sets the rate to 0. Unlike the disc structure passes,
        /// this compares full DateTime values. A row effective later in the day than the header
        /// date is therefore skipped.
        /// </summary>
        private void SetPartyWiseBillDiscounts(PartyMstData partyData)
        {
            if (partyData != null && partyData.BaseData.Id > 0)
            {
                if (partyData.PartyBillDiscountsData.Count > 0)
                {
                    // Rows are also filtered to the party's own Id. With rows for this party
                    // effective on days 1 and 20 and a header date of day 15, the day-1 rate
                    // applies.
                    IEnumerable<PartyDiscountsData> billDiscountsEnumerable = partyData.PartyBillDiscountsData
                        .OrderByDescending(vd => vd.EffectiveFrom)
                        .Where(vd => vd.EffectiveFrom <= date)
                        .Where(vd => vd.MstId.Equals(partyData.BaseData.Id));

                    List<PartyDiscountsData> billDiscountsList = billDiscountsEnumerable.ToList();

                    if (billDiscountsList != null && billDiscountsList.Count > 0)
                    {
                        // The rate is written straight onto the view model's footer, not onto any
                        // field of this header.
                        _viewModel._footerData.BillDiscRate = billDiscountsList[0].BillDiscRate;
                    }
                    else
                    {
                        _viewModel._footerData.BillDiscRate = 0;
                    }
                }
                else
                {
                    // An empty discount list also sets the rate to 0, so a previous party's bill
                    // discount does not carry over.
                    _viewModel._footerData.BillDiscRate = 0;
                }
            }
        }

        /// <summary>
        /// Copies the party's preferred currency to the view model's header. This needs
        /// EnablePartyWiseCurrencies, a party Id above 0 and a currency Id above 0; otherwise the
        /// current currency stays. Setting it runs the Currency branch, which refetches the
        /// exchange rate.
        /// </summary>
        public void GetPartyWiseCurrencies(AccountPreferencesData accountPreferencesdata)
        {
            if (LoginUserOptions.EnablePartyWiseCurrencies)
            {
                // The party is read through the view model's header rather than through this
                // object.
                if (_viewModel._headerData.Party != null)
                {
                    if (_viewModel._headerData.Party.Id > 0)
                    {
                        if (accountPreferencesdata.Currency != null)
                        {
                            if (accountPreferencesdata.Currency.Id > 0)
                            {
                                // The header takes the preferences' own Currency instance, not one
                                // from a master list, unlike the price list and the other party
                                // defaults.
                                _viewModel._headerData.Currency = accountPreferencesdata.Currency;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts with an empty handler, so raising the event never needs a subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private bool inclusive = false;
        /// <summary>
        /// No setter in this class compares old and new values, so even setting the same flag again
        /// reruns the tax and inclusive recompute on the lines.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanges("Inclusive"); }
        }

        private int dtei = (int)LandevelEnums.YesOrNo.No;
        public int DTEI
        {
            get { return dtei; }
            // DTEI, DTEIForConfiguration, FPH and FPHForConfiguration store their values without
            // calling FirePropertyChanges. Bindings and the cascade are not told when they change.
            set { dtei = value; }
        }

        private int dteiForConfiguration = (int)LandevelEnums.YesOrNo.No;
        public int DTEIForConfiguration
        {
            get { return dteiForConfiguration; }
            set { dteiForConfiguration = value; }
        }

        private int fph = (int)LandevelEnums.YesOrNo.No;
        public int FPH
        {
            get { return fph; }
            set { fph = value; }
        }

        private int fphForConfiguration = (int)LandevelEnums.YesOrNo.No;
        public int FPHForConfiguration
        {
            get { return fphForConfiguration; }
            set { fphForConfiguration = value; }
        }

        /// <summary>
        /// FillBalance is stored and announced only. FirePropertyChanges has no branch for it, so
        /// no line balance is refilled here.
        /// </summary>
        private int fillBalance = (int)LandevelEnums.YesOrNo.No;
        public int FillBalance
        {
            get { return fillBalance; }
            set { fillBalance = value; FirePropertyChanges("FillBalance"); }
        }

        /// <summary>
        /// Like FillBalance, this is stored and announced, with no branch behind it.
        /// </summary>
        private int fillBalanceForConfiguration = (int)LandevelEnums.YesOrNo.No;
        public int FillBalanceForConfiguration
        {
            get { return fillBalanceForConfiguration; }
            set { fillBalanceForConfiguration = value; FirePropertyChanges("FillBalanceForConfiguration"); }
        }

        /// <summary>
        /// AVDB is stored and announced only; no branch reads it or reacts to it.
        /// </summary>
        private bool avdb = false;
        public bool AVDB
        {
            get { return avdb; }
            set { avdb = value; FirePropertyChanges("AVDB"); }
        }

        /// <summary>
        /// LastVNo is plain text with a change notification only.
        /// </summary>
        String lastVNo = String.Empty;
        public String LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanges("LastVNo"); }
        }

        /// <summary>
        /// The DateTime.Now default is replaced by the server date in the constructor.
        /// </summary>
        DateTime date = DateTime.Now;
        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value; FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// InvRefBillDate and InvDate are held as text, not as DateTime, so no formatted variants
        /// exist for them.
        /// </summary>
        String invRefBillDate = String.Empty;
        public String InvRefBillDate
        {
            get { return invRefBillDate; }
            set { invRefBillDate = value; FirePropertyChanges("InvRefBillDate"); }
        }


        String invDate = String.Empty;
        public String InvDate
        {
            get { return invDate; }
            set { invDate = value; FirePropertyChanges("InvDate"); }
        }

        public String DateAsyyyyMMdd
        {
            get
            {
                // Custom formats write the hyphens literally. The digits follow the current
                // culture's calendar.
                return this.date.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day, month, year order with hyphens, read from the same date field as DateAsyyyyMMdd.
        /// </summary>
        public String DateAsddMMyyyy
        {
            get
            {
                return this.date.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Month first, then day and year, from the same date field.
        /// </summary>
        public String DateAsMMddyyyy
        {
            get
            {
                return this.date.ToString("MM-dd-yyyy");
            }
        }
        public String DateAsString
        {
            get
            {
                // Produces the same text as DateAsyyyyMMdd.
                return this.date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Defaults to DateTime.Now. It is replaced from the party's due days whenever a party is
        /// chosen.
        /// </summary>
        DateTime dueDate = DateTime.Now;
        /// <summary>
        /// The Party branch is the only code here that sets DueDate. DueDate has no branch of its
        /// own, so setting it changes nothing else.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value; FirePropertyChanges("DueDate");
            }
        }

        /// <summary>
        /// The format variants read the field, so they reflect the last DueDate set.
        /// </summary>
        public String DueDateAsyyyyMMdd
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }
        public String DueDateAsddMMyyyy
        {
            get
            {
                return dueDate.ToString("dd-MM-yyyy");
            }
        }
        public String DueDateAsMMddyyyy
        {
            get
            {
                return dueDate.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Master references start as fresh instances, so .Id reads in the branches are valid
        /// before any assignment.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        /// <summary>
        /// Every set reloads the branch address, registration and bank fields, and nothing else.
        /// </summary>
        public CommonMstData Branch
        {
            get
            {
                return this.branch;
            }
            set
            {
                this.branch = value; FirePropertyChanges("Branch");
            }
        }

        CommonMstData partyGroupData = new CommonMstData();
        public CommonMstData PartyGroupData
        {
            get
            {
                return this.partyGroupData;
            }
            set
            {
                this.partyGroupData = value; FirePropertyChanges("PartyGroupData");
            }
        }

        /// <summary>
        /// The Branch address, registration and bank fields below are overwritten whenever Branch
        /// is set, so edits to them last only until the next branch choice.
        /// </summary>
        String branchAddress1 = String.Empty;
        public String BranchAddress1
        {
            get { return branchAddress1; }
            set { branchAddress1 = value; FirePropertyChanges("BranchAddress1"); }
        }

        String branchAddress2 = String.Empty;
        public String BranchAddress2
        {
            get { return branchAddress2; }
            set { branchAddress2 = value; FirePropertyChanges("BranchAddress2"); }
        }

        String branchAddress3 = String.Empty;
        public String BranchAddress3
        {
            get { return branchAddress3; }
            set { branchAddress3 = value; FirePropertyChanges("BranchAddress3"); }
        }

        String branchCity = String.Empty;
        public String BranchCity
        {
            get { return branchCity; }
            set { branchCity = value; FirePropertyChanges("BranchCity"); }
        }

        String branchState = String.Empty;
        public String BranchState
        {
            get { return branchState; }
            set { branchState = value; FirePropertyChanges("BranchState"); }
        }

        String branchCountry = String.Empty;
        public String BranchCountry
        {
            get { return branchCountry; }
            set { branchCountry = value; FirePropertyChanges("BranchCountry"); }
        }

        String branchPIN = String.Empty;
        public String BranchPIN
        {
            get { return branchPIN; }
            set { branchPIN = value; FirePropertyChanges("BranchPIN"); }
        }

        String branchMobileNo = String.Empty;
        public String BranchMobileNo
        {
            get { return branchMobileNo; }
            set { branchMobileNo = value; FirePropertyChanges("BranchMobileNo"); }
        }

        String branchAltMobileNo = String.Empty;
        public String BranchAltMobileNo
        {
            get { return branchAltMobileNo; }
            set { branchAltMobileNo = value; FirePropertyChanges("BranchAltMobileNo"); }
        }

        String branchOfficeNo = String.Empty;
        public String BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set { branchOfficeNo = value; FirePropertyChanges("BranchOfficeNo"); }
        }

        String branchResidenceNo = String.Empty;
        public String BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set { branchResidenceNo = value; FirePropertyChanges("BranchResidenceNo"); }
        }

        String branchContactPerson = String.Empty;
        public String BranchContactPerson
        {
            get { return branchContactPerson; }
            set { branchContactPerson = value; FirePropertyChanges("BranchContactPerson"); }
        }

        String branchEmail = String.Empty;
        public String BranchEmail
        {
            get { return branchEmail; }
            set { branchEmail = value; FirePropertyChanges("BranchEmail"); }
        }

        String branchAltEmail = String.Empty;
        public String BranchAltEmail
        {
            get { return branchAltEmail; }
            set { branchAltEmail = value; FirePropertyChanges("BranchAltEmail"); }
        }

        String branchPAN = String.Empty;
        public String BranchPAN
        {
            get { return branchPAN; }
            set { branchPAN = value; FirePropertyChanges("BranchPAN"); }
        }

        String branchTIN = String.Empty;
        public String BranchTIN
        {
            get { return branchTIN; }
            set { branchTIN = value; FirePropertyChanges("BranchTIN"); }
        }

        String branchGST = String.Empty;
        public String BranchGST
        {
            get { return branchGST; }
            set { branchGST = value; FirePropertyChanges("BranchGST"); }
        }

        String branchCST = String.Empty;
        public String BranchCST
        {
            get { return branchCST; }
            set { branchCST = value; FirePropertyChanges("BranchCST"); }
        }

        String branchLicenceNo = String.Empty;
        public String BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set { branchLicenceNo = value; FirePropertyChanges("BranchLicenceNo"); }
        }

        String branchCENo = String.Empty;
        public String BranchCENo
        {
            get { return branchCENo; }
            set { branchCENo = value; FirePropertyChanges("BranchCENo"); }
        }

        String branchCEDivision = String.Empty;
        public String BranchCEDivision
        {
            get { return branchCEDivision; }
            set { branchCEDivision = value; FirePropertyChanges("BranchCEDivision"); }
        }

        String branchAccountNo1 = String.Empty;
        public String BranchAccountNo1
        {
            get { return branchAccountNo1; }
            set { branchAccountNo1 = value; FirePropertyChanges("BranchAccountNo1"); }
        }

        String branchBankName1 = String.Empty;
        public String BranchBankName1
        {
            get { return branchBankName1; }
            set { branchBankName1 = value; FirePropertyChanges("BranchBankName1"); }
        }

        String branchDetails1 = String.Empty;
        public String BranchDetails1
        {
            get { return branchDetails1; }
            set { branchDetails1 = value; FirePropertyChanges("BranchDetails1"); }
        }

        String branchAccountNo2 = String.Empty;
        public String BranchAccountNo2
        {
            get { return branchAccountNo2; }
            set { branchAccountNo2 = value; FirePropertyChanges("BranchAccountNo2"); }
        }

        String branchBankName2 = String.Empty;
        public String BranchBankName2
        {
            get { return branchBankName2; }
            set { branchBankName2 = value; FirePropertyChanges("BranchBankName2"); }
        }

        String branchDetails2 = String.Empty;
        public String BranchDetails2
        {
            get { return branchDetails2; }
            set { branchDetails2 = value; FirePropertyChanges("BranchDetails2"); }
        }

        String branchAccountNo3 = String.Empty;
        public String BranchAccountNo3
        {
            get { return branchAccountNo3; }
            set { branchAccountNo3 = value; FirePropertyChanges("BranchAccountNo3"); }
        }

        String branchBankName3 = String.Empty;
        public String BranchBankName3
        {
            get { return branchBankName3; }
            set { branchBankName3 = value; FirePropertyChanges("BranchBankName3"); }
        }

        String branchDetails3 = String.Empty;
        public String BranchDetails3
        {
            get { return branchDetails3; }
            set { branchDetails3 = value; FirePropertyChanges("BranchDetails3"); }
        }

        /// <summary>
        /// Setting Location alone does not refresh line balances. The StorageBin branch reads
        /// Location.Id when the bin is next set.
        /// </summary>
        CommonMstData location = new CommonMstData();
        public CommonMstData Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value; FirePropertyChanges("Location");
            }
        }

        /// <summary>
        /// Holds the bin whose Id feeds the line balance, return balance and reserved quantity
        /// lookups.
        /// </summary>
        CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin
        {
            get
            {
                return this.storageBin;
            }
            set
            {
                this.storageBin = value; FirePropertyChanges("StorageBin");
            }
        }

        CommonMstData rejectedBin = new CommonMstData();
        public CommonMstData RejectedBin
        {
            get
            {
                return this.rejectedBin;
            }
            set
            {
                this.rejectedBin = value; FirePropertyChanges("RejectedBin");
            }
        }

        CommonMstData reserveBin = new CommonMstData();
        public CommonMstData ReserveBin
        {
            get
            {
                return this.reserveBin;
            }
            set
            {
                this.reserveBin = value; FirePropertyChanges("ReserveBin");
            }
        }

        CommonMstData partyAlias = new CommonMstData();
        public CommonMstData PartyAlias
        {
            get
            {
                return partyAlias;
            }
            set
            {
                partyAlias = value; FirePropertyChanges("PartyAlias");
            }
        }

        CommonMstData party = new CommonMstData();
        /// <summary>
        /// Each set reruns the whole Party branch, so reassigning the same party reapplies the
        /// defaults and overwrites Description, Email and MobileNo.
        /// </summary>
        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value; FirePropertyChanges("Party");
            }
        }

        /// <summary>
        /// Filled from Party.Name by SetPartyAddressData.
        /// </summary>
        String partyName = String.Empty;
        public String PartyName
        {
            get { return partyName; }
            set { partyName = value; FirePropertyChanges("PartyName"); }
        }

        /// <summary>
        /// The Party address fields are overwritten on every Party set from the billing address
        /// record.
        /// </summary>
        String partyAddress1 = String.Empty;
        public String PartyAddress1
        {
            get { return partyAddress1; }
            set { partyAddress1 = value; FirePropertyChanges("PartyAddress1"); }
        }

        String partyAddress2 = String.Empty;
        public String PartyAddress2
        {
            get { return partyAddress2; }
            set { partyAddress2 = value; FirePropertyChanges("PartyAddress2"); }
        }

        String partyAddress3 = String.Empty;
        public String PartyAddress3
        {
            get { return partyAddress3; }
            set { partyAddress3 = value; FirePropertyChanges("PartyAddress3"); }
        }

        String partyCity = String.Empty;
        public String PartyCity
        {
            get { return partyCity; }
            set { partyCity = value; FirePropertyChanges("PartyCity"); }
        }

        String partyState = String.Empty;
        public String PartyState
        {
            get { return partyState; }
            set { partyState = value; FirePropertyChanges("PartyState"); }
        }

        String partyCountry = String.Empty;
        public String PartyCountry
        {
            get { return partyCountry; }
            set { partyCountry = value; FirePropertyChanges("PartyCountry"); }
        }

        String partyMobileNo = String.Empty;
        public String PartyMobileNo
        {
            get { return partyMobileNo; }
            set { partyMobileNo = value; FirePropertyChanges("PartyMobileNo"); }
        }

        String partyAltMobileNo = String.Empty;
        public String PartyAltMobileNo
        {
            get { return partyAltMobileNo; }
            set { partyAltMobileNo = value; FirePropertyChanges("PartyAltMobileNo"); }
        }

        String partyPIN = String.Empty;
        public String PartyPIN
        {
            get { return partyPIN; }
            set { partyPIN = value; FirePropertyChanges("PartyPIN"); }
        }

        String partyOfficeNo = String.Empty;
        public String PartyOfficeNo
        {
            get { return partyOfficeNo; }
            set { partyOfficeNo = value; FirePropertyChanges("PartyOfficeNo"); }
        }


        String partyResidenceNo = String.Empty;
        public String PartyResidenceNo
        {
            get { return partyResidenceNo; }
            set { partyResidenceNo = value; FirePropertyChanges("PartyResidenceNo"); }
        }

        String partyContactPerson = String.Empty;
        public String PartyContactPerson
        {
            get { return partyContactPerson; }
            set { partyContactPerson = value; FirePropertyChanges("PartyContactPerson"); }
        }

        /// <summary>
        /// Copied into Email when a party is chosen. Later edits here do not update Email.
        /// </summary>
        String partyEmail = String.Empty;
        public String PartyEmail
        {
            get { return partyEmail; }
            set { partyEmail = value; FirePropertyChanges("PartyEmail"); }
        }

        String partyAltEmail = String.Empty;
        public String PartyAltEmail
        {
            get { return partyAltEmail; }
            set { partyAltEmail = value; FirePropertyChanges("PartyAltEmail"); }
        }

        /// <summary>
        /// The PartySec fields hold the delivery address and are overwritten on every Party set.
        /// </summary>
        String partySecAddress1 = String.Empty;
        public String PartySecAddress1
        {
            get { return partySecAddress1; }
            set { partySecAddress1 = value; FirePropertyChanges("PartySecAddress1"); }
        }

        String partySecAddress2 = String.Empty;
        public String PartySecAddress2
        {
            get { return partySecAddress2; }
            set { partySecAddress2 = value; FirePropertyChanges("PartySecAddress2"); }
        }

        String partySecAddress3 = String.Empty;
        public String PartySecAddress3
        {
            get { return partySecAddress3; }
            set { partySecAddress3 = value; FirePropertyChanges("PartySecAddress3"); }
        }

        String partySecCity = String.Empty;
        public String PartySecCity
        {
            get { return partySecCity; }
            set { partySecCity = value; FirePropertyChanges("PartySecCity"); }
        }

        String partySecState = String.Empty;
        public String PartySecState
        {
            get { return partySecState; }
            set { partySecState = value; FirePropertyChanges("PartySecState"); }
        }

        String partySecCountry = String.Empty;
        public String PartySecCountry
        {
            get { return partySecCountry; }
            set { partySecCountry = value; FirePropertyChanges("PartySecCountry"); }
        }

        String partySecMobileNo = String.Empty;
        public String PartySecMobileNo
        {
            get { return partySecMobileNo; }
            set { partySecMobileNo = value; FirePropertyChanges("PartySecMobileNo"); }
        }

        String partySecAltMobileNo = String.Empty;
        public String PartySecAltMobileNo
        {
            get { return partySecAltMobileNo; }
            set { partySecAltMobileNo = value; FirePropertyChanges("PartySecAltMobileNo"); }
        }

        String partySecPIN = String.Empty;
        public String PartySecPIN
        {
            get { return partySecPIN; }
            set { partySecPIN = value; FirePropertyChanges("PartySecPIN"); }
        }

        String partySecOfficeNo = String.Empty;
        public String PartySecOfficeNo
        {
            get { return partySecOfficeNo; }
            set { partySecOfficeNo = value; FirePropertyChanges("PartySecOfficeNo"); }
        }


        String partySecResidenceNo = String.Empty;
        public String PartySecResidenceNo
        {
            get { return partySecResidenceNo; }
            set { partySecResidenceNo = value; FirePropertyChanges("PartySecResidenceNo"); }
        }

        String partySecContactPerson = String.Empty;
        public String PartySecContactPerson
        {
            get { return partySecContactPerson; }
            set { partySecContactPerson = value; FirePropertyChanges("PartySecContactPerson"); }
        }

        String partySecEmail = String.Empty;
        public String PartySecEmail
        {
            get { return partySecEmail; }
            set { partySecEmail = value; FirePropertyChanges("PartySecEmail"); }
        }

        String partySecAltEmail = String.Empty;
        public String PartySecAltEmail
        {
            get { return partySecAltEmail; }
            set { partySecAltEmail = value; FirePropertyChanges("PartySecAltEmail"); }
        }

        /// <summary>
        /// The party registration fields are refilled on every Party set.
        /// </summary>
        String partyPAN = String.Empty;
        public String PartyPAN
        {
            get { return partyPAN; }
            set { partyPAN = value; FirePropertyChanges("PartyPAN"); }
        }

        String partyTIN = String.Empty;
        public String PartyTIN
        {
            get { return partyTIN; }
            set { partyTIN = value; FirePropertyChanges("PartyTIN"); }
        }

        String partyGST = String.Empty;
        public String PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; FirePropertyChanges("PartyGST"); }
        }

        String partyCST = String.Empty;
        public String PartyCST
        {
            get { return partyCST; }
            set { partyCST = value; FirePropertyChanges("PartyCST"); }
        }

        String partyLicenceNo = String.Empty;
        public String PartyLicenceNo
        {
            get { return partyLicenceNo; }
            set { partyLicenceNo = value; FirePropertyChanges("PartyLicenceNo"); }
        }

        String partyCENo = String.Empty;
        public String PartyCENo
        {
            get { return partyCENo; }
            set { partyCENo = value; FirePropertyChanges("PartyCENo"); }
        }

        String partyCEDivision = String.Empty;
        public String PartyCEDivision
        {
            get { return partyCEDivision; }
            set { partyCEDivision = value; FirePropertyChanges("PartyCEDivision"); }
        }

        /// <summary>
        /// Holds Party.Group.Name as text, separate from PartyGroupData.
        /// </summary>
        String partyGroup = String.Empty;
        public String PartyGroup
        {
            get { return partyGroup; }
            set { partyGroup = value; FirePropertyChanges("PartyGroup"); }
        }

        /// <summary>
        /// Depending on EnableProductWiseSalesAccounts, each set may rewrite either the contra
        /// account or the sales account of every line.
        /// </summary>
        CommonMstData contraAccount = new CommonMstData();
        public CommonMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value; FirePropertyChanges("ContraAccount");
            }
        }

        CommonMstData stAccount = new CommonMstData();
        public CommonMstData STAccount
        {
            get
            {
                return stAccount;
            }
            set
            {
                stAccount = value; FirePropertyChanges("STAccount");
            }
        }

        CommonMstData vatAccount = new CommonMstData();
        public CommonMstData VATAccount
        {
            get
            {
                return vatAccount;
            }
            set
            {
                vatAccount = value; FirePropertyChanges("VATAccount");
            }
        }

        CommonMstData cstAccount = new CommonMstData();
        public CommonMstData CSTAccount
        {
            get
            {
                return cstAccount;
            }
            set
            {
                cstAccount = value; FirePropertyChanges("CSTAccount");
            }
        }

        CommonMstData roundoffAccount = new CommonMstData();
        public CommonMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {
                roundoffAccount = value; FirePropertyChanges("RoundoffAccount");
            }
        }

        /// <summary>
        /// Each set recomputes tax and inclusive fields on every line and pushes this object to
        /// every charge row.
        /// </summary>
        CommonMstData taxClass = new CommonMstData();
        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value; FirePropertyChanges("TaxClass");
            }
        }

        /// <summary>
        /// Only the null replacement follows; no tax is recomputed.
        /// </summary>
        CommonMstData taxType = new CommonMstData();
        public CommonMstData TaxType
        {
            get
            {
                return taxType;
            }
            set
            {
                taxType = value; FirePropertyChanges("TaxType");
            }
        }


        /// <summary>
        /// Each set, null included, reprices every line.
        /// </summary>
        CommonMstData priceList = new CommonMstData();
        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value; FirePropertyChanges("PriceList");
            }
        }

        /// <summary>
        /// Each set refills the Agent text fields below.
        /// </summary>
        CommonMstData agent = new CommonMstData();
        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value; FirePropertyChanges("Agent");
            }
        }

        CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value; FirePropertyChanges("VoucherType");
            }
        }

        /// <summary>
        /// Each set writes every line's Executive, either this object or null.
        /// </summary>
        CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value; FirePropertyChanges("Executive");
            }
        }

        CommonMstData division = new CommonMstData();
        public CommonMstData Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value; FirePropertyChanges("Division");
            }
        }

        Boolean againstInvNo = false;
        public Boolean AgainstInvNo
        {
            get { return againstInvNo; }
            // FirePropertyChanges has no branch for AgainstInvNo. Toggling it does not rerun the
            // discount passes; they run again on the next DiscStructure change.
            set { againstInvNo = value; FirePropertyChanges("AgainstInvNo"); }
        }

        /// <summary>
        /// InvNo is plain text. The against-invoice discount pass is gated by AgainstInvNo, not by
        /// InvNo.
        /// </summary>
        String invNo = String.Empty;
        public String InvNo
        {
            get { return invNo; }
            set { invNo = value; FirePropertyChanges("InvNo"); }
        }

        String copyVNo = String.Empty;
        public String CopyVNo
        {
            get { return copyVNo; }
            set { copyVNo = value; FirePropertyChanges("CopyVNo"); }
        }

        String refBillNo = String.Empty;
        public String RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanges("RefBillNo"); }
        }

        String invRefBillNo = String.Empty;
        public String InvRefBillNo
        {
            get { return invRefBillNo; }
            set { invRefBillNo = value; FirePropertyChanges("InvRefBillNo"); }
        }

        /// <summary>
        /// Defaults to DateTime.Now at construction, not to the server date used for Date.
        /// </summary>
        DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value; FirePropertyChanges("RefBillDate");
            }
        }

        /// <summary>
        /// The same yyyy-MM-dd form as DateAsString, read from refBillDate.
        /// </summary>
        public String RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        String remarks = String.Empty;
        public String Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanges("Remarks"); }
        }

        String lrNo = String.Empty;
        public String LRNo
        {
            get { return lrNo; }
            set { lrNo = value; FirePropertyChanges("LRNo"); }
        }

        /// <summary>
        /// Like RefBillDate, this starts from the local clock rather than the server date.
        /// </summary>
        DateTime lrDate = DateTime.Now;
        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value; FirePropertyChanges("LRDate");
            }
        }

        public String LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Overwritten with Party.Description each time Party is set.
        /// </summary>
        String description = String.Empty;
        public String Description
        {
            get { return description; }
            set { description = value; FirePropertyChanges("Description"); }
        }

        /// <summary>
        /// Set from the contra account's Description by the ContraAccount branch.
        /// </summary>
        String contraAccountDescription = String.Empty;
        public String ContraAccountDescription
        {
            get { return contraAccountDescription; }
            set { contraAccountDescription = value; FirePropertyChanges("ContraAccountDescription"); }
        }

        decimal contraAccountBalance = 0;
        public decimal ContraAccountBalance
        {
            get { return contraAccountBalance; }
            set { contraAccountBalance = value; FirePropertyChanges("ContraAccountBalance"); }
        }

        /// <summary>
        /// Refreshed from the contra account's preferences on each ContraAccount set, even when the
        /// body is empty.
        /// </summary>
        decimal contraAccountCreditLimit = 0;
        public decimal ContraAccountCreditLimit
        {
            get { return contraAccountCreditLimit; }
            set { contraAccountCreditLimit = value; FirePropertyChanges("ContraAccountCreditLimit"); }
        }

        String broker = String.Empty;
        public String Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanges("Broker"); }
        }

        String waybill = String.Empty;
        public String Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanges("Waybill"); }
        }

        String vehicle = String.Empty;
        public String Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanges("Vehicle"); }
        }

        String driver = String.Empty;
        public String Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanges("Driver"); }
        }

        /// <summary>
        /// Set from the party's preferences on each Party set.
        /// </summary>
        decimal partyCreditLimit = 0;
        public decimal PartyCreditLimit
        {
            get { return partyCreditLimit; }
            set { partyCreditLimit = value; FirePropertyChanges("PartyCreditLimit"); }
        }

        /// <summary>
        /// Holds DueDays from the party's preferences; DueDate is computed from the same number.
        /// </summary>
        int partyCreditDays = 0;
        public int PartyCreditDays
        {
            get { return partyCreditDays; }
            set { partyCreditDays = value; FirePropertyChanges("PartyCreditDays"); }
        }

        /// <summary>
        /// LeadDays from the party's preferences; no date is derived from it here.
        /// </summary>
        int partyLeadDays = 0;
        public int PartyLeadDays
        {
            get { return partyLeadDays; }
            set { partyLeadDays = value; FirePropertyChanges("PartyLeadDays"); }
        }

        /// <summary>
        /// Read by Party.Id on each Party set.
        /// </summary>
        decimal partyBalance = 0;
        public decimal PartyBalance
        {
            get { return partyBalance; }
            set { partyBalance = value; FirePropertyChanges("PartyBalance"); }
        }

        /// <summary>
        /// Each set refetches the exchange rate first, then the symbol and country.
        /// </summary>
        CommonMstData currency = new CommonMstData();
        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value; FirePropertyChanges("Currency");
            }
        }
        /// <summary>
        /// Written by GetCurrencyProperties from the CurrencySymbol column of the currency row.
        /// </summary>
        String currencySymbol = String.Empty;
        public String CurrencySymbol
        {
            get { return currencySymbol; }
            set { currencySymbol = value; FirePropertyChanges("CurrencySymbol"); }
        }

        String currencyCountry = String.Empty;
        public String CurrencyCountry
        {
            get { return currencyCountry; }
            set { currencyCountry = value; FirePropertyChanges("CurrencyCountry"); }
        }

        /// <summary>
        /// Each set refetches the exchange rate for the current currency and Date.
        /// </summary>
        CommonMstData exchangeRateType = new CommonMstData();
        public CommonMstData ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            set
            {
                exchangeRateType = value; FirePropertyChanges("ExchangeRateType");
            }
        }

        /// <summary>
        /// Starts at 1. The ExchangeRate branch only recalculates amounts for values above 0.
        /// </summary>
        decimal exchangeRate = 1;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanges("ExchangeRate"); }
        }

        CommonMstData transporter = new CommonMstData();
        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value; FirePropertyChanges("Transporter");
            }
        }

        CommonMstData transitBin = new CommonMstData();
        public CommonMstData TransitBin
        {
            get
            {
                return transitBin;
            }
            set
            {
                transitBin = value; FirePropertyChanges("TransitBin");
            }
        }

        CommonMstData damagedBin = new CommonMstData();
        public CommonMstData DamagedBin
        {
            get
            {
                return damagedBin;
            }
            set
            {
                damagedBin = value; FirePropertyChanges("DamagedBin");
            }
        }

        CommonMstData returnBin = new CommonMstData();
        public CommonMstData ReturnBin
        {
            get
            {
                return returnBin;
            }
            set
            {
                returnBin = value; FirePropertyChanges("ReturnBin");
            }
        }

        /// <summary>
        /// Has no FirePropertyChanges branch, so assigning null leaves it null, unlike StorageBin.
        /// </summary>
        CommonMstData storageBinForConfiguration = new CommonMstData();
        public CommonMstData StorageBinForConfiguration
        {
            get
            {
                return storageBinForConfiguration;
            }
            set
            {
                storageBinForConfiguration = value; FirePropertyChanges("StorageBinForConfiguration");
            }
        }

        /// <summary>
        /// The header Product has only the null-replacement branch; body lines use their own
        /// Product.
        /// </summary>
        CommonMstData product = new CommonMstData();// Product
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value; FirePropertyChanges("Product");
            }
        }

        Int32 deliveriesMultiple = 0;
        public Int32 DeliveriesMultiple
        {
            get { return deliveriesMultiple; }
            set { deliveriesMultiple = value; FirePropertyChanges("DeliveriesMultiple"); }
        }

        /// <summary>
        /// Starts at the No value of YesOrNo.
        /// </summary>
        Int32 manualVoucher = (Int32)LandevelEnums.YesOrNo.No;
        public Int32 ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanges("ManualVoucher"); }
        }

        String mrVNo = String.Empty;
        public String MrVNo
        {
            get { return mrVNo; }
            set { mrVNo = value; FirePropertyChanges("MrVNo"); }
        }

        Int32 import = 0;
        public Int32 Import
        {
            get { return import; }
            set { import = value; FirePropertyChanges("Import"); }
        }

        String pendingOrderVNo = String.Empty;
        public String PendingOrderVNo
        {
            get { return pendingOrderVNo; }
            set { pendingOrderVNo = value; FirePropertyChanges("PendingOrderVNo"); }
        }

        String pendingOrderDate = String.Empty;
        public String PendingOrderDate
        {
            get { return pendingOrderDate; }
            set { pendingOrderDate = value; FirePropertyChanges("PendingOrderDate"); }
        }

        String pendingVNo = String.Empty;
        public String PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; FirePropertyChanges("PendingVNo"); }
        }

        String pendingDate = String.Empty;
        public String PendingDate
        {
            get { return pendingDate; }
            set { pendingDate = value; FirePropertyChanges("PendingDate"); }
        }

        String serialNo = String.Empty;
        public String SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; FirePropertyChanges("SerialNo"); }
        }

        /// <summary>
        /// Each non-null set reruns both discount passes over the body lines.
        /// </summary>
        CommonMstData discStructure = new CommonMstData();
        public CommonMstData DiscStructure
        {
            get
            {
                return discStructure;
            }
            set
            {
                discStructure = value; FirePropertyChanges("DiscStructure");
            }
        }

        CommonMstData costCentre = new CommonMstData();
        public CommonMstData CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value; FirePropertyChanges("CostCentre");
            }
        }

        Decimal addlDiscRate = 0;
        public Decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set { addlDiscRate = value; FirePropertyChanges("AddlDiscRate"); }
        }

        /// <summary>
        /// The header DiscRate is not used by the discount passes, which write each line's
        /// DiscRate.
        /// </summary>
        Decimal discRate = 0;
        public Decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanges("DiscRate"); }
        }

        /// <summary>
        /// Overwritten with the party's email on each Party set.
        /// </summary>
        String email = String.Empty;
        public String Email
        {
            get { return email; }
            set { email = value; FirePropertyChanges("Email"); }
        }

        /// <summary>
        /// Overwritten with the party's mobile number on each Party set.
        /// </summary>
        String mobileNo = String.Empty;
        public String MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanges("MobileNo"); }
        }

        String customer = String.Empty;
        public String Customer
        {
            get { return customer; }
            set { customer = value; FirePropertyChanges("Customer"); }
        }

        String transactedUser = String.Empty;
        public String TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanges("TransactedUser"); }
        }

        Int32 crs = 0;
        public Int32 CRS
        {
            get { return crs; }
            // Each set re-runs the CRS branch, which fills or zeroes reserved quantities on the
            // lines.
            set { crs = value; FirePropertyChanges("CRS"); }
        }

        Int64 editBinId = 0;
        public Int64 EditBinId
        {
            get
            {
                return editBinId;
            }
            set
            {
                // Compared with StorageBin.Id when balances are refreshed. Setting it alone does
                // not refresh them.
                editBinId = value; FirePropertyChanges("EditBinId");
            }
        }

        /// <summary>
        /// Starts at DateTime.Now from the local clock; nothing here derives it from Date or
        /// DueDate.
        /// </summary>
        DateTime deliveryDate = DateTime.Now;

        public DateTime DeliveryDate
        {
            get
            {
                return deliveryDate;
            }
            set
            {
                deliveryDate = value; FirePropertyChanges("DeliveryDate");
            }
        }

        /// <summary>
        /// yyyy-MM-dd text read from the deliveryDate field.
        /// </summary>
        public String DeliveryDateAsyyyyMMdd
        {
            get
            {
                return this.deliveryDate.ToString("yyyy-MM-dd");
            }
        }
        public String DeliveryDateAsddMMyyyy
        {
            get
            {
                return this.deliveryDate.ToString("dd-MM-yyyy");
            }
        }

        CommonMstData taxClassForConfiguration = new CommonMstData();
        public CommonMstData TaxClassForConfiguration
        {
            get
            {
                return taxClassForConfiguration;
            }
            set
            {
                taxClassForConfiguration = value; FirePropertyChanges("TaxClassForConfiguration");
            }
        }

        /// <summary>
        /// DNPS, EPWA, FMIR and IsZRA are stored and announced only; FirePropertyChanges has no
        /// branch for any of them.
        /// </summary>
        Int32 dNPS = 0;
        public Int32 DNPS
        {
            get { return dNPS; }
            set { dNPS = value; FirePropertyChanges("DNPS"); }
        }

        Int32 rB = 0;
        public Int32 RB
        {
            get { return rB; }
            set { rB = value; FirePropertyChanges("RB"); }
        }

        Boolean ePWA = false;
        public Boolean EPWA
        {
            get { return ePWA; }
            set { ePWA = value; FirePropertyChanges("EPWA"); }
        }

        CommonMstData sExecutive = new CommonMstData();
        public CommonMstData SExecutive
        {
            get
            {
                return sExecutive;
            }
            set
            {
                sExecutive = value; FirePropertyChanges("SExecutive");
            }
        }

        Int32 fMIR = 0;
        public Int32 FMIR
        {
            get { return fMIR; }
            set { fMIR = value; FirePropertyChanges("FMIR"); }
        }

        Int32 isZRA = 0;
        public Int32 IsZRA
        {
            get { return isZRA; }
            set { isZRA = value; FirePropertyChanges("IsZRA"); }
        }

        /// <summary>
        /// Apart from TaxClassForConfiguration, none of the ForConfiguration references has a
        /// branch, so a null assigned to them stays null.
        /// </summary>
        CommonMstData partyForConfiguration = new CommonMstData();
        public CommonMstData PartyForConfiguration
        {
            get
            {
                return partyForConfiguration;
            }
            set
            {
                partyForConfiguration = value; FirePropertyChanges("PartyForConfiguration");
            }
        }

        CommonMstData currencyForConfiguration = new CommonMstData();
        public CommonMstData CurrencyForConfiguration
        {
            get
            {
                return currencyForConfiguration;
            }
            set
            {
                currencyForConfiguration = value; FirePropertyChanges("CurrencyForConfiguration");
            }
        }

        CommonMstData branchForConfiguration = new CommonMstData();
        public CommonMstData BranchForConfiguration
        {
            get
            {
                return branchForConfiguration;
            }
            set
            {
                branchForConfiguration = value; FirePropertyChanges("BranchForConfiguration");
            }
        }

        CommonMstData locationForConfiguration = new CommonMstData();
        public CommonMstData LocationForConfiguration
        {
            get
            {
                return locationForConfiguration;
            }
            set
            {
                locationForConfiguration = value; FirePropertyChanges("LocationForConfiguration");
            }
        }

        CommonMstData agentForConfiguration = new CommonMstData();
        public CommonMstData AgentForConfiguration
        {
            get
            {
                return agentForConfiguration;
            }
            set
            {
                agentForConfiguration = value; FirePropertyChanges("AgentForConfiguration");
            }
        }

        CommonMstData cashAccount = new CommonMstData();
        public CommonMstData CashAccount
        {
            get
            {
                return cashAccount;
            }
            set
            {
                cashAccount = value; FirePropertyChanges("CashAccount");
            }
        }

        /// <summary>
        /// Unlike CashAccount, this has no branch, so a null assignment is kept.
        /// </summary>
        CommonMstData cashAccountConfiguration = new CommonMstData();
        public CommonMstData CashAccountConfiguration
        {
            get
            {
                return cashAccountConfiguration;
            }
            set
            {
                cashAccountConfiguration = value; FirePropertyChanges("CashAccountConfiguration");
            }
        }

        /// <summary>
        /// The Agent address fields are refilled from the agent's address record on each Agent set.
        /// </summary>
        String agentAddress1 = String.Empty;
        public String AgentAddress1
        {
            get { return agentAddress1; }
            set { agentAddress1 = value; FirePropertyChanges("AgentAddress1"); }
        }

        String agentAddress2 = String.Empty;
        public String AgentAddress2
        {
            get { return agentAddress2; }
            set { agentAddress2 = value; FirePropertyChanges("AgentAddress2"); }
        }

        String agentAddress3 = String.Empty;
        public String AgentAddress3
        {
            get { return agentAddress3; }
            set { agentAddress3 = value; FirePropertyChanges("AgentAddress3"); }
        }

        String agentCity = String.Empty;
        public String AgentCity
        {
            get { return agentCity; }
            set { agentCity = value; FirePropertyChanges("AgentCity"); }
        }

        String agentState = String.Empty;
        public String AgentState
        {
            get { return agentState; }
            set { agentState = value; FirePropertyChanges("AgentState"); }
        }

        String agentCountry = String.Empty;
        public String AgentCountry
        {
            get { return agentCountry; }
            set { agentCountry = value; FirePropertyChanges("AgentCountry"); }
        }

        String agentMobileNo = String.Empty;
        public String AgentMobileNo
        {
            get { return agentMobileNo; }
            set { agentMobileNo = value; FirePropertyChanges("AgentMobileNo"); }
        }

        String agentAltMobileNo = String.Empty;
        public String AgentAltMobileNo
        {
            get { return agentAltMobileNo; }
            set { agentAltMobileNo = value; FirePropertyChanges("AgentAltMobileNo"); }
        }

        String agentPIN = String.Empty;
        public String AgentPIN
        {
            get { return agentPIN; }
            set { agentPIN = value; FirePropertyChanges("AgentPIN"); }
        }

        String agentOfficeNo = String.Empty;
        public String AgentOfficeNo
        {
            get { return agentOfficeNo; }
            set { agentOfficeNo = value; FirePropertyChanges("AgentOfficeNo"); }
        }

        String agentResidenceNo = String.Empty;
        public String AgentResidenceNo
        {
            get { return agentResidenceNo; }
            set { agentResidenceNo = value; FirePropertyChanges("AgentResidenceNo"); }
        }

        String agentContactPerson = String.Empty;
        public String AgentContactPerson
        {
            get { return agentContactPerson; }
            set { agentContactPerson = value; FirePropertyChanges("AgentContactPerson"); }
        }

        String agentEmail = String.Empty;
        public String AgentEmail
        {
            get { return agentEmail; }
            set { agentEmail = value; FirePropertyChanges("AgentEmail"); }
        }

        String agentAltEmail = String.Empty;
        public String AgentAltEmail
        {
            get { return agentAltEmail; }
            set { agentAltEmail = value; FirePropertyChanges("AgentAltEmail"); }
        }

        String agentPAN = String.Empty;
        public String AgentPAN
        {
            get { return agentPAN; }
            set { agentPAN = value; FirePropertyChanges("AgentPAN"); }
        }

        String agentTIN = String.Empty;
        public String AgentTIN
        {
            get { return agentTIN; }
            set { agentTIN = value; FirePropertyChanges("AgentTIN"); }
        }

        String agentGST = String.Empty;
        public String AgentGST
        {
            get { return agentGST; }
            set { agentGST = value; FirePropertyChanges("AgentGST"); }
        }

        String agentCST = String.Empty;
        public String AgentCST
        {
            get { return agentCST; }
            set { agentCST = value; FirePropertyChanges("AgentCST"); }
        }

        String agentLicenceNo = String.Empty;
        public String AgentLicenceNo
        {
            get { return agentLicenceNo; }
            set { agentLicenceNo = value; FirePropertyChanges("AgentLicenceNo"); }
        }

        String agentCENo = String.Empty;
        public String AgentCENo
        {
            get { return agentCENo; }
            set { agentCENo = value; FirePropertyChanges("AgentCENo"); }
        }

        String agentCEDivision = String.Empty;
        public String AgentCEDivision
        {
            get { return agentCEDivision; }
            set { agentCEDivision = value; FirePropertyChanges("AgentCEDivision"); }
        }

        /// <summary>
        /// Copied from Agent.Name by the Agent branch.
        /// </summary>
        String agentName = String.Empty;
        public String AgentName
        {
            get { return agentName; }
            set { agentName = value; FirePropertyChanges("AgentName"); }
        }

        String agentGroup = String.Empty;
        public String AgentGroup
        {
            get { return agentGroup; }
            set { agentGroup = value; FirePropertyChanges("AgentGroup"); }
        }

        String agentCode = String.Empty;
        public String AgentCode
        {
            get { return agentCode; }
            set { agentCode = value; FirePropertyChanges("AgentCode"); }
        }

        String agentDescription = String.Empty;
        public String AgentDescription
        {
            get { return agentDescription; }
            set { agentDescription = value; FirePropertyChanges("AgentDescription"); }
        }

        /// <summary>
        /// Stored and announced only; no branch uses it.
        /// </summary>
        Int64 againstTransId = 0;
        public Int64 AgainstTransId
        {
            get { return againstTransId; }
            set { againstTransId = value; FirePropertyChanges("AgainstTransId"); }
        }

        String voucherSeries = String.Empty;
        public String VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); }
        }

        /// <summary>
        /// VoucherNo is an int and VoucherSeries is text. VoucherSeriesNo below is separate and is
        /// not derived from them here.
        /// </summary>
        Int32 voucherNo = 0;
        public Int32 VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanges("VoucherNo"); }
        }

        /// <summary>
        /// This auto-property raises no change notification.
        /// </summary>
        public String VoucherSeriesNo { get; set; }

        /// <summary>
        /// Starts as a fresh BarcodePolicyMstData and is replaced with another one if set to null.
        /// </summary>
        BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();
        public BarcodePolicyMstData BarcodePolicyData
        {
            get
            {
                return barcodePolicyData;
            }
            set
            {
                barcodePolicyData = value; FirePropertyChanges("BarcodePolicyData");
            }
        }
    }
}
