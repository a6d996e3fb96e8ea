/*
 * Builds a fixed description of a transaction screen: one header group of ten fields and two body
 * grid tabs, with column order, data types, required/hidden/read-only flags and the header or
 * product table column each field is saved to. GetSystemDefinedColumns creates a new
 * TransFeaturesData on every call, fills the header group first, then the Products tab, then the
 * Composite Products tab, and returns it without keeping any state between calls. The only
 * instance state is the optional menu item given to the constructor, which decides whether the
 * Products tab gets a Delete menu entry.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using System;
using System.Linq;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.BriroRen.Views.Designs
{
    /// <summary>
    /// Holds no configuration of its own apart from the menu item, so two instances built with the
    /// same menu item return equal definitions.
    /// </summary>
    public class EHADLDesign
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, and GetSystemDefinedColumns then
        /// adds no Delete menu entry to the Products tab.
        /// </summary>
        IMenuItem _iMenuItem = null;

        /// <summary>
        /// Passing null here gives the same result as the parameterless constructor, because the
        /// menu item is only used after a null check.
        /// </summary>
        public EHADLDesign(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }

        /// <summary>
        /// Leaves _iMenuItem null, so the resulting Products tab has an empty menu list.
        /// </summary>
        public EHADLDesign()
        {
        }

        /// <summary>
        /// Assembles the whole screen definition from scratch in a fixed order (header, Products,
        /// Composite Products); callers get a new object graph on each call, so changes they make
        /// to it do not carry over to the next call.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            // The 0 passed here, and to every nested features object below, is a constructor
            // argument whose meaning is set by the data model classes, not by this method.
            var systemDefinedColumns = new TransFeaturesData(0);
            // Sets DefaultVS to "DL" for the whole definition, not for any single tab.
            systemDefinedColumns.DefaultVS = "DL";

            #region Header Cols


            // All ten header fields go into this one group, tagged with the H1 tab address, and
            // the group is added to the result only after every field has been added.
            TransHeaderFeaturesData transHeaderCols = new TransHeaderFeaturesData(0);
            // These layout values only describe the header area (height limit, grid length, a
            // single column definition and scroll settings); none of them changes which fields are
            // included or how they are saved.
            transHeaderCols.MaxHeaderHeight = 300;
            transHeaderCols.GridLength = 45;
            transHeaderCols.GBName = "Header";
            transHeaderCols.HorizontalScrollBarVisibility = "Disabled";
            transHeaderCols.VerticalScrollBarVisibility = "Auto";
            transHeaderCols.ColumnDefinitions = 1;
            // Each header field copies this address, so it must be set before the first Add;
            // setting it later would leave the fields with the old, unset value.
            transHeaderCols.address = FTabs.H1.ToString();

            // Position is read from Count() inside the initializer, before Add runs, which makes
            // positions 1-based and in insertion order: the list is empty here, so Date gets 1,
            // Branch gets 2, and so on up to Remarks at 10. Moving an Add block moves its position
            // with it.
            transHeaderCols.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = FDataTypes.Date.ToString(),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = transHeaderCols.headerColsList.Count() + 1,
                Address = transHeaderCols.address
            });
            // Reference fields name their lookup source through MstTypeGroup, whose Id here comes
            // from converting a MstTypeGroups enum member to a long.
            transHeaderCols.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.Reference.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Branches) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = transHeaderCols.headerColsList.Count() + 1,
                Address = transHeaderCols.address
            });
            // Location and StorageBin map to DALDEFENHeader, while Date, Branch, Party and the rest map
            // to FHeader, so saving writes to both header tables.
            transHeaderCols.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = FDataTypes.Reference.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Locations) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = transHeaderCols.headerColsList.Count() + 1,
                Address = transHeaderCols.address
            });

            transHeaderCols.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = FDataTypes.Reference.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.StorageBins) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = transHeaderCols.headerColsList.Count() + 1,
                Address = transHeaderCols.address
            });

            // Party is typed as an Account field and is the fifth and last required header field;
            // its MstTypeGroup Id is given as a literal instead of through a MstTypeGroups
            // conversion like the other lookups.
            transHeaderCols.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.Account.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = 105 },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = transHeaderCols.headerColsList.Count() + 1,
                Address = transHeaderCols.address
            });
            // From here on the header fields are hidden and set no IsRequired, so only the first
            // five fields (Date, Branch, Location, StorageBin, Party) are required.
            transHeaderCols.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = FDataTypes.Reference.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.VoucherType) },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = transHeaderCols.headerColsList.Count() + 1,
                Address = transHeaderCols.address
            });

            transHeaderCols.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.Reference.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Executives) },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = transHeaderCols.headerColsList.Count() + 1,
                Address = transHeaderCols.address
            });


            // RefBillNo and RefBillDate set explicit captions, while the other header fields set
            // none.
            transHeaderCols.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = FDataTypes.String.ToString(),
                IsHidden = true,
                Caption = "Ref Bill No",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = transHeaderCols.headerColsList.Count() + 1,
                Address = transHeaderCols.address
            });

            transHeaderCols.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = FDataTypes.Date.ToString(),
                IsHidden = true,
                Caption = "Ref Bill Date",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = transHeaderCols.headerColsList.Count() + 1,
                Address = transHeaderCols.address
            });


            // Remarks is the last header field, at position 10, and like the four before it is
            // hidden but still mapped to FHeader.
            transHeaderCols.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.String.ToString(),
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = transHeaderCols.headerColsList.Count() + 1,
                Address = transHeaderCols.address
            });


            // Adding the group only after all its fields are in place gives the result a single,
            // complete header group.
            systemDefinedColumns.TransHeaderColsList.Add(transHeaderCols);

            #endregion Header Cols

            #region Body Cols

            // Products tab, tagged B1; it holds the product rows and the only pending-setoff rule
            // in the definition.
            TransBodyFeaturesData transBodyCols = new TransBodyFeaturesData(0);
            #region Products Tab
            transBodyCols.TabName = "Products";
            // RequiredFooter and DontRequiredDefaultRow are both set to 1 here and on the
            // Composite Products tab; what they do depends on the code that reads them.
            transBodyCols.RequiredFooter = 1;
            transBodyCols.address = FTabs.B1.ToString();
            transBodyCols.DontRequiredDefaultRow = 1;

            // The Delete entry exists only when a menu item was given to the constructor, and it
            // goes only on this tab, not on Composite Products.
            if (_iMenuItem != null)
            {
                // The entry copies the tab address after being created, so the address must
                // already be set above, which it is.
                CustomMenuItem customMenuItem2 = new CustomMenuItem(_iMenuItem, "Delete");
                customMenuItem2.address = transBodyCols.address;
                transBodyCols._menuItemsList.Add(customMenuItem2);
            }

            // Product is the only required column in this tab apart from Qty and Rate; it is
            // read-only and maps to ProductId in FProducts.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.Product.ToString(),
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.InventoryProduct) },
                Width = 200,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            // The six Pending columns (positions 2 to 7) are hidden, read-only and have no table
            // mapping, so they are not saved through this definition. PendingVNoDate and
            // PendingRefBillDate are typed as String rather than Date.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PendingVNo.ToString(),
                Caption = "P VNo",
                DataType = FDataTypes.String.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PendingVNoDate.ToString(),
                Caption = "P VNo Date",
                DataType = FDataTypes.String.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PendingRefBillNo.ToString(),
                Caption = "P Ref Bill No",
                DataType = FDataTypes.String.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PendingRefBillDate.ToString(),
                Caption = "P Ref Bill Date",
                DataType = FDataTypes.String.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PendingQty.ToString(),
                Caption = "P Qty",
                DataType = FDataTypes.Quantity.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PendingBalanceQty.ToString(),
                Caption = "P Bal Qty",
                DataType = FDataTypes.Quantity.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });


            // Qty, at position 8, is the only editable, required column in this tab that is saved,
            // and its ColumnName resolves to "Qty", the same name used by the MRPAmount formula
            // and the pending-setoff key below.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Quantity.ToString(),
                Width = 60,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            // DALDEFEN has no table mapping and no width, so it is neither saved nor given an explicit
            // width.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.DALDEFEN.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            // NLC, Rate, MRP, DiscRate, Disc and AV are read-only but still mapped to FProducts,
            // so their values are saved even though the user cannot edit them in the grid.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.NLC.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.NLC.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            // Rate is required even though it is read-only, so a row can only satisfy it through a
            // value set without user typing.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                IsReadOnly = true,
                Width = 100,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            // Gross has no table mapping, so it is shown but not saved.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Gross.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                Width = 100,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });


            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            // The formula refers to columns by their ColumnName strings, so renaming Qty or MRP
            // would leave it pointing at names that no longer exist. With Qty 3 and MRP 50, the
            // expression comes to 150. The column has no table mapping, so the result is shown but
            // not saved.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.MRPAmount.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                Width = 100,
                Formula = "Qty*MRP",
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.DiscRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                IsReadOnly = true,
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.DiscRate.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Disc.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Disc.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            // GMD is hidden, read-only and unmapped, so it is neither shown nor saved through this
            // definition.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.GMD.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                Width = 100,
                IsHidden = true,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.AV.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.AV.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            // The tax columns come in rate/amount pairs (CGST, SGST, IGST): each rate is mapped to
            // FProducts, each amount is not, and all six are hidden and read-only.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CGST.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SGST.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.IGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.IGST.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            // Net is visible and read-only but has no table mapping, so it is not saved.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Net.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });

            // Barcodes is shown read-only at width 150 here and 250 on the Composite Products tab,
            // and neither column is mapped to a table.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Barcodes.ToString(),
                DataType = FDataTypes.String.ToString(),
                Width = 150,
                IsReadOnly = true,
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });


            // Narration is the last Products column, at position 27, and besides Qty it is the
            // only saved column the user can edit.
            transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = FDataTypes.String.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Position = transBodyCols.bodyColsList.Count() + 1,
                Address = transBodyCols.address
            });


            
            // Only one pending-setoff rule is defined, and it is attached to the Products tab
            // only.
            var _pendingsSettoffData = new TransPendingsSettoffData(0);
            // The key and the setoff value both resolve to "Qty", because
            // FColumnNames.Qty.ToString() returns the enum member name; renaming the Qty column or
            // its enum member would break that match.
            _pendingsSettoffData.Key = "Qty";
            _pendingsSettoffData.PendingSetoffValue = FColumnNames.Qty.ToString();
            // PendingId is given by column name only; no column with that name is added in this
            // method.
            _pendingsSettoffData.PendingId = FColumnNames.PendingId.ToString();
            transBodyCols._screenLevelPendingsSetoffList.Add(_pendingsSettoffData);


            // The Products tab is added first, so it comes before Composite Products in
            // TransBodyColsList.
            systemDefinedColumns.TransBodyColsList.Add(transBodyCols);
            #endregion

            // Composite Products tab, tagged B2; every column here is read-only, none has a table
            // mapping or is required, and the tab has no menu items and no setoff rule.
            var composite_transBodyCols = new TransBodyFeaturesData(0);
            composite_transBodyCols.TabName = "Composite Products";
            composite_transBodyCols.RequiredFooter = 1;
            composite_transBodyCols.address = FTabs.B2.ToString();
            composite_transBodyCols.DontRequiredDefaultRow = 1;

            // Positions restart at 1 because this tab has its own list, so Product here is
            // position 1 even though Products uses 1 to 27.
            composite_transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.Product.ToString(),
                IsReadOnly = true,
                Width = 200,
                Position = composite_transBodyCols.bodyColsList.Count() + 1,
                Address = composite_transBodyCols.address
            });

            // Uses the same Product data type as the first column but sets a caption, while the
            // first column does not.
            composite_transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CompositeProduct.ToString(),
                Caption="Composite Product",
                DataType = FDataTypes.Product.ToString(),
                IsReadOnly = true,
                Width = 200,
                Position = composite_transBodyCols.bodyColsList.Count() + 1,
                Address = composite_transBodyCols.address
            });

            // Unlike Qty on the Products tab, this Qty is read-only, unmapped and not required.
            composite_transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Quantity.ToString(),
                Width = 60,
                IsReadOnly=true,               
                Position = composite_transBodyCols.bodyColsList.Count() + 1,
                Address = composite_transBodyCols.address
            });

            composite_transBodyCols.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName=FColumnNames.Barcodes.ToString(),
                DataType = FDataTypes.String.ToString(),
                IsReadOnly=true,
                Width=250,
                Position=composite_transBodyCols.bodyColsList.Count()+1,
                Address=composite_transBodyCols.address
            });

            // Adding it second makes it the last entry in TransBodyColsList, after Products.
            systemDefinedColumns.TransBodyColsList.Add(composite_transBodyCols);

            #endregion Body Cols

            // The result holds one header group in TransHeaderColsList and two tabs in
            // TransBodyColsList.
            return systemDefinedColumns;
        }
    }
}
