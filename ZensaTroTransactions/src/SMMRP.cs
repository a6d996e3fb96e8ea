/*
 * Describes the Number column named from FCols.MRP and captioned "MRP", with a read-only flag set
 * by the caller; the two constructors differ only in how Width is set.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMMRP
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Uses a fixed Width of 120, so SMMRP(p, a, ro) gives the same settings as SMMRP(p, a, ro,
        /// 120).
        /// </summary>
        public SMMRP(int position, String address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.MRP.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "MRP",
                Width = 120,
                IsReadOnly = isReadonly,
            };
        }
        /// <summary>
        /// Passes the caller's width through unchanged with no range check, so a zero or negative
        /// value reaches colData as given.
        /// </summary>
        public SMMRP(int position, String address, bool isReadonly, double width)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.MRP.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "MRP",
                Width = width,
                IsReadOnly = isReadonly,
            };
        }
    }
}
