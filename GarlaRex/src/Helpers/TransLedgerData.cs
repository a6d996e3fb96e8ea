/*
 * Ledger layout data: a keyed, categorised entry that owns a list of attribute rows, each with a
 * value and an optional reverse value and address.
 */
using System.Collections.Generic;

namespace GarlaRex.Helpers
{
    public struct TransLedgerData
    {
        public string Address;
        public string Category;
        public string Key;
        /// <summary>
        /// Created by the int constructor; a default instance leaves it null, so adding to it would
        /// throw.
        /// </summary>
        public List<TransLedgerAttData> LedgerList;
        public TransLedgerData(int a)
        {
            Category = string.Empty;
            Address = string.Empty;
            Key = string.Empty;
            LedgerList = new List<TransLedgerAttData>();
        }
    }

    /// <summary>
    /// One attribute row. The int constructor sets all five strings to empty, while default leaves
    /// them null.
    /// </summary>
    public struct TransLedgerAttData
    {
        public string Address;
        public string Name;
        public string Value;
        public string ReverseValue;
        public string ReverseValueAddress;
        public TransLedgerAttData(int a)
        {
            ReverseValue = Address = Name = Value = ReverseValueAddress = string.Empty;
        }
    }
}
