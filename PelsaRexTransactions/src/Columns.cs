/*
 * Builds column descriptors for transaction screens. Each struct holds one public field, colData,
 * and a constructor that fills a new TransColumnPropertiesData. Column names, data types and most
 * table mappings are stored as enum member names turned into text, next to a caption, a width and
 * the hidden, read-only, required and Enter-key flags. Some descriptors also attach an MstType
 * that tags a ledger or product column with a master type group. Callers supply the position and
 * address, which pass through unchanged. The structs share no state and need no call order.
 */
using System;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;

namespace PelsaRex.Transactions
{
    /// <summary>
    /// Hidden, read-only decimal column with a caption but no TableName or TableColumnName, unlike
    /// DALDEFENRefund below, which binds to a sales header table.
    /// </summary>
    public struct DALDEFENTotalBillDisc
    {
        /// <summary>
        /// This field is the whole state of the struct. A default(DALDEFENTotalBillDisc) skips the
        /// constructor, so colData then holds its type's default value instead of the settings
        /// below.
        /// </summary>
        public TransColumnPropertiesData colData;

        /// <summary>
        /// position and address are copied into Position and Address as given. The constructor
        /// checks neither, so a negative position or a null address is stored unchanged.
        /// </summary>
        public DALDEFENTotalBillDisc(int position, string address)
        {
            // ColumnName and DataType hold enum member names as text through ToString(). For
            // example, FDataTypes.FDecimal becomes "FDecimal", so renaming an enum member changes
            // the stored text. Properties not named in the initializer keep whatever
            // TransColumnPropertiesData gives them by default.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.TotalBillDisc.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Caption = "Total Bill Disc",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Read-only decimal column bound to the Refund column of DALDEFENSalesHeader. It sets no
    /// Caption and leaves IsHidden unset.
    /// </summary>
    public struct DALDEFENRefund
    {
        public TransColumnPropertiesData colData;
        public DALDEFENRefund(int position, string address)
        {
            // Both halves of the table mapping come from DALDEFEN enums rather than FTables and
            // FTableColumns, so they read "DALDEFENSalesHeader" and "Refund".
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.Refund.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                TableName = DALDEFENTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = DALDEFENTableColumns.Refund.ToString()
            };
        }
    }

    /// <summary>
    /// Hidden, read-only string column at a fixed width of 100, with no table mapping.
    /// </summary>
    public struct DALDEFENPendingTransId
    {
        public TransColumnPropertiesData colData;

        public DALDEFENPendingTransId(int position, string address)
        {
            // The caption is the short text "P TransId", while the name comes from
            // DALDEFENColNames.PendingTransId.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.PendingTransId.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Caption = "P TransId",
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 100
            };
        }
    }

