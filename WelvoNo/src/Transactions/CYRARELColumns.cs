using TalleTor.DataModel;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Garment (CYRAREL) grid columns that the designs and screens add with their own argument
    /// forms: position and address, then read-only, then hidden (or a width). The column names
    /// are the ones the transaction code reads the values under.
    /// </summary>
    internal static class CYRARELColumn
    {
        internal static TransColumnPropertiesData Number(string name, string caption, int position, string address,
            bool isReadonly, bool isHidden, double width)
        {
            return new TransColumnPropertiesData()
            {
                ColumnName = name,
                DataType = FDataTypes.Number.ToString(),
                Position = position,
                Address = address,
                Caption = caption,
                Width = width,
                IsHidden = isHidden,
                IsReadOnly = isReadonly,
            };
        }
    }

    public struct CYRARELBarcodes
    {
        public TransColumnPropertiesData colData;
        public CYRARELBarcodes(int position, string address, bool isReadOnly, bool isRequired = false)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Barcodes.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                Width = 120,
                IsReadOnly = isReadOnly,
                IsRequired = isRequired
            };
        }
    }

    public struct RGFEFD
    {
        public TransColumnPropertiesData colData;
        public RGFEFD(int position, string address, bool isReadonly = false)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = CYRARELColNames.EFD.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                Position = position,
                Address = address,
                Caption = "EFD",
                IsReadOnly = isReadonly,
                Width = 120,
            };
        }
    }

    public struct RGFWSP
    {
        public TransColumnPropertiesData colData;
        public RGFWSP(int position, string address, bool isReadonly = false, bool isHidden = false)
        {
            colData = CYRARELColumn.Number(CYRARELColNames.WSP.ToString(), "WSP", position, address, isReadonly, isHidden, 120);
        }
    }

    public struct RGFRSPDiscRate
    {
        public TransColumnPropertiesData colData;
        public RGFRSPDiscRate(int position, string address, bool isReadonly, bool isHidden = false)
        {
            colData = CYRARELColumn.Number(CYRARELColNames.RSPDiscRate.ToString(), "RSP Disc Rate", position, address, isReadonly, isHidden, 120);
        }
        public RGFRSPDiscRate(int position, string address, bool isReadonly, double width)
        {
            colData = CYRARELColumn.Number(CYRARELColNames.RSPDiscRate.ToString(), "RSP Disc Rate", position, address, isReadonly, false, width);
        }
    }

    public struct RGFPCost
    {
        public TransColumnPropertiesData colData;
        public RGFPCost(int position, string address, bool isReadonly, bool isHidden)
        {
            colData = CYRARELColumn.Number(CYRARELColNames.PCost.ToString(), "P Cost", position, address, isReadonly, isHidden, 100);
        }
    }

    public struct RGFPRate
    {
        public TransColumnPropertiesData colData;
        public RGFPRate(int position, string address, bool isReadonly, bool isHidden)
        {
            colData = CYRARELColumn.Number(FCols.PRate.ToString(), "P Rate", position, address, isReadonly, isHidden, 100);
        }
    }

    public struct RGFPRateForAS
    {
        public TransColumnPropertiesData colData;
        public RGFPRateForAS(int position, string address)
        {
            colData = CYRARELColumn.Number(FCols.PRate.ToString(), "P Rate", position, address, false, false, 100);
        }
    }

    public struct RGFPDiscRate
    {
        public TransColumnPropertiesData colData;
        public RGFPDiscRate(int position, string address, bool isReadonly, bool isHidden)
        {
            colData = CYRARELColumn.Number(FCols.PDiscRate.ToString(), "P Disc Rate", position, address, isReadonly, isHidden, 100);
        }
    }

    public struct RGFPDisc
    {
        public TransColumnPropertiesData colData;
        public RGFPDisc(int position, string address, bool isReadonly, bool isHidden)
        {
            colData = CYRARELColumn.Number(FCols.PDisc.ToString(), "P Disc", position, address, isReadonly, isHidden, 100);
        }
    }

    public struct CYRARELDiscRate
    {
        public TransColumnPropertiesData colData;
        public CYRARELDiscRate(int position, string address, bool isReadonly, bool isHidden)
        {
            colData = CYRARELColumn.Number(FCols.DiscRate.ToString(), "Disc Rate", position, address, isReadonly, isHidden, 100);
        }
    }

    public struct CYRARELDisc
    {
        public TransColumnPropertiesData colData;
        public CYRARELDisc(int position, string address, bool isReadonly, bool isHidden)
        {
            colData = CYRARELColumn.Number(FCols.Disc.ToString(), "Disc", position, address, isReadonly, isHidden, 100);
        }
    }

    public struct CYRARELTokenRate
    {
        public TransColumnPropertiesData colData;
        public CYRARELTokenRate(int position, string address, bool isReadonly = false)
        {
            colData = CYRARELColumn.Number(CYRARELColNames.TokenRate.ToString(), "Token Rate", position, address, isReadonly, false, 100);
        }
        public CYRARELTokenRate(int position, string address, bool isReadonly, double width)
        {
            colData = CYRARELColumn.Number(CYRARELColNames.TokenRate.ToString(), "Token Rate", position, address, isReadonly, false, width);
        }
    }

    public struct CYRARELTokenAmt
    {
        public TransColumnPropertiesData colData;
        public CYRARELTokenAmt(int position, string address, bool isReadonly = false)
        {
            colData = CYRARELColumn.Number(CYRARELColNames.TokenAmt.ToString(), "Token Amt", position, address, isReadonly, false, 100);
        }
        public CYRARELTokenAmt(int position, string address, bool isReadonly, double width)
        {
            colData = CYRARELColumn.Number(CYRARELColNames.TokenAmt.ToString(), "Token Amt", position, address, isReadonly, false, width);
        }
    }

    public struct RGFSPAvlQty
    {
        public TransColumnPropertiesData colData;
        public RGFSPAvlQty(int position, string address)
        {
            colData = new TransColumnPropertiesData
            {
                ColumnName = CYRARELColNames.SPAvlQty.ToString(),
                DataType = FDataTypes.Balance.ToString(),
                Caption = "Avl Qty",
                Position = position,
                Address = address,
                Width = 80,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// The button that works out the token amount from the token rate (the add products window
    /// handles its click under the name TokenCalculate).
    /// </summary>
    public struct CYRARELTokenCalculate
    {
        public TransColumnPropertiesData colData;
        public CYRARELTokenCalculate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = "TokenCalculate",
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Calculate",
                Width = 100,
            };
        }
    }

    /// <summary>
    /// The button that opens the garment add products window (the purchase screen handles its click
    /// under the name GarmentsAdd).
    /// </summary>
    public struct RGFGRMNTAddProducts
    {
        public TransColumnPropertiesData colData;
        public RGFGRMNTAddProducts(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = "GarmentsAdd",
                DataType = FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                Caption = "Add",
                Width = 100,
            };
        }
    }
}
