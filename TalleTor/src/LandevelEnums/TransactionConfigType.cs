namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Configuration types that a configuration row is stored under (the code sends a member's
    /// integer value). The numbers are those of the numeric copy of the same
    /// Loaded handlers (RalbeFen's TransactionConfigurationNewUC.OtherVersionCellLoadedEvents: 1 and 2 forced required, 2 a
    /// fixed caption, 3 forced read-only, 8 locked required, ...). ExportCaseValue and
    /// ReferenceTransactionTypeName have no number there; their places in order (6, 8) belong to
    /// ReadOnly and CA_StaffReference, so they take 13 and 14, numbers no code compares a
    /// ConfigTypeId with.
    /// </summary>
    public enum TransactionConfigType
    {
        CA_Caption = 5,
        CA_Designation = 9,
        CA_SalesmanCaption = 7,
        CA_StaffReference = 8,
        Caption = 2,
        ExportCaseValue = 13,
        ReadOnly = 6,
        ReferenceTransactionTypeName = 14,
        UserRole = 3,
        UserUom = 1
    }
}
