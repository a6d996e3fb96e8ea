/*
 * Looks up per-unit tax rates from a slab table and tests which tax type a rate set belongs to.
 * Each lookup divides the net amount by the quantity. It keeps the slabs whose FromValue1 is at or
 * below that unit value and takes the one with the highest threshold. The type checks compare
 * TaxTypeId with members of TaxType.
 */
using System;
using System.Linq;



using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;

using TalleTor.FusilEnums;

namespace PrivoLia
{
    public class GSTHelper1
    {
      

        public decimal SetProductGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty)
        {
            decimal GSTRate = 0;
            // A quantity of zero or less returns 0 and never reaches the division.
            if (qty > 0)
            {
                // Slabs are matched on the per-unit value: 300 over qty 3 gives 100, so with slabs
                // starting at 0 and 1000 the slab from 0 applies.
                decimal grossMinusDiscForQty = (grossMinusDisc / qty);

                var gstList = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList();

                if (gstList != null && gstList.Count > 0)
                    GSTRate = gstList[0].GSTRate;
                else
                    GSTRate = 0;
            }
            else
                GSTRate = 0;

            return GSTRate;
        }

        public decimal SetProductGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty,out decimal STRate)
        {
            // STRate is set first so the out value is 0 on every path that finds no slab,
            // including a quantity of zero or less.
            STRate = 0;
            decimal GSTRate = 0;
            if (qty > 0)
            {
                decimal grossMinusDiscForQty = (grossMinusDisc / qty);

                var gstList = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList();

                if (gstList != null && gstList.Count > 0)
                {
                    GSTRate = gstList[0].GSTRate;
                    // The second rate comes from the same slab's CGSTRate field.
                    STRate = gstList[0].CGSTRate;
                }
                else
                {
                    GSTRate = 0;
                    STRate = 0;
                }
            }
            else
                GSTRate = 0;

            return GSTRate;
        }

        public decimal SetProductIGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty)
        {
            decimal GSTRate = 0;
            if (qty > 0)
            {
                decimal grossMinusDiscForQty = (grossMinusDisc / qty);
                              
                var gstList = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList();
                // Uses the same slab selection as the GST overloads but returns the chosen slab's
                // IGSTRate.
                if (gstList != null && gstList.Count > 0)
                    GSTRate = gstList[0].IGSTRate;
                else
                    GSTRate = 0;
            }
            else
                GSTRate = 0;

            return GSTRate;
        }

        public bool IsGSTTaxTypeId(TaxRatesData ratesData)
        {
            // Only an exact match with TaxType.GST counts, so IGST or VAT_WHT ids return false
            // here.
            if (ratesData.TaxTypeId != Convert.ToInt32(TaxType.GST))
                return false;
            

            return true;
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
            if (ratesData.TaxTypeId == Convert.ToInt32(TaxType.VAT_WHT))
                return true;
            else
                return false;
        }

    }
}
