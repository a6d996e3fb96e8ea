/*
 * Builds the fixed column layout for a transaction screen. One call to GetSystemDefinedColumns
 * returns a TransFeaturesData holding three header panels (H0, H1, H2) and one body grid tab (B1).
 * Each column entry records its name, data type, lookup group and the table and table column it
 * maps to. Each entry's Position comes from its list's count at the moment it is added, so the
 * order of the Add calls is the column order. The struct keeps only the menu item passed to its
 * constructor, which is used to attach a Delete menu to the body grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZendaVan.BriroRen.Helpers;
using GarlaRex.Helpers;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor;
using TalleTor.LandevelEnums;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// A value type whose only state is one menu item reference. Copying the struct copies that
    /// reference, so every copy builds the same Delete menu entry.
    /// </summary>
    public struct BRITEZODesign
    {
        /// <summary>
        /// Read only by GetSystemDefinedColumns, where a null value leaves the body grid without a
        /// Delete menu item.
        /// </summary>
        IMenuItem _iMenuItem;
        /// <summary>
        /// Stores the menu item as given, with no null check. A null argument is accepted and has
        /// the same effect as default(BRITEZODesign).
        /// </summary>
        public BRITEZODesign(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }

        /// <summary>
        /// Builds a new TransFeaturesData on every call, with nothing cached between calls. Header
        /// panels are filled first and then attached in the order H0, H1, H2, followed by the
        /// single body tab B1. Within each panel the columns are numbered by insertion order, so
        /// moving an Add call reorders the screen.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            TransFeaturesData transFeaturesData = new TransFeaturesData(0);
            // DefaultVS is a plain string set on the result. It is independent of the panels built
            // below.
            transFeaturesData.DefaultVS = "SO";
            #region Header

            // One helper instance prepares both H0 and H1/H2 panels. The same instance is reused
            // rather than created per panel.
            TransFeaturesHelper transFeaturesHelper = new TransFeaturesHelper();

            #region H0
            // H0 has an empty caption and holds only the two columns prepared through the helper
            // below, not hand-built TransColumnPropertiesData entries.
            TransHeaderFeaturesData H0 = transFeaturesHelper.HeaderPanelPreparation(FTabs.H0, "", 0, 25, 0, 0, true);
            // Adds the Inclusive column as a Logical (boolean) column, using the enum name itself
            // as the second argument.
            transFeaturesHelper.HeaderColumnPreparation(H0, FColumnNames.Inclusive, FColumnNames.Inclusive.ToString(), FDataTypes.Logical, true);
            // The button column is named Pay, but its tooltip comes from Payments. The tab argument
            // links the button to the payment tab, which opens when the button is pressed.
            transFeaturesHelper.HeaderColumnPreparation(H0, FColumnNames.Pay, FColumnNames.Payments.ToString(), FDataTypes.Button, false, FOtherTabs.Payment);
            #endregion

            #region H1
            // H1 is the "Header" panel. Every column below copies H1.address when it is created,
            // which ties it to this panel.
            TransHeaderFeaturesData H1 = transFeaturesHelper.HeaderPanelPreparation(FTabs.H1, "Header", 60, 300, 1, 0, true);
            // Position is the list count plus one at the time of the Add. If
            // HeaderPanelPreparation returns an empty list, Date gets 1, Branch 2, Location 3,
            // StorageBin 4, Party 5, SalesAccount 6, TaxClass 7, PriceList 8, VoucherType 9,
            // Executive 10, RefBillNo 11, RefBillDate 12 and Remarks 13.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = FDataTypes.Date.ToString(),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });
            // Branch is a lookup column: its MstTypeGroup id is the MstTypeGroups.Branch enum
            // converted to Int64. Both pending rules in this method refer to this column by its
            // ColumnName string, so renaming it breaks them.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Branch) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });
            // Location, StorageBin, SalesAccount, PriceList and the summary amounts are stored in
            // DALDEFENHeader. Date, Branch, Party, TaxClass and the references go to FHeader. Changing
            // TableName moves where the value is saved.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Location) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });
            // StorageBin is required like Location and maps to the BinId table column, not a
            // column named StorageBin.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.StorageBin) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });

            // Party uses the Long data type while Branch, Location and StorageBin use Integer.
            // Both pending rules use this column's name as their PendingBase.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.Long.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Party) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });
            // SalesAccount maps to ContraAccId and is the last required column in H1. The columns
            // added after it leave IsRequired unset.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SalesAccount.ToString(),
                DataType = FDataTypes.Long.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.SalesAccount) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Caption = "Sales A/C",
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });
            // TaxClass is optional and stored on FHeader, unlike PriceList, which is stored on
            // DALDEFENHeader.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.TaxClass.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.TaxClass) },
                Caption = "Tax Class",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            }); ;
            // PriceList is an optional lookup column whose group id comes from
            // MstTypeGroups.PriceList.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.PriceList.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.PriceList) },
                Caption = "Price List",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.PriceListId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });
            // VoucherType is hidden but still carries a table mapping to FHeader.VoucherTypeId.
            // Hiding it does not remove it from the column list or shift later positions.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.VoucherType) },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });
            // Executive takes its lookup group id from MstTypeId.ExecutiveType, unlike the other
            // H1 lookups, which use MstTypeGroups. It is hidden but still mapped to
            // FHeader.ExecutiveId.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.ExecutiveType) },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });
            // RefBillNo is a free Text column with no lookup group, stored on FHeader.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Caption = "Ref Bill No",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });
            // RefBillDate pairs with RefBillNo and uses the Date type, the same as the required
            // Date column, but is optional.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = FDataTypes.Date.ToString(),
                Caption = "Ref Bill Date",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });

            // Remarks has no Caption set, unlike the other text columns above it, and is the last
            // H1 column.
            H1.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = H1.headerColsList.Count() + 1,
                Address = H1.address
            });
            #endregion

            #region H2
            // H2 is the "Summary" panel. Its columns are read-only amounts except RoundoffType,
            // plus whatever PaymentsSummaryColumns returns.
            TransHeaderFeaturesData H2 = transFeaturesHelper.HeaderPanelPreparation(FTabs.H2, "Summary", 40, 300, 1, 0, true);
            // RoundoffType is the only editable column set in H2 itself. Its lookup group id comes
            // from FMstTypeId.RoundOffTypeList.
            H2.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RoundoffType.ToString(),
                DataType = FDataTypes.Integer.ToString(),
                Caption = "Roundoff Type",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffTypeId.ToString(),
                MstTypeGroup = new MstType { Id = Convert.ToInt64(FMstTypeId.RoundOffTypeList) },
                Position = H2.headerColsList.Count() + 1,
                Address = H2.address
            });
            // Roundoff is read-only and is stored in DALDEFENHeader.RoundoffAmt.
            H2.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Roundoff.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffAmt.ToString(),
                Position = H2.headerColsList.Count() + 1,
                Address = H2.address
            });
            // The helper receives the current count and H2.address so its columns can continue the
            // numbering. With RoundoffType at 1 and Roundoff at 2, it is called with 2, and the
            // next column added here takes the updated count plus one.
            H2.headerColsList.AddRange(new CommonScreenHelper().PaymentsSummaryColumns(H2.headerColsList.Count(), H2.address));// For Summary one column with Payment Button summary Schema
            // BillValue is placed after the payment summary columns because its Position reads the
            // count after AddRange. Its Height, FontSize and FontWeight settings are the only
            // styling set on any column in this method.
            H2.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BillValue.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Caption = "Bill Value",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BillValue.ToString(),
                Height = 30,
                FontSize = 14,
                FontWeight = "Bold",
                IsReadOnly = true,
                Position = H2.headerColsList.Count() + 1,
                Address = H2.address
            });
            // BalanceTotal sets no TableName or TableColumnName, so this definition gives it no
            // storage mapping. It is read-only.
            H2.headerColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.BalanceTotal.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Caption = "Balance",
                IsReadOnly = true,
                Position = H2.headerColsList.Count() + 1,
                Address = H2.address
            });
            // Screen-level pending rule for the summary panel. It refers to columns only by their
            // ColumnName strings, so these must match the names used above exactly.
            TransPendingsData transPending;
            transPending = new TransPendingsData(0);
            transPending.PendingBranch = FColumnNames.Branch.ToString();
            transPending.PendingBase = FColumnNames.Party.ToString();
            // The condition is the EqualTo enum name compared with the string "0". Both are stored
            // as text, not as typed values.
            transPending.Condition = FConditions.EqualTo.ToString();
            transPending.ConditionValue = "0";
            // PendingValue names Payments, which is not among the columns added to H2 in this
            // method.
            transPending.PendingValue = FColumnNames.Payments.ToString();
            // The PendingType enum is stored as its Int32 value.
            transPending.PendingType = Convert.ToInt32(PendingType.BID125);
            // Added to H2's own pending list, so the rule belongs to the summary panel rather than
            // to the whole screen object.
            H2._screenLevelPendingsList.Add(transPending);
            #endregion

            // All three panels are fully filled before being attached here. This list order, H0,
            // H1, H2, is the order in which they appear in the result.
            transFeaturesData.TransHeaderColsList.Add(H0);
            transFeaturesData.TransHeaderColsList.Add(H1);
            transFeaturesData.TransHeaderColsList.Add(H2);
            #endregion

            #region Body

            // Product / Qty / MRP / Rate / Gross / Disc Rate / Disc / GMD / Av / CGSTRate / CGST / SGST Rate / SGST / IGSTRate / IGST / NET / Narration
            #region B1
            TransBodyFeaturesData B1 = new TransBodyFeaturesData(0);
            // B1 is built with its constructor rather than the helper used for the header panels,
            // so its tab name, footer flag and address are set by hand.
            B1.TabName = "General";
            B1.RequiredFooter = 1;
            // The address must be set before the menu item and columns below are created, because
            // each one copies B1.address at creation. Set later, they would keep whatever value
            // the constructor left.
            B1.address = FTabs.B1.ToString();
            // The Delete row menu is added only when a menu item was given. A struct created with
            // default(BRITEZODesign), where _iMenuItem is null, gets a grid with no delete entry.
            if (_iMenuItem != null)
            {
                // The Delete item wraps the struct's menu item and is given B1's address so that
                // it belongs to this grid.
                CustomMenuItem _mItemDeleteRows = new CustomMenuItem(_iMenuItem, "Delete");
                _mItemDeleteRows.address = B1.address;
                // Menu items go into a separate list, so adding one does not change
                // bodyColsList.Count() or any column Position.
                B1._menuItemsList.Add(_mItemDeleteRows);
            }
            // If bodyColsList starts empty, Product is 1, Qty 2, MRP 3, Rate 4, Gross 5, DiscRate
            // 6, Disc 7, GMD 8, AV 9, CGSTRate 10, CGST 11, SGSTRate 12, SGST 13, IGSTRate 14,
            // IGST 15, Net 16 and Narration 17. Product is the widest column at 200.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.Long.ToString(),
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Product) },
                Width = 200,
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // Qty uses the StockInt data type, not Integer. The body pending rule names this
            // column as its PendingValue.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.StockInt.ToString(),
                Width = 60,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // MRP is optional and editable, stored on FProducts.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // Rate uses RateDecimal, as do the discount and tax rate columns. Amount columns use
            // Decimal.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.RateDecimal.ToString(),
                Width = 100,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // Gross has no table mapping and is read-only.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Gross.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // DiscRate and Disc are both editable and both mapped to FProducts, each to its own
            // table column.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.DiscRate.ToString(),
                DataType = FDataTypes.RateDecimal.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.DiscRate.ToString(),
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Disc.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Disc.ToString(),
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // GMD is hidden and read-only with no table mapping, so this definition neither shows
            // it nor gives it storage.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.GMD.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // AV is read-only but, unlike Gross and Net, is mapped to FProducts.AV.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.AV.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.AV.ToString(),
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // CGST, SGST and IGST each come as a rate column mapped to FProducts and an amount
            // column with no mapping. All six are hidden and read-only.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGSTRate.ToString(),
                DataType = FDataTypes.RateDecimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString(),
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // The CGST amount carries no TableName, unlike its rate column just above.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CGST.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // SGSTRate follows the same pattern as CGSTRate: hidden, read-only, and mapped to its
            // own FProducts column.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGSTRate.ToString(),
                DataType = FDataTypes.RateDecimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString(),
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // The SGST amount has no table mapping, like the CGST amount.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.SGST.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // IGSTRate is hidden and read-only and is mapped to FProducts.IGSTRate.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGSTRate.ToString(),
                DataType = FDataTypes.RateDecimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString(),
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // The IGST amount has no table mapping, like the other two tax amounts.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.IGST.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // Net is visible and read-only, with no table mapping.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Net.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // Narration is the only free Text column in the grid and the last one added.
            B1.bodyColsList.Add(new TalleTor.DataModel.TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Position = B1.bodyColsList.Count() + 1,
                Address = B1.address
            });
            // Body-level pending rule. Unlike the summary rule, it adds PendingItem (Product) and
            // sets no Condition or ConditionValue, so those keep whatever the TransPendingsData
            // constructor gives them.
            TransPendingsData Bpending2;
            Bpending2 = new TransPendingsData(0);
            Bpending2.PendingBranch = FColumnNames.Branch.ToString();
            Bpending2.PendingBase = FColumnNames.Party.ToString();
            Bpending2.PendingItem = FColumnNames.Product.ToString();
            Bpending2.PendingValue = FColumnNames.Qty.ToString();
            Bpending2.PendingType = Convert.ToInt32(PendingType.BIDG211);
            // Attached to B1's own pending list, after all body columns exist.
            B1._screenLevelPendingsList.Add(Bpending2);
            // B1 is the only body tab. It is attached after its menu, columns and pending rule are
            // complete.
            transFeaturesData.TransBodyColsList.Add(B1);
            #endregion 
            #endregion

            // The caller receives a fresh object each time, so changing it does not affect later
            // calls.
            return transFeaturesData;
        }

        void Functionality()
        {
        }
    }
}
