/*
 * Defines one struct per grid column for charges-and-deductions rows and for the IC rows further
 * down. Each constructor fills a single TransColumnPropertiesData from the caller's position and
 * address and stores it in the public colData field; the structs keep no other state. Column
 * identity comes from enum member names through ToString, so the ColumnName, TableName and
 * TableColumnName strings change whenever those enum members are renamed. The CharDedSum formula
 * refers to two of these ColumnName strings by their text.
 */
using GarlaRex;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using Newtonsoft.Json;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Account dropdown column bound to the AccountId column of the FChargesDeductions table, with
    /// its choices tied to the Accounts master-type group.
    /// </summary>
    public struct CDAccount
    {

        /// <summary>
        /// The struct's only member, public and writable, so a caller can still adjust the column
        /// description after construction.
        /// </summary>
        public TransColumnPropertiesData colData;
        /// <summary>
        /// position and address are stored exactly as given, with no range or null check; the same
        /// pattern holds for every constructor in this file.
        /// </summary>
        public CDAccount(int position, string address)
        {
            // MstTypeGroup pairs the numeric value of MstTypeGroups.Accounts (Convert.ToInt64 of
            // the enum) with that member's name, so Id and Name always describe the same group.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDAccount.ToString(),
                DataType = FDataTypes.DROPDOWN.ToString(),
                Position = position,
                Address = address,
                Caption = "Account",
                TableName = FTables.FChargesDeductions.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Width = 200,
            MstTypeGroup = new MstType(){Id = Convert.ToInt64(MstTypeGroups.Accounts),Name =MstTypeGroups.Accounts.ToString()}
    };
        }
    }
    /// <summary>
    /// Built the same way as CDAccount, but bound to the ContraAccId table column and captioned
    /// Contra Account.
    /// </summary>
    public struct CDContraAccount
    {

        public TransColumnPropertiesData colData;
        public CDContraAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDContraAccount.ToString(),
                DataType = FDataTypes.DROPDOWN.ToString(),
                Position = position,
                Address = address,
                Caption = "Contra Account",
                TableName = FTables.FChargesDeductions.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Width = 200,
            MstTypeGroup = new MstType(){Id = Convert.ToInt64(MstTypeGroups.Accounts),Name =MstTypeGroups.Accounts.ToString()}
    };
        }
    }
    /// <summary>
    /// Hidden account dropdown that, unlike CDAccount, sets no TableName or TableColumnName, so
    /// this description gives it no table binding.
    /// </summary>
    public struct CDLedgerContraAccount
    {

        public TransColumnPropertiesData colData;
        public CDLedgerContraAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDLedgerContraAccount.ToString(),
                DataType = FDataTypes.DROPDOWN.ToString(),
                Position = position,
                Address = address,
                Caption = "Ledger ContraAccount",
                IsHidden = true,
                Width = 200,
            MstTypeGroup = new MstType(){Id = Convert.ToInt64(MstTypeGroups.Accounts),Name =MstTypeGroups.Accounts.ToString()}
    };
        }
    }
    /// <summary>
    /// Checkbox column with no caption, width or table binding; within this file, DisableEnterKey
    /// is set only here.
    /// </summary>
    public struct Clear
    {

        public TransColumnPropertiesData colData;
        public Clear(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Clear.ToString(),
                DataType = FDataTypes.CHECKBOX.ToString(),
                DisableEnterKey = true,
                Position = position,
                Address = address,
            };
        }
    }
    /// <summary>
    /// Editable decimal bound to the Charges table column; its ColumnName text is the first operand
    /// in CharDedSum's formula.
    /// </summary>
    public struct CDCharges
    {

        public TransColumnPropertiesData colData;
        public CDCharges(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDCharges.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Position = position,
                Address = address,
                Caption = "Charges",
                Width = 100,
                TableName = FTables.FChargesDeductions.ToString(),
                TableColumnName = FTableColumns.Charges.ToString()
            };
        }
    }
    /// <summary>
    /// Editable decimal bound to the Deductions table column and the second operand of CharDedSum's
    /// formula.
    /// </summary>
    public struct CDDeductions
    {

        public TransColumnPropertiesData colData;
        public CDDeductions(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDDeductions.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Position = position,
                Address = address,
                Caption = "Deductions",
                Width = 100,
                TableName = FTables.FChargesDeductions.ToString(),
                TableColumnName = FTableColumns.Deductions.ToString()
            };
        }
    }
    /// <summary>
    /// Hidden, read-only and required decimal whose value comes from a formula rather than a table
    /// binding.
    /// </summary>
    public struct CharDedSum
    {

        public TransColumnPropertiesData colData;
        public CharDedSum(int position, string address)
        {
            // The formula names CDCharges and CDDeductions, which are exactly the strings
            // FColumnNames.CDCharges.ToString() and FColumnNames.CDDeductions.ToString() produce
            // as ColumnName; with charges 150 and deductions 20 the expression as written adds to
            // 170.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CharDedSum.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Position = position,
                Address = address,
                Caption = "CharDedSum",
                IsHidden = true,
                Width = 100,
                Formula = "CDCharges+CDDeductions",
                IsRequired = true,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// Read-only decimal bound to the AV table column, so it cannot be edited in this grid.
    /// </summary>
    public struct CDAV
    {

        public TransColumnPropertiesData colData;
        public CDAV(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDAV.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Position = position,
                Address = address,
                Caption = "AV",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.FChargesDeductions.ToString(),
                TableColumnName = FTableColumns.AV.ToString()
            };
        }
    }
    /// <summary>
    /// Read-only percentage bound to CGSTRate; the matching CGST amount sits in CDCGST, which has
    /// no table binding.
    /// </summary>
    public struct CDCGSTRate
    {

        public TransColumnPropertiesData colData;
        public CDCGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDCGSTRate.ToString(),
                DataType = FDataTypes.PERCENTAGE.ToString(),
                Position = position,
                Address = address,
                Caption = "CGST Rate",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.FChargesDeductions.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString()
            };
        }
    }
    /// <summary>
    /// Read-only CGST amount that sets no TableName, so unlike its rate column it is not tied to a
    /// FChargesDeductions column.
    /// </summary>
    public struct CDCGST
    {

        public TransColumnPropertiesData colData;
        public CDCGST(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDCGST.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Position = position,
                Address = address,
                Caption = "CGST",
                Width = 100,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// SGST rate, built like CDCGSTRate but bound to the SGSTRate table column.
    /// </summary>
    public struct CDSGSTRate
    {

        public TransColumnPropertiesData colData;
        public CDSGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDSGSTRate.ToString(),
                DataType = FDataTypes.PERCENTAGE.ToString(),
                Position = position,
                Address = address,
                Caption = "SGST Rate",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.FChargesDeductions.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString()
            };
        }
    }
    /// <summary>
    /// SGST amount, read-only and without a table binding, matching CDCGST.
    /// </summary>
    public struct CDSGST
    {

        public TransColumnPropertiesData colData;
        public CDSGST(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDSGST.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Position = position,
                Address = address,
                Caption = "SGST",
                Width = 100,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// IGST rate, bound to IGSTRate and read-only like the other rate columns.
    /// </summary>
    public struct CDIGSTRate
    {

        public TransColumnPropertiesData colData;
        public CDIGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDIGSTRate.ToString(),
                DataType = FDataTypes.PERCENTAGE.ToString(),
                Position = position,
                Address = address,
                Caption = "IGST Rate",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.FChargesDeductions.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString()
            };
        }
    }
    /// <summary>
    /// IGST amount, read-only, with no table binding.
    /// </summary>
    public struct CDIGST
    {

        public TransColumnPropertiesData colData;
        public CDIGST(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDIGST.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Position = position,
                Address = address,
                Caption = "IGST",
                Width = 100,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// Read-only decimal that has neither a table binding nor a formula in this description.
    /// </summary>
    public struct CDTotalCharges
    {

        public TransColumnPropertiesData colData;
        public CDTotalCharges(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDTotalCharges.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Position = position,
                Address = address,
                Caption = "Total Charges",
                Width = 100,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// Executive dropdown tied to the Executives master-type group; it sets no TableName, unlike
    /// FICExecutive in the import-costs grid.
    /// </summary>
    public struct CDExecutive
    {

        public TransColumnPropertiesData colData;
        public CDExecutive(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDExecutive.ToString(),
                DataType = FDataTypes.DROPDOWN.ToString(),
                Position = position,
                Address = address,
                Caption = "Executive",
            MstTypeGroup = new MstType(){Id = Convert.ToInt64(MstTypeGroups.Executives),Name =MstTypeGroups.Executives.ToString()},
                Width = 100,
            };
        }
    }
    /// <summary>
    /// Free-text string column bound to the Narration table column.
    /// </summary>
    public struct CDNarration
    {

        public TransColumnPropertiesData colData;
        public CDNarration(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDNarration.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                Position = position,
                Address = address,
                Caption = "Narration",
                Width = 100,
                TableName = FTables.FChargesDeductions.ToString(),
                TableColumnName = FTableColumns.Narration.ToString()
            };
        }
    }
    /// <summary>
    /// Required account dropdown for IC rows that sets no table binding, unlike CDAccount.
    /// </summary>
    public struct ICAccount
    {

        public TransColumnPropertiesData colData;
        public ICAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ICAccount.ToString(),
                DataType = FDataTypes.DROPDOWN.ToString(),
                Position = position,
                Address = address,
                Caption = "Account",
                Width = 200,
            MstTypeGroup = new MstType(){Id = Convert.ToInt64(MstTypeGroups.Accounts),Name =MstTypeGroups.Accounts.ToString()},
            IsRequired=true,
    };
        }
    }
    /// <summary>
    /// Same settings as ICAccount, including the Account caption and IsRequired, under the
    /// ICContraAccount column name.
    /// </summary>
    public struct ICContraAccount
    {

        public TransColumnPropertiesData colData;
        public ICContraAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ICContraAccount.ToString(),
                DataType = FDataTypes.DROPDOWN.ToString(),
                Position = position,
                Address = address,
                Caption = "Account",
                Width = 200,
            MstTypeGroup = new MstType(){Id = Convert.ToInt64(MstTypeGroups.Accounts),Name =MstTypeGroups.Accounts.ToString()},
            IsRequired=true,
            };
        }
    }
    /// <summary>
    /// Editable decimal with no table binding; its ColumnName, ICAmount, is the same name FICAmount
    /// uses in the import-costs grid.
    /// </summary>
    public struct ICAmount
    {

        public TransColumnPropertiesData colData;
        public ICAmount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ICAmount.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Position = position,
                Address = address,
                Caption = "Charges",
                Width = 100,
            };
        }
    }
    /// <summary>
    /// Read-only CGST amount for IC rows, with no table binding and no matching rate column in this
    /// file.
    /// </summary>
    public struct ICCGST
    {

        public TransColumnPropertiesData colData;
        public ICCGST(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ICCGST.ToString(),
                DataType = FDataTypes.DECIMAL.ToString(),
                Position = position,
                Address = address,
                Caption = "CGST",
                Width = 100,
                IsReadOnly=true
            };
        }
    }
}
