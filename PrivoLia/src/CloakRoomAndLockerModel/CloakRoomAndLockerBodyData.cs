/*
 * Models one line of a cloakroom or locker entry whose setters notify bound views and also drive a
 * chain of recalculations. Setting Weight may set Qty, setting Qty sets Rate through
 * CloakRoomAndLockerHelper, and setting Rate sets GrossMinusDisc and reapplies tax rates. Tax
 * rates come from the item's tax records, or from its group's records when the item has none and
 * the option allows, matched against the header's date and tax class. Each change to
 * GrossMinusDisc or to a tax rate recomputes CalcAssVal, whose setter derives SGST, CGST, AssVal
 * and Amount and then refreshes the view model's footer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrivaVio;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor;

namespace PrivoLia.CloakRoomAndLockerModel
{
    public class CloakRoomAndLockerBodyData:INotifyPropertyChanged
    {
        CommonMstData item = new CommonMstData();
        string description = string.Empty;
        Decimal weight = 0;
        int qty = 0;
        Decimal rate = 0;
        Decimal amount = 0;
        string narration = string.Empty;
        bool isCheckBox = false;
        decimal sGSTRate = 0;
        decimal sGST = 0;
        decimal cGSTRate = 0;
        decimal cGST = 0;
        decimal grossMinusDisc = 0;
        decimal calcAssVal = 0;
        decimal assVal = 0;
        int duration = 0;
        /// <summary>
        /// Supplies the header values (Inclusive, Date, TaxClass, CROrLocker) and receives footer
        /// updates; it and crh are assigned only by the view-model constructor.
        /// </summary>
        CloakRoomAndLockerViewModel _viewModel;
        CloakRoomAndLockerHelper crh;

        #region Methods
        public CloakRoomAndLockerBodyData(CloakRoomAndLockerViewModel viewModel)
        {
            _viewModel = viewModel;
            crh = new CloakRoomAndLockerHelper();
            item = new CommonMstData();
        }
        /// <summary>
        /// Leaves _viewModel and crh null, so only properties that trigger no recalculation, such
        /// as Description or Narration, can be set on an instance built this way.
        /// </summary>
        public CloakRoomAndLockerBodyData() { }
        /// <summary>
        /// Raises PropertyChanged for the name before starting the cascade it triggers. Names not
        /// matched below, such as Duration, IsCheckBox, Item, SGST, CGST, AssVal and Amount, only
        /// notify, so changing Duration or IsCheckBox alone does not recompute Rate.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if(!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    Decimal val = 0;
                    if (propertyName == "Weight")
                    {
                        // In the ReceiveReturnSundries mode Qty is left as entered; in the other
                        // modes it is derived from the weight, which in turn recalculates Rate.
                        if (_viewModel._headerData.CROrLocker.Id== Convert.ToInt32(PrivoLia.CloakRoomAndLock.ReceiveReturnSundries))
                        { }
                        else
                            Qty = crh.SetQtyValue(weight);
                    }
                    else if (propertyName == "Qty")
                    {
                        // Rate is recomputed on every Qty change from the current IsCheckBox,
                        // Weight and Duration for sundries, or from Duration and the mode id
                        // otherwise.
                        if (_viewModel._headerData.CROrLocker.Id == Convert.ToInt32(PrivoLia.CloakRoomAndLock.ReceiveReturnSundries))
                            Rate = crh.RatesCalcBasedOnWeightOrSizeandDuration(IsCheckBox, Weight, Duration);
                        else
                            Rate = crh.GettingRateBasedOnHours(Duration, _viewModel._headerData.CROrLocker.Id);
                    }
                    else if (propertyName == "Rate")
                    {
                        // The GrossMinusDisc branch runs first, including SetTaxRates and
                        // CalcAssVal; for example, Qty 3 at Rate 20 gives 60.
                        GrossMinusDisc = (decimal)qty * rate;
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // Rates are refreshed before the taxable value is backed out, because in
                        // inclusive mode that value divides by the current CGST and SGST rates.
                        SetTaxRates();
                        val = GetValueforVatAndStRates();
                        CalcAssVal = Math.Round(val, 2);
                    }
                    else if (propertyName.Equals("SGSTRate"))
                    {
                        // SetProductTaxes sets CGSTRate before SGSTRate, so the pass triggered by
                        // SGSTRate is the one that uses both new rates.
                        val = GetValueforVatAndStRates();
                        CalcAssVal = Math.Round(val, 2);
                    }
                    else if (propertyName.Equals("CGSTRate"))
                    {
                        val = GetValueforVatAndStRates();
                        CalcAssVal = Math.Round(val, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // Taxes are taken on the value recomputed here rather than on CalcAssVal
                        // itself, each rounded to two places; for example, 84.75 at 9% gives 7.63.
                        val = GetValueforVatAndStRates();
                        SGST = Math.Round((val * SGSTRate) / 100, 2);
                        CGST = Math.Round((val * CGSTRate) / 100, 2);
                        if (_viewModel._headerData.Inclusive)
                        {
                            // The gross already includes tax, so the rounding gap is folded into
                            // AssVal. For a gross of 100 at 9% + 9%, the value is 84.75 and each
                            // tax is 7.63; the gap is -0.01, so AssVal is 84.74 and Amount is
                            // exactly 100.00.
                            decimal differanceTax = grossMinusDisc - ((val + SGST + CGST));
                            AssVal = Math.Round(val + differanceTax, 2);
                        }
                        else
                        {
                            // Tax is added on top of the gross; for example, 100 at 9% + 9% gives
                            // AssVal 100 and Amount 118.
                            AssVal = Math.Round(val, 2);
                        }
                        Amount = Math.Round(AssVal + SGST + CGST, 2);
                        // Footer totals are refreshed only here, once Amount is set for this pass.
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }
        /// <summary>
        /// Picks the latest record of the header's tax class that took effect on or before the
        /// header date. It then takes the first session rate entry whose BaseData id matches that
        /// record's TaxRates id. If no record qualifies, the session list is empty or no entry
        /// matches, both rates become zero.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            var taxesData = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).
            Where(vd => vd.EffectiveFrom <= headerDate).
            Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            List<ItemTaxesData> taxList = taxesData.ToList<ItemTaxesData>();
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                List<TalleTor.DataModel.TaxRatesData> taxRatesData = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (taxRatesData != null && taxRatesData.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData rateData = taxRatesData[0];
                    TalleTor.Helpers.GSTHelper gstHelper = new TalleTor.Helpers.GSTHelper();
                    // For GST, the helper returns the CGST rate and passes the SGST rate out; IGST
                    // zeroes both rates and amounts; any other type maps VATRate to CGSTRate and
                    // STRate to SGSTRate.
                    if (gstHelper.IsGSTTaxTypeId(rateData))
                    {
                        decimal sgst = 0;
                        CGSTRate = gstHelper.SetProductGSTTaxes(rateData, GrossMinusDisc, qty, out sgst);
                        SGSTRate = sgst;
                    }
                    else if (gstHelper.IsIGSTTaxType(rateData))
                    {
                        CGSTRate = 0;
                        SGSTRate = 0;
                        SGST = 0;
                        CGST = 0;
                    }
                    else
                    {
                        CGSTRate = rateData.VATRate;
                        SGSTRate = rateData.STRate;
                    }
                }
                else
                {
                    CGSTRate = 0;
                    SGSTRate = 0;
                }
            }
            else
            {
                CGSTRate = 0;
                SGSTRate = 0;
            }
        }
        /// <summary>
        /// Requires a header tax class with a positive id; otherwise both rates are zeroed.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            if (taxClass.Id > 0)
            {
                List<ItemTaxesData> taxesDataList = null;
                MasterPropertiesHelper mphelper = new MasterPropertiesHelper();
                taxesDataList = mphelper.GetMstTaxesDataByGivenId(item.Id);
                if (taxesDataList != null && taxesDataList.Count > 0)
                    this.SetProductTaxes(headerDate, taxClass, taxesDataList);
                else//Tax Priovity based on Group
                {
                    // The item group's records are used only when the item has none and
                    // CalculateProductGroupWiseTaxes is on; otherwise both rates become zero.
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesDataList = mphelper.GetMstTaxesDataByGivenId(item.Group.Id);

                        if (taxesDataList != null && taxesDataList.Count > 0)
                        {
                            this.SetProductTaxes(headerDate, taxClass, taxesDataList);
                        }
                        else
                        {
                            CGSTRate = 0;
                            SGSTRate = 0;
                        }
                    }
                    else
                    {
                        CGSTRate = 0;
                        SGSTRate = 0;
                    }
                }
            }
            else
            {
                CGSTRate = 0;
                SGSTRate = 0;
            }
        }
        /// <summary>
        /// Returns the taxable part of GrossMinusDisc. In inclusive mode the tax is backed out and
        /// the result rounded to two places, so 118 at 9% + 9% gives 11800 / 118 = 100; in
        /// exclusive mode the gross is returned unchanged.
        /// </summary>
        private Decimal GetValueforVatAndStRates()
        {
            decimal val = 0;
            if (_viewModel._headerData.Inclusive)
            {
                val = grossMinusDisc;
                return Math.Round((val * 100) / (100 + CGSTRate + SGSTRate), 2);
            }
            else
                return val = grossMinusDisc;
        }
        #endregion

        #region Properties
        public CommonMstData Item
        {
            get { return item; }
            set
            {
                item = value;
                FirePropertyChanges("Item");
            }
        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }
        public Decimal Weight
        {
            get { return weight; }
            set
            {
                weight = value;
                FirePropertyChanges("Weight");
            }
        }
        public int Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }
        public Decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
            }
        }
        public Decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanges("Amount");
            }
        }
        public string Narration
        {
            get { return narration; }
            set
            {
                narration = value;
                FirePropertyChanges("Narration");
            }
        }
        public bool IsCheckBox
        {
            get { return isCheckBox; }
            set
            {
                isCheckBox = value;
                FirePropertyChanges("IsCheckBox");
            }
        }
        public decimal SGSTRate
        {
            get { return sGSTRate; }
            set
            {
                sGSTRate = value;
                FirePropertyChanges("SGSTRate");
            }
        }
        public decimal SGST
        {
            get { return sGST; }
            set
            {
                sGST = value;
                FirePropertyChanges("SGST");
            }
        }
        public decimal CGSTRate
        {
            get { return cGSTRate; }
            set
            {
                cGSTRate = value;
                FirePropertyChanges("CGSTRate");
            }
        }
        public decimal CGST
        {
            get { return cGST; }
            set
            {
                cGST = value;
                FirePropertyChanges("CGST");
            }
        }
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanges("GrossMinusDisc");
            }
        }
        public decimal CalcAssVal
        {
            get { return calcAssVal; }
            set
            {
                calcAssVal = value;
                FirePropertyChanges("CalcAssVal");
            }
        }
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanges("AssVal");
            }
        }
        public int Duration
        {
            get { return duration; }
            set
            {
                duration = value;
                FirePropertyChanges("Duration");
            }
        }
        #endregion

        /// <summary>
        /// Occurs when the value of a property is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
    }
}
