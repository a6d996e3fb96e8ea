/*
 * Describes a read-only large-real column captioned "Bill Value", in the Common edit category with
 * no table mapping. It is drawn taller (Height 30) with a bold 14-point font.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FBillValue
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// FontWeight is given as the plain string "Bold", not as a typed weight, so a misspelt
        /// value would not fail to compile.
        /// </summary>
        public FBillValue(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BillValue.ToString(),
                Caption = "Bill Value",
                DataType = FDataTypes.RealLarge.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                Height = 30,
                FontSize = 14,
                FontWeight = "Bold",
                EditCatogery = EditCatogery.Common.ToString()
            };
        }
    }
}
