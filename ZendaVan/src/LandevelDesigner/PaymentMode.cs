/*
 * Defines a hidden integer column captioned "Payment Mode" that looks up values from
 * FMstTypeId.PaymentMode, with no table mapping.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Constants;
using System;

namespace ZendaVan.LandevelDesigner
{
    public struct PaymentMode
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// It is built just like InvoiceMode, and only the column name, caption and lookup Id
        /// differ. Position and address are stored unchecked.
        /// </summary>
        public PaymentMode(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PaymentMode.ToString(),
                Caption = "Payment Mode",
                DataType = FDataTypes.Int.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(FMstTypeId.PaymentMode) },
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }
}
