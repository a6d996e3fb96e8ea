/*
 * Builds ready-made grid column definitions: each struct's constructor fills a
 * TransColumnPropertiesData with a fixed column name, data type, caption and layout, and takes
 * only the position, address and, for some, read-only, required or hidden flags from the caller.
 * Column names come from enum ToString, so each name is the enum member's identifier, and data
 * types are stored the same way as text. The structs share no state, so callers can build them in
 * any order. The caller chooses each column's position and address and keeps them consistent.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZensaTro.Transactions
{
    #region Common

    /// <summary>
    /// Editable decimal column captioned "P Rate"; only its visibility is left to the caller.
    /// </summary>
    public struct SMPRateForAS
    {
        public TransColumnPropertiesData colData;

        public SMPRateForAS(int position, string address, bool isHidden)
        {
            // IsReadOnly is set to false here rather than left unset, so the column stays editable
            // whatever else the caller passes.
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.PRate.ToString(),
                DataType = FDataTypes.SMDecimal.ToString(),
                Position = position,
                Address = address,
                Caption = "P Rate",
                Width = 100,
                IsHidden = isHidden,
                IsReadOnly = false
            };
        }
    }

    /// <summary>
    /// Hidden integer column that ties the value to the Executives master group but, unlike
    /// SMExecutiveId, names no TableName or TableColumnName.
    /// </summary>
    public struct SMHExecutiveId
    {
        public TransColumnPropertiesData colData;

        public SMHExecutiveId(int position, string address)
        {
            // Convert.ToInt64 turns the Executives enum member into its underlying numeric value,
            // which becomes the id of the MstType used as the lookup group.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.HExecutiveId.ToString(),
                Caption = "Executive",
                DataType = FDataTypes.FInt.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Executives) },
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Same hidden Executive lookup as SMHExecutiveId, but mapped to a backing table and column.
    /// </summary>
    public struct SMExecutiveId
    {
        public TransColumnPropertiesData colData;

        public SMExecutiveId(int position, string address)
        {
            // TableName and TableColumnName point the column at the ExecutiveID column of the
            // MstProducts table. These are the only two settings that differ from SMHExecutiveId.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.ExecutiveId.ToString(),
                Caption = "Executive",
                DataType = FDataTypes.FInt.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Executives) },
                TableName = ZendaVan.BriroRen.Helpers.FTables.MstProducts.ToString(),
                TableColumnName = ZendaVan.BriroRen.Helpers.FTableColumns.ExecutiveID.ToString(),
                Position = position,
                Address = address,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// Visible boolean column captioned "Select".
    /// </summary>
    public struct SMSelect
    {
        public TransColumnPropertiesData colData;
        public SMSelect(int position, string address)
        {
            // DoNotEnableHeaderCheckBox is set to true for this column, and no other struct here
            // sets it. IsHidden is left unset, unlike the other boolean columns here.
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.Select.ToString(),
                DataType = FDataTypes.FBoolean.ToString(),
                Position = position,
                Address = address,
                Caption = "Select",
                DoNotEnableHeaderCheckBox = true
            };
        }
    }

    /// <summary>
    /// Hidden boolean column whose tooltip carries its full meaning, since no caption is set.
    /// </summary>
    public struct SMDoNotAppendQty
    {
        public TransColumnPropertiesData colData;
        public SMDoNotAppendQty(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.DNAQWS.ToString(),
                DataType = FDataTypes.FBoolean.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                ToolTip = "DoNot Append Qty While Scanning"
            };
        }
    }

    /// <summary>
    /// Decimal column captioned "RSP", 100 wide, whose editability is decided by the caller.
    /// </summary>
    public struct SMPVRSP
	{
		public TransColumnPropertiesData colData;

        public SMPVRSP(int position, string address, bool isReadOnly)
        {
			// The column is bound to the RSP column of SMTables.SMProducts, while SMExecutiveId
			// binds to FTables.MstProducts, so the two use different table enums.
			colData = new TransColumnPropertiesData
			{
				ColumnName = FCols.PVRSP.ToString(),
				Caption = "RSP",
				DataType = FDataTypes.SMDecimal.ToString(),
                TableName = SMTables.SMProducts.ToString(),
                TableColumnName = ZendaVan.BriroRen.Helpers.FTableColumns.RSP.ToString(),
                IsReadOnly = isReadOnly,
				Position = position,
				Address = address,
                Width = 100
			};
		}
	}

    /// <summary>
    /// Hidden boolean column with a "Generate PLU" tooltip; like SMDoNotAppendQty it sets no
    /// caption.
    /// </summary>
    public struct SMGeneratePLU
    {
        public TransColumnPropertiesData colData;
        public SMGeneratePLU(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.GP.ToString(),
                DataType = FDataTypes.FBoolean.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                ToolTip = "Generate PLU"
            };
        }
    }

    #endregion

    #region Additional Columns

    /// <summary>
    /// SMProduct and the three structs after it share one layout: a required string column 190 wide
    /// with Enter disabled. They differ only in column name and caption.
    /// </summary>
    public struct SMProduct
    {
        public TransColumnPropertiesData colData;
        public SMProduct(int position, string address)
        {
            // The caption embeds a shortcut label; nothing in this constructor binds that key, so
            // changing the text does not change any key handling.
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.Product.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Caption = "Product(Alt+I)",
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 190,
                DisableEnterKey = true
			};
        }
    }

    /// <summary>
    /// Required code column, named from FCols rather than SMColsNames like its sibling columns.
    /// </summary>
    public struct SMProductCode
    {
        public TransColumnPropertiesData colData;
        public SMProductCode(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.ProductCode.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Caption = "Code(Alt+D)",
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 190,
                DisableEnterKey = true
			};
        }
    }

    /// <summary>
    /// Required string column captioned "EAN(Alt+E)", built with the same settings as SMProduct.
    /// </summary>
    public struct SMProductEAN
    {
        public TransColumnPropertiesData colData;
        public SMProductEAN(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.ProductEAN.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Caption = "EAN(Alt+E)",
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 190,
                DisableEnterKey = true
			};
        }
    }

    /// <summary>
    /// Required string column captioned "PLU(Alt+U)", built with the same settings as SMProduct.
    /// </summary>
    public struct SMProductPLU
    {
        public TransColumnPropertiesData colData;
        public SMProductPLU(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.ProductPLU.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Caption = "PLU(Alt+U)",
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 190,
                DisableEnterKey = true
			};
        }
    }

    /// <summary>
    /// SMCode and the two structs after it share one shape: a string column 120 wide with no
    /// caption, where the caller sets both read-only and required.
    /// </summary>
    public struct SMCode
    {
        public TransColumnPropertiesData colData;
        public SMCode(int position, string address, bool isReadOnly, bool isrequired)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.Code.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Position = position,
                Address = address,
                Width = 120,
                IsReadOnly = isReadOnly,
                IsRequired = isrequired
            };
        }
    }

    /// <summary>
    /// Same as SMCode except for the PLU column name.
    /// </summary>
    public struct SMPLU
    {
        public TransColumnPropertiesData colData;
        public SMPLU(int position, string address, bool isReadOnly, bool isrequired)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.PLU.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Position = position,
                Address = address,
                Width = 120,
                IsReadOnly = isReadOnly,
                IsRequired = isrequired
            };
        }
    }

    /// <summary>
    /// Same as SMCode except for the EAN column name; for example, passing isReadOnly true and
    /// isrequired false gives a locked, optional column.
    /// </summary>
    public struct SMEAN
    {
        public TransColumnPropertiesData colData;
        public SMEAN(int position, string address, bool isReadOnly, bool isrequired)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = SMColsNames.EAN.ToString(),
                DataType = FDataTypes.FString.ToString(),
                Position = position,
                Address = address,
                Width = 120,
                IsReadOnly = isReadOnly,
                IsRequired = isrequired
            };
        }
    }

    #endregion
}
