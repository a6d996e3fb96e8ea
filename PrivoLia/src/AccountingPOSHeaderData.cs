/*
 * Holds the header of a point-of-sale sales voucher as bindable properties and keeps the rest of
 * the voucher in step when a header choice changes. Every setter, except those of VoucherSeriesNo,
 * VoucherNo, VoucherSeries and DuplicateCopy, writes its backing field and calls
 * FirePropertyChanged. That method raises PropertyChanged and then, for selected property names,
 * swaps null master references for empty ones and recalculates dependent data on the owning view
 * model: row rates, schemes and taxes, stock or return balances, discount-structure rates,
 * exchange-rate conversions, branch and party details, due date and totals. Many of those steps
 * assign other header properties, so one change can cascade; for example, Party can set
 * DiscStructure and Currency, and Currency sets ExchangeRate.
 */
using System;
using System.ComponentModel;

using TalleTor;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.Constants;
using System.Collections.Generic;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Bindable header state for a sales voucher. Its setters drive recalculation on the owning
    /// view model: the class reads the article entry, body rows, charges and summary, and writes
    /// rates, balances and discounts back into them.
    /// </summary>
    public class AccountingPOSHeaderData : INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// Owning view model. The dispatch in FirePropertyChanged reads and updates its article
        /// entry, body rows, charges and deductions rows, summary data, menu item id and discount
        /// structure list. The constructor assigns it before anything else.
        /// </summary>
        AccountingPOSViewModel _viewModel;

        /// <summary>
        /// Master-data lookups by master id: address, delivery address, registration, bank, account
        /// preferences and item attributes. They are used when Branch or Party change and when
        /// discount rules are matched against a product's brand and category.
        /// </summary>
        MasterPropertiesHelper _mph;

        /// <summary>
        /// Shared list helper for the server date, exchange-rate lookups and fetching master
        /// records by id while the parent chain of a product is walked. GetCurrencyProperties
        /// creates its own separate helper instead of using this one.
        /// </summary>
        ListHelper lh;

        #endregion

        #region Constructor

        /// <summary>
        /// Binds the header to its view model and starts the voucher on the server's date rather
        /// than the local clock.
        /// </summary>
        public AccountingPOSHeaderData(AccountingPOSViewModel viewModel)
        {
            _viewModel = viewModel;

            _mph = new MasterPropertiesHelper();

            lh = new ListHelper();

            // Written to the backing field, not through Date. No notification is raised, so no
            // repricing, tax or exchange-rate work runs while the object is still being built.
            date = lh.GetServerDate();
        }

        #endregion

        #region Fire Property Changed

        /// <summary>
        /// Central change hook. It raises PropertyChanged, then branches on the property name to
        /// replace nulls and recalculate whatever depends on that property. Names without a branch,
        /// such as the address, registration and invoice text fields, only raise the event.
        /// Assignments inside a branch go through setters, so they re-enter this method recursively
        /// before the current branch finishes.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            // The event is created with a no-op handler, so this check passes even when nothing
            // has subscribed, and the dependent recalculation still runs.
            if (PropertyChanged != null)
            {
                // A null or empty name skips both the event and all recalculation below.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers are told about the new value before the dependent recalculation
                    // runs, so derived values reach a bound view through later notifications.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // A new date or price list can change every row's rate, scheme and tax, so the
                    // whole voucher is repriced here in a fixed order: article entry, row rates,
                    // schemes, taxes, totals, then exchange rate.
                    if (propertyName == "Date" || propertyName == "PriceList")
                    {
                        // Null is swapped for an empty record through the PriceList setter. That
                        // setter re-enters this method and runs this whole branch once for the new
                        // value, then the rest of this call runs it again. Because every reference
                        // branch below uses the same pattern, master references handled here do
                        // not stay null after a setter call, and later code reads their Id without
                        // checking.
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }

                        // Re-notifying Product on the article entry makes it handle its product
                        // again under the new date or price list. This is skipped when no product
                        // with an Id above 0 is chosen.
                        if (_viewModel._articlesData.Product != null)
                        {
                            if (_viewModel._articlesData.Product.Id > 0)
                            {
                                _viewModel._articlesData.FirePropertyChanged("Product");
                            }
                        }

                        // There are three separate passes rather than one loop. Every row has its
                        // rate, MRP and discount rate set before any scheme is applied, and
                        // body-wise schemes reach all rows before multi-product barcode schemes.
                        // Each later pass therefore sees every row already updated by the earlier
                        // one.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                            {
                                data.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            }

                            foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                            {
                                data.ApplyBodyWiseSchemeValue();
                            }

                            foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                            {
                                data.ApplyMultiProductsOfDiffBarcodeBodyWiseSchemeValue();
                            }
                        }


                        // Rows are re-taxed only when a tax class with an Id above 0 is selected,
                        // and only rows that carry a product. Tax rates are set before the
                        // inclusive rate, in the same order as the TaxClass branch.
                        if (TaxClass != null)
                        {
                            if (TaxClass.Id > 0)
                            {
                                if (_viewModel._bodyDataSource != null)
                                {
                                    foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                                    {
                                        if (data.Product != null)
                                        {
                                            if (data.Product.Id > 0)
                                            {
                                                data.SetTaxRates();

                                                data.SetIncRate();
                                            }
                                        }

                                    }
                                }
                            }
                        }

                        // Totals are recomputed only after rates, schemes and taxes have been
                        // updated on all rows.
                        _viewModel.UpdateSummaryData();


                        // The rate is looked up last, for the current currency, rate type and
                        // date. Date returns the current clock time when the stored day is today.
                        // The ExchangeRate setter triggers its own branch, which, for a positive
                        // rate, re-fires Rate on rows and refreshes charges and totals once more.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);


                    }

                    else if (propertyName == "InvoiceMode")
                    {
                        // The mode and account references below follow the same rule: a null
                        // assignment is replaced with an empty record through the setter, which
                        // re-enters this method once with the non-null value.
                        if (InvoiceMode == null)
                        {
                            InvoiceMode = new MstType();
                        }

                    }

                    else if (propertyName == "PaymentMode")
                    {
                        if (PaymentMode == null)
                        {
                            PaymentMode = new MstType();
                        }
                    }

                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }

                    else if (propertyName == "CouponAccount")
                    {
                        if (CouponAccount == null)
                        {
                            CouponAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "DiscStructure")
                    {
                        // A null structure becomes an empty one, and the re-entered call for that
                        // empty record takes the else path, so both discount methods run with its
                        // Id. A non-null structure reapplies the global rules first and then the
                        // against-invoice rules.
                        if (DiscStructure == null)
                        {
                            DiscStructure = new CommonMstData();
                        }
                        else
                        {
                            // Order matters: the against-invoice method runs second, so for the
                            // rows it matches, its result replaces what this call set.
                            GetDiscRateUsingDiscStructureProperties();

                            GetDiscRateUsingDiscStructurePropertiesForAgainstInVoice();
                        }
                    }

                    else if (propertyName == "TaxClass")
                    {
                        // Changing the tax class re-taxes the article entry and then the body
                        // rows.
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                        if (_viewModel._articlesData.Product.Id > 0)
                        {
                            _viewModel._articlesData.SetTaxRates();
                        }
                        // The first pass re-taxes only rows that have a product with an Id above
                        // 0, and updates their inclusive rate.
                        if (_viewModel._bodyDataSource != null)
                        {
                            foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                            {
                                if (data.Product != null)
                                {
                                    if (data.Product.Id > 0)
                                    {
                                        data.SetTaxRates();

                                        data.SetIncRate();
                                    }
                                }
                            }
                        }

                        // The second pass covers every row, including rows without a product. It
                        // sets tax rates again and then the inclusive fields. The Select is lazy,
                        // so the ToList call is what makes it run; the resulting list is
                        // discarded.
                        if (TaxClass != null)
                        {
                            if (_viewModel._bodyDataSource != null)
                            {
                                _viewModel._bodyDataSource.Select(
                                    x =>
                                    {
                                        x.SetTaxRates();
                                        x.SetInclFields();
                                        return x;
                                    }).ToList();
                            }
                        }
                    }

                    else if (propertyName == "Branch")
                    {
                        // A new branch reloads its address, registration and bank details into the
                        // Branch properties and refreshes the stock or return balance shown on
                        // each row.
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }

                        // All three records are fetched for the branch that is now current before
                        // any Branch text property is assigned.
                        AccountAddressData accountAddressData_Branch = _mph.GetMstAddressDataByGivenId(Branch.Id);

                        AccountRegistrationInfoData accountRegistrationInfoDatar_Branch = _mph.GetMstRegistrationInfoDataByGivenId(Branch.Id);

                        AccountBankInfoData accountBankInfoData_Branch = _mph.GetMstBankInfoDataByGivenId(Branch.Id);

                        SetBranchAddressData(accountAddressData_Branch);

                        if (_viewModel != null)
                        {
                            // On the sales-return menu the rows get a return balance; everywhere
                            // else they get the ordinary stock balance. The Location and
                            // StorageBin branches make the same choice.
                            if (_viewModel._menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.SalesReturn))
                            {
                                SetBodyProductReturnBalanceByChangeOfBranchOrLocation();
                            }

                            else
                            {
                                // Location.Id is read without a null check. The Location setter
                                // replaces null with an empty record, and the balance method does
                                // nothing unless both ids are above 0.
                                SetBodyProductBalanceByChangeOfBranchOrLocation(Branch.Id, Location.Id);
                            }
                        }

                        // Registration and bank details are copied after the balances are
                        // refreshed. Each assignment raises only its own notification.
                        SetBranchRegistrationInfoData(accountRegistrationInfoDatar_Branch);

                        SetBranchBankInfoData(accountBankInfoData_Branch);
                    }

                    else if (propertyName == "Location")
                    {
                        // Changing the location reruns the same balance refresh as a branch
                        // change, with the current branch and location ids.
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }

                        if (_viewModel != null)
                        {
                            if (_viewModel._menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.SalesReturn))
                            {
                                SetBodyProductReturnBalanceByChangeOfBranchOrLocation();
                            }

                            else
                            {
                                SetBodyProductBalanceByChangeOfBranchOrLocation(Branch.Id, Location.Id);
                            }
                        }
                    }

                    else if (propertyName == "StorageBin")
                    {
                        // The storage bin is passed to the balance lookups and compared with
                        // EditBinId there, so changing it also refreshes every row's balance.
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }

                        if (_viewModel != null)
                        {
                            if (_viewModel._menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.SalesReturn))
                            {
                                SetBodyProductReturnBalanceByChangeOfBranchOrLocation();
                            }

                            else
                            {
                                SetBodyProductBalanceByChangeOfBranchOrLocation(Branch.Id, Location.Id);
                            }
                        }
                    }

                    else if (propertyName == "CSTAccount")
                    {
                        if (CSTAccount == null)
                        {
                            CSTAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Party")
                    {
                        // Selecting a party pulls its preferences, discount structure, due date,
                        // contact and registration details, currency and bill discount into the
                        // voucher. Several of these go through setters, so the DiscStructure,
                        // Customer and Currency branches each run from here.
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }

                        // Preferences are loaded once for the party and reused below for the
                        // discount structure, due days, currency and bill discount.
                        AccountPreferencesData accountPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.Id);

                        // With party-wise structures enabled, the structure is picked from the
                        // view model's list by the id stored in the party's preferences. When none
                        // matches, a party with a parent falls back to its parent group's
                        // preferred structure. A party without a parent has its structure cleared.
                        if (LoginUserOptions.EnablePartyWiseDiscStructuresInSales)
                        {
                            List<CommonMstData> partyWiseDiscStructure = _viewModel.DiscStructureList
                                                        .Where(x => x.Id.Equals(accountPreferencesdata.DiscStructure.Id))
                                                        .ToList();

                            // If the list holds several entries with the same id, the first one is
                            // used.
                            if (partyWiseDiscStructure != null && partyWiseDiscStructure.Count > 0)
                            {
                                // Assigning through the setter reapplies the discount rules to all
                                // rows under the chosen structure.
                                DiscStructure = partyWiseDiscStructure[0];
                            }
                            else if (Party.ParentId > 0)
                            {
                                AccountPreferencesData accountGroupPreferencesdata = _mph.GetMstAccountPreferencesDataByGivenId(Party.ParentId);

                                List<CommonMstData> accountGroupWiseDiscStructure = _viewModel.DiscStructureList
                                                        .Where(x => x.Id.Equals(accountGroupPreferencesdata.DiscStructure.Id))
                                                        .ToList();

                                // If the group's structure is not in the list either,
                                // DiscStructure keeps its current value.
                                if (accountGroupWiseDiscStructure != null && accountGroupWiseDiscStructure.Count > 0)
                                {
                                    DiscStructure = accountGroupWiseDiscStructure[0];
                                }
                            }
                            else
                            {
                                // Null goes through the setter, which swaps in an empty record and
                                // then reapplies discount rules for that empty structure.
                                DiscStructure = null;
                            }
                        }

                        // The due date counts from the stored date field, not from the Date
                        // property, so the getter's current-time substitution does not apply. With
                        // 30 due days the due date is 30 days after the header date. With 0 or a
                        // negative value it equals the header date.
                        if (accountPreferencesdata.DueDays > 0)
                        {
                            DueDate = date.AddDays(accountPreferencesdata.DueDays);
                        }
                        else
                        {
                            DueDate = date;
                        }

                        // The party's address and registration records are looked up by the party
                        // id.
                        AccountAddressData accountAddressData_Party = _mph.GetMstAddressDataByGivenId(Party.Id);

                        AccountAddressData accountDeliveryAddressData_Party = _mph.GetMstDeliveryAddressDataByGivenId(Party.Id);

                        AccountRegistrationInfoData accountRegistrationInfoDatar_Party = _mph.GetMstRegistrationInfoDataByGivenId(Party.Id);

                        // SetPartyAddressData may set Customer, which is then copied into CustName
                        // through the Customer branch.
                        SetPartyAddressData(accountAddressData_Party);

                        SetPartyRegistrationInfoData(accountRegistrationInfoDatar_Party);

                        // This may assign Currency, which recomputes the exchange rate and the
                        // currency symbol for the party's preferred currency.
                        GetPartyWiseCurrencies(accountPreferencesdata);

                        // With party-wise bill discounts enabled, the party's bill discount rate
                        // is written straight into the view model's summary data.
                        if (LoginUserOptions.EnablePartyWiseBillDiscounts){if (accountPreferencesdata != null) _viewModel._summaryData.BillDiscRate = accountPreferencesdata.BillDiscRate;}
                    }

                    else if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                        {
                            SalesAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "LoyalityAccount")
                    {
                        if (LoyalityAccount == null)
                        {
                            LoyalityAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "VATAccount")
                    {
                        if (VATAccount == null)
                        {
                            VATAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }

                    else if (propertyName == "RoundoffAccount")
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "CardAccount")
                    {
                        if (CardAccount == null)
                        {
                            CardAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "UPIAccount")
                    {
                        if (UPIAccount == null)
                        {
                            UPIAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Remarks")
                    {
                        // nothing
                    }

                    else if (propertyName == "Scheme")
                    {
                        if (Scheme == null)
                        {
                            Scheme = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }

                    else if (propertyName == "BarcodePolicyData")
                    {
                        if (BarcodePolicyData == null)
                        {
                            BarcodePolicyData = new BarcodePolicyMstData();
                        }
                    }

                    else if (propertyName == "ExchangeRateType")
                    {
                        if (ExchangeRateType == null)
                        {
                            ExchangeRateType = new CommonMstData();
                        }

                        // A rate type change looks up the rate again for the current currency and
                        // date. Assigning ExchangeRate then reprices rows through its own branch.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);
                    }

                    else if (propertyName == "Currency")
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }

                        // A currency change looks up the rate again, then reloads the symbol and
                        // country text for the new currency.
                        ExchangeRate = lh.GetExchangeRate(Currency.Id, ExchangeRateType.Id, Date);

                        GetCurrencyProperties();
                    }

                    else if (propertyName == "ExchangeRate")
                    {
                        // Only a positive rate triggers conversion work. A zero or negative rate
                        // is stored and announced, but rows, charges and totals are left
                        // untouched.
                        if (ExchangeRate > 0)
                        {
                            // Rows with a product and a positive quantity have their Rate change
                            // re-raised so they handle their rate again under the new exchange
                            // rate. The lazy Select runs only because of ToList, and the list
                            // itself is not used.
                            List<AccountingPOSBodyData> accountingPOSBodyDatas = _viewModel._bodyDataSource
                                                                          .Where(x => x.Product.Id > 0 && x.Qty > 0)
                                                                          .Select(y => { y.FirePropertyChanged("Rate"); return y; })
                                                                          .ToList();

                            // Every charges and deductions row gets the new rate first, so the
                            // Charges and Deductions notifications that follow run with it.
                            List<ChargesDeductionData> chargesDeductionDatas = _viewModel._chargesDeductionDataSource
                                .Select(x => { x.ExchangeRate = ExchangeRate; return x; })
                                .ToList();

                            // Only rows with a positive charge, or below a positive deduction, are
                            // re-notified for that amount.
                            List<ChargesDeductionData> tempChargesDeductionDatas = _viewModel._chargesDeductionDataSource
                                .Where(x => x.Charges > 0)
                                .Select(y => { y.FirePropertyChanged("Charges"); return y; })
                                .ToList();

                            List<ChargesDeductionData> tempChargesDeductionDatas1 = _viewModel._chargesDeductionDataSource
                                                                                    .Where(x => x.Deductions > 0)
                                                                                    .Select(y => { y.FirePropertyChanged("Deductions"); return y; })
                                                                                    .ToList();


                            // Voucher totals are recomputed after all rows and charges have been
                            // refreshed, then the charges and deductions totals.
                            _viewModel.UpdateSummaryData();
                            _viewModel.UpdateChargesDeductionsData();
                        }
                    }

                    else if (propertyName == "ExSalesAccount")
                    {
                        if (ExSalesAccount == null)
                        {
                            ExSalesAccount = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Customer")
                    {
                        // CustName mirrors Customer, reading the backing field the setter has just
                        // written.
                        CustName = customer;
                    }

                    #region configuration words

                    else if (propertyName == "PartyForConfiguration")
                    {
                        // The configuration references follow the same null-to-empty rule and have
                        // no other dependent work.
                        if (PartyForConfiguration == null)
                        {
                            PartyForConfiguration = new CommonMstData();
                        }

                    }

                    else if (propertyName == "ExecutiveForConfiguration")
                    {
                        if (ExecutiveForConfiguration == null)
                        {
                            ExecutiveForConfiguration = new CommonMstData();
                        }

                    }

                    else if (propertyName == "CardACForConfiguration")
                    {
                        if (CardACForConfiguration == null)
                        {
                            CardACForConfiguration = new CommonMstData();
                        }

                    }

                    else if (propertyName == "UPIACForConfiguration")
                    {
                        if (UPIACForConfiguration == null)
                        {
                            UPIACForConfiguration = new CommonMstData();
                        }
                    }

                    #endregion

                }
            }
        }

        #endregion

        #region Utility functions

        /// <summary>
        /// Recomputes ReturnBalance for every row that has a product, for the current storage bin.
        /// Nothing happens unless the row collection exists and both Branch and Location have ids
        /// above 0, though neither id is passed to the lookups. The RMA option chooses the
        /// barcode-based lookup over the product-and-bin lookup.
        /// </summary>
        private void SetBodyProductReturnBalanceByChangeOfBranchOrLocation()
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (Branch != null && Branch.Id > 0)
                {
                    if (Location != null && Location.Id > 0)
                    {
                        if (LoginUserOptions.EnableRMA)
                        {
                            // When the selected bin is the one stored as EditBinId, the row's
                            // PendingRaisedQty is added to the looked-up figure; for example, a
                            // looked-up 8 with PendingRaisedQty 2 gives 10. Any other bin uses the
                            // looked-up figure alone.
                            if (StorageBin.Id == EditBinId)
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0)
                                       .ToList()
                                        .Select(
                                        x =>
                                        {
                                            x.ReturnBalance = x.GetBarcodeProductReturnBalanceByBranchAndLocation(StorageBin.Id, x.Product) + x.PendingRaisedQty;
                                            return x;
                                        }).ToList();
                            else
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0)
                                .ToList()
                                .Select(
                                x =>
                                {
                                    x.ReturnBalance = x.GetBarcodeProductReturnBalanceByBranchAndLocation(StorageBin.Id, x.Product);
                                    return x;
                                }).ToList();
                        }

                        else
                        {
                            // The same bin rule applies without RMA, using the product-and-bin
                            // return lookup.
                            if (StorageBin != null && StorageBin.Id == EditBinId)
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0)
                                .ToList()
                                .Select(
                                x =>
                                {
                                    x.ReturnBalance = x.GetReturnBalanceByProductIdAndBinId(x.Product, StorageBin.Id) + x.PendingRaisedQty;
                                    return x;
                                }).ToList();
                            else
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0)
                               .ToList()
                               .Select(
                               x =>
                               {
                                   x.ReturnBalance = x.GetReturnBalanceByProductIdAndBinId(x.Product, StorageBin.Id);
                                   return x;
                               }).ToList();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes Balance for every row that has a product. The caller passes the branch and
        /// location ids, and both must be above 0. The storage bin and the EditBinId rule work as
        /// in the return-balance method.
        /// </summary>
        private void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0)
                {
                    if (locationId > 0)
                    {
                        if (LoginUserOptions.EnableRMA)
                        {
                            // The RMA option selects the barcode-based balance lookup. Both
                            // lookups receive branch, location, bin and product, and a bin
                            // matching EditBinId adds PendingRaisedQty.
                            if (StorageBin.Id == EditBinId)
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0)
                                        .ToList()
                                        .Select(
                                        x =>
                                        {
                                            x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty;
                                            return x;
                                        }).ToList();
                            else
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0)
                                        .ToList()
                                        .Select(
                                        x =>
                                        {
                                            x.Balance = x.GetBarcodeProductBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                                            return x;
                                        }).ToList();
                        }

                        else
                        {
                            if (StorageBin != null && StorageBin.Id == EditBinId)
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0)
                                        .ToList()
                                        .Select(
                                        x =>
                                        {
                                            x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product) + x.PendingRaisedQty;
                                            return x;
                                        }).ToList();
                            else
                                _viewModel._bodyDataSource.Where(y => y.Product.Id > 0)
                                        .ToList()
                                        .Select(
                                        x =>
                                        {
                                            x.Balance = x.GetBalanceByBranchAndLocation(branchId, locationId, StorageBin.Id, x.Product);
                                            return x;
                                        }).ToList();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the branch's registration numbers into the Branch registration properties. Each
        /// assignment raises only its own notification.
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
        /// Copies up to three bank slots of the branch. Slot n takes its account number, bank name
        /// and branch details from the same bank info record.
        /// </summary>
        private void SetBranchBankInfoData(AccountBankInfoData bankInfoData)
        {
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

        /// <summary>
        /// Copies the branch's postal and contact details. It is called from the Branch branch
        /// before the row balances are refreshed.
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
        /// Fills both the general customer fields (mobile, email, code, description, three address
        /// lines) and the Party fields from the party record and its address. It runs on every
        /// party change, so edits to these fields are overwritten then.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            // The customer name is overwritten with the party name only when loyalty points are
            // disabled. With them enabled, Customer keeps its current text.
            if (!LoginUserOptions.EnableLoyalityPoints)
                Customer = Party.Name;

            MobileNo = addressData.MobileNo;

            Email = addressData.Email;

            // Code and Description come from the party master record itself rather than from its
            // address.
            Code = party.Code;

            Description = party.Description;


            Address1 = addressData.Address1;

            Address2 = addressData.Address2;

            Address3 = addressData.Address3;

            PartyName = Party.Name;

            PartyAddress1 = addressData.Address1;

            PartyAddress2 = addressData.Address2;

            PartyAddress3 = addressData.Address3;

            PartyCity = addressData.City;

            PartyMobileNo = addressData.MobileNo;

            PartyPIN = addressData.PIN;

            PartyOfficeNo = addressData.OfficeNo;

            PartyResidenceNo = addressData.ResidenceNo;

            PartyContactPerson = addressData.ContactPerson;

            PartyEmail = addressData.Email;
        }

        /// <summary>
        /// Copies the party's registration numbers into the Party registration properties.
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

        #endregion

        #region Global discount structure logic

        /// <summary>
        /// Sets each row's discount from the selected discount structure. In the regular pass a row
        /// takes the first fitting rule at the most specific level: the product, then its parent
        /// groups from nearest upward, then its brand, then its category; otherwise it falls back
        /// to SetDiscRateInDiscStructure. A rule fits when it belongs to the structure, is
        /// effective on or before the header date, and its Qty threshold does not exceed the row's
        /// base quantity. The combo pass that follows uses pooled quantities.
        /// </summary>
        public void GetDiscRateUsingDiscStructureProperties()
        {
            if (LoginUserOptions.EnableDiscStructureInSales)
            {
                // Rules come from the session's cached list. With no cached rules the regular pass
                // does nothing, not even the fallback for a structure without an id.
                if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
                {
                    // A structure with an id of 0 or below sends every row to
                    // SetDiscRateInDiscStructure in the else branch instead of matching rules.
                    if (DiscStructure.Id > 0)
                    {
                        List<DiscStructureMstData> output = LoginUserSession._discStructureMstDataList
                        .Where(x => x.MstId.Equals(DiscStructure.Id))
                        .ToList();
                        // When the structure has no rules in the cache, rows keep their current
                        // discounts.
                        if (output != null && output.Count > 0)
                        {
                            foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                            {
                                // Brand and category are read for every row in the collection,
                                // before the product and quantity check.
                                ItemAttributesData productAttributesData = _mph.GetMstAttributesDataByGivenId(data.Product.Id);

                                long BrandId = productAttributesData.Brand.Id;

                                long CategoryId = productAttributesData.Category.Id;

                                // Rows without a product, or with a base quantity of 0, keep their
                                // current discount.
                                if (data.Product.Id > 0 && data.QtyInBase > 0)
                                {
                                    // The second OrderByDescending re-sorts the whole sequence,
                                    // and LINQ ordering is stable, so the result is Qty descending
                                    // with ties broken by latest EffectiveFrom. The first element
                                    // is the highest qualifying threshold. With rules at Qty 5 for
                                    // 10% and Qty 10 for 15%, a row of 12 gets 15%, a row of 7
                                    // gets 10%, and a row of 3 matches neither.
                                    IEnumerable<DiscStructureMstData> productOutput = output.OrderByDescending(rd => rd.EffectiveFrom)
                                                                                   .OrderByDescending(rd => rd.Qty)
                                                                                   .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                                                                   .Where(rd => rd.Qty <= data.QtyInBase)
                                                                                   .Where(rd => rd.ItemId.Equals(data.Product.Id)); //Product
                                    // A product-level match is applied inside GetContinueLoop and
                                    // ends the work for this row.
                                    if (GetContinueLoop(productOutput, data))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        // Set when an ancestor group matches, so the row can skip
                                        // the brand and category levels after the do loop ends.
                                        bool isLoopBreak = false;

                                        CommonMstData tempData = new CommonMstData();

                                        // The walk starts from the product's own master record and
                                        // steps to its parent before the first test, so
                                        // product-level rules are not tested again.
                                        tempData = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());

                                        // Climbs one parent per iteration and tests rules keyed on
                                        // that ancestor. The loop stops at the first ancestor with
                                        // a fitting rule, or after reaching an ancestor whose
                                        // ParentId is 0. The body runs at least once.
                                        do
                                        {
                                            // Each step reads the master record for the current
                                            // record's parent id, passed as text.
                                            tempData = lh.GetMasterDataFromDataBaseUsingMstId(tempData.ParentId.ToString());

                                            IEnumerable<DiscStructureMstData> anyProductOutput = output.OrderByDescending(rd => rd.EffectiveFrom)
                                                                                           .OrderByDescending(rd => rd.Qty)
                                                                                           .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                                                                           .Where(rd => rd.Qty <= data.QtyInBase)
                                                                                           .Where(rd => rd.ItemId.Equals(tempData.Id)); //Product

                                            // break only leaves the do loop, so the flag carries
                                            // the match out to the foreach.
                                            if (GetContinueLoop(anyProductOutput, data))
                                            {
                                                isLoopBreak = true;
                                                break;
                                            }

                                        } while (tempData.ParentId != 0);

                                        if (isLoopBreak)
                                        {
                                            continue;
                                        }

                                        // Brand rules are tried only when neither the product nor
                                        // any ancestor group matched.
                                        IEnumerable<DiscStructureMstData> brandOutput = output.OrderByDescending(rd => rd.EffectiveFrom)
                                                                                     .OrderByDescending(rd => rd.Qty)
                                                                               .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                                                                 .Where(rd => rd.Qty <= data.QtyInBase)
                                                                               .Where(rd => rd.ItemId.Equals(BrandId)); //Brand
                                        if (GetContinueLoop(brandOutput, data))
                                        {
                                            continue;
                                        }

                                        // Category is the last rule level before the fallback.
                                        IEnumerable<DiscStructureMstData> categoryOutput = output.OrderByDescending(rd => rd.EffectiveFrom)
                                                                                        .OrderByDescending(rd => rd.Qty)
                                                                               .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                                                                 .Where(rd => rd.Qty <= data.QtyInBase)
                                                                              .Where(rd => rd.ItemId.Equals(CategoryId)); //Category
                                        if (GetContinueLoop(categoryOutput, data))
                                        {
                                            continue;
                                        }

                                        // No level matched, so the row's own discount-structure
                                        // handling decides its discount.
                                        data.SetDiscRateInDiscStructure();
                                    }
                                }
                            }
                        }
                    }

                    else
                    {
                        // Runs for every row, with or without a product. The lazy Select is driven
                        // by ToList.
                        _viewModel._bodyDataSource.Select(
                        x =>
                        {
                            x.SetDiscRateInDiscStructure();
                            return x;
                        }).ToList();
                    }
                }
            }


            // The combo pass is enabled independently and runs after the regular pass. Where a
            // combo rule fits a row, its discount overwrites what the regular pass set.
            if (LoginUserOptions.EnableComboDiscStructureInSales)
            {
                if (LoginUserSession._comboDiscStructureMstDataList != null && LoginUserSession._comboDiscStructureMstDataList.Count > 0)
                {
                    if (DiscStructure.Id > 0)
                    {
                        // Combo rules for the selected structure come from the session's separate
                        // combo cache.
                        List<DiscStructureMstData> output = LoginUserSession._comboDiscStructureMstDataList
                        .Where(x => x.MstId.Equals(DiscStructure.Id))
                        .ToList();
                        if (output != null && output.Count > 0)
                        {
                            foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                            {
                                if (data.Product.Id > 0 && data.QtyInBase > 0)
                                {
                                    // A row takes part only if the structure has a combo rule for
                                    // that row's own product.
                                    List<DiscStructureMstData> productOutput = output
                                                                        .Where(x => x.ItemId.Equals(data.Product.Id))
                                                                        .ToList();
                                    if (productOutput != null && productOutput.Count > 0)
                                    {
                                        List<AccountingPOSBodyData> productOutputBodyDataList = new List<AccountingPOSBodyData>();

                                        // The qualifying quantity is pooled across every row whose
                                        // product appears in any rule of the structure, not only
                                        // in this row's rule.
                                        List<long> productOutputIds = output
                                                                    .Select(x => x.ItemId)
                                                                    .Distinct()
                                                                    .ToList();

                                        foreach (long dsData in productOutputIds)
                                        {
                                            List<AccountingPOSBodyData> bodyDataSourceFilterdtOutput = _viewModel._bodyDataSource
                                                                                .Where(x => x.Product.Id.Equals(dsData))
                                                                                .ToList();

                                            // Listed products that are not on the voucher add
                                            // nothing to the pool.
                                            if (bodyDataSourceFilterdtOutput != null && bodyDataSourceFilterdtOutput.Count > 0)
                                            {
                                                productOutputBodyDataList.AddRange(bodyDataSourceFilterdtOutput);
                                            }
                                        }

                                        decimal dataQty = 0;

                                        if (productOutputBodyDataList != null && productOutputBodyDataList.Count > 0)
                                        {
                                            // Example: the structure lists items A and B, and the
                                            // rows hold A with base quantity 2 and B with 3.
                                            // dataQty is 5, so a combo rule for A with Qty 5 fits
                                            // A's row even though that row holds only 2. A product
                                            // on several rows adds each row's quantity.
                                            dataQty = productOutputBodyDataList.Sum(x => x.QtyInBase);
                                        }

                                        if (dataQty > 0)
                                        {
                                            // Same ordering and date filter as the regular pass,
                                            // but the Qty threshold is compared with the pooled
                                            // quantity, and only rules for this row's product
                                            // apply.
                                            IEnumerable<DiscStructureMstData> anyOutput = output.OrderByDescending(rd => rd.EffectiveFrom)
                                                                                .OrderByDescending(rd => rd.Qty)
                                                                                .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                                                                .Where(rd => rd.Qty <= dataQty)
                                                                                .Where(rd => rd.ItemId.Equals(data.Product.Id)); //Product
                                            if (GetContinueLoop(anyOutput, data))
                                            {
                                                continue;
                                            }

                                        }
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // A structure without an id sends every row to SetDiscRateInDiscStructure,
                        // as in the regular pass.
                        _viewModel._bodyDataSource.Select(
                        x =>
                        {
                            x.SetDiscRateInDiscStructure();
                            return x;
                        }).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Materialises the filtered rules. When at least one exists, it applies the first through
        /// GetDiscRate and returns true. For a null or empty sequence it returns false and leaves
        /// the row unchanged. Callers treat true as the signal to stop trying less specific levels.
        /// </summary>
        public bool GetContinueLoop(IEnumerable<DiscStructureMstData> output, AccountingPOSBodyData data)
        {
            List<DiscStructureMstData> list = new List<DiscStructureMstData>();

            if (output != null)
            {
                // The query is enumerated here, so its filters read the row and header values as
                // they stand at this call.
                list = output.ToList();
                if (list != null && list.Count > 0)
                {
                    GetDiscRate(list, data);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Applies one rule, list[0], to a row. A positive DiscRate is applied as the rate;
        /// otherwise the rule gives a fixed amount per base unit. A null or empty list is ignored.
        /// </summary>
        private void GetDiscRate(List<DiscStructureMstData> list, AccountingPOSBodyData data)
        {
            if (list != null && list.Count > 0)
            {
                // The rate path sets DiscRate and leaves Disc as it was.
                if (list[0].DiscRate > 0)
                {
                    data.DiscRate = list[0].DiscRate;
                }

                else
                {
                    // Any existing rate is cleared before the amount is set, so the row ends with
                    // rate 0 and a fixed amount.
                    if (data.DiscRate > 0)
                    {
                        data.DiscRate = 0;
                    }

                    // The amount scales with base quantity: DiscPerQty 2.5 on QtyInBase 4 gives
                    // Disc 10. A rule with both values at 0 clears the rate and sets Disc to 0.
                    data.Disc = list[0].DiscPerQty * data.QtyInBase;
                }
            }
        }

        /// <summary>
        /// Repeats the regular product, group, brand and category cascade only while the article
        /// entry is in against-invoice mode. It applies only to rows with a positive InvQty as well
        /// as a product and base quantity. It has no combo pass and no branch for a structure
        /// without an id; rows where no level matches fall back to SetDiscRateInDiscStructure.
        /// </summary>
        private void GetDiscRateUsingDiscStructurePropertiesForAgainstInVoice()
        {
            if (_viewModel._articlesData.AgainstInvNo == true)
            {
                if (LoginUserOptions.EnableDiscStructureInSales)
                {
                    if (LoginUserSession._discStructureMstDataList != null && LoginUserSession._discStructureMstDataList.Count > 0)
                    {
                        if (DiscStructure.Id > 0)
                        {
                            List<DiscStructureMstData> output = LoginUserSession._discStructureMstDataList
                            .Where(x => x.MstId.Equals(DiscStructure.Id))
                            .ToList();
                            if (output != null && output.Count > 0)
                            {
                                foreach (AccountingPOSBodyData data in _viewModel._bodyDataSource)
                                {
                                    ItemAttributesData productAttributesData = _mph.GetMstAttributesDataByGivenId(data.Product.Id);

                                    long BrandId = productAttributesData.Brand.Id;

                                    long CategoryId = productAttributesData.Category.Id;

                                    // InvQty above 0 limits this pass to rows that carry an
                                    // invoice quantity.
                                    if (data.Product.Id > 0 && data.QtyInBase > 0 && data.InvQty > 0)
                                    {
                                        IEnumerable<DiscStructureMstData> productOutput = output.OrderByDescending(rd => rd.EffectiveFrom)
                                                                                       .OrderByDescending(rd => rd.Qty)
                                                                                       .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                                                                       .Where(rd => rd.Qty <= data.QtyInBase)
                                                                                       .Where(rd => rd.ItemId.Equals(data.Product.Id)); //Product
                                        if (GetContinueLoop(productOutput, data))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            bool isLoopBreak = false;

                                            CommonMstData tempData = new CommonMstData();

                                            tempData = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());

                                            // Same parent-chain walk as the regular pass, nearest
                                            // ancestor first, with the flag carrying a match out
                                            // of the do loop.
                                            do
                                            {
                                                tempData = lh.GetMasterDataFromDataBaseUsingMstId(tempData.ParentId.ToString());

                                                IEnumerable<DiscStructureMstData> anyProductOutput = output.OrderByDescending(rd => rd.EffectiveFrom)
                                                                                               .OrderByDescending(rd => rd.Qty)
                                                                                               .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                                                                               .Where(rd => rd.Qty <= data.QtyInBase)
                                                                                               .Where(rd => rd.ItemId.Equals(tempData.Id)); //Product

                                                if (GetContinueLoop(anyProductOutput, data))
                                                {
                                                    isLoopBreak = true;
                                                    break;
                                                }

                                            } while (tempData.ParentId != 0);

                                            if (isLoopBreak)
                                            {
                                                continue;
                                            }

                                            IEnumerable<DiscStructureMstData> brandOutput = output.OrderByDescending(rd => rd.EffectiveFrom)
                                                                                         .OrderByDescending(rd => rd.Qty)
                                                                                   .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                                                                     .Where(rd => rd.Qty <= data.QtyInBase)
                                                                                   .Where(rd => rd.ItemId.Equals(BrandId)); //Brand
                                            if (GetContinueLoop(brandOutput, data))
                                            {
                                                continue;
                                            }

                                            IEnumerable<DiscStructureMstData> categoryOutput = output.OrderByDescending(rd => rd.EffectiveFrom)
                                                                                            .OrderByDescending(rd => rd.Qty)
                                                                                   .Where(rd => rd.EffectiveFrom.Date <= _viewModel._headerData.Date.Date)
                                                                                     .Where(rd => rd.Qty <= data.QtyInBase)
                                                                                  .Where(rd => rd.ItemId.Equals(CategoryId)); //Category
                                            if (GetContinueLoop(categoryOutput, data))
                                            {
                                                continue;
                                            }

                                            data.SetDiscRateInDiscStructure();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        #endregion

        #region Get Currency Properties

        /// <summary>
        /// Reloads CurrencySymbol and CurrencyCountry for the selected currency from a data row.
        /// With no currency (Id 0 or below) or no row, the previous symbol and country stay.
        /// </summary>
        public void GetCurrencyProperties()
        {
            if (Currency.Id > 0)
            {
                // A fresh ListHelper is created for this lookup rather than the shared lh field.
                ListHelper listHelper = new ListHelper();

                System.Data.DataRow dataRow = listHelper.GetCurrencyProperties(Currency.Id);

                if (dataRow != null)
                {
                    // Column values are converted with ToString, so a database null becomes empty
                    // text.
                    CurrencyCountry = dataRow["CurrencyCountry"].ToString();
                    CurrencySymbol = dataRow["CurrencySymbol"].ToString();
                }
            }
        }

        #endregion

        #region Get Party wise Currencies

        /// <summary>
        /// When party-wise currencies are enabled and a party with an Id above 0 is selected,
        /// switches the view model's header currency to the party's preferred one. A preference
        /// without a currency, null or with Id 0, leaves the currency unchanged.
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
                                // Assigning through the setter runs the Currency branch, which
                                // refreshes the exchange rate and the symbol.
                                _viewModel._headerData.Currency = accountPreferencesdata.Currency;
                            }
                        }
                    }
                }
            }
        }

        #endregion


        #region Properties

        #region Date

        /// <summary>
        /// Backing value for the voucher date; the constructor replaces it with the server date.
        /// The DateAs strings and the due-date calculation read this stored value directly.
        /// </summary>
        DateTime date = DateTime.Now;

        /// <summary>
        /// Setting it reprices the whole voucher through the Date branch of FirePropertyChanged.
        /// </summary>
        public DateTime Date
        {
            get
            {
                // When the stored day is today, the current clock time is returned, so the day
                // comes from the stored value and the time from now. Any other day returns the
                // stored value unchanged.
                if (date.Date == DateTime.Now.Date)
                {
                    return DateTime.Now;
                }
                else
                    return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// DateAsString and DateAsyyyyMMdd both give year-month-day; the two properties below
        /// reorder the same parts.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        #endregion Date

        #region Branch

        /// <summary>
        /// Selected branch. It starts as an empty record and the dispatcher keeps it non-null, so
        /// the Location and StorageBin branches read Branch.Id without checking.
        /// </summary>
        CommonMstData branch = new CommonMstData();

        /// <summary>
        /// Setting it reloads the Branch detail properties and refreshes row balances.
        /// </summary>
        public CommonMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        /// <summary>
        /// Branch address, bank and registration text fields are written by the Set helpers when
        /// the branch changes. They have no dispatch branch of their own; each setter only raises
        /// its own notification.
        /// </summary>
        string branchAddress1 = string.Empty;

        public string BranchAddress1
        {
            get
            {
                return branchAddress1;
            }
            set
            {
                branchAddress1 = value;
                FirePropertyChanged("BranchAddress1");
            }
        }

        string branchAddress2 = string.Empty;

        public string BranchAddress2
        {
            get
            {
                return branchAddress2;
            }
            set
            {
                branchAddress2 = value;
                FirePropertyChanged("BranchAddress2");
            }
        }

        string branchAddress3 = string.Empty;

        public string BranchAddress3
        {
            get
            {
                return branchAddress3;
            }
            set
            {
                branchAddress3 = value;
                FirePropertyChanged("BranchAddress3");
            }
        }

        #region Account Nos

        /// <summary>
        /// Three numbered bank slots. Account number, bank name and details with the same number
        /// come from one bank info record.
        /// </summary>
        string branchAccountNo1 = string.Empty;

        public string BranchAccountNo1
        {
            get
            {
                return branchAccountNo1;
            }
            set
            {
                branchAccountNo1 = value;
                FirePropertyChanged("BranchAccountNo1");
            }
        }

        string branchBankName1 = string.Empty;

        public string BranchBankName1
        {
            get
            {
                return branchBankName1;
            }
            set
            {
                branchBankName1 = value;
                FirePropertyChanged("BranchBankName1");
            }
        }

        string branchDetails1 = string.Empty;

        public string BranchDetails1
        {
            get
            {
                return branchDetails1;
            }
            set
            {
                branchDetails1 = value;
                FirePropertyChanged("BranchDetails1");
            }
        }


        string branchAccountNo2 = string.Empty;

        public string BranchAccountNo2
        {
            get
            {
                return branchAccountNo2;
            }
            set
            {
                branchAccountNo2 = value;
                FirePropertyChanged("BranchAccountNo2");
            }
        }

        string branchBankName2 = string.Empty;

        public string BranchBankName2
        {
            get
            {
                return branchBankName2;
            }
            set
            {
                branchBankName2 = value;
                FirePropertyChanged("BranchBankName2");
            }
        }

        string branchDetails2 = string.Empty;

        public string BranchDetails2
        {
            get
            {
                return branchDetails2;
            }
            set
            {
                branchDetails2 = value;
                FirePropertyChanged("BranchDetails2");
            }
        }


        string branchAccountNo3 = string.Empty;

        public string BranchAccountNo3
        {
            get
            {
                return branchAccountNo3;
            }
            set
            {
                branchAccountNo3 = value;
                FirePropertyChanged("BranchAccountNo3");
            }
        }

        string branchBankName3 = string.Empty;

        public string BranchBankName3
        {
            get
            {
                return branchBankName3;
            }
            set
            {
                branchBankName3 = value;
                FirePropertyChanged("BranchBankName3");
            }
        }

        string branchDetails3 = string.Empty;

        public string BranchDetails3
        {
            get
            {
                return branchDetails3;
            }
            set
            {
                branchDetails3 = value;
                FirePropertyChanged("BranchDetails3");
            }
        }

        #endregion Account Nos

        string branchAltMobileNo = string.Empty;

        public string BranchAltMobileNo
        {
            get
            {
                return branchAltMobileNo;
            }
            set
            {
                branchAltMobileNo = value;
                FirePropertyChanged("BranchAltMobileNo");
            }
        }

        string branchAltEmail = string.Empty;

        public string BranchAltEmail
        {
            get
            {
                return branchAltEmail;
            }
            set
            {
                branchAltEmail = value;
                FirePropertyChanged("BranchAltEmail");
            }
        }

        string branchCountry = string.Empty;

        public string BranchCountry
        {
            get
            {
                return branchCountry;
            }
            set
            {
                branchCountry = value;
                FirePropertyChanged("BranchCountry");
            }
        }

        string branchCity = string.Empty;

        public string BranchCity
        {
            get
            {
                return branchCity;
            }
            set
            {
                branchCity = value;
                FirePropertyChanged("BranchCity");
            }
        }

        string branchState = string.Empty;

        public string BranchState
        {
            get
            {
                return branchState;
            }
            set
            {
                branchState = value;
                FirePropertyChanged("BranchState");
            }
        }

        string branchPIN = string.Empty;

        public string BranchPIN
        {
            get
            {
                return branchPIN;
            }
            set
            {
                branchPIN = value;
                FirePropertyChanged("BranchPIN");
            }
        }

        string branchMobileNo = string.Empty;

        public string BranchMobileNo
        {
            get
            {
                return branchMobileNo;
            }
            set
            {
                branchMobileNo = value;
                FirePropertyChanged("BranchMobileNo");
            }
        }

        string branchOfficeNo = string.Empty;

        public string BranchOfficeNo
        {
            get
            {
                return branchOfficeNo;
            }
            set
            {
                branchOfficeNo = value;
                FirePropertyChanged("BranchOfficeNo");
            }
        }

        string branchResidenceNo = string.Empty;

        public string BranchResidenceNo
        {
            get
            {
                return branchResidenceNo;
            }
            set
            {
                branchResidenceNo = value;
                FirePropertyChanged("BranchResidenceNo");
            }
        }

        string branchContactPerson = string.Empty;

        public string BranchContactPerson
        {
            get
            {
                return branchContactPerson;
            }
            set
            {
                branchContactPerson = value;
                FirePropertyChanged("BranchContactPerson");
            }
        }

        string branchEmail = string.Empty;

        public string BranchEmail
        {
            get
            {
                return branchEmail;
            }
            set
            {
                branchEmail = value;
                FirePropertyChanged("BranchEmail");
            }
        }

        #region Registration Info

        string branchPAN = string.Empty;

        public string BranchPAN
        {
            get
            {
                return branchPAN;
            }
            set
            {
                branchPAN = value;
                FirePropertyChanged("BranchPAN");
            }
        }

        string branchTIN = string.Empty;

        public string BranchTIN
        {
            get
            {
                return branchTIN;
            }
            set
            {
                branchTIN = value;
                FirePropertyChanged("BranchTIN");
            }
        }

        string branchGST = string.Empty;

        public string BranchGST
        {
            get
            {
                return branchGST;
            }
            set
            {
                branchGST = value;
                FirePropertyChanged("BranchGST");
            }
        }

        string branchCST = string.Empty;

        public string BranchCST
        {
            get
            {
                return branchCST;
            }
            set
            {
                branchCST = value;
                FirePropertyChanged("BranchCST");
            }
        }

        string branchLicenceNo = string.Empty;

        public string BranchLicenceNo
        {
            get
            {
                return branchLicenceNo;
            }
            set
            {
                branchLicenceNo = value;
                FirePropertyChanged("BranchLicenceNo");
            }
        }

        string branchCENo = string.Empty;

        public string BranchCENo
        {
            get
            {
                return branchCENo;
            }
            set
            {
                branchCENo = value;
                FirePropertyChanged("BranchCENo");
            }
        }

        string branchCEDivision = string.Empty;

        public string BranchCEDivision
        {
            get
            {
                return branchCEDivision;
            }
            set
            {
                branchCEDivision = value;
                FirePropertyChanged("BranchCEDivision");
            }
        }

        #endregion Registration Info

        #endregion Branch

        #region Location

        /// <summary>
        /// Selected location. Its Id goes to the balance lookups along with the branch Id, and
        /// changing it refreshes every row's balance.
        /// </summary>
        CommonMstData location = new CommonMstData();

        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        #endregion Location

        #region Scheme

        /// <summary>
        /// Scheme has only the null-to-empty rule in the dispatcher; setting it does not reapply
        /// schemes to rows here.
        /// </summary>
        CommonMstData scheme = new CommonMstData();

        public CommonMstData Scheme
        {
            get
            {
                return scheme;
            }
            set
            {
                scheme = value;
                FirePropertyChanged("Scheme");
            }
        }

        #endregion Scheme

        #region Party

        /// <summary>
        /// Selected party account. SetPartyAddressData also reads this backing field directly for
        /// Code and Description.
        /// </summary>
        CommonMstData party = new CommonMstData();

        /// <summary>
        /// Setting it loads the party's preferences and details through the Party branch.
        /// </summary>
        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        #region MstType

        /// <summary>
        /// Invoice and payment modes use MstType, and the dispatcher keeps them non-null.
        /// </summary>
        MstType invoiceMode = new MstType();

        public MstType InvoiceMode
        {
            get
            {
                return invoiceMode;
            }
            set
            {
                invoiceMode = value;
                FirePropertyChanged("InvoiceMode");
            }
        }

        MstType paymentMode = new MstType();

        public MstType PaymentMode
        {
            get
            {
                return paymentMode;
            }
            set
            {
                paymentMode = value;
                FirePropertyChanged("PaymentMode");
            }
        }

        #endregion MstType

        /// <summary>
        /// Party text fields are copied from the party record and its address by the Set helpers
        /// and only raise their own notifications.
        /// </summary>
        string partyName = string.Empty;

        public string PartyName
        {
            get
            {
                return partyName;
            }
            set
            {
                partyName = value;
                FirePropertyChanged("PartyName");
            }
        }

        string partyAddress1 = string.Empty;

        public string PartyAddress1
        {
            get
            {
                return partyAddress1;
            }
            set
            {
                partyAddress1 = value;
                FirePropertyChanged("PartyAddress1");
            }
        }

        string partyAddress2 = string.Empty;

        public string PartyAddress2
        {
            get
            {
                return partyAddress2;
            }
            set
            {
                partyAddress2 = value;
                FirePropertyChanged("PartyAddress2");
            }
        }

        string partyAddress3 = string.Empty;

        public string PartyAddress3
        {
            get
            {
                return partyAddress3;
            }
            set
            {
                partyAddress3 = value;
                FirePropertyChanged("PartyAddress3");
            }
        }

        string partyCity = string.Empty;

        public string PartyCity
        {
            get
            {
                return partyCity;
            }
            set
            {
                partyCity = value;
                FirePropertyChanged("PartyCity");
            }
        }

        string partyPIN = string.Empty;

        public string PartyPIN
        {
            get
            {
                return partyPIN;
            }
            set
            {
                partyPIN = value;
                FirePropertyChanged("PartyPIN");
            }
        }

        string partyMobileNo = string.Empty;

        public string PartyMobileNo
        {
            get
            {
                return partyMobileNo;
            }
            set
            {
                partyMobileNo = value;
                FirePropertyChanged("PartyMobileNo");
            }
        }

        string partyOfficeNo = string.Empty;

        public string PartyOfficeNo
        {
            get
            {
                return partyOfficeNo;
            }
            set
            {
                partyOfficeNo = value;
                FirePropertyChanged("PartyOfficeNo");
            }
        }

        string partyResidenceNo = string.Empty;

        public string PartyResidenceNo
        {
            get
            {
                return partyResidenceNo;
            }
            set
            {
                partyResidenceNo = value;
                FirePropertyChanged("PartyResidenceNo");
            }
        }

        string partyContactPerson = string.Empty;

        public string PartyContactPerson
        {
            get
            {
                return partyContactPerson;
            }
            set
            {
                partyContactPerson = value;
                FirePropertyChanged("PartyContactPerson");
            }
        }

        string partyEmail = string.Empty;

        public string PartyEmail
        {
            get
            {
                return partyEmail;
            }
            set
            {
                partyEmail = value;
                FirePropertyChanged("PartyEmail");
            }
        }

        #region Registration Info

        string partyPAN = string.Empty;

        public string PartyPAN
        {
            get
            {
                return partyPAN;
            }
            set
            {
                partyPAN = value;
                FirePropertyChanged("PartyPAN");
            }
        }

        string partyTIN = string.Empty;

        public string PartyTIN
        {
            get
            {
                return partyTIN;
            }
            set
            {
                partyTIN = value;
                FirePropertyChanged("PartyTIN");
            }
        }

        string partyGST = string.Empty;

        public string PartyGST
        {
            get
            {
                return partyGST;
            }
            set
            {
                partyGST = value;
                FirePropertyChanged("PartyGST");
            }
        }

        string partyCST = string.Empty;

        public string PartyCST
        {
            get
            {
                return partyCST;
            }
            set
            {
                partyCST = value;
                FirePropertyChanged("PartyCST");
            }
        }

        string partyLicenceNo = string.Empty;

        public string PartyLicenceNo
        {
            get
            {
                return partyLicenceNo;
            }
            set
            {
                partyLicenceNo = value;
                FirePropertyChanged("PartyLicenceNo");
            }
        }

        string partyCENo = string.Empty;

        public string PartyCENo
        {
            get
            {
                return partyCENo;
            }
            set
            {
                partyCENo = value;
                FirePropertyChanged("PartyCENo");
            }
        }

        string partyCEDivision = string.Empty;

        public string PartyCEDivision
        {
            get
            {
                return partyCEDivision;
            }
            set
            {
                partyCEDivision = value;
                FirePropertyChanged("PartyCEDivision");
            }
        }

        #endregion Registration Info

        #region Accounts

        /// <summary>
        /// Posting accounts for the voucher; each has only the null-to-empty rule in the
        /// dispatcher.
        /// </summary>
        CommonMstData salesAccount = new CommonMstData();

        public CommonMstData SalesAccount
        {
            get
            {
                return salesAccount;
            }
            set
            {
                salesAccount = value;
                FirePropertyChanged("SalesAccount");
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
                vatAccount = value;
                FirePropertyChanged("VATAccount");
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
                cstAccount = value;
                FirePropertyChanged("CSTAccount");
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
                roundoffAccount = value;
                FirePropertyChanged("RoundoffAccount");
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
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }

        CommonMstData cardAccount = new CommonMstData();

        public CommonMstData CardAccount
        {
            get
            {
                return cardAccount;
            }
            set
            {
                cardAccount = value;
                FirePropertyChanged("CardAccount");
            }
        }

        CommonMstData upiAccount = new CommonMstData();

        public CommonMstData UPIAccount
        {
            get
            {
                return upiAccount;
            }
            set
            {
                upiAccount = value;
                FirePropertyChanged("UPIAccount");
            }
        }

        CommonMstData loyalityAccount = new CommonMstData();

        public CommonMstData LoyalityAccount
        {
            get
            {
                return loyalityAccount;
            }
            set
            {
                loyalityAccount = value;
                FirePropertyChanged("LoyalityAccount");
            }
        }

        #endregion Accounts

        /// <summary>
        /// Tax class used to re-tax rows. Changing it, or changing Date or PriceList while its Id
        /// is above 0, recomputes row taxes.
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
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }

        /// <summary>
        /// Price list; changing it runs the same full repricing as a date change.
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
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        /// <summary>
        /// Discount structure whose rules the discount methods apply. Changing it reapplies
        /// discounts, and the Party branch can change it.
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
                discStructure = value;
                FirePropertyChanged("DiscStructure");
            }
        }

        /// <summary>
        /// Customer name. Every change is copied into CustName, and SetPartyAddressData overwrites
        /// it with the party name unless loyalty points are enabled.
        /// </summary>
        string customer = string.Empty;

        public string Customer
        {
            get
            {
                return customer;
            }
            set
            {
                customer = value;
                FirePropertyChanged("Customer");
            }
        }

        /// <summary>
        /// This and the general contact and address fields that follow are overwritten from the
        /// party's address each time the party changes.
        /// </summary>
        string mobileNo = string.Empty;

        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }

        string email = string.Empty;

        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }

        /// <summary>
        /// Defaults to the moment the object was created; DOBAsString formats only the date part.
        /// </summary>
        DateTime dob = DateTime.Now;

        public DateTime DOB
        {
            get
            {
                return dob;
            }
            set
            {
                dob = value;
                FirePropertyChanged("DOB");
            }
        }

        public string DOBAsString
        {
            get { return dob.ToString("yyyy-MM-dd"); }
        }

        string copyVNo = string.Empty;

        public string CopyVNo
        {
            get
            {
                return copyVNo;
            }
            set
            {
                copyVNo = value;
                FirePropertyChanged("CopyVNo");
            }
        }

        string remarks = string.Empty;

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        string instNo = string.Empty;

        public string InstNo
        {
            get
            {
                return instNo;
            }
            set
            {
                instNo = value;
                FirePropertyChanged("InstNo");
            }
        }

        string instDetails = string.Empty;

        public string InstDetails
        {
            get
            {
                return instDetails;
            }
            set
            {
                instDetails = value;
                FirePropertyChanged("InstDetails");
            }
        }

        string refBillNo = string.Empty;

        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        /// <summary>
        /// Reference bill date with the same rule as Date: when its stored day is today, the getter
        /// returns the current time. The text forms below read the stored value.
        /// </summary>
        DateTime refBillDate = DateTime.Now;

        public DateTime RefBillDate
        {
            get
            {
                if (refBillDate.Date == DateTime.Now.Date)
                {
                    return DateTime.Now;
                }
                else
                    return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string RefBillDateAsyyyyMMdd
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string RefBillDateAsddMMyyyy
        {
            get
            {
                return refBillDate.ToString("dd-MM-yyyy");
            }
        }

        public string RefBillDateAsMMddyyyy
        {
            get
            {
                return refBillDate.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Set from the party master record by SetPartyAddressData whenever the party changes.
        /// </summary>
        string code = string.Empty;

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        string description = string.Empty;

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        string address1 = string.Empty;

        public string Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }

        string address2 = string.Empty;

        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }

        /// <summary>
        /// Only notifies. The dispatcher has no branch for Inclusive, so toggling it does not
        /// recompute rows here.
        /// </summary>
        bool inclusive = false;

        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }

        string lastVno = string.Empty;

        public string LastVNo
        {
            get
            {
                return lastVno;
            }
            set
            {
                lastVno = value;
                FirePropertyChanged("LastVNo");
            }
        }

        string cardNo = string.Empty;

        public string CardNo
        {
            get
            {
                return cardNo;
            }
            set
            {
                cardNo = value;
                FirePropertyChanged("CardNo");
            }
        }

        /// <summary>
        /// The voucher series and number setters here raise no PropertyChanged, so bound views are
        /// not told when these values change.
        /// </summary>
        string voucherSeriesNo = string.Empty;

        public string VoucherSeriesNo
        {
            get
            {
                return voucherSeriesNo;
            }
            set
            {
                voucherSeriesNo = value;
            }
        }

        int voucherNo = 0;

        public int VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }

        string voucherSeries = string.Empty;

        public string VoucherSeries
        {
            get
            {
                return voucherSeries;
            }
            set
            {
                voucherSeries = value;
            }
        }

        /// <summary>
        /// Currency of the voucher. Changing it looks up ExchangeRate again and reloads the symbol
        /// and country.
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
                currency = value;
                FirePropertyChanged("Currency");
            }
        }

        /// <summary>
        /// DiscPercentage only notifies; this class ties no recalculation to it.
        /// </summary>
        decimal discPercentage = 0;

        public decimal DiscPercentage
        {
            get
            {
                return discPercentage;
            }
            set
            {
                discPercentage = value;
                FirePropertyChanged("DiscPercentage");
            }
        }

        /// <summary>
        /// Storage bin used in the balance lookups. When its Id equals EditBinId, row balances
        /// include the pending raised quantity.
        /// </summary>
        CommonMstData storageBin = new CommonMstData();

        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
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
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }

        string address3 = string.Empty;

        public string Address3
        {
            get { return address3; }
            set { address3 = value; FirePropertyChanged("Address3"); }
        }

        string invNo = string.Empty;

        public string InvNo
        {
            get { return invNo; }
            set { invNo = value; FirePropertyChanged("InvNo"); }
        }

        string mrVNo = string.Empty;

        public string MrVNo
        {
            get { return mrVNo; }
            set { mrVNo = value; FirePropertyChanged("MrVNo"); }
        }

        string invDate = string.Empty;

        public string InvDate
        {
            get { return invDate; }
            set { invDate = value; FirePropertyChanged("InvDate"); }
        }

        string originalInvCode = string.Empty;

        public string OriginalInvCode
        {
            get { return originalInvCode; }
            set { originalInvCode = value; FirePropertyChanged("OriginalInvCode"); }
        }

        string originalInvNo = string.Empty;

        public string OriginalInvNo
        {
            get { return originalInvNo; }
            set { originalInvNo = value; FirePropertyChanged("OriginalInvNo"); }
        }

        string invRefBillDate = string.Empty;

        public string InvRefBillDate
        {
            get { return invRefBillDate; }
            set { invRefBillDate = value; FirePropertyChanged("InvRefBillDate"); }
        }

        string invRefBillNo = string.Empty;

        public string InvRefBillNo
        {
            get { return invRefBillNo; }
            set { invRefBillNo = value; FirePropertyChanged("InvRefBillNo"); }
        }

        string transactedUser = string.Empty;

        public string TransactedUser
        {
            get { return transactedUser; }
            set { transactedUser = value; FirePropertyChanged("TransactedUser"); }
        }

        CommonMstData executive = new CommonMstData();

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        string voucherSeriesText = string.Empty;

        public string VoucherSeriesText
        {
            get { return voucherSeriesText; }
            set { voucherSeriesText = value; FirePropertyChanged("VoucherSeriesText"); }
        }

        int manualVoucher = 0;

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); }
        }

        /// <summary>
        /// Starts at 1. Any positive value, whether set by a lookup or directly, reconverts row
        /// rates, charges and deductions and recomputes totals.
        /// </summary>
        decimal exchangeRate = 1;

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        /// <summary>
        /// Rate type paired with Currency and Date for the exchange-rate lookup.
        /// </summary>
        CommonMstData exchangeRateType = new CommonMstData();

        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; FirePropertyChanged("ExchangeRateType"); }
        }

        /// <summary>
        /// Symbol and country are set by GetCurrencyProperties and only notify.
        /// </summary>
        string currencySymbol = string.Empty;

        public string CurrencySymbol
        {
            get { return currencySymbol; }
            set
            {
                currencySymbol = value;
                FirePropertyChanged("CurrencySymbol");
            }
        }

        string currencyCountry = string.Empty;

        public string CurrencyCountry
        {
            get { return currencyCountry; }
            set
            {
                currencyCountry = value;
                FirePropertyChanged("CurrencyCountry");
            }
        }

        string lrNo = string.Empty;

        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value; FirePropertyChanged("LrNo"); }
        }

        DateTime lrDate = DateTime.Now;

        public DateTime LRDate
        {
            get { return lrDate; }
            set { lrDate = value; FirePropertyChanged("LrDate"); }
        }

        public string LRDateAsString
        {
            get { return lrDate.ToString("yyyy-MM-dd"); }
        }

        string broker = string.Empty;

        public string Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanged("Broker"); }
        }

        string waybill = string.Empty;

        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanged("Waybill"); }
        }

        string vehicle = string.Empty;

        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanged("Vehicle"); }
        }

        string driver = string.Empty;

        public string Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanged("Driver"); }
        }

        CommonMstData agent = new CommonMstData();

        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanged("Agent"); }
        }

        CommonMstData transporter = new CommonMstData();

        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value; FirePropertyChanged("Transporter"); }
        }

        BarcodePolicyMstData barcodePolicyData = new BarcodePolicyMstData();

        public BarcodePolicyMstData BarcodePolicyData
        {
            get { return barcodePolicyData; }
            set { barcodePolicyData = value; FirePropertyChanged("BarcodePolicyData"); }
        }

        CommonMstData couponAccount = new CommonMstData();

        public CommonMstData CouponAccount
        {
            get { return couponAccount; }
            set { couponAccount = value; FirePropertyChanged("CouponAccount"); }
        }

        CommonMstData division = new CommonMstData();

        public CommonMstData Division
        {
            get { return division; }
            set { division = value; FirePropertyChanged("Division"); }
        }

        /// <summary>
        /// Bin id compared with StorageBin.Id by both balance methods; a match adds each row's
        /// PendingRaisedQty to its balance. The setter only notifies, so balances are not refreshed
        /// until the branch, location or bin changes.
        /// </summary>
        long editBinId = 0;

        public long EditBinId
        {
            get { return editBinId; }
            set { editBinId = value; FirePropertyChanged("EditBinId"); }
        }

        long copyVNoTransId = 0;

        public long CopyVNoTransId
        {
            get { return copyVNoTransId; }
            set { copyVNoTransId = value; FirePropertyChanged("CopyVNoTransId"); }
        }

        long holdedAgainstTransId = 0;

        public long HoldedAgainstTransId
        {
            get { return holdedAgainstTransId; }
            set { holdedAgainstTransId = value; FirePropertyChanged("HoldedAgainstTransId"); }
        }

        string psUser = string.Empty;

        public string PSUser
        {
            get { return psUser; }
            set { psUser = value; FirePropertyChanged("PSUser"); }
        }

        CommonMstData exSalesAccount = new CommonMstData();

        public CommonMstData ExSalesAccount
        {
            get { return exSalesAccount; }
            set { exSalesAccount = value; FirePropertyChanged("ExSalesAccount"); }
        }

        /// <summary>
        /// The DuplicateCopy setter raises no notification.
        /// </summary>
        string duplicateCopy = string.Empty;

        public string DuplicateCopy
        {
            get { return duplicateCopy; }
            set { duplicateCopy = value; }
        }

        decimal oldSaleRate = 0;

        public decimal OldSaleRate
        {
            get { return oldSaleRate; }
            set { oldSaleRate = value; FirePropertyChanged("OldSaleRate"); }
        }

        decimal newSaleRate = 0;

        public decimal NewSaleRate
        {
            get { return newSaleRate; }
            set { newSaleRate = value; FirePropertyChanged("NewSaleRate"); }
        }

        int otp = 0;

        public int OTP
        {
            get { return otp; }
            set { otp = value; FirePropertyChanged("OTP"); }
        }

        string userName = string.Empty;

        public string UserName
        {
            get { return userName; }
            set { userName = value; FirePropertyChanged("UserName"); }
        }

        string productName = string.Empty;

        public string ProductName
        {
            get { return productName; }
            set { productName = value; FirePropertyChanged("ProductName"); }
        }

        decimal discAmount = 0;

        public decimal DiscAmount
        {
            get { return discAmount; }
            set { discAmount = value; FirePropertyChanged("DiscAmount"); }
        }

        /// <summary>
        /// Set from Customer by the dispatcher whenever Customer changes.
        /// </summary>
        string custName = string.Empty;

        public string CustName
        {
            get { return custName; }
            set { custName = value; FirePropertyChanged("CustName"); }
        }

        /// <summary>
        /// Set by the Party branch from the stored header date plus the party's due days.
        /// </summary>
        DateTime dueDate = DateTime.Now;

        public DateTime DueDate
        {
            get { return dueDate; }
            set { dueDate = value; FirePropertyChanged("DueDate"); }
        }

        /// <summary>
        /// Text forms of the due date in three orders of day, month and year.
        /// </summary>
        public string DueDateAsyyyyMMdd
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

        #endregion Party

        #region configuration words

        /// <summary>
        /// Configuration references are kept non-null by the dispatcher and have no other dependent
        /// work. CreatedTime and CustomerForConfiguration only notify.
        /// </summary>
        CommonMstData partyForConfiguration = new CommonMstData();

        public CommonMstData PartyForConfiguration
        {
            get { return partyForConfiguration; }
            set { partyForConfiguration = value; FirePropertyChanged("PartyForConfiguration"); }
        }

        string createdTime = string.Empty;

        public string CreatedTime
        {
            get { return createdTime; }
            set { createdTime = value; FirePropertyChanged("CreatedTime"); }
        }

        string customerForConfiguration = string.Empty;

        public string CustomerForConfiguration
        {
            get { return customerForConfiguration; }
            set { customerForConfiguration = value; FirePropertyChanged("CustomerForConfiguration"); }
        }

        CommonMstData executiveForConfiguration = new CommonMstData();

        public CommonMstData ExecutiveForConfiguration
        {
            get { return executiveForConfiguration; }
            set { executiveForConfiguration = value; FirePropertyChanged("ExecutiveForConfiguration"); }
        }

        CommonMstData cardACForConfiguration = new CommonMstData();

        public CommonMstData CardACForConfiguration
        {
            get { return cardACForConfiguration; }
            set { cardACForConfiguration = value; FirePropertyChanged("CardACForConfiguration"); }
        }

        CommonMstData upiACForConfiguration = new CommonMstData();

        public CommonMstData UPIACForConfiguration
        {
            get { return upiACForConfiguration; }
            set { upiACForConfiguration = value; FirePropertyChanged("UPIACForConfiguration"); }
        }

        /// <summary>
        /// Starts with an empty handler, so it is not null even before anyone subscribes, and
        /// FirePropertyChanged always goes on to its dependent work.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        bool dFCV = false;

        public bool DFCV
        {
            get { return dFCV; }
            set { dFCV = value; FirePropertyChanged("DFCV"); }
        }

        string terminalId = string.Empty;

        public string TerminalId
        {
            get { return terminalId; }
            set { terminalId = value; FirePropertyChanged("TerminalId"); }
        }

        /// <summary>
        /// Invoice code, number, date, time, fiscal code and sale type are plain text fields that
        /// only raise their own notifications.
        /// </summary>
        string invoiceCode = string.Empty;

        public string InvoiceCode
        {
            get
            {
                return invoiceCode;
            }
            set
            {
                invoiceCode = value;
                FirePropertyChanged("InvoiceCode");
            }
        }

        string invoiceNumber = string.Empty;

        public string InvoiceNumber
        {
            get
            {
                return invoiceNumber;
            }
            set
            {
                invoiceNumber = value;
                FirePropertyChanged("InvoiceNumber");
            }
        }

        string invoiceDate_Time = string.Empty;

        public string InvoiceDate_Time
        {
            get
            {
                return invoiceDate_Time;
            }
            set
            {
                invoiceDate_Time = value;
                FirePropertyChanged("InvoiceDate_Time");
            }
        }

        string invoiceDate = string.Empty;

        public string InvoiceDate
        {
            get
            {
                return invoiceDate;
            }
            set
            {
                invoiceDate = value;
                FirePropertyChanged("InvoiceDate");
            }
        }

        string invoiceTime = string.Empty;

        public string InvoiceTime
        {
            get
            {
                return invoiceTime;
            }
            set
            {
                invoiceTime = value;
                FirePropertyChanged("InvoiceTime");
            }
        }

        string invoiceFiscalCode = string.Empty;

        public string InvoiceFiscalCode
        {
            get
            {
                return invoiceFiscalCode;
            }
            set
            {
                invoiceFiscalCode = value;
                FirePropertyChanged("InvoiceFiscalCode");
            }
        }

        string invoiceSaleType = string.Empty;

        public string InvoiceSaleType
        {
            get
            {
                return invoiceSaleType;
            }
            set
            {
                invoiceSaleType = value;
                FirePropertyChanged("InvoiceSaleType");
            }
        }

        #endregion

        #endregion Properties
    }
}
