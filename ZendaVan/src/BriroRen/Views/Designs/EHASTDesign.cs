/*
 * Builds the full layout of one transaction screen as a TransFeaturesData: a one-column
 * non-editable group, a header group of source and destination fields, accounts and references, a
 * product entry group, and one body grid of product lines with amount and tax columns. Each column
 * is a TransColumnPropertiesData that holds its data type, lookup group, optional table and column
 * mapping, and its Address, which is the tab name of its group. Every group numbers its columns by
 * counting its own list before each Add, so positions run 1, 2, 3 in insertion order. Each call
 * builds a fresh object, and the only instance state read is the helper field and the
 * constructor's menu item.
 */
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.BriroRen.Views.Designs
{
    public class EHASTDesign
    {
        /// <summary>
        /// Menu item source for the body grid. When it is null, the grid gets no Delete entry.
        /// </summary>
        IMenuItem _iMenuItem;
        /// <summary>
        /// Helper used only once, to build the single column of the non-editable group.
        /// </summary>
        CommonScreenHelper _colsHelper;
        /// <summary>
        /// Use this constructor when the body grid should offer the Delete menu entry built from
        /// the given menu item.
        /// </summary>
        public EHASTDesign(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }
        /// <summary>
        /// Leaves _iMenuItem null, so GetSystemDefinedColumns builds the same layout but without
        /// the Delete menu entry on the body grid.
        /// </summary>
        public EHASTDesign()
        {

        }
        /// <summary>
        /// Builds each group in turn, then appends the three header groups to TransHeaderColsList
        /// and the one body grid to TransBodyColsList, so list order follows those final Add calls
        /// and not the order the blocks appear in.
        /// </summary>
        public GarlaRex.Helpers.TransFeaturesData GetSystemDefinedColumns()
        {
            TransFeaturesData designFeaturesList = new TransFeaturesData();
            designFeaturesList.DefaultVS = "ST";
            #region Header
            #region Non Editable GB

            // Non-editable group with a fixed height of 25. Unlike the other groups it gets no
            // GBName and no grid sizing.
            TransHeaderFeaturesData noneditableHeaders = new TransHeaderFeaturesData();
            noneditableHeaders.MaxHeaderHeight = 25;
            noneditableHeaders.address = FTabs.H0.ToString();
            // The list is still empty here, so Count() + 1 gives position 1. The group's address,
            // the name "H0" produced by enum ToString, is passed along with it.
            noneditableHeaders.headerColsList.Add(_colsHelper.InclusiveColumn(noneditableHeaders.headerColsList.Count() + 1, noneditableHeaders.address));
            #endregion

            #region Header
            // Main header group: height 300, GridLength 60, laid out with one column definition.
            TransHeaderFeaturesData headers = new TransHeaderFeaturesData();
            headers.MaxHeaderHeight = 300;
            headers.GridLength = 60;
            headers.GBName = "Header";
            headers.ColumnDefinitions = 1;
            // The address must be set before the first Add, because every column initializer below
            // copies headers.address at creation time. Setting it later would leave earlier
            // columns with the old value.
            headers.address = FTabs.H1.ToString();
            // Position is evaluated inside the initializer before Add runs, so Date gets 1, Branch
            // 2, and so on down to Remarks at 17. Inserting a column in the middle shifts the
            // position of every column after it.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address,
            });

            // The lookup group id is the Branch enum value converted to Int64. The value is saved
            // to FHeader.BranchId.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.Long.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Branch)
                },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address,
            });
            // Location and StorageBin go to DALDEFENHeader, while Date and Branch go to FHeader. The
            // source side of the transfer is therefore split across two tables.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = FDataTypes.Long.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Location)
                },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address,
            });
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = FDataTypes.Long.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.StorageBin)
                },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address,
            });

            // ToBranch reuses the Branch lookup group of the source Branch column, but it has no
            // TableName or TableColumnName set here. ToLocation below is set up the same way.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ToBranch.ToString(),
                DataType = FDataTypes.Long.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Branch)
                },
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address,
            });
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ToLocation.ToString(),
                DataType = FDataTypes.Long.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Location)
                },
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address,
            });

            // ToStorageBin is the only destination field given a table mapping. It goes to
            // FLinkedData.LinkedId rather than to either header table.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ToStorageBin.ToString(),
                DataType = FDataTypes.Long.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.StorageBin)
                },
                TableName = FTables.FLinkedData.ToString(),
                TableColumnName = FTableColumns.LinkedId.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address,
            });
            // Party is hidden and not marked required. It maps to FHeader.AccountId with the
            // Account lookup group, while the visible required account is SalesAccount below.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.Account.ToString(),
                IsHidden = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Account)
                },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address
            });
            // The visible caption is "Sales A/C". The value is stored in DALDEFENHeader.ContraAccId,
            // not in an account column of FHeader.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SalesAccount.ToString(),
                DataType = FDataTypes.Account.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.SalesAccount)
                },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Caption="Sales A/C",
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address
            });
            // TaxClass and PriceList are optional because neither sets IsRequired. Their storage
            // is split: TaxClass goes to FHeader and PriceList goes to DALDEFENHeader.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.TaxClass.ToString(),
                DataType = FDataTypes.Long.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.TaxClass)
                },
                Caption = "Tax Class",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address
            });
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PriceList.ToString(),
                DataType = FDataTypes.Long.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.PriceList)
                },
                Caption = "Price List",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.PriceListId.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address
            });
            // VoucherType and Executive are both hidden and both stored in FHeader. They use the
            // VoucherTypeGroup and Executives lookup groups respectively.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = FDataTypes.Long.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.VoucherTypeGroup)
                },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address
            });
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.Long.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Executives)
                },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address
            });
            // RefBillNo and RefBillDate are plain text and date fields with captions and no lookup
            // group. Both are saved to FHeader.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = FDataTypes.ShortString.ToString(),
                Caption="Ref Bill No",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address
            });
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                Caption = "Ref Bill Date",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address
            });
            // CopyVNo is the only header column with no table mapping, no lookup group and no
            // caption.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CopyVNo.ToString(),
                DataType = FDataTypes.ShortString.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address
            });
            // Remarks is the last header column, at position 17, and is stored in FHeader.Remarks.
            headers.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.ShortString.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = headers.headerColsList.Count() + 1,
                Address = headers.address
            });
            #endregion

            #region Products
            // Product entry group at address H3. It uses GridLength 30 and one row definition,
            // where the header group uses 60 and one column definition. RequiredValidation is
            // false even though ProductAlias and Product below set IsRequired. None of its columns
            // carry a table mapping.
            TransHeaderFeaturesData Products = new TransHeaderFeaturesData();
            Products.MaxHeaderHeight = 300;
            Products.GridLength = 30;
            Products.RowDefinitions = 1;
            Products.RequiredValidation = false;
            Products.GBName = "Products";
            Products.address = FTabs.H3.ToString();
            // This column binds to the Product member and displays its Code, so it selects the
            // same value as the Product column that follows. It looks up MstTypeId.DaldefenAttribute,
            // not a MstTypeGroups value like the other columns.
            Products.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ProductAlias.ToString(),
                BindingMember = FColumnNames.Product.ToString(),
                DisplayMemberPath = "Code",
                DataType = FDataTypes.Account.ToString(),
                Caption = "Product Alias",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt32(MstTypeId.DaldefenAttribute)
                },
                IsRequired = true,
                Width = 190,
                Position = Products.headerColsList.Count() + 1,
                Address = Products.address
            });
            // Product is at position 2, with the same width of 190 as the alias column. Both
            // lookup columns in this group convert their ids with Convert.ToInt32, whereas the
            // header group uses Convert.ToInt64.
            Products.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.Account.ToString(),
                Caption = "Product",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt32(MstTypeGroups.Product)
                },
                IsRequired = true,
                Width = 190,
                Position = Products.headerColsList.Count() + 1,
                Address = Products.address
            });
            // Qty is the only column in the whole layout that is given a CommonMst, and that
            // CommonMst's Name is "1". It is explicitly left visible.
            Products.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Quantity.ToString(),
                CommonMst = new PrivoLia.CommonMstData()
                {
                    Name="1"
                },
                IsHidden = false,
                Width = 60,
                Position = Products.headerColsList.Count() + 1,
                Address = Products.address
            });
            // Rate and MRP are hidden in this entry group but visible in the body grid, where Rate
            // is also required and MRP is not.
            Products.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsHidden = true,
                Width = 110,
                Position = Products.headerColsList.Count() + 1,
                Address = Products.address
            });
            Products.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.TotalValue.ToString(),
                IsHidden = true,
                Width = 110,
                Position = Products.headerColsList.Count() + 1,
                Address = Products.address
            });
            // Add is a button column at position 6, the last in the group. Its tooltip text is the
            // same as the body grid's DALDEFEN button.
            Products.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Add.ToString(),
                Caption = "Add",
                DataType = FDataTypes.Button.ToString(),
                Width = 80,
                ToolTip = "Electronic Home Appliances",
                Position = Products.headerColsList.Count() + 1,
                Address = Products.address,
            });
            #endregion
            // The groups are appended only here, so their order in TransHeaderColsList is H0, H1,
            // H3. Reordering these three lines reorders the groups without changing their
            // addresses.
            designFeaturesList.TransHeaderColsList.Add(noneditableHeaders);
            designFeaturesList.TransHeaderColsList.Add(headers);
            designFeaturesList.TransHeaderColsList.Add(Products);
            #endregion


            #region Body
            // Body grid on tab "Products" at address B1. RequiredFooter and DontRequiredDefaultRow
            // are integer flags, both set to 1.
            TransBodyFeaturesData body = new TransBodyFeaturesData();
            body.TabName = "Products";
            body.RequiredFooter = 1;
            body.address = FTabs.B1.ToString();
            body.DontRequiredDefaultRow = 1;
            // A CustomMenuItem captioned "Delete" is created from the stored menu item and given
            // the body address before being added to _menuItemsList. With the parameterless
            // constructor this block is skipped and the list is left as is.
            if (_iMenuItem != null)
            {
                GarlaRex.ControlFactory.CustomMenuItem menuItems = new GarlaRex.ControlFactory.CustomMenuItem(_iMenuItem, "Delete");
                menuItems.address = body.address;
                body._menuItemsList.Add(menuItems);
            }
            // Product is read-only in the grid and typed as String, yet it still carries the
            // Product lookup group, is required and maps to FProducts.ProductId. It is at position
            // 1.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.String.ToString(),
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Product)
                },
                Width = 200,
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            // Qty is required and mapped to FProducts.Qty, at position 2.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Quantity.ToString(),
                Width = 60,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            // The DALDEFEN button sits at position 3, between Qty and Rate, and has no table
            // mapping.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.DALDEFEN.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Width = 80,
                ToolTip = "Electronic Home Appliances",
                Position = body.bodyColsList.Count() + 1,
                Address = body.address,
            });
            // Rate is required and mapped to FProducts.Rate, at position 4.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            // MRP is mapped to FProducts.MRP but not required, at position 5.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.TotalValue.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            // Gross is read-only with no table mapping. The next column, AV, is also read-only but
            // is mapped to FProducts.AV.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Gross.ToString(),
                DataType = FDataTypes.TotalValue.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.AV.ToString(),
                DataType = FDataTypes.TotalValue.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.AV.ToString(),
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            // The tax columns come in three pairs, CGST, SGST and IGST, at positions 8 to 13. Each
            // rate column is hidden, read-only and mapped to FProducts, while its amount column is
            // hidden and read-only with no mapping.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CGSTRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden=true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString(),
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            // CGST amount, hidden and read-only, with no table column, at position 9.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CGST.ToString(),
                DataType = FDataTypes.TotalValue.ToString(),
                Width = 100,
                IsHidden=true,
                IsReadOnly = true,
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            // SGST rate, mapped to FProducts.SGSTRate, at position 10.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SGSTRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden=true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString(),
                Position = body.bodyColsList.Count() + 1,
                Address = body.address,
            });
            // SGST amount, unmapped, at position 11.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SGST.ToString(),
                DataType = FDataTypes.TotalValue.ToString(),
                Width = 100,
                IsHidden=true,
                IsReadOnly = true,
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });

            // IGST rate, mapped to FProducts.IGSTRate, at position 12.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.IGSTRate.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden=true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString(),
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            // IGST amount, unmapped, at position 13.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.IGST.ToString(),
                DataType = FDataTypes.TotalValue.ToString(),
                Width = 100,
                IsHidden=true,
                IsReadOnly = true,
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            // Net is read-only and unmapped, at position 14.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Net.ToString(),
                DataType = FDataTypes.TotalValue.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            // Barcodes is a read-only text column, 150 wide, with a caption and no table mapping,
            // at position 15.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Barcodes.ToString(),
                Caption="Barcodes",
                DataType = FDataTypes.ShortString.ToString(),
                Width = 150,
                IsReadOnly = true,
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
            // Narration is last, at position 16. Along with Qty, Rate and MRP, it is one of only
            // four body columns that are both editable and mapped to FProducts.
            body.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = FDataTypes.ShortString.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Position = body.bodyColsList.Count() + 1,
                Address = body.address
            });
          
            #endregion
            // Exactly one body grid is added, after all its columns and the optional menu item are
            // in place.
            designFeaturesList.TransBodyColsList.Add(body);
            // A new TransFeaturesData is returned on every call and nothing is cached in the
            // instance.
            return designFeaturesList;
        }
    }
}
