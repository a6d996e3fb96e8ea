/*
 * Builds the layout for an SOC voucher screen as one TransFeaturesData object. The layout has a
 * general header group, a summary header group and one body grid. Each group holds column
 * descriptors that tie a screen field to a data type, an optional lookup group and an optional
 * table and column. GetSystemDefinedColumns creates every descriptor afresh on each call. The only
 * state kept between calls is the menu item given to the constructor, which decides whether the
 * body grid gets a Delete entry. Within each group, Position values follow the order in which
 * columns are added.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.BriroRen.Views
{
    public class EHASOCDesign
    {
        /// <summary>
        /// Optional menu item. When it is null, as after the parameterless constructor,
        /// GetSystemDefinedColumns adds no Delete entry to the body grid.
        /// </summary>
        IMenuItem _iMenuItem;

        #region "Constructor"

        /// <summary>
        /// Keeps the given menu item, and each later call to GetSystemDefinedColumns passes this
        /// same instance to a new CustomMenuItem for the body grid.
        /// </summary>
        public EHASOCDesign(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }

        /// <summary>
        /// Leaves _iMenuItem null, so layouts built from this instance get no Delete menu entry on
        /// the body grid. The header and body columns are the same as with the other constructor.
        /// </summary>
        public EHASOCDesign()
        {

        }

        #endregion "Constructor"

        /// <summary>
        /// Returns a new layout on every call. The two header groups go into TransHeaderColsList
        /// and the single body group into TransBodyColsList. Nothing is cached, so editing a
        /// returned layout does not change what later calls build.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            TransFeaturesData transFeaturesData = new TransFeaturesData();
            // Convert.ToString on an enum gives its name, so DefaultVS holds the text of
            // FVchTypes.SOC rather than its number. Most string fields below are filled from enum
            // names the same way.
            transFeaturesData.DefaultVS = Convert.ToString(FVchTypes.SOC);

            #region "Header Defined Columns"

            // General header group. Its address is assigned before any column is added because
            // every column copies the group's address at the moment it is created. Setting the
            // address later would leave the columns with whatever value it had before.
            TransHeaderFeaturesData headerDefList = new TransHeaderFeaturesData();
            headerDefList.MaxHeaderHeight = 300;
            headerDefList.GridLength = 60;

            // The group name comes from the FTabNames.Header name, while the summary group further
            // down is given a literal name.
            headerDefList.GBName = FTabNames.Header.ToString();
            headerDefList.ColumnDefinitions = 1;

            // The FTabs.H1 name becomes the group address and, through the initializers below, the
            // Address of every column in this group.
            headerDefList.address = FTabs.H1.ToString();

            #region - header 1

            // Position is computed from the list count before the Add, so it is 1-based and
            // follows insertion order. Date is added to an empty list and gets 1, Branch 2,
            // Location 3 and so on, up to Remarks at 13. Moving or inserting an Add call renumbers
            // every column after it.
            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = Convert.ToString(FDataTypes.Date),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            // For combo fields, MstTypeGroup carries the lookup group as a number. Convert.ToInt64
            // on the MstTypeGroups value yields its underlying integer, here the one for Branches.
            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = Convert.ToString(FDataTypes.MASTER_COMBO),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Branches) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            // Location, bin, sales account, price list and the summary fields map to DALDEFENHeader,
            // while date, branch, party and tax class map to FHeader. Each field has to keep the
            // table that actually holds its column.
            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = Convert.ToString(FDataTypes.MASTER_COMBO),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BranchLocations) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            // Required, with its lookup drawn from the Bins group. As the fourth field added, it
            // gets Position 4.
            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = Convert.ToString(FDataTypes.MASTER_COMBO),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Bins) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            // Party uses ADVANCED_COMBO rather than MASTER_COMBO and keeps the selected account id
            // in the FHeader AccountId column.
            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = Convert.ToString(FDataTypes.ADVANCED_COMBO),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Accounts) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            // The sales account id is stored in the ContraAccId column, so the column name differs
            // from the field name. It also sets an explicit Caption, which many of the fields
            // leave unset.
            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SalesAccount.ToString(),
                DataType = Convert.ToString(FDataTypes.ADVANCED_COMBO),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.SalesLedgers) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Caption = "Sales A/C",
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            // Tax class and price list have no IsRequired setting. The six fields above them are
            // all marked required.
            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.TaxClass.ToString(),
                DataType = Convert.ToString(FDataTypes.MASTER_COMBO),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.TaxClasses) },
                Caption = "Tax Class",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PriceList.ToString(),
                DataType = Convert.ToString(FDataTypes.MASTER_COMBO),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.PriceLists) },
                Caption = "Price List",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.PriceListId.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            // Voucher type and executive are marked IsHidden but still carry FHeader table
            // mappings.
            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = Convert.ToString(FDataTypes.MASTER_COMBO),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.VoucherTypes) },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            // The lookup id comes from MstTypeId.Executives, a different enum from the
            // MstTypeGroups values used by the other header combos. Both are turned into a long in
            // the same way.
            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = Convert.ToString(FDataTypes.MASTER_COMBO),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.Executives) },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            // Ref bill number and ref bill date are optional and map to FHeader columns of the
            // same names.
            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = Convert.ToString(FDataTypes.TEXT),
                Caption = "Ref Bill No",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = Convert.ToString(FDataTypes.Date),
                Caption = "Ref Bill Date",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            // Remarks is the last general field, at Position 13. A field added after it would get
            // 14.
            headerDefList.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = Convert.ToString(FDataTypes.TEXT),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = headerDefList.headerColsList.Count() + 1,
                Address = headerDefList.address
            });

            #endregion - header 1

            #region - H2

            // Second header group, addressed H2 and named Summary. Positions restart at 1 because
            // this group counts its own list. Its GridLength is 40, against 60 for the general
            // group.
            TransHeaderFeaturesData header1List = new TransHeaderFeaturesData();
            header1List.MaxHeaderHeight = 300;
            header1List.GridLength = 40;

            header1List.ColumnDefinitions = 1;
            header1List.GBName = "Summary";
            header1List.address = FTabs.H2.ToString();

            // The lookup id comes from FMstTypeId.RoundoffTypes. Positions here run RoundoffType
            // 1, Roundoff 2, BillValue 3.
            header1List.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RoundoffType.ToString(),
                DataType = Convert.ToString(FDataTypes.MASTER_COMBO),
                Caption = "Roundoff Type",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffTypeId.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(FMstTypeId.RoundoffTypes) },
                Position = header1List.headerColsList.Count() + 1,
                Address = header1List.address
            });

            // Read-only amount stored in the RoundoffAmt column. Unlike RoundoffType, it has no
            // lookup group.
            header1List.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Roundoff.ToString(),
                DataType = Convert.ToString(FDataTypes.AMOUNT),
                IsReadOnly = true,
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffAmt.ToString(),
                Position = header1List.headerColsList.Count() + 1,
                Address = header1List.address
            });

            // TableColumnName is the literal "BillValue" rather than an FTableColumns name, so
            // renaming that column means editing this string. Height, FontSize and FontWeight are
            // set on this field and on no other field in the method.
            header1List.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BillValue.ToString(),
                DataType = Convert.ToString(FDataTypes.AMOUNT),
                Caption = "Bill Value",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = "BillValue",
                Height = 30,
                FontSize = 14,
                FontWeight = "Bold",
                IsReadOnly = true,
                Position = header1List.headerColsList.Count() + 1,
                Address = header1List.address
            });

            #endregion - H2

            // The order of these two Adds fixes the group order: the general group comes before
            // the summary group in TransHeaderColsList.
            transFeaturesData.TransHeaderColsList.Add(headerDefList);
            transFeaturesData.TransHeaderColsList.Add(header1List);

            #endregion "Header Defined Columns"

            #region "Body Defined Columns"

            // The single body grid, addressed B1. Its address is set before the menu item and the
            // columns are created because both copy it.
            TransBodyFeaturesData bodyList = new TransBodyFeaturesData();
            bodyList.TabName = FTabNames.General.ToString();
            bodyList.RequiredFooter = 1;

            bodyList.address = FTabs.B1.ToString();

            bodyList.DontRequiredDefaultRow = 1;

            // The Delete entry is added only when a menu item was supplied. With the parameterless
            // constructor, the body's menu list is left as it was.
            if (_iMenuItem != null)
            {
                // Wraps the stored menu item under the Delete name and gives it the body address,
                // so it carries the same B1 address as the grid's columns.
                CustomMenuItem _convertedMenu = new CustomMenuItem(_iMenuItem, FMenuItemNames.Delete);
                _convertedMenu.address = bodyList.address;
                bodyList._menuItemsList.Add(_convertedMenu);
            }

            // Body positions start again at 1. Product gets 1, the four pending columns 2 to 5,
            // Qty 6, MRP 7, Rate 8, Gross 9, DiscRate 10, Disc 11, GMD 12, AV 13, CGSTRate 14,
            // CGST 15, SGSTRate 16, SGST 17, IGSTRate 18, IGST 19, Net 20 and Narration 21.
            // Product is a read-only, required COMBO_TEXTBOX and, at 200, the widest column.
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = Convert.ToString(FDataTypes.COMBO_TEXTBOX),
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Products) },
                Width = 200,
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });


            // The four pending columns are hidden and read-only, and they set no TableName or
            // TableColumnName, so they carry no table mapping. PendingVNoDate is typed TEXT, not
            // Date.
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingVNo.ToString(),
                Caption = "P VNo",
                DataType = Convert.ToString(FDataTypes.TEXT),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingVNoDate.ToString(),
                Caption = "P VNo Date",
                DataType = Convert.ToString(FDataTypes.TEXT),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            // The pending quantity columns use DECIMAL, the same type as Qty.
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingQty.ToString(),
                Caption = "P Qty",
                DataType = Convert.ToString(FDataTypes.DECIMAL),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingBalanceQty.ToString(),
                Caption = "P Bal Qty",
                DataType = Convert.ToString(FDataTypes.DECIMAL),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });

            // Product, Qty and Rate are the only body columns marked required.
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = Convert.ToString(FDataTypes.DECIMAL),
                Width = 60,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });


            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = Convert.ToString(FDataTypes.AMOUNT),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });


            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = Convert.ToString(FDataTypes.RATE),
                Width = 100,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            // Gross, Net and the CGST, SGST and IGST amount columns are read-only and carry no
            // table mapping. Their rate columns, by contrast, map to FProducts.
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Gross.ToString(),
                DataType = Convert.ToString(FDataTypes.AMOUNT),
                Width = 100,
                IsReadOnly = true,
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            // DiscRate and Disc are both editable and both mapped to FProducts.
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.DiscRate.ToString(),
                DataType = Convert.ToString(FDataTypes.RATE),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.DiscRate.ToString(),
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });

            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Disc.ToString(),
                DataType = Convert.ToString(FDataTypes.AMOUNT),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Disc.ToString(),
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });

            // GMD is hidden, read-only and unmapped. AV, right after it, is read-only but not
            // hidden and maps to FProducts AV.
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.GMD.ToString(),
                DataType = Convert.ToString(FDataTypes.AMOUNT),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.AV.ToString(),
                DataType = Convert.ToString(FDataTypes.AMOUNT),
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.AV.ToString(),
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });

            // Each tax pair follows one pattern: a hidden, read-only RATE column mapped to
            // FProducts, then a hidden, read-only AMOUNT column with no mapping.
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGSTRate.ToString(),
                DataType = Convert.ToString(FDataTypes.RATE),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString(),
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGST.ToString(),
                DataType = Convert.ToString(FDataTypes.AMOUNT),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGSTRate.ToString(),
                DataType = Convert.ToString(FDataTypes.RATE),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString(),
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGST.ToString(),
                DataType = Convert.ToString(FDataTypes.AMOUNT),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGSTRate.ToString(),
                DataType = Convert.ToString(FDataTypes.RATE),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString(),
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGST.ToString(),
                DataType = Convert.ToString(FDataTypes.AMOUNT),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            // Net is read-only and not hidden, like Gross, and has no table mapping.
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Net.ToString(),
                DataType = Convert.ToString(FDataTypes.AMOUNT),
                Width = 100,
                IsReadOnly = true,
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });
            // Narration is the last body column, at Position 21. It is editable and maps to
            // FProducts.
            bodyList.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = Convert.ToString(FDataTypes.TEXT),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Position = bodyList.bodyColsList.Count() + 1,
                Address = bodyList.address
            });


            // A single pending setoff entry. Key and PendingSetoffValue both hold the name of the
            // Qty column, and PendingId holds the name of the PendingId column, all as
            // FColumnNames strings.
            var pendDef = new TransPendingsSettoffData { Key = FColumnNames.Qty.ToString(), PendingSetoffValue = FColumnNames.Qty.ToString(), PendingId = FColumnNames.PendingId.ToString() };
            bodyList._screenLevelPendingsSetoffList.Add(pendDef);

            // This is the only body group the method adds, and it is added after its columns, menu
            // entry and setoff list are filled.
            transFeaturesData.TransBodyColsList.Add(bodyList);

            #endregion "Body Defined Columns"

            // Returned as built. Repeated calls on the same instance produce the same groups,
            // columns and positions each time.
            return transFeaturesData;
        }
    }
}
