/*
 * Looks up a product's tax rate from value slabs and tells tax types apart. Each rate method
 * divides the net amount by the quantity to get a per-unit value, then takes the slab with the
 * highest FromValue1 not above it; the methods differ only in which rate of that slab they return.
 * The type checks compare TaxTypeId with a TaxType enum member converted to int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Controls;
using TalleTor;
using TalleTor.DataModel;
namespace PrivoLia
{
    public class GSTHelper
    {
        /// <summary>
        /// Returns 0 when qty is zero or negative, which also avoids dividing by zero, or when
        /// every slab starts above the per-unit value. Example: with slabs from 0 and 1000,
        /// grossMinusDisc 2500 and qty 2 give 1250 per unit and pick the 1000 slab; 800 per unit
        /// would pick the 0 slab.
        /// </summary>
        public decimal SetProductGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty)
        {
            decimal GSTRate = 0;
            if (qty > 0)
            {
                decimal grossMinusDiscForQty = grossMinusDisc / qty;      
                List<TaxClassGstData> gstTaxClassData = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList() ;
                if (gstTaxClassData != null && gstTaxClassData.Count > 0) 
                    GSTRate = gstTaxClassData[0].GSTRate;
                else GSTRate = 0;
            }
            else GSTRate = 0;
            return GSTRate;
        }

        /// <summary>
        /// Also passes the chosen slab's CGSTRate out through STRate, which stays 0 whenever no
        /// rate is found.
        /// </summary>
        public decimal SetProductGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty, out decimal STRate)
        {
            STRate = 0;
            decimal GSTRate = 0;
            if (qty > 0)
            {
                decimal grossMinusDiscForQty = grossMinusDisc / qty;
                List<TaxClassGstData> gstTaxClassData = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList();

                if (gstTaxClassData != null && gstTaxClassData.Count > 0)
                {
                    GSTRate = gstTaxClassData[0].GSTRate;
                    STRate= gstTaxClassData[0].CGSTRate;
                }
                else 
                {
                    GSTRate = 0;
                    STRate = 0;
                }
            }
            else GSTRate = 0;
            return GSTRate;
        }

        /// <summary>
        /// Returns the chosen slab's IGSTRate instead of its GSTRate.
        /// </summary>
        public decimal SetProductIGSTTaxes(TaxRatesData ratesData, decimal grossMinusDisc, decimal qty)
        {
            decimal GSTRate = 0;
            if (qty > 0)
            {
                decimal grossMinusDiscForQty = grossMinusDisc / qty;
                List<TaxClassGstData> gstTaxClassData = ratesData.GSTList.Where(x => x.FromValue1 <= grossMinusDiscForQty).OrderByDescending(x => x.FromValue1).ToList();
                if (gstTaxClassData != null && gstTaxClassData.Count > 0) 
                    GSTRate = gstTaxClassData[0].IGSTRate;
                else GSTRate = 0;
            }
            else GSTRate = 0;
            return GSTRate;
        }

        /// <summary>
        /// True only when TaxTypeId equals CGST_SGST_UTGST; any other id, IGST included, gives
        /// false.
        /// </summary>
        public bool IsGSTTaxTypeId(TaxRatesData ratesData)
        {
            if (ratesData.TaxTypeId != Convert.ToInt32(TalleTor.LandevelEnums.TaxType.CGST_SGST_UTGST)) // GST
                return false;
            return true;
        }
        
        public bool IsIGSTTaxType(TaxRatesData ratesData)
        {
            if (ratesData.TaxTypeId == Convert.ToInt32(TalleTor.LandevelEnums.TaxType.IGST)) //IGST
                return true;
            return false;
        }

        public bool IsVATWHTTaxType(TaxRatesData ratesData)
        {
            if (ratesData.TaxTypeId == Convert.ToInt32(TalleTor.LandevelEnums.TaxType.WHTVAT)) //VATWHTFORIMPORTEDPURCHASE
                return true;
            return false;
        }
    }
}
