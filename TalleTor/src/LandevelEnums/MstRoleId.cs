/*
 * Enumerates role identifiers starting at 101; only the first member carries a Description
 * attribute.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    public enum MstRoleId
    {
        [Description("All Accounts")]
        AllAccounts = 101,
        /// <summary>
        /// Members without explicit values count up from 101, so Master is 102 and Account_Misc is
        /// 116.
        /// </summary>
        Master,
        Employee,
        rIdPatient,
        UserLevel_View,
        SundryDebtors,
        Patients,
        Patient,
        MstGroups,
        MiscellaneousParty,
        Ledger,
        GeneralMaster,
        EmployeesAndDoctors,
        Distributor,
        CUSTOMERMETAROLEID,
        Account_Misc
    }
}
