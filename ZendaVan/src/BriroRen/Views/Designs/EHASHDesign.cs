/*
 * Builds the column layout for a transaction screen and returns it as a single TransFeaturesData:
 * three header sections (addressed H0, H1 and H3) and one body grid (B1). Each column is a
 * TransColumnPropertiesData that carries its display settings and, where it is saved, the table
 * and column it maps to. Each column's Position is the number of columns already in its section
 * plus one, so the order of the Add calls fixes the 1-based order of the columns. The only
 * instance state is the optional menu item from the constructor, which decides whether the body
 * grid gets a Delete context menu entry; every call to GetSystemDefinedColumns otherwise builds
 * fresh objects.
 */
using System;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.BriroRen.Views.Designs
{
    /// <summary>
    /// Holds only an optional menu item; all layout data is created inside GetSystemDefinedColumns,
    /// so one instance can be asked for the layout repeatedly without sharing column objects
    /// between calls.
    /// </summary>
    public class EHASHDesign
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used; GetSystemDefinedColumns checks it
        /// before adding any body context menu entry.
        /// </summary>
        private IMenuItem _iMenuItem;

        /// <summary>
        /// Passing a menu item here is what enables the body grid's Delete entry.
        /// </summary>
        public EHASHDesign(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }

        /// <summary>
        /// With this constructor _iMenuItem stays null, so the returned layout has an empty body
        /// context menu.
        /// </summary>
        public EHASHDesign()
        {
        }

        /// <summary>
        /// Fills the header sections first and the body grid second, appending each to _tFD's lists
        /// in the order the screen will read them, then returns _tFD. Nothing here reads external
        /// data, so the result depends only on whether _iMenuItem was set.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            // DefaultVS is set to the fixed value "SH"; how it is interpreted is left to the code
            // that consumes the layout.
            var _tFD = new TransFeaturesData
            {
                DefaultVS = "SH"
            };
            #region Header
            #region Header Master
            // The H0 section has a single hidden column and the smallest MaxHeaderHeight (25), so
            // it carries a value for saving without taking visible space.
            var _tHFD_0 = new TransHeaderFeaturesData
            {
                MaxHeaderHeight = 25,
                address = FTabs.H0.ToString()
            };

            // Inclusive is hidden but still bound to DALDEFENHeader, so it is persisted even
            // though the user never edits it here. As the first column in H0 it gets Position 0 +
            // 1 = 1.
            _tHFD_0.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Inclusive.ToString(),
                ToolTip = "Inclusive",
                DataType = FDataTypes.Boolean.ToString(),
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.Inclusive.ToString(),
                IsHidden = true,
                Address = _tHFD_0.address,
                Position = _tHFD_0.headerColsList.Count() + 1
            });
            #endregion

            #region Header Data
            // The main header section uses one column definition and the group box name "Header";
            // its twelve columns take Positions 1 to 12 in the order they are added below.
            var _tHFD_1 = new TransHeaderFeaturesData
            {
                MaxHeaderHeight = 300,
                GridLength = 60,
                GBName = "Header",
                ColumnDefinitions = 1,
                address = FTabs.H1.ToString()
            };

            // Header columns write to two tables. Date, Party, Tax Class, Voucher Type, Executive
            // and the reference fields go to FHeader. Location, Bin and Price List go to
            // DALDEFENHeader.
            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = FDataTypes.Date.ToString(),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });

            // Branch is the second column added, so Count() returns 1 when the initializer runs
            // and Position becomes 2. The initializer is evaluated before Add is called, which is
            // why the count never includes the column being built.
            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.Branches)
                },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });

            // Location and the following StorageBin are required and bind to DALDEFENHeader rather
            // than FHeader, unlike Branch above.
            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.Locations)
                },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });

            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.StorageBins)
                },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });

            // Party is hidden yet still bound to FHeader.AccountId, so its value is saved without
            // being shown; it uses the Acc data type rather than Mst.
            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.Acc.ToString(),
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.Accounts)
                },
                TableName = FTables.FHeader.ToString(),
                IsHidden = true,
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });

            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.TaxClass.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.TaxClasses)
                },
                Caption = "Tax Class",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });

            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PriceList.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.PriceLists)
                },
                Caption = "Price List",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.PriceListId.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });

            // Voucher Type and Executive are hidden like Party but keep their FHeader bindings, so
            // they are still stored with the header.
            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.VoucherTypes)
                },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });

            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.Executives)
                },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });

            // The reference and remarks fields are optional plain values with no master type
            // group; the two reference fields get explicit captions.
            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Ref Bill No",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });

            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = FDataTypes.Date.ToString(),
                Caption = "Ref Bill Date",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });

            _tHFD_1.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.String.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = _tHFD_1.headerColsList.Count() + 1,
                Address = _tHFD_1.address
            });
            #endregion

            #region Header Input Data
            // The product entry section is addressed H3, not H2, and turns off RequiredValidation.
            // None of its six columns has a TableName, so its values are not bound to a table
            // directly.
            var _tHFD_2 = new TransHeaderFeaturesData
            {
                MaxHeaderHeight = 300,
                GridLength = 30,
                RowDefinitions = 1,
                RequiredValidation = false,
                GBName = "Products",
                address = FTabs.H3.ToString()
            };

            // Product Alias shows the Code of the selected product (DisplayMemberPath) while
            // binding to the Product column through BindingMember. Its master type comes from
            // MstTypeId.Product and is converted with ToInt32, whereas the Product column below
            // uses MstTypeGroups.Products.
            _tHFD_2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ProductAlias.ToString(),
                BindingMember = FColumnNames.Product.ToString(),
                DisplayMemberPath = "Code",
                DataType = FDataTypes.Acc.ToString(),
                Caption = "Product Alias",
                MstTypeGroup = new MstType { Id = Convert.ToInt32(MstTypeId.Product) },
                IsRequired = true,
                Width = 190,
                Position = _tHFD_2.headerColsList.Count() + 1,
                Address = _tHFD_2.address
            });

            // Product is the second column of this section, Position 2, and uses the same width
            // (190) as the alias column.
            _tHFD_2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.Acc.ToString(),
                Caption = "Product",
                MstTypeGroup = new MstType { Id = Convert.ToInt32(MstTypeGroups.Products) },
                IsRequired = true,
                Width = 190,
                Position = _tHFD_2.headerColsList.Count() + 1,
                Address = _tHFD_2.address
            });

            // Qty is the only column in this file that sets a CommonMst; its Name is "1", and what
            // that value drives is decided where the layout is consumed.
            _tHFD_2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Number1_0.ToString(),
                CommonMst = new CommonMstData
                {
                    Name = "1"
                },
                IsHidden = false,
                Width = 60,
                Position = _tHFD_2.headerColsList.Count() + 1,
                Address = _tHFD_2.address
            });

            // Rate and MRP are present but hidden in the entry section, so they can carry values
            // alongside the product without being shown.
            _tHFD_2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Number2_0.ToString(),
                IsHidden = true,
                Width = 110,
                Position = _tHFD_2.headerColsList.Count() + 1,
                Address = _tHFD_2.address
            });

            _tHFD_2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                IsHidden = true,
                Width = 110,
                Position = _tHFD_2.headerColsList.Count() + 1,
                Address = _tHFD_2.address
            });

            // Add is a Button column with no table binding; it is the sixth and last column here,
            // Position 6.
            _tHFD_2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Add.ToString(),
                Caption = "Add",
                DataType = FDataTypes.Button.ToString(),
                Width = 80,
                ToolTip = "Electronic Home Appliances",
                Position = _tHFD_2.headerColsList.Count() + 1,
                Address = _tHFD_2.address
            });
            #endregion

            // Sections are appended in H0, H1, H3 order; changing this order changes the order of
            // TransHeaderColsList seen by the consumer.
            _tFD.TransHeaderColsList.Add(_tHFD_0);
            _tFD.TransHeaderColsList.Add(_tHFD_1);
            _tFD.TransHeaderColsList.Add(_tHFD_2);
            #endregion

            #region Body Cols
            // The body grid is the only entry in TransBodyColsList. Its sixteen columns take
            // Positions 1 to 16; all columns and the optional menu entry share its address B1.
            var _tBFD_1 = new TransBodyFeaturesData
            {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.B1.ToString(),
                DontRequiredDefaultRow = 1
            };

            #region Body Context menu Cols
            // Skipped when the parameterless constructor was used, leaving the grid with no Delete
            // entry rather than failing on a null menu item.
            if (_iMenuItem != null)
            {
                // The Delete entry is tagged with the body grid's address so it belongs to that
                // grid.
                var menuItemDel = new CustomMenuItem(_iMenuItem, "Delete");
                menuItemDel.address = _tBFD_1.address;
                _tBFD_1._menuItemsList.Add(menuItemDel);
            }
            #endregion

            #region Body Main Cols
            // Product is read-only in the grid, so it can only be filled from outside the grid,
            // for example by the entry section above; it is required and bound to
            // FProducts.ProductId.
            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.Acc_6_field.ToString(),
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.Products)
                },
                Width = 200,
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            // Qty and Rate are the editable required amounts of a row, both bound to FProducts.
            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Number1_0.ToString(),
                Width = 60,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            // The DALDEFEN column is a Button at Position 3, between Qty and Rate, with no table
            // binding.
            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.DALDEFEN.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Width = 80,
                ToolTip = "Electronic Home Appliances",
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            // Rate is Position 4; inserting a column before it would shift its Position and those
            // of every later column.
            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Number2_0.ToString(),
                Width = 100,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            // Gross is read-only and has no TableName, so it is shown but not bound to a table
            // column, unlike the read-only AV column next to it.
            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Gross.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            // AV is read-only yet bound to FProducts.AV, so its value is saved even though the
            // user cannot edit it.
            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.AV.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.AV.ToString(),
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            // The three tax pairs follow one pattern: the rate column (CGSTRate, SGSTRate,
            // IGSTRate) is bound to FProducts while its amount column (CGST, SGST, IGST) has no
            // binding. All six are hidden and read-only, taking Positions 8 to 13.
            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGSTRate.ToString(),
                DataType = FDataTypes.Number2_0.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString(),
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            // CGST has no TableName, so only its rate column above is bound to a table.
            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGST.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGSTRate.ToString(),
                DataType = FDataTypes.Number2_0.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString(),
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGST.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGSTRate.ToString(),
                DataType = FDataTypes.Number2_0.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString(),
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGST.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            // Net is Position 14, read-only and unbound, like Gross.
            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Net.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            // Barcodes is a read-only string column at Position 15 with no table binding.
            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Barcodes.ToString(),
                Caption = "Barcodes",
                DataType = FDataTypes.String.ToString(),
                Width = 150,
                IsReadOnly = true,
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });

            // Narration is the last column, Position 16, and the only editable string column in
            // the grid; it is bound to FProducts.Narration.
            _tBFD_1.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = FDataTypes.String.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Position = _tBFD_1.bodyColsList.Count() + 1,
                Address = _tBFD_1.address
            });
            #endregion
            // The body grid is added only after all its columns and the optional menu entry are in
            // place.
            _tFD.TransBodyColsList.Add(_tBFD_1);
            #endregion

            // The caller receives a newly built object; a second call builds new sections and
            // columns rather than reusing these.
            return _tFD;
        }
    }
}
