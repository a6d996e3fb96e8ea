/*
 * Defines one read-only body-grid column captioned "Qty", with QTY data type and width 70, mapped
 * to the CQty column of the Cost table. Its position and grid address come from the caller.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using ZendaVan.BriroRen.Helpers;
using PelsaRex.Transactions;
using TP = ZendaVan.LandevelDesigner;

namespace PelsaRex.Transactions
{
    public struct ExCompQty
    {
        public TransColumnPropertiesData colData;
        public ExCompQty(Int32 position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = DALDEFENColNames.ExCompQty.ToString(),
                DataType = FDataTypes.QTY.ToString(),
                Position = position,
                Address = address,
                Caption = "Qty",
                Width = 70,
                IsReadOnly = true,
                TableName = FTables.Cost.ToString(),
                TableColumnName = FTableColumns.CQty.ToString()
            };
        }
    }

}
