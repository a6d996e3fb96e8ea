/*
 * Builds four fixed SQL INSERT scripts as strings that seed lookup tables with default rows. The
 * first is a table of numeric type codes with display names. The second groups those codes under
 * numbered group names, the third holds code-and-value pairs, and the fourth holds catch-all "All
 * ..." master records. The class holds no state, so each method only concatenates literals and
 * returns a new string that the caller must execute itself. The group and master scripts reuse
 * codes defined in the type script, so if the database relates those tables, the type rows must be
 * loaded first.
 */
using System;

namespace DorriRio
{
    public partial class DefaultValuesInsertion
    {
        /// <summary>
        /// Does nothing; the class declares no fields, so every instance is interchangeable and the
        /// script methods can be called in any order and any number of times without affecting one
        /// another.
        /// </summary>
        public DefaultValuesInsertion()
        {
        }
        /// <summary>
        /// Returns one multi-row INSERT into dbo.MstType in which each tuple pairs a numeric code
        /// with a display name. No column list is given, so every tuple must supply exactly as many
        /// values, in the same order, as the table has columns; adding or reordering a column in
        /// the table breaks the whole statement. Every row except the last ends with a comma and
        /// the last has none. A row appended at the end therefore needs a comma added to the row
        /// that was last before it.
        /// </summary>
        public string GetMstTypeDefaultValuesInsertionScript()
        {
            // Environment.NewLine and the spaces around each literal only lay the text out one row
            // per line; SQL Server reads them as whitespace. Rows are not in code order (1145 to
            // 1147 and 1035 come after 9970), which the statement does not care about. Some codes
            // are quoted, such as '1035', and others are bare numbers, so the statement relies on
            // SQL Server converting both to the column's type. Seven-digit codes such as 1000102
            // share the column with four-digit ones. Because Environment.NewLine is not a
            // constant, the string is rebuilt on every call. There is no existence check, so on a
            // rerun the table's keys decide whether it fails or duplicates.
            string mstTypeDefaultValuesInsertionScript = @" INSERT INTO dbo.MstType Values " + Environment.NewLine + @" (1000, 'Control Accounts')," + Environment.NewLine + @" (1003, 'Customer Accounts')," + Environment.NewLine + @" (1004, 'Supplier Accounts'), " + Environment.NewLine +
                    @" (1005, 'Cash Accounts'), " + Environment.NewLine + @" (1006, 'Bank Accounts'), " + Environment.NewLine + @" (1007, 'Sales Accounts'), " + Environment.NewLine + @" (1008, 'Purchase Accounts'),"
                    + Environment.NewLine + @" (1009, 'Suspense Accounts'), " + Environment.NewLine + @" (1010, 'Liabilities'), " + Environment.NewLine +
                    @" (1011, 'Assets'), " + Environment.NewLine + @" (1012, 'Incomes'), " + Environment.NewLine + @" (1013, 'Other Incomes'), " + Environment.NewLine +
                    @" (1014, 'Expenses'), " + Environment.NewLine + @" (1015, 'Other Expenses'), " + Environment.NewLine + @" (1021, 'Opening Stock Assets'), " + Environment.NewLine +
                    @" (1024, 'Closing Stock Assets'), " + Environment.NewLine + @" (1025, 'Stock Accounts'), " + Environment.NewLine + @" (1027, 'Opening Stock Trading'), " + Environment.NewLine +
                    @" (1030, 'Closing Stock Trading'), " + Environment.NewLine + @" (1040, 'Bank OD Accounts'), " + Environment.NewLine + @" (1101, 'Branches'), " + Environment.NewLine +
                    @" (1102, 'Locations'), " + Environment.NewLine + @" (1104, 'Price Lists'), " + Environment.NewLine + @" (1105, 'Voucher Types'), " + Environment.NewLine +
                    @" (1106, 'Executives'), " + Environment.NewLine + @" (1107, 'Tax Classes'), " + Environment.NewLine + @" (1108, 'Tax Rates'), " + Environment.NewLine +
                    @" (1109, 'Departments'), " + Environment.NewLine + @" (1113, 'Cost Centres'), " + Environment.NewLine + @" (1116, 'Reasons'), " + Environment.NewLine + @" (1181, 'Agents'), " + Environment.NewLine +
                    @" (1182, 'Transporters'), " + Environment.NewLine + @" (1119, 'Products'), " + Environment.NewLine + @" (1120, 'Units'), " + Environment.NewLine +
                    @" (1121, 'Product Brands'), " + Environment.NewLine + @" (1123, 'Product Categories'), " + Environment.NewLine + @" (1124, 'Product Sub Categories'), " + Environment.NewLine +
                    @" (1125, 'Product Types'), " + Environment.NewLine + @" (1126, 'Product Sub Types'), " + Environment.NewLine + @" (1127, 'Product Styles'), " + Environment.NewLine +
                    @" (1130, 'Product Variants'), " + Environment.NewLine + @" (1133, 'Product Colors'), " + Environment.NewLine + @" (1136, 'Product Sizes'), " + Environment.NewLine +
                    @" (1139, 'Conversion Process'), " + Environment.NewLine + @" (1155, 'Designation'), " + Environment.NewLine + @" (1171, 'Document Structures'), " + Environment.NewLine +
                    @" (1175, 'General Shifts'), " + Environment.NewLine + @" (1191, 'Tax Types'), " + Environment.NewLine + @" (1192, 'Genders'), " + Environment.NewLine + @" (1193, 'Months'), " + Environment.NewLine +
                    @" (1196,'Disc Structures'), " + Environment.NewLine + @" (1197,'Coupons'), " + Environment.NewLine + @" (1198,'PayModes'), " + Environment.NewLine + @" (1685,'Barcode Policy'),  " + Environment.NewLine +
                    @" (9901, 'Users'), " + Environment.NewLine + @" (9902, 'User Roles')," + Environment.NewLine + @" (9970,'SMS URI'), " + Environment.NewLine + @" (1145,'Branch Zones'),"
                    + Environment.NewLine + @" (1146,'Storage Bin Types')," + Environment.NewLine + @" (1147,'Storage Bins')," + Environment.NewLine + @" (1187,'Currencies')," + Environment.NewLine +
                    @" (1188,'Exchange Rate Types')," + Environment.NewLine + @" ('1035', 'Profit and Loss Appropriation')," + Environment.NewLine + @" (1137, 'Product Size Sets')," + Environment.NewLine +
                    @" (1754, 'Hotel Sections'), " + Environment.NewLine + @" (1755, 'Tables'), " + Environment.NewLine + @" (1756, 'Waiters'), " + Environment.NewLine + @" (1757, 'Captains'), " + Environment.NewLine +
                    @" (1762,'Occupancy Types'), " + Environment.NewLine + @" ('1764', 'Hotel Room Types'), " + Environment.NewLine + @" ('1765', 'Hotel Rooms'), " + Environment.NewLine + @" ('1767', 'Hotel Floors'), "
                    + Environment.NewLine + @" ('1769', 'Hotel Document Types'),"
                    + Environment.NewLine + @" (1773,'Room Planning'), " + Environment.NewLine + @" (1890,'Member Info')," + Environment.NewLine + @" ('1610', 'State')," + Environment.NewLine +
                    @" ('1611', 'City')," + Environment.NewLine + @" ('1613', 'Area')," + Environment.NewLine + @" ('1616', 'Institute Types')," + Environment.NewLine +
                    @" ('1618', 'Institute Mediums')," + Environment.NewLine + @" ('1622', 'Academic Periods')," + Environment.NewLine + @" ('1623', 'Academic Terms')," + Environment.NewLine +
                    @" ('1624', 'Academic Years')," + Environment.NewLine + @" ('1626', 'Fee Components')," + Environment.NewLine + @" ('1628', 'Fee Structures')," + Environment.NewLine +
                    @" ('1630', 'Subject Types')," + Environment.NewLine + @" ('1631', 'Subjects')," + Environment.NewLine + @" ('1633', 'Exam Types')," + Environment.NewLine +
                    @" ('1634', 'Exams')," + Environment.NewLine + @" ('1636', 'Sections')," + Environment.NewLine + @" ('1638', 'Classes')," + Environment.NewLine +
                    @" ('1640', 'Class Periods')," + Environment.NewLine + @" ('1642', 'Room Numbers')," + Environment.NewLine + @" ('1644', 'EduMgmt Holiday Lists')," + Environment.NewLine +
                    @" ('1646', 'Teachers')," + Environment.NewLine + @" (1647,'Staff')," + Environment.NewLine + @" ('1648', 'Document Types')," + Environment.NewLine +
                    @" ('1649', 'Admission Types')," + Environment.NewLine + @" ('1650', 'Castes')," + Environment.NewLine + @" ('1653', 'Students')," + Environment.NewLine +
                    @" ('1655', 'Subject Groups')," + Environment.NewLine + @" ('1656', 'Specialisations')," + Environment.NewLine + @" ('1657', 'Admission Quota Types')," + Environment.NewLine +
                    @" ('1658', 'Routes')," + Environment.NewLine + @" ('1659', 'Marks Grades')," + Environment.NewLine + @" ('1660','Late Fee Structures')," + Environment.NewLine +
                    @" ('1661', 'Marks Grade Structures')," + Environment.NewLine + @" (1690,'Grades'), " + Environment.NewLine + @" (1692,'Stages'), " + Environment.NewLine + @" (1702, 'Pay Location Types'), "
                    + Environment.NewLine + @" (1703, 'Pay Locations'), " + Environment.NewLine + @" (1705, 'Payroll Periodicities'), " + Environment.NewLine + @" (1706, 'Pay Periods'), " + Environment.NewLine +
                    @" (1707, 'Payroll Years'), " + Environment.NewLine + @" (1709, 'Holiday Lists'), " + Environment.NewLine + @" (1712, 'Attendance Types'), " + Environment.NewLine +
                    @" (1713, 'Shifts'), " + Environment.NewLine + @" (1716, 'Leave Types'), " + Environment.NewLine + @" (1717, 'Leave Entitlements'), " + Environment.NewLine +
                    @" (1721, 'Pay Component Types'), " + Environment.NewLine + @" (1722, 'Pay Components'), " + Environment.NewLine + @" (1723, 'Pay Structures'), " + Environment.NewLine +
                    @" (1726, 'Payroll Departments'), " + Environment.NewLine + @" (1730, 'Payroll Designations'), " + Environment.NewLine + @" (1732, 'Employment Types'), " + Environment.NewLine +
                    @" (1733, 'Employee Types'), " + Environment.NewLine + @" (1734, 'Employees'), " + Environment.NewLine + @" (1740, 'Loan Types'), " + Environment.NewLine +
                    @" (1741, 'Advance Types'), " + Environment.NewLine + @" (1742, 'Visa Types'), " + Environment.NewLine + @" (1743, 'Gratuity Types'),"
                    + Environment.NewLine + @" (1883,'Workers')," + Environment.NewLine + @" (1885,'Items')," + Environment.NewLine + @" (1887,'Job Works')," + Environment.NewLine +
                    @" (1891,'ChitNames')," + Environment.NewLine + @" (1892,'Finance Type')," + Environment.NewLine + @" (1902,'Budget')," + Environment.NewLine + @" (1926,'Tasks')," + Environment.NewLine +
                    @" (1928,'Score')," + Environment.NewLine + @" (1930,'Incentives')," + Environment.NewLine + @" (1940, 'Vehicle Models'), " + Environment.NewLine + @" (1941, 'Vehicle Types'), " + Environment.NewLine +
                    @" (1942, 'Vehicles'), " + Environment.NewLine + @" (1952, 'Complaints'), " + Environment.NewLine + @" (1955, 'Claims'), " + Environment.NewLine + @" (1110, 'Divisions'), " + Environment.NewLine +
                    @" (1671, 'Sales Commission Structure'), " + Environment.NewLine + @" (1673, 'Scheme Definitions'), " + Environment.NewLine + @" (1958, 'Service Executives'), " + Environment.NewLine +
                    @" (1141,'Racks'), " + Environment.NewLine + @" (1199,'Gift Vouchers'), " + Environment.NewLine + @" (1805,'HSP Patients'), " + Environment.NewLine + @" (1810,'HSP Doctors'), " + Environment.NewLine +
                    @" (1815,'HSP Diseases'), " + Environment.NewLine + @" (1818,'HSP Medicines'), " + Environment.NewLine + @" (1820,'HSP Investigations'), " + Environment.NewLine +
                    @" (1825,'HSP Departments'), " + Environment.NewLine + @" (1828,'HSP Specializations'), " + Environment.NewLine + @" (1830,'HSP Designations'), " + Environment.NewLine +
                    @" (1840,'HSP Rooms'), " + Environment.NewLine + @" (1841,'HSP Room Types'), " + Environment.NewLine + @" (1843,'HSP Beds'), " + Environment.NewLine + @" (1845,'HSP Wards'), " + Environment.NewLine +
                    @" (1821,'HSP Charges'), " + Environment.NewLine + @" (1822,'HSP Services'), " + Environment.NewLine + @" (1823,'Operations'), " + Environment.NewLine + @" (1827,'Insurances'), " + Environment.NewLine +
                    @" (1811,'HSP Referal Doctors'), " + Environment.NewLine + @" (1838,'HSP Document Types'), " + Environment.NewLine + @" (1824,'Investigation Packages'), " + Environment.NewLine +
                    @" (1000102,'ECM Acadamic Years'), " + Environment.NewLine + @" (1000104,'ECM Courses'), " + Environment.NewLine + @" (1000106,'ECM Students'), " + Environment.NewLine +
                    @" (1000108,'ECM Document Types'), " + Environment.NewLine + @" (1000110,'ECM Admission Types'), " + Environment.NewLine + @" (1000112,'ECM Castes'), " + Environment.NewLine +
                    @" (1000114,'ECM Countries'), " + Environment.NewLine + @" (1000116,'ECM Universities'), " + Environment.NewLine + @" (1000118,'ECM Medium Of Instructions'), " + Environment.NewLine +
                    @" (1000120,'ECM Joining Years'), " + Environment.NewLine + @" (1000124,'ECM Fee Components'), " + Environment.NewLine + @" (1000126,'ECM Fee Structures')";
            // The text is returned unexecuted; nothing in this method touches the database or
            // reports whether the insert later succeeds.
            return mstTypeDefaultValuesInsertionScript;
        }

