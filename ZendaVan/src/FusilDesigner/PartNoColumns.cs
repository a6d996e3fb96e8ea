/*
 * Builds column descriptions for form grids, one struct per column. Each struct's constructor
 * creates a new TransColumnPropertiesData, copies the caller's position and address into it, and
 * fills the rest with fixed values: column name, data type, caption, and sometimes width,
 * required, hidden or read-only flags. Callers construct the struct and then read its single
 * public colData field. The structs share no state, and no call order matters between them.
 * Columns backed by master data also get a MstType group whose Id is a MstTypeGroups member
 * converted to long.
 */
namespace ZendaVan.FusilDesigner
{
    using System;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.FusilEnums;
    using ZendaVan.BriroRen.Helpers;

    //Defines the properties of each column
    #region Operational forms

    #region Operational transaction

    #region Column properties

    public struct FIPartNo2
    {
        /// <summary>
        /// The struct's only field. It holds its default value if the struct is created with
        /// default(...) or the parameterless struct constructor, so build it with the constructor
        /// below before reading colData.
        /// </summary>
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Position and address pass straight through. isReadOnly is the only flag the caller
        /// chooses, while IsHidden is fixed to true, so this column is described as hidden whatever
        /// arguments are given.
        /// </summary>
        public FIPartNo2(int position, string address, bool isReadOnly)
        {
            this.colData = new TransColumnPropertiesData();
            // The name comes from FCols, whereas the BC structs below take theirs from
            // FColumnNames. For example, BCPartNo2 shows the same caption but uses a different
            // name source and no hidden flag.
            this.colData.ColumnName = FCols.PartNo2.ToString();
            this.colData.DataType = FDataTypes.String.ToString();
            // The caption is a literal, so renaming the FCols member changes ColumnName but not
            // what the user sees.
            this.colData.Caption = "PartNo2";
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.IsHidden = true;
            this.colData.Width = 100;
            this.colData.IsReadOnly = isReadOnly;
        }
    }

    #endregion

    #endregion

    #region Configurational form

    #region Column properties

