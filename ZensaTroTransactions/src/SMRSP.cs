/*
 * Describes the Number column named from FCols.RSP and captioned "RSP", with a read-only flag set
 * by the caller; the two constructors are alike except for Width.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMRSP
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Fixes Width at 120, the same value the three-argument SMMRP constructor uses.
        /// </summary>
        public SMRSP(int position, String address, bool isreadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.RSP.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "RSP",
                Width = 120,
                IsReadOnly = isreadonly,
            };
        }
        /// <summary>
        /// Passes the caller's width through as given, so SMRSP(p, a, ro, 120) produces the same
        /// settings as the three-argument form.
        /// </summary>
        public SMRSP(int position, String address, bool isreadonly, double width)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.RSP.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "RSP",
                Width = width,
                IsReadOnly = isreadonly,
            };
        }
    }

}
