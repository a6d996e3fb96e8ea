/*
 * Builds the layout description of a purchase voucher screen. GetSystemDefinedColumns returns a
 * TransFeaturesData that holds four header sections (addresses H0 to H3) and one body grid (B1).
 * Each section is a list of column descriptors plus ledger-posting and pending-lookup rules, and
 * those rules name columns by their enum strings rather than holding values. Every column's
 * Position is read from the list count just before the column is added, so positions run 1, 2, 3
 * in insertion order within each section. The IMenuItem passed to the constructor, when present,
 * decides whether the body gets a Delete menu entry.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Rules;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Keeps only the optional menu item and the column helper. Every descriptor that
    /// GetSystemDefinedColumns creates with new is built fresh on each call.
    /// </summary>
    public class EHAPVDesign
    {
        /// <summary>
        /// Used to build the body's Delete entry. It is null after the parameterless constructor,
        /// and then no menu entry is added.
        /// </summary>
        IMenuItem _iMenuItem;
        /// <summary>
        /// Supplies the shared column groups: the inclusive column and the charges/deductions,
        /// round-off and payments summaries. GetSystemDefinedColumns dereferences it for H0 and H2,
        /// so it must be non-null before that method runs.
        /// </summary>
        CommonScreenHelper _colsHelper;
        /// <summary>
        /// Stores the menu item so the body grid gets a Delete entry tied to it.
        /// </summary>
        public EHAPVDesign(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }
        /// <summary>
        /// Leaves _iMenuItem null, so the built layout has no body menu items.
        /// </summary>
        public EHAPVDesign()
        { }


        
        /// <summary>
        /// Assembles the layout in a fixed order: H0 button strip, H1 main header fields, H2
        /// summary with its round-off ledger rule and pending rules, H3 product entry strip, then
        /// body B1 with four tax ledger rules. The four header sections are appended to the result
        /// only after all of them are built.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            TransFeaturesData transData = new TransFeaturesData();
            // Default voucher-type code for this layout.
            transData.DefaultVS = "PV";
            #region Header Grid-1
            // H0 is a short strip (height 25) holding the helper's inclusive column and three
            // buttons.
            TransHeaderFeaturesData headerData = new TransHeaderFeaturesData();

            headerData.MaxHeaderHeight = 25;
            headerData.address = FTabs.H0.ToString();
            // Count() is 0 here, so the inclusive column gets Position 1 and the buttons below get
            // 2, 3 and 4.
            TransColumnPropertiesData clsInclCol = _colsHelper.InclusiveColumn(headerData.headerColsList.Count()+1,headerData.address);
            headerData.headerColsList.Add(clsInclCol);
            // OtherTabId links the Pay button to FOtherTabs.H1, and CD below is linked to
            // FOtherTabs.H2.
            headerData.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = ButtonNamesEnums.Pay.ToString(), ToolTip = "Payments", OtherTabId = Convert.ToInt32(FOtherTabs.H1), DataType = FDataTypes.Button.ToString(),Address = headerData.address ,Position = headerData.headerColsList.Count() + 1});
            headerData.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = ButtonNamesEnums.CD.ToString(), ToolTip = "Charges Deductions", DataType = FDataTypes.Button.ToString(), OtherTabId = Convert.ToInt32(FOtherTabs.H2), Address = headerData.address, Position = headerData.headerColsList.Count() + 1 });
            // The bills-adjustment button is declared hidden and, unlike Pay and CD, sets no
            // OtherTabId.
            headerData.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = ButtonNamesEnums.BA.ToString(), ToolTip = "Bills Adjustment", DataType = FDataTypes.Button.ToString(),Address = headerData.address ,Position = headerData.headerColsList.Count() + 1,IsHidden=true});
            #endregion
            #region Header - Tab-1
            // H1 is the main header group, captioned "Header" with one column definition. Most
            // fields bind to FHeader, but Location, StorageBin, PurchaseAccount and PriceList bind
            // to the DALDEFENHeader table.
            TransHeaderFeaturesData headerData1 = new TransHeaderFeaturesData();

            // H1 uses GridLength 60, compared with 40 for H2 and 30 for H3.
            headerData1.MaxHeaderHeight = 300;
            headerData1.GridLength = 60;
            headerData1.GBName = "Header";
            headerData1.ColumnDefinitions = 1;
            headerData1.address = FTabs.H1.ToString();

            //Date -(Label, Control, Validation,Accounting Validation)
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Date.ToString(), DataType = FDataTypes.DateTime.ToString(), IsRequired = true, TableName = FTables.FHeader.ToString(), TableColumnName = FTableColumns.Date.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });

            //Branch -(Label, Combo, Validation,Accounting Validation)
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Branch.ToString(), DataType = FDataTypes.ComboBox.ToString(), IsRequired = true, MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.BranchesList) }, TableName = FTables.FHeader.ToString(), TableColumnName = FTableColumns.BranchId.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });
            // Location and StorageBin are required like Branch, and each takes its choices from
            // its own master group.
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Location.ToString(), DataType = FDataTypes.ComboBox.ToString(), IsRequired = true, MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.LocationsList) }, TableName = FTables.DALDEFENHeader.ToString(), TableColumnName = FTableColumns.LocationId.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.StorageBin.ToString(), DataType = FDataTypes.ComboBox.ToString(), IsRequired = true, MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.StorageBinLocationsList) }, TableName = FTables.DALDEFENHeader.ToString(), TableColumnName = FTableColumns.BinId.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });
            //Account - (label,Combo,Validation, AccountingValidation)
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Party.ToString(), DataType = FDataTypes.Account.ToString(), IsRequired = true, MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Parties) }, TableName = FTables.FHeader.ToString(), TableColumnName = FTableColumns.AccountId.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });

            // The two pending-fetch buttons have no table binding and start hidden. They still
            // take positions 6 and 7, so PurchaseAccount lands at Position 8 (Date 1, Branch 2,
            // Location 3, StorageBin 4, Party 5).
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.GetPendingOrders.ToString(), DataType = FDataTypes.Button.ToString(), IsHidden = true,Caption="Get Pending Orders", Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.GetPendingDeliveries.ToString(), DataType = FDataTypes.Button.ToString(), IsHidden = true, Caption = "Get Pending Deliveries", Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });
            // Stored as ContraAccId. The body AV ledger rule names this column as its
            // ContraAccountId and Party as its AccountId.
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.PurchaseAccount.ToString(), DataType = FDataTypes.Account.ToString(), IsRequired = true, MstTypeGroup = new MstType {Id=Convert.ToInt64(MstTypeGroups.PURAccount)}, TableName = FTables.DALDEFENHeader.ToString(), TableColumnName = FTableColumns.ContraAccId.ToString(), Caption = "Purchase A/C", Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.TaxClass.ToString(), DataType = FDataTypes.ComboBox.ToString(), MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.RTaxClass) }, Caption = "Tax Class", TableName = FTables.FHeader.ToString(), TableColumnName = FTableColumns.TaxClassId.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.PriceList.ToString(), DataType = FDataTypes.ComboBox.ToString(), MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.PriceLists) }, Caption = "Price List", TableName = FTables.DALDEFENHeader.ToString(), TableColumnName = FTableColumns.PriceListId.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });
            // VoucherType takes its list id from a MstTypeId value rather than a MstTypeGroups
            // value. It and Executive are hidden but still bound to FHeader columns.
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.VoucherType.ToString(), DataType = FDataTypes.ComboBox.ToString(), MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeId.fGSTTypes) }, IsHidden=true,TableName = FTables.FHeader.ToString(), TableColumnName = FTableColumns.VoucherTypeId.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Executive.ToString(), DataType = FDataTypes.ComboBox.ToString(), MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.Executives) }, IsHidden = true, TableName = FTables.FHeader.ToString(), TableColumnName = FTableColumns.ExecutiveId.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });

            // The remaining H1 fields are optional text and date fields on FHeader. With 15
            // entries in this section, Remarks ends at Position 15.
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.RefBillNo.ToString(), DataType = FDataTypes.String.ToString(), Caption = "Ref Bill No", TableName = FTables.FHeader.ToString(), TableColumnName = FTableColumns.RefBillNo.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.RefBillDate.ToString(), DataType = FDataTypes.DateTime.ToString(), Caption = "Ref Bill Date", TableName = FTables.FHeader.ToString(), TableColumnName = FTableColumns.RefBillDate.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });
            headerData1.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Remarks.ToString(), DataType = FDataTypes.String.ToString(), TableName = FTables.FHeader.ToString(), TableColumnName = FTableColumns.Remarks.ToString(), Position = headerData1.headerColsList.Count() + 1, Address = headerData1.address });

            #endregion

            #region Header - Tab - 2
            // H2 is the summary group. Its column order is the charges/deductions summary,
            // round-off, Bill Value, the payments summary, then Balance. Each helper call receives
            // the current count so its numbering continues after the columns already added.
            TransHeaderFeaturesData headerData2 = new TransHeaderFeaturesData();

            headerData2.MaxHeaderHeight = 300;
            headerData2.GridLength = 40;
            headerData2.ColumnDefinitions = 1;
            headerData2.GBName = "Summary";
            headerData2.address = FTabs.H2.ToString();

            headerData2.headerColsList.AddRange(_colsHelper.ChargesDeductionsSummaryColumns(headerData2.headerColsList.Count(),headerData2.address));
            headerData2.headerColsList.AddRange(_colsHelper.RoundoffTypeColumns(headerData2.headerColsList.Count(), headerData2.address));

            // Bill Value is read-only and drawn larger and bold (height 30, font 14). It is saved
            // to DALDEFENHeader.BillValue, while Balance below has no table binding.
            headerData2.headerColsList.Add(new TransColumnPropertiesData { ColumnName = FColumnNames.BillValue.ToString(), DataType = FDataTypes.Currency.ToString(), Caption = "Bill Value", TableName = FTables.DALDEFENHeader.ToString(), TableColumnName = FTableColumns.BillValue.ToString(), Height = 30, FontSize = 14, FontWeight = "Bold", IsReadOnly = true, Position = headerData2.headerColsList.Count() + 1, Address = headerData2.address });

            headerData2.headerColsList.AddRange(_colsHelper.PaymentsSummaryColumns(headerData2.headerColsList.Count(), headerData2.address));

            // BalanceTotal is the column both pending rules below use as PendingValue, so renaming
            // or removing it affects both rules.
            headerData2.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.BalanceTotal.ToString(), DataType = FDataTypes.Currency.ToString(), Caption = "Balance", IsReadOnly = true, Position = headerData2.headerColsList.Count() + 1, Address = headerData2.address });


            #region Roundoff Trans Ledger Details
            // Round-off ledger rule. Each field holds a column name, not a value, and Key ties the
            // rule to the Roundoff column. Date, Branch and Party are the H1 columns defined
            // above.
            FTransLedgerData transLedger = new FTransLedgerData();
            transLedger.Key = FColumnNames.Roundoff.ToString();
            transLedger.Date = FColumnNames.Date.ToString();
            transLedger.BranchId = FColumnNames.Branch.ToString();
            transLedger.AccountId = FColumnNames.Party.ToString();
            transLedger.ContraAccountId = FColumnNames.RoundoffAccount.ToString();
            transLedger.Credit = FColumnNames.RoundoffDr.ToString();
            transLedger.Debit = FColumnNames.RoundoffCr.ToString();
            // The rule is stored in headerData1's ledger list, not in headerData2's, even though
            // it is built alongside the H2 columns.
            headerData1._screenLevelLedgerList.Add(transLedger);
            #endregion

            // First of two pending rules, both keyed by the Branch and Party columns and both
            // reading BalanceTotal against the string "0". Equal selects PendingType.Bills and
            // GreaterThan selects PendingType.AdvancePay. With a balance of 0 the first rule's
            // condition holds, and with 150 the second rule's does; neither rule is written for a
            // negative balance.
            TransPendingsData _pendingData = new TransPendingsData();
            _pendingData.PendingBranch = FColumnNames.Branch.ToString();
            _pendingData.PendingBase = FColumnNames.Party.ToString();
            _pendingData.Condition = FConditions.Equal.ToString();
            // ConditionValue is a string, not a number.
            _pendingData.ConditionValue = "0";
            _pendingData.PendingValue = FColumnNames.BalanceTotal.ToString();
            _pendingData.PendingType = Convert.ToInt32(PendingType.Bills);
            headerData2._screenLevelPendingsList.Add(_pendingData);
            // Uses the same branch, party and value columns as the first rule; only Condition and
            // PendingType differ.
            TransPendingsData _pendingData1 = new TransPendingsData();
            _pendingData1.PendingBranch = FColumnNames.Branch.ToString();
            _pendingData1.PendingBase = FColumnNames.Party.ToString();
            _pendingData1.Condition = FConditions.GreaterThan.ToString();
            _pendingData1.ConditionValue = "0";
            _pendingData1.PendingValue = FColumnNames.BalanceTotal.ToString();
            _pendingData1.PendingType = Convert.ToInt32(PendingType.AdvancePay);
            headerData2._screenLevelPendingsList.Add(_pendingData1);
            #endregion

            #region Header - Tab - 3
            // H3 is a single-row product entry strip (RowDefinitions 1) captioned "Products". It
            // is the only section here that sets RequiredValidation, and it sets it to false.
            TransHeaderFeaturesData headerData3 = new TransHeaderFeaturesData();

            headerData3.MaxHeaderHeight = 300;
            headerData3.GridLength = 30;
            headerData3.RowDefinitions = 1;
            headerData3.RequiredValidation = false;
            headerData3.GBName = "Products";
            headerData3.address = FTabs.H3.ToString();


            //Product Alias Code - (Label, Control, Validation, Accounting Validation)
            headerData3.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.ProductAlias.ToString(), BindingMember = FColumnNames.Product.ToString(), DisplayMemberPath = "Code", DataType = FDataTypes.Account.ToString(), Caption = "Product Alias", MstTypeGroup = new MstType { Id = Convert.ToInt32(MstTypeId.FProduct) }, IsRequired = true, Width = 190, Position = headerData3.headerColsList.Count() + 1, Address = headerData3.address });
            //Product - (Label, Control, Validation, Accounting Validation)
            headerData3.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Product.ToString(), DataType = FDataTypes.Account.ToString(), Caption = "Product", MstTypeGroup = new MstType { Id = Convert.ToInt32(MstTypeGroups.FProducts) }, IsRequired = true, Width = 190, Position = headerData3.headerColsList.Count() + 1, Address = headerData3.address });
            //Qty -(Label, Control,Validation,Accounting Validation)
            headerData3.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Qty.ToString(), DataType = FDataTypes.Integer.ToString(), CommonMst = new CommonMstData { Name = "1" }, IsHidden = false, Width = 60, Position = headerData3.headerColsList.Count() + 1, Address = headerData3.address });
            //Rate -(Label, Control,Validation,Accounting Validation)
            headerData3.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Rate.ToString(), DataType = FDataTypes.Decimal.ToString(), IsHidden = false, Width = 110, Position = headerData3.headerColsList.Count() + 1, Address = headerData3.address });
            // MRP is hidden in this strip but still takes Position 5, after ProductAlias, Product,
            // Qty and Rate.
            headerData3.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.MRP.ToString(), DataType = FDataTypes.Currency.ToString(), IsHidden = true, Width = 110, Position = headerData3.headerColsList.Count() + 1, Address = headerData3.address });
            // The Add button is the last H3 column at Position 6, and it has no table binding.
            headerData3.headerColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Add.ToString(), Caption = "Add", DataType = FDataTypes.Button.ToString(), Width = 80, ToolTip = "Electronic Home Appliances", Position = headerData3.headerColsList.Count() + 1, Address = headerData3.address });
            #endregion

            // Sections are appended in H0, H1, H2, H3 order, matching their addresses.
            transData.TransHeaderColsList.Add(headerData);
            transData.TransHeaderColsList.Add(headerData1);
            transData.TransHeaderColsList.Add(headerData2);
            transData.TransHeaderColsList.Add(headerData3);




            #region Body
            // Body grid B1, captioned "Purchase Voucher". The footer and no-default-row flags are
            // set as the integer 1, and every column below uses B1 as its Address.
            TransBodyFeaturesData _bodyData = new TransBodyFeaturesData();
            _bodyData.TabName = "Purchase Voucher";
            _bodyData.RequiredFooter = 1;
            _bodyData.address = FTabs.B1.ToString();
            _bodyData.DontRequiredDefaultRow = 1;

            // Only when a menu item was supplied. The Delete entry carries B1 as its address and
            // is the only entry in the body's menu list.
            if (_iMenuItem != null)
            {
                CustomMenuItem _menuItem = new CustomMenuItem(_iMenuItem, "Delete");
                _menuItem.address = _bodyData.address;
                _bodyData._menuItemsList.Add(_menuItem);
            }

            //Product - (Label, Control, validation)
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Product.ToString(), DataType = FDataTypes.AutoProductNew.ToString(), IsReadOnly = true, IsRequired = true, TableName = FTables.FProducts.ToString(), TableColumnName = FTableColumns.ProductId.ToString(), MstTypeGroup = new MstType { Id = Convert.ToInt64(MstTypeGroups.FProducts) }, Width = 200, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            //Pending No - (Label, Control, validation)
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.PendingVNo.ToString(), Caption = "P VNo", DataType = FDataTypes.String.ToString(), IsReadOnly = true, IsHidden = true, Width = 100, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            //Pending Date - (Label, Control, validation)
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.PendingVNoDate.ToString(), Caption = "P VNo Date", DataType = FDataTypes.String.ToString(), IsReadOnly = true, IsHidden = true, Width = 100, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            //Pending Ref Bill No
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.PendingRefBillNo.ToString(), Caption = "P Ref Bill No", DataType = FDataTypes.String.ToString(), IsReadOnly = true, IsHidden = true, Width = 100, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            //Pending Ref Bill Date
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.PendingRefBillDate.ToString(), Caption = "P Ref Bill Date", DataType = FDataTypes.String.ToString(), IsReadOnly = true, IsHidden = true, Width = 100, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            //Pending Qty
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.PendingQty.ToString(), Caption = "P Qty", DataType = FDataTypes.Integer.ToString(), IsReadOnly = true, IsHidden = true, Width = 100, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            //Pending Balance Qty
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.PendingBalanceQty.ToString(), Caption = "P Bal Qty", DataType = FDataTypes.Integer.ToString(), IsReadOnly = true, IsHidden = true, Width = 100, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });

            //Qty - (Label, Qty, Validation)
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Qty.ToString(), DataType = FDataTypes.Integer.ToString(), Width = 60, IsRequired = true, TableName = FTables.FProducts.ToString(), TableColumnName = FTableColumns.Qty.ToString(), Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            // The DALDEFEN button takes Position 9, between Qty (8) and Rate (10), and has no
            // table binding. Its tooltip matches the H3 Add button.
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.DALDEFEN.ToString(), DataType = FDataTypes.Button.ToString(), Width = 80, ToolTip = "Electronic Home Appliances", Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            //Rate - (Label, Control, validation ,Accounting validation)
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Rate.ToString(), DataType = FDataTypes.Decimal.ToString(), Width = 100, IsRequired = true, TableName = FTables.FProducts.ToString(), TableColumnName = FTableColumns.Rate.ToString(), Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            // Gross, AV, Net and the tax amount columns are read-only. Among them only AV is bound
            // to a table; Gross, GMD, Net and the CGST, SGST and IGST amounts are not.
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Gross.ToString(), DataType = FDataTypes.Currency.ToString(), Width = 100, IsReadOnly = true, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.MRP.ToString(), DataType = FDataTypes.Currency.ToString(), Width = 100, TableName = FTables.FProducts.ToString(), TableColumnName = FTableColumns.MRP.ToString(), Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            // MRPAmount is the only column here with a Formula, naming this grid's Qty and MRP
            // columns. For example, Qty 4 and MRP 250 give 1000.
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.MRPAmount.ToString(), DataType = FDataTypes.Currency.ToString(), Width = 100, IsReadOnly = true, Formula = "Qty*MRP", Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.DiscRate.ToString(), DataType = FDataTypes.Decimal.ToString(), Width = 100, TableName = FTables.FProducts.ToString(), TableColumnName = FTableColumns.DiscRate.ToString(), Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Disc.ToString(), DataType = FDataTypes.Currency.ToString(), Width = 100, TableName = FTables.FProducts.ToString(), TableColumnName = FTableColumns.Disc.ToString(), Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            // GMD and the tax rate and amount columns are hidden but keep their positions, so AV
            // is Position 17 and IGST is Position 23.
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.GMD.ToString(), DataType = FDataTypes.Currency.ToString(), Width = 100, IsHidden = true, IsReadOnly = true, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.AV.ToString(), DataType = FDataTypes.Currency.ToString(), Width = 100, IsReadOnly = true, TableName = FTables.FProducts.ToString(), TableColumnName = FTableColumns.AV.ToString(), Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            // The tax rates are bound to FProducts columns, while the matching amounts are not.
            // The body ledger rules read the CGST, SGST and IGST amount columns as their Credit
            // values.
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.CGSTRate.ToString(), DataType = FDataTypes.Decimal.ToString(), Width = 100, IsHidden = true, IsReadOnly = true, TableName = FTables.FProducts.ToString(), TableColumnName = FTableColumns.CGSTRate.ToString(), Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.CGST.ToString(), DataType = FDataTypes.Currency.ToString(), Width = 100, IsHidden = true, IsReadOnly = true, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.SGSTRate.ToString(), DataType = FDataTypes.Decimal.ToString(), Width = 100, IsHidden = true, IsReadOnly = true, TableName = FTables.FProducts.ToString(), TableColumnName = FTableColumns.SGSTRate.ToString(), Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.SGST.ToString(), DataType = FDataTypes.Currency.ToString(), Width = 100, IsHidden = true, IsReadOnly = true, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.IGSTRate.ToString(), DataType = FDataTypes.Decimal.ToString(), Width = 100, IsHidden = true, IsReadOnly = true, TableName = FTables.FProducts.ToString(), TableColumnName = FTableColumns.IGSTRate.ToString(), Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.IGST.ToString(), DataType = FDataTypes.Currency.ToString(), Width = 100, IsHidden = true, IsReadOnly = true, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });

            //Net - (Label, Control, validation)
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Net.ToString(), DataType = FDataTypes.Currency.ToString(), Width = 100, IsReadOnly =true, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });

            //Barcodes - (Label, Control, Validation)
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Barcodes.ToString(), Caption = "Barcodes", DataType = FDataTypes.String.ToString(), Width = 150, IsReadOnly = true, Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });

            //Details - (Label, Control, validation)
            _bodyData.bodyColsList.Add(new TransColumnPropertiesData() { ColumnName = FColumnNames.Narration.ToString(), DataType = FDataTypes.String.ToString(), Width = 100, TableName = FTables.FProducts.ToString(), TableColumnName = FTableColumns.Narration.ToString(), Position = _bodyData.bodyColsList.Count() + 1, Address = _bodyData.address });



            #region AV Trans Ledger Details
            // AV ledger rule. Credit and Narration name body columns and so carry B1 as their tab
            // names, while Date, Branch and Party name H1 columns and carry no tab name.
            FTransLedgerData transLedger1 = new FTransLedgerData();
            transLedger1.Key = FColumnNames.AV.ToString();
            transLedger1.Date = FColumnNames.Date.ToString();
            transLedger1.BranchId = FColumnNames.Branch.ToString();
            transLedger1.AccountId = FColumnNames.Party.ToString();
            // The contra account here is the H1 PurchaseAccount column, so no
            // ContraAccountIdTabName is set, unlike the three tax rules.
            transLedger1.ContraAccountId = FColumnNames.PurchaseAccount.ToString();
            transLedger1.Credit = FColumnNames.AV.ToString();
            transLedger1.CreditTabName = FTabs.B1.ToString();
            transLedger1.Narration = FColumnNames.Narration.ToString();
            transLedger1.NarrationTabName = FTabs.B1.ToString();
            _bodyData._screenLevelLedgerList.Add(transLedger1);
            #endregion

            #region CGST Trans Ledger Details
            // The CGST rule repeats the AV pattern, with the CGST amount as Credit and a
            // CGSTAccount column marked on tab B1 as the contra account.
            FTransLedgerData transLedger2 = new FTransLedgerData();
            transLedger2.Key = FColumnNames.CGST.ToString();
            transLedger2.Date = FColumnNames.Date.ToString();
            transLedger2.BranchId = FColumnNames.Branch.ToString();
            transLedger2.AccountId = FColumnNames.Party.ToString();
            transLedger2.ContraAccountId = FColumnNames.CGSTAccount.ToString();
            transLedger2.ContraAccountIdTabName = FTabs.B1.ToString();
            transLedger2.Credit = FColumnNames.CGST.ToString();
            transLedger2.CreditTabName = FTabs.B1.ToString();
            transLedger2.Narration = FColumnNames.Narration.ToString();
            transLedger2.NarrationTabName = FTabs.B1.ToString();
            _bodyData._screenLevelLedgerList.Add(transLedger2);
            #endregion

            #region SGST Trans Ledger Details
            // Same pattern for SGST, with SGSTAccount as the contra column on B1.
            FTransLedgerData transLedger3 = new FTransLedgerData();
            transLedger3.Key = FColumnNames.SGST.ToString();
            transLedger3.Date = FColumnNames.Date.ToString();
            transLedger3.BranchId = FColumnNames.Branch.ToString();
            transLedger3.AccountId = FColumnNames.Party.ToString();
            transLedger3.ContraAccountId = FColumnNames.SGSTAccount.ToString();
            transLedger3.ContraAccountIdTabName = FTabs.B1.ToString();
            transLedger3.Credit = FColumnNames.SGST.ToString();
            transLedger3.CreditTabName = FTabs.B1.ToString();
            transLedger3.Narration = FColumnNames.Narration.ToString();
            transLedger3.NarrationTabName = FTabs.B1.ToString();
            _bodyData._screenLevelLedgerList.Add(transLedger3);
            #endregion

            #region IGST Trans Ledger Details
            // The IGST rule is the last of the four body ledger rules, which are added in the
            // order AV, CGST, SGST, IGST.
            FTransLedgerData transLedger4 = new FTransLedgerData();
            transLedger4.Key = FColumnNames.IGST.ToString();
            transLedger4.Date = FColumnNames.Date.ToString();
            transLedger4.BranchId = FColumnNames.Branch.ToString();
            transLedger4.AccountId = FColumnNames.Party.ToString();
            transLedger4.ContraAccountId = FColumnNames.IGSTAccount.ToString();
            transLedger4.ContraAccountIdTabName = FTabs.B1.ToString();
            transLedger4.Credit = FColumnNames.IGST.ToString();
            transLedger4.CreditTabName = FTabs.B1.ToString();
            transLedger4.Narration = FColumnNames.Narration.ToString();
            transLedger4.NarrationTabName = FTabs.B1.ToString();
            _bodyData._screenLevelLedgerList.Add(transLedger4);
            #endregion


            // Only this one body section is added, so the returned object holds four header
            // sections and one body grid.
            transData.TransBodyColsList.Add(_bodyData);
            #endregion
            return transData;
        }
    }
}
