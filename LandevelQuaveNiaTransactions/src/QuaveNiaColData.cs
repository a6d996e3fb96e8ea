/*
 * Builds the column definitions for a transaction grid, each wrapped in its own struct. Every
 * constructor takes a grid position and an address, passes both through unchanged, and fills one
 * TransColumnPropertiesData with fixed caption, data type, width and flags. Callers build a struct
 * and then read its colData field. The structs share no state, so construction order does not
 * matter. Some columns are bound to named tables or master groups, several hidden ones reuse
 * generic slots such as Lookup1 to Lookup6 and Str2, and the rest carry neither a table binding
 * nor a group.
 */
using GarlaRex;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;

namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Read-only numeric column for the raw-material quantity, bound to the Qty column of the
    /// TransHdr table.
    /// </summary>
    public struct AccERPRMQty
    {
        /// <summary>
        /// The only state the struct holds. The constructor always assigns it, so it is set
        /// whenever the struct is built through that constructor rather than by default
        /// initialisation.
        /// </summary>
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Neither argument is checked, so a negative position or a null address goes into colData
        /// as given.
        /// </summary>
        public AccERPRMQty(int position, string address)
        {
            // The object initializer builds a fresh instance, and any property it does not list
            // keeps the default that TransColumnPropertiesData gives it.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.RMQty.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "RM Qty",
                IsReadOnly = true,
                Width = 100,
                TableName = FTables.TransHdr.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
            };
        }
    }

    /// <summary>
    /// Counterpart of AccERPRMQty, but bound to Qty1 instead of Qty. Swapping the two
    /// TableColumnName values would store raw-material and finished-goods quantities in each
    /// other's header column.
    /// </summary>
    public struct AccERPFGQty
    {
        public TransColumnPropertiesData colData;

        public AccERPFGQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.FGQty.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "FG Qty",
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.TransHdr.ToString(),
                TableColumnName = FTableColumns.Qty1.ToString(),
            };
        }
    }

    /// <summary>
    /// Shares the caption "RM Qty" with AccERPRMQty, so only ColumnName tells them apart. Unlike
    /// that column, it sets no TableName or TableColumnName, and it is editable and required rather
    /// than read-only.
    /// </summary>
    public struct AccERPHRMQty
    {
        public TransColumnPropertiesData colData;

        public AccERPHRMQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.HRMQty.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Caption = "RM Qty",
                Address = address,
                IsRequired = true,
                Width = 110,
            };
        }
    }

    /// <summary>
    /// Editable, required twin of AccERPFGQty. It has the same caption but a different ColumnName
    /// and no table binding, and at 110 it is 10 wider than the read-only pair.
    /// </summary>
    public struct AccERPHFGQty
    {
        public TransColumnPropertiesData colData;

        public AccERPHFGQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.HFGQty.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Position = position,
                Caption = "FG Qty",
                Address = address,
                IsRequired = true,
                Width = 110,
            };
        }
    }

    /// <summary>
    /// Hidden master lookup, bound to the DiscSctrAccId column of AccSalesHeader rather than to
    /// TransHdr as the quantity columns are.
    /// </summary>
    public struct QuaveNiaDiscStructure
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaDiscStructure(int position, string address)
        {
            // Convert.ToInt64 on the enum member yields its underlying numeric value, and that
            // value becomes the master group Id the lookup filters on.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.DiscStructure.ToString(),
                DataType = FDataTypes.MastersWithForm.ToString(),
                Caption = "Disc Structure",
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.DISCSTRUCTURE),
                },
                TableName = QuaveNiaTables.AccSalesHeader.ToString(),
                TableColumnName = QuaveNiaTableColumns.DiscSctrAccId.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,

            };
        }
    }

    /// <summary>
    /// Required lookup with no Width, so its width is whatever default the property class supplies.
    /// </summary>
    public struct QuaveNiaFromSize
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaFromSize(int position, string address)
        {
            // QuaveNiaToSize and QuaveNiaSize look up the same SIZES master group. Changing the group
            // here alone lets the two ends of a range draw from different lists.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.FromSize.ToString(),
                DataType = FDataTypes.MastersWithForm.ToString(),
                Caption = "From Size",
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.SIZES),
                },
                Position = position,
                Address = address,
                IsRequired = true,
            };
        }
    }

    /// <summary>
    /// Only the shared SIZES group links this column to QuaveNiaFromSize, since no property set
    /// here ties the two columns together.
    /// </summary>
    public struct QuaveNiaToSize
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaToSize(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.ToSize.ToString(),
                DataType = FDataTypes.MastersWithForm.ToString(),
                Caption = "To Size",
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.SIZES),
                },
                Position = position,
                Address = address,
                IsRequired = true,
            };
        }
    }

    /// <summary>
    /// Required numeric column and, at 60, the narrowest width set in this file. It has no table
    /// binding.
    /// </summary>
    public struct QuaveNiaTotalQty
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaTotalQty(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.TotalQty.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                Caption = "Total Qty",
                Position = position,
                Address = address,
                Width = 60,
                IsRequired = true,                
            };
        }
    }

    /// <summary>
    /// Describes a button column captioned "Add". Only display properties are set, with no master
    /// group, table binding or action attached here.
    /// </summary>
    public struct QuaveNiaAddProducts
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaAddProducts(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.AddProducts.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Caption = "Add",
                Position = position,
                Address = address,
            };
        }
    }

    /// <summary>
    /// Hidden brand lookup in generic slot Lookup1, drawing from the GENMASTERS group.
    /// </summary>
    public struct QuaveNiaBarnd
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaBarnd(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Lookup1.ToString(),
                DataType = FDataTypes.MastersWithForm.ToString(),
                Caption = "Brand",
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.GENMASTERS),
                },
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 100,
            };
        }
    }

    /// <summary>
    /// Hidden lookup in slot Lookup2 over the CATEGORY group. Each LookupN slot is used by exactly
    /// one struct in this file, so two columns never claim the same slot.
    /// </summary>
    public struct QuaveNiaCategory
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaCategory(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Lookup2.ToString(),
                DataType = FDataTypes.MastersWithForm.ToString(),
                Caption = "Category",
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.CATEGORY),
                },
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 100,
            };
        }
    }

    /// <summary>
    /// Hidden lookup in slot Lookup3 over the SUBCATEGORY group.
    /// </summary>
    public struct QuaveNiaSubCategory
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaSubCategory(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Lookup3.ToString(),
                DataType = FDataTypes.MastersWithForm.ToString(),
                Caption = "Sub Category",
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.SUBCATEGORY),
                },
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 100,
            };
        }
    }

    /// <summary>
    /// Hidden lookup in slot Lookup4 over the GENTYPES group.
    /// </summary>
    public struct QuaveNiaType
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaType(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Lookup4.ToString(),
                DataType = FDataTypes.MastersWithForm.ToString(),
                Caption = "Type",
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.GENTYPES),
                },
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 100,
            };
        }
    }

    /// <summary>
    /// Uses the same SIZES group as the From Size and To Size columns, but here it is a hidden,
    /// non-required column in a generic slot.
    /// </summary>
    public struct QuaveNiaSize
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaSize(int position, string address)
        {
            // This column uses slot Lookup6 while QuaveNiaColour uses Lookup5. Swapping them would
            // store sizes and colours in each other's slot.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Lookup6.ToString(),
                DataType = FDataTypes.MastersWithForm.ToString(),
                Caption = "Size",
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.SIZES),
                },
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 100,
            };
        }
    }

    /// <summary>
    /// Hidden lookup over the COLOURS group.
    /// </summary>
    public struct QuaveNiaColour
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaColour(int position, string address)
        {
            // This column uses slot Lookup5. See QuaveNiaSize for the paired slot.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Lookup5.ToString(),
                DataType = FDataTypes.MastersWithForm.ToString(),
                Caption = "Colour",
                MstTypeGroup = new MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.COLOURS),
                },
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 100,
            };

        }
    }

    /// <summary>
    /// Hidden free-text column in the generic string slot Str2. It uses the String data type, so no
    /// master group applies.
    /// </summary>
    public struct QuaveNiaPartNo2
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaPartNo2(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Str2.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "PartNo2",
                Position = position,
                Address = address,
                IsHidden = true,
                Width = 100,
            };
        }
    }

    /// <summary>
    /// Amount-typed rate column, width 100, with no table binding.
    /// </summary>
    public struct QuaveNiaPurchaseRate
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaPurchaseRate(int position, string address)
        {
            // No Caption is set here, unlike QuaveNiaSalesRate. The grid shows whatever the column
            // gets when Caption is left unset. The column name is the plain Rate, not a
            // purchase-specific name.
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.Rate.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Position = position,
                Address = address,
                Width = 100,
            };
        }
    }

    /// <summary>
    /// Uses ColumnName SalesRate, distinct from the Rate used by QuaveNiaPurchaseRate, so the two
    /// column definitions have different names. Its Caption is the short label "S Rate".
    /// </summary>
    public struct QuaveNiaSalesRate
    {
        public TransColumnPropertiesData colData;

        public QuaveNiaSalesRate(int position, string address)
        {
            colData = new TransColumnPropertiesData()
            {
                ColumnName = QuaveNiaColNames.SalesRate.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Position = position,
                Address = address,
                Width = 100,
                Caption = "S Rate",
            };
        }
    }
}
