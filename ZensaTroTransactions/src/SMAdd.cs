/*
 * Builds the column settings for a Button column named from SMColsNames.Add, fixed at width 80,
 * with position and address supplied by the caller.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMAdd
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Only this constructor fills colData, so default(SMAdd) or new SMAdd() leaves the field
        /// at its default value.
        /// </summary>
        public SMAdd(int position, String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.Add.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Width=80,
            };
        }
    }
}
