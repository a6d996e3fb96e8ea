/*
 * Builds, in one call, the complete layout of a transaction screen as a TransFeaturesData tree:
 * three header tabs (H0, H1, H2) and two body grids (B1 "General", B2 "Composite Products"). Each
 * tab holds column definitions with data type, caption, width, flags and, for some columns, a
 * table and column to save into. Ledger-posting rules and one pending entry are attached to the
 * tabs, and they name their source columns by the same FColumnNames strings the columns use, so
 * the two must stay in step. The only instance state is the optional menu item, which adds a
 * Delete entry to B1, and the column helper used for H0's first column. Each call builds new
 * objects, so every caller gets its own tree.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using FMstTypeGroups = TalleTor.LandevelEnums.MstTypeGroups;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Holds no layout state of its own; all layout data is created inside GetSystemDefinedColumns
    /// and returned to the caller.
    /// </summary>
    public class EHASRDesign
    {
        /// <summary>
        /// Read only in GetSystemDefinedColumns, where a non-null value adds a Delete menu item to
        /// the B1 grid.
        /// </summary>
        TalleTor.Rules.IMenuItem _iMenuItem;
        /// <summary>
        /// Supplies H0's first column through InclusiveColumn, called with the next position and
        /// the H0 address.
        /// </summary>
        CommonScreenHelper _colsHelper;

        /// <summary>
        /// Use this constructor when the B1 grid should offer a Delete menu item bound to the given
        /// menu handler.
        /// </summary>
        public EHASRDesign(TalleTor.Rules.IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }

        /// <summary>
        /// Leaves _iMenuItem null, so layouts built through this constructor have no Delete item on
        /// B1.
        /// </summary>
        public EHASRDesign() {

        }

        /// <summary>
        /// Creates headers first, then ledger and pending rules, then the body grids, and returns
        /// the filled tree; nothing is cached, so repeated calls return separate objects.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            // DefaultVS is set to a fixed code string that this method does not read again.
            TransFeaturesData transFeatures = new TransFeaturesData(0);
            transFeatures.DefaultVS = "POSRT";

            // H0 is a thin top band, 25 high, that holds only two columns: the helper-built
            // inclusive column and BA.
            TransHeaderFeaturesData h0 = new TransHeaderFeaturesData(0);
            h0.MaxHeaderHeight = 25;
            // Each column below copies this address into its own Address, which ties the column to
            // its tab; changing it here moves every H0 column together.
            h0.address = FTabs.H0.ToString();

            #region H0
            //header cols
            //------------
            h0.headerColsList.Add(this._colsHelper.InclusiveColumn(h0.headerColsList.Count() + 1, h0.address));
            // Position is taken from the list count before Add, so it is 1-based and follows
            // insertion order: with the helper column already in place, BA gets 1 + 1 = 2.
            // Reordering Add calls renumbers every later column.
            h0.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.BA.ToString(), DataType = FDataTypes.Boolean.ToString(), Position = h0.headerColsList.Count() + 1, Address = h0.address });
            #endregion

            // H1 is the main "Header" group with a single column definition; most of the screen's
            // lookup and reference fields live here.
            TransHeaderFeaturesData h1 = new TransHeaderFeaturesData(0);
            h1.MaxHeaderHeight = 300;
            h1.GridLength = 60;
            h1.GBName = "Header";
            h1.ColumnDefinitions = 1;
            h1.address = FTabs.H1.ToString();
            //header cols
            #region H1

            #region Date
            h1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Date.ToString(),  DataType = FDataTypes.Date.ToString(),IsRequired=true,TableName=FTables.FHeader.ToString(),TableColumnName=FTableColumns.Date.ToString(), Position = h1.headerColsList.Count() + 1, Address = h1.address });
            #endregion

            #region InvoiceNo
            //autogen or manual entry
                h1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.InvoiceNo.ToString(), Caption = "Inv No", DataType = FDataTypes.String.ToString(), Width = 90,IsRequired=true, Position = h1.headerColsList.Count() + 1, Address = h1.address });
            #endregion

            #region fill
            // Fill sets no TableName, so it has no table mapping, unlike Date and Branch around
            // it.
            h1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Fill.ToString(), Caption = "Fill", DataType = FDataTypes.Boolean.ToString(),Width=50, Position = h1.headerColsList.Count() + 1, Address = h1.address });
            #endregion

            #region Branch
            // Fields mapped to FHeader and to DALDEFENHeader are saved to two different tables. The
            // TableName on each column decides where it is written.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.ListOfValues.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.Branch)},
                IsReadOnly = true,
                IsRequired = true,
                TableName=FTables.FHeader.ToString(),
                TableColumnName=FTableColumns.BranchId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            #endregion

            #region Location start
            // Location is read-only but required, so a value must come from its lookup; it maps to
            // DALDEFENHeader.LocationId, while Branch goes to FHeader.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = FDataTypes.ListOfValues.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.Location) },
                IsReadOnly = true,
                IsRequired =true,
                TableName=FTables.DALDEFENHeader.ToString(),
                TableColumnName=FTableColumns.LocationId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            #endregion

            #region StorageBin
            // StorageBin uses the Storage data type and is not read-only, unlike the other lookup
            // columns in H1; it is required and maps to DALDEFENHeader.BinId.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = FDataTypes.Storage.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.StorageBin) },
                IsRequired=true,
                TableName=FTables.DALDEFENHeader.ToString(),
                TableColumnName=FTableColumns.BinId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });

            #endregion

            #region Party
            // Party takes a literal group Id instead of an MstTypeId member. Its column name is
            // the AccountId of every ledger entry and the PendingBase of the pending entry, so
            // renaming it affects posting as well as the header.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.ListOfValues.ToString(),
                MstTypeGroup = new MstType() { Id = 105 },
                IsReadOnly = true,
                IsRequired=true,
                TableName=FTables.FHeader.ToString(),
                TableColumnName=FTableColumns.AccountId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            #endregion

            #region SalesAccount
            // SalesAccount maps to DALDEFENHeader.ContraAccId and is also the contra account of
            // the AV ledger entry built for B1.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SalesAccount.ToString(),
                DataType = FDataTypes.ListOfValues.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.SalesAccount) }, //If any account from account can be select then mstypeid must differ
                IsReadOnly = true,
                IsRequired=true,
            
                TableName=FTables.DALDEFENHeader.ToString(),
                TableColumnName=FTableColumns.ContraAccId.ToString(),
                Caption="Sales A/C",
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            #endregion

            #region TaxClass
            // TaxClass and PriceList are the only H1 lookups that are not required; both are
            // read-only.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.TaxClass.ToString(),
                DataType = FDataTypes.ListOfValues.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.TaxClass) },
                IsReadOnly = true,
                Caption = "Tax Class",
                TableName=FTables.FHeader.ToString(),
                TableColumnName=FTableColumns.TaxClassId.ToString(), 
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            #endregion

            #region PriceList
            // Same shape as TaxClass, but saved to DALDEFENHeader instead of FHeader.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PriceList.ToString(),
                DataType = FDataTypes.ListOfValues.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.PriceList) },
                IsReadOnly = true,
                Caption = "Price List",
                TableName=FTables.DALDEFENHeader.ToString(),
                TableColumnName=FTableColumns.PriceListId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            #endregion

            #region VoucherType
            // Hidden system string; its group Id comes from the FMstTypeGroups alias, an enum
            // separate from MstTypeId.
            h1.headerColsList.Add(new TransColumnPropertiesData() {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = FDataTypes.SYSString.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(FMstTypeGroups.Vouchertype)},
                IsHidden = true,
                TableName=FTables.FHeader.ToString(),
                TableColumnName=FTableColumns.VoucherTypeId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            #endregion

            #region Executive
            // Executive follows the VoucherType pattern: hidden, SYSString, saved to FHeader.
            h1.headerColsList.Add(new TransColumnPropertiesData() {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.SYSString.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.Executive) },
                IsHidden = true,
                TableName=FTables.FHeader.ToString(),
                TableColumnName=FTableColumns.ExecutiveId.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            #endregion

            #region RefBillNo

            // Optional free-text reference with no lookup group; RefBillDate below pairs with it.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = FDataTypes.String.ToString(),
                Caption = "Ref Bill No",
                TableName=FTables.FHeader.ToString(),
                TableColumnName=FTableColumns.RefBillNo.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            #endregion

            #region RefBillDate
            // Typed as Date like the main Date column, but not required.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = FDataTypes.Date.ToString(),
                Caption = "Ref Bill Date",
                TableName=FTables.FHeader.ToString(),
                TableColumnName=FTableColumns.RefBillDate.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });
            #endregion
            #region Remarks
            // Remarks has no caption, width or required flag, so only the column name and FHeader
            // mapping are set.
            h1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.String.ToString(),
                TableName=FTables.FHeader.ToString(),
                TableColumnName=FTableColumns.Remarks.ToString(),
                Position = h1.headerColsList.Count() + 1,
                Address = h1.address
            });

            #endregion

            #region AgainstTransId
            // The one H1 column saved to FLinkedData rather than a header table; it is hidden and
            // read-only, so users never fill it on screen.
            h1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.AgainstTransId.ToString(), DataType = FDataTypes.String.ToString(), IsReadOnly = true, IsHidden = true, Width = 100,TableName=FTables.FLinkedData.ToString(),TableColumnName=FTableColumns.LinkedId.ToString(), Position = h1.headerColsList.Count() + 1, Address = h1.address });
            #endregion

           

            #endregion

            // H2 is the "Summary" group, placed after H1 in the header list, with a shorter
            // GridLength of 40.
            TransHeaderFeaturesData h2 = new TransHeaderFeaturesData(0);
            h2.MaxHeaderHeight = 300;
            h2.GridLength = 40;
            h2.ColumnDefinitions = 1;
            h2.GBName="Summary";
            h2.address = FTabs.H2.ToString();
            #region H2

           

            #region BAAdjustments
            // BAAdjustments is read-only and has no table mapping.
            h2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAAdjustments.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Caption = "Adjusted",
                IsReadOnly = true,
                Position = h2.headerColsList.Count() + 1,
                Address = h2.address
            });
            #endregion
            #region RoundoffType Start
            // RoundoffType is the only H2 column left editable; the other three are read-only.
            h2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RoundoffType.ToString(),
                DataType = FDataTypes.SYSString.ToString(),
                Caption = "Roundoff Type",
                TableName=FTables.DALDEFENHeader.ToString(),
                TableColumnName=FTableColumns.RoundoffTypeId.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(FMstTypeId.Audit) }, //RoundoffType is 900
                Position = h2.headerColsList.Count() + 1,
                Address = h2.address
            });
            #endregion
            #region RoundoffAmt
            // Read-only, so the round-off amount is always computed, never typed. It is stored as
            // DALDEFENHeader.RoundoffAmt.
            h2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Roundoff.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                TableName=FTables.DALDEFENHeader.ToString(),
                TableColumnName=FTableColumns.RoundoffAmt.ToString(),
                Position = h2.headerColsList.Count() + 1,
                Address = h2.address
            });
            #endregion
            #region BillValue Position
            // BillValue is styled larger (height 30, font 14, bold) and is the PendingValue of the
            // pending entry below.
            h2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BillValue.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Caption="Bill Value",
                TableName=FTables.DALDEFENHeader.ToString(),
                TableColumnName=FTableColumns.BillValue.ToString(),
                Height=30,
                FontSize=14,
                FontWeight="Bold",
                IsReadOnly = true,
                Position = h2.headerColsList.Count() + 1,
                Address = h2.address
            });
            #endregion
            #endregion

            #region Ledger Posting
            // The round-off ledger entry is keyed on the Roundoff column and posts between Party
            // and RoundoffAccount. It sets no tab names, unlike the B1 entries, which name B1 as
            // the tab of their columns.
            FTransLedgerData roundoffLedger = new FTransLedgerData(0);
            roundoffLedger.Key = FColumnNames.Roundoff.ToString();
            roundoffLedger.Date = FColumnNames.Date.ToString();
            roundoffLedger.BranchId = FColumnNames.Branch.ToString();
            roundoffLedger.AccountId = FColumnNames.Party.ToString();
            roundoffLedger.ContraAccountId = FColumnNames.RoundoffAccount.ToString();
            roundoffLedger.Credit = FColumnNames.RoundoffDr.ToString();
            roundoffLedger.Debit = FColumnNames.RoundoffCr.ToString();


            // This entry is attached to H2, next to the Roundoff column it is keyed on, not to a
            // body grid.
            h2._screenLevelLedgerList.Add(roundoffLedger);
            #endregion

            #region Pendings
            // One pending entry is built from Branch, Party and BillValue, typed as a sales
            // receipt.
            TransPendingsData daldefenPending = new TransPendingsData(0);
            daldefenPending.PendingBranch = FColumnNames.Branch.ToString();
            daldefenPending.PendingBase = FColumnNames.Party.ToString();
            daldefenPending.PendingValue = FColumnNames.BillValue.ToString();
            daldefenPending.PendingType = Convert.ToInt32(PendingType.SalesReceipt);
            // The pending list belongs to H1, although its value column BillValue sits in H2.
            h1._screenLevelPendingsList.Add(daldefenPending);
            #endregion

            // Headers are added in H0, H1, H2 order after every column and rule is attached; the
            // rules above were added to h1 and h2 directly, so this order does not change them.
            transFeatures.TransHeaderColsList.Add(h0);
            transFeatures.TransHeaderColsList.Add(h1);
            transFeatures.TransHeaderColsList.Add(h2);

            // B1 is the "General" item grid; it carries all the item columns and the four tax and
            // value ledger entries.
            TransBodyFeaturesData tb1 = new TransBodyFeaturesData(0);
            tb1.TabName = "General";
            tb1.RequiredFooter = 1;
            tb1.address = FTabs.B1.ToString();

            // Set to 1 on both B1 and B2.
            tb1.DontRequiredDefaultRow = 1;

            // With no menu item injected, B1 gets no context menu entry at all.
            if (_iMenuItem != null)
                tb1._menuItemsList.Add(new CustomMenuItem(_iMenuItem, "Delete") { address = tb1.address });

            #region B1
            #region BodyCols

            #region Product
            //body cols
            //----------
            tb1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.ListOfValues.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.Product) },
                IsReadOnly = true,
                TableName=FTables.FProducts.ToString(),
                TableColumnName=FTableColumns.ProductId.ToString(),
                IsRequired = true,
                Width = 200,
                Position = tb1.bodyColsList.Count() + 1,
                Address = tb1.address
            });
            #endregion

            #region PendingVNo
            // PendingVNo and PendingVNoDate are hidden, read-only strings; the bill date is typed
            // String here, not Date.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.PendingVNo.ToString(), Caption = "Bill No", DataType = FDataTypes.String.ToString(), IsReadOnly = true, IsHidden = true, Width = 100, Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });

            #endregion

            #region VNoDate
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.PendingVNoDate.ToString(), Caption = "Bill Date", DataType = FDataTypes.String.ToString(), IsReadOnly = true, IsHidden = true, Width = 100, Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion

            #region InvQty
            // InvQty is required yet read-only and unmapped, so it must be filled by the screen;
            // Qty below is the editable, saved quantity.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.InvQty.ToString(), DataType = FDataTypes.Integer.ToString(), IsReadOnly = true,Width=60,IsRequired=true, Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion

            #region Qty
            // Qty is required, editable and saved to FProducts.Qty.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Qty.ToString(),IsRequired=true, DataType = FDataTypes.Integer.ToString(), Width=60,TableName=FTables.FProducts.ToString(),TableColumnName=FTableColumns.Qty.ToString(), Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion

            #region Fit
            // The region is named Fit but the column is DALDEFEN, a boolean with no table mapping.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.DALDEFEN.ToString(), DataType = FDataTypes.Boolean.ToString(), Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion
            #region Rate
            // Rates such as Rate, DiscRate and the tax rates use Double, while money amounts such
            // as MRP, Gross, Disc, AV, the tax amounts and Net use Decimal.
            tb1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Double.ToString(),
                Width = 100,
                IsRequired = true,
                TableName=FTables.FProducts.ToString(),
                TableColumnName=FTableColumns.Rate.ToString(),
                Position = tb1.bodyColsList.Count() + 1,
                Address = tb1.address
            });
            #endregion

            #region MRP
            // MRP is read-only but saved to FProducts.MRP.
            tb1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                Width = 100,
                TableName=FTables.FProducts.ToString(),
                TableColumnName=FTableColumns.MRP.ToString(),
                Position = tb1.bodyColsList.Count() + 1,
                Address = tb1.address
            });
            #endregion

            

            #region Gross
            // Gross is read-only and unmapped.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Gross.ToString(), DataType = FDataTypes.Decimal.ToString(), Width = 100, IsReadOnly = true, Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion

            #region NLC
            // NLC is hidden, read-only and unmapped.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.NLC.ToString(), DataType = FDataTypes.Decimal.ToString(), Width = 110, IsReadOnly = true, IsHidden = true, Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion

            #region Disc
            // DiscRate and Disc are both read-only and both saved to FProducts.
            tb1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.DiscRate.ToString(),
                DataType = FDataTypes.Double.ToString(),
                IsReadOnly = true,
                Width = 100,
                TableName=FTables.FProducts.ToString(),
                TableColumnName=FTableColumns.DiscRate.ToString(),
                Position = tb1.bodyColsList.Count() + 1,
                Address = tb1.address
            });
            // Disc holds the discount amount as Decimal, next to the Double rate above it.
            tb1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Disc.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                Width = 100,
                TableName=FTables.FProducts.ToString(),
                TableColumnName=FTableColumns.Disc.ToString(),
                Position = tb1.bodyColsList.Count() + 1,
                Address = tb1.address
            });
            #endregion
            #region GMD
            // GMD is hidden, read-only and unmapped.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.GMD.ToString(), DataType = FDataTypes.Decimal.ToString(), IsReadOnly = true, Width = 100, IsHidden = true, Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion

            #region AV
            // AV is saved to FProducts.AV and is also the key and credit column of the first B1
            // ledger entry.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.AV.ToString(), DataType = FDataTypes.Decimal.ToString(), IsReadOnly = true, Width = 100,TableName=FTables.FProducts.ToString(),TableColumnName=FTableColumns.AV.ToString(), Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion
            #region CGST
            // For each tax, the rate column is saved to FProducts while the amount column next to
            // it is unmapped; the amount columns are the keys and credit sources of the CGST, SGST
            // and IGST ledger entries.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.CGSTRate.ToString(),DataType = FDataTypes.Double.ToString(), Width = 100, IsHidden = true,IsReadOnly=true,TableName=FTables.FProducts.ToString(),TableColumnName=FTableColumns.CGSTRate.ToString(), Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            // CGST amount: hidden, read-only, with no table mapping.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.CGST.ToString(), DataType = FDataTypes.Decimal.ToString(), Width = 100, IsHidden = true, IsReadOnly = true, Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion
            #region SGST
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.SGSTRate.ToString(), DataType = FDataTypes.Double.ToString(), Width = 100, IsHidden = true, IsReadOnly = true,TableName=FTables.FProducts.ToString(),TableColumnName=FTableColumns.SGSTRate.ToString(), Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            // SGST amount follows the same pattern as CGST.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.SGST.ToString(), DataType = FDataTypes.Decimal.ToString(), Width = 100, IsHidden = true, IsReadOnly = true, Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion
            #region IGST
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.IGSTRate.ToString(), DataType = FDataTypes.Double.ToString(), Width = 100, IsHidden = true, IsReadOnly = true, TableName=FTables.FProducts.ToString(),TableColumnName=FTableColumns.IGSTRate.ToString(),Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            // IGST amount follows the same pattern as CGST.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.IGST.ToString(), DataType = FDataTypes.Decimal.ToString(), Width = 100, IsHidden = true, IsReadOnly = true, Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion


            #region Net
            // Net is read-only and unmapped.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Net.ToString(), DataType = FDataTypes.Decimal.ToString(), Width = 100, IsReadOnly = true, Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion
            #region Barcodes
            // Barcodes is read-only and unmapped; B2 has a wider Barcodes column of its own.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Barcodes.ToString(), DataType = FDataTypes.String.ToString(), Width = 150,IsReadOnly=true, Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion
            #region Narration
            // Narration is saved to FProducts and is the narration source of all four B1 ledger
            // entries.
            tb1.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Narration.ToString(), DataType = FDataTypes.String.ToString(), Width = 100,TableName=FTables.FProducts.ToString(),TableColumnName=FTableColumns.Narration.ToString(), Position = tb1.bodyColsList.Count() + 1, Address = tb1.address });
            #endregion
            #endregion

            #region Validation and Actions


            #region DALDEFENEffect is AV for Posting
            // The AV entry credits the B1 AV column between Party and SalesAccount. It sets
            // CreditTabName and NarrationTabName to B1 but no ContraAccountIdTabName, matching
            // SalesAccount being an H1 column, while Date, Branch and Party are also named without
            // a tab.
            FTransLedgerData avLedgerDALDEFEN1 = new FTransLedgerData(0);
            avLedgerDALDEFEN1.Key = FColumnNames.AV.ToString();
            avLedgerDALDEFEN1.Date = FColumnNames.Date.ToString();
            avLedgerDALDEFEN1.BranchId = FColumnNames.Branch.ToString();
            avLedgerDALDEFEN1.AccountId = FColumnNames.Party.ToString();
            avLedgerDALDEFEN1.ContraAccountId = FColumnNames.SalesAccount.ToString();
            avLedgerDALDEFEN1.Credit = FColumnNames.AV.ToString();
            avLedgerDALDEFEN1.CreditTabName = FTabs.B1.ToString();
            avLedgerDALDEFEN1.Narration = FColumnNames.Narration.ToString();
            avLedgerDALDEFEN1.NarrationTabName = FTabs.B1.ToString();
            tb1._screenLevelLedgerList.Add(avLedgerDALDEFEN1);
            #endregion

            #region DALDEFENEffect for Posting
            // The CGST entry differs from the AV entry by also setting ContraAccountIdTabName to
            // B1, so its contra account column CGSTAccount is referenced on the item grid rather
            // than the header.
            FTransLedgerData cgstLedgerDALDEFEN1 = new FTransLedgerData(0);
            cgstLedgerDALDEFEN1.Key = FColumnNames.CGST.ToString();
            cgstLedgerDALDEFEN1.Date = FColumnNames.Date.ToString();
            cgstLedgerDALDEFEN1.BranchId = FColumnNames.Branch.ToString();
            cgstLedgerDALDEFEN1.AccountId = FColumnNames.Party.ToString();
            cgstLedgerDALDEFEN1.ContraAccountId = FColumnNames.CGSTAccount.ToString();
            cgstLedgerDALDEFEN1.ContraAccountIdTabName = FTabs.B1.ToString();
            cgstLedgerDALDEFEN1.Credit = FColumnNames.CGST.ToString();
            cgstLedgerDALDEFEN1.CreditTabName =  FTabs.B1.ToString();
            cgstLedgerDALDEFEN1.Narration = FColumnNames.Narration.ToString();
            cgstLedgerDALDEFEN1.NarrationTabName = FTabs.B1.ToString();
            tb1._screenLevelLedgerList.Add(cgstLedgerDALDEFEN1);
            #endregion

            #region DALDEFENEffect for Posting
            // SGST entry, built the same way as CGST with SGST and SGSTAccount.
            FTransLedgerData sgstLedgerDALDEFEN1 = new FTransLedgerData(0);
            sgstLedgerDALDEFEN1.Key = FColumnNames.SGST.ToString();
            sgstLedgerDALDEFEN1.Date = FColumnNames.Date.ToString();
            sgstLedgerDALDEFEN1.BranchId =  FColumnNames.Branch.ToString();
            sgstLedgerDALDEFEN1.AccountId = FColumnNames.Party.ToString();
            sgstLedgerDALDEFEN1.ContraAccountId =  FColumnNames.SGSTAccount.ToString();
            sgstLedgerDALDEFEN1.ContraAccountIdTabName = FTabs.B1.ToString();
            sgstLedgerDALDEFEN1.Credit = FColumnNames.SGST.ToString();
            sgstLedgerDALDEFEN1.CreditTabName = FTabs.B1.ToString();
            sgstLedgerDALDEFEN1.Narration =  FColumnNames.Narration.ToString();
            sgstLedgerDALDEFEN1.NarrationTabName =  FTabs.B1.ToString();
            tb1._screenLevelLedgerList.Add(sgstLedgerDALDEFEN1);
            #endregion

            #region DALDEFENEffect for Posting
            // IGST entry, built the same way as CGST with IGST and IGSTAccount.
            FTransLedgerData igstLedgerDALDEFEN1 = new FTransLedgerData(0);
            igstLedgerDALDEFEN1.Key = FColumnNames.IGST.ToString();
            igstLedgerDALDEFEN1.Date = FColumnNames.Date.ToString();
            igstLedgerDALDEFEN1.BranchId = FColumnNames.Branch.ToString();
            igstLedgerDALDEFEN1.AccountId = FColumnNames.Party.ToString();
            igstLedgerDALDEFEN1.ContraAccountId = FColumnNames.IGSTAccount.ToString();
            igstLedgerDALDEFEN1.ContraAccountIdTabName = FTabs.B1.ToString();
            igstLedgerDALDEFEN1.Credit = FColumnNames.IGST.ToString();
            igstLedgerDALDEFEN1.CreditTabName = FTabs.B1.ToString();
            igstLedgerDALDEFEN1.Narration = FColumnNames.Narration.ToString();
            igstLedgerDALDEFEN1.NarrationTabName = FTabs.B1.ToString();
            tb1._screenLevelLedgerList.Add(igstLedgerDALDEFEN1);
            #endregion
            #endregion
            #endregion

            // B1 is added only after its ledger entries are attached, and it comes first in the
            // body list, before B2.
            transFeatures.TransBodyColsList.Add(tb1);

            // B2 "Composite Products" has four read-only columns with no table mapping, no lookup
            // group and no ledger or pending rules.
            TransBodyFeaturesData tb2 = new TransBodyFeaturesData(0);
            tb2.TabName = "Composite Products";
            tb2.RequiredFooter = 1;
            tb2.address = FTabs.B2.ToString();

            tb2.DontRequiredDefaultRow = 1;
            // Product here is a ListOfValues column without a MstTypeGroup, unlike B1's Product
            // column, and it is read-only.
            tb2.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Product.ToString(), DataType = FDataTypes.ListOfValues.ToString(), IsReadOnly = true, Width = 200, Position = tb2.bodyColsList.Count() + 1, Address = tb2.address });
            tb2.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.CompositeProduct.ToString(), Caption = "Composite Product", DataType = FDataTypes.ListOfValues.ToString(), IsReadOnly = true, Width = 200, Position = tb2.bodyColsList.Count() + 1, Address = tb2.address });
            tb2.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Qty.ToString(), DataType = FDataTypes.Integer.ToString(), Width = 60, IsReadOnly = true, Position = tb2.bodyColsList.Count() + 1, Address = tb2.address });
            tb2.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Barcodes.ToString(), DataType = FDataTypes.String.ToString(), Width = 250, IsReadOnly = true, Position = tb2.bodyColsList.Count() + 1, Address = tb2.address });

            // Adding B2 completes the tree; the header and body lists now hold H0, H1, H2 and B1,
            // B2 in that order.
            transFeatures.TransBodyColsList.Add(tb2);

            // The caller receives the whole tree and can change it without affecting later calls.
            return transFeatures;
        }
    }
}
