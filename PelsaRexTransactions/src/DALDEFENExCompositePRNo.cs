/*
 * Defines one body-grid column: an integer PR number read from the PRNo column of the Cost table,
 * kept hidden and read-only at width 60. The caller supplies its position and grid address;
 * DLDesign places it fourth in the composite grid.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Windows;
using System.Windows.Controls;

using ZendaVan.BriroRen.Helpers;

namespace PelsaRex.Transactions
{
    public struct DALDEFENExCompositePRNo
    {
        public TransColumnPropertiesData colData;
        public DALDEFENExCompositePRNo(Int32 position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.PRNo.ToString(),
                DataType = FDataTypes.INT.ToString(),
                TableName = FTables.Cost.ToString(),
                TableColumnName = DALDEFENTableColumns.PRNo.ToString(),
                Position = position,
                Address = address,
                Width = 60.0,
                IsReadOnly = true,
                IsHidden = true
            };
        }
    }
}