        /// <summary>
        /// Returns one INSERT into dbo.MstTypeGroups whose tuples have four values: a leading 0, a
        /// numeric group id, the group's name, and one member code. A group with several members is
        /// written as one row per member, with the id and name repeated on each. For example, group
        /// 110 'AccountsGroup' spans twenty-one rows, from 1005 through 1035. As with the type
        /// script, there is no column list, so each tuple must match the table's columns in count
        /// and order.
        /// </summary>
        public string GetMstTypeGroupDefaultValuesInsertionScript()
        {
            // The member codes are codes from the type script. For example, group 101
            // 'BankAccountsGroup' lists 1006 and 1040, which that script names 'Bank Accounts' and
            // 'Bank OD Accounts'. The id and name are typed out again on every row, so renaming or
            // renumbering a group means editing each of its rows alike; nothing here checks that
            // rows sharing an id also share a name. Groups overlap freely: 102 holds 1005, 1006
            // and 1040, while 103 holds only 1005 and 1006. Group 116 ends the list, and its last
            // row has no trailing comma.
            string mstTypeGroupDefaultValuesInsertionScript = @" Insert into dbo.MstTypeGroups values " + Environment.NewLine +
                    @" (0,101,'BankAccountsGroup',1006), " + Environment.NewLine + @" (0,101,'BankAccountsGroup',1040), " + Environment.NewLine + @" (0,102,'CashBankAccountsGroup',1005), " + Environment.NewLine +
                    @" (0,102,'CashBankAccountsGroup',1006), " + Environment.NewLine + @" (0,102,'CashBankAccountsGroup',1040), " + Environment.NewLine + @" (0,103,'BankCashAccountsGroup',1005), " + Environment.NewLine +
                    @" (0,103,'BankCashAccountsGroup',1006), " + Environment.NewLine + @" (0,104,'PartiesGroup',1003), " + Environment.NewLine + @" (0,104,'PartiesGroup',1004), " + Environment.NewLine +
                    @" (0,105,'PartiesGroupWithCashBankAccounts',1003), " + Environment.NewLine + @" (0,105,'PartiesGroupWithCashBankAccounts',1004), " + Environment.NewLine +
                    @" (0,105,'PartiesGroupWithCashBankAccounts',1005), " + Environment.NewLine + @" (0,105,'PartiesGroupWithCashBankAccounts',1006), " + Environment.NewLine +
                    @" (0,105,'PartiesGroupWithCashBankAccounts',1040), " + Environment.NewLine + @" (0,106,'CustomerAccountsWithCashBankAccounts',1003), " + Environment.NewLine +
                    @" (0,106,'CustomerAccountsWithCashBankAccounts',1005), " + Environment.NewLine + @" (0,106,'CustomerAccountsWithCashBankAccounts',1006), " + Environment.NewLine +
                    @" (0,106,'CustomerAccountsWithCashBankAccounts',1040), " + Environment.NewLine + @" (0,107,'SupplierAccountsWithCashBankAccounts',1004), " + Environment.NewLine +
                    @" (0,107,'SupplierAccountsWithCashBankAccounts',1005), " + Environment.NewLine + @" (0,107,'SupplierAccountsWithCashBankAccounts',1006), " + Environment.NewLine +
                    @" (0,107,'SupplierAccountsWithCashBankAccounts',1040), " + Environment.NewLine + @" (0,108,'ControlAccountsGroup',1009), " + Environment.NewLine +
                    @" (0,108,'ControlAccountsGroup',1000), " + Environment.NewLine + @" (0,109,'PurchaseAccountsWithInventoryGroup',1008), " + Environment.NewLine +
                    @" (0,109,'PurchaseAccountsWithInventoryGroup',1025), " + Environment.NewLine + @" (0,110,'AccountsGroup',1005), " + Environment.NewLine + @" (0,110,'AccountsGroup',1006), " + Environment.NewLine +
                    @" (0,110,'AccountsGroup',1040), " + Environment.NewLine + @" (0,110,'AccountsGroup',1003), " + Environment.NewLine + @" (0,110,'AccountsGroup',1004), " + Environment.NewLine +
                    @" (0,110,'AccountsGroup',1008), " + Environment.NewLine + @" (0,110,'AccountsGroup',1007), " + Environment.NewLine + @" (0,110,'AccountsGroup',1009), " + Environment.NewLine +
                    @" (0,110,'AccountsGroup',1000), " + Environment.NewLine + @" (0,110,'AccountsGroup',1010), " + Environment.NewLine + @" (0,110,'AccountsGroup',1011), " + Environment.NewLine +
                    @" (0,110,'AccountsGroup',1012), " + Environment.NewLine + @" (0,110,'AccountsGroup',1013), " + Environment.NewLine + @" (0,110,'AccountsGroup',1014), " + Environment.NewLine +
                    @" (0,110,'AccountsGroup',1015), " + Environment.NewLine + @" (0,110,'AccountsGroup',1021), " + Environment.NewLine + @" (0,110,'AccountsGroup',1024), " + Environment.NewLine +
                    @" (0,110,'AccountsGroup',1025), " + Environment.NewLine + @" (0,110,'AccountsGroup',1027), " + Environment.NewLine + @" (0,110,'AccountsGroup',1030), " + Environment.NewLine +
                    @" (0,110,'AccountsGroup',1035), " + Environment.NewLine + @" (0,111,'AccountsWithBankODGroup',1005), " + Environment.NewLine + @" (0,111,'AccountsWithBankODGroup',1006), " + Environment.NewLine +
                    @" (0,111,'AccountsWithBankODGroup',1040), " + Environment.NewLine + @" (0,111,'AccountsWithBankODGroup',1003), " + Environment.NewLine + @" (0,111,'AccountsWithBankODGroup',1004), " + Environment.NewLine +
                    @" (0,111,'AccountsWithBankODGroup',1008), " + Environment.NewLine + @" (0,111,'AccountsWithBankODGroup',1007), " + Environment.NewLine + @" (0,111,'AccountsWithBankODGroup',1009), " + Environment.NewLine +
                    @" (0,111,'AccountsWithBankODGroup',1010), " + Environment.NewLine + @" (0,111,'AccountsWithBankODGroup',1011), " + Environment.NewLine + @" (0,111,'AccountsWithBankODGroup',1012), " + Environment.NewLine +
                    @" (0,111,'AccountsWithBankODGroup',1013), " + Environment.NewLine + @" (0,111,'AccountsWithBankODGroup',1014), " + Environment.NewLine + @" (0,111,'AccountsWithBankODGroup',1015), " + Environment.NewLine +
                    @" (0,111,'AccountsWithBankODGroup',1025), " + Environment.NewLine + @" (0,112,'NonPartiesAccountsGroup',1005), " + Environment.NewLine + @" (0,112,'NonPartiesAccountsGroup',1006), " + Environment.NewLine +
                    @" (0,112,'NonPartiesAccountsGroup',1040), " + Environment.NewLine + @" (0,112,'NonPartiesAccountsGroup',1008), " + Environment.NewLine + @" (0,112,'NonPartiesAccountsGroup',1007), " + Environment.NewLine +
                    @" (0,112,'NonPartiesAccountsGroup',1009), " + Environment.NewLine + @" (0,112,'NonPartiesAccountsGroup',1000), " + Environment.NewLine + @" (0,112,'NonPartiesAccountsGroup',1010), " + Environment.NewLine +
                    @" (0,112,'NonPartiesAccountsGroup',1011), " + Environment.NewLine + @" (0,112,'NonPartiesAccountsGroup',1012), " + Environment.NewLine + @" (0,112,'NonPartiesAccountsGroup',1013), " + Environment.NewLine +
                    @" (0,112,'NonPartiesAccountsGroup',1014), " + Environment.NewLine + @" (0,112,'NonPartiesAccountsGroup',1015), " + Environment.NewLine + @" (0,113,'TaxAccountsGroup',1007), " + Environment.NewLine +
                    @" (0,113,'TaxAccountsGroup',1008), " + Environment.NewLine + @" (0,113,'TaxAccountsGroup',1009), " + Environment.NewLine + @" (0,113,'TaxAccountsGroup',1010), " + Environment.NewLine +
                    @" (0,113,'TaxAccountsGroup',1011), " + Environment.NewLine + @" (0,113,'TaxAccountsGroup',1012), " + Environment.NewLine + @" (0,113,'TaxAccountsGroup',1013), " + Environment.NewLine +
                    @" (0,113,'TaxAccountsGroup',1014), " + Environment.NewLine + @" (0,113,'TaxAccountsGroup',1015), " + Environment.NewLine + @" (0,114,'IncomesAccountsGroup',1012), " + Environment.NewLine +
                    @" (0,114,'IncomesAccountsGroup',1013), " + Environment.NewLine + @" (0,114,'IncomesAccountsGroup',1007), " + Environment.NewLine + @" (0,115,'DoctorsGroup',1810), " + Environment.NewLine +
                    @" (0,115,'DoctorsGroup',1811), " + Environment.NewLine + @" (0,116,'ProfitAndLossGroup',1000), " + Environment.NewLine + @" (0,116,'ProfitAndLossGroup',1035) ";
            // Returned as text for the caller to run; its member codes only resolve to names once
            // the type rows from GetMstTypeDefaultValuesInsertionScript are present.
            return mstTypeGroupDefaultValuesInsertionScript;
        }

