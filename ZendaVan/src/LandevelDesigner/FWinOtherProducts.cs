/*
 * Defines eleven structs, one per grid column, that each fill a TransColumnPropertiesData. Calling
 * a constructor with a position and an address puts a new description in colData. Only those two
 * arguments vary: the name, caption, data type, width and flags are fixed here. Each column name
 * is the FCols member name returned by ToString, so renaming a member renames its column. None of
 * these structs set a table binding or an edit category, unlike FDiscRate and its siblings built
 * from FColumnNames. Rate columns are typed FDecimal and amount columns FDouble, and every CGST,
 * SGST and IGST column is flagged hidden and read-only.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Along with FIWOPDisc, this is one of the two columns in this group that sets neither
    /// IsHidden nor IsReadOnly.
    /// </summary>
    public struct FIWOPDiscRate
    {
        /// <summary>
        /// Holds the column description. A struct created as new FIWOPDiscRate() with no arguments
        /// skips the constructor below and leaves this field at its default value.
        /// </summary>
        public TransColumnPropertiesData colData;
        public FIWOPDiscRate(int position, string address)
        {
            // For any position and address, ColumnName becomes the text "DiscRate", because
            // ToString on an enum value returns its member name.
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.DiscRate.ToString(),
                Caption = "Disc Rate",
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// The discount amount column is typed FDouble, while the rate above it is FDecimal. Both use
    /// width 100.
    /// </summary>
    public struct FIWOPDisc
    {
        public TransColumnPropertiesData colData;
        public FIWOPDisc(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.Disc.ToString(),
                Caption = "Disc",
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Width = 100.0
            };
        }
    }
    /// <summary>
    /// This amount column has no caption beyond its name and is both hidden and read-only. It takes
    /// width 110, the width this group gives to amounts, against 100 for rates, Disc and AV.
    /// </summary>
    public struct FIWOPGMD
    {
        public TransColumnPropertiesData colData;
        public FIWOPGMD(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.GMD.ToString(),
                Caption = "GMD",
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
    /// AV is read-only but not hidden, unlike GMD and the tax amounts, so it stays visible without
    /// accepting edits.
    /// </summary>
    public struct FIWOPAV
    {
        public TransColumnPropertiesData colData;
        public FIWOPAV(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.AV.ToString(),
                Caption = "AV",
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// The CGST, SGST and IGST rate structs differ only in name and caption. Each is FDecimal,
    /// width 100, hidden and read-only.
    /// </summary>
    public struct FIWOPCGSTRate
    {
        public TransColumnPropertiesData colData;
        public FIWOPCGSTRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.CGSTRate.ToString(),
                Caption = "CGST Rate",
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// The three tax amount structs match in the same way. Each is FDouble, width 110, hidden and
    /// read-only.
    /// </summary>
    public struct FIWOPCGST
    {
        public TransColumnPropertiesData colData;
        public FIWOPCGST(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.CGST.ToString(),
                Caption = "CGST",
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
    /// Follows the same rate pattern as FIWOPCGSTRate, with the SGSTRate member name.
    /// </summary>
    public struct FIWOPSGSTRate
    {
        public TransColumnPropertiesData colData;
        public FIWOPSGSTRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.SGSTRate.ToString(),
                Caption = "SGST Rate",
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// Follows the same amount pattern as FIWOPCGST.
    /// </summary>
    public struct FIWOPSGST
    {
        public TransColumnPropertiesData colData;
        public FIWOPSGST(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.SGST.ToString(),
                Caption = "SGST",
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
    /// Follows the same rate pattern as FIWOPCGSTRate, with the IGSTRate member name.
    /// </summary>
    public struct FIWOPIGSTRate
    {
        public TransColumnPropertiesData colData;
        public FIWOPIGSTRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.IGSTRate.ToString(),
                Caption = "IGST Rate",
                DataType = FDataTypes.FDecimal.ToString(),
                Position = position,
                Address = address,
                Width = 100.0,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// Follows the same amount pattern as FIWOPCGST.
    /// </summary>
    public struct FIWOPIGST
    {
        public TransColumnPropertiesData colData;
        public FIWOPIGST(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.IGST.ToString(),
                Caption = "IGST",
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
    /// Like AV, the net column is visible but read-only. It uses the wider amount width of 110.
    /// </summary>
    public struct FIWOPNet
    {
        public TransColumnPropertiesData colData;
        public FIWOPNet(int position, string address)
        {
            this.colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.Net.ToString(),
                Caption = "Net",
                DataType = FDataTypes.FDouble.ToString(),
                Position = position,
                Address = address,
                Width = 110.0,
                IsReadOnly = true
            };
        }
    }
}
