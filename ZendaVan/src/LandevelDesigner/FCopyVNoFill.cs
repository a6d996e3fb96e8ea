/*
 * Describes a hidden fill-box column captioned "Fill", 60 wide, with no table mapping.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FCopyVNoFill
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// FAdd, another fill-box column, sets DisableEnterKey, but this one leaves it unset.
        /// Position and address are stored unchecked.
        /// </summary>
        public FCopyVNoFill(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CopyVNoFill.ToString(),
                Caption = "Fill",
                DataType = FDataTypes.FillBox.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 60
            };
        }
    }
}