        /// <summary>
        /// Returns one INSERT into dbo.FusilAuthData made of two-value tuples: a four-digit code
        /// and a second value that is 0, 1 or 2 in every row shown. There is no column list, so
        /// each tuple's width must match the table. None of these codes appear in the type script,
        /// so this script does not depend on the others being run first.
        /// </summary>
        public string GetFusilAuthDataValuesInsertionScript()
        {
            // Unlike the other scripts, the first tuple shares a literal with the INSERT keyword,
            // so the opening line of the output already holds a row. Codes in the 2000s carry 1 or
            // 2, except 2042 and 2043, which carry 0. Every code in the 8000s carries 0. The rows
            // follow no numeric order: 2137 comes before 2056, and the 8000 block runs down from
            // 8205 to 8061, then up from 8086 to 8096, then from 8041 to 8048. The final tuple,
            // (8048,0), has no trailing comma, and a new row added after it needs one.
            string fusilAuthDataValuesInsertionScript = @" insert into dbo.FusilAuthData values (2002,1), " + Environment.NewLine +
                    @" (2003,2), " + Environment.NewLine + @" (2004,2), " + Environment.NewLine + @" (2005,1), " + Environment.NewLine +
                    @" (2008,2), " + Environment.NewLine + @" (2009,1), " + Environment.NewLine + @" (2012,1), " + Environment.NewLine +
                    @" (2014,2), " + Environment.NewLine + @" (2022,2), " + Environment.NewLine + @" (2024,1), " + Environment.NewLine +
                    @" (2042,0), " + Environment.NewLine + @" (2043,0), " + Environment.NewLine + @" (2096,2), " + Environment.NewLine +
                    @" (2137,1), " + Environment.NewLine + @" (2056,1), " + Environment.NewLine + @" (2090,1), " + Environment.NewLine +
                    @" (8205,0), " + Environment.NewLine + @" (8203,0), " + Environment.NewLine + @" (8136,0), " + Environment.NewLine + @" (8134,0), " +
                    Environment.NewLine + @" (8132,0), " + Environment.NewLine + @" (8128,0), " + Environment.NewLine + @" (8126,0), " + Environment.NewLine +
                    @" (8061,0), " + Environment.NewLine + @" (8086,0), " + Environment.NewLine + @" (8088,0), " + Environment.NewLine +
                    @" (8090,0), " + Environment.NewLine + @" (8092,0), " + Environment.NewLine + @" (8094,0), " + Environment.NewLine +
                    @" (8096,0), " + Environment.NewLine + @" (8041,0), " + Environment.NewLine + @" (8043,0), " + Environment.NewLine +
                    @" (8046,0), " + Environment.NewLine + @" (8048,0)";
            // Returns the assembled statement unexecuted, as the other methods do.
            return fusilAuthDataValuesInsertionScript;
        }