    /// <summary>
    /// Barcodes column that leaves IsReadOnly unset and sets DisableEnterKey, at width 250 and with
    /// no caption.
    /// </summary>
    public struct EHABBarcodes
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// EHABBarcodes, DALDEFENStrBarcodes, DALDEFENStrBBarcode and ExBarcodes all use the same BBarcodes
        /// column name. They differ only in data type, caption, width and read-only state, so any
        /// code that finds a column by name cannot tell them apart.
        /// </summary>
        public EHABBarcodes(int position, string address)
        {
            // The data type is FBarcodes, which is not the FBBarcodes type used by
            // DALDEFENStrBBarcode and the product columns.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.BBarcodes.ToString(),
                DataType = FDataTypes.FBarcodes.ToString(),
                DisableEnterKey = true,
                Width = 250,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// String-typed variant of the BBarcodes column, captioned "Serial No". It has the Enter key
    /// disabled and uses the same width, 250, as EHABBarcodes.
    /// </summary>
    public struct DALDEFENStrBarcodes
    {
        public TransColumnPropertiesData colData;

        public DALDEFENStrBarcodes(int position, string address)
        {
            // DataType is FString, so this column carries plain text where EHABBarcodes uses
            // FBarcodes.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.BBarcodes.ToString(),
                DataType = FDataTypes.FString.ToString(),
                DisableEnterKey = true,
                Caption = "Serial No",
                Width = 250,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only BBarcodes column typed FBBarcodes at width 150, with no caption and no table
    /// mapping.
    /// </summary>
    public struct DALDEFENStrBBarcode
    {
        public TransColumnPropertiesData colData;

        public DALDEFENStrBBarcode(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.BBarcodes.ToString(),
                DataType = FDataTypes.FBBarcodes.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Read-only product column at width 200, typed FBBarcodes, with no caption and no
    /// MstTypeGroup.
    /// </summary>
    public struct DALDEFENMainProduct
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// DALDEFENMainProduct, DALDEFENComboStringProduct, ExProduct and ExCompProduct all use the ProductId
        /// column name. Of these, only ExProduct maps to a table column.
        /// </summary>
        public DALDEFENMainProduct(int position, string address)
        {
            // The data type is FBBarcodes, the same text the barcode descriptors use, even though
            // the column name is ProductId.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.ProductId.ToString(),
                DataType = FDataTypes.FBBarcodes.ToString(),
                Position = position,
                Address = address,
                Width = 200,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Hidden, read-only column for the BBarcodesList name, typed FBBarcodesList. It is the only
    /// descriptor here that uses that name or that type.
    /// </summary>
    public struct DALDEFENBarcodesList
    {
        public TransColumnPropertiesData colData;

        public DALDEFENBarcodesList(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.BBarcodesList.ToString(),
                DataType = FDataTypes.FBBarcodesList.ToString(),
                Position = position,
                Address = address,
                Width = 150,
                IsReadOnly = true,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Read-only composite product column mapped to CompositeProductId in FCompositeProducts. At
    /// width 400 it has the widest fixed width in the file.
    /// </summary>
    public struct DALDEFENCompositeProduct
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCompositeProduct(int position, string address)
        {
            // Table and table column both come from DALDEFEN enums, and the caption is "Composite
            // Product". ExCompositeProduct uses the same caption with a different name and a
            // different table.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.CompositeProductId.ToString(),
                DataType = FDataTypes.FBBarcodes.ToString(),
                TableName = DALDEFENTables.FCompositeProducts.ToString(),
                TableColumnName = DALDEFENTableColumns.CompositeProductId.ToString(),
                Position = position,
                Address = address,
                Width = 400,
                IsReadOnly = true,
                Caption = "Composite Product"
            };
        }
    }

    /// <summary>
    /// Read-only integer quantity column for FCompositeProducts.
    /// </summary>
    public struct DALDEFENCompositeQty
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCompositeQty(int position, string address)
        {
            // ColumnName comes from FCols.Qty and not from DALDEFENColNames, while the table
            // column comes from DALDEFENTableColumns.Qty. The two are separate enums that happen
            // to share the member name.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.Qty.ToString(),
                DataType = FDataTypes.FInt.ToString(),
                TableName = DALDEFENTables.FCompositeProducts.ToString(),
                TableColumnName = DALDEFENTableColumns.Qty.ToString(),
                Position = position,
                Address = address,
                Width = 60,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Hidden, read-only long column tied to PRNo in FCompositeProducts. Together with
    /// DALDEFENCompositeProduct and DALDEFENCompositeQty, it makes up the descriptors mapped to
    /// that table.
    /// </summary>
    public struct DALDEFENCompositePRNo
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCompositePRNo(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.PRNo.ToString(),
                DataType = FDataTypes.FLong.ToString(),
                TableName = DALDEFENTables.FCompositeProducts.ToString(),
                TableColumnName = DALDEFENTableColumns.PRNo.ToString(),
                Position = position,
                Address = address,
                Width = 60,
                IsReadOnly = true,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Built with the same arguments as DALDEFENMainProduct, it yields colData with the same
    /// settings. Only the order of assignments in the initializer differs, and that has no effect
    /// on the result.
    /// </summary>
    public struct DALDEFENComboStringProduct
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// This definition is identical in content to DALDEFENMainProduct: same name, data type, width
        /// and read-only flag.
        /// </summary>
        public DALDEFENComboStringProduct(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.ProductId.ToString(),
                DataType = FDataTypes.FBBarcodes.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                Width = 200
            };
        }
    }

    /// <summary>
    /// Editable date column captioned "From Date", not marked required. It is mapped by enum name
    /// to DateOfBirth in UserProfileEmployees.
    /// </summary>
    public struct DALDEFENFromDate
    {
        public TransColumnPropertiesData colData;

        public DALDEFENFromDate(int position, string address)
        {
            // DataType is FDate and no width is given, so Width keeps its default.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.FromDate.ToString(),
                Caption = "From Date",
                DataType = FDataTypes.FDate.ToString(),
                TableName = FTables.UserProfileEmployees.ToString(),
                TableColumnName = FTableColumns.DateOfBirth.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Date column captioned "To Date", mapped to WorkFlowSourceTransactionId in EmployeeWorkPlace.
    /// Like DALDEFENFromDate, it sets no width, read-only or required flag.
    /// </summary>
    public struct DALDEFENToDate
    {
        public TransColumnPropertiesData colData;
        public DALDEFENToDate(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ToDate.ToString(),
                Caption = "To Date",
                DataType = FDataTypes.FDate.ToString(),
                TableName = FTables.EmployeeWorkPlace.ToString(),
                TableColumnName = FTableColumns.WorkFlowSourceTransactionId.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Required ledger column captioned "Card A/C", tagged with the Accounts group and mapped to
    /// EmployeeCardFrontImage in UserProfileEmployees.
    /// </summary>
    public struct EHAPDCAccount
    {
        public TransColumnPropertiesData colData;
        public EHAPDCAccount(int position, string address)
        {
            // The MstType pairs Convert.ToInt64 of the enum, which gives its underlying numeric
            // value, with Enum.GetName, which gives its member name. For a member Accounts with
            // underlying value n, this yields Id n and Name "Accounts".
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.PDCAccount.ToString(),
                Caption = "Card A/C",
                DataType = FDataTypes.FLedger.ToString(),
                IsRequired = true,
                TableName = FTables.UserProfileEmployees.ToString(),
                TableColumnName = FTableColumns.EmployeeCardFrontImage.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Accounts), Name = Enum.GetName(typeof(MstTypeGroups), MstTypeGroups.Accounts) },
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "Card Amt". It sets TableColumnName to PositionFromDate
    /// but no TableName, so the mapping names a column without a table.
    /// </summary>
    public struct DALDEFENPendingBalance
    {
        public TransColumnPropertiesData colData;

        public DALDEFENPendingBalance(int position, string address)
        {
            // ColumnName comes from DALDEFENColNames.PendingBalance, which is not the
            // CSPendingBalance name used by EHAROPendingBalance.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.PendingBalance.ToString(),
                Caption = "Card Amt",
                DataType = FDataTypes.FDecimal.ToString(),
                IsReadOnly = true,
                TableColumnName = FTableColumns.PositionFromDate.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Ledger column captioned "Charges A/C", tagged with the ParentAccounts group and mapped to
    /// CardNo in UserProfileEmployees. Unlike EHAPDCAccount and EHACSCardAccount, it is not marked
    /// required.
    /// </summary>
    public struct DALDEFENChargesAccount
    {
        public TransColumnPropertiesData colData;

        public DALDEFENChargesAccount(int position, string address)
        {
            // The MstType is built the same way as in EHAPDCAccount, from the numeric value and
            // the name of MstTypeGroups.ParentAccounts.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ChargesAccount.ToString(),
                Caption = "Charges A/C",
                DataType = FDataTypes.FLedger.ToString(),
                TableName = FTables.UserProfileEmployees.ToString(),
                TableColumnName = FTableColumns.CardNo.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.ParentAccounts), Name = Enum.GetName(typeof(MstTypeGroups), MstTypeGroups.ParentAccounts) },
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Decimal column captioned "Charges Amt", mapped to OpeningBalance in MstLedgerGeneral. It
    /// sets neither IsReadOnly nor IsRequired.
    /// </summary>
    public struct DALDEFENCharges
    {
        public TransColumnPropertiesData colData;

        public DALDEFENCharges(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.Charges.ToString(),
                Caption = "Charges Amt",
                DataType = FDataTypes.FDecimal.ToString(),
                TableName = FTables.MstLedgerGeneral.ToString(),
                TableColumnName = FTableColumns.OpeningBalance.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Required ledger column captioned "Bank A/C", tagged with the BankAccounts group and mapped
    /// to EmployeeCardBackImage in UserProfileEmployees.
    /// </summary>
    public struct EHACSCardAccount
    {
        public TransColumnPropertiesData colData;

        public EHACSCardAccount(int position, string address)
        {
            // The Id and Name of the MstType come from MstTypeGroups.BankAccounts through
            // Convert.ToInt64 and Enum.GetName, as in the other ledger descriptors.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.CSCardAccount.ToString(),
                Caption = "Bank A/C",
                DataType = FDataTypes.FLedger.ToString(),
                IsRequired = true,
                TableName = FTables.UserProfileEmployees.ToString(),
                TableColumnName = FTableColumns.EmployeeCardBackImage.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BankAccounts), Name = Enum.GetName(typeof(MstTypeGroups), MstTypeGroups.BankAccounts) },
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Decimal column captioned "Rec Amt" that is both read-only and required, mapped to
    /// OpeningBalAuthorisedUserId in MstLedgerGeneral.
    /// </summary>
    public struct EHACSBalanceTotal
    {
        public TransColumnPropertiesData colData;

        public EHACSBalanceTotal(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.CSBalanceTotal.ToString(),
                Caption = "Rec Amt",
                DataType = FDataTypes.FDecimal.ToString(),
                IsReadOnly = true,
                IsRequired = true,
                TableName = FTables.MstLedgerGeneral.ToString(),
                TableColumnName = FTableColumns.OpeningBalAuthorisedUserId.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only, required string column captioned "Pending VNoDate" at width 150, with no table
    /// mapping. Its DataType is FString, not FDate.
    /// </summary>
    public struct DALDEFENStrDate
    {
        public TransColumnPropertiesData colData;

        public DALDEFENStrDate(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.StrDate.ToString(),
                Caption = "Pending VNoDate",
                DataType = FDataTypes.FString.ToString(),
                IsRequired = true,
                IsReadOnly = true,
                Width = 150,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only, required decimal column named by CSPendingBalance and captioned "PendingBalance".
    /// It has no table mapping and differs from DALDEFENPendingBalance in name, caption, width and
    /// required flag.
    /// </summary>
    public struct EHAROPendingBalance
    {
        public TransColumnPropertiesData colData;

        public EHAROPendingBalance(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.CSPendingBalance.ToString(),
                Caption = "PendingBalance",
                DataType = FDataTypes.FDecimal.ToString(),
                Width = 150,
                IsReadOnly = true,
                IsRequired = true,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only string column captioned "Remarks" at width 150, with no table mapping and no
    /// required flag.
    /// </summary>
    public struct EHARORemarks
    {
        public TransColumnPropertiesData colData;

        public EHARORemarks(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.RORemarks.ToString(),
                Caption = "Remarks",
                DataType = FDataTypes.FString.ToString(),
                Width = 150,
                IsReadOnly = true,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Required boolean column captioned "Settled" at width 150. It leaves IsReadOnly unset and has
    /// no table mapping.
    /// </summary>
    public struct DALDEFENSettled
    {
        public TransColumnPropertiesData colData;

        public DALDEFENSettled(int position, string address)
        {
            // DataType is FBool, the only boolean column in the file.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.Settled.ToString(),
                Caption = "Settled",
                DataType = FDataTypes.FBool.ToString(),
                Width = 150,
                IsRequired = true,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Column typed FGridButtons and captioned "Clear". It sets no width, no read-only flag and no
    /// table mapping.
    /// </summary>
    public struct ExClear
    {
        public TransColumnPropertiesData colData;

        public ExClear(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExClear.ToString(),
                Caption = "Clear",
                DataType = FDataTypes.FGridButtons.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only integer column captioned "Iss Qty" at width 80, with no table mapping.
    /// </summary>
    public struct ExIssuedQty
    {
        public TransColumnPropertiesData colData;
        public ExIssuedQty(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExIssuedQty.ToString(),
                DataType = FDataTypes.FInt.ToString(),
                Position = position,
                Address = address,
                Caption = "Iss Qty",
                Width = 80,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Read-only integer column captioned "Ret Qty" at width 80. It differs from ExIssuedQty only
    /// in its name and caption.
    /// </summary>
    public struct ExReturnQty
    {
        public TransColumnPropertiesData colData;
        public ExReturnQty(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExReturnQty.ToString(),
                DataType = FDataTypes.FInt.ToString(),
                Position = position,
                Address = address,
                Caption = "Ret Qty",
                Width = 80,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Read-only column captioned "Bill Date" that holds the date as FString rather than FDate, at
    /// width 100.
    /// </summary>
    public struct ExBillDate
    {
        public TransColumnPropertiesData colData;
        public ExBillDate(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExBillDate.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Position = position,
                Address = address,
                Caption = "Bill Date",
                IsReadOnly = true,
                Width = 100
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "Bill Value" at width 100.
    /// </summary>
    public struct ExBillValue
    {
        public TransColumnPropertiesData colData;

        public ExBillValue(int position, string address)
        {
            // FontWeight is given as the text "Bold". This is the only descriptor here that sets
            // FontWeight.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExBillValue.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Bill Value",
                IsReadOnly = true,
                Width = 100,
                FontWeight = "Bold"
            };
        }
    }

    /// <summary>
    /// Hidden, read-only string column mapped to FVchAdjAdv.
    /// </summary>
    public struct AgainstTransId
    {
        public TransColumnPropertiesData colData;

        public AgainstTransId(int position, string address)
        {
            // The column name comes from the enum member AgainstTransId, while the table column
            // comes from AgainstTranId. Each text is whatever its own member prints as.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.AgainstTransId.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                TableName = FTables.FVchAdjAdv.ToString(),
                TableColumnName = FTableColumns.AgainstTranId.ToString()
            };
        }
    }

    /// <summary>
    /// Editable string column captioned "Narration" at width 100, mapped to DescOne in
    /// ItemTransDetails.
    /// </summary>
    public struct ExNarration
    {
        public TransColumnPropertiesData colData;

        public ExNarration(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExNarration.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Position = position,
                Address = address,
                Caption = "Narration",
                Width = 100,
                TableName = FTables.ItemTransDetails.ToString(),
                TableColumnName = FTableColumns.DescOne.ToString()
            };
        }
    }


    /// <summary>
    /// Read-only FGridButtons column named by DALDEFENColNames.DALDEFEN, with no caption and no
    /// width. ExClear, by contrast, adds a caption and leaves IsReadOnly unset.
    /// </summary>
    public struct DALDEFEN
    {
        public TransColumnPropertiesData colData;

        public DALDEFEN(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.DALDEFEN.ToString(),
                DataType = FDataTypes.FGridButtons.ToString(),
                IsReadOnly = true,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only product column captioned "Product" at width 200, tagged with the Products group
    /// and mapped to ProductId in ItemTransDetails.
    /// </summary>
    public struct ExProduct
    {
        public TransColumnPropertiesData colData;

        public ExProduct(int position, string address)
        {
            // The MstType Id is the numeric value of MstTypeGroups.Products, and its Name is that
            // member's name.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.ProductId.ToString(),
                DataType = FDataTypes.FBBarcodes.ToString(),
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.Products),
                    Name = Enum.GetName(typeof(MstTypeGroups), MstTypeGroups.Products)
                },
                Caption = "Product",
                Width = 200,
                IsReadOnly = true,
                TableName = FTables.ItemTransDetails.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Editable, required integer quantity column. Its table mapping is chosen by the caller
    /// instead of being fixed.
    /// </summary>
    public struct ExQty
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// Parameter order is position, table, tablecol, address, with address last, unlike the
        /// other constructors. table and tablecol go into TableName and TableColumnName unchecked,
        /// so passing null stores null there.
        /// </summary>
        public ExQty(int position, string table, string tablecol, string address)
        {
            // IsReadOnly is set to false explicitly, which no other descriptor in this file does.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExQty.ToString(),
                DataType = FDataTypes.FInt.ToString(),
                Position = position,
                Address = address,
                Caption = "Qty",
                Width = 70,
                IsReadOnly = false,
                IsRequired = true,
                TableName = table,
                TableColumnName = tablecol
            };
        }
    }

    /// <summary>
    /// Read-only string BBarcodes column captioned "Barcodes", whose width is set by the caller.
    /// </summary>
    public struct ExBarcodes
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// width is a double stored in Width as given. Every other descriptor here uses a fixed
        /// whole-number width or none at all.
        /// </summary>
        public ExBarcodes(int position, double width, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.BBarcodes.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Position = position,
                Address = address,
                Caption = "Barcodes",
                Width = width,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// For the same arguments, this builds colData with the same settings as ExBarcodes, field for
    /// field.
    /// </summary>
    public struct ExCompBarcodes
    {
        public TransColumnPropertiesData colData;

        public ExCompBarcodes(int position, double width, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.BBarcodes.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Position = position,
                Address = address,
                Caption = "Barcodes",
                Width = width,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// String column captioned "Bill No" at width 150. It leaves IsReadOnly unset and disables the
    /// Enter key.
    /// </summary>
    public struct ExBillNo
    {
        public TransColumnPropertiesData colData;

        public ExBillNo(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExBillNo.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Position = position,
                Address = address,
                Caption = "Bill No",
                DisableEnterKey = true,
                Width = 150
            };
        }
    }

    /// <summary>
    /// Hidden, read-only decimal column captioned "NLC", mapped to BeforeTaxUnitCost in
    /// ItemTransDetails.
    /// </summary>
    public struct ExNLC
    {
        public TransColumnPropertiesData colData;

        public ExNLC(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExNLC.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "NLC",
                Width = 100,
                IsReadOnly = true,
                IsHidden = true,
                TableName = FTables.ItemTransDetails.ToString(),
                TableColumnName = FTableColumns.BeforeTaxUnitCost.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "Rate", mapped to UnitBeforeDiscount in ItemTransDetails.
    /// </summary>
    public struct ExRate
    {
        public TransColumnPropertiesData colData;

        public ExRate(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExRate.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Rate",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ItemTransDetails.ToString(),
                TableColumnName = FTableColumns.UnitBeforeDiscount.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "Gross" at width 100, with no table mapping.
    /// </summary>
    public struct ExGross
    {
        public TransColumnPropertiesData colData;

        public ExGross(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExGross.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Gross",
                Width = 100,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "MRP", mapped to CostBeforeTax in ItemTransDetails.
    /// </summary>
    public struct ExMRP
    {
        public TransColumnPropertiesData colData;

        public ExMRP(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExMRP.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "MRP",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ItemTransDetails.ToString(),
                TableColumnName = FTableColumns.CostBeforeTax.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only column captioned "Disc Rate", mapped to DiscountAmount in ItemTransDetails.
    /// </summary>
    public struct ExDiscRate
    {
        public TransColumnPropertiesData colData;

        public ExDiscRate(int position, string address)
        {
            // The rate columns here (discount, CGST, SGST and IGST) are typed FDouble. Their
            // matching amount columns use FDecimal.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExDiscRate.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Caption = "Disc Rate",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ItemTransDetails.ToString(),
                TableColumnName = FTableColumns.DiscountAmount.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "Disc", mapped to DiscountValue in ItemTransDetails.
    /// ExDiscRate maps to DiscountAmount in the same table.
    /// </summary>
    public struct ExDisc
    {
        public TransColumnPropertiesData colData;

        public ExDisc(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExDisc.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Disc",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ItemTransDetails.ToString(),
                TableColumnName = FTableColumns.DiscountValue.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "GMD" at width 100, with no table mapping.
    /// </summary>
    public struct ExGMD
    {
        public TransColumnPropertiesData colData;

        public ExGMD(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExGMD.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "GMD",
                Width = 100,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "AV", mapped to IsFreeOnCredit in ItemTransDetails.
    /// </summary>
    public struct ExAV
    {
        public TransColumnPropertiesData colData;

        public ExAV(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExAV.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "AV",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ItemTransDetails.ToString(),
                TableColumnName = FTableColumns.IsFreeOnCredit.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only FDouble column captioned "CGSTRate", mapped to CGSTRate in ItemTransDetails. The
    /// matching amount column, ExCGST, has no mapping.
    /// </summary>
    public struct ExCGSTRate
    {
        public TransColumnPropertiesData colData;

        public ExCGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExCGSTRate.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Caption = "CGSTRate",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ItemTransDetails.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "CGST" at width 100, with no table mapping.
    /// </summary>
    public struct ExCGST
    {
        public TransColumnPropertiesData colData;

        public ExCGST(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExCGST.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "CGST",
                Width = 100,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Read-only FDouble column captioned "SGSTRate", mapped to SGSTRate in ItemTransDetails.
    /// </summary>
    public struct ExSGSTRate
    {
        public TransColumnPropertiesData colData;

        public ExSGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExSGSTRate.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Caption = "SGSTRate",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ItemTransDetails.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString()
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "SGST" at width 100, with no table mapping.
    /// </summary>
    public struct ExSGST
    {
        public TransColumnPropertiesData colData;

        public ExSGST(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExSGST.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "SGST",
                Width = 100,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Hidden, read-only FDouble column captioned "IGSTRate", mapped to IGSTRate in
    /// ItemTransDetails. The IGST pair is hidden, while the CGST and SGST pairs leave IsHidden
    /// unset.
    /// </summary>
    public struct ExIGSTRate
    {
        public TransColumnPropertiesData colData;

        public ExIGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExIGSTRate.ToString(),
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Caption = "IGSTRate",
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.ItemTransDetails.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString()
            };
        }
    }

    /// <summary>
    /// Hidden, read-only decimal column captioned "IGST" at width 100, with no table mapping.
    /// </summary>
    public struct ExIGST
    {
        public TransColumnPropertiesData colData;

        public ExIGST(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExIGST.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "IGST",
                Width = 100,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Read-only decimal column captioned "Net" at width 100, with no table mapping.
    /// </summary>
    public struct ExNet
    {
        public TransColumnPropertiesData colData;

        public ExNet(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExNet.ToString(),
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "Net",
                Width = 100,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Same settings as ExProduct, including the Products MstType, except that it sets no TableName
    /// or TableColumnName.
    /// </summary>
    public struct ExCompProduct
    {
        public TransColumnPropertiesData colData;

        public ExCompProduct(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.ProductId.ToString(),
                DataType = FDataTypes.FBBarcodes.ToString(),
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.Products),
                    Name = Enum.GetName(typeof(MstTypeGroups), MstTypeGroups.Products)
                },
                Caption = "Product",
                Width = 200,
                IsReadOnly = true,
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
    /// Read-only column captioned "Composite Product" at width 200, mapped to CompositeProductId in
    /// EmpWorkPlacesForPi.
    /// </summary>
    public struct ExCompositeProduct
    {
        public TransColumnPropertiesData colData;

        public ExCompositeProduct(int position, string address)
        {
            // The table pair comes from FTables and FTableColumns. DALDEFENCompositeProduct takes
            // its pair from the DALDEFEN enums and points at FCompositeProducts.
            colData = new TransColumnPropertiesData
            {
                ColumnName = DALDEFENColNames.ExCompositeProduct.ToString(),
                Caption = "Composite Product",
                DataType = FDataTypes.FBBarcodes.ToString(),
                IsReadOnly = true,
                Width = 200,
                Position = position,
                Address = address,
                TableName = FTables.EmpWorkPlacesForPi.ToString(),
                TableColumnName = FTableColumns.CompositeProductId.ToString()
            };
        }
    }

}
