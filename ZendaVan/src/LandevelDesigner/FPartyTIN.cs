/*
 * Describes a hidden, read-only text column captioned "Party TIN", with no table mapping.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FPartyTIN
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Nothing in this constructor supplies the value. Position and address are stored exactly
        /// as given.
        /// </summary>
        public FPartyTIN(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PartyTIN.ToString(),
                Caption = "Party TIN",
                DataType = FDataTypes.Text.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Position = position,
                Address = address
            };
        }
    }
}
