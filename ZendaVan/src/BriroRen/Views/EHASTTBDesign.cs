/*
 * Builds the full layout and data-mapping definition for one transaction screen, returned as a
 * single TransFeaturesData object. GetSystemDefinedColumns fills three header sections (H0, H1 and
 * H3) and one body grid (B1), in that order. Each column records its data type, its flags, its
 * 1-based position within its section and the section address it belongs to. Most columns also
 * name the table and table column that store them. A screen-level pending rule is added to the
 * body; it refers back to header and body columns by name, so column names and that rule must stay
 * in step. The only outside input is an optional IMenuItem, which decides whether the body grid
 * gets a Delete menu entry.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;
using System.Windows;
namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Holds no layout state of its own; every call to GetSystemDefinedColumns builds fresh section
    /// and column objects from constants. Only the menu item given at construction changes the
    /// result.
    /// </summary>
    public class EHASTTBDesign
    {
        /// <summary>
        /// Optional menu item. It stays null when the parameterless constructor is used, and in
        /// that case GetSystemDefinedColumns adds no Delete entry to the body grid.
        /// </summary>
        IMenuItem _iMenuItem;
        /// <summary>
        /// Helper used only to produce the single H0 column. This class assigns it nothing beyond
        /// its default value.
        /// </summary>
        CommonScreenHelper _colsHelper = default;
        /// <summary>
        /// Use this constructor when the body grid should carry a Delete menu entry wired to the
        /// given menu item.
        /// </summary>
        public EHASTTBDesign(IMenuItem iMenuItem)
        {
            this._iMenuItem = iMenuItem;

        }
        /// <summary>
        /// Leaves _iMenuItem null, so the resulting definition has an empty body menu list, at
        /// least as far as this class adds to it.
        /// </summary>
        public EHASTTBDesign()
        {

        }
        /// <summary>
        /// Builds the definition in a fixed order: H0, then H1, then H3, then the body grid with
        /// its columns and pending rule. Each column's Position is taken from the current count of
        /// its own list plus one, just before the Add call. Inserting, removing or reordering an
        /// Add therefore renumbers every column after it in that section.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            // DefaultVS is set to the literal "STB"; nothing else in this method reads it.
            TransFeaturesData transFeaturesData = new TransFeaturesData(0);
            transFeaturesData.DefaultVS = "STB";
            #region###Header###
            // H0 holds a single column produced by the helper. It receives the next free position,
            // which is 1 on this empty list, and the H0 address.
            TransHeaderFeaturesData H0 = new TransHeaderFeaturesData(0);
            H0.MaxHeaderHeight = 25;
            H0.address = FTabs.H0.ToString();
            H0.headerColsList.Add(_colsHelper.InclusiveColumn(H0.headerColsList.Count() + 1, H0.address));

            // H1 is the main header section: one column definition, a grid length of 60 and a
            // group named "Header". Its columns mix three storage tables: FHeader, DALDEFENHeader
            // and FLinkedData.
            TransHeaderFeaturesData H1 = new TransHeaderFeaturesData(0);
            H1.MaxHeaderHeight = 300;
            H1.GridLength = 60;
            H1.GBName = "Header";
            H1.ColumnDefinitions = 1;
            // The address must be set before any column is added, because each column copies
            // H1.address into its own Address when it is created. Setting it later would leave the
            // columns holding the earlier value.
            H1.address = FTabs.H1.ToString();

            // The first H1 column, so Count() is 0 and Date gets Position 1. Branch then gets 2,
            // Location 3, StorageBin 4, and so on down to Remarks at 14.
            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            // Branch and Party are later named by the pending rule as its branch and base.
            // Renaming either column here breaks that link.
            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.Int32.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Branch) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            // Location and StorageBin are stored on the DALDEFENHeader table, not FHeader, so they
            // persist separately from the main header fields.
            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = FDataTypes.Int32.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Location) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = FDataTypes.Int32.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.StorageBin) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            // The destination branch is stored in FLinkedData.LinkedId, not on a header table, and
            // it draws its values from the LinkedBranch master group. The pending rule refers to
            // it as PendingToBranch.
            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ToBranch.ToString(),
                DataType = FDataTypes.Int32.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.LinkedBranch) },
                TableName = FTables.FLinkedData.ToString(),
                TableColumnName = FTableColumns.LinkedId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            // Party is hidden and not marked required, yet it is still mapped to FHeader.AccountId
            // and used as the pending rule's base.
            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.CommonMst.ToString(),
                IsHidden = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Party) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            // Sales account is required and maps to DALDEFENHeader.ContraAccId. Its caption
            // differs from its column name.
            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SalesAccount.ToString(),
                DataType = FDataTypes.CommonMst.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.SalesAccount) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Caption = "Sales A/C",
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            // Tax Class and Price List are optional lookups. Tax Class is stored on FHeader, while
            // Price List is stored on DALDEFENHeader.
            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.TaxClass.ToString(),
                DataType = FDataTypes.Int32.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.TaxClass) },
                Caption = "Tax Class",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PriceList.ToString(),
                DataType = FDataTypes.Int32.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.PriceList) },
                Caption = "Price List",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.PriceListId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            // VoucherType and Executive are hidden but keep their FHeader mappings.
            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = FDataTypes.Int32.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.VoucherType) },
                IsHidden=true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.Int32.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Executive) },
                IsHidden = true, 
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption="Ref Bill No",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                Caption = "Ref Bill Date",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            // CopyVNo has no TableName or TableColumnName, unlike the other H1 columns.
            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CopyVNo.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            H1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.String.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address,
            });

            // H3 is the product-entry strip: a group named "Products", one row definition and a
            // grid length of 30. It is added to the header list after H1 and is addressed as H3;
            // the definition has no H2 section.
            TransHeaderFeaturesData H3 = new TransHeaderFeaturesData(0);
            H3.MaxHeaderHeight = 300;
            H3.GridLength = 30;
            H3.RowDefinitions = 1;
            // Section-level validation is switched off here, even though ProductAlias and Product
            // below are marked IsRequired.
            H3.RequiredValidation = false;
            H3.GBName = "Products";
            H3.address = FTabs.H3.ToString();

            // The alias lookup binds to the Product column through BindingMember and shows the
            // master's "Code" member. Its group id comes from the MstTypeId enum, not
            // MstTypeGroups, and is converted with ToInt32 rather than ToInt64.
            H3.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ProductAlias.ToString(),
                BindingMember =FColumnNames.Product.ToString(),
                DisplayMemberPath="Code",
                DataType = FDataTypes.CommonMst.ToString(),
                Caption = "Product Alias",
                MstTypeGroup = new MstType() { Id = Convert.ToInt32(MstTypeId.ProductAlias) },
                IsRequired = true,
                Width = 190,
                Position = H3.headerColsList.Count() + 1,
                Address = H3.address,
            });

            // Product in H3 has no table mapping. The stored product is the body grid's Product
            // column, which maps to FProducts.ProductId.
            H3.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.CommonMst.ToString(),
                Caption = "Product",
                MstTypeGroup = new MstType() { Id = Convert.ToInt32(MstTypeGroups.Product) },
                IsRequired = true,
                Width = 190,
                Position = H3.headerColsList.Count() + 1,
                Address = H3.address,
            });

            // Qty is the only H3 column given a CommonMst value, one whose Name is the string "1".
            H3.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Decimal16.ToString(),
                CommonMst=new CommonMstData() { Name="1"},
                IsHidden=false,
                Width = 60,
                Position = H3.headerColsList.Count() + 1,
                Address = H3.address,
            });

            // Rate and MRP exist in H3 but are hidden and unmapped. They mirror the body columns
            // of the same names.
            H3.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Decimal2.ToString(),
                IsHidden = true,
                Width = 110,
                Position = H3.headerColsList.Count() + 1,
                Address = H3.address,
            });

            H3.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsHidden = true,
                Width = 110,
                Position = H3.headerColsList.Count() + 1,
                Address = H3.address,
            });

            // A button column with no table mapping. It is the last H3 column, at Position 6.
            H3.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Add.ToString(),
                Caption="Add",
                DataType = FDataTypes.Button.ToString(),
                Width = 80,
                ToolTip= "Electronic Home Appliances",
                Position = H3.headerColsList.Count() + 1,
                Address = H3.address,
            });
            // Sections are added in the order H0, H1, H3, which is the order they appear in
            // TransHeaderColsList.
            transFeaturesData.TransHeaderColsList.Add(H0);
            transFeaturesData.TransHeaderColsList.Add(H1);
            transFeaturesData.TransHeaderColsList.Add(H3);
            #endregion

            // The body grid is tab "Products" at address B1. RequiredFooter and
            // DontRequiredDefaultRow are both set to 1.
            TransBodyFeaturesData TB = new TransBodyFeaturesData(0);
            TB.TabName = "Products";
            TB.RequiredFooter = 1;
            TB.address = FTabs.B1.ToString();
            TB.DontRequiredDefaultRow = 1;

            // Adds the "Delete" entry only when a menu item was supplied to the constructor.
            if (_iMenuItem != null)
            {
                CustomMenuItem cmi1 = new CustomMenuItem(_iMenuItem, "Delete");
                cmi1.address = TB.address;
                TB._menuItemsList.Add(cmi1);
            }

            // Body positions start again at 1 in this separate list, so Product is 1, Qty 2, the
            // DALDEFEN button 3, Rate 4 and so on. Product is read-only in the grid but still
            // required, and it is mapped to FProducts.ProductId.
            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.CommonTypeCode.ToString(),
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Product) },
                Width = 200,
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            // Qty is the pending rule's value column. Like Rate, it is required and stored on
            // FProducts.
            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Decimal16.ToString(),
                Width = 60,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            // A button column in third place, between Qty and Rate. It has no table mapping.
            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.DALDEFEN.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Width = 80,
                ToolTip = "Electronic Home Appliances",
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            // Rate is required and MRP is optional; both are stored on FProducts.
            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Decimal2.ToString(),
                Width = 100,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            // Gross is read-only and has no table mapping, while AV below is read-only but mapped
            // to FProducts.AV.
            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Gross.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.AV.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.AV.ToString(),
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            #region Tax
            // Each of the three tax pairs follows the same pattern: a hidden, read-only rate
            // column mapped to FProducts, followed by a hidden, read-only amount column with no
            // table mapping.
            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CGSTRate.ToString(),
                DataType = FDataTypes.Decimal2.ToString(),
                Width = 100,
                IsHidden=true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString(),
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            // The CGST amount has no TableName, unlike CGSTRate above it.
            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CGST.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsHidden = true,
                Width = 100,
                IsReadOnly = true,
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SGSTRate.ToString(),
                DataType = FDataTypes.Decimal2.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString(),
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SGST.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.IGSTRate.ToString(),
                DataType = FDataTypes.Decimal2.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString(),
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.IGST.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });
            #endregion

            // Net is read-only and unmapped, and it comes after all of the tax columns.
            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Net.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            // Barcodes is a read-only string column with no table mapping.
            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Barcodes.ToString(),
                Caption = "Barcodes",
                DataType = FDataTypes.String.ToString(),
                Width = 150,
                IsReadOnly = true,
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            // Narration is the last body column and the only free-text column stored on FProducts.
            TB.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = FDataTypes.String.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Position = TB.bodyColsList.Count() + 1,
                Address = TB.address,
            });

            #region Screen Level Pendings
            // The pending rule names its columns by string, so each value here must match a
            // ColumnName defined above. Branch, Party and ToBranch come from H1, while Product and
            // Qty exist in both H3 and the body grid.
            TransPendingsData TP = default;
            TP = new TransPendingsData(0);
            TP.PendingBranch = FColumnNames.Branch.ToString();
            TP.PendingBase = FColumnNames.Party.ToString();
            TP.PendingItem = FColumnNames.Product.ToString();
            TP.PendingValue = FColumnNames.Qty.ToString();
            // The enum value is stored as an int in PendingType.
            TP.PendingType = Convert.ToInt32(PendingType.STock_To_Branch);
            TP.PendingToBranch = FColumnNames.ToBranch.ToString();
            // The rule is attached to the body grid TB, not to transFeaturesData directly.
            TB._screenLevelPendingsList.Add(TP);
            #endregion

            // The body grid is added only after all of its columns, its menu entry and its pending
            // rule are in place.
            transFeaturesData.TransBodyColsList.Add(TB);

            // Returns a new object graph on each call, with nothing cached between calls.
            return transFeaturesData;
        }
    }
}
