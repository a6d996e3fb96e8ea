/*
 * Defines a text column captioned CV No with Enter disabled and no table binding. Read-only,
 * hidden and width are optional and default to false, false and 0.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMCVNo
    {
        public TransColumnPropertiesData colData;
        public SMCVNo(int position, string address, bool isReadonly = false, bool isHidden = false, double width = 0)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.CVNo.ToString(),
                DataType = FDataTypes.Text.ToString(),
                IsHidden = isHidden,
                Caption = "CV No",
                Position = position,
                Address = address,
                IsReadOnly=isReadonly,
                Width=width,
                DisableEnterKey=true
            };
        }
    }
}
