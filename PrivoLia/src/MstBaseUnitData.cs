/*
 * Plain holder for a base-unit master record with its inventory settings, weight, rate and HSN
 * text. It has no logic and no change notification, so a bound view won't refresh when these
 * properties are set in code.
 */
using System;

namespace PrivoLia
{
    public class MstBaseUnitData
    {
        #region -Variables Declaration-
        /// <summary>
        /// Starts as a new CommonMstData, so BaseUnit is not null unless a caller assigns null.
        /// </summary>
        private CommonMstData baseUnit = new CommonMstData();
        /// <summary>
        /// IsNonInventory and IsSerialNoProduct are stored as numbers (int and long) and start at
        /// 0. The class puts no range on either of them.
        /// </summary>
        private int isNonInventory = 0;
        private decimal weight = 0;
        private long isSerialNoProduct = 0;
        private decimal eDMRate = System.Convert.ToDecimal(0);
        private string hSN = string.Empty;
        #endregion

        #region -Constructors-
        public MstBaseUnitData()
        {

        }
        #endregion

        #region Propeties
        public string HSN
        {
            get { return hSN; }
            set { hSN = value; }
        }
        public CommonMstData BaseUnit
        {
            get
            {
                return baseUnit;
            }
            set
            {
                baseUnit = value;
            }
        }
        public int IsNonInventory
        {
            get
            {
                return isNonInventory;
            }
            set
            {
                isNonInventory = value;
            }
        }
        public decimal Weight
        {
            get { return weight; }
            set { weight = value; }
        }
        public Int64 IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set { isSerialNoProduct = value; }
        }
        public decimal EDMRate
        {
            get
            {
                return eDMRate;
            }
            set
            {
                eDMRate = value;
            }
        }
        #endregion
    }
}
