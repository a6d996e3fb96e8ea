/*
 * Describes a hidden large-real column captioned "Disc Rate", 85 wide, named by FCols.ItemDiscPerc
 * and given no table mapping.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIDiscPercentage
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Position and address are stored exactly as passed. The stored ColumnName text is
        /// "ItemDiscPerc", whatever the struct is called.
        /// </summary>
        public FIDiscPercentage(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ItemDiscPerc.ToString(),
                DataType = FDataTypes.RealLarge.ToString(),
                Caption = "Disc Rate",
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 85
            };
        }
    }
}
