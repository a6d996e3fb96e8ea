namespace GarlaRex.Helpers
{
    /// <summary>
    /// Names of the XML elements and attributes that ConfigurationHelper sends to the stored
    /// procedures (the member name, through ToString(), is the XML name).
    /// </summary>
    public static class XNameHelper
    {
        public enum EMsg_Names
        {
            _BinTypeId, _BranchId, _Class, _ClassData, _ClassId, _Header, _HeaderData, _LocationId,
            _MenuItemId, _Mst, _MstData, _MstId, _PartyMst, _PartyMstData, _Trans, _TransId, _TypeId,
            _UserId, _VN, _VS, _Voucher, _VoucherData
        }
    }
}
