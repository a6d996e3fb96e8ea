/*
 * Groups a CommonMstData base record, a ProductTaxesData effective record and a list of
 * TaxRatesData entries.
 */
using TalleTor.Constants;
using System.Collections.Generic;

namespace TalleTor.DataModel
{
    public class TaxClassesData
    {
        public CommonMstData BaseData { get; set; }

        public ProductTaxesData EffectiveData { get; set; }

        public List<TaxRatesData> TaxesList { get; set; }
    }

}
