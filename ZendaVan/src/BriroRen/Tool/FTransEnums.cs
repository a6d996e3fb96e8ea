/*
 * Builds column descriptors for a settings grid whose rows hold display settings: colors, fonts,
 * sizes, window size and an address. Each struct holds one TransColumnPropertiesData in colData,
 * and its constructor fills it from the caller's position and address plus fixed values.
 * ColumnName and DataType come from enum member names through ToString, so renaming an FConfigCols
 * or FDataTypes member changes the stored string. Callers construct a struct and then read
 * colData; the structs share no state and need no call order.
 */
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.FusilEnums;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
	/// ForeGround
	/// </summary>
	public struct FHForeground
    {
        /// <summary>
        /// Public and writable, so a caller can adjust the descriptor after construction; every
        /// struct below exposes it the same way.
        /// </summary>
        public TransColumnPropertiesData colData;
        /// <summary>
        /// The only constructor here that sets MstTypeGroup; its Id is the numeric value of
        /// MstTypeGroups.ColorTag, which Convert.ToInt64 widens to a long.
        /// </summary>
        public FHForeground(int position, string address)
        {
            // With FConfigCols.Foreground, ColumnName becomes the text "Foreground" and DataType
            // becomes "Text2"; position and address pass through unchanged.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Foreground.ToString(),
                DataType = FDataTypes.Text2.ToString(),
                MstTypeGroup = new MstType { Id = System.Convert.ToInt64(MstTypeGroups.ColorTag) },
                Caption = "Fore ground",
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
	/// BackGround
	/// </summary>
	public struct FHBackground
    {
        public TransColumnPropertiesData colData;
        public FHBackground(int position, string address)
        {
            // Same shape as the foreground column, but MstTypeGroup is not set here, so it keeps
            // whatever TransColumnPropertiesData gives it by default.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Background.ToString(),
                DataType = FDataTypes.Text2.ToString(),
                Caption = "Back ground",
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
	/// FontSize
	/// </summary>
	public struct FHFontSize
    {
        public TransColumnPropertiesData colData;
        public FHFontSize(int position, string address)
        {
            // Width is fixed at 60 here, while the font style and font type columns leave it
            // unset.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.FontSize.ToString(),
                DataType = FDataTypes.Text2.ToString(),
                Caption = "Font Size",
                Position = position,
                Address = address,
                Width = 60
            };
        }
    }

    /// <summary>
	/// FontStyle
	/// </summary>
	public struct FHFontStyle
    {
        public TransColumnPropertiesData colData;
        public FHFontStyle(int position, string address)
        {
            // Text2 column with only the common fields: name, type, caption, position and address.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.FontStyle.ToString(),
                DataType = FDataTypes.Text2.ToString(),
                Caption = "Font Style",
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
	/// FontType
	/// </summary>
	public struct FHFontType
    {
        public TransColumnPropertiesData colData;
        public FHFontType(int position, string address)
        {
            // Text2 column with only the common fields, like the font style column.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.FontType.ToString(),
                DataType = FDataTypes.Text2.ToString(),
                Caption = "Font Type",
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
	/// Address
	/// </summary>
	public struct FHAddress
    {
        public TransColumnPropertiesData colData;
        public FHAddress(int position, string address)
        {
            // The caption "Tab Name" differs from the column name "Address", the type is Text
            // rather than Text2, and IsReadOnly makes the column display-only.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Address.ToString(),
                Caption = "Tab Name",
                DataType = FDataTypes.Text.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                Width = 60
            };
        }
    }

    /// <summary>
	/// Height
	/// </summary>
	public struct FHHeight
    {
        public TransColumnPropertiesData colData;
        public FHHeight(int position, string address)
        {
            // Integer type, so cells in this column hold whole numbers rather than text.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Height.ToString(),
                Caption = "Height",
                DataType = FDataTypes.Integer.ToString(),
                Position = position,
                Address = address,
                Width = 60
            };
        }
    }

    /// <summary>
	/// Width
	/// </summary>
	public struct FHWidth
    {
        public TransColumnPropertiesData colData;
        public FHWidth(int position, string address)
        {
            // Two different widths meet here: ColumnName is the text "Width", while the Width
            // property of 60 sets how wide the column is drawn.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.Width.ToString(),
                Caption = "Width",
                DataType = FDataTypes.Integer.ToString(),
                Position = position,
                Address = address,
                Width = 60
            };
        }
    }

    /// <summary>
	/// WindowHeight
	/// </summary>
	public struct FHWindowHeight
    {
        public TransColumnPropertiesData colData;
        public FHWindowHeight(int position, string address)
        {
            // No Width is set, so the column keeps the default width from
            // TransColumnPropertiesData, unlike the Height and Width columns.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.WindowHeight.ToString(),
                Caption = "Win Height",
                DataType = FDataTypes.Integer.ToString(),
                Position = position,
                Address = address
            };
        }
    }

    /// <summary>
	/// WindowWidth
	/// </summary>
	public struct FHWindowWidth
    {
        public TransColumnPropertiesData colData;
        public FHWindowWidth(int position, string address)
        {
            // Integer column with the default width, like the window height column.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FConfigCols.WindowWidth.ToString(),
                Caption = "Win Width",
                DataType = FDataTypes.Integer.ToString(),
                Position = position,
                Address = address
            };
        }
    }
}
