/*
 * Defines small structs that each build one TransColumnPropertiesData column definition for the
 * finance transaction screens. Each constructor takes a position and an address from the caller,
 * fills in the column name, data type, position and address, and stores the result in the public
 * colData field. Most also bind the column to a table and a table column, which tells the save
 * queries where the value belongs. Master combobox columns carry an MstType group id that chooses
 * which master list they draw from. The structs hold no state apart from colData, so a design
 * creates one per column and reads that field.
 */
using TalleTor.DataModel;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;

namespace Landevel.FinERP.Transactions
{
    /// <summary>
    /// Each struct below builds one column definition from a position and an address. The address
    /// prefix decides where the field appears, for example "H" for the header.
    /// </summary>
    public struct FinInclusive
    {
        /// <summary>
        /// The only member. A design reads it after the constructor has filled it.
        /// </summary>
        public TransColumnPropertiesData colData;
        public FinInclusive(int position, string address)
        {
            // A hidden logical column stored in the POSBill table's Inclusive column. The caller
            // chooses only its position and address.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.Inclusive.ToString(),
                DataType = FDataTypes.Logical.ToString(),
                TableName = FTables.POSBill.ToString(),
                TableColumnName = FTableColumns.Inclusive.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                ToolTip = "Inclusive"
            };
        }
    }
    /// <summary>
    /// A button column that opens the bills adjustment tab. The payment and receipt screens react
    /// to its ColumnName when its address starts with "H".
    /// </summary>
    public struct FinBillsAdjustment
    {
        public TransColumnPropertiesData colData;
        public FinBillsAdjustment(int position, string address)
        {
            // Sets OtherTabId to the BillsAdjustments tab and names no table. Unlike the master
            // refresh button, it is hidden.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.BA.ToString(),
                DataType = FDataTypes.Button.ToString(),
                OtherTabId = (int)FOtherTabs.BillsAdjustments,
                Position = position,
                Address = address,
                ToolTip = "Bills Adjustment",
                IsHidden = true
            };
        }
    }
    /// <summary>
    /// Builds a visible button column captioned MR with a Master Refresh tooltip.
    /// </summary>
    public struct FinMstRefresh
    {
        public TransColumnPropertiesData colData;
        public FinMstRefresh(int position, string address)
        {
            // No table, table column or required flag is set, so this button carries no stored
            // value.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.MstRefresh.ToString(),
                Caption = "MR",
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Master Refresh"
            };
        }
    }
    /// <summary>
    /// Builds a required date column with no caption of its own.
    /// </summary>
    public struct FinDate
    {
        public TransColumnPropertiesData colData;
        public FinDate(int position, string address)
        {
            // Stored in the Header table's Date column.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.Date.ToString(),
                DataType = FDataTypes.Date.ToString(),
                IsRequired = true,
                TableName = FTables.Header.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Builds a required branch picker that draws from the Branch master group.
    /// </summary>
    public struct FinBranch
    {
        public TransColumnPropertiesData colData;
        public FinBranch(int position, string address)
        {
            // Single-select combobox stored in the header BranchId.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.Branch.ToString(),
                DataType = FDataTypes.MasterSingleSelectCombobox.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.Branch
                },
                TableName = FTables.Header.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// A required header party. It shares the PartyId table column with the cash and bank account
    /// fields.
    /// </summary>
    public struct FinParty
    {
        public TransColumnPropertiesData colData;
        public FinParty(int position, string address)
        {
            // Draws from the Party master group. No caption is set here, unlike the account
            // columns below.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.Party.ToString(),
                DataType = FDataTypes.MasterSingleSelectCombobox.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.Party
                },
                TableName = FTables.Header.ToString(),
                TableColumnName = FTableColumns.PartyId.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Stored in the header PartyId, the same column as the party and bank account fields.
    /// </summary>
    public struct FinCashAccount
    {
        public TransColumnPropertiesData colData;
        public FinCashAccount(int position, string address)
        {
            // Draws from the CashAccount master group under the caption Cash A/C, and it is
            // required.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.CashAccount.ToString(),
                DataType = FDataTypes.MasterSingleSelectCombobox.ToString(),
                Caption = "Cash A/C",
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.CashAccount
                },
                TableName = FTables.Header.ToString(),
                TableColumnName = FTableColumns.PartyId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
    /// <summary>
    /// A hidden, read-only grid copy of the cash account, stored in the grid PartyId.
    /// </summary>
    public struct FinROCashAccount
    {
        public TransColumnPropertiesData colData;
        public FinROCashAccount(int position, string address)
        {
            // Its ColumnName is Account, the same as in FinROCardAccount. The two differ only in
            // caption and master group, so a design that uses both puts two columns with one name
            // in the grid.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.Account.ToString(),
                DataType = FDataTypes.MasterSingleSelectReadOnlyCombobox.ToString(),
                Caption = "Cash A/C",
                IsReadOnly = true,
                IsHidden = true,
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.CashAccount
                },
                TableName = FTables.Grid.ToString(),
                TableColumnName = FTableColumns.PartyId.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Stored in the header PartyId, like the party and cash account fields.
    /// </summary>
    public struct FinCardAccount
    {
        public TransColumnPropertiesData colData;
        public FinCardAccount(int position, string address)
        {
            // Draws from the CardAccount master group but is captioned Bank A/C, and it is
            // required.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.CardAccount.ToString(),
                DataType = FDataTypes.MasterSingleSelectCombobox.ToString(),
                Caption = "Bank A/C",
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.CardAccount
                },
                TableName = FTables.Header.ToString(),
                TableColumnName = FTableColumns.PartyId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
    /// <summary>
    /// A hidden, read-only grid copy of the bank account, stored in the grid PartyId.
    /// </summary>
    public struct FinROCardAccount
    {
        public TransColumnPropertiesData colData;
        public FinROCardAccount(int position, string address)
        {
            // Shares the Account column name and the grid PartyId column with the read-only cash
            // copy. Only its caption and master group differ.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.Account.ToString(),
                DataType = FDataTypes.MasterSingleSelectReadOnlyCombobox.ToString(),
                Caption = "Bank A/C",
                IsReadOnly = true,
                IsHidden = true,
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.CardAccount
                },
                TableName = FTables.Grid.ToString(),
                TableColumnName = FTableColumns.PartyId.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// The caller decides whether the column is hidden. It is the only field here with a fixed
    /// width of 150.
    /// </summary>
    public struct FinChargesAccount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// The ishiddedn argument is passed straight to IsHidden. Every other struct here either
        /// fixes that flag or leaves it unset.
        /// </summary>
        public FinChargesAccount(int position, string address, bool ishiddedn)
        {
            // Stored in the grid table's AccountId, not PartyId. It is not marked required.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.ChargesAccount.ToString(),
                DataType = FDataTypes.MasterSingleSelectCombobox.ToString(),
                Caption = "Charges A/C",
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.ChargesAccount
                },
                TableName = FTables.Grid.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsHidden = ishiddedn
            };
        }
    }
    /// <summary>
    /// Builds a required CGST account picker.
    /// </summary>
    public struct FinCGSTAccount
    {
        public TransColumnPropertiesData colData;
        public FinCGSTAccount(int position, string address)
        {
            // Stored in the POSBill table's CGSTAccountId. The SGST and IGST columns reuse this
            // column's master group.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.CGSTAccount.ToString(),
                DataType = FDataTypes.MasterSingleSelectCombobox.ToString(),
                Caption = "CGST A/C",
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.CGSTAccount
                },
                TableName = FTables.POSBill.ToString(),
                TableColumnName = FTableColumns.CGSTAccountId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
    /// <summary>
    /// Uses the CGSTAccount master group, as the CGST column does, but is stored in SGSTAccountId.
    /// </summary>
    public struct FinSGSTAccount
    {
        public TransColumnPropertiesData colData;
        public FinSGSTAccount(int position, string address)
        {
            // Required and stored in the POSBill table under the caption SGST A/C.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.SGSTAccount.ToString(),
                DataType = FDataTypes.MasterSingleSelectCombobox.ToString(),
                Caption = "SGST A/C",
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.CGSTAccount
                },
                TableName = FTables.POSBill.ToString(),
                TableColumnName = FTableColumns.SGSTAccountId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
    /// <summary>
    /// Uses the CGSTAccount master group, but is stored in IGSTAccountId.
    /// </summary>
    public struct FinIGSTAccount
    {
        public TransColumnPropertiesData colData;
        public FinIGSTAccount(int position, string address)
        {
            // Required and stored in the POSBill table under the caption IGST A/C.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.IGSTAccount.ToString(),
                DataType = FDataTypes.MasterSingleSelectCombobox.ToString(),
                Caption = "IGST A/C",
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.CGSTAccount
                },
                TableName = FTables.POSBill.ToString(),
                TableColumnName = FTableColumns.IGSTAccountId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
    /// <summary>
    /// ValmeLinClass builds a hidden Tax Class column.
    /// </summary>
    public struct ValmeLinClass
    {
        public TransColumnPropertiesData colData;
        public ValmeLinClass(int position, string address)
        {
            // Uses the plain MasterCombobox data type rather than the single-select type used by
            // the other master columns. It draws from the TaxClass group and is stored in the
            // header TaxClassId.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.TaxClass.ToString(),
                DataType = FDataTypes.MasterCombobox.ToString(),
                Caption = "Tax Class",
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.TaxClass
                },
                TableName = FTables.Header.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }
    /// <summary>
    /// Draws from the ChargesAccount master group, the same list as the charges account.
    /// </summary>
    public struct FinRoundoffAccount
    {
        public TransColumnPropertiesData colData;
        public FinRoundoffAccount(int position, string address)
        {
            // Required and stored in the POSBill table's RoundoffAccountId.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FinColNames.RoundoffAccount.ToString(),
                DataType = FDataTypes.MasterSingleSelectCombobox.ToString(),
                Caption = "Roundoff A/C",
                MstTypeGroup = new MstType
                {
                    Id = (long)MstTypeGroups.ChargesAccount
                },
                TableName = FTables.POSBill.ToString(),
                TableColumnName = FTableColumns.RoundoffAccountId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
}
