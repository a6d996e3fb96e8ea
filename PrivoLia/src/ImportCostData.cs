/*
 * Holds one import cost line whose property changes trigger a chain of recalculations inside
 * FirePropertyChanged. Changing Account, TaxClass, Date or Amount reruns SetTaxRates. That method
 * looks up tax entries for the account, or for its parent when LoginUserOptions allows it, then
 * picks the newest entry effective by Date for the chosen TaxClass and sets the four rates. Each
 * rate assignment reruns CalculateTaxes, each tax amount assignment recomputes TotalCharges, and
 * Amount or ExchangeRate changes recompute AmountInCC. The static LoginUserSession rate list and
 * LoginUserOptions are read on every run.
 */
using System;
using System.Collections.Generic;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace PrivoLia
{
    /// <summary>
    /// All recalculation happens by re-entering FirePropertyChanged through property setters.
    /// Assigning a backing field directly skips the whole chain.
    /// </summary>
    public class ImportCostData : INotifyPropertyChanged
    {
        /// <summary>
        /// Account, ContraAccount and TaxClass start as new CommonMstData instances rather than
        /// null, so SetTaxRates can read their Id before anything is assigned.
        /// </summary>
        private CommonMstData account = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private decimal amount = decimal.Zero;
        private decimal amountInCC = decimal.Zero;
        private decimal exchangeRate = decimal.Zero;
        public ObservableCollection<ImportCostData> _importCostsDataSource;
        private CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// Defaults to DateTime.MinValue until Date is set. In that state SetProductTaxes only
        /// matches entries whose EffectiveFrom is exactly that minimum.
        /// </summary>
        private DateTime date;
        private int taxTypeId = 0;
        /// <summary>
        /// Filled by SetProductTaxes through its field, so that path raises no TaxTypeId
        /// notification. Only a direct assignment to this property notifies.
        /// </summary>
        public int TaxTypeId
        {
            get { return taxTypeId; }
            set { taxTypeId = value; FirePropertyChanged("TaxTypeId"); }
        }
        private decimal vatRate = decimal.Zero;
        private decimal vat = decimal.Zero;
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        private decimal cstRate = decimal.Zero;
        private decimal cst = decimal.Zero;
        private decimal totalCharges = decimal.Zero;

        /// <summary>
        /// Assigning a tax class reruns SetTaxRates when the new value is non-null.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanged("TaxClass"); }
        }

        /// <summary>
        /// Setting any of the four rates reruns CalculateTaxes, which recomputes all four tax
        /// amounts, not just the one for this rate.
        /// </summary>
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }

        /// <summary>
        /// Setting any of the four tax amounts recomputes TotalCharges from the current Amount and
        /// all four amounts.
        /// </summary>
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }

        public decimal CSTRate
        {
            get { return cstRate; }
            set { cstRate = value; FirePropertyChanged("CSTRate"); }
        }

        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanged("CST"); }
        }
        /// <summary>
        /// Assigning TotalCharges directly is allowed and notifies, but it is overwritten by the
        /// next tax amount change.
        /// </summary>
        public decimal TotalCharges
        {
            get { return totalCharges; }
            set { totalCharges = value; FirePropertyChanged("TotalCharges"); }
        }
        private decimal stRate = decimal.Zero;

        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }

        private decimal st = decimal.Zero;
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }
        private decimal cessRate = decimal.Zero;

        public decimal CessRate
        {
            get { return cessRate; }
            set { cessRate = value; FirePropertyChanged("CessRate"); }
        }
        private decimal cess = decimal.Zero;
        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess"); }
        }
        /// <summary>
        /// Starts at zero, so AmountInCC stays zero until a rate is assigned.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }


        public CommonMstData Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
                FirePropertyChanged("Account");
            }
        }

        /// <summary>
        /// Notifies listeners but triggers no recalculation.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanged("ContraAccount"); }
        }

        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }

        /// <summary>
        /// Normally written by the Amount and ExchangeRate cascades. A direct assignment is
        /// replaced at the next change of either.
        /// </summary>
        public decimal AmountInCC
        {
            get { return amountInCC; }
            set
            {
                amountInCC = value;
                FirePropertyChanged("AmountInCC");
            }
        }

        /// <summary>
        /// Initialised with an empty handler, so the null check below always passes, and raising
        /// needs no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Public, so a caller can force a recalculation by name: passing "Date" reruns SetTaxRates
        /// without changing Date.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners hear the original change before the recalculation runs, so
                    // handlers reading derived values at this moment still see the old ones.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Account")
                    {
                        // A null Account is replaced with an empty instance. That nested
                        // assignment raises "Account" again and runs SetTaxRates there, and the
                        // run below repeats it.
                        if(Account == null)
                        {
                            Account = new CommonMstData();
                        }
                        SetTaxRates();
                        
                    }
                    else if (propertyName == "Amount")
                    {
                        // Runs before AmountInCC is updated. Every path of SetTaxRates assigns all
                        // four rates, so TotalCharges is recomputed with the new Amount.
                        SetTaxRates();
                        // Updated only for a non-negative Amount; a negative Amount keeps the
                        // previous value. A later ExchangeRate change updates it too. Example:
                        // Amount 250 at ExchangeRate 3.5 gives 875.
                        if (Amount >= decimal.Zero)
                        {
                            AmountInCC = amount * exchangeRate;
                        }
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        CalculateTaxes();
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        CalculateTaxes();
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        CalculateTaxes();
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        CalculateTaxes();
                    }
                    else if (propertyName.Equals("VAT") || propertyName.Equals("CST") || propertyName.Equals("ST") || propertyName.Equals("Cess"))
                    {
                        // Example: Amount 1000 with VAT 50, CST 25, ST 0 and Cess 10 gives 1085.
                        TotalCharges = amount + vat + cst + st + cess;
                    }
                    else if (propertyName.Equals("TaxClass"))
                    {
                        if (TaxClass != null)
                        {
                            SetTaxRates();
                        }
                    }
                    else if (propertyName.Equals("Date"))
                    {
                        // Rates depend on Date because SetProductTaxes keeps only entries
                        // effective on or before it.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("ExchangeRate"))
                    {
                        if (Amount >= decimal.Zero)
                        {
                            AmountInCC = amount * exchangeRate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each run recalculates all four tax amounts. SetTaxRates assigns four rates, so one rate
        /// refresh runs this four times, and listeners briefly see amounts built from a mix of old
        /// and new rates.
        /// </summary>
        private void CalculateTaxes()
        {
            bool isRateOfTaxInclusive = false;
            decimal rate = new decimal();
            if (isRateOfTaxInclusive)
            {
                rate = (Amount * 100) / (100 + vatRate + cstRate + stRate + cessRate);
            }
            else
            {
                // The base for every tax is Amount itself, so each tax is a plain percentage of
                // Amount.
                rate = Amount;
            }
            // Uses the default banker's rounding to two places. Amount 1000 at rate 5 gives 50.00,
            // while Amount 2.5 at rate 5 gives 0.125, which rounds to 0.12.
            VAT = Math.Round((rate * vatRate / 100), 2);
            CST = Math.Round((rate * cstRate / 100), 2);
            ST = Math.Round((rate * stRate / 100), 2);
            Cess = Math.Round((rate * cessRate / 100), 2);
        }

        /// <summary>
        /// Rates are taken only when TaxClass has a positive Id. Entries for the account come
        /// first; when there are none and the option is on, entries for the account's parent are
        /// used; otherwise all four rates are zero.
        /// </summary>
        public void SetTaxRates()
        {

            if (TaxClass.Id > 0)
            {
                List<ItemTaxesData> taxesDataSource = new MasterPropertiesHelper().GetMstTaxesDataByGivenId(Account.Id);
                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    SetProductTaxes(taxClass, taxesDataSource);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        // Consulted only when the account itself has no tax entries.
                        taxesDataSource = new MasterPropertiesHelper().GetMstTaxesDataByGivenId(Account.ParentId);
                        if (taxesDataSource.Count > 0)
                        {
                            SetProductTaxes(taxClass, taxesDataSource);
                        }
                        else
                        {
                            VATRate = decimal.Zero;
                            CSTRate = decimal.Zero;
                            STRate = decimal.Zero;
                            CessRate = decimal.Zero;
                        }
                    }
                    else
                    {
                        VATRate = decimal.Zero;
                        CSTRate = decimal.Zero;
                        CessRate = decimal.Zero;
                        STRate = decimal.Zero;
                    }
                }
            }
            else
            {
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                CessRate = decimal.Zero;
                STRate = decimal.Zero;
            }
            
        }

        /// <summary>
        /// Picks the newest entry for the tax class that is effective by Date, then finds its rate
        /// record in the session list. That record's tax type decides which of three rate layouts
        /// is applied.
        /// </summary>
        private void SetProductTaxes(CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Sorted newest first, then filtered, so the first match is the latest effective
            // entry. Example: entries effective from an earlier T1 and a later T2, with Date
            // between them, select T1.
            var taxvalues = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= date).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            List<ItemTaxesData> taxList = taxvalues.ToList();
            // Also falls to zero rates when the session rate list is empty.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Only the first rate record whose base Id matches is used.
                List<TalleTor.DataModel.TaxRatesData> Item = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (Item != null && Item.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData taxrate = Item[0];
                    this.taxTypeId = taxrate.TaxTypeId;
                    TalleTor.Helpers.GSTHelper _gstHelperObj = new TalleTor.Helpers.GSTHelper();
                    bool isGSTTax = _gstHelperObj.IsGSTTaxTypeId(taxrate);
                    // In this layout the helper's result goes to VATRate, its out value to STRate,
                    // and CST is zeroed. Each assignment reruns CalculateTaxes in turn.
                    if (isGSTTax)
                    {
                        decimal cessRate;
                        VATRate = _gstHelperObj.SetProductGSTTaxes(taxrate, Amount, 1, out cessRate);
                        STRate = cessRate;
                        CSTRate = 0;
                        CessRate = taxrate.EdCessRate;
                    }
                    else if (_gstHelperObj.IsIGSTTaxType(taxrate))
                    {
                        // In this layout the whole rate goes to CSTRate and VAT and ST are
                        // cleared.
                        CSTRate = _gstHelperObj.SetProductIGSTTaxes(taxrate, Amount, 1);
                        VATRate = decimal.Zero;
                        STRate = decimal.Zero;
                        CessRate = taxrate.EdCessRate;
                    }
                    else
                    {
                        // This branch carries no ST, so STRate is cleared.
                        VATRate = taxrate.VATRate;
                        CSTRate = taxrate.CSTRate;
                        STRate = decimal.Zero;
                        CessRate = decimal.Zero;
                    }
                }
                else
                {
                    // No rate record matches the entry, so every rate is cleared and the tax type
                    // is reset.
                    VATRate = decimal.Zero;
                    CSTRate = decimal.Zero;
                    STRate = decimal.Zero;
                    CessRate = decimal.Zero;
                    taxTypeId = 0;
                }
            }
            else
            {
                VATRate = decimal.Zero;
                CSTRate = decimal.Zero;
                STRate = decimal.Zero;
                CessRate = decimal.Zero;
            }
        }

    }
}
