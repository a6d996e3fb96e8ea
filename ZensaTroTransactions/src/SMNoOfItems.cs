/*
 * Builds a 200-wide "No Of Items" column whose DataType is the literal "Label" instead of a value
 * from FDataTypes, so changes to FDataTypes do not reach it.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMNoOfItems
    {
        public TransColumnPropertiesData colData;
        public SMNoOfItems(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.NoOfItems.ToString(),
                Caption = "No Of Items",
                DataType = "Label",
                Position = position,
                Address = address,
                Width=200,
            };
        }
    }
}
