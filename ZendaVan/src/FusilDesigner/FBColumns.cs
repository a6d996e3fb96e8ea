/*
 * Builds column definitions for a transaction grid. Each public struct's constructor fills a
 * single TransColumnPropertiesData in its colData field, taking the caller's position and address
 * and fixing the name, data type, width, caption and flags. Column names and data types are the
 * ToString of FCols and FDataTypes members, so renaming an enum member changes the stored text.
 * Columns that set TableName and TableColumnName point at a column of the FProducts table, and the
 * rest carry no table mapping. The structs share no state and need no call order: a caller
 * constructs one and reads colData.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Diagnostics.Eventing.Reader;

namespace ZendaVan.FusilDesigner
{
    /// <summary>
    /// Declares no members; the column structs below are separate types in the same namespace and
    /// do not go through it.
    /// </summary>
    class FBColumns
    {
    }
    #region FAdd
    /// <summary>
    /// Product column for adding lines, typed ProductSearch and tied to the ItemMaster type group
    /// through a MstType whose Id is that enum value cast to long. It is required, 200 wide and in
    /// edit category Add, and has no table mapping, unlike FIProduct.
    /// </summary>
    public struct FIAddProduct
    {
        /// <summary>
        /// The only member; it holds the definition built by the constructor and is what callers
        /// read afterwards.
        /// </summary>
        public TransColumnPropertiesData colData;
        public FIAddProduct(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Product.ToString(),
                Caption = "Product",
                DataType = FDataTypes.ProductSearch.ToString(),
                MstTypeGroup = new MstType { Id = (long)MstTypeGroups.ItemMaster },
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 200,
                EditCatogery = EditCatogery.Add.ToString()
            };
        }
    }
    #endregion

    #region FM
    /// <summary>
    /// Gives the same ColumnName as FIAddProduct, but the data type is Product rather than
    /// ProductSearch, it maps to FProducts.ProductId and it is fixed read-only. The edit category
    /// stays Add.
    /// </summary>
    public struct FIProduct
    {
        public TransColumnPropertiesData colData;
        public FIProduct(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Product.ToString(),
                Caption = "Product",
                DataType = FDataTypes.Product.ToString(),
                MstTypeGroup = new MstType { Id = (long)MstTypeGroups.ItemMaster },
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 200,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Add.ToString()
            };
        }
    }
    #endregion

    #region FQty
    /// <summary>
    /// Required quantity column typed Qty and mapped to FProducts.Qty, 60 wide, in edit category
    /// Add. No caption is set, so whatever TransColumnPropertiesData does with an empty caption
    /// applies.
    /// </summary>
    public struct FIQty
    {
        public TransColumnPropertiesData colData;
        public FIQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Qty.ToString(),
                DataType = FDataTypes.Qty.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 60,
                EditCatogery = EditCatogery.Add.ToString()
            };
        }
    }
    #endregion

    #region MB Modify Column
    /// <summary>
    /// Int column captioned "MB" whose visibility comes from isHiden. It sets no table mapping,
    /// required flag or edit category, so those stay at the type's defaults.
    /// </summary>
    public struct FIMBAdd
    {
        public TransColumnPropertiesData colData;
        public FIMBAdd(int position, string address, bool isHiden)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.MB.ToString(),
                Caption = "MB",
                DataType = FDataTypes.Int.ToString(),
                Position = position,
                Address = address,
                Width = 60,
                IsHidden = isHiden
            };
        }
    }
    #endregion

    #region FRate
    /// <summary>
    /// Required Decimal Rate column mapped to FProducts.Rate, in edit category Modify. The two
    /// constructors build identical settings except for IsReadOnly.
    /// </summary>
    public struct FIRate
    {
        public TransColumnPropertiesData colData;
        public FIRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Rate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsRequired = true,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }
        /// <summary>
        /// Same as the two-argument form, plus IsReadOnly taken from isreadonly. The other form
        /// leaves IsReadOnly unset, at the type's default.
        /// </summary>
        public FIRate(int position, string address, bool isreadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Rate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsReadOnly = isreadonly,
                IsRequired = true,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }
    }
    #endregion

    #region FNLC
    /// <summary>
    /// NLC column typed Decimal, mapped to FProducts.NLC, 100 wide. It has no required flag and no
    /// edit category, unlike FIRate.
    /// </summary>
    public struct FINLC
    {
        public TransColumnPropertiesData colData;
        public FINLC(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.NLC.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.NLC.ToString(),
                Position = position,
                Address = address,
                Width = 100,
            };
        }
        /// <summary>
        /// The isReadonly argument sets IsReadOnly, so the caller chooses whether the column can be
        /// edited.
        /// </summary>
        public FINLC(int position, string address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.NLC.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.NLC.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsReadOnly = isReadonly,
            };
        }
    }
    #endregion

    #region FMRP
    /// <summary>
    /// MRP column mapped to FProducts.MRP. It is typed Amount rather than Decimal, so it differs
    /// from the NLC and Rate columns in data type only.
    /// </summary>
    public struct FIMRP
    {
        public TransColumnPropertiesData colData;
        public FIMRP(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.MRP.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = position,
                Address = address,
                Width = 100,
            };
        }
        /// <summary>
        /// As in FINLC, the read-only flag follows the argument.
        /// </summary>
        public FIMRP(int position, string address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.MRP.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsReadOnly = isReadonly,
            };
        }
    }
    #endregion

    #region FMRP Amount
    /// <summary>
    /// Hidden, read-only Amount column with no table mapping. Its Formula joins the FCols names of
    /// the quantity and MRP columns with "*", giving the text "Qty*MRP", which matches the
    /// ColumnName values set by FIQty and FIMRP. Renaming either enum member changes both the
    /// column name and the formula text together.
    /// </summary>
    public struct FIMRPAmount
    {
        public TransColumnPropertiesData colData;
        public FIMRPAmount(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.MRPAmount.ToString(),
                Caption = "MRP Amount",
                DataType =FDataTypes.Amount.ToString(),
                Formula = FCols.Qty.ToString() +"*"+  FCols.MRP.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsReadOnly =true,
                IsHidden=true
            };
        }
    }
    #endregion
    #region FRSP
    /// <summary>
    /// RSP column typed Decimal with no table mapping. Its only constructor requires the read-only
    /// flag, so there is no form that leaves IsReadOnly unset.
    /// </summary>
    public struct FIRSP
    {
        public TransColumnPropertiesData colData;
        public FIRSP(int position, string address, bool isReadOnly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.RSP.ToString(),
                Caption = "RSP",
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly=isReadOnly,
                Position = position,
                Address = address,
                Width = 100,
            };
        }
    }
    #endregion

    #region FGross
    /// <summary>
    /// Read-only Gross amount, 110 wide, in edit category Modify, with no table mapping.
    /// </summary>
    public struct FIGross
    {
        public TransColumnPropertiesData colData;
        public FIGross(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Gross.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Caption = "Gross",
                Position = position,
                Address = address,
                Width = 110,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Modify.ToString()
            };
        }
    }
    #endregion

    #region FDiscRate
    /// <summary>
    /// Disc Rate column typed Decimal, mapped to FProducts.DiscRate, in edit category Modify. It is
    /// not marked required, unlike FIRate.
    /// </summary>
    public struct FIDiscRate
    {
        public TransColumnPropertiesData colData;
        public FIDiscRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.DiscRate.ToString(),
                Caption = "Disc Rate",
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.DiscRate.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }
        /// <summary>
        /// Identical to the two-argument form apart from IsReadOnly, which is set from isReadonly.
        /// </summary>
        public FIDiscRate(int position, string address, bool isReadonly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.DiscRate.ToString(),
                Caption = "Disc Rate",
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.DiscRate.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.Modify.ToString(),
                IsReadOnly = isReadonly
            };
        }
    }
    #endregion

    #region FDisc
    /// <summary>
    /// Discount amount mapped to FProducts.Disc, typed Amount, in edit category Modify. Its second
    /// constructor adds only the read-only flag.
    /// </summary>
    public struct FIDisc
    {
        public TransColumnPropertiesData colData;
        public FIDisc(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Disc.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Disc.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }

        /// <summary>
        /// Same settings as the two-argument form, with IsReadOnly set from isReadOnly.
        /// </summary>
        public FIDisc(int position, string address, bool isReadOnly)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Disc.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Disc.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsReadOnly=isReadOnly,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }
    }
    #endregion

    #region Gross Modify Special
    /// <summary>
    /// Hidden, read-only GMD amount, 110 wide. It has no table mapping and no edit category.
    /// </summary>
    public struct FIGMD
    {
        public TransColumnPropertiesData colData;
        public FIGMD(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.GMD.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
            };
        }
    }
    #endregion

    #region FAV
    /// <summary>
    /// AV amount mapped to FProducts.AV, fixed read-only but left visible, in edit category Modify.
    /// </summary>
    public struct FIAV
    {
        public TransColumnPropertiesData colData;
        public FIAV(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.AV.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.AV.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }
    }
    #endregion

    #region FGSTRate
    /// <summary>
    /// Hidden, read-only CGST rate mapped to FProducts.CGSTRate. The tax groups follow one pattern:
    /// each rate column (CGST, SGST, IGST) is a mapped Decimal, and each matching amount column is
    /// an unmapped Amount, 110 wide.
    /// </summary>
    public struct FICGSTRate
    {
        public TransColumnPropertiesData colData;
        public FICGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.CGSTRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }
    }
    #endregion

    #region FGST
    /// <summary>
    /// Hidden, read-only CGST amount with no table mapping, in edit category Modify.
    /// </summary>
    public struct FICGST
    {
        public TransColumnPropertiesData colData;
        public FICGST(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.CGST.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }
    }
    #endregion

    #region FSGSTRate
    /// <summary>
    /// Same shape as FICGSTRate, mapped to FProducts.SGSTRate instead.
    /// </summary>
    public struct FISGSTRate
    {
        public TransColumnPropertiesData colData;
        public FISGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.SGSTRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }
    }
    #endregion

    #region FSGST
    /// <summary>
    /// Same shape as FICGST, for the SGST amount.
    /// </summary>
    public struct FISGST
    {
        public TransColumnPropertiesData colData;
        public FISGST(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.SGST.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }
    }
    #endregion

    #region FIGSTRate
    /// <summary>
    /// Same shape as FICGSTRate, mapped to FProducts.IGSTRate.
    /// </summary>
    public struct FIIGSTRate
    {
        public TransColumnPropertiesData colData;
        public FIIGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.IGSTRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }
    }
    #endregion

    #region FIGST
    /// <summary>
    /// Same shape as FICGST, for the IGST amount.
    /// </summary>
    public struct FIIGST
    {
        public TransColumnPropertiesData colData;
        public FIIGST(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.IGST.ToString(),
                DataType =FDataTypes.Amount.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                EditCatogery = EditCatogery.Modify.ToString(),
            };
        }
    }
    #endregion

    #region FNET
    /// <summary>
    /// Read-only Net amount, 110 wide. It has no table mapping and no edit category, and it stays
    /// visible.
    /// </summary>
    public struct FINet
    {
        public TransColumnPropertiesData colData;
        public FINet(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Net.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsReadOnly = true,
            };
        }
    }
    #endregion

    #region FBarcodes
    /// <summary>
    /// String Barcodes column, 150 wide. The two-argument form fixes it read-only.
    /// </summary>
    public struct FIBarcodes
    {
        public TransColumnPropertiesData colData;
        public FIBarcodes(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Barcodes.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsReadOnly = true
            };
        }
        /// <summary>
        /// Lets the caller make the column editable and required. Passing false for both still sets
        /// IsReadOnly and IsRequired explicitly, rather than leaving them at defaults.
        /// </summary>
        public FIBarcodes(int position, string address, bool isReadOnly,bool isrequired)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Barcodes.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsReadOnly = isReadOnly,
                IsRequired =isrequired
            };
        }
    }
    #endregion

    #region FBarcode Modify
    /// <summary>
    /// Read-only Barcode column captioned "Barcode" but typed Product, not String, 150 wide.
    /// </summary>
    public struct FIBarcodeModify
    {
        public TransColumnPropertiesData colData;
        public FIBarcodeModify(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Barcode.ToString(),
                Caption = "Barcode",
                DataType = FDataTypes.Product.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsReadOnly = true
            };
        }
    }
    #endregion

    #region FBarcodeId Modify
    /// <summary>
    /// Hidden, read-only BarcodeId column typed ES, 150 wide.
    /// </summary>
    public struct FIBarcodeIdModify
    {
        public TransColumnPropertiesData colData;
        public FIBarcodeIdModify(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.BarcodeId.ToString(),
                Caption = "BarcodeId",
                DataType = FDataTypes.ES.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
    #endregion

    #region FBarcode AvlQty
    /// <summary>
    /// Read-only available-quantity column typed Qty, 80 wide.
    /// </summary>
    public struct FIBarcodeAvlQty
    {
        public TransColumnPropertiesData colData;
        public FIBarcodeAvlQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.AvlQty.ToString(),
                DataType = FDataTypes.Qty.ToString(),
                Position = position,
                Address = address,
                Width = 80,
                IsReadOnly = true
            };
        }
    }
    #endregion

    #region FBarcodeStatus
    /// <summary>
    /// Read-only String column for BarcodeStatus, shown with the caption "Status".
    /// </summary>
    public struct FIBarcodesStatus
    {
        public TransColumnPropertiesData colData;
        public FIBarcodesStatus(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.BarcodeStatus.ToString(),
                Caption = "Status",
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsReadOnly = true
            };
        }
    }
    #endregion

    #region FNarration
    /// <summary>
    /// String Narration column mapped to FProducts.Narration. It sets no read-only, required or
    /// edit-category flag.
    /// </summary>
    public struct FINarration
    {
        public TransColumnPropertiesData colData;
        public FINarration(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Narration.ToString(),
                DataType = FDataTypes.String.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Position = position,
                Address = address,
                Width = 100,
            };
        }
    }
    #endregion
    #region FWOP
    /// <summary>
    /// Required WOPQty column captioned "Qty" and typed Qty. It also attaches a CommonMstData whose
    /// Name is "1". None of the WOP columns below set a table mapping or an edit category.
    /// </summary>
    public struct FIWOPQty
    {
        public TransColumnPropertiesData colData;
        public FIWOPQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.WOPQty.ToString(),
                DataType = FDataTypes.Qty.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 60,
                Caption = "Qty",
                CommonMst = new CommonMstData { Name = "1" }
            };
        }
    }
    /// <summary>
    /// Hidden WOPNLC amount captioned "NLC", 110 wide.
    /// </summary>
    public struct FIWOPNLC
    {
        public TransColumnPropertiesData colData;
        public FIWOPNLC(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.WOPNLC.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Caption = "NLC",
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Required Decimal WOPRate column captioned "Rate".
    /// </summary>
    public struct FIWOPRate
    {
        public TransColumnPropertiesData colData;
        public FIWOPRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.WOPRate.ToString(),
                Caption = "Rate",
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                IsRequired = true,
            };
        }
    }

    /// <summary>
    /// WOPMRP amount captioned "MRP", 100 wide, left editable by default.
    /// </summary>
    public struct FIWOPMRP
    {
        public TransColumnPropertiesData colData;
        public FIWOPMRP(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.WOPMRP.ToString(),
                Caption = "MRP",
                DataType = FDataTypes.Amount.ToString(),
                Position = position,
                Address = address,
                Width = 100,
            };
        }
    }

    /// <summary>
    /// Read-only WOPGross amount captioned "Gross", 110 wide.
    /// </summary>
    public struct FIWOPGross
    {
        public TransColumnPropertiesData colData;
        public FIWOPGross(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.WOPGross.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Caption = "Gross",
                Position = position,
                Address = address,
                Width = 110,
                IsReadOnly = true,
            };
        }
    }
    #endregion
}
