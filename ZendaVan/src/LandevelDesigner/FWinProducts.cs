/*
 * Defines the column descriptions for a product transaction grid, one struct per column. Each
 * constructor fills colData from a position and an address supplied by the caller. Most column
 * names come from FColumnNames, while the I-prefixed action columns near the end take theirs from
 * FCols. Structs that set TableName and TableColumnName tie their column to a field of FProducts,
 * and FInclusive alone ties to FSecHeader. Computed columns such as gross, the tax amounts and net
 * carry no binding. EditCatogery sorts columns into product, quantity and rate categories. The
 * System import supplies Convert, which turns enum values into the numeric ids used by
 * MstTypeGroup and OtherTabId.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// This is the editable product picker: a required FCombo column restricted to the Product
    /// master group, with no table binding of its own.
    /// </summary>
    public struct FWinProduct
    {
        /// <summary>
        /// Holds the column description. A struct created without arguments skips the constructor
        /// and leaves this field at its default value.
        /// </summary>
        public TransColumnPropertiesData colData;
        public FWinProduct(int position, string address)
        {
            // Convert.ToInt64 yields the numeric value of MstTypeGroups.Product. The new MstType
            // therefore carries only that Id, and no other MstType field is set here.
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.FCombo.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Product) },
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 200.0,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mProduct.ToString()
            };
        }
    }
    /// <summary>
    /// Uses the same ColumnName, Product, as FWinProduct, but as read-only FText rather than
    /// FCombo. It is bound to the ProductId field of FProducts.
    /// </summary>
    public struct FProduct
    {
        public TransColumnPropertiesData colData;
        public FProduct(int position, string address)
        {
            // This column sets both the product master group and a table binding. It is the only
            // FColumnNames column here that carries both.
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.FText.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Product) },
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 200.0,
                IsReadOnly = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mProduct.ToString()
            };
        }
    }
    /// <summary>
    /// The quantity column is a required integer bound to FProducts.Qty. The Qty member name is
    /// also a token in the FMRPAmount formula, so the two must keep the same spelling.
    /// </summary>
    public struct FQty
    {
        public TransColumnPropertiesData colData;
        public FQty(int position, string address)
        {
            // Width 60 is the narrowest width in this file; FInvQty is the only other column that
            // uses it.
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.FInt.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 60.0,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mQty.ToString()
            };
        }
    }
    /// <summary>
    /// The rate column is a required FDecimal bound to FProducts.Rate. Its mRate edit category is
    /// shared by most of the numeric and checkbox columns below.
    /// </summary>
    public struct FRate
    {
        public TransColumnPropertiesData colData;
        public FRate(int position, string address)
        {
            // Rate uses FDecimal while Qty is FInt and the amounts are FDouble, so any product of
            // these values mixes types.
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                IsRequired = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// Gross is read-only and has no table binding. It still sits in the mRate category and is one
    /// of the few FColumnNames columns that sets Caption.
    /// </summary>
    public struct FGross
    {
        public TransColumnPropertiesData colData;
        public FGross(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Gross.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Caption = "Gross",
                Position = position,
                Address = address,
                Width = 110.0,
                IsReadOnly = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// MRP is bound to FProducts.MRP and left editable, but it has no EditCatogery and no
    /// IsRequired flag.
    /// </summary>
    public struct FMRP
    {
        public TransColumnPropertiesData colData;
        public FMRP(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = position,
                Address = address,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// This column is hidden and read-only, and its value is described by Formula rather than by a
    /// table field.
    /// </summary>
    public struct FMRPAmount
    {
        public TransColumnPropertiesData colData;
        public FMRPAmount(int position, string address)
        {
            // The formula is joined from enum member names. With members Qty and MRP it reads
            // "Qty*MRP", the same text those two columns receive as ColumnName. Renaming either
            // member therefore changes both sides together.
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.MRPAmount.ToString(),
                Caption = "MRP Amount",
                DataType = FDataTypes.FDouble.ToString(),
                Formula = FColumnNames.Qty.ToString() + "*" + FColumnNames.MRP.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                IsReadOnly = true,
                IsHidden = true
            };
        }
    }
    /// <summary>
    /// The discount rate is an editable FDecimal bound to FProducts.DiscRate and placed in mRate.
    /// FIWOPDiscRate, by contrast, has neither a binding nor a category.
    /// </summary>
    public struct FDiscRate
    {
        public TransColumnPropertiesData colData;
        public FDiscRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.DiscRate.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.DiscRate.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// The discount amount is bound to FProducts.Disc. Like its rate, it is editable and placed in
    /// the mRate category.
    /// </summary>
    public struct FDisc
    {
        public TransColumnPropertiesData colData;
        public FDisc(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Disc.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Disc.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// GMD is hidden and read-only, with no table binding and no edit category. This makes it the
    /// same as FIWOPGMD apart from the enum its name comes from and the missing caption.
    /// </summary>
    public struct FGMD
    {
        public TransColumnPropertiesData colData;
        public FGMD(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.GMD.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Width = 110.0,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// AV is bound to FProducts.AV yet read-only, so the stored value is shown but cannot be typed
    /// in this column. It is still placed in mRate.
    /// </summary>
    public struct FAV
    {
        public TransColumnPropertiesData colData;
        public FAV(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.AV.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.AV.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                IsReadOnly = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// The three tax rate structs match field for field. Each is FDecimal, width 100, bound to its
    /// own FProducts column, hidden, read-only and in mRate.
    /// </summary>
    public struct FCGSTRate
    {
        public TransColumnPropertiesData colData;
        public FCGSTRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGSTRate.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// The three tax amount structs also match. Each is FDouble, width 110, hidden, read-only and
    /// in mRate, and unlike the rates none of them has a table binding.
    /// </summary>
    public struct FCGST
    {
        public TransColumnPropertiesData colData;
        public FCGST(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGST.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Width = 110.0,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// Same pattern as FCGSTRate, bound to FProducts.SGSTRate.
    /// </summary>
    public struct FSGSTRate
    {
        public TransColumnPropertiesData colData;
        public FSGSTRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGSTRate.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// Same pattern as FCGST, named from the SGST member.
    /// </summary>
    public struct FSGST
    {
        public TransColumnPropertiesData colData;
        public FSGST(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGST.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Width = 110.0,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// Same pattern as FCGSTRate, bound to FProducts.IGSTRate.
    /// </summary>
    public struct FIGSTRate
    {
        public TransColumnPropertiesData colData;
        public FIGSTRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGSTRate.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// Same pattern as FCGST, named from the IGST member.
    /// </summary>
    public struct FIGST
    {
        public TransColumnPropertiesData colData;
        public FIGST(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGST.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Width = 110.0,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// Net is visible and read-only, with no table binding and no edit category, unlike the hidden
    /// tax amounts before it.
    /// </summary>
    public struct FNet
    {
        public TransColumnPropertiesData colData;
        public FNet(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Net.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Width = 110.0,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// The barcodes column is read-only text. Its width of 150 falls between the 110 amount columns
    /// and the 200 product columns.
    /// </summary>
    public struct FBarcodes
    {
        public TransColumnPropertiesData colData;
        public FBarcodes(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Barcodes.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Position = position,
                Address = address,
                Width = 150.0,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// The narration column is editable free text bound to FProducts.Narration, with no edit
    /// category.
    /// </summary>
    public struct FNarration
    {
        public TransColumnPropertiesData colData;
        public FNarration(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = FDataTypes.FString.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Position = position,
                Address = address,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// The four pending reference structs and the two pending quantity structs all create hidden,
    /// read-only columns whose captions start with "P". The quantity columns are FInt and the rest
    /// are FString.
    /// </summary>
    public struct FPendingVNo
    {
        public TransColumnPropertiesData colData;
        public FPendingVNo(int position, string address)
        {
            // None of the pending columns sets a table binding, so their values are not read from
            // or written to FProducts through TableColumnName.
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingVNo.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Caption = "P VNo",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// This date is typed FString rather than a date type, so it is held as text.
    /// </summary>
    public struct FPendingVNoDate
    {
        public TransColumnPropertiesData colData;
        public FPendingVNoDate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingVNoDate.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Caption = "P VNo Date",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// Same hidden, read-only FString pattern, captioned "P Ref Bill No".
    /// </summary>
    public struct FPendingRefBillNo
    {
        public TransColumnPropertiesData colData;
        public FPendingRefBillNo(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingRefBillNo.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Caption = "P Ref Bill No",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// This bill date is typed FString, like the voucher date above, and is captioned "P Ref Bill
    /// Date".
    /// </summary>
    public struct FPendingRefBillDate
    {
        public TransColumnPropertiesData colData;
        public FPendingRefBillDate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingRefBillDate.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Caption = "P Ref Bill Date",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// The pending quantity is an FInt, hidden and read-only, at width 100 rather than the 60 used
    /// by FQty.
    /// </summary>
    public struct FPendingQty
    {
        public TransColumnPropertiesData colData;
        public FPendingQty(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingQty.ToString(),
                DataType = FDataTypes.FInt.ToString(),
                Caption = "P Qty",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// The balance quantity follows the same FInt, hidden, read-only pattern as FPendingQty.
    /// </summary>
    public struct FPendingBalanceQty
    {
        public TransColumnPropertiesData colData;
        public FPendingBalanceQty(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingBalanceQty.ToString(),
                DataType = FDataTypes.FInt.ToString(),
                Caption = "P Bal Qty",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// InvQty is hidden and read-only, with the same narrow width of 60 as FQty.
    /// </summary>
    public struct FInvQty
    {
        public TransColumnPropertiesData colData;
        public FInvQty(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.InvQty.ToString(),
                DataType = FDataTypes.FInt.ToString(),
                Caption = "InvQty",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 60.0
            };
        }
    }
    /// <summary>
    /// This column is hidden but, unlike the pending columns, not read-only. It is captioned
    /// "SRate" and named from FColumnNames.SRate.
    /// </summary>
    public struct ESDSRate
    {
        public TransColumnPropertiesData colData;
        public ESDSRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SRate.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Caption = "SRate",
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// Same hidden, editable double as ESDSRate, named from FColumnNames.RRP.
    /// </summary>
    public struct ESDRRP
    {
        public TransColumnPropertiesData colData;
        public ESDRRP(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RRP.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Caption = "RRP",
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// This is a button column captioned "MR" with tooltip "Master Refresh". Like every button and
    /// checkbox column in this file it sets no Width, so the width is whatever
    /// TransColumnPropertiesData holds by default.
    /// </summary>
    public struct FMstRefresh
    {
        public TransColumnPropertiesData colData;
        public FMstRefresh(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.MstRefresh.ToString(),
                Caption = "MR",
                DataType = FDataTypes.FButton.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Master Refresh"
            };
        }
    }
    /// <summary>
    /// This hidden checkbox is bound to the Inclusive field of FSecHeader, the one table binding
    /// here outside FProducts. It sits in the mRate category.
    /// </summary>
    public struct FInclusive
    {
        public TransColumnPropertiesData colData;
        public FInclusive(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Inclusive.ToString(),
                DataType = FDataTypes.FCheckbox.ToString(),
                TableName = FTables.FSecHeader.ToString(),
                TableColumnName = FTableColumns.Inclusive.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                ToolTip = "Inclusive",
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// This visible checkbox takes its name from FColumnNames.ByCard and has no edit category.
    /// FIByCard further down has the same tooltip but takes its name from FCols and uses mRate.
    /// </summary>
    public struct FByCard
    {
        public TransColumnPropertiesData colData;
        public FByCard(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ByCard.ToString(),
                DataType = FDataTypes.FCheckbox.ToString(),
                Position = position,
                Address = address,
                ToolTip = "By Card"
            };
        }
    }
    /// <summary>
    /// This hidden button points to another tab through OtherTabId.
    /// </summary>
    public struct FPay
    {
        public TransColumnPropertiesData colData;
        public FPay(int position, string address)
        {
            // Convert.ToInt32 stores the number behind FOtherTabs.TransPay, so the id follows that
            // member's value rather than its name.
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Pay.ToString(),
                DataType = FDataTypes.FButton.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.TransPay),
                Position = position,
                Address = address,
                ToolTip = "Payments",
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// This visible checkbox is in mRate and takes its name from FCols.IByCard, so it has a
    /// different ColumnName from FByCard.
    /// </summary>
    public struct FIByCard
    {
        public TransColumnPropertiesData colData;
        public FIByCard(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = TalleTor.LandevelEnums.FCols.IByCard.ToString(),
                DataType = FDataTypes.FCheckbox.ToString(),
                Position = position,
                Address = address,
                ToolTip = "By Card",
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// This visible checkbox is in mRate with tooltip "By UPI", named from FCols.IByUPI.
    /// </summary>
    public struct FIByUPI
    {
        public TransColumnPropertiesData colData;
        public FIByUPI(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = TalleTor.LandevelEnums.FCols.IByUPI.ToString(),
                DataType = FDataTypes.FCheckbox.ToString(),
                Position = position,
                Address = address,
                ToolTip = "By UPI",
                EditCatogery = TalleTor.LandevelEnums.EditCatogery.mRate.ToString()
            };
        }
    }
    /// <summary>
    /// This hidden button sets a tooltip only, with no caption and no OtherTabId.
    /// </summary>
    public struct FIHold
    {
        public TransColumnPropertiesData colData;
        public FIHold(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = TalleTor.LandevelEnums.FCols.IHold.ToString(),
                DataType = FDataTypes.FButton.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Hold",
                IsHidden = true
            };
        }
    }
    /// <summary>
    /// The name comes from the FCols member iUnHold, spelled with a lower-case i. Unlike FIHold,
    /// this column sets Caption as well as ToolTip.
    /// </summary>
    public struct FIUnHold
    {
        public TransColumnPropertiesData colData;
        public FIUnHold(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = TalleTor.LandevelEnums.FCols.iUnHold.ToString(),
                DataType = FDataTypes.FButton.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Un Hold",
                Caption = "Un Hold",
                IsHidden = true
            };
        }
    }
    /// <summary>
    /// The name comes from the FCols member iEx. Caption and tooltip are both "Exchange", and the
    /// button is hidden.
    /// </summary>
    public struct FIEX
    {
        public TransColumnPropertiesData colData;
        public FIEX(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = TalleTor.LandevelEnums.FCols.iEx.ToString(),
                DataType = FDataTypes.FButton.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Exchange",
                Caption = "Exchange",
                IsHidden = true
            };
        }
    }
    /// <summary>
    /// This hidden button has no OtherTabId, unlike FIPartyCreation below.
    /// </summary>
    public struct FICustomerCreation
    {
        public TransColumnPropertiesData colData;
        public FICustomerCreation(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {                
                ColumnName = TalleTor.LandevelEnums.FCols.iCustomerCreation.ToString(),
                DataType = FDataTypes.FButton.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Customer Creation",
                IsHidden = true
            };
        }
    }
    /// <summary>
    /// This is the only FCols button in this file that stays visible and sets OtherTabId, which it
    /// points at FOtherTabs.PartyCreation.
    /// </summary>
    public struct FIPartyCreation
    {
        public TransColumnPropertiesData colData;
        public FIPartyCreation(int position, string address)
        {
            // As with FPay, the tab id is the numeric value of the enum member, converted with
            // Convert.ToInt32.
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = TalleTor.LandevelEnums.FCols.iPartyCreation.ToString(),
                DataType = FDataTypes.FButton.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.PartyCreation),
                Position = position,
                Address = address,
                ToolTip = "Party Creation"
            };
        }
    }
    /// <summary>
    /// This hidden button has only a tooltip and no OtherTabId, matching the pattern of
    /// FICustomerCreation.
    /// </summary>
    public struct FICustomerSearch
    {
        public TransColumnPropertiesData colData;
        public FICustomerSearch(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = TalleTor.LandevelEnums.FCols.iCustomerSearch.ToString(),
                DataType = FDataTypes.FButton.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Customer Search",
                IsHidden = true
            };
        }
    }
}
