/*
 * Declares a required Lookup_MT column named from SMColsNames.PlaningData and captioned
 * "PlaningData", tagged with table SMPlanning and column PlanningData. It sets no MstTypeGroup and
 * no Width, unlike SMBaseSize and SMRoundoffBarcodeRates, the other Lookup_MT columns.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZensaTro.Transactions
{
    public struct SMPlaningData
    {
        public TransColumnPropertiesData colData;
        public SMPlaningData(int position,String address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.PlaningData.ToString(),
                Caption = "PlaningData",
                DataType = FDataTypes.Lookup_MT.ToString(),
                TableName = FTables.SMPlanning.ToString(),
                TableColumnName = FTableColumns.PlanningData.ToString(),
                IsRequired = true,
                Position = position,
                Address = address,
            };
        }
    }
}
