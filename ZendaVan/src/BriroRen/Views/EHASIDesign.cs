/*
 * Describes a point-of-sale sales bill screen as a TransFeaturesData tree. Every column, ledger
 * posting, pending rule and set-off in it refers to other columns only by name string.
 * GetSystemDefinedColumns builds four header sections (toolbar H0, product entry H1, main header
 * H2, collection H3) and two body grids (products B1, composite B2), then attaches each to the
 * root once that region is done. The constructor used decides whether _iMenuItem is set, and
 * GetSystemDefinedColumns reads it when it builds the products grid. Column sets shared with other
 * screens come from _colsHelper, whose methods are given a position or count plus a section
 * address. Nothing is cached: each call builds and returns a fresh tree.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using FMstTypeGroups = TalleTor.LandevelEnums.MstTypeGroups;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Builds the column, ledger and pending-order layout for the point-of-sale sales bill screen.
    /// The layout is data only: each column, ledger posting and pending rule names other columns by
    /// their FColumnNames string, so renaming a column means updating every place that refers to
    /// it.
    /// </summary>
    public class EHASIDesign
    {
        /// <summary>
        /// Source of the column sets spliced into the toolbar, the main header and the collection
        /// panel. Each of its methods is passed either the next 1-based position or the current
        /// column count, together with the address of the section being built. What it returns is
        /// added to that section at that point of the build, so its columns sit between the
        /// hand-written ones around the call.
        /// </summary>
        CommonScreenHelper _colsHelper;

        /// <summary>
        /// Passed to CustomMenuItem together with the caption "Delete" when the products grid is
        /// built. The same instance is read on every call, so every screen definition returned by
        /// one EHASIDesign object shares it.
        /// </summary>
        IMenuItem _iMenuItem;

        /// <summary>
        /// The menu item is kept only so GetSystemDefinedColumns can attach a Delete context menu
        /// to the products grid.
        /// </summary>
        public EHASIDesign(IMenuItem iMenuItem)
        {
            // The argument is stored without a null check, so passing null has the same effect as
            // the parameterless constructor.
            _iMenuItem = iMenuItem;
        }
        /// <summary>
        /// With this constructor _iMenuItem stays null, and the products grid is built without the
        /// Delete menu item.
        /// </summary>
        public EHASIDesign()
        {
        }

        /// <summary>
        /// Returns a new screen definition on each call with four header sections and two body
        /// grids. Columns in each section are numbered 1, 2, 3 … in the order they are added, so
        /// moving an Add call renumbers every column after it.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            // Root of the returned tree. Nothing is attached to it until a whole region is built:
            // the four header sections are added at the end of the Header region, and each grid is
            // added after its own columns and rules.
            TransFeaturesData _screen1 = new TransFeaturesData(0);
            // Selects the POS layout as the screen's default view.
            _screen1.DefaultVS = "POS";
            #region Header
            // The top toolbar strip of buttons and checkboxes. Its controls bind to no table
            // column except the credit bill and without-inventory flags.
            TransHeaderFeaturesData _hRefresh = new TransHeaderFeaturesData(0);
            // The strip is capped at 25, against 300 for the other three header sections. It sets
            // no GridLength or ColumnDefinitions of its own, unlike those sections.
            _hRefresh.MaxHeaderHeight = 25;
            // Each section's address is copied into every column it owns, and ledger and pending
            // rules use these addresses to say which section a value is read from.
            _hRefresh.address = FTabs.H0.ToString();
            // First toolbar column, so it gets Position 1. Positions in this strip run 1 to 12: MR
            // 1, PC 2, CC 3, CS 4, BB 5, CD 6, Ex 7, BA 8, the inclusive column 9, ByCard 10,
            // WithoutInverntory 11, CB 12. The count is read before the new column is added, so
            // each new column gets the count plus one.
            _hRefresh.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.MstRefresh.ToString(),
                ToolTip = "Mst Refresh",
                Caption = "MR",
                DataType = FDataTypes.Button.ToString(),
                IsHidden = false,
                Address = _hRefresh.address,
                Position = _hRefresh.headerColsList.Count() + 1
            });
            // PC sets no Caption, unlike MR. It also sets no OtherTabId, unlike CC, CS, BB, CD and
            // Ex, so nothing in this definition links it to another tab.
            _hRefresh.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PC.ToString(),
                ToolTip = "Party Creation",
                DataType = FDataTypes.Button.ToString(),
                IsHidden = false,
                Address = _hRefresh.address,
                Position = _hRefresh.headerColsList.Count() + 1
            });
            // OtherTabId stores the FOtherTabs member as its int value through Convert.ToInt32. A
            // new button meant to point at a summary tab needs the same field set in the same way.
            _hRefresh.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CC.ToString(),
                ToolTip = "Customer Creation",
                DataType = FDataTypes.Button.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.CustomerCreationSummary),
                IsHidden = false,
                Address = _hRefresh.address,
                Position = _hRefresh.headerColsList.Count() + 1
            });
            // CS leaves IsHidden unset, so it keeps whatever default TransColumnPropertiesData
            // gives. MR, PC and CC set it to false explicitly.
            _hRefresh.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CS.ToString(),
                ToolTip = "Customer Search",
                OtherTabId = Convert.ToInt32(FOtherTabs.CustomerSearch),
                DataType = FDataTypes.Button.ToString(),
                Address = _hRefresh.address,
                Position = _hRefresh.headerColsList.Count() + 1
            });
            // BB sits at Position 5 and names FOtherTabs.BuyBackSummary. The buyback columns of
            // the main header and the collection panel come separately from _colsHelper, not from
            // this button's definition.
            _hRefresh.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BB.ToString(),
                OtherTabId = Convert.ToInt32(FOtherTabs.BuyBackSummary),
                ToolTip = "BuyBack",
                DataType = FDataTypes.Button.ToString(),
                Address = _hRefresh.address,
                Position = _hRefresh.headerColsList.Count() + 1
            });
            // CD and BA are the two hidden buttons in the strip, yet they still hold positions 6
            // and 8. Hiding a column does not renumber the columns after it, because Position is
            // fixed when the column is added.
            _hRefresh.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CD.ToString(),
                ToolTip = "Charges Deductions",
                OtherTabId = Convert.ToInt32(FOtherTabs.ChargesDeductionsSummary),
                DataType = FDataTypes.Button.ToString(),
                IsHidden = true,
                Address = _hRefresh.address,
                Position = _hRefresh.headerColsList.Count() + 1
            });
            // Ex, at Position 7, is linked to FOtherTabs.ExchangeSummary and sets no IsHidden.
            _hRefresh.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Ex.ToString(),
                ToolTip = "Exchange",
                OtherTabId = Convert.ToInt32(FOtherTabs.ExchangeSummary),
                DataType = FDataTypes.Button.ToString(),
                Address = _hRefresh.address,
                Position = _hRefresh.headerColsList.Count() + 1
            });
            // BA has no OtherTabId and no table binding, unlike the other hidden button CD, which
            // does carry an OtherTabId.
            _hRefresh.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BA.ToString(),
                ToolTip = "Bills Adjustment",
                DataType = FDataTypes.Button.ToString(),
                IsHidden = true,
                Address = _hRefresh.address,
                Position = _hRefresh.headerColsList.Count() + 1
            });
            // The helper gets the next 1-based position and the section address, so the inclusive
            // column keeps its place in sequence between the buttons and the checkboxes.
            _hRefresh.headerColsList.Add(_colsHelper.InclusiveColumn(_hRefresh.headerColsList.Count() + 1, _hRefresh.address));
            // ByCard has no TableName, so unlike WithoutInverntory and CB it names no stored
            // column. It gets Position 10 because the inclusive column added just before it took
            // 9.
            _hRefresh.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ByCard.ToString(),
                ToolTip = "Card",
                DataType = FDataTypes.CheckBox.ToString(),
                Address = _hRefresh.address,
                Position = _hRefresh.headerColsList.Count() + 1
            });
            // The without-inventory flag is stored on the sales header. The order-details pending
            // rule on the products grid keys off this column and applies only while its value is
            // 0.
            _hRefresh.headerColsList.Add(_colsHelper.GetCheckBoxColumn(FColumnNames.WithoutInverntory, "WOI", "Without Inverntory", FTables.DALDEFENSalesHeader,
                FTableColumns.WOI, true, _hRefresh.headerColsList.Count() + 1, _hRefresh.address));
            // The credit bill flag is hidden but still persisted. The order pending rule on the
            // header keys off this column and applies only while its value is 0.
            _hRefresh.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CB.ToString(),
                ToolTip = "Credit Bill",
                DataType = FDataTypes.CheckBox.ToString(),
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.CB.ToString(),
                IsHidden = true,
                Address = _hRefresh.address,
                Position = _hRefresh.headerColsList.Count() + 1
            });

            // The product entry panel. A product is picked and priced here, then added to the
            // products grid with the Add button. Its columns bind to no table, so nothing typed
            // here is saved until the row is added.
            TransHeaderFeaturesData _productsHeader = new TransHeaderFeaturesData(0);
            // This panel holds 21 columns, from ProductAlias at 1 to Add at 21. Its height is
            // capped at 300, with the vertical scrollbar set to Auto below it.
            _productsHeader.MaxHeaderHeight = 300;
            // Horizontal scrolling is disabled. Because ColumnDefinitions is set to 1, the fields
            // stack in one column and only the vertical direction is left to scroll.
            _productsHeader.HorizontalScrollBarVisibility = "Disabled";
            _productsHeader.VerticalScrollBarVisibility = "Auto";
            // Rows here are 35 high, against 45 in the main header and 20 in the collection panel.
            _productsHeader.GridLength = 35;
            // GBName is "Products", the same text as the products grid's TabName. They are
            // separate properties on separate sections, so changing one does not change the other.
            _productsHeader.GBName = "Products";
            // H1 is copied into every column of this panel. It is a different address from B1, the
            // grid that the Add button fills.
            _productsHeader.address = FTabs.H1.ToString();
            // Required checks are turned off for this panel so the bill can be saved while the
            // entry fields are empty, even though some of its columns are marked required.
            _productsHeader.RequiredValidation = false;
            // One column per row lays the fields out as a vertical list, each row GridLength high.
            _productsHeader.ColumnDefinitions = 1;
            // The alias lookup binds to the same Product value as the next column and shows the
            // product's Code, so choosing by alias or by name fills the same product.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ProductAlias.ToString(),
                BindingMember = FColumnNames.Product.ToString(),
                DisplayMemberPath = "Code",
                DataType = FDataTypes.GPUnique.ToString(),
                Caption = "Product Alias",
                MstTypeGroup = new MstType { Id = Convert.ToInt32(MstTypeId.Products) },
                IsRequired = true,
                Width = 190,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // Position 2. This is the column the alias lookup above binds to. Its master type is
            // converted with Convert.ToInt32, where the header and grid master types use
            // Convert.ToInt64.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.GPUnique.ToString(),
                Caption = "(or) Product",
                MstTypeGroup = new MstType { Id = Convert.ToInt32(MstTypeId.Products) },
                IsRequired = true,
                Width = 190,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // BalanceQty is hidden and bound to no table. No ledger or pending rule in this method
            // names it; the products grid has PendingBalanceQty in its place.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BalanceQty.ToString(),
                DataType = FDataTypes.Double.ToString(),
                ToolTip = "Balance Qty",
                Caption = "Balance Qty",
                IsHidden = true,
                Width = 110,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // The dotted name reads the Name of the selected Product for display only. It is
            // read-only and is not itself a field of the section.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = "Product.Name",
                Caption = "Product",
                DataType = FDataTypes.TextBox.ToString(),
                Width = 110,
                IsReadOnly = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // Qty, at Position 5, is an Integer column and the only panel column given a CommonMst
            // value, the string "1". The grid's own Qty, at Position 8, is the one bound to
            // FProducts and used by the pending rule and the set-off.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                CommonMst = new CommonMstData { Name = "1" },
                Width = 110,
                IsRequired = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // NLC is hidden in this panel, while the grid's NLC column is visible and bound to
            // FTableColumns.NLC.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.NLC.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 110,
                IsHidden = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // Rate uses the Rate data type, as DiscRate and the tax-rate columns do. It is not
            // marked required here, but the grid's Rate column is.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 110,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // Gross is read-only and has no table binding, both here and in the grid.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Gross.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 110,
                IsReadOnly = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // MRP is hidden in the panel. In the grid it is visible, bound to FProducts, and read
            // by the MRPAmount formula.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsHidden = true,
                Width = 110,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // DiscRate and Disc, positions 10 and 11, are the visible discount inputs of the
            // panel. Both are bound to the products table only in the grid.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.DiscRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 110,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Disc.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 110,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // The tax rate and amount columns are hidden and read-only. They hold computed values
            // carried into the grid row and are never entered by the user.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // CGST takes position 13, after its rate at 12. The tax pairs run CGST 12 and 13, SGST
            // 14 and 15, and IGST 16 and 17.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGST.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGST.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGST.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // GMD is position 18. Like the tax columns it is hidden, read-only and unbound here,
            // and in the grid it stays unbound.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.GMD.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // AV is position 19. In the grid AV is bound to FProducts and is the amount of the
            // sales debit posting.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.AV.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // Net is the last value column at position 20, directly before the Add button at 21.
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Net.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 110,
                IsHidden = true,
                IsReadOnly = true,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });
            // Adds the entry fields as a new row in the products grid (address B1).
            _productsHeader.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Add.ToString(),
                Caption = "Add",
                DataType = FDataTypes.Button.ToString(),
                Width = 80,
                Position = _productsHeader.headerColsList.Count() + 1,
                Address = _productsHeader.address
            });

            // Main bill header. Party, branch and date here are the columns that every ledger
            // posting and pending rule names for its account, branch and date.
            TransHeaderFeaturesData _header = new TransHeaderFeaturesData(0);
            // Same 300 cap and scroll settings as the product panel. Each row is 45 high.
            _header.MaxHeaderHeight = 300;
            _header.GridLength = 45;
            _header.GBName = "Header";
            _header.HorizontalScrollBarVisibility = "Disabled";
            _header.VerticalScrollBarVisibility = "Auto";
            _header.ColumnDefinitions = 1;
            // H2 is the address of these columns. The two pending rules added later in this region
            // are attached to this section too.
            _header.address = FTabs.H2.ToString();
            // Date is position 1, required, and saved as FHeader.Date.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = FDataTypes.Date.ToString(),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // Branch is saved on the common header table, while location and bin are saved on the
            // sales-specific header table. The TableName on each column decides which table gets
            // its value.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.Branches) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address

            });
            // Location and StorageBin, positions 3 and 4, are required like Branch. No ledger
            // posting or pending rule in this method reads either of them.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.Locations) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address

            });
            // StorageBin is saved under BinId on DALDEFENHeader, a different name from the column.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.StorageBins) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address

            });
            // Party is the account side of every ledger entry in this screen, so each payment, tax
            // and sales posting is made against the selected party.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.GPUnique.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = 105 },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // The pending order and delivery buttons are hidden. The pending rules below still
            // name this section's Party, Branch and Financier columns.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.GetPendingOrders.ToString(),
                DataType = FDataTypes.Button.ToString(),
                IsHidden = true,
                Caption = "Get Pending Orders",
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // GetPendingDeliveries, at position 7, has no table binding, and no column or rule in
            // this method names either hidden button.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.GetPendingDeliveries.ToString(),
                DataType = FDataTypes.Button.ToString(),
                IsHidden = true,
                Caption = "Get Pending Deliveries",
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // The sales, exchange, cash, card and UPI accounts are all required because the ledger
            // entries below use them as contra accounts. A bill without one would have a posting
            // with no counter account.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SalesAccount.ToString(),
                DataType = FDataTypes.GPUnique.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.SalesAccounts) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Caption = "Sales A/C",
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // ExSalesAccount, position 9, draws from the same SalesAccounts master type as
            // SalesAccount. It is stored as ExchangeAccId on the sales header, while SalesAccount
            // is stored as ContraAccId on DALDEFENHeader.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ExSalesAccount.ToString(),
                DataType = FDataTypes.GPUnique.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.SalesAccounts) },
                Caption = "Exchange A/C",
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.ExchangeAccId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });


            // CashAccount, position 10, is the contra account of two postings in the collection
            // panel: the cash credit and the refund debit.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CashAccount.ToString(),
                DataType = FDataTypes.GPUnique.ToString(),
                IsRequired = true,
                Caption = "Cash A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.CashAccounts) },
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.CashAccId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // CardAccount and UPIAccount use the same literal master type number instead of a
            // named MstTypeId member. They are stored in separate columns, CardAccId and UPIAccId.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CardAccount.ToString(),
                DataType = FDataTypes.GPUnique.ToString(),
                IsRequired = true,
                Caption = "Card A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(101) },
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.CardAccId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // UPIAccount is position 12. The buyback helper called next receives 12, the count at
            // that moment, as its start.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.UPIAccount.ToString(),
                DataType = FDataTypes.GPUnique.ToString(),
                IsRequired = true,
                Caption = "UPI A/C",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(101) },
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.UPIAccId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // The buyback header columns start after the current count, so they follow the UPI
            // account in position order.
            _header.headerColsList.AddRange(_colsHelper.BuyBackHeaderColumns(_header.headerColsList.Count(), _header.address));
            // From TaxClass onward, positions depend on how many columns the buyback helper
            // returned. If it returned none, TaxClass would be position 13. TaxClass is saved to
            // FHeader and is not required.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.TaxClass.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.TaxClass) },
                Caption = "Tax Class",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // PriceList is saved on DALDEFENHeader, while TaxClass goes to FHeader. Neither is
            // marked required.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PriceList.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.PriceLists) },
                Caption = "Price List",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.PriceListId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // VoucherType takes its master type from FMstTypeGroups, the alias declared at the top
            // for LandevelEnums.MstTypeGroups, rather than from MstTypeId.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(FMstTypeGroups.VoucherTypes) },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // Executive is hidden but still bound to FHeader.ExecutiveId.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.Executives) },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // The discount rate and Fill button are plain screen fields with no table binding.
            // Only the per-row discount values in the grid are saved.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.DiscPercentage.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 85,
                Caption = "Disc Rate",
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // DiscPersFill is the only column in this method named from FDMSColumnNames instead of
            // FColumnNames.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FDMSColumnNames.DiscPersFill.ToString(),
                Caption = "Fill",
                DataType = FDataTypes.Button.ToString(),
                Width = 55,
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // Is Finance is the key for the delivery pending rule, which applies only while this
            // value is 0.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IsFinance.ToString(),
                Caption = "Is Finance",
                DataType = FDataTypes.CheckBox.ToString(),
                Width = 230,
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.IsFinance.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // RefBillNo and RefBillDate are hidden and saved to FHeader. They come just before the
            // customer creation columns spliced in next.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                IsHidden = true,
                Caption = "Ref Bill No",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = FDataTypes.Date.ToString(),
                IsHidden = true,
                Caption = "Ref Bill Date",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // The customer creation columns are inserted at the current count, between the
            // reference bill fields and Remarks.
            _header.headerColsList.AddRange(_colsHelper.CustomerCreationSummaryColumns(_header.headerColsList.Count(), _header.address));
            // Remarks comes after however many customer creation columns were added, so its
            // position is not fixed by this code alone. It is hidden but saved to FHeader.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // Financier is hidden but is the base of the delivery pending rule and the contra
            // account for the financier balance posting.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Financier.ToString(),
                Caption = "Financier",
                DataType = FDataTypes.GPUnique.ToString(),
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.FinancierId.ToString(),
                IsHidden = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.Financiers) },
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });
            // AuthCode is hidden and saved on the sales header. No other column or rule in this
            // method reads it.
            _header.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.AuthCode.ToString(),
                Caption = "Auth Code",
                DataType = FDataTypes.TextBox.ToString(),
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.AuthCode.ToString(),
                IsHidden = true,
                Position = _header.headerColsList.Count() + 1,
                Address = _header.address
            });

            // Loads the party's open orders for the branch and settles them against BalanceTotal.
            // This applies only while the credit bill flag CB equals "0", so credit bills do not
            // settle orders.
            TransPendingsData _orderPendings = new TransPendingsData(0);
            // PendingBranch and PendingBase name the header columns Branch and Party. Their values
            // are the ones the orders rule is looked up by.
            _orderPendings.PendingBranch = FColumnNames.Branch.ToString();
            _orderPendings.PendingBase = FColumnNames.Party.ToString();
            // The key CB is a toolbar (H0) column, not one of this section's. A pending rule's key
            // may therefore sit in a different header section from the one it is attached to.
            _orderPendings.Key = FColumnNames.CB.ToString();
            // Condition and ConditionValue are both strings: the name FConditions.Equals and the
            // text "0".
            _orderPendings.Condition = FConditions.Equals.ToString();
            _orderPendings.ConditionValue = "0";
            // PendingValue names BalanceTotal, a column of the collection panel (H3). The value it
            // settles therefore comes from a third section.
            _orderPendings.PendingValue = FColumnNames.BalanceTotal.ToString();
            // PendingType stores the enum's int value through Convert.ToInt32, the same conversion
            // the OtherTabId fields use.
            _orderPendings.PendingType = Convert.ToInt32(PendingType.Orders);
            // The rule is attached to the main header section, not to the screen root. The
            // products grid keeps a pending list of its own.
            _header._screenLevelPendingsList.Add(_orderPendings);

            // Uses the same Orders pending type as above, but the orders are looked up by
            // Financier and settled toward the party. It applies only while IsFinance equals "0".
            TransPendingsData _deliveryPendings = new TransPendingsData(0);
            _deliveryPendings.PendingBranch = FColumnNames.Branch.ToString();
            // PendingBase here is Financier, a hidden column, instead of Party.
            _deliveryPendings.PendingBase = FColumnNames.Financier.ToString();
            // PendingToBranch is set only in this rule, and it names Party.
            _deliveryPendings.PendingToBranch = FColumnNames.Party.ToString();
            // IsFinance is the key, and the condition is the same Equals "0" test as in the orders
            // rule above.
            _deliveryPendings.Key = FColumnNames.IsFinance.ToString();
            _deliveryPendings.Condition = FConditions.Equals.ToString();
            _deliveryPendings.ConditionValue = "0";
            _deliveryPendings.PendingValue = FColumnNames.BalanceTotal.ToString();
            _deliveryPendings.PendingType = Convert.ToInt32(PendingType.Orders);
            // Both header rules sit in one _screenLevelPendingsList in this order: the Party-based
            // rule first, the Financier-based rule second.
            _header._screenLevelPendingsList.Add(_deliveryPendings);

            // Collection panel: payment amounts, summaries, round-off, bill value, refund and
            // balance. The ledger entries that settle the bill are attached here.
            TransHeaderFeaturesData _header2 = new TransHeaderFeaturesData(0);
            _header2.MaxHeaderHeight = 300;
            // Rows are 20 high, against 35 and 45 in the other scrolled sections. Bill Value
            // overrides this with its own Height of 30.
            _header2.GridLength = 20;
            _header2.HorizontalScrollBarVisibility = "Disabled";
            _header2.VerticalScrollBarVisibility = "Auto";
            _header2.ColumnDefinitions = 1;
            _header2.GBName = "Collection";
            // H3 is copied into every collection column, from Cash down to BalanceTotal.
            _header2.address = FTabs.H3.ToString();
            // The Cash, Card and UPI amounts are saved on the sales header. Each one also drives a
            // ledger credit to the party below.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Cash.ToString(),
                DataType = FDataTypes.Double.ToString(),
                FontWeight = "Bold",
                FontSize = 14,
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.CashAmt.ToString(),
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            // Card mirrors Cash: bold, font size 14, and saved on the sales header. Only the
            // stored column name differs, CardAmt.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Card.ToString(),
                DataType = FDataTypes.Double.ToString(),
                FontWeight = "Bold",
                FontSize = 14,
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.CardAmt.ToString(),
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            // UPI is stored in a column also called UPI, so here the screen column and the table
            // column share a name.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.UPI.ToString(),
                DataType = FDataTypes.Double.ToString(),
                FontWeight = "Bold",
                FontSize = 14,
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.UPI.ToString(),
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            // The charges and deductions summary columns follow UPI in position order.
            _header2.headerColsList.AddRange(_colsHelper.ChargesDeductionsSummaryColumns(_header2.headerColsList.Count(), _header2.address));
            // ExchangeAmount is hidden and read-only, so it cannot be typed into. It is saved as
            // ExchangeAmt, and no ledger posting in this method reads it.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ExchangeAmount.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsHidden = true,
                Caption = "Exchange",
                IsReadOnly = true,
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.ExchangeAmt.ToString(),
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            // The buyback summary is expected to supply BBAmt and BBAcc, which the two buyback
            // ledger entries below refer to by name.
            _header2.headerColsList.AddRange(_colsHelper.BuyBackSummaryColumns(_header2.headerColsList.Count(), _header2.address));
            // Adjusted is hidden, read-only and bound to no table.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Adjusted.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsHidden = true,
                IsReadOnly = true,
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            // The bill discount fields are hidden and read-only. Only BillDisc is saved to the
            // sales header.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BillDiscRate.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsHidden = true,
                Caption = "Bill Disc Rate",
                IsReadOnly = true,
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BillDisc.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsHidden = true,
                Caption = "Bill Disc",
                IsReadOnly = true,
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.BillDisc.ToString(),
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            // ApplyTotalBillDisc is a checkbox marked read-only and hidden, and it has no table
            // binding.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.ApplyTotalBillDisc.ToString(),
                DataType = FDataTypes.CheckBox.ToString(),
                IsHidden = true,
                Caption = "Apply Total Bill Disc",
                IsReadOnly = true,
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            // TotalBillDisc, like BillDiscRate, has no table binding.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.TotalBillDisc.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsHidden = true,
                Caption = "Total Bill Disc",
                IsReadOnly = true,
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            // RoundoffType is the only combo box in this panel. It is filled from
            // FMstTypeId.RoundoffTypes and saved on DALDEFENHeader.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RoundoffType.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffTypeId.ToString(),
                IsHidden = true,
                Caption = "Roundoff Type",
                MstTypeGroup = new MstType { Id = Convert.ToInt64(FMstTypeId.RoundoffTypes) },
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            // The round-off amount is saved, but its ledger posting reads the separate RoundoffDr
            // and RoundoffCr columns, not this one.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Roundoff.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsReadOnly = true,
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffAmt.ToString(),
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            // Bill value is the read-only total shown in large bold type.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BillValue.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Caption = "Bill Value",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BillValue.ToString(),
                Height = 30,
                FontSize = 14,
                FontWeight = "Bold",
                IsReadOnly = true,
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });
            // Refund is read-only and saved on the sales header. It drives a debit to the party
            // against the cash account.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Refund.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsReadOnly = true,
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.Refund.ToString(),
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address

            });

            // The saved balance is the pending value that both header pending rules settle.
            _header2.headerColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BalanceTotal.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsHidden = true,
                Caption = "Total Balance",
                TableName = FTables.DALDEFENSalesHeader.ToString(),
                TableColumnName = FTableColumns.Balance.ToString(),
                IsReadOnly = true,
                Position = _header2.headerColsList.Count() + 1,
                Address = _header2.address
            });

            // Cash received: the party is credited with the Cash amount against the cash account.
            // The posting is keyed on Cash.
            FTransLedgerData cashLedger = new FTransLedgerData(0);
            // Key and Credit both name Cash.
            cashLedger.Key = FColumnNames.Cash.ToString();
            cashLedger.Date = FColumnNames.Date.ToString();
            cashLedger.BranchId = FColumnNames.Branch.ToString();
            cashLedger.AccountId = FColumnNames.Party.ToString();
            // ContraAccountId names CashAccount from the main header, so this posting pairs the
            // party with the chosen cash account.
            cashLedger.ContraAccountId = FColumnNames.CashAccount.ToString();
            // Only Credit is set; Debit is left unset.
            cashLedger.Credit = FColumnNames.Cash.ToString();
            // The first of the eight postings added to the collection panel. They sit in
            // _screenLevelLedgerList in the order they are added.
            _header2._screenLevelLedgerList.Add(cashLedger);

            // Card received: the party is credited against the card account.
            FTransLedgerData cardLedger = new FTransLedgerData(0);
            // Key and Credit both name Card, and CardAccount is the contra.
            cardLedger.Key = FColumnNames.Card.ToString();
            cardLedger.Date = FColumnNames.Date.ToString();
            cardLedger.BranchId = FColumnNames.Branch.ToString();
            cardLedger.AccountId = FColumnNames.Party.ToString();
            cardLedger.ContraAccountId = FColumnNames.CardAccount.ToString();
            cardLedger.Credit = FColumnNames.Card.ToString();
            _header2._screenLevelLedgerList.Add(cardLedger);

            // UPI received: the party is credited against the UPI account.
            FTransLedgerData upiLedger = new FTransLedgerData(0);
            // Key and Credit both name UPI, and UPIAccount is the contra.
            upiLedger.Key = FColumnNames.UPI.ToString();
            upiLedger.Date = FColumnNames.Date.ToString();
            upiLedger.BranchId = FColumnNames.Branch.ToString();
            upiLedger.AccountId = FColumnNames.Party.ToString();
            upiLedger.ContraAccountId = FColumnNames.UPIAccount.ToString();
            upiLedger.Credit = FColumnNames.UPI.ToString();
            _header2._screenLevelLedgerList.Add(upiLedger);

            // Refund paid out: the party is debited against the cash account, the reverse of cash
            // received.
            FTransLedgerData refundLedger = new FTransLedgerData(0);
            // Refund fills Debit where the three payment postings fill Credit. Key and Debit both
            // name Refund.
            refundLedger.Key = FColumnNames.Refund.ToString();
            refundLedger.Date = FColumnNames.Date.ToString();
            refundLedger.BranchId = FColumnNames.Branch.ToString();
            refundLedger.AccountId = FColumnNames.Party.ToString();
            refundLedger.ContraAccountId = FColumnNames.CashAccount.ToString();
            refundLedger.Debit = FColumnNames.Refund.ToString();
            _header2._screenLevelLedgerList.Add(refundLedger);

            // The buyback amount is posted twice under the same BBAmt key and the same BBAcc
            // contra, once as a debit here and once as a credit in the next entry.
            FTransLedgerData bbLedger = new FTransLedgerData(0);
            // Worked example: a BBAmt of 500 yields this entry with Debit 500 and the next with
            // Credit 500, both for the same party against BBAcc.
            bbLedger.Key = FColumnNames.BBAmt.ToString();
            bbLedger.Date = FColumnNames.Date.ToString();
            bbLedger.BranchId = FColumnNames.Branch.ToString();
            bbLedger.AccountId = FColumnNames.Party.ToString();
            bbLedger.ContraAccountId = FColumnNames.BBAcc.ToString();
            bbLedger.Debit = FColumnNames.BBAmt.ToString();
            _header2._screenLevelLedgerList.Add(bbLedger);

            // Identical to bbLedger in every field except that BBAmt fills Credit instead of
            // Debit.
            FTransLedgerData bbcLedger = new FTransLedgerData(0);
            bbcLedger.Key = FColumnNames.BBAmt.ToString();
            bbcLedger.Date = FColumnNames.Date.ToString();
            bbcLedger.BranchId = FColumnNames.Branch.ToString();
            bbcLedger.AccountId = FColumnNames.Party.ToString();
            bbcLedger.ContraAccountId = FColumnNames.BBAcc.ToString();
            bbcLedger.Credit = FColumnNames.BBAmt.ToString();
            _header2._screenLevelLedgerList.Add(bbcLedger);

            // The financier's share is credited to the party against the selected financier.
            FTransLedgerData financierLedger = new FTransLedgerData(0);
            // Key and Credit both name FinancierBalance. Its contra, Financier, is a hidden column
            // of the main header.
            financierLedger.Key = FColumnNames.FinancierBalance.ToString();
            financierLedger.Date = FColumnNames.Date.ToString();
            financierLedger.BranchId = FColumnNames.Branch.ToString();
            financierLedger.AccountId = FColumnNames.Party.ToString();
            financierLedger.ContraAccountId = FColumnNames.Financier.ToString();
            financierLedger.Credit = FColumnNames.FinancierBalance.ToString();
            _header2._screenLevelLedgerList.Add(financierLedger);

            // Round-off carries both a debit and a credit column, so one entry covers rounding in
            // either direction against the round-off account.
            FTransLedgerData roundoff = new FTransLedgerData(0);
            // This is the only posting in the method that sets both Debit and Credit on a single
            // entry.
            roundoff.Key = FColumnNames.Roundoff.ToString();
            roundoff.Date = FColumnNames.Date.ToString();
            roundoff.BranchId = FColumnNames.Branch.ToString();
            roundoff.AccountId = FColumnNames.Party.ToString();
            roundoff.ContraAccountId = FColumnNames.RoundoffAccount.ToString();
            roundoff.Debit = FColumnNames.RoundoffDr.ToString();
            roundoff.Credit = FColumnNames.RoundoffCr.ToString();
            // The last of the eight collection postings.
            _header2._screenLevelLedgerList.Add(roundoff);

            // This list order sets the order of the header sections on the screen definition. It
            // differs from the order in which the sections were built: the main header comes
            // first, then the toolbar, the product entry panel and the collection panel.
            _screen1.TransHeaderColsList.Add(_header);
            _screen1.TransHeaderColsList.Add(_hRefresh);
            _screen1.TransHeaderColsList.Add(_productsHeader);
            _screen1.TransHeaderColsList.Add(_header2);

            #endregion

            #region Body

            // Products grid. It has a footer and starts with no blank row, so rows come only from
            // the entry panel or from loaded pending orders.
            TransBodyFeaturesData _itemDetails = new TransBodyFeaturesData(0);
            // This grid's TabName is "Products"; the composite grid uses "Composite Products".
            _itemDetails.TabName = "Products";
            // RequiredFooter and DontRequiredDefaultRow are int flags, and both grids set them to
            // 1.
            _itemDetails.RequiredFooter = 1;
            _itemDetails.address = FTabs.B1.ToString();
            _itemDetails.DontRequiredDefaultRow = 1;
            // The Delete context menu is attached only when a menu item was passed to the
            // constructor.
            if (_iMenuItem != null)
            {
                // Gets the shared menu item and the caption "Delete". Its address is then set to
                // B1, so it belongs to this grid.
                CustomMenuItem mi = new CustomMenuItem(_iMenuItem, "Delete");
                mi.address = _itemDetails.address;
                // This is the only menu item added in the method; the composite grid gets none.
                _itemDetails._menuItemsList.Add(mi);
            }

            // Product is read-only in the grid because it is chosen in the entry panel. It is
            // still saved as ProductId for each row.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.GridDataText.ToString(),
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.Products) },
                Width = 200,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // The pending columns are hidden and read-only. They show which order voucher and
            // quantity a row settles when it comes from a pending order.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingVNo.ToString(),
                Caption = "P VNo",
                DataType = FDataTypes.TextBox.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // PendingVNoDate uses the TextBox type, as PendingRefBillDate does, where the header's
            // RefBillDate uses Date.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingVNoDate.ToString(),
                Caption = "P VNo Date",
                DataType = FDataTypes.TextBox.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingRefBillNo.ToString(),
                Caption = "P Ref Bill No",
                DataType = FDataTypes.TextBox.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingRefBillDate.ToString(),
                Caption = "P Ref Bill Date",
                DataType = FDataTypes.TextBox.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // PendingQty and PendingBalanceQty are Integer columns like Qty. None of the six
            // pending columns in this grid is bound to a table.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingQty.ToString(),
                Caption = "P Qty",
                DataType = FDataTypes.Integer.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PendingBalanceQty.ToString(),
                Caption = "P Bal Qty",
                DataType = FDataTypes.Integer.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // Qty is position 8, required, and saved as FProducts.Qty. It is also the PendingValue
            // of the order-details rule and both fields of the set-off.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                Width = 60,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // A per-row button column with no table binding.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.DALDEFEN.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // NLC, position 10, is visible and saved in the grid.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.NLC.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.NLC.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // Rate, position 11, is required in the grid, although the entry panel's Rate is not.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // Gross, position 12, has no table binding.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Gross.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // MRP, position 13, is saved per row. It is one of the two factors of the MRPAmount
            // formula at position 14.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // Computed per row from the formula, for example Qty 3 × MRP 120 = 360. It is not
            // saved.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.MRPAmount.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                IsReadOnly = true,
                Formula = "Qty*MRP",
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // DiscRate and Disc, positions 15 and 16, are both bound to the products table.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.DiscRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.DiscRate.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Disc.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Disc.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // GMD, position 17, is hidden, read-only and unbound, the same as in the entry panel.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.GMD.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // AV is saved per row and is the debit column of the sales posting below.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.AV.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.AV.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // The tax rates are bound to FProducts, while the tax amounts beside them have no
            // table binding. The CGST, SGST and IGST postings below still name those amounts as
            // their Debit values, read from this grid.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // CGST, position 20, has no TableName but is the Debit column of the CGST posting.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGST.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGST.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // IGST, position 24, like CGST and SGST, is hidden, read-only and unbound.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGST.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // Net, position 25, is visible and read-only in the grid but hidden in the entry
            // panel. It is unbound in both.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Net.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // Barcodes, position 26, is read-only and unbound, and appears in both grids.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Barcodes.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Width = 150,
                IsReadOnly = true,
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });
            // Narration, position 27, is the only editable text column of this grid and is bound
            // to FProducts. All four body postings name it as their narration.
            _itemDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Position = _itemDetails.bodyColsList.Count() + 1,
                Address = _itemDetails.address
            });

            // Body postings read their amounts and narration from each products-grid row (tab B1),
            // while date, branch and party come from the header. AV is posted against the sales
            // account.
            FTransLedgerData avLedger = new FTransLedgerData(0);
            // Key and Debit both name AV. This posting debits the party, whereas the three payment
            // postings in the collection panel credit it.
            avLedger.Key = FColumnNames.AV.ToString();
            avLedger.Date = FColumnNames.Date.ToString();
            avLedger.BranchId = FColumnNames.Branch.ToString();
            avLedger.AccountId = FColumnNames.Party.ToString();
            // No ContraAccountIdTabName is set here, so SalesAccount is the single header account.
            // The tax postings below instead set that tab name to B1.
            avLedger.ContraAccountId = FColumnNames.SalesAccount.ToString();
            avLedger.Debit = FColumnNames.AV.ToString();
            avLedger.DebitTabName = FTabs.B1.ToString();
            avLedger.Narration = FColumnNames.Narration.ToString();
            avLedger.NarrationTabName = FTabs.B1.ToString();
            // Added to the grid's own ledger list, not to the collection panel's.
            _itemDetails._screenLevelLedgerList.Add(avLedger);

            // For the tax postings, the contra account is also read from the row
            // (ContraAccountIdTabName B1), so each product can post to its own CGST, SGST or IGST
            // account.
            FTransLedgerData cgstLedger = new FTransLedgerData(0);
            // Worked example: a row with CGST 9, SGST 9 and IGST 0 carries 9 in each of the CGST
            // and SGST Debit columns. Each of those is paired with the contra account named from
            // the same row.
            cgstLedger.Key = FColumnNames.CGST.ToString();
            cgstLedger.Date = FColumnNames.Date.ToString();
            cgstLedger.BranchId = FColumnNames.Branch.ToString();
            cgstLedger.AccountId = FColumnNames.Party.ToString();
            cgstLedger.ContraAccountId = FColumnNames.CGSTAccount.ToString();
            cgstLedger.ContraAccountIdTabName = FTabs.B1.ToString();
            cgstLedger.Debit = FColumnNames.CGST.ToString();
            cgstLedger.DebitTabName = FTabs.B1.ToString();
            cgstLedger.Narration = FColumnNames.Narration.ToString();
            cgstLedger.NarrationTabName = FTabs.B1.ToString();
            _itemDetails._screenLevelLedgerList.Add(cgstLedger);

            // Same field layout as the CGST posting, with SGST and SGSTAccount.
            FTransLedgerData sgstLedger = new FTransLedgerData(0);
            sgstLedger.Key = FColumnNames.SGST.ToString();
            sgstLedger.Date = FColumnNames.Date.ToString();
            sgstLedger.BranchId = FColumnNames.Branch.ToString();
            sgstLedger.AccountId = FColumnNames.Party.ToString();
            sgstLedger.ContraAccountId = FColumnNames.SGSTAccount.ToString();
            sgstLedger.ContraAccountIdTabName = FTabs.B1.ToString();
            sgstLedger.Debit = FColumnNames.SGST.ToString();
            sgstLedger.DebitTabName = FTabs.B1.ToString();
            sgstLedger.Narration = FColumnNames.Narration.ToString();
            sgstLedger.NarrationTabName = FTabs.B1.ToString();
            _itemDetails._screenLevelLedgerList.Add(sgstLedger);

            // Same layout again, for IGST. The three tax postings differ only in the column names
            // they carry.
            FTransLedgerData igstLedger = new FTransLedgerData(0);
            igstLedger.Key = FColumnNames.IGST.ToString();
            igstLedger.Date = FColumnNames.Date.ToString();
            igstLedger.BranchId = FColumnNames.Branch.ToString();
            igstLedger.AccountId = FColumnNames.Party.ToString();
            igstLedger.ContraAccountId = FColumnNames.IGSTAccount.ToString();
            igstLedger.ContraAccountIdTabName = FTabs.B1.ToString();
            igstLedger.Debit = FColumnNames.IGST.ToString();
            igstLedger.DebitTabName = FTabs.B1.ToString();
            igstLedger.Narration = FColumnNames.Narration.ToString();
            igstLedger.NarrationTabName = FTabs.B1.ToString();
            // Four postings end up on this grid, in the order AV, CGST, SGST, IGST.
            _itemDetails._screenLevelLedgerList.Add(igstLedger);

            // Per-product order pending: open order quantities for this party, branch and product.
            // This applies only while the without-inventory flag equals "0".
            TransPendingsData _orderDetailsPendings = new TransPendingsData(0);
            _orderDetailsPendings.PendingBranch = FColumnNames.Branch.ToString();
            _orderDetailsPendings.PendingBase = FColumnNames.Party.ToString();
            // PendingItem is set only on this rule; neither header rule sets one.
            _orderDetailsPendings.PendingItem = FColumnNames.Product.ToString();
            // The key WithoutInverntory is a toolbar (H0) column, the same cross-section pattern
            // as CB in the header orders rule.
            _orderDetailsPendings.Key = FColumnNames.WithoutInverntory.ToString();
            // PendingValue here is Qty, where both header rules use BalanceTotal.
            _orderDetailsPendings.PendingValue = FColumnNames.Qty.ToString();
            _orderDetailsPendings.Condition = FConditions.Equals.ToString();
            _orderDetailsPendings.ConditionValue = "0";
            // OrderDetails is a different PendingType from the Orders type that both header rules
            // use.
            _orderDetailsPendings.PendingType = Convert.ToInt32(PendingType.OrderDetails);
            _itemDetails._screenLevelPendingsList.Add(_orderDetailsPendings);

            // Each row's Qty is set off against the pending line named by that row's PendingId.
            TransPendingsSettoffData _orderDetailsSettoff = new TransPendingsSettoffData(0);
            // Key and PendingSetoffValue name the same column, Qty.
            _orderDetailsSettoff.Key = FColumnNames.Qty.ToString();
            _orderDetailsSettoff.PendingSetoffValue = FColumnNames.Qty.ToString();
            _orderDetailsSettoff.PendingId = FColumnNames.PendingId.ToString();
            // The set-off goes into _screenLevelPendingsSetoffList, a separate list from
            // _screenLevelPendingsList.
            _itemDetails._screenLevelPendingsSetoffList.Add(_orderDetailsSettoff);

            // The products grid is added first, so it comes before the composite grid in
            // TransBodyColsList.
            _screen1.TransBodyColsList.Add(_itemDetails);

            // Composite products grid. It is fully read-only and has no ledger or pending rules,
            // so its rows are for display only and post nothing.
            TransBodyFeaturesData _compositeDetails = new TransBodyFeaturesData(0);
            _compositeDetails.TabName = "Composite Products";
            // The footer and default-row flags match the products grid.
            _compositeDetails.RequiredFooter = 1;
            _compositeDetails.address = FTabs.B2.ToString();
            _compositeDetails.DontRequiredDefaultRow = 1;
            // Product here is read-only text with no table binding or master type, unlike the
            // products grid's Product column.
            _compositeDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.GridDataText.ToString(),
                IsReadOnly = true,
                Width = 200,
                Position = _compositeDetails.bodyColsList.Count() + 1,
                Address = _compositeDetails.address
            });
            // CompositeProduct, position 2, is read-only text like Product.
            _compositeDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CompositeProduct.ToString(),
                Caption = "Composite Product",
                DataType = FDataTypes.GridDataText.ToString(),
                IsReadOnly = true,
                Width = 200,
                Position = _compositeDetails.bodyColsList.Count() + 1,
                Address = _compositeDetails.address
            });
            // Qty is read-only here, while in the products grid it is required and editable.
            _compositeDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                Width = 60,
                IsReadOnly = true,
                Position = _compositeDetails.bodyColsList.Count() + 1,
                Address = _compositeDetails.address
            });
            // Barcodes is 250 wide here, against 150 in the products grid.
            _compositeDetails.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Barcodes.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                IsReadOnly = true,
                Width = 250,
                Position = _compositeDetails.bodyColsList.Count() + 1,
                Address = _compositeDetails.address
            });

            // The last section added, so the returned screen has exactly two body grids, products
            // then composite.
            _screen1.TransBodyColsList.Add(_compositeDetails);

            #endregion

            // The caller receives the whole tree. Changes it makes stay with this instance,
            // because the next call builds a new one.
            return _screen1;
        }
    }
}
