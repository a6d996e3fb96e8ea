/*
 * Builds the layout of one transaction screen from constants and returns it as a
 * TransFeaturesData. The layout has two header groups and one body grid: a group at address H0
 * whose two columns are both hidden, the visible header form at H1, and the body grid at B1. Each
 * column is a TransColumnPropertiesData whose Position is its list's current Count plus one, so
 * positions follow the order of the Add calls, starting at 1. A column's TableName and
 * TableColumnName say where its value is stored, and columns without them have no storage binding.
 * A new object graph is built on every call, and the only input that changes it is the optional
 * IMenuItem from the constructor, which adds a Delete menu item to the body.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Holds only the optional menu item. Each call to GetSystemDefinedColumns reads it again, so
    /// both constructors produce the same columns and differ only in the body's Delete menu entry.
    /// </summary>
    public class EHASRFBDesign
    {
        /// <summary>
        /// Null when the parameterless constructor is used. GetSystemDefinedColumns checks it
        /// before creating the Delete item, so null is an expected state, not an error.
        /// </summary>
        IMenuItem _iMenuItem;

        /// <summary>
        /// Keeps the menu item so that each later GetSystemDefinedColumns call can wrap it in a
        /// CustomMenuItem captioned "Delete" for the body grid.
        /// </summary>
        public EHASRFBDesign(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }
        /// <summary>
        /// Leaves _iMenuItem null, so the returned layout has no body menu items; every column and
        /// header group is still added.
        /// </summary>
        public EHASRFBDesign()
        { }
        /// <summary>
        /// Fills the header groups first, then the body, and adds each group to the result only
        /// after all of its columns are in place. Within a group the order of the Add calls is
        /// significant, because each column's Position is read from headerColsList.Count or
        /// bodyColsList.Count at the moment it is added. Inserting a column in the middle therefore
        /// shifts the Position of every column after it.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            TransFeaturesData transFeaturesData = new TransFeaturesData(0);
            transFeaturesData.DefaultVS = "SRB";

            #region Transaction Header

            // First header group, added to TransHeaderColsList before the main header. Both of its
            // columns are hidden, and its MaxHeaderHeight of 25 is far smaller than the 300 used
            // for the main header.
            TransHeaderFeaturesData transHeaderCustomer = new TransHeaderFeaturesData(0);
            transHeaderCustomer.MaxHeaderHeight = 25;
            // address must be set before any column is added, because each column's initializer
            // copies transHeaderCustomer.address into its own Address at the time it is created.
            transHeaderCustomer.address = FTabs.H0.ToString();
            // Position evaluates to 0 + 1 = 1 because the list is still empty. This hidden bool is
            // the only H0 column with a storage binding, to DALDEFENHeader.Inclusive.
            transHeaderCustomer.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Inclusive.ToString(),
                ToolTip = "Inclusive",
                DataType = FDataTypes.Bool.ToString(),
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.Inclusive.ToString(),
                IsHidden = true,
                Address = transHeaderCustomer.address,
                Position = transHeaderCustomer.headerColsList.Count + 1
            });
            // Added second, so Position is 1 + 1 = 2. Unlike Inclusive it has no TableName, so the
            // column carries no storage binding.
            transHeaderCustomer.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.FQFP.ToString(),
                ToolTip = "Fill Qty From Pending",
                DataType = FDataTypes.Bool.ToString(),
                IsHidden = true,
                Address = transHeaderCustomer.address,
                Position = transHeaderCustomer.headerColsList.Count + 1
            });
            // Main header form, holding fourteen columns from Date (Position 1) to Remarks
            // (Position 14). Its GroupBox name, grid length and single column definition are set
            // here, before any columns exist.
            TransHeaderFeaturesData transHeader = new TransHeaderFeaturesData(0);
            transHeader.MaxHeaderHeight = 300;
            transHeader.GridLength = 60;
            transHeader.GBName = "Header";
            transHeader.ColumnDefinitions = 1;
            // Set before the first Add for the same reason as in H0: every column below copies
            // transHeader.address when it is initialized.
            transHeader.address = FTabs.H1.ToString();
            // 1st Column
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = FDataTypes.Date.ToString(),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            // Branch is saved to FHeader, while Location, StorageBin, the contra account and the
            // price list go to DALDEFENHeader. The TableName on each column decides where its value is
            // stored.
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.CBList.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Branch) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Location.ToString(),
                DataType = FDataTypes.CBList.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Location) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.LocationId.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            // The column name is StorageBin, but the stored field is DALDEFENHeader.BinId, so
            // searches by storage column should use BinId.
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.StorageBin.ToString(),
                DataType = FDataTypes.CBList.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.StorageBin) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BinId.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            // A required Yes/No list, and the only header column stored in FLinkedData, in its
            // LinkedId column. Position is 5.
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BranchTransfered.ToString(),
                DataType = FDataTypes.CBList.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.YesNo) },
                TableName = FTables.FLinkedData.ToString(),
                TableColumnName = FTableColumns.LinkedId.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            // Shown with the caption "Sales A/C" but saved as DALDEFENHeader.ContraAccId.
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InterBranchPAC.ToString(),
                DataType = FDataTypes.Account.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.PartyAccount) },
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Caption = "Sales A/C",
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            // Hidden, yet still bound to FHeader.AccountId, so a value can be saved even though no
            // visible input shows it. It uses the AccAllEntity group, while the visible account
            // column above uses PartyAccount.
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.Account.ToString(),
                IsHidden = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.AccAllEntity) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            // The first six header columns, Date through InterBranchPAC, are marked IsRequired.
            // From TaxClass onward no header column sets it.
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.TaxClass.ToString(),
                DataType = FDataTypes.CBList.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.TaxApply) },
                Caption = "Tax Class",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            // The list is filled from the PriceListGroup master type, and the value is stored as
            // DALDEFENHeader.PriceListId, not in FHeader.
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PriceList.ToString(),
                DataType = FDataTypes.CBList.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.PriceListGroup) },
                Caption = "Price List",
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.PriceListId.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            // VoucherType and the Executive column after it are hidden but keep their FHeader
            // bindings, to VoucherTypeId and ExecutiveId.
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = FDataTypes.CBList.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.VoucherType) },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.CBList.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.ExecutiveList) },
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            // Free-text reference number, stored in FHeader.RefBillNo with its own caption. The
            // date column that follows pairs with it and uses the Date data type.
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Caption = "Ref Bill No",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = FDataTypes.Date.ToString(),
                Caption = "Ref Bill Date",
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });
            // Last header column, so its Position is 14. Any column added after it gets 15.
            transHeader.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = transHeader.headerColsList.Count + 1,
                Address = transHeader.address
            });

            #endregion

            // H0 is added before H1, so the hidden group comes first in TransHeaderColsList.
            transFeaturesData.TransHeaderColsList.Add(transHeaderCustomer);
            transFeaturesData.TransHeaderColsList.Add(transHeader);

            #region Transaction Body

            // Body grid on a tab named "General" at address B1. It holds twenty columns, from
            // Product (Position 1) to Narration (Position 20).
            TransBodyFeaturesData transBody = new TransBodyFeaturesData(0);
            transBody.TabName = "General";
            // RequiredFooter here and DontRequiredDefaultRow below are integer flags set to 1, not
            // bools.
            transBody.RequiredFooter = 1;

            // Like the header addresses, this must be set before the menu item and the columns are
            // created, because both copy transBody.address.
            transBody.address = FTabs.B1.ToString();
            transBody.DontRequiredDefaultRow = 1;
            if (_iMenuItem != null)
            {
                // Runs only when the constructor received a menu item. The item is wrapped with
                // the caption "Delete" and given the body's address, so it belongs to the B1 grid.
                CustomMenuItem customMenuItem = new CustomMenuItem(_iMenuItem, "Delete");
                customMenuItem.address = transBody.address;
                transBody._menuItemsList.Add(customMenuItem);
            }

            // Position 1. Product is required but read-only, and it is the widest body column at
            // 200.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                DataType = FDataTypes.Product.ToString(),
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                IsRequired = true,
                Width = 200,
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // First of four hidden, read-only, unbound pending columns, which take Positions 2 to
            // 5 ahead of Qty.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PendingVNo.ToString(),
                Caption = "P VNo",
                DataType = FDataTypes.Text.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PendingVNoDate.ToString(),
                Caption = "P VNO Date",
                DataType = FDataTypes.Text.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // Pending quantity and the pending balance after it use the Quantity data type, while
            // the two pending voucher columns before them are Text.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PendingQty.ToString(),
                Caption = "P Qty",
                DataType = FDataTypes.Quantity.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PendingBalanceQty.ToString(),
                Caption = "P Bal Qty",
                DataType = FDataTypes.Quantity.ToString(),
                IsReadOnly = true,
                IsHidden = true,
                Width = 100,
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // Position 6. Qty is read-only but required, and stored as FProducts.Qty. The set-off
            // entry at the end of the body refers to this column by name.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),
                DataType = FDataTypes.Quantity.ToString(),
                IsReadOnly = true,
                Width = 60,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // DALDEFEN has no table binding. Its data type is NonQtyNetTextBox.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.DALDEFEN.ToString(),
                DataType = FDataTypes.NonQtyNetTextBox.ToString(),
                Width = 80,
                ToolTip = "Electronic Home Appliances",
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // Position 8, since the unbound column before it takes 7. Rate is the first editable
            // required body column and is stored as FProducts.Rate.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Rate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                IsRequired = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // Editable and bound to FProducts.MRP, but not required.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.MRP.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.MRP.ToString(),
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // Read-only and unbound, so Gross has no storage column here.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Gross.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // Read-only like Gross, but bound to FProducts.AV.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.AV.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.AV.ToString(),
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // Starts three hidden, read-only pairs, CGST, SGST and IGST, at Positions 12 to 17. In
            // each pair the rate column is bound to FProducts and the amount column has no table
            // binding.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.CGSTRate.ToString(),
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CGST.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.SGSTRate.ToString(),
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.SGST.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.IGSTRate.ToString(),
                DataType = FDataTypes.Rate.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.IGSTRate.ToString(),
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.IGST.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsHidden = true,
                IsReadOnly = true,
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // Position 18. Net is read-only and unbound, like Gross.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Net.ToString(),
                DataType = FDataTypes.Amount.ToString(),
                Width = 100,
                IsReadOnly = true,
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // Read-only, unbound text column, width 150, with an explicit caption.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Barcodes.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Caption = "Barcodes",
                Width = 150,
                IsReadOnly = true,
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });
            // Last body column at Position 20, editable and stored as FProducts.Narration.
            transBody.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Width = 100,
                TableName = FTables.FProducts.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Position = transBody.bodyColsList.Count + 1,
                Address = transBody.address
            });

            // Links the body's quantity to its pending entries. Key is the literal "Qty", which
            // matches FColumnNames.Qty.ToString() only while the enum member keeps that name.
            // PendingSetoffValue and PendingId come from the enum, so they follow any renaming of
            // those members.
            TransPendingsSettoffData transPendingsSettoffData = new TransPendingsSettoffData(0);
            transPendingsSettoffData.Key = "Qty";
            transPendingsSettoffData.PendingSetoffValue = FColumnNames.Qty.ToString();
            transPendingsSettoffData.PendingId = FColumnNames.PendingId.ToString();
            transBody._screenLevelPendingsSetoffList.Add(transPendingsSettoffData);

            // The body is added only after all of its columns, its menu item and its set-off entry
            // are in place. It is the only entry in TransBodyColsList.
            transFeaturesData.TransBodyColsList.Add(transBody);

            #endregion

            // Returns the finished layout. Because it is rebuilt on each call, changes a caller
            // makes to the result do not affect later calls.
            return transFeaturesData;
        }
    }
}
