/*
 * Column descriptors for the scheme grids. Each struct wraps one TransColumnPropertiesData whose
 * ColumnName and DataType are the string names of SColNames and FDataTypes values. Each also sets
 * a caption and, for some columns, a width, a read-only flag or a required flag, while the caller
 * supplies the position and address. Each constructor call creates its own
 * TransColumnPropertiesData; copying a struct copies only the reference, so the copies share that
 * object. SchemesCols itself has only an empty constructor.
 */
using TalleTor;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System;

namespace ZendaVan.InfinitySchemes
{
    public class SchemesCols
    {
        /// <summary>
        /// Holds no state; the descriptors are the structs below.
        /// </summary>
        public SchemesCols()
        {
        }
    }

    /// <summary>
    /// Save, Clear, Branches, View, Edit and Update all follow this shape: a Bool data type with no
    /// width, read-only or required setting, so those keep TransColumnPropertiesData's defaults.
    /// </summary>
    public struct SchmSave
    {
        public TransColumnPropertiesData colData;
        /// <summary>
        /// C# requires a struct constructor to assign every field, and colData is the only one.
        /// Position and address are stored as given, with no check of range or format.
        /// </summary>
        public SchmSave(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.Save.ToString(),
                Caption = "Save",
                DataType = FDataTypes.Bool.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Bool-typed Clear column, same shape as Save.
    /// </summary>
    public struct SchmClear
    {
        public TransColumnPropertiesData colData;
        public SchmClear(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.Clear.ToString(),
                Caption = "Clear",
                DataType = FDataTypes.Bool.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// SchmBarcode and SchmBBarcode share the ColumnName Barcode. This one leaves the column
    /// editable, while SchmBBarcode sets IsReadOnly.
    /// </summary>
    public struct SchmBarcode
    {
        public TransColumnPropertiesData colData;
        public SchmBarcode(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.Barcode.ToString(),
                Caption = "Barcode",
                DataType = FDataTypes.NumericTextBox.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// From Date and To Date both use the DateTime data type. Their order on the grid comes only
    /// from the positions passed in.
    /// </summary>
    public struct SchmFromDate
    {
        public TransColumnPropertiesData colData;
        public SchmFromDate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.FromDate.ToString(),
                Caption = "From Date",
                DataType = FDataTypes.DateTime.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Closing date column, paired with SchmFromDate.
    /// </summary>
    public struct SchmToDate
    {
        public TransColumnPropertiesData colData;
        public SchmToDate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.ToDate.ToString(),
                Caption = "To Date",
                DataType = FDataTypes.DateTime.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// SchemePropertyType and SchemeType are the two ComboBox-typed columns. Neither descriptor
    /// names the items its combo lists.
    /// </summary>
    public struct SchemePropertyType
    {
        public TransColumnPropertiesData colData;
        public SchemePropertyType(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.SchemePropertyType.ToString(),
                Caption = "Scheme Property Type",
                DataType = FDataTypes.ComboBox.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// ComboBox column for the scheme type.
    /// </summary>
    public struct SchemeType
    {
        public TransColumnPropertiesData colData;
        public SchemeType(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.SchemeType.ToString(),
                Caption = "Scheme Type",
                DataType = FDataTypes.ComboBox.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Branches is a Bool column like Save, not a list of branches.
    /// </summary>
    public struct SchmBranches
    {
        public TransColumnPropertiesData colData;
        public SchmBranches(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.Branches.ToString(),
                Caption = "Branches",
                DataType = FDataTypes.Bool.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Bool-typed View column.
    /// </summary>
    public struct SchmView
    {
        public TransColumnPropertiesData colData;
        public SchmView(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.View.ToString(),
                Caption = "View",
                DataType = FDataTypes.Bool.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Bool-typed Edit column.
    /// </summary>
    public struct SchmEdit
    {
        public TransColumnPropertiesData colData;
        public SchmEdit(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.Edit.ToString(),
                Caption = "Edit",
                DataType = FDataTypes.Bool.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Bool-typed Update column.
    /// </summary>
    public struct SchmUpdate
    {
        public TransColumnPropertiesData colData;
        public SchmUpdate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.Update.ToString(),
                Caption = "Update",
                DataType = FDataTypes.Bool.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Product and FreeProduct are the only required columns and the only ones given a
    /// MstTypeGroup. That group is SchemeOffers, with the enum's numeric value as Id and its name
    /// as Name. Both columns are 190 wide, the widest set here.
    /// </summary>
    public struct SchmProduct
    {
        public TransColumnPropertiesData colData;
        public SchmProduct(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.Product.ToString(),
                DataType = FDataTypes.ComboBoxProduct.ToString(),
                MstTypeGroup = new PrivoLia.MstType() { Id = Convert.ToInt64(MstTypeGroups.SchemeOffers), Name = MstTypeGroups.SchemeOffers.ToString() },
                Caption = "Product",
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 190
            };
        }
    }
    /// <summary>
    /// Read-only twin of SchmBarcode under the same Barcode column name.
    /// </summary>
    public struct SchmBBarcode
    {
        public TransColumnPropertiesData colData;
        public SchmBBarcode(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.Barcode.ToString(),
                Caption = "Barcode",
                IsReadOnly = true,
                DataType = FDataTypes.NumericTextBox.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Sales Rate is a TextBox column 100 wide, and read-only.
    /// </summary>
    public struct SchmSalesRate
    {
        public TransColumnPropertiesData colData;
        public SchmSalesRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.SalesRate.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "Sales Rate",
                Position = position,
                Address = address,
                Width = 100,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// Qty and FreeQty use the Decimal data type and width 60, the narrowest width set in this
    /// file.
    /// </summary>
    public struct SchmQty
    {
        public TransColumnPropertiesData colData;
        public SchmQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.Qty.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Caption = "Qty",
                Position = position,
                Address = address,
                Width = 60,
            };
        }
    }
    /// <summary>
    /// Same Product is the only column here with the Switch data type.
    /// </summary>
    public struct SchmSameProduct
    {
        public TransColumnPropertiesData colData;
        public SchmSameProduct(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.SameProduct.ToString(),
                Caption = "Same Product",
                DataType = FDataTypes.Switch.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Free Product mirrors SchmProduct: ComboBoxProduct type, SchemeOffers group, required and 190
    /// wide.
    /// </summary>
    public struct SchmFreeProduct
    {
        public TransColumnPropertiesData colData;
        public SchmFreeProduct(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.FreeProduct.ToString(),
                DataType = FDataTypes.ComboBoxProduct.ToString(),
                MstTypeGroup = new PrivoLia.MstType() { Id = Convert.ToInt64(MstTypeGroups.SchemeOffers), Name = MstTypeGroups.SchemeOffers.ToString() },
                Caption = "Free Product",
                Position = position,
                Address = address,
                IsRequired = true,
                Width = 190
            };
        }
    }
    /// <summary>
    /// Read-only barcode column for the free product, the counterpart of SchmBBarcode.
    /// </summary>
    public struct SchmBFreeBarcode
    {
        public TransColumnPropertiesData colData;
        public SchmBFreeBarcode(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.FreeBarcode.ToString(),
                Caption = "Free Barcode",
                IsReadOnly = true,
                DataType = FDataTypes.NumericTextBox.ToString(),
                Position = position,
                Address = address
            };
        }
    }
    /// <summary>
    /// Free Qty mirrors SchmQty: Decimal type and width 60.
    /// </summary>
    public struct SchmFreeQty
    {
        public TransColumnPropertiesData colData;
        public SchmFreeQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.FreeQty.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Caption = "Free Qty",
                Position = position,
                Address = address,
                Width = 60,
            };
        }
    }
    /// <summary>
    /// DiscRate is typed TextBox rather than Decimal, as SalesRate, FromRate and ToRate are, and it
    /// stays editable.
    /// </summary>
    public struct SchmDiscRate
    {
        public TransColumnPropertiesData colData;
        public SchmDiscRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.DiscRate.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "DiscRate",
                Position = position,
                Address = address,
                Width = 100,
            };
        }
    }
    /// <summary>
    /// Disc uses the Percent data type and is the only descriptor here that sets no Caption.
    /// </summary>
    public struct SchmDisc
    {
        public TransColumnPropertiesData colData;
        public SchmDisc(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.Disc.ToString(),
                DataType = FDataTypes.Percent.ToString(),
                Position = position,
                Address = address,
                Width = 100,
            };
        }
    }
    /// <summary>
    /// From Rate and To Rate are editable TextBox columns 100 wide. The descriptors carry no link
    /// between the two values.
    /// </summary>
    public struct SchmFromRate
    {
        public TransColumnPropertiesData colData;
        public SchmFromRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.FromRate.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "From Rate",
                Position = position,
                Address = address,
                Width = 100,
            };
        }
    }
    /// <summary>
    /// Upper rate column, paired with SchmFromRate.
    /// </summary>
    public struct SchmToRate
    {
        public TransColumnPropertiesData colData;
        public SchmToRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = SColNames.ToRate.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "To Rate",
                Position = position,
                Address = address,
                Width = 100,
            };
        }
    }
}
