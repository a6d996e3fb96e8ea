/*
 * Builds a numeric account column bound to ContraAccId in SMHeader. The caller supplies the
 * caption, the required flag and the master type group Id, while the column name, binding and Edit
 * category stay fixed.
 */
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace ZensaTro.Transactions
{
    public struct SMContraAccount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// typeId is an int widened into the MstType Id. Unlike the other account columns, no enum
        /// conversion happens here, so the caller picks the group number directly.
        /// </summary>
        public SMContraAccount(int position, string address,bool isRequired,string caption,int typeId)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.ContraAccId.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Caption = caption,
                MstTypeGroup = new MstType { Id =typeId },
                TableName = SMTables.SMHeader.ToString(),
                TableColumnName = SMTableColumns.ContraAccId.ToString(),
                Position = position,
                Address = address,
                IsRequired = isRequired,
                EditCatogery=EditCatogery.Edit.ToString()
            };
        }
    }
}
