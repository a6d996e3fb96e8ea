/*
 * Describes the Number column "RSP Disc Rate", named from SMColsNames.RSPDiscRate, through two
 * constructors that differ in what the fourth argument controls.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    public struct SMRSPDiscRate
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Here the fourth argument is the hidden flag and Width is fixed at 120, so
        /// SMRSPDiscRate(p, a, ro, true) makes a hidden column 120 wide.
        /// </summary>
        public SMRSPDiscRate(int position, String address, bool isreadonly,bool isHiden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.RSPDiscRate.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "RSP Disc Rate",
                Width = 120,
                IsHidden =isHiden,
                IsReadOnly = isreadonly,
            };
        }
        /// <summary>
        /// Here the fourth argument is a double width and IsHidden is not set. An int literal
        /// converts to double but not to bool, so passing 90 selects this overload while passing
        /// true or false selects the other.
        /// </summary>
        public SMRSPDiscRate(int position, String address, bool isreadonly, double width)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SMColsNames.RSPDiscRate.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "RSP Disc Rate",
                Width = width,
                IsReadOnly = isreadonly,
            };
        }
    }

}