    public struct BCProduct
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// No width or read-only choice is offered here; the caller controls only where the column
        /// sits (position) and what it binds to (address).
        /// </summary>
        public BCProduct(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCProduct.ToString();
            // MasterTypeSelector is used only for Product. Brand, Category, Sub Category, Type,
            // Size and the size-range columns use MasterTypeCoderTB instead.
            this.colData.DataType = FDataTypes.MasterTypeSelector.ToString();
            // Id and Name both come from the same MstTypeGroups member, one as a long value and
            // one as text, so changing that member keeps the two consistent.
            this.colData.MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Product), Name = MstTypeGroups.Product.ToString() };
            this.colData.Caption = "Product";
            this.colData.Width = 120;
            // Product is flagged required, and so are From Size and To Size. No other column in
            // this file sets IsRequired.
            this.colData.IsRequired = true;
            this.colData.Position = position;
            this.colData.Address = address;
        }
    }

    public struct BCBrand
    {
        public TransColumnPropertiesData colData;

        public BCBrand(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCBrand.ToString();
            // Brand, Category, Sub Category, Type and Size follow one pattern: a MasterTypeCoderTB
            // type, a MstTypeGroup built from the matching MstTypeGroups member, and width 120.
            // Between them only the group member and the caption change.
            this.colData.DataType = FDataTypes.MasterTypeCoderTB.ToString();
            this.colData.MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.BCBrand), Name = MstTypeGroups.BCBrand.ToString() };
            this.colData.Caption = "Brand";
            this.colData.Width = 120;
            this.colData.Position = position;
            this.colData.Address = address;
        }
    }

    public struct BCCategory
    {
        public TransColumnPropertiesData colData;

        public BCCategory(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCCategory.ToString();
            this.colData.DataType = FDataTypes.MasterTypeCoderTB.ToString();
            this.colData.MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.BCCategory), Name = MstTypeGroups.BCCategory.ToString() };
            this.colData.Caption = "Category";
            this.colData.Width = 120;
            this.colData.Position = position;
            this.colData.Address = address;
        }
    }

    public struct BCSubCategory
    {
        public TransColumnPropertiesData colData;

        public BCSubCategory(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCSubCategory.ToString();
            this.colData.DataType = FDataTypes.MasterTypeCoderTB.ToString();
            this.colData.MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.BCSubCategory), Name = MstTypeGroups.BCSubCategory.ToString() }; 
            this.colData.Caption = "Sub Category";
            this.colData.Width = 120;
            this.colData.Position = position;
            this.colData.Address = address;
        }
    }

    public struct BCType
    {
        public TransColumnPropertiesData colData;

        public BCType(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCType.ToString();
            this.colData.DataType = FDataTypes.MasterTypeCoderTB.ToString();
            // This is an object initializer without parentheses, and it produces the same MstType
            // as the new MstType() form used by the neighbouring columns.
            this.colData.MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BCType), Name = MstTypeGroups.BCType.ToString() };
            this.colData.Caption = "Type";
            this.colData.Width = 120;
            this.colData.Position = position;
            this.colData.Address = address;
        }
    }

    public struct BCColour
    {
        public TransColumnPropertiesData colData;

        public BCColour(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCColour.ToString();
            // CheckBoxListSelector appears only here. Width is never assigned, so it keeps
            // whatever value TransColumnPropertiesData starts with rather than the 120 its
            // neighbours get.
            this.colData.DataType = FDataTypes.CheckBoxListSelector.ToString();
            this.colData.MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.BCColour), Name = MstTypeGroups.BCColour.ToString() };
            this.colData.Caption = "Color";
            this.colData.Position = position;
            this.colData.Address = address;
        }
    }

    public struct BCSize
    {
        public TransColumnPropertiesData colData;

        public BCSize(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCSize.ToString();
            this.colData.DataType = FDataTypes.MasterTypeCoderTB.ToString();
            this.colData.MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.BCSize), Name = MstTypeGroups.BCSize.ToString() };
            this.colData.Caption = "Size";
            this.colData.Width = 120;
            this.colData.Position = position;
            this.colData.Address = address;
        }
    }

    public struct BCPartNo2
    {
        public TransColumnPropertiesData colData;

        public BCPartNo2(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            // This name comes from FColumnNames.BCPartNo2, not FCols.PartNo2. IsHidden is left
            // unassigned, so unlike FIPartNo2 this column is not forced hidden.
            this.colData.ColumnName = FColumnNames.BCPartNo2.ToString();
            this.colData.Caption = "PartNo2";
            this.colData.DataType = FDataTypes.String.ToString();
            this.colData.Width = 100;
            this.colData.Position = position;
            this.colData.Address = address;
        }
    }

    public struct BCPRate
    {
        public TransColumnPropertiesData colData;

        public BCPRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCPRate.ToString();
            // P Rate, MRP and S Rate share DataType Currency and width 100 and differ only in
            // column name and caption, so a change to one of them usually needs the other two
            // checked.
            this.colData.DataType = FDataTypes.Currency.ToString();
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.Caption = "P Rate";
            this.colData.Width = 100;
        }
    }

    public struct BCMRP
    {
        public TransColumnPropertiesData colData;

        public BCMRP(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCMRP.ToString();
            this.colData.DataType = FDataTypes.Currency.ToString();
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.Caption = "MRP";
            this.colData.Width = 100;
        }
    }

    public struct BCSRate
    {
        public TransColumnPropertiesData colData;

        public BCSRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCSRate.ToString();
            this.colData.DataType = FDataTypes.Currency.ToString();
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.Caption = "S Rate";
            this.colData.Width = 100;
        }
    }

    public struct BCFromSize
    {
        public TransColumnPropertiesData colData;

        public BCFromSize(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            // The name uses FColumnNames.FromSize, without the BC prefix carried by most names
            // here.
            this.colData.ColumnName = FColumnNames.FromSize.ToString();
            this.colData.DataType = FDataTypes.MasterTypeCoderTB.ToString();
            this.colData.Caption = "From Size";
            // Only the group Id is set, taken from MstTypeGroups.BCSize, the same group BCSize
            // uses. Name is left unset, while BCSize fills it, and Width is not assigned either.
            this.colData.MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BCSize) };
            this.colData.Position = position;
            this.colData.Address = address;
            // From Size and To Size are both marked required, so the two ends of the size range
            // are flagged together.
            this.colData.IsRequired = true;
        }
    }

    public struct BCToSize
    {
        public TransColumnPropertiesData colData;

        public BCToSize(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.ToSize.ToString();
            this.colData.DataType = FDataTypes.MasterTypeCoderTB.ToString();
            this.colData.Caption = "To Size";
            // This uses the same group Id as BCFromSize, so both ends of the range point at the
            // BCSize group.
            this.colData.MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BCSize) };
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.IsRequired = true;
        }
    }

    public struct BCQtyToFill
    {
        public TransColumnPropertiesData colData;

        public BCQtyToFill(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCQtyToFill.ToString();
            // The data type is Int, unlike the Currency columns on either side, and the caption
            // "Qty To Fill" is set last.
            this.colData.DataType = FDataTypes.Int.ToString();
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.Width = 100;
            this.colData.Caption = "Qty To Fill";
        }
    }

    public struct BCPRateIncBy
    {
        public TransColumnPropertiesData colData;

        public BCPRateIncBy(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            // The six increase and decrease columns for P Rate, S Rate and MRP repeat the
            // Currency, width 100 pattern. Each direction is its own column, one name per
            // adjustment.
            this.colData.ColumnName = FColumnNames.BCPRateIncBy.ToString();
            this.colData.DataType = FDataTypes.Currency.ToString();
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.Caption = "PRate Inc By";
            this.colData.Width = 100;
        }
    }

    public struct BCPRateDecBy
    {
        public TransColumnPropertiesData colData;

        public BCPRateDecBy(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCPRateDecBy.ToString();
            this.colData.DataType = FDataTypes.Currency.ToString();
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.Caption = "PRate Dec By";
            this.colData.Width = 100;
        }
    }

    public struct BCSRateIncBy
    {
        public TransColumnPropertiesData colData;

        public BCSRateIncBy(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCSRateIncBy.ToString();
            this.colData.DataType = FDataTypes.Currency.ToString();
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.Caption = "SRate Inc By";
            this.colData.Width = 100;
        }
    }

    public struct BCSRateDecBy
    {
        public TransColumnPropertiesData colData;

        public BCSRateDecBy(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCSRateDecBy.ToString();
            this.colData.DataType = FDataTypes.Currency.ToString();
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.Caption = "SRate Dec By";
            this.colData.Width = 100;
        }
    }

    public struct BCMRPIncBy
    {
        public TransColumnPropertiesData colData;

        public BCMRPIncBy(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCMRPIncBy.ToString();
            this.colData.DataType = FDataTypes.Currency.ToString();
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.Caption = "MRP Inc By";
            this.colData.Width = 100;
        }
    }

    public struct BCMRPDecBy
    {
        public TransColumnPropertiesData colData;

        public BCMRPDecBy(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BCMRPDecBy.ToString();
            this.colData.DataType = FDataTypes.Currency.ToString();
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.Caption = "MRP Dec By";
            this.colData.Width = 100;
        }
    }

    public struct BCRecalculatePRate
    {
        public TransColumnPropertiesData colData;

        public BCRecalculatePRate(int position, string address)
        {
            // This is built with an object initializer instead of separate assignments; the
            // resulting fields are the same. Bool type, and width 130, the widest value set in
            // this file.
            this.colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RecalculatePRate.ToString(),
                DataType = FDataTypes.Bool.ToString(),
                Width = 130,
                Caption = "Recalculate Rates",
                Position = position,
                Address = address
            };
        }
    }

    public struct BCBaseSize
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// The size group is shared with From Size and To Size, but Base Size is neither required
        /// nor given a width, and its group has no Name.
        /// </summary>
        public BCBaseSize(int position, string address) {
            this.colData = new TransColumnPropertiesData();
            this.colData.ColumnName = FColumnNames.BaseSize.ToString();
            this.colData.DataType = FDataTypes.MasterTypeCoderTB.ToString();
            this.colData.Caption = "Base Size";
            this.colData.MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BCSize) };

            this.colData.Position = position;
            this.colData.Address = address;
        }
    }

    #endregion

    #region Form 

    public struct FISalesRate
    {
        public TransColumnPropertiesData colData;

        public FISalesRate(int position, string address)
        {
            this.colData = new TransColumnPropertiesData();
            // This name comes from FCols, like FIPartNo2, and the column sits in the form region.
            // It has the same caption, data type and width as BCSRate, but its column name comes
            // from a different source.
            this.colData.ColumnName = FCols.SalesRate.ToString();
            this.colData.Caption = "S Rate";
            this.colData.DataType = FDataTypes.Currency.ToString();
            this.colData.Position = position;
            this.colData.Address = address;
            this.colData.Width = 100;
        }

    }

    #endregion

    #endregion

    #endregion
}
