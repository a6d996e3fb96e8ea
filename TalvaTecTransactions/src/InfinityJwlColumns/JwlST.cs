/*
 * Builds the column definitions for a jewellery product grid and its stone detail rows, plus three
 * enums whose member names supply the text keys. Each constructor reads enum members through
 * ToString() to get the column key, the stored table and the table column, so a column and its
 * storage line up only while those names match. The caller reads colData and adds it to a column
 * list. Column structs fall into three kinds: stored columns with TableName and TableColumnName,
 * display-only computed columns, and lookup or detail cells. No struct shares state with another.
 */
using GarlaRex;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using TalleTor.FusilEnums;

namespace TalvaTec.Transactions.InfinityJwlColumns
{
    /// <summary>
    /// Column definitions used as sub-grid or detail columns. Each struct only builds one
    /// TransColumnPropertiesData at the given position and address.
    /// </summary>
    public struct JwlSubProduct
    {
        /// <summary>
        /// A struct made with default(JwlSubProduct) or new JwlSubProduct() skips the two-argument
        /// constructor and leaves colData at its default value, so build it through that
        /// constructor.
        /// </summary>
        public TransColumnPropertiesData colData;
        /// <summary>
        /// position and address pass through unchanged with no range or empty check; at width 190
        /// this is the widest column defined here.
        /// </summary>
        public JwlSubProduct(int position, string address)
        {
            // The product column is stored as text but is looked up against the Products master
            // group. It is required.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.ProductId.ToString(),
                DataType = FDataTypes.Text.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Products) },
                TableName = FTables.TMain.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                Caption = "Product",
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 190,
            };
        }
    }
    /// <summary>
    /// Like the product and quantity columns, this column takes its names from FCols, FTables.TMain
    /// and FTableColumns, while every other struct here uses the Jwl enums.
    /// </summary>
    public struct JwlSubRate
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// No MstTypeGroup is set, so unlike the product column this Number2 value is not tied to a
        /// master lookup.
        /// </summary>
        public JwlSubRate(int position, string address)
        {
            // The caption reads "Gold", but the value is stored in the Rate column of TMain. It is
            // read-only.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.Rate.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Gold",
                TableName = FTables.TMain.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsRequired = true,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Weight maps to JwlProducts.Weight; its key and its stored column come from two different
    /// enums, but both members print as Weight.
    /// </summary>
    public struct JwlSubWeight
    {
        public TransColumnPropertiesData colData;
        public JwlSubWeight(int position, string address)
        {
            // Mapped JwlProducts columns such as this one set only the ReadOnly edit category and
            // leave IsReadOnly unset, whereas each unmapped Number2 column below sets both.
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.Weight.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Weight",
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.Weight.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Its key comes from JwlColNames.GrossWeight, which has no matching member in JwlTableColumns.
    /// </summary>
    public struct JwlSubGrossWeight
    {
        public TransColumnPropertiesData colData;
        public JwlSubGrossWeight(int position, string address)
        {
            // The computed columns (gross, actual, gold amount, wastage amount, totals) have no
            // TableName. They are shown but not mapped to a table column.
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.GrossWeight.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Gross Weight",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Same shape as gross weight: Number2, width 100, IsReadOnly plus the ReadOnly edit category,
    /// and no table mapping; ActualWeight also has no JwlTableColumns member.
    /// </summary>
    public struct JwlSubActualWeight
    {
        public TransColumnPropertiesData colData;
        public JwlSubActualWeight(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.ActualWeight.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Actual Weight",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// The keys come from JwlColNames.GivenPercentage and JwlTableColumns.GivenPercentage, not from
    /// the struct name, so renaming the struct changes no key.
    /// </summary>
    public struct JwlSubGivenPecentage
    {
        public TransColumnPropertiesData colData;
        public JwlSubGivenPecentage(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.GivenPercentage.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Given %",
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.GivenPercentage.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Gold amount is display-only; GoldAmt is in JwlColNames but not in JwlTableColumns, so no
    /// stored column carries this key.
    /// </summary>
    public struct JwlSubGoldAmt
    {
        public TransColumnPropertiesData colData;
        public JwlSubGoldAmt(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.GoldAmt.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Gold Amount",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Stored in JwlProducts.WstPercentage; the caption is shorter than the key, and lookups use
    /// the key.
    /// </summary>
    public struct JwlSubWstPercentage
    {
        public TransColumnPropertiesData colData;
        public JwlSubWstPercentage(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.WstPercentage.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Wst %",
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.WstPercentage.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Display-only like the other amount columns, keyed by JwlColNames.WstAmt.
    /// </summary>
    public struct JwlSubWstAmt
    {
        public TransColumnPropertiesData colData;
        public JwlSubWstAmt(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.WstAmt.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Wst Amount",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Mapped to JwlProducts.WstGrams, with the ReadOnly edit category but without IsReadOnly.
    /// </summary>
    public struct JwlSubWstGrams
    {
        public TransColumnPropertiesData colData;
        public JwlSubWstGrams(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.WstGrams.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Wst Grams",
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.WstGrams.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// TotalWstAmt has no JwlTableColumns member, so this total is not mapped to storage.
    /// </summary>
    public struct JwlSubTotalWstAmt
    {
        public TransColumnPropertiesData colData;
        public JwlSubTotalWstAmt(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.TotalWstAmt.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Total Wst Amount",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Making charges are a stored per-line Number2 value in JwlProducts.MakingCharges.
    /// </summary>
    public struct JwlSubMakingCharges
    {
        public TransColumnPropertiesData colData;
        public JwlSubMakingCharges(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.MakingCharges.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Making Charges",
                TableName = JwlTables.JwlProducts.ToString(),
                TableColumnName = JwlTableColumns.MakingCharges.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// No TableName and no edit category are set, so the cell is not marked read-only.
    /// </summary>
    public struct JwlSubStonesDetails
    {
        public TransColumnPropertiesData colData;
        public JwlSubStonesDetails(int position, string address)
        {
            // A string-grid cell that opens the FStoneDetails other tab for per-stone entry.
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.StonesDetails.ToString(),
                DataType = FDataTypes.StringGrid.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.FStoneDetails),
                Caption = "Stone Details",
                Width = 100,
                Position = position,
                Address = address
            };
        }
    }
    public struct JwlSubCarat
    {
        public TransColumnPropertiesData colData;
        public JwlSubCarat(int position, string address)
        {
            // Carat, stone weight and stone charges use Number, not Number2, unlike the other
            // weight and amount columns.
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.Carat.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Caption = "Carat",
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Stones weight uses Number and the ReadOnly edit category, with neither IsReadOnly nor a
    /// TableName.
    /// </summary>
    public struct JwlSubStonesWeight
    {
        public TransColumnPropertiesData colData;
        public JwlSubStonesWeight(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.StonesWeight.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Caption = "Stones Weight",
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Follows carat and stones weight: Number type, ReadOnly edit category, no IsReadOnly and no
    /// TableName.
    /// </summary>
    public struct JwlSubStonesCharges
    {
        public TransColumnPropertiesData colData;
        public JwlSubStonesCharges(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.StonesCharges.ToString(),
                DataType = FDataTypes.Number.ToString(),
                Caption = "Stones Charges",
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Unlike the other stone value columns, it is Number2 and stored. It maps to JwlStonesDetails
    /// rather than JwlProducts, the same table the stone picker below writes to.
    /// </summary>
    public struct JwlSubStonesAmount
    {
        public TransColumnPropertiesData colData;
        public JwlSubStonesAmount(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.StonesAmount.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Stones Amount",
                TableName = JwlTables.JwlStonesDetails.ToString(),
                TableColumnName = JwlTableColumns.StonesAmount.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// The key is JwlColNames.GplusWstWeight, which matches the caption, not the struct name, so
    /// code that looks up this column must use that key.
    /// </summary>
    public struct JwlSubGoldWstWeight
    {
        public TransColumnPropertiesData colData;
        public JwlSubGoldWstWeight(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.GplusWstWeight.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "G+Wst Weight",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Total weight is display-only and has no JwlTableColumns member.
    /// </summary>
    public struct JwlSubTotalWeight
    {
        public TransColumnPropertiesData colData;
        public JwlSubTotalWeight(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.TotalWeight.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Total Weight",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// Total amount follows the same unmapped, read-only Number2 pattern as the other totals.
    /// </summary>
    public struct JwlSubTotalAmt
    {
        public TransColumnPropertiesData colData;
        public JwlSubTotalAmt(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.TotalAmt.ToString(),
                DataType = FDataTypes.Number2.ToString(),
                Caption = "Total Amount",
                IsReadOnly = true,
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.ReadOnly.ToString()
            };
        }
    }
    /// <summary>
    /// The data type here is Mstype, while the product column uses Text with a MstTypeGroup; both
    /// point at the same Products group.
    /// </summary>
    public struct JwlSubStones
    {
        public TransColumnPropertiesData colData;
        public JwlSubStones(int position, string address)
        {
            // The stone picker is filtered to the Products master group and stored in
            // JwlStonesDetails.StoneId.
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.StoneId.ToString(),
                DataType = FDataTypes.Mstype.ToString(),
                Caption = "Stones",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Products) },
                TableName = JwlTables.JwlStonesDetails.ToString(),
                TableColumnName = JwlTableColumns.StoneId.ToString(),
                IsRequired = true,
                Position = position,
                Address = address,
                Width = 100
            };
        }
    }
    /// <summary>
    /// Integer with no table mapping and no required flag; among the numeric stone columns it is
    /// the only one without the ReadOnly edit category.
    /// </summary>
    public struct JwlSubStonesQty
    {
        public TransColumnPropertiesData colData;
        public JwlSubStonesQty(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = JwlColNames.StonesQty.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                Caption = "Qty",
                Position = position,
                Address = address,
                Width = 100
            };
        }
    }
    /// <summary>
    /// Quantity maps to TMain through FTableColumns.Quantity and is required; at width 60 it is the
    /// narrowest column defined here.
    /// </summary>
    public struct JwlSubQty
    {
        public TransColumnPropertiesData colData;
        public JwlSubQty(int position, string address)
        {
            // No caption is set here, unlike the other columns.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.Quantity.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                TableName = FTables.TMain.ToString(),
                TableColumnName = FTableColumns.Quantity.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 60
            };
        }
    }
}

namespace TalvaTec.Transactions
{
    #region New colNames
    /// <summary>
    /// Column names used as keys. Code reads these through ToString(), so renaming a member changes
    /// the key it produces.
    /// </summary>
    public enum JwlColNames
    {
        /// <summary>
        /// Members take implicit values from their order, so inserting one shifts the numeric value
        /// of every member below it, while their ToString() keys stay the same.
        /// </summary>
        DonotPostLedger,
        ContraAccId,
        LocationId,
        BinId,
        PriceListId,
        Add,
        Weight,
        GrossWeight,
        ActualWeight,
        GivenPercentage,
        WstPercentage,
        WstGrams,
        MakingCharges,
        StonesDetails,
        GoldAmt,
        WstAmt,
        TotalWstAmt,
        Carat,
        StonesWeight,
        StonesCharges,
        TotalWeight,
        TotalAmt,
        GplusWstWeight,
        ToLocation,
        LinkedId,
        RateConversion,
        BillDisc,
        BillDiscRate,
        StonesAmount,
        StonesQty,
        RackId,
        StoneId,
        PendingRNo,
        AgainestTransId,
        EstBill,
        OldGold,
        OldGoldAmount,
        CV,
        CVAmount,
        CVNo,
        CVPendingId,
        NoOfItems,
        TotalMakingCharges,
        EGWC,
        STToBranch,
        NewRackId,
        CB,
        CustomerId,
        CustName,
        CustMobileNo,
        CustEmail,
        CustAddress1,
        CustAddress2,
        CustAddress3,
        CustGSTN,
        CashAccId,
        CardAccId,
        UPIAccId,
        CashAmt,
        CardAmt,
        UPI,
        RF,
        Refund,
        GoldRateType,
        LastDate,
        GoldRate,
        LastAssignedGoldRate,
        HMetalTypeId,
        MetalTypeId,
        SRAdd,
        HGoldRate,
    }
    /// <summary>
    /// Table column names, also used through ToString(). The names must match the stored columns.
    /// </summary>
    public enum JwlTableColumns
    {
        /// <summary>
        /// Several names here also appear in JwlColNames. For example, the weight column uses
        /// JwlColNames.Weight as its key and JwlTableColumns.Weight as its stored column, and both
        /// give the same text.
        /// </summary>
        BillDiscAccId,
        CardAccId,
        CashAccId,
        CashAmt,
        CardAmt,
        BillDiscRate,
        BillDisc,
        Refund,
        LocationId,
        BinId,
        ContraAccId,
        PriceListId,
        CB,
        CustomerId,
        MB,
        ExchangeAmt,
        RF,
        UPIAccId,
        UPI,
        CVAmt,
        GivenPercentage,
        WstPercentage,
        WstGrams,
        MakingCharges,
        Weight,
        StoneId,
        Qty,
        Carat,
        StonesWeight,
        StonesAmount,
        StonesCharges,
        RackId,
        EGWC,
        NewRackId
    }

    /// <summary>
    /// Table names used through ToString().
    /// </summary>
    public enum JwlTables
    {
        /// <summary>
        /// In the column structs above, per-line values map to JwlProducts, while the stone amount
        /// and stone id map to JwlStonesDetails.
        /// </summary>
        JwlHeader,
        JwlSalesHeader,
        JwlProducts,
        JwlStonesDetails,
        JwlCurrentStock,
        JwlRackTransfers,
        JwlMetalTypeRates
    }
    #endregion
}
