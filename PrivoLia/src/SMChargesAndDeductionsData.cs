/*
 * Keeps one charge-or-deduction line of a transaction consistent while a bound view edits it.
 * Every setter raises PropertyChanged and then lets FirePropertyChanged react by name. A positive
 * Charges clears the deduction side, converts the amount with ExchangeRate and recomputes taxes
 * and TotalCharges, while a positive Deductions clears the charge side. Changing Account,
 * TaxClass, Date or Charges reloads the four tax rates through SetTaxRates. SetTaxRates fetches
 * tax records for the account (or its parent when group-wise taxes are on), and SetProductTaxes
 * picks the newest record effective on Date for the tax class and copies its rates and posting
 * accounts. Rate setters call CalculateTaxes, and amount setters recompute TotalCharges, so one
 * assignment can cascade through many notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace PrivoLia
{
    public class SMChargesAndDeductionsData : INotifyPropertyChanged
    {
        #region Fields

        CommonMstData account = new CommonMstData();
        /// <summary>
        /// ByValue and ByQty work as a pair: setting either to 1 resets the other to 0, but setting
        /// one to 0 does not set the other to 1, so both can end up 0.
        /// </summary>
        int byValue = 1;
        int byQty = 0;
        decimal charges = 0;
        decimal deductions = 0;
        /// <summary>
        /// Charge and deduction amounts multiplied by exchangeRate; they are recomputed whenever
        /// Charges, Deductions or ExchangeRate change and are not rounded.
        /// </summary>
        decimal chargesInCC = 0;
        decimal deductionsInCC = 0;
        CommonMstData executive = new CommonMstData();
        string lineInfo = string.Empty;
        decimal exchangeRate = 0;
        CommonMstData taxClass = new CommonMstData();
        /// <summary>
        /// Used by SetProductTaxes to pick the tax record effective on this day; a change reloads
        /// the rates.
        /// </summary>
        DateTime date = new DateTime();          
        
        decimal vatRate = 0;
        decimal vat = 0;

        decimal cstRate = 0;
        decimal cst = 0;

        decimal totalCharges = 0;
        string refBillNo = string.Empty;
        string transactionType = string.Empty;


        decimal stRate = 0;
        decimal st = 0;

        decimal cessRate = 0;
        decimal cess = 0;

        /// <summary>
        /// Set from the matched session tax-rate record in SetProductTaxes and reset to 0 only when
        /// no session record matches; when no tax record applies at all it keeps its earlier value.
        /// </summary>
        public int taxTypeId = 0;

        /// <summary>
        /// Posting account ids for each tax, written by SetProductTaxes according to
        /// TransactionType; an id is left unchanged when its rate is zero or no rate is found, so
        /// it can keep a value from an earlier lookup.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long CessAccountId = 0;

        #endregion

        #region Properties


        public decimal CessRate
        {
            get { return cessRate; }
            set
            {
                cessRate = value;
                FirePropertyChanged("CessRate");
            }
        }
        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }


        public decimal STRate
        {
            get { return stRate; }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }
        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }         
        public CommonMstData Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanged("Account");
            }
        }
        public int ByValue
        {
            get { return byValue; }
            set
            {
                byValue = value;
                FirePropertyChanged("ByValue");
            }
        }
        public int ByQty
        {
            get { return byQty; }
            set
            {
                byQty = value;
                FirePropertyChanged("ByQty");
            }
        }
        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }
        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }
        public decimal ChargesInCC
        {
            get { return chargesInCC; }
            set
            {
                chargesInCC = value;
                FirePropertyChanged("ChargesInCC");
            }
        }
        public decimal DeductionsInCC
        {
            get { return deductionsInCC; }
            set
            {
                deductionsInCC = value;
                FirePropertyChanged("DeductionsInCC");
            }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        public decimal VATRate
        {
            get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal CSTRate
        {
            get { return cstRate; }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }
        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }
        public decimal TotalCharges
        {
            get { return totalCharges; }
            set
            {
                totalCharges = value;
                FirePropertyChanged("TotalCharges");
            }
        }
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
                FirePropertyChanged("TaxClass");
            }
        }
        public string TransactionType
        {
            get { return transactionType; }
            set
            {
                transactionType = value;
                FirePropertyChanged("TransactionType");
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Assignments go through the properties, so each runs its reaction. Date and TaxClass both
        /// call SetTaxRates while Account is still the default object. TransactionType is set last,
        /// so any rate lookup during construction sees the empty default transaction type and falls
        /// into the generic account branch.
        /// </summary>
        public SMChargesAndDeductionsData(DateTime date, decimal exchangeRate, CommonMstData taxClass, string transactionType)
        {
            this.Date = date;
            this.ExchangeRate = exchangeRate;
            this.TaxClass = taxClass;
            this.TransactionType = transactionType;
        }

        #endregion

        #region FirePropertyChanged

        /// <summary>
        /// Initialised with an empty delegate, so the null check in FirePropertyChanged passes even
        /// without outside subscribers and the reactions below run for every setter call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Notify that property has changed
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Each branch below may assign other properties, which re-enters this method
                    // under their own names; the order of assignments inside a branch therefore
                    // decides which reactions run and when.
                    if (propertyName == "ByValue")
                    {
                        if (ByValue == 1)
                        {
                            ByQty = 0;
                        }
                    }
                    else if (propertyName == "ByQty")
                    {
                        if (ByQty == 1)
                        {
                            ByValue = 0;
                        }
                    }
                    else if (propertyName == "Charges")
                    {
                        // Rates are reloaded first because SetProductTaxes passes the current
                        // charge amount to the tax helper. Each rate assignment there already
                        // calls CalculateTaxes, and the call below repeats it with the final
                        // rates.
                        SetTaxRates();
                        if (Charges > 0)
                        {
                            Deductions = 0;
                            DeductionsInCC = 0;
                            // Example: Charges 1000, ExchangeRate 2 and VATRate 5 give ChargesInCC
                            // 2000, VAT 50.00 and TotalCharges 1050 when the other rates are zero.
                            ChargesInCC = (Charges * this.exchangeRate);
                            CalculateTaxes();

                            // Each tax amount setter already recomputed TotalCharges, so this
                            // assignment yields the same sum and raises one more notification.
                            TotalCharges = (this.Charges + this.VAT + this.CST + this.ST + this.Cess);
                        }
                        else
                        {
                            // Zero or negative charges land here: amounts and totals are cleared,
                            // but the loaded rates stay as they were.
                            ChargesInCC = 0;
                            VAT = 0;
                            CST = 0;
                            ST = 0;
                            Cess = 0;

                            TotalCharges = 0;
                        }
                        
                    }
                    else if (propertyName == "Deductions")
                    {
                        if (Deductions > 0)
                        {
                            // Setting Charges to 0 re-enters the Charges branch, which already
                            // clears ChargesInCC, the taxes and the total; the explicit zeros that
                            // follow repeat that work.
                            Charges = 0;
                            ChargesInCC = 0;

                            TotalCharges = 0;
                            VAT = 0;
                            CST = 0;
                            ST = 0;
                            Cess = 0;

                            // Uses the field directly, which already holds the new value; for
                            // example, Deductions 200 at ExchangeRate 1.5 gives DeductionsInCC
                            // 300.
                            DeductionsInCC = (deductions * this.exchangeRate);
                        }
                        else
                        {
                            DeductionsInCC = 0;
                        }
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // Only the converted amounts change; tax amounts are computed from the
                        // unconverted charges, so they are not touched.
                        ChargesInCC = (charges * this.exchangeRate);
                        DeductionsInCC = (deductions * this.exchangeRate);
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            // Assigning a new object re-enters this branch once, finds it non-null
                            // and stops.
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Account")
                    {
                        if (Account == null)
                        {
                            // Replacing a null Account re-enters this branch, which already calls
                            // SetTaxRates, so the lookup below runs a second time; the replacement
                            // must happen first because SetTaxRates reads Account.Id and
                            // Account.ParentId.
                            Account = new CommonMstData();
                        }
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Any rate change recomputes all four tax amounts from the current
                        // charges, not only the tax whose rate changed.
                        CalculateTaxes();
                    }
                    else if(propertyName.Equals("CSTRate"))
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
                    else if (propertyName.Equals("VAT") || propertyName.Equals("CST")
                        || propertyName.Equals("ST") || propertyName.Equals("Cess") )
                    {
                        // Deductions take no part in TotalCharges, which sums only the charge and
                        // its four taxes.
                        TotalCharges = (this.Charges + this.VAT + this.CST + this.ST + this.Cess);
                    }
                    else if (propertyName.Equals("TaxClass"))
                    {
                        // A null TaxClass skips reloading the rates.
                        if (TaxClass != null)
                        {
                            SetTaxRates();
                        }
                    }
                    else if (propertyName.Equals("Date"))
                    {
                        // A new date can select a different effective tax record, so the rates are
                        // reloaded.
                        SetTaxRates();
                    }
                    
                }
            }
        }

        #endregion

        #region NoTax
        /// <summary>
        /// Computes each tax as charges times rate divided by 100, rounded to two decimals. Each
        /// assignment fires a notification that recomputes TotalCharges, so the total is rebuilt
        /// once per tax.
        /// </summary>
        private void CalculateTaxes()
        {
            bool areChargesInclusive = false;
            decimal NetCharges = 0;
            if (areChargesInclusive == true)
            {
                NetCharges = (this.charges * 100) / (100 + this.vatRate + this.cstRate + this.stRate + this.cessRate);
            }
            else
            {
                NetCharges = (this.charges);
            }

            // Math.Round on a decimal rounds a midpoint to even: Charges 2.5 at VATRate 5 gives
            // 0.125, which becomes 0.12, while 1234.56 at 5 gives 61.728, which becomes 61.73.
            VAT = Math.Round((NetCharges * this.vatRate / 100), 2);
            CST = Math.Round((NetCharges * this.cstRate / 100), 2);
            ST = Math.Round((NetCharges * this.stRate / 100), 2);
            Cess = Math.Round((NetCharges * this.cessRate / 100), 2);
            
        }

        /// <summary>
        /// Tax records are fetched for the line's Account and filtered by tax class later, so both
        /// Account and a tax class with a positive Id are needed before any rate is loaded. In
        /// every fallback case all four rates are set to 0, and each of those assignments
        /// recomputes the tax amounts as zero.
        /// </summary>
        public void SetTaxRates()
        {
            if (taxClass != null && taxClass.Id > 0)
            {
                List<ItemTaxesData> itemTaxesList = new MasterPropertiesHelper().GetMstTaxesDataByGivenId(Account.Id);

                if (itemTaxesList != null && itemTaxesList.Count > 0)
                {
                    SetProductTaxes(this.taxClass, itemTaxesList);
                }
                else
                {
                    // When the account itself has no tax records, this option lets the records of
                    // Account.ParentId be used instead; without it the rates are cleared.
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        itemTaxesList = new MasterPropertiesHelper().GetMstTaxesDataByGivenId(Account.ParentId);
                        if (itemTaxesList.Count > 0)
                        {
                            SetProductTaxes(this.taxClass, itemTaxesList);
                        }
                        else
                        {
                            this.VATRate = 0;
                            this.CSTRate = 0;
                            this.STRate = 0;
                            this.CessRate = 0;
                        }
                    }
                    else
                    {
                        this.VATRate = 0;
                        this.CSTRate = 0;
                        this.STRate = 0;
                        this.CessRate = 0;
                    }
                }
            }
            else
            {
                this.VATRate = 0;
                this.CSTRate = 0;
                this.STRate = 0;
                this.CessRate = 0;
            }

        }

        #endregion

        #region Taxes

        /// <summary>
        /// Keeps only records whose EffectiveFrom is on or before Date and whose tax class matches,
        /// newest first, so taxList[0] is the latest record in force. Example: records effective
        /// from day 10 and day 40 with Date on day 25 leave only the day 10 record.
        /// </summary>
        void SetProductTaxes(CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            var valCollection = (from vd in (from vd in taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                                             where vd.EffectiveFrom <= date
                                             select vd) where vd.TaxClass.Id.Equals(taxClass.Id) select vd);

            List<ItemTaxesData> taxList = valCollection.ToList<ItemTaxesData>();

            // Rates are resolved only through the session's tax-rate list, so an empty session
            // list clears all rates even when a matching tax record exists.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Links the chosen record to the session entry whose BaseData.Id equals its
                // TaxRates.Id; if several match, the first is used.
                List<TalleTor.DataModel.TaxRatesData> findValCollection = (from x in LoginUserSession._taxRatesDataList where x.BaseData.Id.Equals(taxList[0].TaxRates.Id) select x).ToList();
                if (findValCollection != null && findValCollection.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData taxRates = findValCollection[0];
                    this.taxTypeId = taxRates.TaxTypeId;

                    TalleTor.Helpers.GSTHelper gstHelper = new TalleTor.Helpers.GSTHelper();
                    // Three cases decide which rate fields carry the tax. A GST type fills VATRate
                    // and STRate from the helper. An IGST type fills CSTRate. Any other type
                    // copies VATRate and CSTRate and clears the service tax and cess. Each
                    // assignment fires CalculateTaxes, so the amounts pass through partly updated
                    // rates before settling on the last one.
                    if (gstHelper.IsGSTTaxTypeId(taxRates) == true)
                    {
                        decimal serviceTax =0;

                        this.VATRate = gstHelper.SetProductGSTTaxes(taxRates,this.charges, 1,out serviceTax);
                        this.STRate = serviceTax;
                        this.CSTRate = 0;
                        this.CessRate = taxRates.EdCessRate;

                    }
                    else if (gstHelper.IsIGSTTaxType(taxRates) == true)
                    {
                        this.CSTRate = gstHelper.SetProductIGSTTaxes(taxRates, this.charges, 1);
                        this.VATRate = 0;
                        this.STRate = 0;
                        this.CessRate = taxRates.EdCessRate;
                    }
                    else
                    {
                        this.VATRate = taxRates.VATRate;
                        this.CSTRate = taxRates.CSTRate;

                        this.STRate = 0;
                        this.CessRate = 0;
                    }

                    if (this.TransactionType.Equals("1")) // Purchase Tax
                    {
                        // When the rate record routes purchases elsewhere, all four ids are copied
                        // from it whatever the rates are; otherwise only taxes with a positive
                        // rate post to the line's own Account.
                        if (taxRates.DoesNotPostToPurchaseAccount == true)
                        {
                            this.VATAccountId = taxRates.VATAccountIdForPurchase;
                            this.CSTAccountId = taxRates.CSTAccountIdForPurchase;

                            this.STAccountId = taxRates.ServiceTaxAccountIdForPurchase;
                            this.CessAccountId = taxRates.EdCessAccountIdForPurchase;
                        }
                        else
                        {
                            if (this.VATRate > 0)
                                this.VATAccountId = this.account.Id;

                            if (this.CSTRate > 0)
                                this.CSTAccountId = this.account.Id;

                            if (this.STRate > 0)
                                this.STAccountId = this.account.Id;

                            if (this.CessRate > 0)
                                this.CessAccountId = this.account.Id;
                        }
                    }
                    else if (this.TransactionType.Equals("2")) // Sales Tax
                    {
                        // Same rule as the purchase case, but using the record's sales accounts.
                        if (taxRates.DoesNotPostToSalesAccount == true)
                        {
                            this.VATAccountId = taxRates.VATAccountIdForSales;
                            this.CSTAccountId = taxRates.CSTAccountIdForSales;
                            this.STAccountId = taxRates.ServiceTaxAccountIdForSales;
                            this.CessAccountId = taxRates.EdCessAccountIdForSales;
                        }
                        else
                        {
                            if (this.VATRate > 0)
                                this.VATAccountId = this.account.Id;

                            if (this.CSTRate > 0)
                                this.CSTAccountId = this.account.Id;

                            if (this.STRate > 0)
                                this.STAccountId = this.account.Id;

                            if (this.CessRate > 0)
                                this.CessAccountId = this.account.Id;
                        }
                    }
                    else
                    {
                        // Any other transaction type, including the empty default, posts each tax
                        // with a positive rate to the line's own Account.
                        if (this.VATRate > 0)
                            this.VATAccountId = this.account.Id;

                        if (this.CSTRate > 0)
                            this.CSTAccountId = this.account.Id;

                        if (this.STRate > 0)
                            this.STAccountId = this.account.Id;

                        if (this.CessRate > 0)
                            this.CessAccountId = this.account.Id;
                    }

                }
                else
                {
                    // No session entry matched the record, so the rates are cleared and the tax
                    // type is reset.
                    this.VATRate = 0;
                    this.CSTRate = 0;
                    this.STRate = 0;
                    this.CessRate = 0;
                    this.taxTypeId = 0;
                }
            }
            else
            {
                // No effective record for the tax class, or an empty session list: the rates are
                // cleared, but taxTypeId and the account ids keep their earlier values.
                this.VATRate = 0;
                this.CSTRate = 0;
                this.STRate = 0;
                this.CessRate = 0;
            }
            
        }

        #endregion
    }
}
