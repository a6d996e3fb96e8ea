using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;

namespace PrivoLia.Helpers
{
    using TaxRatesData = TalleTor.DataModel.TaxRatesData;
    using GSTHelper = TalleTor.Helpers.GSTHelper;

    /// <summary>
    /// The tax rates of one transaction line, as the line classes take them from a tax rate record.
    /// </summary>
    public class BodyTaxRates
    {
        public decimal VATRate, MVATRate, CSTRate, STRate, EdCessRate, SHEdCessRate, CessRate, LevyRate;
        public int TaxTypeId;
        public string TaxLableCode = string.Empty;
        public TaxRatesData TaxRate;
    }

    /// <summary>
    /// The price list and tax look-ups that the transaction lines (point of sale, medicines sales,
    /// medicines purchases, gate passes) share: the line keeps its own fields.
    /// </summary>
    public static class BodyRatesHelper
    {
        /// <summary>
        /// The latest price list entry of the product for the unit, effective on or before the date;
        /// null without a price list or an entry.
        /// </summary>
        public static ItemRatesData GetPriceListRate(MasterPropertiesHelper mph, long productId, long unitId, long priceListId, DateTime date)
        {
            if (priceListId <= 0 || productId <= 0)
                return null;
            List<ItemRatesData> productRates = mph.GetMstRatesDataByGivenId(productId);
            if (productRates == null)
                return null;
            return productRates.OrderByDescending(rd => rd.EffectiveFrom)
                               .Where(rd => rd.EffectiveFrom <= date)
                               .Where(rd => rd.PriceList.Id.Equals(priceListId))
                               .FirstOrDefault(rd => rd.Unit.Id.Equals(unitId));
        }

        /// <summary>
        /// The rates of the product's tax entry for the tax class, effective on or before the date;
        /// without product entries, the group's (ParentId) when CalculateProductGroupWiseTaxes is
        /// on. All zero without a tax class, an entry or its tax rate record.
        /// </summary>
        public static BodyTaxRates GetTaxRates(MasterPropertiesHelper mph, CommonMstData product, CommonMstData taxClass, DateTime date, decimal grossMinusDisc, decimal qty)
        {
            if (taxClass == null || taxClass.Id <= 0 || product == null)
                return new BodyTaxRates();
            List<ItemTaxesData> productTaxes = mph.GetMstTaxesDataByGivenId(product.Id);
            if ((productTaxes == null || productTaxes.Count == 0) && LoginUserOptions.CalculateProductGroupWiseTaxes)
                productTaxes = mph.GetMstTaxesDataByGivenId(product.ParentId);
            if (productTaxes == null || LoginUserSession._taxRatesDataList == null)
                return new BodyTaxRates();
            ItemTaxesData taxes = productTaxes.OrderByDescending(vd => vd.EffectiveFrom)
                                              .Where(vd => vd.EffectiveFrom <= date)
                                              .FirstOrDefault(vd => vd.TaxClass.Id.Equals(taxClass.Id));
            if (taxes == null)
                return new BodyTaxRates();
            TaxRatesData taxRate = LoginUserSession._taxRatesDataList.FirstOrDefault(x => x.BaseData.Id.Equals(taxes.TaxRates.Id));
            return taxRate == null ? new BodyTaxRates() : GetTaxRates(taxRate, grossMinusDisc, qty);
        }

        /// <summary>
        /// GST: the two halves go to VATRate and STRate; IGST goes to CSTRate; both take the cess
        /// from EdCessRate. Levy with VAT: VATRate, and LevyRate from SHEdCessRate. Else VAT and CST,
        /// with ST and its cesses; label code "b" carries the VAT rate as MVATRate.
        /// </summary>
        public static BodyTaxRates GetTaxRates(TaxRatesData taxRate, decimal grossMinusDisc, decimal qty)
        {
            BodyTaxRates rates = new BodyTaxRates { TaxRate = taxRate, TaxTypeId = taxRate.TaxTypeId, TaxLableCode = taxRate.BaseData.Code ?? string.Empty };
            GSTHelper gstHelper = new GSTHelper();
            if (gstHelper.IsGSTTaxTypeId(taxRate))
            {
                rates.VATRate = gstHelper.SetProductGSTTaxes(taxRate, grossMinusDisc, qty, out rates.STRate);
                rates.CessRate = taxRate.EdCessRate;
            }
            else if (gstHelper.IsIGSTTaxType(taxRate))
            {
                rates.CSTRate = gstHelper.SetProductIGSTTaxes(taxRate, grossMinusDisc, qty);
                rates.CessRate = taxRate.EdCessRate;
            }
            else if (gstHelper.IsLevyVATTaxType(taxRate))
            {
                rates.VATRate = taxRate.VATRate;
                rates.LevyRate = taxRate.SHEdCessRate;
            }
            else
            {
                if (rates.TaxLableCode.ToLower().Equals("b"))
                    rates.MVATRate = taxRate.VATRate;
                else
                    rates.VATRate = taxRate.VATRate;
                rates.CSTRate = taxRate.CSTRate;
                rates.STRate = taxRate.STRate;
                rates.EdCessRate = taxRate.EdCessRate;
                rates.SHEdCessRate = taxRate.SHEdCessRate;
            }
            return rates;
        }

        /// <summary>
        /// The amount without tax in an amount that includes it: 100 plus the tax rates divide it,
        /// the ST cesses charged on ST. Example: 118 with VAT 9 and ST 9 gives 100.
        /// </summary>
        public static decimal GetExclusiveAmount(decimal amount, decimal stRate, decimal edCessRate, decimal shEdCessRate, decimal vatRate, decimal cstRate, decimal cessRate)
        {
            return amount * 100 / (100 + stRate + (stRate * (edCessRate + shEdCessRate) / 100) + vatRate + cstRate + cessRate);
        }
    }
}
