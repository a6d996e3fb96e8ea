using System;
using System.Linq;
using TalleTor.FusilEnums;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
namespace TalleTor.Helpers
{
    public class GSTHelper
    {

        /// <summary>
        /// Method to calculate the GST Rate and return the GST rate value
        /// </summary>
        /// <param name="ratesData">In this parameter the Tax Rates Data(From Products table the GSTCategory Column data will be taken) </param>
        /// <param name="grossMinusDisc">Gross Amount - Discount Amount i.e., Total Amount after the amount deducted by Gross and Rate</param>
        /// <param name="qty">The Quntity of the Sold Product</param>
        /// <returns>CGST+SGST Rate</returns>
        public decimal SetProductGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty)
        {
            decimal gstValue = 0.00M;
            // A zero or negative quantity returns a rate of 0. This check also guards the division
            // against a zero divisor.
            if (qty > 0)
            {
                // The slab is chosen by the amount per unit, not the line total. For example,
                // 1,500 after discount over 3 units gives 500 per unit. With slabs starting at 0
                // and 1,000, the 0 slab applies.
                decimal grossMinusDiscForQty = (grossMinusDisc / qty);
                // This picks the slab with the highest FromValue1 that is not above the per-unit
                // amount. If every slab starts above that amount, the result is 0. Ties on
                // FromValue1 keep whichever comes first in GSTList.
                var gstDetail = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList();
                if (gstDetail != null && gstDetail.Count > 0)
                    gstValue = gstDetail[0].GSTRate;
                else
                    gstValue = 0.00M;
            }
            else
                gstValue = 0.00M;

            return gstValue;
        }

        /// <summary>
        /// Method to calculate the GST Rate and return the GST rate value and CGST Rate as out parameter
        /// </summary>
        /// <param name="ratesData">In this parameter the Tax Rates Data(From Products table the GSTCategory Column data will be taken) </param>
        /// <param name="grossMinusDisc">Gross Amount - Discount Amount i.e., Total Amount after the amount deducted by Gross and Rate</param>
        /// <param name="qty">The Quntity of the Sold Product</param>
        /// <param name="STRate">CGST Rate as out parameter</param>
        /// <returns>CGST+SGST Rate</returns>
        public decimal SetProductGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty, out decimal STRate)
        {
            // STRate is set first, so it is 0 on every path where no slab is found, including when
            // qty is not positive.
            STRate = 0.00M;
            decimal gstValue = 0.00M;
            if (qty > 0)
            {
                decimal grossMinusDiscForQty = (grossMinusDisc / qty);
                var gstDetail = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList();
                if (gstDetail != null && gstDetail.Count > 0)
                {
                    gstValue = gstDetail[0].GSTRate;
                    // STRate carries the CGST part of the same slab whose GST rate is returned.
                    STRate = gstDetail[0].CGSTRate;
                }

                else
                {
                    gstValue = 0.00M;
                    STRate = 0.00M;
                }
            }
            else
                gstValue = 0.00M;

            return gstValue;
        }

        /// <summary>
        /// Method to calculate the IGST and return the value
        /// </summary>
        /// <param name="ratesData">In this parameter the Tax Rates Data(From Products table the GSTCategory Column data will be taken) </param>
        /// <param name="grossMinusDisc">Gross Amount - Discount Amount i.e., Total Amount after the amount deducted by Gross and Rate</param>
        /// <param name="qty">The Quntity of the Sold Product</param>
        /// <returns>IGST Rate</returns>
        public decimal SetProductIGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty)
        {
            decimal gstValue = 0.00M;
            if (qty > 0)
            {
                // This uses the same per-unit slab rule as the GST lookup, but returns the IGST
                // rate of the chosen slab.
                decimal grossMinusDiscForQty = (grossMinusDisc / qty);
                var gstDetail = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList();
                if (gstDetail != null && gstDetail.Count > 0)
                    gstValue = gstDetail[0].IGSTRate;
                else
                    gstValue = 0.00M;
            }
            else
                gstValue = 0.00M;

            return gstValue;
        }

        #region Unchecked text boolean Method

        /// <summary>
        /// This compares the stored TaxTypeId with the integer value of the TaxType member. The
        /// enum values must stay in step with the ids held in the data.
        /// </summary>
        public bool IsGSTTaxTypeId(TaxRatesData ratesData)
        {
            if (ratesData.TaxTypeId == Convert.ToInt32(TaxType.GST))
                return true;
            else
                return false;
        }

        public bool IsIGSTTaxType(TaxRatesData ratesData)
        {
            if (ratesData.TaxTypeId == Convert.ToInt32(TaxType.IGST))
                return true;
            else
                return false;
        }

        public bool IsVATWHTTaxType(TaxRatesData ratesData)
        {
            if (ratesData.TaxTypeId == Convert.ToInt32(TaxType.VATAndWHT))
                return true;
            else
                return false;
        }

        public bool IsLevyVATTaxType(TaxRatesData ratesData)
        {
            if (ratesData.TaxTypeId == Convert.ToInt32(TaxType.LevyAndVAT))
                return true;
            else
                return false;
        }
        #endregion

  }
}