        /// <summary>
        /// Returns one INSERT into dbo.Mst whose twelve-value tuples each define an "All ..."
        /// record. Each tuple holds a fourteen-digit id, a name, a type code from the type script,
        /// a number, two empty strings, then 0, 1, a second code, 1 and two GETDATE() calls. SQL
        /// Server evaluates GETDATE() when the statement runs, so both date fields take the
        /// server's clock at execution time, not the time this method built the string. The ids
        /// exceed the 32-bit integer range: 10010100000001 is about 10 trillion. The id column must
        /// therefore be a 64-bit or wider numeric type.
        /// </summary>
        public string GetMstDefaultGroupValuesScript()
        {
            // The first literal is a regular string and the rest are verbatim strings; none
            // contains a backslash or an escape, so the result is the same either way. The ninth
            // value is 101 for every row whose type code is an account type (1003 to 1008, 1009,
            // 1011 and 1013). Every other row repeats its own type code there, for example 1101
            // for 'All Branches' and 9902 for 'All User Roles'. Ids run from 10010100000001 to
            // 10010100000033, then jump to ...078 and ...082. The next id therefore cannot be
            // taken as the row count plus one. 'All PDC Accounts' is the only row with 20 rather
            // than 0 in the fourth value.
            string mstDefaultGroupValuesScript = " Insert Into dbo.Mst Values " + Environment.NewLine + " (10010100000001, 'All Customer Accounts', 1003, 0, '', '', 0, 1, 101, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000002, 'All Supplier Accounts', 1004, 0, '', '', 0, 1, 101, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000003, 'All Cash Accounts', 1005, 0, '', '', 0, 1, 101, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000004, 'All Bank Accounts', 1006, 0, '', '', 0, 1, 101, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000005, 'All Sales Accounts', 1007, 0, '', '', 0, 1, 101, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000006, 'All Purchase Accounts', 1008, 0, '', '', 0, 1, 101, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000007, 'All Branches', 1101, 0, '', '', 0, 1, 1101, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000008, 'All Locations', 1102, 0, '', '', 0, 1, 1102, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000009, 'All Price Lists', 1104, 0, '', '', 0, 1, 1104, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000010, 'All Voucher Types', 1105, 0, '', '', 0, 1, 1105, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000011, 'All Executives', 1106, 0, '', '', 0, 1, 1106, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000012, 'All Tax Classes', 1107, 0, '', '', 0, 1, 1107, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000013, 'All Tax Rates', 1108, 0, '', '', 0, 1, 1108, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000014, 'All Reasons', 1116, 0, '', '', 0, 1, 1116, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000015, 'All Products', 1119, 0, '', '', 0, 1, 1119, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000016, 'All Units', 1120, 0, '', '', 0, 1, 1120, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000017, 'All Product Brands', 1121, 0, '', '', 0, 1, 1121, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000018, 'All Product Categories', 1123, 0, '', '', 0, 1, 1123, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000019, 'All Product Sub Categories', 1124, 0, '', '', 0, 1, 1124, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000020, 'All Product Types', 1125, 0, '', '', 0, 1, 1125, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000021, 'All Product Sub Types', 1126, 0, '', '', 0, 1, 1126, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000022, 'All Product Styles', 1127, 0, '', '', 0, 1, 1127, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000023, 'All Product Variants', 1130, 0, '', '', 0, 1, 1130, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000024, 'All Product Colors', 1133, 0, '', '', 0, 1, 1133, 1, GETDATE(),GETDATE()),  " + Environment.NewLine +
                    @" (10010100000025, 'All Product Sizes', 1136, 0, '', '', 0, 1, 1136, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
                    @" (10010100000026, 'All Other Incomes',1013,0,'','',0,1, 101, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
                    @" (10010100000027, 'All User Roles',9902,0,'','',0,1, 9902, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
                    @" (10010100000028, 'All Currencies',1187,0,'','',0,1, 1187, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
                    @" (10010100000029, 'All Exchange Rate Types',1188,0,'','',0,1, 1188, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
                    @" (10010100000030, 'All Branch Zones',1145,0,'','',0,1, 1145, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
                    @" (10010100000031, 'All Storage Bins',1147,0,'','',0,1, 1147, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
                    @" (10010100000032, 'All Agents',1181,0,'','',0,1, 1181, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
                    @" (10010100000033, 'All Transporters',1182,0,'','',0,1, 1182, 1, GETDATE(),GETDATE()), " + Environment.NewLine +
                    @" (10010100000078,'All PDC Accounts',1011,20,'','',0,1,101,1,GETDATE(),GETDATE()), " + Environment.NewLine +
                    @" (10010100000082, 'All Suspense Accounts',1009,0,'','',0,1, 101, 1, GETDATE(),GETDATE())";
            // The caller executes this text. Every type code in it, from 1003 up to 9902, is
            // defined in the type script, so that script has to be applied first wherever dbo.Mst
            // is related to dbo.MstType.
            return mstDefaultGroupValuesScript;
        }
    }
}
