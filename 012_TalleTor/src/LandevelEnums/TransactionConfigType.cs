namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Configuration types that a configuration row is stored under (the code sends a member's
    /// integer value); values that the code states are kept, the others are numbered from 1.
    /// </summary>
    public enum TransactionConfigType
    {
        CA_Caption = 1,
        CA_Designation = 2,
        CA_SalesmanCaption = 3,
        CA_StaffReference = 4,
        Caption = 5,
        ExportCaseValue = 6,
        ReadOnly = 7,
        ReferenceTransactionTypeName = 8,
        UserRole = 9,
        UserUom = 10
    }
}
