/*
 * Builds the fixed layout for one transaction entry screen. It has a one-column strip (H0), a main
 * header panel (H1) whose fields write to both FHeader and DALDEFENHeader, a Summary panel (H2), a
 * Products entry panel (H3) and a product grid (B1). GetSystemDefinedColumns creates a new object
 * graph on every call. It gives each column a 1-based Position from the count of columns already
 * in its list and an Address copied from its panel or grid. Pending and ledger entries name
 * columns by string and hold no amounts. The menu item given to the constructor decides whether
 * the grid gets a Delete menu item.
 */
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Nothing built is cached in a field, so one instance can call GetSystemDefinedColumns
    /// repeatedly and get an independent result each time.
    /// </summary>
    public class EHAPRDesign
    {
        #region Declarations

        /// <summary>
        /// Read only in the null check that guards creation of the grid's Delete menu item. When it
        /// is null, the grid simply gets no menu items.
        /// </summary>
        private TalleTor.Rules.IMenuItem _iMenuItem;
        /// <summary>
        /// Used only to build the single column of the H0 strip.
        /// </summary>
        private CommonScreenHelper _colsHelper;

        // Constructors

        public EHAPRDesign(TalleTor.Rules.IMenuItem iMenuItem)
        {
            // The reference is kept as given. Passing null here behaves the same as using the
            // parameterless constructor.
            _iMenuItem = iMenuItem;
        }

        /// <summary>
        /// Leaves the menu item null, so screens built by this instance have no Delete item in the
        /// product grid.
        /// </summary>
        public EHAPRDesign()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Works in a fixed order: the H0, H1 and H2 panels, then the H3 entry panel, then the B1
        /// grid with its menu and ledger entries. Header-type panels go into TransHeaderColsList
        /// and the grid goes into TransBodyColsList. Within each column list, the order of the Add
        /// calls decides Position, because each Position is taken from the list's count at the
        /// moment of adding. Apart from the menu item field, no input is read.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            // Feature Data for Screen
            TransFeaturesData _fieldsData = new TransFeaturesData();
            _fieldsData.DefaultVS = "PR";

            #region Header Level

            // A strip with a height cap of 25 that holds one column. Its H0 address keeps it apart
            // from the other header panels.
            TransHeaderFeaturesData _headerFeaturesData = new TransHeaderFeaturesData();
            _headerFeaturesData.MaxHeaderHeight = 25;
            _headerFeaturesData.address = FTabs.H0.ToString();

            // The Position argument is evaluated while the list is still empty, so it is 0 + 1 =
            // 1. The helper also receives the H0 address.
            _headerFeaturesData.headerColsList.Add(_colsHelper.InclusiveColumn(_headerFeaturesData.headerColsList.Count() + 1, _headerFeaturesData.address));

            // Main header panel. Its grid length is 60, against 40 for Summary and 30 for
            // Products, and it has one column definition.
            TransHeaderFeaturesData _headerFeaturesData1 = new TransHeaderFeaturesData();
            _headerFeaturesData1.MaxHeaderHeight = 300;
            _headerFeaturesData1.GridLength = 60;
            _headerFeaturesData1.GBName = "Header";
            _headerFeaturesData1.ColumnDefinitions = 1;
            // Each field below copies this address from the panel at the time it is added, so the
            // address must be set before the first Add call.
            _headerFeaturesData1.address = FTabs.H1.ToString();

            // Date is added first and gets Position 1. Each later Add in this panel sees one more
            // item in the list, so Branch gets 2, Location 3, StorageBin 4 and Party 5, up to
            // Remarks at 13. Moving an Add call changes the Position of every field after it.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = FDataTypes.Date.ToString(),
                IsRequired = true,

                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // Combo lookup over the Branch master group, with the enum converted to a 64-bit Id.
            // The column name Branch is also the BranchId of every ledger entry and the
            // PendingBranch of the pending entry, so those strings must keep matching this
            // ColumnName.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id =  Convert.ToInt64(MstTypeGroups.Branch)
                },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // Location and StorageBin are stored in DALDEFENHeader, while Date, Branch and Party are
            // stored in FHeader. One panel writes to both tables.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Location)
                },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // Bin lookup, stored in DALDEFENHeader.BinId.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Bin)
                },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // Party is chosen through a selection window over the Account group rather than
            // through a combo. Its column name is the AccountId of every ledger entry and the
            // PendingBase of the pending entry.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.WindowSelection.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                     Id = Convert.ToInt64(MstTypeGroups.Account)
                },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // The AV ledger entry uses PurchaseAccount as its contra account. The value is stored
            // in DALDEFENHeader.ContraAccId.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PurchaseAccount.ToString(),
                DataType = FDataTypes.WindowSelection.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id =  Convert.ToInt64(MstTypeGroups.PurchaseAccounts)
                },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Caption = "Purchase A/C",
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // Tax Class is the first field in this panel that does not set IsRequired. Its value
            // is stored in FHeader.TaxClassId.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.TaxClass.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.TaxClassification)
                },
                Caption = "Tax Class",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // The Price List lookup uses the SalesMethod group. It is stored in
            // DALDEFENHeader.PriceListId.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PriceList.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.SalesMethod)
                },
                Caption = "Price List",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.PriceListId.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // Hidden, but still mapped to FHeader.VoucherTypeId. A hidden field still takes a
            // Position (9 here), so the fields after it count on from there.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.VoucherType)
                },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // Also hidden and mapped to FHeader.ExecutiveId, at Position 10.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(MstTypeGroups.Executive)
                },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // Optional free-text reference at Position 11, stored in FHeader.RefBillNo.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                Caption = "Ref Bill No",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // Date-typed but optional, unlike the required Date at Position 1. It sits at Position
            // 12 and is stored in FHeader.RefBillDate.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = FDataTypes.Date.ToString(),
                Caption = "Ref Bill Date",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // Last field of the main panel, at Position 13. Unlike the reference fields above it,
            // it sets no Caption.
            _headerFeaturesData1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.TextBox.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = _headerFeaturesData1.headerColsList.Count() + 1,
                Address = _headerFeaturesData1.address
            });

            // Summary panel. It has the same height cap as the main header, a grid length of 40
            // and its own H2 address, so its three columns are numbered 1 to 3 independently of
            // the H1 list.
            TransHeaderFeaturesData _headerFeaturesDataR = new TransHeaderFeaturesData();
            _headerFeaturesDataR.MaxHeaderHeight = 300;
            _headerFeaturesDataR.GridLength = 40;
            _headerFeaturesDataR.ColumnDefinitions = 1;
            _headerFeaturesDataR.GBName = "Summary";
            _headerFeaturesDataR.address = FTabs.H2.ToString();

            // The lookup Id comes from FMstTypeId rather than from MstTypeGroups, which the H1
            // lookups use. It is still converted to a 64-bit Id and stored in
            // DALDEFENHeader.RoundoffTypeId.
            _headerFeaturesDataR.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RoundoffType.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                Caption = "Roundoff Type",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(FMstTypeId.SchemeMethods)
                },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffTypeId.ToString(),
                Position = _headerFeaturesDataR.headerColsList.Count() + 1,
                Address = _headerFeaturesDataR.address
            });

            // Read-only amount stored in DALDEFENHeader.RoundoffAmt. Its column name Roundoff is
            // the Key of the header-level ledger entry built further down.
            _headerFeaturesDataR.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Roundoff.ToString(),
                DataType = FDataTypes.Currency.ToString(),
                IsReadOnly = true,

                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffAmt.ToString(),
                Position = _headerFeaturesDataR.headerColsList.Count() + 1,
                Address = _headerFeaturesDataR.address
            });


            // The only field on the screen that sets Height, FontSize and FontWeight. It is
            // read-only, stored in DALDEFENHeader.BillValue, and its column name is the
            // PendingValue of the pending entry below.
            _headerFeaturesDataR.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BillValue.ToString(),
                DataType = FDataTypes.Currency.ToString(),
                Caption = "Bill Value",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BillValue.ToString(),
                Height = 30,
                FontSize = 14,
                FontWeight = "Bold",
                IsReadOnly = true,
                Position = _headerFeaturesDataR.headerColsList.Count() + 1,
                Address = _headerFeaturesDataR.address
            });


            // Names three columns by string: Branch and Party from H1, and BillValue from H2. The
            // entry itself is attached to the H1 panel's pendings list.
            TransPendingsData _pendingsData = new TransPendingsData();
            _pendingsData.PendingBranch = FColumnNames.Branch.ToString();
            _pendingsData.PendingBase = FColumnNames.Party.ToString();
            _pendingsData.PendingValue = FColumnNames.BillValue.ToString();
            // The PendingType enum is stored as its integer value.
            _pendingsData.PendingType = Convert.ToInt32(PendingType.SalesPendings);
            _headerFeaturesData1._screenLevelPendingsList.Add(_pendingsData);

            // Header-level ledger entry keyed by the Roundoff column. Every field holds a column
            // name rather than an amount. Unlike the body entries below, it names both a Debit and
            // a Credit column and sets no tab names.
            FTransLedgerData _ledgerData = new FTransLedgerData();
            _ledgerData.Key = FColumnNames.Roundoff.ToString();
            _ledgerData.Date = FColumnNames.Date.ToString();
            _ledgerData.BranchId = FColumnNames.Branch.ToString();
            _ledgerData.AccountId = FColumnNames.Party.ToString();
            _ledgerData.ContraAccountId = FColumnNames.RoundoffAccount.ToString();
            _ledgerData.Debit = FColumnNames.RoundoffDr.ToString();
            _ledgerData.Credit = FColumnNames.RoundoffCr.ToString();
            // Added to the H1 panel's ledger list, alongside the pending entry.
            _headerFeaturesData1._screenLevelLedgerList.Add(_ledgerData);

            #endregion

            #region New Body Level tab


            // Products entry panel, built as a header-type panel rather than a grid. It uses
            // RowDefinitions where H1 and H2 use ColumnDefinitions. RequiredValidation is off
            // here, although ProductAlias and Product still set IsRequired.
            TransHeaderFeaturesData _bodyTabFeaturesDatas = new TransHeaderFeaturesData();
            _bodyTabFeaturesDatas.MaxHeaderHeight = 300;
            _bodyTabFeaturesDatas.GridLength = 30;
            _bodyTabFeaturesDatas.RowDefinitions = 1;
            _bodyTabFeaturesDatas.RequiredValidation = false;
            _bodyTabFeaturesDatas.GBName = "Products";
            // H3 is a separate address from the grid's B1, even though both are labelled Products.
            _bodyTabFeaturesDatas.address = FTabs.H3.ToString();

            // Bound to the Product member and displayed through the Code path. Its lookup Id uses
            // MstTypeId.Product converted to 32 bits, while the Product field below uses
            // MstTypeGroups.Product. None of the six columns in this panel sets a TableName.
            _bodyTabFeaturesDatas.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ProductAlias.ToString(),
                BindingMember = FColumnNames.Product.ToString(),
                DisplayMemberPath = "Code",
                DataType = FDataTypes.WindowSelection.ToString(),
                Caption = "Product Alias",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt32(MstTypeId.Product),
                },
                IsRequired = true,
                Width = 190,
                Position = _bodyTabFeaturesDatas.headerColsList.Count() + 1,
                Address = _bodyTabFeaturesDatas.address
            });

            // Position 2 in this panel, with the same width of 190 as the alias field.
            _bodyTabFeaturesDatas.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.WindowSelection.ToString(),
                Caption = "Product",
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt32(MstTypeGroups.Product),
                },
                IsRequired = true,
                Width = 190,
                Position = _bodyTabFeaturesDatas.headerColsList.Count() + 1,
                Address = _bodyTabFeaturesDatas.address
            });

            // Carries a CommonMst whose Name is the string "1", and sets IsHidden to false
            // explicitly.
            _bodyTabFeaturesDatas.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Numeric.ToString(),
                CommonMst = new PrivoLia.CommonMstData() { Name = "1" },
                IsHidden = false,
                Width = 60,
                Position = _bodyTabFeaturesDatas.headerColsList.Count() + 1,
                Address = _bodyTabFeaturesDatas.address
            });

            // Rate and MRP are hidden on this panel. The grid has visible columns with the same
            // names that are stored in FProducts.
            _bodyTabFeaturesDatas.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                IsHidden = true,
                Width = 110,
                Position = _bodyTabFeaturesDatas.headerColsList.Count() + 1,
                Address = _bodyTabFeaturesDatas.address
            });

            _bodyTabFeaturesDatas.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.Currency.ToString(),
                IsHidden = true,
                Width = 110,
                Position = _bodyTabFeaturesDatas.headerColsList.Count() + 1,
                Address = _bodyTabFeaturesDatas.address
            });

            // Button column at Position 6, the last in this panel.
            _bodyTabFeaturesDatas.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Add.ToString(),
                Caption = "Add",
                DataType = FDataTypes.Button.ToString(),
                Width = 80,
                ToolTip = "Electronic Home Appliances",
                Position = _bodyTabFeaturesDatas.headerColsList.Count() + 1,
                Address = _bodyTabFeaturesDatas.address
            });
            // header add to list

            _fieldsData.TransHeaderColsList.Add(_headerFeaturesData);
            // The Add calls in this group run in the order H0, H1, H2, H3, which is the order of
            // TransHeaderColsList. Each panel is added only after its columns, pending and ledger
            // entries are filled.
            _fieldsData.TransHeaderColsList.Add(_headerFeaturesData1);
            _fieldsData.TransHeaderColsList.Add(_headerFeaturesDataR);
            _fieldsData.TransHeaderColsList.Add(_bodyTabFeaturesDatas);

            #endregion

            #region Body Level

            // Product grid for tab B1. RequiredFooter and DontRequiredDefaultRow are integer
            // flags, both set to 1 below.
            TransBodyFeaturesData _bodyFeaturesData = new TransBodyFeaturesData();
            _bodyFeaturesData.TabName = "Products";
            _bodyFeaturesData.RequiredFooter = 1;
            // B1 is also the value of every tab-name field in the body ledger entries, so changing
            // this address means changing those as well.
            _bodyFeaturesData.address = FTabs.B1.ToString();


            _bodyFeaturesData.DontRequiredDefaultRow = 1;
                

                // Built only when a menu item was supplied through the constructor. The item is
                // labelled Delete and takes the grid's B1 address.
                if (_iMenuItem != null)
                {
                  var item1  = new GarlaRex.ControlFactory.CustomMenuItem(_iMenuItem, "Delete");
                  item1.address = _bodyFeaturesData.address;
                 _bodyFeaturesData._menuItemsList.Add(item1);
                }

                // Product is read-only, uses auto-suggestion and is stored in FProducts.ProductId,
                // at Position 1. The grid columns then count up in order: Qty 2, DALDEFEN 3, Rate
                // 4, MRP 5, Gross 6, AV 7, CGSTRate 8, CGST 9, SGSTRate 10, SGST 11, IGSTRate 12,
                // IGST 13, Net 14, Barcodes 15 and Narration 16.
                _bodyFeaturesData.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.Product.ToString(),
                    DataType = FDataTypes.AutoSuggestion.ToString(),
                    IsReadOnly = true,
                    TableName = FTables.FProducts.ToString(),
                    TableColumnName = FTableColumns.ProductId.ToString(),
                    IsRequired = true,
                    MstTypeGroup = new PrivoLia.MstType()
                    {
                        Id = Convert.ToInt64(MstTypeGroups.Product)
                    },
                    Width = 200,
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Required, and stored in FProducts.Qty.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.Qty.ToString(),
                    DataType = FDataTypes.Numeric.ToString(),
                    Width = 60,
                    IsRequired = true,

                    TableName = FTables.FProducts.ToString(),
                    TableColumnName = FTableColumns.Qty.ToString(),
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

            // Per-row DALDEFEN button. It has no TableName, so it is not stored.
            _bodyFeaturesData.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.DALDEFEN.ToString(),
                DataType = FDataTypes.Button.ToString(),
                Width = 80,
                ToolTip = "Electronic Home Appliances",
                Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                Address = _bodyFeaturesData.address
            });

            // Required, and stored in FProducts.Rate.
            _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.Rate.ToString(),
                    DataType = FDataTypes.Amount.ToString(),
                    Width = 100,
                    IsRequired = true,

                    TableName = FTables.FProducts.ToString(),
                    TableColumnName = FTableColumns.Rate.ToString(),
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Optional, and stored in FProducts.MRP.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.MRP.ToString(),
                    DataType = FDataTypes.Currency.ToString(),
                    Width = 100,

                    TableName = FTables.FProducts.ToString(),
                    TableColumnName = FTableColumns.MRP.ToString(),
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Read-only, with no TableName, like Net, Barcodes and the three tax amount
                // columns.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.Gross.ToString(),
                    DataType = FDataTypes.Currency.ToString(),
                    Width = 100,
                    IsReadOnly = true,
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Read-only and stored in FProducts.AV. AV is both the Key and the Debit column of
                // the first body ledger entry.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.AV.ToString(),
                    DataType = FDataTypes.Currency.ToString(),
                    Width = 100,
                    IsReadOnly = true,

                    TableName = FTables.FProducts.ToString(),
                    TableColumnName = FTableColumns.AV.ToString(),
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Each tax rate column is hidden and read-only but maps to its own FProducts
                // column. The matching amount columns (CGST, SGST and IGST) set no TableName.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.CGSTRate.ToString(),
                    DataType = FDataTypes.Amount.ToString(),
                    Width = 100,
                    IsHidden = true,
                    IsReadOnly = true,

                    TableName = FTables.FProducts.ToString(),
                    TableColumnName = FTableColumns.CGSTRate.ToString(),
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Hidden, read-only amount with no TableName. It is the Debit column of the CGST
                // ledger entry.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.CGST.ToString(),
                    DataType = FDataTypes.Currency.ToString(),
                    Width = 100,
                    IsHidden = true,
                    IsReadOnly = true,
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Same pattern as CGSTRate, stored in FProducts.SGSTRate.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.SGSTRate.ToString(),
                    DataType = FDataTypes.Amount.ToString(),
                    Width = 100,
                    IsHidden = true,
                    IsReadOnly = true,

                    TableName = FTables.FProducts.ToString(),
                    TableColumnName = FTableColumns.SGSTRate.ToString(),
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Hidden amount that serves as the Debit column of the SGST ledger entry.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.SGST.ToString(),
                    DataType = FDataTypes.Currency.ToString(),
                    Width = 100,
                    IsHidden = true,
                    IsReadOnly = true,
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Same pattern as CGSTRate, stored in FProducts.IGSTRate.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.IGSTRate.ToString(),
                    DataType = FDataTypes.Amount.ToString(),
                    Width = 100,
                    IsHidden = true,
                    IsReadOnly = true,

                    TableName = FTables.FProducts.ToString(),
                    TableColumnName = FTableColumns.IGSTRate.ToString(),
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Hidden amount that serves as the Debit column of the IGST ledger entry.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.IGST.ToString(),
                    DataType = FDataTypes.Currency.ToString(),
                    Width = 100,
                    IsHidden = true,
                    IsReadOnly = true,
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Read-only and visible, with no TableName.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.Net.ToString(),
                    DataType = FDataTypes.Currency.ToString(),
                    Width = 100,
                    IsReadOnly = true,
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Read-only text at width 150, with no TableName.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.Barcodes.ToString(),
                    Caption = "Barcodes",
                    DataType = FDataTypes.TextBox.ToString(),
                    Width = 150,
                    IsReadOnly = true,
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // Editable and stored in FProducts.Narration. All four body ledger entries name
                // this column as their narration, with NarrationTabName set to B1.
                _bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
                {
                    ColumnName = FColumnNames.Narration.ToString(),
                    DataType = FDataTypes.TextBox.ToString(),
                    Width = 100,

                    TableName = FTables.FProducts.ToString(),
                    TableColumnName = FTableColumns.Narration.ToString(),
                    Position = _bodyFeaturesData.bodyColsList.Count() + 1,
                    Address = _bodyFeaturesData.address
                });

                // set value for Ledger Setup

            FTransLedgerData _ledgerData2 = new FTransLedgerData();
            // Ledger entry for the AV amount. Date, Branch and Party are header column names with
            // no tab name, while Debit and Narration name B1 as their tab. The contra is the
            // PurchaseAccount field from H1, and unlike the tax entries this entry sets no
            // ContraAccountIdTabName.
            _ledgerData2.Key = FColumnNames.AV.ToString();
            _ledgerData2.Date = FColumnNames.Date.ToString();
            _ledgerData2.BranchId = FColumnNames.Branch.ToString();
            _ledgerData2.AccountId = FColumnNames.Party.ToString();
            _ledgerData2.ContraAccountId = FColumnNames.PurchaseAccount.ToString();
            _ledgerData2.Debit = FColumnNames.AV.ToString();
            _ledgerData2.DebitTabName = FTabs.B1.ToString();
            _ledgerData2.Narration = FColumnNames.Narration.ToString();
            _ledgerData2.NarrationTabName = FTabs.B1.ToString();
            _bodyFeaturesData._screenLevelLedgerList.Add(_ledgerData2);

            FTransLedgerData _ledgerData3 = new FTransLedgerData();
            // Same shape as the AV entry, except that the contra column CGSTAccount is also tagged
            // with tab B1.
            _ledgerData3.Key = FColumnNames.CGST.ToString();
            _ledgerData3.Date = FColumnNames.Date.ToString();
            _ledgerData3.BranchId = FColumnNames.Branch.ToString();
            _ledgerData3.AccountId = FColumnNames.Party.ToString();
            _ledgerData3.ContraAccountId = FColumnNames.CGSTAccount.ToString();
            _ledgerData3.ContraAccountIdTabName = FTabs.B1.ToString();
            _ledgerData3.Debit = FColumnNames.CGST.ToString();
            _ledgerData3.DebitTabName = FTabs.B1.ToString();
            _ledgerData3.Narration = FColumnNames.Narration.ToString();
            _ledgerData3.NarrationTabName = FTabs.B1.ToString();
            _bodyFeaturesData._screenLevelLedgerList.Add(_ledgerData3);

            FTransLedgerData _ledgerData4 = new FTransLedgerData();
            // Matches the CGST entry, using the SGST key and debit column and SGSTAccount as the
            // contra.
            _ledgerData4.Key = FColumnNames.SGST.ToString();
            _ledgerData4.Date = FColumnNames.Date.ToString();
            _ledgerData4.BranchId = FColumnNames.Branch.ToString();
            _ledgerData4.AccountId = FColumnNames.Party.ToString();
            _ledgerData4.ContraAccountId = FColumnNames.SGSTAccount.ToString();
            _ledgerData4.ContraAccountIdTabName = FTabs.B1.ToString();
            _ledgerData4.Debit = FColumnNames.SGST.ToString();
            _ledgerData4.DebitTabName = FTabs.B1.ToString();
            _ledgerData4.Narration = FColumnNames.Narration.ToString();
            _ledgerData4.NarrationTabName = FTabs.B1.ToString();
            _bodyFeaturesData._screenLevelLedgerList.Add(_ledgerData4);

            FTransLedgerData _ledgerData5 = new FTransLedgerData();
            // Matches the CGST entry, using the IGST key and debit column and IGSTAccount as the
            // contra. The four body entries are added in the order AV, CGST, SGST, IGST.
            _ledgerData5.Key = FColumnNames.IGST.ToString();
            _ledgerData5.Date = FColumnNames.Date.ToString();
            _ledgerData5.BranchId = FColumnNames.Branch.ToString();
            _ledgerData5.AccountId = FColumnNames.Party.ToString();
            _ledgerData5.ContraAccountId = FColumnNames.IGSTAccount.ToString();
            _ledgerData5.ContraAccountIdTabName = FTabs.B1.ToString();
            _ledgerData5.Debit = FColumnNames.IGST.ToString();
            _ledgerData5.DebitTabName = FTabs.B1.ToString();
            _ledgerData5.Narration = FColumnNames.Narration.ToString();
            _ledgerData5.NarrationTabName = FTabs.B1.ToString();
            _bodyFeaturesData._screenLevelLedgerList.Add(_ledgerData5);

            // Body add to list
            _fieldsData.TransBodyColsList.Add(_bodyFeaturesData);

            #endregion
           
            // Returns four header-type panels and one grid. Nothing is kept in fields, so the
            // caller holds the only reference to the result.
            return _fieldsData;   
        }

        #endregion
    }
}
