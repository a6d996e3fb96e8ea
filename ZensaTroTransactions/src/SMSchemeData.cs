/*
 * Holds the data for a scheme. SMSchemeData holds its branch list, two type codes and a list of
 * SMSchemeAttributesData rows, and each row holds quantities, rates and product identifiers.
 */
using System.Collections.Generic;

namespace ZensaTro.Transactions
{
    public struct SMSchemeAttributesData
    {
        public int RNo; // 0 - fixed ... 1,2,3 ...
        /// <summary>
        /// The Is... flags are ints rather than bools, so any value other than 0 or 1 can be stored
        /// in them.
        /// </summary>
        public int IsBarcodeWise;
        public int IsFreeProductBarcodeWise;
        public int IsSameProduct;
        public decimal Qty;
        public decimal SRate;
        public decimal FreeQty;
        public long ProductId;
        public long FreeProductId;
        public string FreeProductBarcode;
    }

    public struct SMSchemeData
    {
        /// <summary>
        /// Both lists are reference fields, so a default SMSchemeData has null lists, and a copy of
        /// the struct shares the same list instances as the struct it was copied from.
        /// </summary>
        public List<long> BranchList;
        public int SchemeType; // 0 - general .. 1 - for each
        public int SchemeProType; // 0 - amount subtraction .. 1 - free product...
        public List<SMSchemeAttributesData> SchemeList;
    }
}
