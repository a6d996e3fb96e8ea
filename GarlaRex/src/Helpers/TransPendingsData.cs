/*
 * Configuration holders for pending entries and their set-offs, storing branch, base, item and
 * value names with their addresses as strings.
 */
namespace GarlaRex.Helpers
{
    /// <summary>
    /// Names and addresses for each part of a pending entry, plus a pending type and an optional
    /// condition. The int argument only triggers initialisation to empty strings and zero.
    /// </summary>
    public struct TransPendingsData
    {
        public string Key;
        public string PendingBranch;
        public string PendingBranchAddress;
        public string PendingBase;
        public string PendingBaseAddress;
        public string PendingItem;
        public string PendingItemAddress;
        public string PendingValue;
        public string PendingValueAddress;
        public string PendingToBranch;
        public string PendingToBranchAddress;
        public int PendingType;
        public string Condition;
        public string ConditionValue;
        public TransPendingsData(int a)
        {
            Key = PendingBranch = PendingBranchAddress = PendingBase = PendingBaseAddress = PendingItem = PendingItemAddress = string.Empty;
            PendingValue = PendingValueAddress = PendingToBranch = PendingToBranchAddress = string.Empty;
            PendingType = 0;
            Condition = ConditionValue = string.Empty;
        }
    }

    /// <summary>
    /// Identifies a set-off against a pending, using pending id, transaction id, row number and
    /// set-off value, all kept as strings.
    /// </summary>
    public struct TransPendingsSettoffData
    {
        public string PendingId;
        public string TransId;
        public string RNo;
        public string PendingSetoffValue;
        public string Key;
        public TransPendingsSettoffData(int a)
        {
            PendingId = TransId = RNo = PendingSetoffValue = Key = string.Empty;
        }
    }
}
