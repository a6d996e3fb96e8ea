/*
 * Defines a hidden integer column that looks up values in the Executive group and maps to
 * ExecutiveId on the FHeader table.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FExecutive
    {
        public TransColumnPropertiesData colData;
        public FExecutive(int position, string address)
        {
            // The group Id comes from a (long) cast rather than Convert.ToInt64; for an enum value
            // that fits in a long, both give its underlying number. No Caption is set.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.Int.ToString(),
                MstTypeGroup = new MstType() { Id = (long)MstTypeGroups.Executive },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }
}
