/*
 * Describes a tax type; TaxRatesData.GetIndividualGSTList matches its Name against the eight
 * legacy rate names.
 */
namespace TalleTor.DataModel
{
    public class TaxTypeData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int AddToCost { get; set; }
    }
}
