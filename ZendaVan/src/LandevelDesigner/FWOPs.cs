/*
 * Holds seven column definitions, and each constructor fills colData from a position and an
 * address and fixes every other setting. The rate and discount-rate columns are small reals; the
 * gross, MRP, discount and CGST amounts are large reals, as is the CGST rate. Every one is 110
 * wide, and none sets a table mapping or edit category, so none names a stored column. Column
 * names come from FColumnNames members with an H prefix, even where the struct name says WOP.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// The rate column is visible and editable, named HRate and typed RealSmall.
    /// </summary>
    public struct FWOPRate
    {
        public TransColumnPropertiesData colData;
        public FWOPRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.HRate.ToString(),
                DataType = FDataTypes.RealSmall.ToString(),
                Caption = "Rate",
                Position = position,
                Address = address,
                Width = 110
            };
        }
    }

    /// <summary>
    /// The gross column is read-only but stays visible, unlike the hidden amount columns below.
    /// </summary>
    public struct FHGross
    {
        public TransColumnPropertiesData colData;
        public FHGross(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.HGross.ToString(),
                DataType = FDataTypes.RealLarge.ToString(),
                Caption = "Gross",
                Position = position,
                Address = address,
                Width = 110,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// The MRP column is hidden but not read-only, so hiding it alone does not mark it read-only.
    /// </summary>
    public struct FWOPMRP
    {
        public TransColumnPropertiesData colData;
        public FWOPMRP(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.HMRP.ToString(),
                DataType = FDataTypes.RealLarge.ToString(),
                Caption = "MRP",
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true
            };
        }
    }

    /// <summary>
    /// It has the same "Disc Rate" caption as FIDiscPercentage, but it is named HDiscRate and is
    /// visible.
    /// </summary>
    public struct FWOPDiscRate
    {
        public TransColumnPropertiesData colData;

        public FWOPDiscRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.HDiscRate.ToString(),
                DataType = FDataTypes.RealSmall.ToString(),
                Caption = "Disc Rate",
                Position = position,
                Address = address,
                Width = 110
            };
        }
    }

    /// <summary>
    /// The discount amount is hidden but not read-only. Caption comes last in the initializer,
    /// which makes no difference to the result.
    /// </summary>
    public struct FHWOPDisc
    {
        public TransColumnPropertiesData colData;
        public FHWOPDisc(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.HDisc.ToString(),
                DataType = FDataTypes.RealLarge.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                Caption = "Disc"
            };
        }
    }

    /// <summary>
    /// The CGST rate is both hidden and read-only, so it is set only outside this input.
    /// </summary>
    public struct FWOPCGSTRate
    {
        public TransColumnPropertiesData colData;

        public FWOPCGSTRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.HCGSTRate.ToString(),
                DataType = FDataTypes.RealSmall.ToString(),
                Caption = "CGST Rate",
                Position = position,
                Address = address,
                Width = 110,
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// The CGST amount carries the same flags as the CGST rate (hidden and read-only) but is typed
    /// RealLarge.
    /// </summary>
    public struct FHWOPCGST
    {
        public TransColumnPropertiesData colData;
        public FHWOPCGST(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.HCGST.ToString(),
                DataType = FDataTypes.RealLarge.ToString(),
                Position = position,
                Address = address,
                Width = 110,
                IsReadOnly = true,
                IsHidden = true,
                Caption = "CGST"
            };
        }
    }
}
