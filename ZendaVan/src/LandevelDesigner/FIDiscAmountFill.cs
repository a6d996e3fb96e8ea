/*
 * Describes a hidden fill-box column captioned "Fill", 55 wide, named by FCols.ItemDiscAmountFill
 * and given no table mapping.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    public struct FIDiscAmountFill
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Its width of 55 matches FIDiscPersFill, while the value columns beside them are 85 wide.
        /// </summary>
        public FIDiscAmountFill(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.ItemDiscAmountFill.ToString(),
                DataType = FDataTypes.FillBox.ToString(),
                Caption = "Fill",
                IsHidden = true,
                Position = position,
                Address = address,
                Width = 55
            };
        }
    }
}
