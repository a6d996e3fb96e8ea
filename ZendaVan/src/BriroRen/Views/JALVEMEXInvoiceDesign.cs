/*
 * Builds the layout of an invoice entry screen as plain data: a TransFeaturesData that holds the
 * header tabs, one product grid, links to pending records, a pending set-off and ledger posting
 * rules. All of these are column names and flags, not live controls. The constructor that takes a
 * menu item reads the company currency id from the database into currencyId.
 * GetSystemDefinedColumns later copies that id into the hidden header Currency column, and uses
 * the menu item, when one is present, to add a Delete command to the grid. Each tab and column
 * carries an address string, and the ledger and pending rules refer to columns by name and tab
 * address, so those strings tie the parts together.
 */
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Helpers;
using TalleTor.FusilEnums;
using TalleTor.Constants;
using System.Linq;
using TalleTor.Helpers;
using System;
using FensaLia;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Holds only two inputs for the layout, the menu item and the currency id, and neither changes
    /// after construction. So GetSystemDefinedColumns can be called more than once, and each call
    /// builds a new set of objects from the same two values.
    /// </summary>
    public class JALVEMEXInvoiceDesign
    {
        /// <summary>
        /// Read only by GetSystemDefinedColumns, which adds the Delete command to the product grid
        /// only when this is not null.
        /// </summary>
        private TalleTor.Rules.IMenuItem _iMenuItem;
        private CommonScreenHelper _colsHelper;

        /// <summary>
        /// Defaults to 0. Only GetCompanyCurrency writes to it, and only the constructor that takes
        /// a menu item calls that method. After that, GetSystemDefinedColumns reads it into the
        /// Currency column's CommonMst.Id.
        /// </summary>
        long currencyId = 0;

        /// <summary>
        /// This constructor reads the company currency once, so build through it whenever the
        /// Currency header column should carry a real id.
        /// </summary>
        public JALVEMEXInvoiceDesign(TalleTor.Rules.IMenuItem iMenuItem) 
        {
            // Stored exactly as passed. A null argument gives the same grid as the parameterless
            // constructor, with no Delete menu, but the currency query below still runs.
            _iMenuItem = iMenuItem;
            // This must run before GetSystemDefinedColumns, which copies currencyId into the
            // hidden Currency column when it builds the layout.
            GetCompanyCurrency();
        }

        /// <summary>
        /// This constructor skips the currency lookup and leaves _iMenuItem null. A layout built
        /// from it has currency id 0 and no Delete menu on the product grid.
        /// </summary>
        public JALVEMEXInvoiceDesign()
        {
        }

        /// <summary>
        /// Loads CompanyCurrencyId into currencyId. If the query returns null or an empty string,
        /// currencyId keeps its earlier value (0 on a new instance).
        /// </summary>
        private void GetCompanyCurrency() 
        {
            // The query has no filter, so if CompanyDetails holds several rows, GetResultFromDB
            // decides which single value comes back.
            string query = "select CompanyCurrencyId  from dbo.CompanyDetails";
            // A new helper object is made for this one lookup. The result comes back as text and
            // is parsed below, because currencyId is a long.
            string currencyIdResult = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(currencyIdResult)) 
            {
                // If the text does not parse, TryParse writes 0 into currencyId, so a bad value
                // gives 0 rather than an exception.
                long.TryParse(currencyIdResult, out currencyId);
            }
        }

        /// <summary>
        /// Builds the hidden, headerless Inclusive column for the given tab address. The caller
        /// supplies the position, so it can sit anywhere in a tab's list.
        /// </summary>
        internal TalleTor.DataModel.TransColumnPropertiesData InclusiveColumn(int position, string address)
        {
            // No TableName or TableColumnName is set, so unlike most header columns this one is
            // not mapped to a table column. Its address and position come only from the arguments.
            TransColumnPropertiesData inclusiveProperty = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Inclusive.ToString(),
                ToolTip = "Inclusive",
                DataType = FDataTypes.Headerless.ToString(),
                IsHidden = true,
                Address = address,
                Position = position
            };
            // A new object is returned on every call, so two tabs never share an Inclusive column
            // instance.
            return inclusiveProperty;
        }

        /// <summary>
        /// Builds the full invoice layout: header tabs, the product grid, pending links and ledger
        /// postings. Call it after construction so currencyId is already set.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            // The root object is built fresh on each call. A caller can therefore change the
            // returned layout without affecting later calls on the same instance.
            TransFeaturesData trData = new TransFeaturesData(0);
            trData.DefaultVS = "SI";

            #region " Header" "
            // H0 is a short strip, 25 high against 250 for the main header. Its only column is the
            // Inclusive one at position 1, because the list is still empty when Count() is read.
            TransHeaderFeaturesData h0 = new TransHeaderFeaturesData(0);
            h0.MaxHeaderHeight = 25d;
            h0.address = FTabs.H0.ToString();
            // Every Position in this file is Count() + 1, read before the Add runs. Positions are
            // therefore 1-based and follow the order of the Add calls, so moving a block renumbers
            // every column after it.
            h0.headerColsList.Add(InclusiveColumn(h0.headerColsList.Count() + 1, h0.address));
            
            // The main header tab. Tracing the Count() + 1 rule through the Add calls below gives
            // positions 1 to 19 in order, from MenuItemId at 1 and Date at 2 through to Currency
            // at 19.
            TransHeaderFeaturesData h1 = new TransHeaderFeaturesData(0);
            h1.MaxHeaderHeight = 250d;
            h1.GridLength = 70;
            h1.ColumnDefinitions = 1;
            h1.GBName = "Header";
            h1.address = FTabs.H1.ToString();
            // Hidden at position 1. The Products menu item id is kept as text in CommonMst.Name:
            // the enum is converted to an int and then to a string, so a member with value n is
            // stored as "n".
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FDMSColumnNames.MenuItemId.ToString(),
                CommonMst = new CommonMstData() { Name = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Products).ToString() },
                DataType = FDataTypes.Int.ToString(),
                IsHidden = true,
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FDMSTableColumns.MenuItemId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // Date is required and is read by name by every ledger rule below, through their Date
            // field.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                IsRequired = true,
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // Branch, Location and StorageBin, at positions 3 to 5, are required master pickers.
            // Each master group id comes from MstTypeId through Convert.ToInt64. All three are
            // saved to the Header table, and the ledger and pending rules below read Branch by
            // name.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.Branch) },
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.Location) },
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // The header value is saved to the BinId column, not to a column named StorageBin. The
            // hidden StorageBin column in the grid uses the same BinId name in the Products table.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.StorageBin) },
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // The master group id here is the literal 105, not an MstTypeId member, so changing
            // that enum does not change this column. The Party value is saved to AccountId. Every
            // ledger rule uses Party as its AccountId, and both pending rules use it as
            // PendingBase.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.LedgerAccounts.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = 105 },
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // Saved to ContraAccountId in the Header table. The AV ledger rule, l0, names this
            // column as its contra account with no tab name, and the hidden SalesAccount column in
            // the grid uses the same table column name.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SalesAccount.ToString(),
                DataType = FDataTypes.LedgerAccounts.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.LedgerAccount) },
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FDMSTableColumns.ContraAccountId.ToString(),
                Caption = "Sales A/C",
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // TaxClass and PriceList, at positions 8 and 9, have no IsRequired flag, so they are
            // the first optional pickers in the tab.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.TaxClass.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.TaxClass) },
                Caption = "Tax Class",
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PriceList.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.PriceList) },
                Caption = "Price List",
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FTableColumns.PriceListId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // The selected structure is stored under FDMSTableColumns.SHEdCessAccountId in the
            // Header table. Code that reads this value back from the table must use that column
            // name.
            h1.headerColsList.Add(new TransColumnPropertiesData() 
            {
                ColumnName = FDMSColumnNames.DiscStructure.ToString(),
                DataType = FDataTypes.Mst.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.DiscStructure) },
                Caption = "Disc Structure",
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FDMSTableColumns.SHEdCessAccountId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // This column and the three after it, positions 11 to 14, have no TableName, so they
            // are not saved to a table column. The two rate fields use five decimals, while the
            // rate columns in the grid use two.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.DiscPercentage.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Width = 85,
                Caption = "Disc Rate",
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // A 55-wide checkbox captioned Fill that sits next to Disc Rate. The checkbox at
            // position 14 uses the same caption for Addl Disc Rate.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FDMSColumnNames.DiscPersFill.ToString(),
                Caption = "Fill",
                DataType = FDataTypes.Checkbox.ToString(),
                Width = 55,
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // Shares its column name with the grid's AddlDiscRate column. The two are told apart
            // only by their Address values, H1 and B1.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FDMSColumnNames.AddlDiscRate.ToString(),                
                DataType = FDataTypes.DecimalFive.ToString(),
                Width = 85,
                Caption = "Addl Disc Rate",
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // The width is 57, two more than the other Fill checkbox. Because it has no table
            // mapping, its state is not stored with the header.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FDMSColumnNames.AddlDrFill.ToString(),                
                DataType = FDataTypes.Checkbox.ToString(),
                Width = 57,
                Caption = "Fill",
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // RefBillNo and RefBillDate are optional and are stored in the Header table under
            // columns with the same names.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Caption = "Ref Bill No",
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // Uses the same DateTime data type as the required Date column, but it has no
            // IsRequired flag.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                Caption = "Ref Bill Date",
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // The last column in this tab that maps to a table. After it, only the Get Products
            // checkbox and the hidden Currency column follow.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.Text.ToString(),
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            //Add Products Column
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FDMSColumnNames.AddProduct.ToString(),
                Caption = "Get Products",
                DataType = FDataTypes.Checkbox.ToString(),
                Width = 150,
                ToolTip = "Add Products to Body",
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            // Position 19. The Id is copied from currencyId when this method runs. For example, if
            // the query returned "3", the Id is 3. If the parameterless constructor was used, or
            // the text did not parse, the Id is 0.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FDMSColumnNames.Currency.ToString(),
                CommonMst = new CommonMstData() { Id = currencyId },
                DataType = FDataTypes.LegacyReference.ToString(),
                IsHidden = true,
                TableName = FDMSTables.Header.ToString(),
                TableColumnName = FDMSTableColumns.CurrencyId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            #endregion

            #region " Summary" "
            // GridLength 20 against 70 for the main header. Both of its columns are read-only and
            // have no table mapping.
            TransHeaderFeaturesData h2 = new TransHeaderFeaturesData(0);
            h2.MaxHeaderHeight = 250d;
            h2.GridLength = 20;
            h2.ColumnDefinitions = 1;
            // RequiredValidation is off, so this read-only tab is left out of required-field
            // checks.
            h2.RequiredValidation = false;
            h2.GBName = "Summary";
            // The summary tab uses address H3, while the product filter tab below uses H2. Code
            // that finds tabs by address must use these values, not the variable names.
            h2.address = FTabs.H3.ToString();
            // Position 1 in the summary tab. The round-off ledger rule, l4, which is attached to
            // this tab, uses Roundoff as its Key.
            h2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Roundoff.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                IsReadOnly = true,
                Position = h2.headerColsList.Count() + 1,
                Address = h2.address
            });
            // Position 2, shown larger and in bold. Pending rule p0 reads BillValue by name as its
            // PendingValue and compares it with "0".
            h2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BillValue.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Caption = "Bill Value",
                Height = 30,
                FontSize = 14,
                FontWeight = "Bold",
                IsReadOnly = true,
                Position = h2.headerColsList.Count() + 1,
                Address = h2.address
            });
            #endregion

            #region "Product Filters"
            // This tab holds the product picker: a product, a quantity and an Add checkbox. It is
            // not saved to a table, and its Product and Qty fields are marked required.
            TransHeaderFeaturesData h3 = new TransHeaderFeaturesData(0);
            // Uses RowDefinitions = 1, while the main header and summary tabs set
            // ColumnDefinitions = 1.
            h3.MaxHeaderHeight = 300d;
            h3.GridLength = 30;
            h3.RowDefinitions = 1;
            // Validation is off, so the required Product and Qty fields here do not block saving
            // the invoice.
            h3.RequiredValidation = false;
            h3.GBName = "Products";
            h3.address = FTabs.H2.ToString();           
            // The picker uses the LedgerAccounts data type with the Products master group. The
            // grid's Product column uses LegacyReference instead, and it is read-only there.
            h3.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.LedgerAccounts.ToString(),
                Caption = "Product",
                MstTypeGroup = new MstType() { Id = Convert.ToInt32(MstTypeId.Products) },
                IsRequired = true,
                Width = 190,
                Position = h3.headerColsList.Count() + 1,
                Address = h3.address
            });
            // Uses the same DecimalThree type as the grid's Qty column, so quantities have three
            // decimal places in both places.
            h3.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.DecimalThree.ToString(),
                Width = 110,
                IsRequired = true,
                Position = h3.headerColsList.Count() + 1,
                Address = h3.address
            });
            // The Add checkbox has the same tooltip as the Get Products checkbox in the main
            // header.
            h3.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Add.ToString(),
                Caption = "Add",
                DataType = FDataTypes.Checkbox.ToString(),
                Width = 80,
                ToolTip = "Add Products to Body",
                Position = h3.headerColsList.Count() + 1,
                Address = h3.address
            });
            #endregion

            // The header tabs are added in this order: H0, the main header, the product filter
            // (H2), then the summary (H3). This order differs from the order in which they were
            // declared above.
            trData.TransHeaderColsList.Add(h0);
            // The main header is added second, right after H0.
            trData.TransHeaderColsList.Add(h1);
            // h3 is added before h2, so the product filter tab (address H2) comes before the
            // summary tab (address H3) in the list.
            trData.TransHeaderColsList.Add(h3);
            trData.TransHeaderColsList.Add(h2);
            #region " Body" "
            // The single body grid. RequiredFooter and DontRequiredDefaultRow are both set to 1
            // below. Tracing the Count() + 1 rule gives the 23 columns positions 1 to 23, from
            // MenuItemId at 1 to StorageBin at 23.
            TransBodyFeaturesData b0 = new TransBodyFeaturesData(0);
            b0.TabName = "Products";
            b0.RequiredFooter = 1;
            // The ledger rules below name FTabs.B1 as their tab, so they match this address.
            // Changing it here without changing them would point them at a different tab.
            b0.address = FTabs.B1.ToString();
            // Every Delete menu item gets the grid's address so the command acts on the B1 product
            // grid.
            b0.DontRequiredDefaultRow = 1;
            // Add Menu
            if (_iMenuItem != null)
            {
                // The command is built from the stored menu item with the caption "Delete". It is
                // the only menu item this layout adds.
                CustomMenuItem deleteMenu = new CustomMenuItem(_iMenuItem, "Delete");
                deleteMenu.address = b0.address;
                // Added only inside the null check, so a grid built through the parameterless
                // constructor has an empty menu list.
                b0._menuItemsList.Add(deleteMenu);
            }
            // The same hidden Products menu item id as in the header, stored as text the same way,
            // but saved to the Products table for each row.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FDMSColumnNames.MenuItemId.ToString(),
                CommonMst = new CommonMstData() { Name = Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Products).ToString() },
                DataType = FDataTypes.Int.ToString(),
                IsHidden = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FDMSTableColumns.MenuItemId.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Marked read-only and required, with LegacyReference as its type and the master group
            // taken from MstTypeGroups rather than MstTypeId. It is saved as ProductId. Pending
            // rule p1 reads Product by name as its PendingItem.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.LegacyReference.ToString(),
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.Products) },
                Width = 200,
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address

            });
            // One of the five visible editable columns, together with Rate, DiscRate, AddlDiscRate
            // and Narration. The set-off rule reads this column, and p1 uses it as its
            // PendingValue.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.DecimalThree.ToString(),
                Width = 60,
                IsRequired = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Required, with two decimals. Together with Qty it is one of the two required
            // editable value columns in the grid.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.DecimalTwo.ToString(),
                Width = 100,
                IsRequired = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Gross, MRP, Disc, AddlDisc, GMD, AV and Net are all read-only five-decimal columns,
            // each saved to its own Products table column.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Gross.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FDMSTableColumns.Gross.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // The grid's discount rate has two decimals, while the header Disc Rate has five.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.DiscRate.ToString(),
                DataType = FDataTypes.DecimalTwo.ToString(),
                Caption = "Disc Rate",
                Width = 100,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.DiscRate.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Read-only, sitting between the editable DiscRate and AddlDiscRate columns.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Disc.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Caption = "Disc",
                IsReadOnly = true,
                Width = 100,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.Disc.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Its column name matches the header AddlDiscRate column, and only the address, B1 or
            // H1, tells them apart.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FDMSColumnNames.AddlDiscRate.ToString(),
                DataType = FDataTypes.DecimalTwo.ToString(),
                Caption = "Addl Disc Rate",
                Width = 100,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FDMSTableColumns.AddlDiscRate.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FDMSColumnNames.AddlDisc.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Caption = "Addl Disc",
                IsReadOnly = true,
                Width = 100,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FDMSTableColumns.AddlDisc.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Shown as GMD but saved to the GrossMinusDisc table column.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.GMD.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FDMSTableColumns.GrossMinusDisc.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Shown as AV but saved to the AssVal table column. Ledger rule l0 uses AV both as its
            // Key and as its Debit.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.AV.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FDMSTableColumns.AssVal.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // The three tax pairs are saved under other table column names: CGSTRate and CGST go
            // to ServiceTaxRate and ServiceTax, SGST to VATRate and VAT, and IGST to CSTRate and
            // CST.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CGSTRate.ToString(),
                DataType = FDataTypes.DecimalTwo.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.ServiceTaxRate.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // The CGST amount is the Key and Debit of ledger rule l1.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CGST.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.ServiceTax.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Read-only with two decimals, like the other tax rate columns.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SGSTRate.ToString(),
                DataType = FDataTypes.DecimalTwo.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.VATRate.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // The SGST amount is the Key and Debit of ledger rule l2.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SGST.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.VAT.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Stored in the CSTRate column of the Products table.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.IGSTRate.ToString(),
                DataType = FDataTypes.DecimalTwo.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.CSTRate.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // The IGST amount is the Key and Debit of ledger rule l3.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.IGST.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.CST.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Read-only and saved to the Net column. No ledger rule in this layout reads it.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Net.ToString(),
                DataType = FDataTypes.DecimalFive.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FDMSTableColumns.Net.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Saved to Narration1. Ledger rules l0 to l3 read Narration from B1 through
            // NarrationTabName.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Width = 100,
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FDMSTableColumns.Narration1.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // The hidden Location, StorageBin and SalesAccount columns store the header values on
            // each product row in the Products table.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SalesAccount.ToString(),
                DataType = FDataTypes.LegacyReference.ToString(),
                IsHidden = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.LedgerAccount) },
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FDMSTableColumns.ContraAccountId.ToString(),
                Caption = "Sales A/C",
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // Hidden, with the LegacyReference type. It uses the same master group and LocationId
            // column name as the header Location picker, but it is saved to the Products table.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = FDataTypes.LegacyReference.ToString(),
                IsHidden = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.Location) },
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            // The last body column, at position 23. It is saved to BinId in the Products table.
            b0.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = FDataTypes.LegacyReference.ToString(),
                IsHidden = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.StorageBin) },
                TableName = FDMSTables.Products.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = b0.bodyColsList.Count() + 1,
                Address = b0.address
            });
            #endregion

            #region " Pendings" "
            // Links the invoice to pending records by branch and party, but only while BillValue
            // is greater than 0.
            TransPendingsData p0 = new TransPendingsData(0);
            // Branch, Party and BillValue are header and summary column names read by name. None
            // of them is a column of the filter tab that this rule is attached to.
            p0.PendingBranch = FColumnNames.Branch.ToString();
            p0.PendingBase = FColumnNames.Party.ToString();
            p0.Condition = FConditions.GreaterThan.ToString();
            // The threshold is the text "0", and it is compared by the GreaterThan condition named
            // on the line before.
            p0.ConditionValue = "0";
            p0.PendingValue = FColumnNames.BillValue.ToString();
            // The enum member is stored as its int value.
            p0.PendingType = Convert.ToInt32(PendingType.SortyOrderPurchase);
            // This pending link is attached to the product filter tab (h3), not to the main
            // header.
            h3._screenLevelPendingsList.Add(p0);
            #endregion

            #region "Ledger Records" "
            // Each posting names the columns it reads from. Entries with a TabName read that value
            // from the B1 product grid, one posting per row key.
            FTransLedgerData l0 = new FTransLedgerData(0);
            // In this rule, Date, BranchId and AccountId have no tab name, while Debit and
            // Narration name B1.
            l0.Key = FColumnNames.AV.ToString();
            l0.Date = FColumnNames.Date.ToString();
            l0.BranchId = FColumnNames.Branch.ToString();
            l0.AccountId = FColumnNames.Party.ToString();
            l0.ContraAccountId = FColumnNames.SalesAccount.ToString();
            // The assessable value (AV) of each row is debited against the party, with the header
            // Sales account as contra. No contra tab name is given here.
            l0.Debit = FColumnNames.AV.ToString();
            l0.DebitTabName = FTabs.B1.ToString();
            l0.Narration = FColumnNames.Narration.ToString();
            l0.NarrationTabName = FTabs.B1.ToString();
            b0._screenLevelLedgerList.Add(l0);

            // Built like l0 with a different Key, Debit and contra account, and with a contra tab
            // name added.
            FTransLedgerData l1 = new FTransLedgerData(0);
            l1.Key = FColumnNames.CGST.ToString();
            l1.Date = FColumnNames.Date.ToString();
            l1.BranchId = FColumnNames.Branch.ToString();
            l1.AccountId = FColumnNames.Party.ToString();
            // The CGST, SGST and IGST postings take their contra accounts from per-row columns in
            // B1, so each row posts to its own tax account.
            l1.ContraAccountId = FColumnNames.CGSTAccount.ToString();
            l1.ContraAccountIdTabName = FTabs.B1.ToString();
            l1.Debit = FColumnNames.CGST.ToString();
            l1.DebitTabName = FTabs.B1.ToString();
            l1.Narration = FColumnNames.Narration.ToString();
            l1.NarrationTabName = FTabs.B1.ToString();
            b0._screenLevelLedgerList.Add(l1);

            // The same as l1 with the SGST columns.
            FTransLedgerData l2 = new FTransLedgerData(0);
            l2.Key = FColumnNames.SGST.ToString();
            l2.Date = FColumnNames.Date.ToString();
            l2.BranchId = FColumnNames.Branch.ToString();
            l2.AccountId = FColumnNames.Party.ToString();
            l2.ContraAccountId = FColumnNames.SGSTAccount.ToString();
            l2.ContraAccountIdTabName = FTabs.B1.ToString();
            l2.Debit = FColumnNames.SGST.ToString();
            l2.DebitTabName = FTabs.B1.ToString();
            l2.Narration = FColumnNames.Narration.ToString();
            l2.NarrationTabName = FTabs.B1.ToString();
            b0._screenLevelLedgerList.Add(l2);

            // The same as l1 with the IGST columns.
            FTransLedgerData l3 = new FTransLedgerData(0);
            l3.Key = FColumnNames.IGST.ToString();
            l3.Date = FColumnNames.Date.ToString();
            l3.BranchId = FColumnNames.Branch.ToString();
            l3.AccountId = FColumnNames.Party.ToString();
            l3.ContraAccountId = FColumnNames.IGSTAccount.ToString();
            l3.ContraAccountIdTabName = FTabs.B1.ToString();
            l3.Debit = FColumnNames.IGST.ToString();
            l3.DebitTabName = FTabs.B1.ToString();
            l3.Narration = FColumnNames.Narration.ToString();
            l3.NarrationTabName = FTabs.B1.ToString();
            b0._screenLevelLedgerList.Add(l3);

            // The round-off posting sits on the summary tab with no tab names, and it splits into
            // debit or credit columns.
            FTransLedgerData l4 = new FTransLedgerData(0);
            // This is the only rule that sets both Debit and Credit. Rules l0 to l3 set Debit
            // only.
            l4.Key = FColumnNames.Roundoff.ToString();
            l4.Date = FColumnNames.Date.ToString();
            l4.BranchId = FColumnNames.Branch.ToString();
            l4.AccountId = FColumnNames.Party.ToString();
            l4.ContraAccountId = FColumnNames.RoundoffAccount.ToString();
            l4.Debit = FColumnNames.RoundoffDr.ToString();
            l4.Credit = FColumnNames.RoundoffCr.ToString();
            // Attached to h2, so it sits on the summary tab, at address H3, next to the Roundoff
            // column it uses as its Key.
            h2._screenLevelLedgerList.Add(l4);
            #endregion

            #region " Pendings" "
            // Sales order pendings are matched by branch, party and product and offered while the
            // pending quantity is above 0.
            TransPendingsData p1 = new TransPendingsData(0);
            // Unlike p0, this rule also sets PendingItem and Key, and it is attached to the body
            // grid rather than to a header tab.
            p1.PendingBranch = FColumnNames.Branch.ToString();
            p1.PendingBase = FColumnNames.Party.ToString();
            p1.PendingItem = FColumnNames.Product.ToString();
            // The key name is used as written, WithoutInverntory, so any lookup by this name must
            // match that spelling.
            p1.Key = FColumnNames.WithoutInverntory.ToString();
            p1.PendingValue = FColumnNames.Qty.ToString();
            p1.Condition = FConditions.GreaterThan.ToString();
            p1.ConditionValue = "0";
            p1.PendingType = Convert.ToInt32(PendingType.SalesOrder);
            b0._screenLevelPendingsList.Add(p1);

            // When a row is saved, its Qty is set off against the pending record whose id is in
            // PendingId.
            TransPendingsSettoffData settoff0 = new TransPendingsSettoffData(0);
            // The Key is the literal "Qty", while PendingSetoffValue uses
            // FColumnNames.Qty.ToString(). If that enum member were renamed, the two would no
            // longer match.
            settoff0.Key = "Qty";
            settoff0.PendingSetoffValue = FColumnNames.Qty.ToString();
            settoff0.PendingId = FColumnNames.PendingId.ToString();
            b0._screenLevelPendingsSetoffList.Add(settoff0);
            #endregion

            // Only the single product grid is registered as the body, so all body columns,
            // pendings and ledger entries hang on B1.
            trData.TransBodyColsList.Add(b0);
            // The caller gets the whole layout, four header tabs and one body grid, in the order
            // they were added.
            return trData;
        }
    }
}
