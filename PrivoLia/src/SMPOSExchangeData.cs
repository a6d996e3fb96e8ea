/*
 * Holds one line of a point-of-sale exchange or return document and keeps its money fields
 * consistent through change notification. Every setter stores its value and calls
 * FirePropertyChanged, which raises PropertyChanged and then, by property name, either swaps a
 * null lookup object for an empty one or runs a calculation. In that chain, Qty or Rate give Gross
 * and a bill-wise Disc, Disc gives GrossMinusDisc, GrossMinusDisc reruns SetTaxRates, each rate
 * change recomputes CalcAssVal, and CalcAssVal yields the tax amounts, AssVal and Net. Tax rates
 * come from the product's tax records, or its parent's when the group-wise option is on, filtered
 * by TaxClassId and the line date. Setting TaxClassId or the date starts no calculation, so both
 * should be set before Product, Qty or Rate for the rates to apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Setters never compare old and new values, so assigning the same value still raises the event
    /// and reruns any calculation tied to that name.
    /// </summary>
    public class SMPOSExchangeData : INotifyPropertyChanged
    {
        #region declare

        string voucherNo = string.Empty;
        string barcode = string.Empty;
        /// <summary>
        /// Lookup objects start as empty CommonMstData instances, and FirePropertyChanged swaps a
        /// null assignment for a new empty one, so reading Product.Id or Unit through these
        /// properties does not meet null.
        /// </summary>
        CommonMstData product = new CommonMstData();
        CommonMstData unit = new CommonMstData();
        decimal balance = 0;
        decimal qty = 0;
        decimal rate = 0;
        decimal gross = 0;
        decimal discRate = 0;
        decimal disc = 0;
        decimal gmd = 0;
        decimal assVal = 0;
        decimal vatRate = 0;
        decimal vat = 0;
        decimal cstRate = 0;
        decimal cst = 0;
        decimal net = 0;
        string billDate = string.Empty;
        string billNo = string.Empty;
        long transId = 0;
        /// <summary>
        /// Only the value 1 selects tax-inclusive pricing in GetAssessableValue and in the
        /// CalcAssVal branch; any other value is treated as exclusive.
        /// </summary>
        int inclusive = 0;
        int select = 0;
        decimal sRate = 0;
        decimal salesDiscount = 0;
        DateTime expiryDate = LoginUserSession._defaultDate;
        decimal mrp = 0;
        decimal previousQty = 0;
        decimal qtyInBase = 0;
        decimal grossMinusDisc = 0;
        /// <summary>
        /// Discount for the whole issued quantity; on bill-wise lines Disc is prorated from it by
        /// the current quantity.
        /// </summary>
        decimal originalDisc = 0;
        string enCode = string.Empty;
        string pluCode = string.Empty;
        decimal availableQty = 0;

        decimal cf = 0;
        string description = string.Empty;
        CommonMstData executive = new CommonMstData();
        CommonMstData color = new CommonMstData();
        CommonMstData size = new CommonMstData();
        string refBillNo = string.Empty;
        CommonMstData brand = new CommonMstData();
        CommonMstData category = new CommonMstData();
        CommonMstData subCategory = new CommonMstData();
        CommonMstData type = new CommonMstData();
        CommonMstData subType = new CommonMstData();
        CommonMstData style = new CommonMstData();
        CommonMstData variant = new CommonMstData();

        decimal pRate = 0;
        string consignmentNo = string.Empty;
        decimal marginPercentage = 0;
        decimal disc1Percentage = 0;
        decimal disc2Percentage = 0;
        decimal stRate = 0;
        decimal st = 0;
        decimal calcAssVal = 0;

        decimal cessRate = 0;
        decimal cess = 0;

        /// <summary>
        /// Issued and returned quantities bound bill-wise lines: a Qty above IssuedQty minus
        /// ReturnedQty is reset to zero.
        /// </summary>
        decimal issuedQty = 0;
        decimal returnedQty = 0;

        bool isBillWise = false;

        /// <summary>
        /// Set to the construction time; SetTaxRates reads this field directly to pick tax records
        /// effective on or before it.
        /// </summary>
        DateTime date = DateTime.Now;

        /// <summary>
        /// Must be above zero for SetTaxRates to look up any rates; changing it does not rerun that
        /// lookup.
        /// </summary>
        long taxClassId = 0;

        #endregion

        #region define properties

        /// <summary>
        /// Turns on the quantity limit and the proportional discount in the Qty and Rate handling;
        /// changing it alone recalculates nothing.
        /// </summary>
        public bool IsBillWise { get { return isBillWise; } set { isBillWise = value; FirePropertyChanged("IsBillWise"); } }

        public decimal IssuedQty { get { return issuedQty; } set { issuedQty = value; FirePropertyChanged("IssuedQty"); } }

        public decimal ReturnedQty { get { return returnedQty; } set { returnedQty = value; FirePropertyChanged("ReturnedQty"); } }

        public decimal Cess { get { return cess; } set { cess = value; FirePropertyChanged("Cess"); } }
        public decimal CessRate { get { return cessRate; } set { cessRate = value; FirePropertyChanged("CessRate"); } }

        /// <summary>
        /// Setting this, even to the same number, recomputes all tax amounts, AssVal and Net from
        /// the unrounded assessable value rather than from the value stored here.
        /// </summary>
        public decimal CalcAssVal { get { return calcAssVal; } set { calcAssVal = value; FirePropertyChanged("CalcAssVal"); } }
        public decimal STRate { get { return stRate; } set { stRate = value; FirePropertyChanged("STRate"); } }

        public decimal ST { get { return st; } set { st = value; FirePropertyChanged("ST"); } }

        public decimal Disc1Percentage {
            get { return disc1Percentage; }
            set { disc1Percentage = value; FirePropertyChanged("Disc1Percentage"); }
        }

        public decimal Disc2Percentage {
            get { return disc2Percentage; }
            set { disc2Percentage = value; FirePropertyChanged("Disc2Percentage"); }
        }

        public decimal MarginPercentage {
            get { return marginPercentage; }
            set { marginPercentage = value; FirePropertyChanged("MarginPercentage"); }
        }

        public string ConsignmentNo {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }

        public decimal PRate {
            get { return pRate; }
            set { pRate = value; FirePropertyChanged("PRate"); }
        }

        public CommonMstData Type {
            get { return type; }
            set { type = value; FirePropertyChanged("Type"); }
        }
        public CommonMstData SubType {
            get { return subType; }
            set { subType = value; FirePropertyChanged("SubType"); }
        }
        public CommonMstData Style {
            get { return style; }
            set { style = value; FirePropertyChanged("Style"); }
        }
        public CommonMstData Variant {
            get { return variant; }
            set { variant = value; FirePropertyChanged("Variant"); }
        }
        public CommonMstData SubCategory {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }
        public CommonMstData Category {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }

        public CommonMstData Brand {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
        }

        public string RefBillNo {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }
       
        public decimal AvailableQty { get { return availableQty; } set { availableQty = value; FirePropertyChanged("AvailableQty"); } }

        public string ENCode {
            get { return enCode; }
            set { enCode = value; FirePropertyChanged("ENCode"); }
        }

        public string PLUCode {
            get { return pluCode; }
            set { pluCode = value; FirePropertyChanged("PLUCode"); }
        }

        public decimal OriginalDisc { get { return originalDisc; } set { originalDisc = value; FirePropertyChanged("OriginalDisc"); } }


        public decimal PreviousQty {
            get { return previousQty; }
            set { previousQty = value; FirePropertyChanged("PreviousQty"); }
        }

        public decimal MRP { get { return mrp; }
            set { mrp = value;FirePropertyChanged("MRP"); } }
        public DateTime ExpiryDate { get { return expiryDate; }
            set { expiryDate = value;FirePropertyChanged("ExpiryDate"); } }
        /// <summary>
        /// These read-only views format the expiry date with fixed patterns and raise no
        /// notification of their own, so a binding to them is not told when ExpiryDate changes.
        /// </summary>
        public string ExpiryDateAsString {
            get {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }

        public string ExpiryDateAsddMMyyyy {
            get {
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }

        public string ExpiryDateAsMMddyyyy {
            get {
                return expiryDate.ToString("MM-dd-yyyy");
            }
        }

        public string ExpiryDateAsyyyyMMdd {
            get {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        public decimal SRate { get { return sRate; } set { sRate = value; FirePropertyChanged("SRate"); } }
        public decimal SalesDiscount { get { return salesDiscount; } set { salesDiscount = value; FirePropertyChanged("SalesDiscount"); } }

        public int Select { get { return select; } set {
                select = value;FirePropertyChanged("Select"); } }

        /// <summary>
        /// Changing this does not recompute the assessable value by itself; the new mode takes
        /// effect at the next Qty, Rate, Disc or tax-rate change.
        /// </summary>
        public int Inclusive {
            get { return inclusive; }
            set {
                inclusive = value; FirePropertyChanged("Inclusive");
            }
        }

        public long TransId {
            get { return transId; }
            set { transId = value; FirePropertyChanged("TransId"); }
        }

        public string BillNo {
            get { return billNo; }
            set { billNo = value; FirePropertyChanged("BillNo"); }
        }

        public string BillDate {
            get { return billDate; }
            set { billDate = value; FirePropertyChanged("BillDate"); }
        }



        public string VoucherNo {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        /// <summary>
        /// Plain auto-property: unlike the other properties it raises no PropertyChanged.
        /// </summary>
        public int RNo{get;
            set;}

        public string Barcode { get { return barcode; }
            set {
                barcode = value;
                FirePropertyChanged("Barcode");
            } }

        /// <summary>
        /// Assigning a product reruns SetTaxRates, so TaxClassId and the date should already hold
        /// their final values.
        /// </summary>
        public CommonMstData Product { get { return product; }
            set {
                product = value;
                FirePropertyChanged("Product");
            } }

        public decimal Balance { get { return balance; }
            set { balance = value;FirePropertyChanged("Balance"); } }

        public CommonMstData Unit { get { return unit; }
            set {
                unit = value;
                FirePropertyChanged("Unit");
            } }

        /// <summary>
        /// On a bill-wise line, the handling of this name can overwrite the assigned value with
        /// zero during the same assignment.
        /// </summary>
        public decimal Qty {
            get {
                return qty;
            }set {
                qty = value; FirePropertyChanged("Qty"); } }

        public decimal Rate { get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            } }


        public decimal Gross { get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            } }

        public decimal DiscRate { get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            } }

        /// <summary>
        /// Assigning an amount directly leaves DiscRate unchanged, so the two can disagree until
        /// DiscRate is set again.
        /// </summary>
        public decimal Disc { get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            } }

        public decimal GMD { get { return gmd; }
            set
            {
                gmd = value;
                FirePropertyChanged("GMD");
            } }

        public decimal AssVal { get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            } }

        public decimal VATRate { get { return vatRate; }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            } }

        public decimal VAT { get { return vat; }
            set
            {
                vat = value; FirePropertyChanged("VAT");
            } }

        public decimal CSTRate { get { return cstRate; }
            set { cstRate = value; FirePropertyChanged("CSTRate"); } }

        public decimal CST { get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            } }

        public decimal Net { get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            } }

        public decimal QtyInBase { get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); } }

        public decimal GrossMinusDisc { get { return grossMinusDisc; }
            set { grossMinusDisc = value;FirePropertyChanged("GrossMinusDisc"); } }

        public string Description {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        public CommonMstData Executive { get { return executive; }
            set {
                executive = value;
                FirePropertyChanged("Executive");
            } }

        public CommonMstData Color { get { return color; }
            set {
                color = value;
                FirePropertyChanged("Color");
            } }

        public CommonMstData Size { get { return size; }
            set {
                size = value;
                FirePropertyChanged("Size");
            } }

        public decimal CF { get { return cf; }
            set {
                cf = value;
                FirePropertyChanged("CF");
            } }

        /// <summary>
        /// Returns the current time when the stored date falls on today, so a line dated today
        /// reports the live clock; other days return the stored value. SetTaxRates uses the field,
        /// not this getter.
        /// </summary>
        public DateTime Date {
            get {
                if (date.Date == DateTime.Now.Date) { return DateTime.Now; } else
                    return date;
            }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public long TaxClassId {
            get { return taxClassId; }
            set { taxClassId = value; FirePropertyChanged("TaxClassId"); }
        }
        #endregion

        #region constructor

        /// <summary>
        /// All defaults come from the field initialisers; nothing is calculated until a property is
        /// set.
        /// </summary>
        public SMPOSExchangeData()
        { }

        #endregion

        #region EVENTS

        /// <summary>
        /// Event for the INotifyPropertyChanged handling
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };
        #endregion

        #region FirePropertyChanged

        /// <summary>
        /// Fires the PropertyChanged 
        /// event with a given property name
        /// </summary>
        /// <param name="propertyName"></param>
        public void FirePropertyChanged(string propertyName)
        {
            // The event starts with an empty handler, so this check passes even with no
            // subscribers and the calculations below still run.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and starts no calculation.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers are told before the dependent values below are recomputed, so a
                    // handler reading related properties at this point sees their previous values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Product")
                    {
                        // Assigning the new empty object re-enters this method under Product,
                        // which runs SetTaxRates in that nested call as well as on the line below.
                        if (Product == null) { Product = new CommonMstData(); }
                        if (product != null)
                            SetTaxRates();
                    }
                    else if (propertyName == "Color")
                    {
                        // As with Product, a null assignment is replaced by an empty object, which
                        // re-enters this method once under the same name.
                        if (Color == null) { Color = new CommonMstData(); }
                    }
                    else if (propertyName == "Size")
                    {
                        if (Size == null) { Size = new CommonMstData(); }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null) { Executive = new CommonMstData(); }
                    }
                    else if (propertyName == "Unit")
                    {

                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Example: IssuedQty 10, ReturnedQty 3 and Qty 8 on a bill-wise line
                        // exceeds 7, so Qty becomes 0; that assignment re-enters this branch, and
                        // the outer pass then continues with qty already 0.
                        if (qty > (issuedQty - returnedQty) && IsBillWise)
                        {
                            Qty = 0;
                        }

                        // Gross uses the backing fields, e.g. qty 4 at rate 25 gives 100. DiscRate
                        // is not reapplied here, so a percentage discount stays at the amount it
                        // last produced.
                        Gross = qty * rate;
                        // Bill-wise discount is prorated from the original: OriginalDisc 30 over
                        // IssuedQty 10 with Qty 4 gives Disc 12. The issuedQty > 0 test avoids
                        // dividing by zero; on other lines Disc keeps its previous amount.
                        if (issuedQty > 0 && IsBillWise)
                            Disc = (originalDisc * qty) / issuedQty;

                        // GrossMinusDisc and the assessable value both use the Disc amount.
                        // Setting it always triggers SetTaxRates, even
                        // when the value is unchanged, because the setters fire without comparing.
                        GrossMinusDisc = (gross - disc);

                        decimal calcAssVal = GetAssessableValue();

                        

                        // Even when the rounded value equals the previous one, the CalcAssVal
                        // branch runs and refreshes the tax amounts and Net.
                        CalcAssVal = Math.Round(calcAssVal, 2);

                    }
                    else if (propertyName.Equals("DiscRate"))
                    {

                        // Example: Gross 200 with DiscRate 7.5 gives Disc 15.00; a zero rate
                        // clears any discount amount, including one entered directly through Disc.
                        if (DiscRate != 0)
                        {
                            Disc = Math.Round(gross * discRate / 100, 2);
                        }
                        else
                        {
                            Disc = 0;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // As with Qty and Rate, GrossMinusDisc uses the Disc amount, and setting it
                        // re-runs SetTaxRates, which can change the rates before the base below is
                        // taken.
                        GrossMinusDisc = (gross - disc);
                        decimal calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // A rate change recomputes the base with the new rate; in inclusive mode
                        // the base itself shrinks as the rates grow.
                        decimal calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        decimal calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // Rates are fetched again on each GrossMinusDisc change because
                        // SetProductTaxes passes grossMinusDisc and Qty to the GST helpers when
                        // picking rates.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        decimal calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);

                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        decimal calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);

                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        decimal calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);

                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        decimal calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);

                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // The base is recalculated from gross, disc and the current rates instead
                        // of taking the stored CalcAssVal, so the unrounded figure feeds the tax
                        // amounts.
                        decimal calcAssVal = GetAssessableValue();

                        // Each tax is a separately rounded percentage of that base; the rounded
                        // amounts are then summed into Net.
                        VAT = Math.Round(calcAssVal * vatRate / 100, 2);
                        CST = Math.Round(calcAssVal * cstRate / 100, 2);
                        ST = Math.Round(calcAssVal * stRate / 100, 2);
                        Cess = Math.Round(calcAssVal * cessRate / 100, 2);
                        if (Inclusive == 1)
                        {
                            // In inclusive mode the gap between the discounted gross and the base
                            // plus rounded taxes is folded into AssVal, so Net comes back to the
                            // discounted gross. Example: 100 inclusive at VAT 9 and ST 9 gives
                            // base 84.7457, VAT and ST 7.63 each, diff -0.0057, AssVal 84.74 and
                            // Net 100.00.
                            decimal diff = grossMinusDisc - ((calcAssVal + ST + VAT + CST + Cess));
                            AssVal = Math.Round(calcAssVal + diff, 2);
                            Net = Math.Round(assVal + VAT + CST + ST + Cess, 2);
                            
                        }
                        else
                        {
                            // Exclusive lines add the taxes on top: base 100 at VAT 5 gives AssVal
                            // 100.00 and Net 105.00.
                            AssVal = Math.Round(calcAssVal, 2);
                            Net = Math.Round(calcAssVal + VAT + CST + ST + Cess, 2);
                        }
                    }
                    else if (propertyName == "Brand")
                    {
                        if (Brand == null) { Brand = new CommonMstData(); }

                    }
                    else if (propertyName == "Category")
                    {
                        if (Category == null) { Category = new CommonMstData(); }

                    }
                    else if (propertyName == "SubCategory")
                    {
                        if (SubCategory == null) { SubCategory = new CommonMstData(); }

                    }
                    else if (propertyName == "Type")
                    {
                        if (Type == null) { Type = new CommonMstData(); }

                    }
                    else if (propertyName == "SubType")
                    {
                        if (SubType == null) { SubType = new CommonMstData(); }

                    }
                    else if (propertyName == "Style")
                    {
                        if (Style == null) { Style = new CommonMstData(); }

                    }
                    else if (propertyName == "Variant")
                    {
                        if (Variant == null) { Variant = new CommonMstData(); }

                    }
                }
            }
        }

        /// <summary>
        /// Inclusive mode backs the taxes out of the discounted gross: Gross 118 and Disc 0 with
        /// VATRate 9 and STRate 9 give 118 × 100 / 118 = 100. Otherwise the discounted gross is the
        /// base as it is. The result is unrounded, and callers round it.
        /// </summary>
        private decimal GetAssessableValue() {
            if (Inclusive == 1)
                return ((gross - disc) * 100) / (100 + vatRate + cstRate + stRate + cessRate);
            else
                return (gross - disc);
        }

        /// <summary>
        /// Chooses the tax source in order: a positive TaxClassId is required, then the product's
        /// own tax records, then, if LoginUserOptions.CalculateProductGroupWiseTaxes is on, those
        /// of Product.ParentId. Each call sets all four rates, to zero on every path that finds
        /// nothing, and each rate setter reruns the CalcAssVal chain.
        /// </summary>
        public void SetTaxRates()
        {
            // The stored date is used as is, including its time of day, when comparing against
            // each record's EffectiveFrom.
            DateTime headerDate = date;
            // Only the Id is filled in; SetProductTaxes compares it with each record's
            // TaxClass.Id.
            CommonMstData taxClass = new CommonMstData();

            taxClass.Id = taxClassId;

            if (taxClass.Id > 0) {

                List<ItemTaxesData> taxesDataSource = new MasterPropertiesHelper().GetMstTaxesDataByGivenId(Product.Id);

                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {

                    this.SetProductTaxes(headerDate, taxClass, taxesDataSource);

                }
                else
                {

                    // The group-wise fallback applies only when the product has no tax records at
                    // all; records that exist but match neither the class nor the date give zero
                    // rates instead.
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesDataSource = new MasterPropertiesHelper().GetMstTaxesDataByGivenId(Product.ParentId);

                        if (taxesDataSource != null && taxesDataSource.Count > 0)
                        {

                            this.SetProductTaxes(headerDate, taxClass, taxesDataSource);

                        }
                        else
                        {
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

            }else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;

            }

        }
        /// <summary>
        /// Takes the newest record of the given tax class effective on or before headerDate, finds
        /// its rate set in LoginUserSession._taxRatesDataList, and maps that set onto the four
        /// rates by tax type.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate,CommonMstData taxClass,List<ItemTaxesData> taxesDataSource)
        {

            // Sorted by EffectiveFrom in descending order, so the first element is the latest
            // record already in force; a record dated after headerDate is filtered out however
            // recent it is.
            var taxDeatilsDataList = (from vd in taxesDataSource
                                      orderby vd.EffectiveFrom descending
                                      where vd.EffectiveFrom <= headerDate && vd.TaxClass.Id.Equals(taxClass.Id)
                                      select vd);


            List<ItemTaxesData> taxList = taxDeatilsDataList.ToList();
            // An empty session rate list gives zero rates even when a matching tax record exists.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {

                List<TalleTor.DataModel.TaxRatesData> taxRatesList = (from x in LoginUserSession._taxRatesDataList
                                                   where x.BaseData.Id.Equals(taxList[0].TaxRates.Id)
                                                   select x).ToList();

                if (taxRatesList.Count > 0)
                {

                    // If several session entries share the Id, the first one is used.
                    TalleTor.DataModel.TaxRatesData taxRatesData = taxRatesList[0];
                    TalleTor.Helpers.GSTHelper gstHlpr = new TalleTor.Helpers.GSTHelper();
                    if (gstHlpr.IsGSTTaxTypeId(taxRatesData))
                    {
                        

                        decimal stRateTemp;
                        // GST type: VATRate and STRate come from the helper, which is given
                        // grossMinusDisc and Qty and returns STRate through the out parameter. CST
                        // is cleared and the cess rate is taken from EdCessRate. Each assignment
                        // reruns the assessable-value calculation, so intermediate results mix old
                        // and new rates until the last rate is set.
                        VATRate = gstHlpr.SetProductGSTTaxes(taxRatesData,
                                                    grossMinusDisc ,
                                                    Qty,out stRateTemp);
                        STRate = stRateTemp;
                        CSTRate = 0;
                        CessRate = taxRatesData.EdCessRate;
                    }
                    else if (gstHlpr.IsIGSTTaxType(taxRatesData))
                    {

                        // IGST type puts the helper's single rate into CSTRate and clears the VAT
                        // and ST rates.
                        CSTRate = gstHlpr.SetProductIGSTTaxes(taxRatesData,
                                                    grossMinusDisc ,
                                                    Qty);
                        VATRate = 0;
                        STRate = 0;
                        CessRate = taxRatesData.EdCessRate;
                    }
                    else
                    {
                        // Other tax types copy the VAT and CST rates directly and clear the ST and
                        // cess rates.
                        VATRate = taxRatesData.VATRate;
                        CSTRate = taxRatesData.CSTRate;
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
            else
            {
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;
            }
            
        }
        #endregion
    }
}
