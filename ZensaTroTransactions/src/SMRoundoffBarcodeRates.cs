/*
 * Defines a hidden Lookup_MT column "Roundoff BC Rates", 100 wide, with EditCatogery Normal,
 * tagged with table BarcodeRates and column RoudOffMethod.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZensaTro.Transactions
{
    public struct SMRoundoffBarcodeRates
    {
        public TransColumnPropertiesData colData;
        public SMRoundoffBarcodeRates(int position, String address)
        {
            // The lookup group Id comes from FMstTypeId.ROUNDOFFPRICE converted to a 64-bit
            // number, not from MstTypeGroups as in SMBaseSize, and Id is the only value filled on
            // that MstType.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.RoundoffBarcodeRates.ToString(),
                Caption = "Roundoff BC Rates",
                DataType = FDataTypes.Lookup_MT.ToString(),
                TableName = FTables.BarcodeRates.ToString(),
                TableColumnName = FTableColumns.RoudOffMethod.ToString(),
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(FMstTypeId.ROUNDOFFPRICE)
                },
                IsHidden = true,
                Width = 100,
                Position = position,
                Address = address,
                EditCatogery = EditCatogery.Normal.ToString(),
            };
        }
    }

}
