/*
 * Builds a Lookup_MT column captioned "Base Size", 100 wide, whose lookup group is an MstType with
 * Id set to MstTypeGroups.BaseSize converted to a 64-bit number.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMBaseSize
    {
        public TransColumnPropertiesData colData;
        public SMBaseSize(int position, String address)
        {
            // Only Id is filled on the MstType group; Name is left unset, unlike the lookup groups
            // in SMColour and the SMSP lookup columns.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.BaseSize.ToString(),
                DataType = FDataTypes.Lookup_MT.ToString(),
                Caption = "Base Size",
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.BaseSize)
                },
                Position = position,
                Address = address,
                Width = 100,
            };

        }
    }
}
