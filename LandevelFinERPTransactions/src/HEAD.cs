/*
 * Defines one small struct per column of a financial transaction form or grid. Each constructor
 * fills a single TransColumnPropertiesData with the column's name, data type, caption, layout
 * flags and, for most columns, the table and table column it maps to. Callers supply the position
 * and address, and a few constructors also take a hidden flag or a master type group. Everything
 * else is fixed per struct. Header fields map to TransMain, line fields to TransDetail and totals
 * to TransFooter, and some structs share a table column, such as Amount Cr, Amount Dr and DrCrSum
 * all using TransDetail Value71.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using ZendaVan.BriroRen.Helpers;

namespace Landevel.FinERP.Transactions
{
    /// <summary>
    /// Header voucher type, a Lookup bound to the VoucherType master group and stored in TransMain
    /// Lookup5, created with IsHidden set.
    /// </summary>
    public struct FinVoucherType
    {
        /// <summary>
        /// The column definition built by the constructor. A default(FinVoucherType) or a
        /// parameterless new skips that constructor and leaves this field at its default value, as
        /// it does for every struct here.
        /// </summary>
        public TransColumnPropertiesData colData;
        /// <summary>
        /// position and address are copied into the definition unchanged, with no range or null
        /// check made here, and the other constructors behave the same way.
        /// </summary>
        public FinVoucherType(int position, string address)
        {
            // The MstTypeGroup Id is the enum member's numeric value obtained through
            // Convert.ToInt64, so renumbering MstTypeGroups changes the Id stored here.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.VoucherType.ToString(),
                DataType = FDataTypes.Lookup.ToString(),
                Caption = "Voucher Type",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.VoucherType) },
                TableName = FTables.TransMain.ToString(),
                TableColumnName = FTableColumns.Lookup5.ToString(),
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Executive header lookup in TransMain Lookup6, hidden. Unlike the voucher type it sets no
    /// Caption.
    /// </summary>
    public struct FinExecutive
    {
        public TransColumnPropertiesData colData;
        public FinExecutive(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Executive.ToString(),
                DataType = FDataTypes.Lookup.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Executive) },
                TableName = FTables.TransMain.ToString(),
                TableColumnName = FTableColumns.Lookup6.ToString(),
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Free-text reference bill number, stored in TransMain column m7 and hidden.
    /// </summary>
    public struct FinRefBillNo
    {
        public TransColumnPropertiesData colData;
        public FinRefBillNo(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.RefBillNo.ToString(),
                Caption = "Ref Bill No",
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.TransMain.ToString(),
                TableColumnName = FTableColumns.m7.ToString(),
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Reference bill date, set up like FinRefBillNo but with the Date data type and stored in
    /// TransMain Date8.
    /// </summary>
    public struct FinRefBillDate
    {
        public TransColumnPropertiesData colData;
        public FinRefBillDate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.RefBillDate.ToString(),
                Caption = "Ref Bill Date",
                DataType = FDataTypes.Date.ToString(),
                TableName = FTables.TransMain.ToString(),
                TableColumnName = FTableColumns.Date8.ToString(),
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Remarks text in TransMain m10. Among the Text-typed header columns here, it is the only one
    /// not marked hidden.
    /// </summary>
    public struct FinRemarks
    {
        public TransColumnPropertiesData colData;
        public FinRemarks(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Remarks.ToString(),
                Caption = "Remarks",
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.TransMain.ToString(),
                TableColumnName = FTableColumns.m10.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Contra account on each detail line. It is a required Grid-type picker over the balance sheet
    /// account group, stored in TransDetail Lookup23 and 200 wide.
    /// </summary>
    public struct FinContraAccount
    {
        public TransColumnPropertiesData colData;
        public FinContraAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.ContraAccount.ToString(),
                DataType = FDataTypes.Grid.ToString(),
                Caption = "Contra Account",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.FinAccountBalanceSheet) },
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Lookup23.ToString(),
                Position = position,
                Address = address,
                Width = 200,
                IsRequired = true
            };
        }
    }

    /// <summary>
    /// Read-only, hidden variant of FinBodyAccount that keeps the same ColumnName Account and the
    /// same TransDetail Lookup3, but uses ReadOnlyText instead of Grid and is not required. A
    /// layout holding both structs therefore has two definitions named Account.
    /// </summary>
    public struct FinROBodyAccount
    {
        public TransColumnPropertiesData colData;
        public FinROBodyAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Account.ToString(),
                DataType = FDataTypes.ReadOnlyText.ToString(),
                Caption = "Account",
                IsReadOnly = true,
                IsHidden = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.FinAccountBalanceSheet) },
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Lookup3.ToString(),
                Position = position,
                Address = address,
                Width = 200
            };
        }
    }

    /// <summary>
    /// Editable body account, a Grid picker over the balance sheet group, stored in TransDetail
    /// Lookup3 and required on each line.
    /// </summary>
    public struct FinBodyAccount
    {
        public TransColumnPropertiesData colData;
        public FinBodyAccount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Account.ToString(),
                DataType = FDataTypes.Grid.ToString(),
                Caption = "Account",
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.FinAccountBalanceSheet) },
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Lookup3.ToString(),
                IsRequired = true,
                Position = position,
                Address = address,
                Width = 200
            };
        }
    }

    /// <summary>
    /// Header account whose ColumnName is Party while its caption reads Account. It is stored in
    /// TransMain Lookup3, which has the same column name as the body account's Lookup3 but sits in
    /// the header table.
    /// </summary>
    public struct FinAccount
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// The caller picks the master group and it is converted with Convert.ToInt64. Passing
        /// MstTypeGroups.FinAccountBalanceSheet, for example, gives the same Id that
        /// FinContraAccount and FinBodyAccount hard-code.
        /// </summary>
        public FinAccount(int position, string address, MstTypeGroups mstType)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Party.ToString(),
                Caption = "Account",
                DataType = FDataTypes.Grid.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(mstType) },
                TableName = FTables.TransMain.ToString(),
                TableColumnName = FTableColumns.Lookup3.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Credit amount entry: ColumnName Amount, Variant type, TransDetail Value71, required and 100
    /// wide. It differs from FinAmountDr only in its caption, so the debit or credit side is not
    /// recorded by this definition itself.
    /// </summary>
    public struct FinAmountCr
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// For example, new FinAmountCr(3, addr) yields a definition named Amount at Position 3
        /// with caption "Amount Cr", mapped to TransDetail Value71.
        /// </summary>
        public FinAmountCr(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Amount.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Value71.ToString(),
                Position = position,
                Caption = "Amount Cr",
                Address = address,
                Width = 100,
                IsRequired = true
            };
        }
    }

    /// <summary>
    /// Debit counterpart of FinAmountCr, with identical settings apart from the "Amount Dr"
    /// caption.
    /// </summary>
    public struct FinAmountDr
    {
        public TransColumnPropertiesData colData;
        public FinAmountDr(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Amount.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Value71.ToString(),
                Position = position,
                Caption = "Amount Dr",
                Address = address,
                Width = 100,
                IsRequired = true
            };
        }
    }

    /// <summary>
    /// Debit column that sets no TableName or TableColumnName, so this struct maps it to no table
    /// column. It is neither required nor read-only.
    /// </summary>
    public struct FinDebit
    {
        public TransColumnPropertiesData colData;
        public FinDebit(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Debit.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                Position = position,
                Address = address,
                Caption = "Debit",
                Width = 100
            };
        }
    }

    /// <summary>
    /// Credit column mirroring FinDebit: Variant, 100 wide, and likewise given no table mapping.
    /// </summary>
    public struct FinCredit
    {
        public TransColumnPropertiesData colData;
        public FinCredit(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Credit.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                Position = position,
                Address = address,
                Caption = "Credit",
                Width = 100
            };
        }
    }

    /// <summary>
    /// Hidden, read-only and required DrCrSum column. It points at TransDetail Value71, the same
    /// table column that Amount Cr and Amount Dr use, under its own column name.
    /// </summary>
    public struct DrCrSum
    {
        public TransColumnPropertiesData colData;
        public DrCrSum(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.DrCrSum.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                Position = position,
                Address = address,
                Caption = "DrCrSum",
                Width = 100,
                IsRequired = true,
                IsReadOnly = true,
                IsHidden = true,
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Value71.ToString(),
            };
        }
    }

    /// <summary>
    /// Finance type as a read-only, hidden column with no table mapping. It is the only
    /// Number-typed column in this set.
    /// </summary>
    public struct FinFinanceType
    {
        public TransColumnPropertiesData colData;
        public FinFinanceType(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.FinanceType.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = "Finance Type",
                Width = 100,
                IsReadOnly = true,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Charges amount on detail lines, stored in TransDetail Value39 with no caption set. The
    /// ishidden argument goes straight into IsHidden, so the caller decides visibility.
    /// </summary>
    public struct FinCharges
    {
        public TransColumnPropertiesData colData;
        public FinCharges(int position, string address, bool ishidden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Charges.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Value39.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsHidden = ishidden
            };
        }
    }

    /// <summary>
    /// AV on detail lines, a read-only Variant in TransDetail Value28 with no caption set.
    /// </summary>
    public struct FinAV
    {
        public TransColumnPropertiesData colData;
        public FinAV(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.AV.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Value28.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// CGST rate as a read-only, hidden Decimal in TransDetail Value64. The SGST and IGST rates
    /// follow in Value65 and Value66 with the same flags and width.
    /// </summary>
    public struct FinCGSTRate
    {
        public TransColumnPropertiesData colData;
        public FinCGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.CGSTRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Value64.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// CGST amount column, read-only, hidden and 110 wide. Unlike its rate, which is mapped to
    /// Value64, it carries no table mapping.
    /// </summary>
    public struct FinCGST
    {
        public TransColumnPropertiesData colData;
        public FinCGST(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.CGST.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// SGST rate, a read-only, hidden Decimal stored in TransDetail Value65.
    /// </summary>
    public struct FinSGSTRate
    {
        public TransColumnPropertiesData colData;
        public FinSGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.SGSTRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Value65.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// SGST amount, set up exactly like FinCGST apart from its column name, with no table mapping.
    /// </summary>
    public struct FinSGST
    {
        public TransColumnPropertiesData colData;
        public FinSGST(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.SGST.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// IGST rate, a read-only, hidden Decimal stored in TransDetail Value66.
    /// </summary>
    public struct FinIGSTRate
    {
        public TransColumnPropertiesData colData;
        public FinIGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.IGSTRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Value66.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// IGST amount, with the same read-only, hidden, 110-wide, unmapped settings as the CGST and
    /// SGST amount columns.
    /// </summary>
    public struct FinIGST
    {
        public TransColumnPropertiesData colData;
        public FinIGST(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.IGST.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Net column, a read-only Variant 110 wide. It is not hidden and has no table mapping and no
    /// caption.
    /// </summary>
    public struct FinNet
    {
        public TransColumnPropertiesData colData;
        public FinNet(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Net.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Footer roundoff amount, read-only and bold, stored in TransFooter Value33.
    /// </summary>
    public struct FinRoundoff
    {
        public TransColumnPropertiesData colData;
        public FinRoundoff(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Roundoff.ToString(),
                Caption = "Roundoff",
                DataType = FDataTypes.Variant.ToString(),
                TableName = FTables.TransFooter.ToString(),
                TableColumnName = FTableColumns.Value33.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                FontWeight = "Bold"
            };
        }
    }

    /// <summary>
    /// Footer roundoff type, a Lookup in TransFooter Lookup32. Like FinInstrumentType its group
    /// comes from FMstTypeId rather than MstTypeGroups, and it is the only definition here that
    /// fills the MstType Name as well as the Id.
    /// </summary>
    public struct FinRoundoffType
    {
        public TransColumnPropertiesData colData;
        public FinRoundoffType(int position, string address)
        {
            // Name is the enum member's name text and Id is its numeric value, so renaming the
            // member changes Name and renumbering it changes Id.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.RoundoffType.ToString(),
                Caption = "Roundoff Type",
                DataType = FDataTypes.Lookup.ToString(),
                TableName = FTables.TransFooter.ToString(),
                TableColumnName = FTableColumns.Lookup32.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(FMstTypeId.HsnTaxType), Name = FMstTypeId.HsnTaxType.ToString() },
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Footer bill value, a read-only Variant in TransFooter Value118. It is set apart from the
    /// other fields by Height 30, FontSize 14 and bold weight.
    /// </summary>
    public struct FinBillValue
    {
        public TransColumnPropertiesData colData;
        public FinBillValue(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.BillValue.ToString(),
                Caption = "Bill Value",
                DataType = FDataTypes.Variant.ToString(),
                TableName = FTables.TransFooter.ToString(),
                TableColumnName = FTableColumns.Value118.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                Height = 30,
                FontSize = 14,
                FontWeight = "Bold",
            };
        }
    }

    /// <summary>
    /// Footer Amount, read-only and bold. It is stored in the same TransFooter Value118 as
    /// FinBillValue, so these two definitions name one table column under different column names.
    /// </summary>
    public struct FinHAmount
    {
        public TransColumnPropertiesData colData;
        public FinHAmount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.HAmount.ToString(),
                Caption = "Amount",
                DataType = FDataTypes.Variant.ToString(),
                TableName = FTables.TransFooter.ToString(),
                TableColumnName = FTableColumns.Value118.ToString(),
                Position = position,
                Address = address,
                FontWeight = "Bold",
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Balance, a read-only, hidden Variant with no table mapping and no caption.
    /// </summary>
    public struct FinBalance
    {
        public TransColumnPropertiesData colData;
        public FinBalance(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Balance.ToString(),
                DataType = FDataTypes.Variant.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Adjusted column whose ColumnName is BAAdjustments while its caption reads Adjusted. It is
    /// read-only and bold, with no table mapping.
    /// </summary>
    public struct FinAdjusted
    {
        public TransColumnPropertiesData colData;
        public FinAdjusted(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.BAAdjustments.ToString(),
                Caption = "Adjusted",
                DataType = FDataTypes.Variant.ToString(),
                Position = position,
                FontWeight = "Bold",
                Address = address,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Instrument type lookup on detail lines, stored in TransDetail Lookup72 with its group from
    /// FMstTypeId.FinInstrumentType. The four instrument structs share width 150 and each takes
    /// ishidden, so passing the same flag to all four sets their IsHidden together.
    /// </summary>
    public struct FinInstrumentType
    {
        public TransColumnPropertiesData colData;
        public FinInstrumentType(int position, string address, bool ishidden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.InstrumentType.ToString(),
                Caption = "Instrument Type",
                DataType = FDataTypes.Lookup.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(FMstTypeId.FinInstrumentType) },
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Lookup72.ToString(),
                Position = position,
                IsHidden = ishidden,
                Address = address,
                Width = 150
            };
        }
    }

    /// <summary>
    /// Instrument number as free text in TransDetail m73, with visibility from the caller.
    /// </summary>
    public struct FinInstrumentNo
    {
        public TransColumnPropertiesData colData;
        public FinInstrumentNo(int position, string address, bool ishidden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.InstrumentNo.ToString(),
                Caption = "Instrument No",
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.m73.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsHidden = ishidden
            };
        }
    }

    /// <summary>
    /// Instrument date, Date-typed in TransDetail Date74, with visibility from the caller.
    /// </summary>
    public struct FinInstrumentDate
    {
        public TransColumnPropertiesData colData;
        public FinInstrumentDate(int position, string address, bool ishidden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.InstrumentDate.ToString(),
                Caption = "Instrument Date",
                DataType = FDataTypes.Date.ToString(),
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.Date74.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsHidden = ishidden
            };
        }
    }

    /// <summary>
    /// Instrument details as free text in TransDetail m75, with visibility from the caller.
    /// </summary>
    public struct FinInstrumentDetails
    {
        public TransColumnPropertiesData colData;
        public FinInstrumentDetails(int position, string address, bool ishidden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.InstrumentDetails.ToString(),
                Caption = "Instrument Details",
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.m75.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsHidden = ishidden
            };
        }
    }

    /// <summary>
    /// Narration text per detail line in TransDetail m69, 150 wide like the instrument columns.
    /// Unlike them it takes no hidden flag, and it sets no caption.
    /// </summary>
    public struct FinNarration
    {
        public TransColumnPropertiesData colData;
        public FinNarration(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FinColNames.Narration.ToString(),
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.TransDetail.ToString(),
                TableColumnName = FTableColumns.m69.ToString(),
                Position = position,
                Address = address,
                Width = 150
            };
        }
    }
}
