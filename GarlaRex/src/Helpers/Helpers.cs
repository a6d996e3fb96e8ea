/*
 * Shared enums, structs and an interface that the screens use to name ledger, stock-ledger and
 * pending table columns, tabs, filter conditions, setting kinds, barcode types, in/out direction
 * and shortcut-key groups. Several enums pin a member to a number and let the members after it
 * count on from there, so inserting a member shifts the values of every later one.
 * FOtherTablesPostingsData pairs a table name with a list of column entries whose Value is held as
 * a string beside its DataType.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using IxneTor;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;

namespace GarlaRex.Helpers
{
    #region Enums
    /// <summary>
    /// Stock-ledger column names, numbered from 0 in declaration order.
    /// </summary>
    public enum FStockLedgerTableColumns
    {
        TransId,
        BarcodeId,
        RNo,
        PRNo,
        CRNo,
        TabId,
        InputQty,
        OutputQty,
        BinId
    }
    public enum LedgerTableColumns
    {
        MenuItemId,
        TransId,
        RNo,
        Date,
        BranchId,
        AccountId,
        ContraAccountId,
        Debit,
        Credit,
        Narration,
        TabId,
        // Names the screens also read the ledger rows by.
        EntryDate, Cancel, MANUItemId, RowNo, Branch, DebitValue, CreditValue
    }
    public enum PendingSetoffTableColumns
    {
        PendingId,
        MenuItemId,
        TransId,
        RNo,
        PendingSetoffValue
    }
    public enum PendingTableColumns
    {
        PendingId,
        RNo,
        MenuItemId,
        TransId,
        PendingTypeId,
        PendingBranchId,
        PendingBaseId,
        PendingItemId,
        PendingValue,
        PendingToBranchId
    }
    /// <summary>
    /// Exchange is fixed at 3, matching LedgerTabIds.Exchange, and Body follows as 4.
    /// </summary>
    public enum StockLedgerTabIds
    {
        [Description("Exchange")]
        Exchange = 3,
        Body
    }
    /// <summary>
    /// The four described tabs are fixed at 1 to 4; Body, the first unnumbered member, becomes 5,
    /// and each later name is one more.
    /// </summary>
    public enum LedgerTabIds
    {
        [Description("Charges Deductions")]
        ChargesDeductions = 1,
        [Description("Payments")]
        Payments = 2,
        [Description("Exchange")]
        Exchange = 3,
        [Description("ImportCosts")]
        ImportCosts = 4,
        // Tab names that the designers read by name only (ToString), never as a stored number.
        Body, HF, BfdList, DetailLevel, TLZeroThree, MasterLedger1, MasterLedger1_Tax2, ScreenAdHocTabId1, ScreenAdHocTabId2,
        SalesInvoice,
        PartyBalance,
        _PChargesAndDeductionsTab,
        Taxes,
        TaxOnDiscount,
        TRANSLEDGERSID,
        TRANSLEDGERBID,
        Ledgers,
        Ledger,
        ExpensesTab,
        Digital,
        Delivery,
        Costing,
        Charges_Deductions_Taxes,
        ChargesTab,
        Charges,
        ChDedTaxes,
        AccountsFooter
    }
    /// <summary>
    /// Members number from 0 in order, and many are alternate spellings of one comparison, so two
    /// names for the same test carry different values.
    /// </summary>
    public enum FConditions
    {
        GreaterThan,
        LessThan,
        Equal,
        NotEqual,
        // The condition names that the screens' pending and formula settings use.
        Eq, Equals, EqualTo, EqualsTo, EQUALTO, NotEquals, NotEqualTo, Not_Equal, Greater, GREATERTHAN, MoreThan,
        Less, LESSTHAN, LesserThan, Less_Than, less_than, Min, Zero, NotZero, Greater_Than_Zero, Not_Equal_To_Zero,
        HasValue, DonotHasValue, Tab5, Tab10, TransactionModeSale,
    }
    /// <summary>
    /// Kinds of setting editor: text, combo variants, check box, button, the numeric Qty, Rate and
    /// Amount, and date.
    /// </summary>
    public enum FISettingsType { String, Combo, CustomCombo, ComboString, CheckBox, Qty, Button, Rate, Amount, Date };
    /// <summary>
    /// Purchase is 0 and Sale is 1; the remaining names follow from 2.
    /// </summary>
    public enum TransBarcodeTypes
    {
        Purchase = 0,
        Sale,
        // The barcode kinds and sources that the screens name.
        Sales, Inventory, Master, Manual, Custom, Dynamic, DynamicControl, Static, System, Actual, All, AllBarcodes,
        Existing, ExistingBarcodes, NewBarcodes, OnlyCartonBarcodes, Barcode, BarcodeId, BarcodeIndicator, BarcodeList,
        BarcodeMstId, BarcodeNumber, BarcodeStockForSale, BarcodeStockGeneration, BarcodeTxt, GBarcode, LBarcode,
        Serial, Serial_No, Uniform, OnAdd, OnSale, Out, Products, Row, D, E,
    }
    /// <summary>
    /// Input is 0 and Output is 1.
    /// </summary>
    public enum INOrOutType
    {
        Input = 0,
        Output = 1,
    }
    /// <summary>
    /// Groups are spaced by tens (10, 20, 30, 40), with variants one above their base, for example
    /// TranscationNew 21 after Transcation 20 and ReportWithSMS 31 after Report 30.
    /// </summary>
    public enum ShortCutKeys
    {
        [Description("Master")]
        Master = 10,
        [Description("Transcation")]
        Transcation = 20,
        [Description("Transcation New")]
        TranscationNew = 21,
        [Description("Report")]
        Report = 30,
        [Description("ReportWithSMS")]
        ReportWithSMS = 31,
        [Description("Importing")]
        Importing = 40,
    }
    #endregion

    #region Structs
    /// <summary>
    /// Describes extra postings to one named table: the table and the columns to write into it.
    /// </summary>
    public struct FOtherTablesPostingsData
    {
        public string TableName;
        public List<FOtherTablesColsList> TableColumnsList;
    }
    /// <summary>
    /// One column value to post, kept as text with its DataType as a string, plus the tab it
    /// belongs to.
    /// </summary>
    public struct FOtherTablesColsList
    {
        public string ColumnName;
        public string TabName;
        public string Value;
        public string DataType;
    }
    #endregion

    #region Interfaces
    /// <summary>
    /// Lets a caller ask for editing to begin on the given data item.
    /// </summary>
    public interface IStartEditingService
    {
        void StartEditing(object dataItem);
    }
    #endregion
}
