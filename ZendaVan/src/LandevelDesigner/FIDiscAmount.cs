/*
 * Describes a hidden large-real column captioned "Disc", 85 wide, with no table mapping.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIDiscAmount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Its name comes from FCols.ItemDiscAmount rather than FColumnNames, as with the other
        /// FIDisc fields.
        /// </summary>
        public FIDiscAmount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ItemDiscAmount.ToString(),
                DataType = FDataTypes.RealLarge.ToString(),
                Caption = "Disc",
                IsHidden = true,
                Position = position,
                Address = address,
                Width = 85
            };
        }
    }
}
