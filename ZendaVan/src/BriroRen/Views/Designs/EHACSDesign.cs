/*
 * Builds the fixed column layout for a transaction screen: a header with date, branch, account,
 * amount and remarks fields, a body grid of pending entries with a Settled check box, and two
 * ledger mappings. GetSystemDefinedColumns assembles everything into one TransFeaturesData and
 * returns it. Each column's Position is the list's count plus one at the time it is added, so the
 * order of the Add calls alone sets column order, starting at 1. The ledger mappings refer to
 * header columns by the same FColumnNames strings used as ColumnName, so those names must stay in
 * step.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;
using GarlaRex.ControlFactory;

namespace ZendaVan.BriroRen.Views.Designs
{
    public class EHACSDesign
    {
        /// <summary>
        /// Menu handler given to the first constructor; when it is set, the body grid gets a
        /// "Delete" context item bound to it, and the parameterless constructor leaves it null so
        /// no item is added.
        /// </summary>
        IMenuItem _iMenuItem;
        public EHACSDesign(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }
        public EHACSDesign()
        {
        }

        /// <summary>
        /// Builds a hidden check-box column named Inclusive at the given position and group
        /// address; callers pass the list's current count plus one, so on an empty list it lands at
        /// position 1.
        /// </summary>
        internal TransColumnPropertiesData InclusiveColumn( int position, string address)
        {
            TransColumnPropertiesData result = new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Inclusive.ToString(),
                ToolTip = "Inclusive",
                DataType = FDataTypes.Check.ToString(),
                IsHidden = true,
                Address = address,
                Position = position
            };
            return result;
        }


        public TransFeaturesData GetSystemDefinedColumns()
        {
            TransFeaturesData transFeaturedData = new TransFeaturesData(0);
            

            transFeaturedData.DefaultVS = "CS";

            #region HeaderData

            #region HeaderData -> H0
            // Group H0 has a 25-unit maximum header height and a single hidden Inclusive column,
            // which gets position 1 because the list is empty when the position is computed.
            TransHeaderFeaturesData headerData0 = new TransHeaderFeaturesData(0);
            headerData0.MaxHeaderHeight = 25;
            headerData0.address = FTabs.H0.ToString();
            headerData0.headerColsList.Add(InclusiveColumn(headerData0.headerColsList.Count() + 1, headerData0.address));
            #endregion

            #region HeaderData -> H1
            // Group H1 holds the visible header fields, captioned "Header", with a 250-unit
            // maximum height and one column definition.
            TransHeaderFeaturesData headerData1 = new TransHeaderFeaturesData(0);
            headerData1.MaxHeaderHeight = 250;
            headerData1.GridLength = 70;
            headerData1.ColumnDefinitions = 1;
            headerData1.GBName = "Header";     
            headerData1.address = FTabs.H1.ToString();
            // Position is read from the count before this Add runs, so this first column gets 1,
            // the next 2 and so on up to 13 for Remarks; each trailing index comment is one less
            // than that column's Position.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//0
            {
                ColumnName = FColumnNames.Date.ToString(),
                DataType = FDataTypes.Date.ToString(),
                IsRequired = true,

                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Date.ToString(),
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });
            // From Date is stored in the RefBillDate column of FHeader.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//1
            {
                ColumnName = FColumnNames.FromDate.ToString(),
                Caption="From Date",
                DataType = FDataTypes.Date.ToString(),

                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.RefBillDate.ToString(),
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });
            // To Date is stored in DueDate, but in the DALDEFENHeader table rather than FHeader.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//2
            {
                ColumnName = FColumnNames.ToDate.ToString(),
                Caption = "To Date",
                DataType = FDataTypes.Date.ToString(),

                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.DueDate.ToString(),
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });
            // The branch combo draws its choices from the MstTypeId.Branch master group and is
            // required.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//3
            {
                ColumnName = FColumnNames.Branch.ToString(),
                DataType = FDataTypes.BranchCombo.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.Branch) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.BranchId.ToString(),
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });
            // "Card A/C" is the PDCAccount column, stored in AccountId; the ledger mappings below
            // use it as the posting account.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//4
            {
                ColumnName = FColumnNames.PDCAccount.ToString(),
                Caption = "Card A/C",
                DataType = FDataTypes.Combo.ToString(),
                IsRequired = true,
                TableName = FTables.FHeader.ToString(),

                TableColumnName = FTableColumns.AccountId.ToString(),
                MstTypeGroup = new MstType() { Id = 1011L },
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });
            // Card Amt sets a table column but no TableName, and it is read-only, so the user
            // cannot type into it.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//5
            {
                ColumnName = FColumnNames.PendingBalance.ToString(),
                Caption = "Card Amt",
                DataType = FDataTypes.CurrencyValue.ToString(),
                IsReadOnly = true,
                TableColumnName = FTableColumns.PendingAmt.ToString(),
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });
            // Charges A/C is optional, since it has no IsRequired, and is stored in the CopyVNoId
            // column of FHeader.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//6
            {
                ColumnName = FColumnNames.ChargesAccount.ToString(),
                Caption = "Charges A/C",
                DataType = FDataTypes.Combo.ToString(),

                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.CopyVNoId.ToString(),
                MstTypeGroup = new MstType() { Id = 110L },
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });
            // The charges amount is stored in RoundoffAmt of DALDEFENHeader, and the second ledger
            // mapping uses it both as its key and as its credit value.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//7
            {
                ColumnName = FColumnNames.Charges.ToString(),
                Caption = "Charges Amt",
                DataType = FDataTypes.CurrencyValue.ToString(),

                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.RoundoffAmt.ToString(),
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });
            // Captioned "Bank A/C" although the column name is CardAccount; it is stored in
            // TaxClassId and serves as the contra account of the first ledger mapping.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//8
            {
                ColumnName = FColumnNames.CardAccount.ToString(),
                Caption = "Bank A/C",
                DataType = FDataTypes.Combo.ToString(),
                IsRequired = true,
                MstTypeGroup = new MstType() { Id = 1006L },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.TaxClassId.ToString(),
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });
            // Rec Amt is both read-only and required, so it can only be filled by means other than
            // typing in the field, and it supplies the credit of the first ledger mapping.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//9
            {
                ColumnName = FColumnNames.BalanceTotal.ToString(),
                Caption = "Rec Amt",
                DataType = FDataTypes.CurrencyValue.ToString(),
                IsReadOnly = true,
                IsRequired = true,
                TableName = FTables.DALDEFENHeader.ToString(),
                TableColumnName = FTableColumns.BillValue.ToString(),
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });           
            // Hidden combo whose choices come from the MstTypeId.Deaprtment group, stored as
            // ExecutiveId.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//10
            {
                ColumnName = FColumnNames.Executive.ToString(),
                DataType = FDataTypes.Combo.ToString(),
                IsHidden = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.Deaprtment) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.ExecutiveId.ToString(),
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });
            // Hidden voucher-type combo, stored as VoucherTypeId in FHeader.
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//11
            {
                ColumnName = FColumnNames.VoucherType.ToString(),
                DataType = FDataTypes.Combo.ToString(),
                IsHidden = true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeId.VoucherType) },
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.VoucherTypeId.ToString(),
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });
            headerData1.headerColsList.Add(new TransColumnPropertiesData()//12
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.Text.ToString(),
                TableName = FTables.FHeader.ToString(),
                TableColumnName = FTableColumns.Remarks.ToString(),
                Position = headerData1.headerColsList.Count() + 1,
                Address = headerData1.address
            });          

            // Registers the H1 group with the screen; the ledger entries further down are added to
            // this same headerData1 variable after this call.
            transFeaturedData.TransHeaderColsList.Add(headerData1);
            #endregion

            #endregion

            #region BodyData
            // The body grid sits at address B1 under the tab "Body"; RequiredFooter and
            // DontRequiredDefaultRow are set as integer flags to 1.
            TransBodyFeaturesData bodyData = new TransBodyFeaturesData(0);
            bodyData.TabName = "Body";
            bodyData.RequiredFooter = 1;
            bodyData.address = FTabs.B1.ToString();
            bodyData.DontRequiredDefaultRow = 1;
            // Without a menu handler the grid gets no context items; cmi.address ties the "Delete"
            // item to the B1 grid.
            if(_iMenuItem!=null)
            {
                CustomMenuItem cmi = new CustomMenuItem(_iMenuItem, "Delete");
                cmi.address = bodyData.address;
                bodyData._menuItemsList.Add(cmi);
            }
            

            #region BodyData-> Columns
            // The first body column is named Date but captioned "Pending VNoDate" and typed as
            // Text, not Date; every body column is 150 wide and takes positions 1 to 5.
            bodyData.bodyColsList.Add(new TransColumnPropertiesData()//0
            {
                ColumnName = FColumnNames.Date.ToString(),
                Caption = "Pending VNoDate",
                DataType = FDataTypes.Text.ToString(),
                IsRequired = true,
                IsReadOnly = true,
                Width = 150,
                Position = bodyData.bodyColsList.Count() + 1,
                Address = bodyData.address
            });
            // Pending voucher number, shown read-only.
            bodyData.bodyColsList.Add(new TransColumnPropertiesData()//1
            {
                ColumnName = FColumnNames.PendingVNo.ToString(),
                Caption = "Pending VNo",
                DataType = FDataTypes.Text.ToString(),
                Width = 150,
                IsReadOnly=true,
                Position = bodyData.bodyColsList.Count() + 1,
                Address = bodyData.address
            });
            // Pending balance in the body, read-only yet required.
            bodyData.bodyColsList.Add(new TransColumnPropertiesData()//2
            {
                ColumnName = FColumnNames.PendingBalance.ToString(),
                DataType = FDataTypes.CurrencyValue.ToString(),
                Width = 150,
                IsReadOnly = true,
                IsRequired = true,
                Position = bodyData.bodyColsList.Count() + 1,
                Address = bodyData.address
            });
            // Body remarks are read-only, unlike the editable Remarks field in the header.
            bodyData.bodyColsList.Add(new TransColumnPropertiesData()//3
            {
                ColumnName = FColumnNames.Remarks.ToString(),
                DataType = FDataTypes.Text.ToString(),                
                Width = 150,
                IsReadOnly=true,
                Position = bodyData.bodyColsList.Count() + 1,
                Address = bodyData.address
            });
            // Settled is the only body column without IsReadOnly, so it is the one cell the user
            // can change in each row.
            bodyData.bodyColsList.Add(new TransColumnPropertiesData()//4
            {
                ColumnName = FColumnNames.Settled.ToString(),
                Caption = "Settled",
                DataType = FDataTypes.Check.ToString(),                
                Width = 150,

               IsRequired = true,
                Position = bodyData.bodyColsList.Count() + 1,
                Address = bodyData.address
            });
            #endregion

            #region Body->Ledger
            // First mapping, keyed on the pending balance: it posts on the header Date and Branch,
            // with PDCAccount (Card A/C) as the account, CardAccount (Bank A/C) as the contra
            // account, and BalanceTotal (Rec Amt) as the credit.
            FTransLedgerData Cledger = new FTransLedgerData(0);
            Cledger.Key = FColumnNames.PendingBalance.ToString();
            Cledger.Date = FColumnNames.Date.ToString();
            Cledger.BranchId = FColumnNames.Branch.ToString();
            Cledger.AccountId = FColumnNames.PDCAccount.ToString();
            Cledger.ContraAccountId = FColumnNames.CardAccount.ToString();
            Cledger.Credit = FColumnNames.BalanceTotal.ToString();
            // Both mappings go into the H1 header group's ledger list, not the body's, despite the
            // region name.
            headerData1._screenLevelLedgerList.Add(Cledger);
            // Second mapping, keyed on Charges: same date, branch and posting account, with
            // ChargesAccount as the contra account and the charges amount as the credit.
            FTransLedgerData Charledger = new FTransLedgerData(0);
            Charledger.Key = FColumnNames.Charges.ToString();
            Charledger.Date = FColumnNames.Date.ToString();
            Charledger.BranchId = FColumnNames.Branch.ToString();
            Charledger.AccountId = FColumnNames.PDCAccount.ToString();
            Charledger.ContraAccountId = FColumnNames.ChargesAccount.ToString();
            Charledger.Credit = FColumnNames.Charges.ToString();
            headerData1._screenLevelLedgerList.Add(Charledger);

            #endregion
            // The body grid is registered once its columns and menu item are in place.
            transFeaturedData.TransBodyColsList.Add(bodyData);
            #endregion

            return transFeaturedData;
        }
    }
}
