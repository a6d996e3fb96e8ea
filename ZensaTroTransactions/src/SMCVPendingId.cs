/*
 * Defines an autocomplete column captioned CV PendingId with no master type group or table
 * binding. Unlike SMCVAmount and SMCVNo, both flags and the width must be passed explicitly.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMCVPendingId
    {
        public TransColumnPropertiesData colData;
        public SMCVPendingId(int position, string address,bool isReadonly,bool isHidden,double width)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CVPendingId.ToString(),
                DataType = FDataTypes.AutoComplete.ToString(),
                IsHidden = isHidden,
                Caption = "CV PendingId",
                Position = position,
                Address = address,
                IsReadOnly=isReadonly,
                Width=width
            };
        }
    }
}
