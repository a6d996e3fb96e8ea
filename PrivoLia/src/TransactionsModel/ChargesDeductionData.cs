/*
 * Models one charge or deduction line of a transaction and keeps its derived amounts consistent.
 * Every property setter goes through FirePropertyChanged, which raises the event and then reacts
 * to the changed name by setting other properties, which fire again in turn. Setting Charges looks
 * up tax rates, zeroes deductions, multiplies by ExchangeRate for the InCC amount, and recomputes
 * VAT, CST, ST, cess and TotalCharges. Setting Deductions clears the charge-side values instead.
 * SetTaxRates finds tax rows for the account or its parent, and SetProductTaxes applies the row in
 * force on Date, including its posting account ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrivaVio;
using System.Data;
using System.ComponentModel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace PrivoLia.TransactionsModel
{
    public class ChargesDeductionData : INotifyPropertyChanged
    {
        #region "Fields"

        /// <summary>
        /// Account, Executive and TaxClass start as empty master objects. The change handlers also
        /// replace a null Account or Executive with a new one, so SetTaxRates reads Account.Id
        /// without a null check.
        /// </summary>
        private CommonMstData account = new CommonMstData();
        /// <summary>
        /// By-value mode is on by default and by-quantity mode is off; the change handler keeps the
        /// two from both being 1.
        /// </summary>
        private int byValue = 1;
        private int byQty = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal chargesInCC = 0;
        private decimal deductionsInCC = 0;
        private CommonMstData executive = new CommonMstData();
        private string lineInfo = string.Empty;
        private decimal exchangeRate = 0;
        private CommonMstData taxClass = new CommonMstData();
        private DateTime date = new DateTime();
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal totalCharges = 0;
        private string refBillNo = string.Empty;
        private string transactionType = string.Empty;
        private decimal percentage = 0;
        private decimal totalQty = 0;
        private int cotq = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal cessRate = 0;
        private decimal cess = 0;

        #endregion

        #region "Constructor"

        /// <summary>
        /// Assignment order matters because each setter fires its handler. Date and TaxClass each
        /// run SetTaxRates, and TransactionType is assigned only after TaxClass. So the tax lookup
        /// done during construction sees an empty transaction type and picks posting account ids by
        /// the general rule.
        /// </summary>
        public ChargesDeductionData(DateTime date, decimal exchangeRate, CommonMstData taxClass, string transactionType, decimal totalQty, int cotq)
        {
            Date = date;
            ExchangeRate = exchangeRate;
            TaxClass = taxClass;
            TransactionType = transactionType;
            TotalQty = totalQty;
            COTQ = cotq;
        }

        /// <summary>
        /// Works like the other constructor but leaves TotalQty and COTQ at zero. Setting
        /// Percentage therefore never derives Charges for lines built this way.
        /// </summary>
        public ChargesDeductionData(DateTime date, decimal exchangeRate, CommonMstData taxClass, string transactionType)
        {
            Date = date;
            ExchangeRate = exchangeRate;
            TaxClass = taxClass;
            TransactionType = transactionType;
        }

        #endregion "Constructor"

        #region "Properties"
        public decimal CessRate
        {
            get { return cessRate; }
            set {
                cessRate = value;
                FirePropertyChanged("CessRate"); ;
            }
        }

        public decimal Cess
        {
            get { return cess; }
            set {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }

        /// <summary>
        /// Service Tax %
        /// </summary>
        public decimal STRate
        {
            get { return stRate; }
            set {
                stRate = value;
                FirePropertyChanged("STRate"); 
            }
        }

        public decimal ST
        {
            get { return st; }
            set { 
                st = value;
                FirePropertyChanged("ST");
            }
        }

        /// <summary>
        /// When non-zero, a positive Percentage derives Charges from TotalQty; at zero, Percentage
        /// has no effect on Charges.
        /// </summary>
        public int COTQ
        {
            get { return cotq; }
            set { cotq = value; FirePropertyChanged("COTQ"); }
        }

        public decimal Percentage
        {
            get { return percentage; }
            set { percentage = value; FirePropertyChanged("Percentage"); }
        }

        public decimal TotalQty
        {
            get { return totalQty; }
            set { totalQty = value; FirePropertyChanged("TotalQty"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public CommonMstData Account
        {
            get { return account; }
            set { account = value; FirePropertyChanged("Account"); }
        }

        public int ByValue
        {
            get { return byValue; }
            set { byValue = value; FirePropertyChanged("ByValue"); }
        }

        public int ByQty
        {
            get { return byQty; }
            set { byQty = value; FirePropertyChanged("ByQty"); }
        }

        public decimal Charges
        {
            get { return charges; }
            set { charges = value; FirePropertyChanged("Charges"); }
        }

        public decimal Deductions
        {
            get { return deductions; }
            set { deductions = value; FirePropertyChanged("Deductions"); }
        }

        public decimal ChargesInCC
        {
            get { return chargesInCC; }
            set { chargesInCC = value; FirePropertyChanged("ChargesInCC"); }
        }

        public decimal DeductionsInCC
        {
            get { return deductionsInCC; }
            set { deductionsInCC = value; FirePropertyChanged("DeductionsInCC"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        /// <summary>
        /// VAT %
        /// </summary>
        public decimal VATRate
        {
            get { return vatRate; }
            set {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        /// <summary>
        /// CST %
        /// </summary>
        public decimal CSTRate
        {
            get { return cstRate; }
            set {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        public decimal TotalCharges
        {
            get { return totalCharges; }
            set { totalCharges = value; FirePropertyChanged("TotalCharges"); }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanged("TaxClass"); }
        }

        public string TransactionType
        {
            get { return transactionType; }
            set { transactionType = value; FirePropertyChanged("TransactionType"); }
        }

        #endregion "Properties"

        #region "Fire Field Properties"

        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanged passes even
        /// without subscribers, and the derived-value logic runs for every change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Raises the event first, then updates dependent properties for the changed name. Those
        /// assignments re-enter this method, so each cascade must settle. For example, Deductions
        /// sets Charges to 0, and the Charges branch then leaves Deductions alone.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Turning one mode on turns the other off. Setting a mode to 0 leaves the
                    // other as it is, so both can be 0.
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
                        // Rates are refreshed first so the taxes use the rates in force for the
                        // current account, tax class and date. The rate setters inside SetTaxRates
                        // may already recompute the taxes once.
                        SetTaxRates();

                        if (Charges > 0)
                        {
                            Deductions = 0;
                            DeductionsInCC = 0;
                            // Example: Charges 100, ExchangeRate 2, VATRate 5 and all other rates
                            // 0 give ChargesInCC 200, VAT 5.00 and TotalCharges 105.00.
                            ChargesInCC = charges * exchangeRate;
                            CalculateTaxes();
                            TotalCharges = charges + vat + cst + st + cess;
                        }
                        else
                        {
                            // A zero or negative charge clears every derived charge amount;
                            // Deductions is left untouched here.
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
                            // A positive deduction clears the charge side. Setting Charges to 0
                            // runs the Charges branch, which already zeroes the taxes and total,
                            // and the lines here repeat that. DeductionsInCC then uses the same
                            // conversion: 50 at rate 2 gives 100.
                            Percentage = 0;
                            Charges = 0;
                            ChargesInCC = 0;
                            TotalCharges = 0;
                            VAT = 0;
                            CST = 0;
                            ST = 0;
                            Cess = 0;
                            DeductionsInCC = deductions * exchangeRate;
                        }
                        else
                        {
                            DeductionsInCC = 0;
                        }
                    }
                    else if (propertyName == "ExchangeRate")
                    {
                        // Recomputes both converted amounts from the stored values. Taxes are not
                        // touched, since they are computed on Charges itself and not on
                        // ChargesInCC.
                        ChargesInCC = charges * exchangeRate;
                        DeductionsInCC = deductions * exchangeRate;
                    }
                    else if (propertyName == "Executive")
                    {
                        // A null Executive is replaced with an empty object. The nested set fires
                        // this branch again with a non-null value, which ends the loop.
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Account")
                    {
                        // A null Account is replaced the same way; rates are then looked up again
                        // for the account, since tax rows are keyed by its id.
                        if (Account == null)
                        {
                            Account = new CommonMstData();
                        }
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Any rate change recomputes all four tax amounts, and each amount's
                        // setter then recomputes TotalCharges.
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
                    else if (propertyName.Equals("VAT") || propertyName.Equals("CST") || propertyName.Equals("ST")
                                || propertyName.Equals("Cess"))
                    {
                        // Example: charges 100 with VAT 5 and cess 1 gives TotalCharges 106.
                        TotalCharges = charges + vat + cst + st + cess;
                    }
                    else if (propertyName.Equals("TaxClass"))
                    {
                        // A null tax class skips the lookup and keeps the current rates; a
                        // non-null one refreshes them.
                        if (TaxClass != null)
                        {
                            SetTaxRates();
                        }
                    }
                    else if (propertyName.Equals("Date"))
                    {
                        // Rates depend on the date because SetProductTaxes selects the row
                        // effective on Date.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("Percentage"))
                    {
                        // Charges is derived only when COTQ is non-zero and the percentage is
                        // positive. For example, TotalQty 500 at 2 percent gives Charges 10, which
                        // then runs the Charges branch with taxes and conversion. A zero
                        // percentage leaves Charges unchanged.
                        if (COTQ != 0)
                        {
                            if (Percentage > 0)
                                Charges = totalQty  * (percentage / 100);
                                
                        }
                    }
                }
            }
        }

        #endregion "FireFieldProperties"

        #region "Methods"

        /// <summary>
        /// Each tax is the charges amount times its rate over 100, rounded to two places with
        /// Math.Round's default to-even rule at midpoints. So charges 2.5 at 5 percent gives 0.125,
        /// which rounds to 0.12. Each of the four setters then recomputes TotalCharges.
        /// </summary>
        private void CalculateTaxes()
        {
            bool chargesIncludeTaxes = false;
            decimal taxExclusiveCharges = 0;
            if (chargesIncludeTaxes)
            {
                taxExclusiveCharges = charges * 100 / (100 + vatRate + cstRate + stRate + cessRate);
            }
            else
            {
                taxExclusiveCharges = charges;
            }
            VAT = Math.Round(taxExclusiveCharges * vatRate / 100, 2);
            CST = Math.Round(taxExclusiveCharges * cstRate / 100, 2);
            ST = Math.Round(taxExclusiveCharges * stRate / 100, 2);
            Cess = Math.Round(taxExclusiveCharges * cessRate / 100, 2);
        }

        /// <summary>
        /// Looks up tax rows by the account, falling back to its parent group when group-wise taxes
        /// are enabled; with no tax class or no rows VAT, CST, ST and cess rates become zero.
        /// </summary>
        public void SetTaxRates()
        {
            // Reads the field directly; a null TaxClass is treated as no tax class.
            if (taxClass != null && taxClass.Id > 0)
            {
                // Tax rows are fetched by the account's own id; the tax class is applied later, as
                // a filter inside SetProductTaxes.
                List<ItemTaxesData> taxesDataSource = new MasterPropertiesHelper().GetMstTaxesDataByGivenId(Account.Id);
                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    SetProductTaxes(taxClass, taxesDataSource);
                }
                else
                {
                    // An account with no rows of its own falls back to its parent's rows only when
                    // the group-wise option is on.
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesDataSource = new MasterPropertiesHelper().GetMstTaxesDataByGivenId(Account.ParentId);
                        if (taxesDataSource.Count > 0)
                        {
                            SetProductTaxes(taxClass, taxesDataSource);
                        }
                        else
                        {
                            // Each zeroed rate fires CalculateTaxes, so the tax amounts and
                            // TotalCharges drop to zero along with the rates.
                            VATRate = 0;
                            CSTRate = 0;
                            STRate = 0;
                            CessRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        CessRate = 0;
                    }
                }
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;
            }
        }

        /// <summary>
        /// Tax type of the last matched rate row. SetProductTaxes sets it and resets it to 0 only
        /// when the row's rate is missing from the session list.
        /// </summary>
        public int taxTypeId = 0;

        /// <summary>
        /// Account ids the four taxes post to, filled by SetProductTaxes. They are plain fields
        /// that raise no change event, and a tax whose rate is 0 keeps the id it had before.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long CessAccountId = 0;

        private void SetProductTaxes(CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Keeps rows effective on or before Date that belong to the given tax class, newest
            // first, so the first element is the row in force. With two such rows, the one
            // effective later wins.
            IEnumerable<ItemTaxesData> query =
                    from vd in taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                    where vd.EffectiveFrom <= Date
                    where vd.TaxClass.Id.Equals(taxClass.Id)
                    select vd;

            List<ItemTaxesData> taxList = query.ToList();
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // The chosen row's rate reference is matched by id against the session's tax-rate
                // list, and the first match supplies the rates.
                List<TalleTor.DataModel.TaxRatesData> taxRatesList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (taxRatesList != null && taxRatesList.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData taxRatesData = taxRatesList[0];

                    taxTypeId = taxRatesData.TaxTypeId;

                    TalleTor.Helpers.GSTHelper gstHelper = new TalleTor.Helpers.GSTHelper();
                    // GST types split the helper's result into a VAT rate and, through the out
                    // value, an ST rate, with CST 0. IGST types put the helper's single rate into
                    // CSTRate. Other types take VAT and CST rates directly and clear cess. Each
                    // rate assignment recalculates the taxes on the current charges.
                    if (gstHelper.IsGSTTaxTypeId(taxRatesData))
                    {
                        decimal productServceTaxRate = 0;
                        VATRate = gstHelper.SetProductGSTTaxes(taxRatesData, charges, 1, out productServceTaxRate);
                        STRate = productServceTaxRate;
                        CSTRate = 0;
                        CessRate = taxRatesData.EdCessRate;
                    }
                    else if (gstHelper.IsIGSTTaxType(taxRatesData))
                    {
                        CSTRate = gstHelper.SetProductIGSTTaxes(taxRatesData, charges, 1);
                        VATRate = 0;
                        STRate = 0;
                        CessRate = taxRatesData.EdCessRate;
                    }
                    else
                    {
                        VATRate = taxRatesData.VATRate;
                        CSTRate = taxRatesData.CSTRate;
                        CessRate = 0;
                    }

                    // Transaction type "1" uses the purchase settings and "2" the sales settings.
                    // If the rate row says not to post to that account, its dedicated tax account
                    // ids are used. Otherwise each tax with a positive rate posts to this line's
                    // account.
                    if (TransactionType.Equals("1"))
                    {
                        if (taxRatesData.DoesNotPostToPurchaseAccount)
                        {
                            VATAccountId = taxRatesData.VATAccountIdForPurchase;
                            CSTAccountId = taxRatesData.CSTAccountIdForPurchase;
                            STAccountId = taxRatesData.ServiceTaxAccountIdForPurchase;
                            CessAccountId = taxRatesData.EdCessAccountIdForPurchase;
                        }
                        else
                        {
                            if (VATRate > 0)
                                VATAccountId = account.Id;
                            if (CSTRate > 0)
                                CSTAccountId = account.Id;
                            if (STRate > 0)
                                STAccountId = account.Id;
                            if (CessRate > 0)
                                CessAccountId = account.Id;
                        }
                    }
                    else if (TransactionType.Equals("2"))
                    {
                        if (taxRatesData.DoesNotPostToSalesAccount)
                        {
                            VATAccountId = taxRatesData.VATAccountIdForSales;
                            CSTAccountId = taxRatesData.CSTAccountIdForSales;
                            STAccountId = taxRatesData.ServiceTaxAccountIdForSales;
                            CessAccountId = taxRatesData.EdCessAccountIdForSales;
                        }
                        else
                        {
                            if (VATRate > 0)
                                VATAccountId = account.Id;
                            if (CSTRate > 0)
                                CSTAccountId = account.Id;
                            if (STRate > 0)
                                STAccountId = account.Id;
                            if (CessRate > 0)
                                CessAccountId = account.Id;
                        }
                    }
                    else
                    {
                        // Any other transaction type, including the empty one present during
                        // construction, posts each tax with a positive rate to this line's
                        // account.
                        if (VATRate > 0)
                            VATAccountId = account.Id;
                        if (CSTRate > 0)
                            CSTAccountId = account.Id;
                        if (STRate > 0)
                            STAccountId = account.Id;
                        if (CessRate > 0)
                            CessAccountId = account.Id;
                    }
                }
                else
                {
                    // No session rate row matches, so all rates and the tax type are cleared.
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    CessRate = 0;
                    taxTypeId = 0;
                }
            }
            else
            {
                // No row is in force for this date and tax class, or the session rate list is
                // empty, so all rates are cleared.
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;
            }
        }

        #endregion "Methods"
    }
}
