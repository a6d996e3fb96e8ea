/*
 * Builds a fixed layout for a transaction screen and returns it as one TransFeaturesData object.
 * GetSystemDefinedColumns fills, in order, a single-column header panel, a header section of
 * thirteen columns, and a body grid of seventeen columns. It then attaches one forward pending
 * rule to the body and returns the result. The optional menu item passed to the constructor only
 * decides whether the body gets a Delete menu entry. Each column's Position is taken from the
 * list's count at the moment it is added, so the order of the Add calls alone fixes the on-screen
 * and stored column order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.BriroRen.Views.Designs
{
    /// <summary>
    /// Holds no state beyond the two fields below, and each GetSystemDefinedColumns call builds new
    /// panel and column objects, so the returned layout can be changed by the caller without
    /// affecting later calls.
    /// </summary>
    public class HSPMODesign
    {
        /// <summary>
        /// Used only to build the single column of the header panel in GetSystemDefinedColumns;
        /// neither constructor sets it.
        /// </summary>
        private CommonScreenHelper _colsHelper;
        /// <summary>
        /// Stays null when the parameterless constructor is used, and the null check in
        /// GetSystemDefinedColumns then leaves the body panel without a Delete menu entry.
        /// </summary>
        private IMenuItem _iMenuItem;
        /// <summary>
        /// Use this overload when the body grid should offer a Delete menu entry; the given item is
        /// wrapped in a CustomMenuItem only when the layout is built, not here.
        /// </summary>
        public HSPMODesign(IMenuItem iMenuItem)
        {
            // Kept as given, including null, which GetSystemDefinedColumns treats the same as
            // calling the parameterless constructor.
            _iMenuItem = iMenuItem;
        }

        /// <summary>
        /// Leaves _iMenuItem null, so the body panel built from this instance has no Delete menu
        /// entry.
        /// </summary>
        public HSPMODesign()
        {
        }

        /// <summary>
        /// Returns the header panels in TransHeaderColsList (panel first, then section) and the
        /// body panel in TransBodyColsList. Within each panel, columns are numbered 1, 2, 3 and so
        /// on in the order they are added. Inserting or moving an Add call therefore renumbers
        /// every later column in that panel. Names used by the pending rule at the end must match
        /// ColumnName values set here.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            // Every other object in the method is attached to this instance, which is also what
            // gets returned.
            TransFeaturesData transFeaturesData = new TransFeaturesData(0);
            // Set on the top-level object rather than on any panel, before the panels are built.
            transFeaturesData.DefaultVS = "MO";

            // The same helper value prepares both header panels, H0 here and H1 below.
            TransFeaturesHelper transFeaturesHelper = default(TransFeaturesHelper);
            // The H0 panel has an empty caption and receives exactly one column in this method,
            // the one built by _colsHelper on the next line.
            TransHeaderFeaturesData headerPanel = transFeaturesHelper.HeaderPanelPreparation(FTabs.H0, "", 0, 25, 0, 0, true);
            // The position is one past the number of columns already in the panel's list, so it is
            // 1 when the helper returns an empty list; passing the panel's address ties the column
            // to this panel.
            headerPanel.headerColsList.Add(_colsHelper.InclusiveColumn(headerPanel.headerColsList.Count() + 1,
                                                        headerPanel.address));

            // The H1 section, captioned Header, receives thirteen columns in the order Date,
            // Branch, Location, Storage bin, Party, Sales account, Tax class, Price list, Voucher
            // type, Executive, Ref bill no, Ref bill date and Remarks, so their positions run 1 to
            // 13. The first six are required, Voucher type and Executive are hidden, and all of
            // them map to the Header table. Master and Account columns carry an MstTypeGroup id
            // that selects which master list they look up. Sales account maps to ContraAccountId,
            // a literal rather than an FTableColumns value.
            TransHeaderFeaturesData headerSection = transFeaturesHelper.HeaderPanelPreparation(FTabs.H1, "Header", 60, 300, 1, 0, true);
            // header section
            // date column
            headerSection.headerColsList.Add(new TransColumnPropertiesData 
                                            {
                                            ColumnName = FColumnNames.Date.ToString(),
											DataType = FDataTypes.Date.ToString(),
                                            IsRequired = true,
                                            TableName = "Header",
											TableColumnName = FTableColumns.Date.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
            // branch column
            headerSection.headerColsList.Add(new TransColumnPropertiesData 
                                            {
                                            ColumnName = FColumnNames.Branch.ToString(),
											DataType = FDataTypes.Master.ToString(),
                                            IsRequired = true,
											MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Branches) },
                                            TableName = "Header",
											TableColumnName = FTableColumns.BranchId.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
            // location column
            headerSection.headerColsList.Add(new TransColumnPropertiesData 
                                            {
                                            ColumnName = FColumnNames.Location.ToString(),
											DataType = FDataTypes.Master.ToString(),
                                            IsRequired = true,
											MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Locations) },
                                            TableName = "Header",
											TableColumnName = FTableColumns.LocationId.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
            // Storage bin column
            headerSection.headerColsList.Add(new TransColumnPropertiesData
                                            {
                                            ColumnName = FColumnNames.StorageBin.ToString(),
											DataType = FDataTypes.Master.ToString(),
                                            IsRequired = true,
											MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.StorageBins) },
                                            TableName = "Header",
											TableColumnName = FTableColumns.BinId.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
            // party column
            headerSection.headerColsList.Add(new TransColumnPropertiesData 
                                            {
                                            ColumnName = FColumnNames.Party.ToString(),
											DataType = FDataTypes.Account.ToString(),
                                            IsRequired = true,
											MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.SundryDebtors) },
                                            TableName = "Header",
											TableColumnName = FTableColumns.AccountId.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
            // sales account column
            headerSection.headerColsList.Add(new TransColumnPropertiesData 
                                            {
                                            ColumnName = FColumnNames.SalesAccount.ToString(),
											DataType = FDataTypes.Account.ToString(),
                                            IsRequired = true,
                                            MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.SalesAccounts) },
                                            TableName = "Header",
											TableColumnName = "ContraAccountId",
											Caption = "Sales A/C",
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
            
            // tax class column
            headerSection.headerColsList.Add(new TransColumnPropertiesData 
                                            {
                                            ColumnName = FColumnNames.TaxClass.ToString(),
											DataType = FDataTypes.Master.ToString(),
                                            MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.TaxClassifications) },
                                            Caption = "Tax Class",
                                            TableName = "Header",
											TableColumnName = FTableColumns.TaxClassId.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
            // price list column
            headerSection.headerColsList.Add(new TransColumnPropertiesData 
                                            {
                                            ColumnName = FColumnNames.PriceList.ToString(),
											DataType = FDataTypes.Master.ToString(),
                                            MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.PriceLists) },
                                            Caption = "Price List",
                                            TableName = "Header",
											TableColumnName = FTableColumns.PriceListId.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
            // Voucher type column
            headerSection.headerColsList.Add(new TransColumnPropertiesData
                                            {
                                            ColumnName = FColumnNames.VoucherType.ToString(),
											DataType = FDataTypes.Master.ToString(),
                                            MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.VoucherTypes) },
                                            IsHidden = true,
                                            TableName = "Header",
											TableColumnName = FTableColumns.VoucherTypeId.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
							                });
            // Executive column
            headerSection.headerColsList.Add(new TransColumnPropertiesData 
                                            {
                                            ColumnName = FColumnNames.Executive.ToString(),
											DataType = FDataTypes.Master.ToString(),
                                            MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.SalesPersons) },
                                            IsHidden = true,
											TableName = "Header",
											TableColumnName = FTableColumns.ExecutiveId.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
            // RefBillNo Column
            headerSection.headerColsList.Add(new TransColumnPropertiesData 
                                            {
                                            ColumnName = FColumnNames.RefBillNo.ToString(),
											DataType = FDataTypes.Text.ToString(),
                                            Caption = "Ref Bill No",
											TableName = "Header",
											TableColumnName = FTableColumns.RefBillNo.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
            // RefBill Date Column
            headerSection.headerColsList.Add(new TransColumnPropertiesData 
                                            {
                                            ColumnName = FColumnNames.RefBillDate.ToString(),
											DataType = FDataTypes.Date.ToString(),
                                            Caption = "Ref Bill Date",
											TableName = "Header",
											TableColumnName = FTableColumns.RefBillDate.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
            // remark column
            headerSection.headerColsList.Add(new TransColumnPropertiesData 
                                            {
                                            ColumnName = FColumnNames.Remarks.ToString(),
											DataType = FDataTypes.Text.ToString(),
											TableName = "Header",
											TableColumnName = FTableColumns.Remarks.ToString(),
											Position = headerSection.headerColsList.Count() + 1,
											Address = headerSection.address
                                            });
			
			// The header panel is added before the header section, so the H0 panel is first in
			// TransHeaderColsList and H1 second.
			transFeaturesData.TransHeaderColsList.Add(headerPanel);
			// Both header panels are complete before being added; nothing below changes their
			// column lists.
			transFeaturesData.TransHeaderColsList.Add(headerSection);

			// The body grid receives seventeen columns: Product, Qty, MRP, Rate, Gross, Disc %,
			// Disc, GMD, AV, CGST %, CGST, SGST %, SGST, IGST %, IGST, Net and Narration, numbered
			// 1 to 17. Product, Qty and Rate are required. Gross, GMD, AV, the six tax columns and
			// Net are read-only, and GMD and the six tax columns are also hidden. Gross and GMD
			// have no TableName or TableColumnName, so they map to no Products column. The tax
			// columns map to differently named Products fields, for example CGST to ServiceTax and
			// IGST % to CSTRate.
			TransBodyFeaturesData bodyPanel = new TransBodyFeaturesData(0);
			// Tab caption shown for the body grid.
			bodyPanel.TabName = "General";
			// Set to 1 for this body panel; no other value of RequiredFooter is used in this file.
			bodyPanel.RequiredFooter = 1;
            // The address must be set before the menu item and the columns are created, because
            // each of them copies bodyPanel.address into its own Address field; setting it later
            // would leave them with the earlier value.
            bodyPanel.address = FTabs.B1.ToString();

            // With the parameterless constructor this block is skipped and the body panel's menu
            // list gets no entry from this method.
            if (_iMenuItem != null)
            {
                // Wraps the caller's menu item with the text Delete; a new wrapper is made on
                // every call, so separate layouts never share one.
                CustomMenuItem customMenu = new CustomMenuItem(_iMenuItem, "Delete");
                // Copies the body panel's address, B1 at this point, so the menu entry is tied to
                // the body grid.
                customMenu.address = bodyPanel.address;
                // Added before any body column, but it sits in a separate list from the columns,
                // so it does not shift any column position.
                bodyPanel._menuItemsList.Add(customMenu);
            }

			// Product Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.Product.ToString(),
											DataType = FDataTypes.Account.ToString(),
                                            TableName = "Products",
											TableColumnName = FTableColumns.ProductId.ToString(),
                                            IsRequired = true,
											MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Products) },
                                            Width = 200,
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// Qty Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.Qty.ToString(),
											DataType = FDataTypes.Integer.ToString(),
											Width = 60,
                                            IsRequired = true,
                                            TableName = "Products",
											TableColumnName = FTableColumns.Qty.ToString(),
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// MRP Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.MRP.ToString(),
											DataType = FDataTypes.Money.ToString(),
											Width = 100,
                                            TableName = "Products",
											TableColumnName = FTableColumns.MRP.ToString(),
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// Rate Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.Rate.ToString(),
											DataType = FDataTypes.Decimal.ToString(),
											Width = 100,
                                            IsRequired = true,
                                            TableName = "Products",
											TableColumnName = FTableColumns.Rate.ToString(),
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// Gross Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.Gross.ToString(),
											DataType = FDataTypes.Money.ToString(),
											Width = 100,
                                            IsReadOnly  = true,
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// Disc % Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.DiscRate.ToString(),
											DataType = FDataTypes.Decimal.ToString(),
											Width = 100,
											TableName = "Products",
											TableColumnName = FTableColumns.DiscRate.ToString(),
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// Disc Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.Disc.ToString(),
											DataType = FDataTypes.Money.ToString(),
											Width = 100,
											TableName = "Products",
											TableColumnName = FTableColumns.Disc.ToString(),
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// GMD Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.GMD.ToString(),
											DataType = FDataTypes.Money.ToString(),
											Width = 100,
                                            IsHidden = true,
                                            IsReadOnly = true,
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// AV Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.AV.ToString(),
											DataType = FDataTypes.Money.ToString(),
											Width = 100,
                                            IsReadOnly = true,
                                            TableName = "Products",
											TableColumnName = "AssVal",
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// CGST % Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.CGSTRate.ToString(),
											DataType = FDataTypes.Decimal.ToString(),
											Width = 100,
                                            IsHidden= true,
                                            IsReadOnly = true,
                                            TableName = "Products",
											TableColumnName = "ServiceTaxRate",
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// CGST Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.CGST.ToString(),
											DataType = FDataTypes.Money.ToString(),
											Width = 100,
                                            IsHidden =true,
                                            IsReadOnly = true,
                                            TableName = "Products",
											TableColumnName = "ServiceTax",
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// SGST % Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.SGSTRate.ToString(),
											DataType = FDataTypes.Decimal.ToString(),
											Width = 100,
                                            IsHidden= true,
                                            IsReadOnly = true,
                                            TableName = "Products",
											TableColumnName = "VATRate",
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// SGST Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.SGST.ToString(),
											DataType = FDataTypes.Money.ToString(),
											Width = 100,
                                            IsHidden = true,
                                            IsReadOnly = true,
                                            TableName = "Products",
											TableColumnName = "VAT",
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// IGST % Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.IGSTRate.ToString(),
											DataType = FDataTypes.Decimal.ToString(),
											Width = 100,
                                            IsHidden = true,
                                            IsReadOnly = true,
                                            TableName = "Products",
											TableColumnName = "CSTRate",
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// IGST Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.IGST.ToString(),
											DataType = FDataTypes.Money.ToString(),
											Width = 100,
                                            IsHidden = true,
                                            IsReadOnly = true,
                                            TableName = "Products",
											TableColumnName = "CST",
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// Net Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.Net.ToString(),
											DataType = FDataTypes.Money.ToString(),
											Width = 100,
                                            IsReadOnly = true,
											TableName = "Products",
											TableColumnName = "Net",
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});
			// Narration Column
			bodyPanel.bodyColsList.Add(new TransColumnPropertiesData
										{
											ColumnName = FColumnNames.Narration.ToString(),
											DataType = FDataTypes.Text.ToString(),
											Width = 100,
                                            TableName = "Products",
											TableColumnName = "Narration1",
											Position = bodyPanel.bodyColsList.Count() + 1,
											Address = bodyPanel.address
										});

            // System Defined Screen Level Pendings for body
            TransPendingsData screenPending = new TransPendingsData(0);
            // The pending rule refers to columns by name, so these strings are the ColumnName
            // values given to the Branch column of the header section above.
            screenPending.PendingBranch = FColumnNames.Branch.ToString();
            // Matches the Party column of the header section, which looks up the SundryDebtors
            // master group.
            screenPending.PendingBase = FColumnNames.Party.ToString();
            // Matches the required Product column of the body grid.
            screenPending.PendingItem = FColumnNames.Product.ToString();
            // Matches the required Qty column of the body grid, whose values are integers.
            screenPending.PendingValue = FColumnNames.Qty.ToString();
            // The enum value is stored as an int, because PendingType on TransPendingsData is set
            // from Convert.ToInt32 here.
            screenPending.PendingType = Convert.ToInt32(PendingType.Forward);
            // Added to the body panel, not to the header, even though two of its four names refer
            // to header-section columns.
            bodyPanel._screenLevelPendingsList.Add(screenPending);

			// The body panel is the only entry this method puts in TransBodyColsList, and it goes
			// in only after its columns, menu entry and pending rule are all attached.
			transFeaturesData.TransBodyColsList.Add(bodyPanel);
            // The caller receives the one instance built at the top of the method, holding the two
            // header panels and the single body panel.
            return transFeaturesData;
        }
    }
}
