/*
 * Holds one balance entry, with row and cell identifiers as strings and a balance quantity, unit
 * cost and value as decimals. Its plain get/set properties add no checks or derived values.
 */
using System.Windows;
using System.Windows.Controls;
using BrivaVio;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor;


namespace CommonLib
{
    public class WTAVGFIFODATA
    {
        #region Private Fields
        /// <summary>
        /// Strings start empty and amounts start at zero, so a new instance has no null fields and
        /// reports a zero balance until set.
        /// </summary>
        private string rowNo = string.Empty;
        private string cellNoInRowNo = string.Empty;
        private decimal balQty = 0;
        private decimal balUnitCost = 0;
        private decimal balValue = 0;
        #endregion

        #region Public Properties

        public string RowNo
        {
            get { return rowNo; }
            set { rowNo = value; }
        }
        public string CellNoInRowNo
        {
            get { return cellNoInRowNo; }
            set { cellNoInRowNo = value; }
        }
        public decimal BalQty
        {
            get { return balQty; }
            set { balQty = value; }
        }
        public decimal BalUnitCost
        {
            get { return balUnitCost; }
            set { balUnitCost = value; }
        }
        public decimal BalValue
        {
            get { return balValue; }
            set { balValue = value; }
        }
        #endregion


    }
}
