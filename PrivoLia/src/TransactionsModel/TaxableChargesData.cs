/*
 * Models one taxable charge line whose setters drive its own recalculation: every property set
 * raises PropertyChanged and then, inside FirePropertyChanged, applies the updates that depend on
 * it. Choosing an Account loads tax rates and posting account ids through SetTaxRates and
 * SetProductTaxes, then pulls the abatement percentage from account preferences. Setting Charges
 * or Abeitment recomputes the assessable value with CalculateAssValue and then the taxes with
 * CalculateTaxes. Charges and Deductions exclude each other, as do ByValue and ByQty. Rates come
 * from master data through the helper created in the constructor and from the session's cached
 * tax-rate list, filtered by the line's Date and TaxClass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace PrivoLia.TransactionsModel
{
    public class TaxableChargesData : INotifyPropertyChanged
    {
        #region DataMembers
        /// <summary>
        /// Reference members start as empty CommonMstData objects. The Account, Executive and
        /// TaxClass branches in FirePropertyChanged also replace a null assignment with a new empty
        /// object, so these setters never leave them null.
        /// </summary>
        private CommonMstData account = new CommonMstData();
        /// <summary>
        /// ByValue starts at 1 and ByQty at 0. The two act as a pair of flags where setting either
        /// one to 1 clears the other.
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
        /// <summary>
        /// PreVAT is an int flag. At 0 the taxes are computed; any other value makes TotalCharges
        /// equal AssVal with no taxes added.
        /// </summary>
        private int preVat = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal shEdCess = 0;
        private decimal shEdCessRate = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal vatInCC = 0;
        private decimal totalCharges = 0;
        /// <summary>
        /// Date defaults to the creation time and is what SetProductTaxes uses to pick the rate row
        /// in force.
        /// </summary>
        private DateTime date = DateTime.Now;
        private CommonMstData taxClass = new CommonMstData();
        private decimal cstRate = 0;
        private decimal cst = 0;
        /// <summary>
        /// Abeitment is a whole-number percentage taken off Charges to get AssVal; see
        /// CalculateAssValue.
        /// </summary>
        private int abeitment = 0;
        private decimal assVal = 0;
        private decimal cstInCC = 0;
        private string transactionType = string.Empty;

        /// <summary>
        /// Posting account ids for each tax, filled by SetProductTaxes. As plain fields they raise
        /// no change notifications, and the paths that zero the rates leave them untouched.
        /// </summary>
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long VATAccountId = 0;
        public long CSTAccountId = 0;

        /// <summary>
        /// Master data helper used for tax and preference lookups. It is only assigned at the end
        /// of the constructor, so the Account branch, which calls it, must not run before
        /// construction finishes.
        /// </summary>
        private MasterPropertiesHelper _mph;

        #endregion

      

      




        #region LandevelPropertys


        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        public int Abeitment
        {
            get { return abeitment; }
            set
            {
                abeitment = value;
                FirePropertyChanged("Abeitment");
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


        public int PreVAT
        {
            get { return preVat; }
            set
            {
                preVat = value;
                FirePropertyChanged("PreVAT");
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

        public decimal EdCess
        {
            get { return edCess; }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal EdCessRate
        {
            get { return edCessRate; }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }

        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }

        public decimal SHEdCess
        {
            get { return shEdCess; }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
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

        public decimal CSTInCC
        {
            get { return cstInCC; }
            set
            {
                cstInCC = value;
                FirePropertyChanged("CSTInCC");
            }
        }

        public decimal VATInCC
        {
            get { return vatInCC; }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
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

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;

                FirePropertyChanged("Date");
            }
        }

        public PrivoLia.CommonMstData TaxClass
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

        #region EventHandling
        /// <summary>
        /// The empty delegate keeps the event non-null, so the dependent recalculation below runs
        /// for any non-empty name even when nothing is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Raises the notification first, then applies the rules tied to the named property. Many
        /// rules set other properties, which re-enter this method, so each branch is written to
        /// settle after one nested pass rather than loop.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                // Setting ByValue to 1 sets ByQty to 0. The nested call then sees ByQty as 0 and
                // stops, so the pair cannot bounce back and forth. Setting either one to 0 leaves
                // the other alone.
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
                else if (propertyName == "Account")
                {
                    // Assigning the replacement object re-enters this branch with a non-null
                    // value. For a null assignment, the lookups below therefore run twice.
                    if (Account == null)
                    {
                        Account = new CommonMstData();
                    }
                    
                    // Rates are loaded before taxes are recalculated because CalculateTaxes reads
                    // the rate fields directly.
                    SetTaxRates();


                    if (Charges > 0)
                    {
                        CalculateTaxes();
                    }  
                    
                    
                    // Setting Abeitment from the account's LeadDays re-enters through the
                    // Abeitment branch, which recomputes AssVal and the taxes again with the new
                    // percentage.
                    AccountPreferencesData accPreferencesData = _mph.GetMstAccountPreferencesDataByGivenId(account.Id);
                    this.Abeitment = accPreferencesData.LeadDays;
                }

                else if (propertyName == "Charges")
                {
                    // A positive charge clears both deduction fields and converts the charge with
                    // the stored exchange rate; for example, 1000 at rate 1.5 gives ChargesInCC
                    // 1500. Zero or negative charges skip this step, but AssVal is still
                    // recomputed and CalculateTaxes then zeroes the taxes.
                    if (Charges > 0)
                    {
                        Deductions = 0;
                        DeductionsInCC = 0;
                        ChargesInCC = charges * exchangeRate;
                    }
                    CalculateAssValue();
                    this.CalculateTaxes();
                }

                else if (propertyName == "Deductions")
                {
                    // A positive deduction sets Charges to 0. That re-enters the Charges branch,
                    // which resets AssVal and all taxes to zero before ChargesInCC is cleared and
                    // DeductionsInCC is computed.
                    if (Deductions > 0)
                    {
                        Charges = 0;
                        ChargesInCC = 0;
                        DeductionsInCC = deductions * exchangeRate;
                    }
                }

                else if (propertyName == "Executive")
                {
                    // As with Account and TaxClass, a null is replaced by an empty object, and the
                    // re-entrant call then finds it non-null.
                    if (Executive == null)
                    {
                        Executive = new CommonMstData();
                    }
                }

                else if (propertyName == "TaxClass")
                {
                    if (TaxClass == null)
                    {
                        TaxClass = new CommonMstData();
                    }
                }

                    

                else if (propertyName == "PreVAT")
                {
                    // PreVAT switches CalculateTaxes between computing each tax and passing AssVal
                    // straight through as the total.
                    this.CalculateTaxes();
                }

                else if (propertyName == "Abeitment")
                {
                    CalculateAssValue();
                    CalculateTaxes();
                }

                else if (propertyName == "ST" || propertyName == "EdCess" || propertyName == "SHEdCess" || propertyName == "VAT" || propertyName == "CST")
                {
                    // Each tax setter recomputes the running total, so TotalCharges stays
                    // consistent when a single tax is edited by hand. Under PreVAT, the total set
                    // by CalculateTaxes (equal to AssVal) is left alone.
                    if (this.PreVAT == 0)
                    {
                        this.TotalCharges = Math.Round(assVal + st + edCess + shEdCess + vat + cst, 2);
                    }
                }
            }
        }


        #endregion


        /// <summary>
        /// Setting ExchangeRate, Date, TaxClass and TransactionType through their properties runs
        /// their notifications. None of these branches use the helper, so it can be created last.
        /// </summary>
        public TaxableChargesData(DateTime date, decimal exchangeRate, CommonMstData taxClass, string transactionType)
        {
            this.ExchangeRate = exchangeRate;
            this.Date = date;
            this.TaxClass = taxClass;
            this.TransactionType = transactionType;

            _mph = new MasterPropertiesHelper();
        }

        #region SetTaxRates
        /// <summary>
        /// Looks up tax rows for the selected account first. When there are none and
        /// product-group-wise taxes are enabled for the login, it falls back to the rows of the
        /// account's parent. With no rows at either level, all five rates become 0.
        /// </summary>
        public void SetTaxRates()
        {
            List<ItemTaxesData> accountTaxesDataSource = _mph.GetMstTaxesDataByGivenId(account.Id);

            if (accountTaxesDataSource.Count > 0)
            {
                SetProductTaxes(this.taxClass, accountTaxesDataSource);
            }
            else
            {
                if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                {

                    // The parent record is fetched by the account's ParentId, passed to the lookup
                    // as a string.
                    CommonMstData parentData = new ListHelper().GetMasterDataFromDataBaseUsingMstId(Account.ParentId.ToString());
                    List<ItemTaxesData> productGroupTaxesDataSource = _mph.GetMstTaxesDataByGivenId(parentData.Id);

                    if (productGroupTaxesDataSource.Count > 0)
                    {
                        SetProductTaxes(this.taxClass, productGroupTaxesDataSource);
                    }
                    else
                    {
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        EdCessRate = 0;
                        SHEdCessRate = 0;
                    }

                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    EdCessRate = 0;
                    SHEdCessRate = 0;
                }

               
                
            }
        }

        /// <summary>
        /// Picks the row for the given tax class that is in force on this line's Date. It then
        /// copies that row's rates from the session's tax-rate list and decides which account each
        /// tax posts to.
        /// </summary>
        private void SetProductTaxes(CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            // Rows effective after Date are dropped and the rest are sorted newest first, so
            // taxList[0] is the most recent row in force. For example, with one row effective
            // before Date and one after, only the earlier row remains.
            var taxData = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                                             .Where(vd => vd.EffectiveFrom <= this.date)
                                             .Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));

            List<ItemTaxesData> taxList = taxData.ToList<ItemTaxesData>();

            // Without a matching row, or with an empty session rate list, every rate is set to 0.
            if (taxList != null && taxList.Count > 0  && LoginUserSession._taxRatesDataList.Count > 0)
            {

                // Matches the row's TaxRates id against the cached rate entries; the first match
                // is used.
                List<TalleTor.DataModel.TaxRatesData> queryVatList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();

                if (queryVatList != null && queryVatList.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData trData = queryVatList[0];

                    VATRate = trData.VATRate;
                    CSTRate = trData.CSTRate;
                    STRate = trData.STRate;
                    EdCessRate = trData.EdCessRate;
                    SHEdCessRate = trData.SHEdCessRate;

                    // The flag read is DoesNotPostToPurchaseAccount for type "1" and
                    // DoesNotPostToSalesAccount for type "2". When that flag is set, the ids come
                    // from the rate entry. Otherwise, and for any other type, each tax with a
                    // positive rate posts to this line's own Account.
                    if (TransactionType.Equals("1"))
                    {
                        if (trData.DoesNotPostToPurchaseAccount)
                        {
                            STAccountId = trData.ServiceTaxAccountIdForPurchase;
                            EdCessAccountId = trData.EdCessAccountIdForPurchase;
                            SHEdCessAccountId = trData.SHEdCessAccountIdForPurchase;
                            VATAccountId = trData.VATAccountIdForPurchase;
                            CSTAccountId = trData.CSTAccountIdForPurchase;
                        }
                        else
                        {
                            // A zero rate leaves that tax's account id at its previous value.
                            if (STRate > 0)
                                STAccountId = this.Account.Id;

                            if (EdCessRate > 0)
                                EdCessAccountId = this.Account.Id;

                            if (SHEdCessRate > 0)
                                SHEdCessAccountId = this.Account.Id;

                            if (VATRate > 0)
                                VATAccountId = this.Account.Id;

                            if (CSTRate > 0)
                                CSTAccountId = this.Account.Id;
                        }
                    }
                    else if (TransactionType.Equals("2"))
                    {
                        if (trData.DoesNotPostToSalesAccount)
                        {
                            STAccountId = trData.ServiceTaxAccountIdForSales;
                            EdCessAccountId = trData.EdCessAccountIdForSales;
                            SHEdCessAccountId = trData.SHEdCessAccountIdForSales;
                            VATAccountId = trData.VATAccountIdForSales;
                            CSTAccountId = trData.CSTAccountIdForPurchase;
                        }
                        else
                        {
                            if (STRate > 0)
                                STAccountId = this.Account.Id;

                            if (EdCessRate > 0)
                                EdCessAccountId = this.Account.Id;

                            if (SHEdCessRate > 0)
                                SHEdCessAccountId = this.Account.Id;

                            if (VATRate > 0)
                                VATAccountId = this.Account.Id;

                            if (CSTRate > 0)
                                CSTAccountId = this.Account.Id;
                        }
                    }
                    else
                    {
                        if (STRate > 0)
                            STAccountId = this.Account.Id;

                        if (EdCessRate > 0)
                            EdCessAccountId = this.Account.Id;

                        if (SHEdCessRate > 0)
                            SHEdCessAccountId = this.Account.Id;

                        if (VATRate > 0)
                            VATAccountId = this.Account.Id;

                        if (CSTRate > 0)
                            CSTAccountId = this.Account.Id;
                    }

                   
                }
                else
                {
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    EdCessRate = 0;
                    SHEdCessRate = 0;
                }
                    
            }
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                EdCessRate = 0;
                SHEdCessRate = 0;
            }
        }
        #endregion


        #region CalculateTaxes

        /// <summary>
        /// Computes taxes from AssVal in a fixed cascade, each rounded to two places: ST on AssVal,
        /// EdCess and SHEdCess on ST, then VAT and CST on AssVal plus those three. Math.Round on a
        /// decimal rounds midpoints to even by default, so 0.125 becomes 0.12.
        /// </summary>
        public void CalculateTaxes()
        {
            if (this.PreVAT == 0)
            {
                if (Charges > 0)
                {
                    // Example: AssVal 700 with STRate 12, EdCessRate 2, SHEdCessRate 1, VATRate 5
                    // and CSTRate 0 gives ST 84, EdCess 1.68, SHEdCess 0.84, VAT 39.33 (5% of
                    // 786.52), CST 0 and TotalCharges 825.85.
                    this.ST = Math.Round((assVal * stRate) / 100, 2);
                    // These lines read the fields set just above, so the statements must stay in
                    // this order. Moving VAT above ST, for instance, would base VAT on the old ST.
                    this.EdCess = Math.Round((st * edCessRate) / 100, 2);
                    this.SHEdCess = Math.Round(((ST) * shEdCessRate) / 100, 2);
                    this.VAT = Math.Round(((assVal + st + edCess + shEdCess) * vatRate) / 100, 2);
                    this.CST = Math.Round(((assVal + st + edCess + shEdCess) * cstRate) / 100, 2);
                    this.TotalCharges = Math.Round(assVal + st + edCess + shEdCess + vat + cst, 2);
                }
                else
                {
                    this.ST = 0;
                    this.EdCess = 0;
                    this.SHEdCess = 0;
                    this.VAT = 0;
                    this.CST = 0;
                    this.TotalCharges = 0;
                }
            }
            else
            {
                // Under PreVAT no tax is added and the total equals the assessable value.
                this.ST = 0;
                this.EdCess = 0;
                this.SHEdCess = 0;
                this.VAT = 0;
                this.CST = 0;
                this.TotalCharges = assVal;
            }
        }


        /// <summary>
        /// Reduces Charges by the Abeitment percentage; for example, Charges 1000 with Abeitment 30
        /// takes off 300 and gives AssVal 700. Because Abeitment is an int, only whole percentages
        /// can be applied.
        /// </summary>
        public void CalculateAssValue()
        {
            decimal curQty = 0;
            curQty = charges * abeitment / 100;
            this.AssVal = charges - curQty;
        }  

        #endregion


       
    }
}
