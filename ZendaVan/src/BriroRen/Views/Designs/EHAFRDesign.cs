/*
 * Builds a declarative layout description for a transaction entry screen as one TransFeaturesData
 * object. That object holds three header sections and one body tab, and each section is filled
 * with column property records that give a name, a data type, visibility, an optional lookup group
 * and an optional table binding. GetSystemDefinedColumns builds the whole structure fresh on every
 * call and caches nothing. The only instance state is the menu item passed to the constructor, and
 * it only decides whether the body tab gets a "Delete" menu entry. Each column's 1-based Position
 * comes from its list's count at the moment it is added, so the order of the Add calls is the
 * column order.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.BriroRen.Views.Designs
{
    public class EHAFRDesign
    {
        /// <summary>
        /// Keeps the supplied menu item so that GetSystemDefinedColumns can attach a "Delete" entry
        /// to the body tab.
        /// </summary>
        public EHAFRDesign(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }
        /// <summary>
        /// Leaves _iMenuItem null, so the body tab gets no menu entries; the columns and sections
        /// are otherwise the same as with the other constructor.
        /// </summary>
        public EHAFRDesign()
        {

        }
        /// <summary>
        /// Read only by the null check in GetSystemDefinedColumns; nothing in this class changes it
        /// after construction.
        /// </summary>
        IMenuItem _iMenuItem;
        /// <summary>
        /// Returns a new, independent TransFeaturesData on each call, so callers may change the
        /// result without affecting later calls. Header sections are appended in the order H0, H1,
        /// H2 and are followed by a single body tab B1.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumns()
        {
            var transFeatures = new TransFeaturesData();

            transFeatures.DefaultVS = "FR";
            #region Header Section

            // First header section (H0) holds a single hidden image-button column and uses a much
            // smaller MaxHeaderHeight than the 300 given to the other two sections.
            var headerFeatures1 = new TransHeaderFeaturesData();

            headerFeatures1.MaxHeaderHeight = 25; //set 25 to remove Header Section
            // The address has to be set before any columns are added, because each column
            // initializer copies headerFeatures1.address at the moment it runs; setting it later
            // would leave the columns with whatever value the object held before.
            headerFeatures1.address = FTabs.H0.ToString();


            // Position is worked out before Add runs, so on an empty list Count() is 0 and this
            // column gets Position 1; the next column added to the same list would get 2.
            headerFeatures1.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = ButtonNamesEnums.BA.ToString(),
                ToolTip = "Bills Adjustments",
                DataType = FDataTypes.ImageButton.ToString(),
                IsHidden = true,
                Address = headerFeatures1.address,
                Position = headerFeatures1.headerColsList.Count() + 1
            });

            // Second header section (H1), labelled "Header", laid out with one column definition
            // and a GridLength of 60, holding the document-level fields.
            var headerFeatures2 = new TransHeaderFeaturesData();

            headerFeatures2.MaxHeaderHeight = 300;
            headerFeatures2.GridLength = 60;
            headerFeatures2.GBName = "Header";
            headerFeatures2.ColumnDefinitions = 1;
            headerFeatures2.address = FTabs.H1.ToString();


            // The first field in H1 gets Position 1; the ones after it follow as Branch 2, Party
            // 3, PartyBalance 4, Executive 5, RefBillNo 6, RefBillDate 7 and Remarks 8, which
            // matches their order in this method.
            headerFeatures2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = headerFeatures2.headerColsList.Count() + 1,
                Address = headerFeatures2.address
            });

            // The lookup group Id is the enum's underlying value widened with Convert.ToInt64; the
            // body columns reach the same kind of long Id with a (long) cast.
            headerFeatures2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType() { Id = Convert.ToInt64(MstTypeGroups.BranchList) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = headerFeatures2.headerColsList.Count() + 1,
                Address = headerFeatures2.address
            });

            // Party is an entry-grid lookup limited to the ProductCustomer group, and the selected
            // value is stored in the FHeader table's AccountId column.
            headerFeatures2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Party.ToString(),
                DataType = FDataTypes.EntryGrid.ToString(),
                IsRequired = true,
                MstTypeGroup = new PrivoLia.MstType() { Id = Convert.ToInt64(MstTypeGroups.ProductCustomer) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Position = headerFeatures2.headerColsList.Count() + 1,
                Address = headerFeatures2.address
            });
            // PartyBalance sets neither TableName nor TableColumnName, so unlike its neighbours it
            // carries no binding to a stored table column; it is a hidden decimal field in the
            // section.
            headerFeatures2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.PartyBalance.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsHidden = true,
                Position = headerFeatures2.headerColsList.Count() + 1,
                Address = headerFeatures2.address
            });
            // Executive is hidden but keeps its FHeader.ExecutiveId binding and its Employee
            // lookup group, so it stays part of the column model even though it is not shown.
            headerFeatures2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.ComboBox.ToString(),
                IsHidden = true,
                MstTypeGroup = new PrivoLia.MstType() { Id = Convert.ToInt64(MstTypeGroups.Employee) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = headerFeatures2.headerColsList.Count() + 1,
                Address = headerFeatures2.address
            });
            // RefBillNo and the RefBillDate column below are hidden but still bound to FHeader
            // columns; they override the default caption with a spaced label.
            headerFeatures2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillNo.ToString(),
                DataType = FDataTypes.Text.ToString(),
                Caption = "Ref Bill No",
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillNo.ToString(),
                Position = headerFeatures2.headerColsList.Count() + 1,
                Address = headerFeatures2.address
            });
            headerFeatures2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.RefBillDate.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                Caption = "Ref Bill Date",
                IsHidden = true,
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = headerFeatures2.headerColsList.Count() + 1,
                Address = headerFeatures2.address
            });
            headerFeatures2.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = headerFeatures2.headerColsList.Count() + 1,
                Address = headerFeatures2.address
            });

            // Third header section (H2), labelled "Summary", with a GridLength of 30; both of its
            // columns are read-only decimals with no table binding.
            var headerFeatures4 = new TransHeaderFeaturesData();

            headerFeatures4.MaxHeaderHeight = 300;
            headerFeatures4.GridLength = 30;
            headerFeatures4.ColumnDefinitions = 1;
            headerFeatures4.GBName = "Summary";
            headerFeatures4.address = FTabs.H2.ToString();


            // IsHidden is set to false explicitly here, unlike the hidden columns in the sections
            // above.
            headerFeatures4.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Adjusted.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                IsHidden = false,
                Position = headerFeatures4.headerColsList.Count() + 1,
                Address = headerFeatures4.address
            });

            headerFeatures4.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Amount.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                IsReadOnly = true,
                IsHidden = false,
                Position = headerFeatures4.headerColsList.Count() + 1,
                Address = headerFeatures4.address
            });


            // The order of these Add calls sets the order of the sections in TransHeaderColsList:
            // H0, then H1, then H2.
            transFeatures.TransHeaderColsList.Add(headerFeatures1);
            transFeatures.TransHeaderColsList.Add(headerFeatures2);
            transFeatures.TransHeaderColsList.Add(headerFeatures4);

            #endregion

            #region BodyTab Section

            //BodyTab 1

            var bodyTab1 = new TransBodyFeaturesData();
            // The only body tab, "General", whose columns are all bound to the Accounts table.
            bodyTab1.TabName = "General";

            bodyTab1.RequiredFooter = 1;

            // As with the header sections, the tab's address is assigned before the menu item and
            // the columns copy it.
            bodyTab1.address = FTabs.B1.ToString();

            // The Delete entry is added only when the instance was built with a menu item; with
            // the parameterless constructor _menuItemsList stays as the tab created it.
            if (_iMenuItem != null)
            {
                // The menu entry receives the body tab's address, which ties it to B1.
                CustomMenuItem customMenuItem = new CustomMenuItem(_iMenuItem, "Delete") { address = bodyTab1.address };
                bodyTab1._menuItemsList.Add(customMenuItem);
            }
            // Body columns get Positions 1 to 9 in order: Account, Amount, InstrumentType,
            // InstrumentNo, InstrumentDate, InstrumentDetails, ChargesAccount, Charges, Narration.
            bodyTab1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Account.ToString(),
                DataType = FDataTypes.EntryGrid.ToString(),
                TableName = FTables.Accounts.ToString(),
                TableColumnName = FTableColumns.ContraAccId.ToString(),
                Width = 200,
                MstTypeGroup = new PrivoLia.MstType() { Id = (long)MstTypeGroups.CashBank },
                IsRequired = true,
                Position = bodyTab1.bodyColsList.Count() + 1,
                Address = bodyTab1.address
            });
            bodyTab1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Amount.ToString(),
                Caption = "Amount",
                DataType = FDataTypes.Decimal.ToString(),
                TableName = FTables.Accounts.ToString(),
                TableColumnName = FTableColumns.Amount.ToString(),
                Width = 100,
                IsRequired = true,
                Position = bodyTab1.bodyColsList.Count() + 1,
                Address = bodyTab1.address
            });
            // InstrumentType is hidden but keeps its Width and its Accounts binding, like the
            // other hidden body columns.
            bodyTab1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InstrumentType.ToString(),
                DataType = FDataTypes.Text.ToString(),
                IsHidden = true,
                TableName = FTables.Accounts.ToString(),
                TableColumnName = FTableColumns.InstrumentType.ToString(),
                Width = 100,
                Position = bodyTab1.bodyColsList.Count() + 1,
                Address = bodyTab1.address
            });

            bodyTab1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InstrumentNo.ToString(),
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.Accounts.ToString(),
                TableColumnName = FTableColumns.InstrumentNo.ToString(),
                Width = 130,
                Position = bodyTab1.bodyColsList.Count() + 1,
                Address = bodyTab1.address
            });
            bodyTab1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InstrumentDate.ToString(),
                DataType = FDataTypes.DateTime.ToString(),
                TableName = FTables.Accounts.ToString(),
                TableColumnName = FTableColumns.InstrumentDate.ToString(),
                Width = 100,
                Position = bodyTab1.bodyColsList.Count() + 1,
                Address = bodyTab1.address
            });
            // InstrumentDetails is bound to the ChargesAccountId table column and is hidden.
            bodyTab1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InstrumentDetails.ToString(),
                DataType = FDataTypes.Text.ToString(),
                IsHidden = true,
                TableName = FTables.Accounts.ToString(),
                TableColumnName = FTableColumns.ChargesAccountId.ToString(),
                Width = 100,
                Position = bodyTab1.bodyColsList.Count() + 1,
                Address = bodyTab1.address
            });
            // ChargesAccount is an entry-grid lookup over the ProductCustomer group bound to
            // AccountId. It sets both IsHidden and IsRequired; how those two combine is decided by
            // whatever reads this data.
            bodyTab1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ChargesAccount.ToString(),
                DataType = FDataTypes.EntryGrid.ToString(),
                IsHidden = true,
                TableName = FTables.Accounts.ToString(),
                TableColumnName = FTableColumns.AccountId.ToString(),
                Width = 200,
                MstTypeGroup = new PrivoLia.MstType() { Id = (long)MstTypeGroups.ProductCustomer },
                IsRequired = true,
                Position = bodyTab1.bodyColsList.Count() + 1,
                Address = bodyTab1.address
            });
            // Charges, like ChargesAccount above, is both hidden and required, with the caption
            // given explicitly.
            bodyTab1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Charges.ToString(),
                Caption = "Charges",
                DataType = FDataTypes.Decimal.ToString(),
                IsHidden = true,
                TableName = FTables.Accounts.ToString(),
                TableColumnName = FTableColumns.Charges.ToString(),
                Width = 100,
                IsRequired = true,
                Position = bodyTab1.bodyColsList.Count() + 1,
                Address = bodyTab1.address
            });
            // Narration is stored in the Accounts table's LineInfo column and is the last body
            // column, with Position 9.
            bodyTab1.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Narration.ToString(),
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.Accounts.ToString(),
                TableColumnName = FTableColumns.LineInfo.ToString(),
                Width = 100,
                Position = bodyTab1.bodyColsList.Count() + 1,
                Address = bodyTab1.address
            });
            // One body tab is added, so TransBodyColsList holds a single entry after this call.
            transFeatures.TransBodyColsList.Add(bodyTab1);

            #endregion          



            // The returned object holds three header sections and one body tab, whether or not a
            // menu item was supplied.
            return transFeatures;

        }
    }
}
