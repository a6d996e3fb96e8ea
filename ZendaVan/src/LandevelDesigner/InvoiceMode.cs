/*
 * Defines a hidden integer column captioned "Invoice Mode" that looks up values from
 * FMstTypeId.SalesMode, with no table mapping.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Constants;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct InvoiceMode
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// The struct has no F prefix, unlike its siblings. Like PaymentMode and FHRoundoffType, it
        /// takes its lookup Id from FMstTypeId rather than MstTypeGroups.
        /// </summary>
        public InvoiceMode(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InvoiceMode.ToString(),
                Caption = "Invoice Mode",
                DataType = FDataTypes.Int.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(FMstTypeId.SalesMode) },
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }
}
