/*
 * Builds fixed screen layouts and returns each as a TransFeaturesData holding header groups, body
 * tabs or both. Each public Get method creates new objects, fills a tab's column list in insertion
 * order, and gives each column a Position taken from the list length at the moment that column is
 * built. Columns pair a ColumnName with a type, caption, width and flags, and stored ones add a
 * TableName and TableColumnName. The charges-deductions, payments and exchange builders also fill
 * a body tab's screen-level ledger list, and the first two choose a purchase or sales variant from
 * an integer argument. The only shared state is the optional menu item handler given to the
 * constructor.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System;
using System.Linq;
using System.Windows.Controls;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.BriroRen
{
    /// <summary>
    /// Apart from _iMenuItem, no method reads or writes instance state, and every call builds its
    /// lists from new objects. Two calls to the same builder therefore return two independent
    /// TransFeaturesData values that share no column or ledger list. Changing a layout returned by
    /// one call has no effect on the next call.
    /// </summary>
    public class SystemDefinedColumns
    {
        /// <summary>
        /// Optional handler for table cell menu items. Only the one-argument constructor sets it.
        /// Each builder checks it for null before creating a Delete CustomMenuItem, so a null value
        /// means body tabs get no Delete entry at all. Nothing else in the class reads it.
        /// </summary>
        IMenuItem _iMenuItem;

        /// <summary>
        /// Stores the handler as given, with no check. Passing null gives the same result as the
        /// parameterless constructor: every null check in the builders fails and no Delete menu
        /// items are created.
        /// </summary>
        public SystemDefinedColumns(IMenuItem iMenuItem)
        {
            _iMenuItem = iMenuItem;
        }
        /// <summary>
        /// Leaves _iMenuItem null. Layouts built through this instance carry columns and ledger
        /// rules but no Delete menu items on any tab.
        /// </summary>
        public SystemDefinedColumns()
        {
        }

        /// <summary>
        /// Builds one body tab of thirteen charge and deduction columns and returns it inside a new
        /// TransFeaturesData. Ledger rules are attached only when transactionType is 1, which calls
        /// GetPurchaseLedger, or 2, which calls GetSalesLedger. Any other value, such as 0 or 3,
        /// returns the same thirteen columns with no rules added here. The columns must exist
        /// before the rules are added, because the rules refer to them by ColumnName string.
        /// </summary>
        public TransFeaturesData GetChargesDeductionCols(int transactionType)
        {
            // DefaultVS is set to "SO" only here and in GetPaymentsColumns. The other builders
            // leave it at whatever the TransFeaturesData constructor gives.
            TransFeaturesData transFeaturesData = new TransFeaturesData(0)
            {
                DefaultVS = "SO",
            };

            //ChargesDeductions
            TransBodyFeaturesData transBodyFeaturesData = new TransBodyFeaturesData(0)
            {
                TabName = "Charges Deductions",
                address = FTabs.B1.ToString(),
                RequiredFooter = 1
            };

            // The Delete item takes the tab's address, so it points at the same tab string as
            // every column below. When _iMenuItem is null the tab simply has an empty menu list
            // from this method.
            if (_iMenuItem != null)
            {
                // Table Cell Menu Items
                CustomMenuItem cmi = new CustomMenuItem(_iMenuItem, "Delete") { address = transBodyFeaturesData.address };
                // The menu list is filled before any column. Its order does not affect Position,
                // which counts only bodyColsList.
                transBodyFeaturesData._menuItemsList.Add(cmi);
            }

            // Position is evaluated inside the object initializer, before Add runs, so Count()
            // still sees the list without this column. Here the list is empty, so CDAccount gets
            // 1; the next column sees one entry and gets 2, and so on. Inserting or moving an Add
            // call shifts the Position of every later column. The group Id 110 is a literal,
            // whereas the Executive column takes its Id from MstTypeId. CDAccount is also the
            // account that the ledger rules below read from this tab.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDAccount.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbSearch.ToString(),//ChargesDeductions
                Caption = "Account",//ChargesDeductions
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.AccountId.ToString(),//ChargesDeductions
                Width = 200,
                MstTypeGroup = new MstType() { Id = 110 },//ChargesDeductions
                IsRequired=true,//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });

            // Position 2. The ColumnName text produced by FColumnNames.CDCharges.ToString() is the
            // member name "CDCharges", which is the exact text used in the two Formula strings
            // below and in the head ledger rules. Renaming the enum member changes this string and
            // leaves those references pointing at a name that no column has.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CDCharges.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbMoney.ToString(),//ChargesDeductions
                Caption = "Charges",//ChargesDeductions
                Width = 100,
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.Charges.ToString(),//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });

            // Position 3. CDDeductions appears in the CharDedSum formula but not in the Total
            // Charges formula. The head ledger rules post it on the side opposite to CDCharges.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CDDeductions.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbMoney.ToString(),//ChargesDeductions
                Caption = "Deductions",//ChargesDeductions
                Width = 100,
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.Deductions.ToString(),//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });

            // Position 4. This column has no TableName or TableColumnName, so nothing here maps it
            // to stored data. It is hidden, read-only and required, and its value comes from the
            // Formula. Read as written, the formula adds the two amounts: charges 500 and
            // deductions 50 give 550. Its name is also the Key of the head ledger rule in both the
            // sales and the purchase variants.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CharDedSum.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbMoney.ToString(),//ChargesDeductions
                Caption = "CharDedSum",//ChargesDeductions
                IsHidden = true,
                Width = 100,
                Formula = "CDCharges+CDDeductions",//ChargesDeductions
                IsRequired=true,//ChargesDeductions
                IsReadOnly=true,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });

            // Position 5. The three tax pairs map onto table columns with other names: the CGST
            // pair is stored as ServiceTaxRate and ServiceTax, the SGST pair as VATRate and VAT,
            // and the IGST pair as CSTRate and CST. Changing one side of a pair changes where that
            // value is read and written. All six tax columns are read-only, so this layout gives
            // the user no way to type into them.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CDCGSTRate.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbRate.ToString(),//ChargesDeductions
                Caption = "CGST Rate",//ChargesDeductions                
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.ServiceTaxRate.ToString(),//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });
            // Position 6. CDCGST is both the Key and the amount column of one ledger rule in each
            // variant, so its ColumnName must stay in step with those rules and with the Total
            // Charges formula.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CDCGST.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbMoney.ToString(),//ChargesDeductions
                Caption = "CGST",//ChargesDeductions                
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.ServiceTax.ToString(),//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });

            // Position 7, stored in VATRate.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CDSGSTRate.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbRate.ToString(),//ChargesDeductions
                Caption = "SGST Rate",//ChargesDeductions                
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.VATRate.ToString(),//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });            

            // Position 8. CDSGST is the amount read by the first ledger rule added in either
            // variant, and one of the terms of the Total Charges formula.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CDSGST.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbMoney.ToString(),//ChargesDeductions
                Caption = "SGST",//ChargesDeductions                
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.VAT.ToString(),//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });

            // Position 9, stored in CSTRate.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CDIGSTRate.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbRate.ToString(),//ChargesDeductions
                Caption = "IGST Rate",//ChargesDeductions                
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.CSTRate.ToString(),//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });

            // Position 10. CDIGST feeds the third ledger rule and the Total Charges formula.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CDIGST.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbMoney.ToString(),//ChargesDeductions
                Caption = "IGST",//ChargesDeductions                
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.CST.ToString(),//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });

            // Position 11. The formula adds the charges and the three tax amounts, and it includes
            // neither deductions nor the rates. For example, charges 1000 with CGST 90, SGST 90
            // and IGST 0 give 1180. Unlike CharDedSum, this computed value is mapped to the
            // TotalCharges table column. Every name in the formula is a column defined earlier in
            // this list.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.CDTotalCharges.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbMoney.ToString(),//ChargesDeductions
                Caption = "Total Charges",//ChargesDeductions
                Formula = "CDCharges+CDCGST+CDSGST+CDIGST",//ChargesDeductions
                Width = 100,
                IsReadOnly = true,
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.TotalCharges.ToString(),//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });

            // Position 12. The group Id comes from the MstTypeId.Executives member passed through
            // Convert.ToInt32, whereas CDAccount above uses a literal Id.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDExecutive.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbMstTypeGroup.ToString(),//ChargesDeductions
                Caption = "Executive",//ChargesDeductions
                MstTypeGroup = new MstType() { Id = Convert.ToInt32(MstTypeId.Executives) },//ChargesDeductions
                Width = 100,
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.ExecutiveId.ToString(),//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });

            // Position 13. The narration is stored in LineInfo. The sales ledger rules take their
            // narration from CDNarration on this tab. The purchase rules name a column called
            // Narration, which this tab does not define.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CDNarration.ToString(),//ChargesDeductions
                DataType = FDataTypes.tbText.ToString(),//ChargesDeductions
                Caption = "Narration",//ChargesDeductions
                Width = 100,
                TableName = FTables.ChargesDeductions.ToString(),//ChargesDeductions
                TableColumnName = FTableColumns.LineInfo.ToString(),//ChargesDeductions
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//ChargesDeductions
                Address = transBodyFeaturesData.address
            });

            // The number alone picks the variant, and the two branches exclude each other. Both
            // called methods add entries to the screen-level ledger list of transBodyFeaturesData
            // and return that same object.
            if ((transactionType) == 1)
            {
                // GetPurchaseLedger returns its argument, so this assignment keeps the same
                // reference and only the added ledger entries change.
                transBodyFeaturesData = GetPurchaseLedger(transBodyFeaturesData);
            }
            else if ((transactionType) == 2)
            {
                // GetSalesLedger builds attribute rules and converts each one through
                // GetScreenLedger before adding it, so what reaches the tab has the same
                // FTransLedgerData shape as the purchase entries.
                transBodyFeaturesData = GetSalesLedger(transBodyFeaturesData);
            }

            // The tab is added after its columns and ledger rules are complete, so the returned
            // TransFeaturesData holds exactly one body tab and no header group.
            transFeaturesData.TransBodyColsList.Add(transBodyFeaturesData);

            // Header lists are left as the TransFeaturesData constructor created them; this method
            // fills only TransBodyColsList.
            return transFeaturesData;
        }
        /// <summary>
        /// Sales posting rules, one per amount column: SGST, CGST, IGST and the charges/deductions
        /// head. Value holds the forward side and ReverseValue the opposite side. The forward side
        /// posts to Party with CDAccount as contra. The reverse side posts to CDAccount with Party
        /// as contra. The forward sides are added to bfd's screen-level ledger list.
        /// </summary>
        private TransBodyFeaturesData GetSalesLedger(TransBodyFeaturesData bfd)
        {
            //ChargesDeductions
            TransLedgerData tldSGST = new TransLedgerData(0)
            {
                Key = FColumnNames.CDSGST.ToString(),//ChargesDeductions
            };
            // Date and Branch are given with no Address on either side. Every attribute that names
            // a column from this body tab carries FTabs.B1 as its Address or ReverseValueAddress,
            // while these two do not.
            tldSGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.EntryDate.ToString(),
                Value = FColumnNames.Date.ToString(),
                ReverseValue = FColumnNames.Date.ToString()
            });
            tldSGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.BranchId.ToString(),
                Value = FColumnNames.Branch.ToString(),
                ReverseValue = FColumnNames.Branch.ToString()
            });
            // The forward AccountId is Party, which has no Address here. The reverse side uses
            // CDAccount, which lives on this tab, so it needs a ReverseValueAddress.
            // GetScreenLedger copies only Value, so the screen rule gets AccountId "Party" and no
            // tab name for it.
            tldSGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.AccountId.ToString(),
                Value = FColumnNames.Party.ToString(),
                ReverseValue = FColumnNames.CDAccount.ToString(),
                ReverseValueAddress = FTabs.B1.ToString()
            });
            // ContraAccountId is the mirror of the attribute above: the forward side reads
            // CDAccount from FTabs.B1 and the reverse side reads Party. The Address set here
            // becomes ContraAccountIdTabName in GetScreenLedger.
            tldSGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.ContraAccountId.ToString(),
                Value = FColumnNames.CDAccount.ToString(),//ChargesDeductions
                Address = FTabs.B1.ToString(),
                ReverseValue = FColumnNames.Party.ToString()
            });
            // Only the forward side names a debit column, so the screen rule built from this
            // attribute debits the CDSGST amount and takes FTabs.B1 as its DebitTabName.
            tldSGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Debit.ToString(),
                Value = FColumnNames.CDSGST.ToString(),//ChargesDeductions
                Address = FTabs.B1.ToString(),
            });
            // This attribute sets no Value and no Address, only reverse fields. GetScreenLedger
            // copies Value and Address, so the screen rule's Credit and CreditTabName are left at
            // whatever the attribute object holds when those two are not assigned.
            tldSGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Credit.ToString(),
                ReverseValueAddress = FTabs.B1.ToString(),
                ReverseValue = FColumnNames.CDSGST.ToString()//ChargesDeductions
            });
            // Both sides read the narration from CDNarration on FTabs.B1.
            tldSGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Narration.ToString(),
                Address = FTabs.B1.ToString(),
                Value = FColumnNames.CDNarration.ToString(),//ChargesDeductions
                ReverseValue = FColumnNames.CDNarration.ToString(),//ChargesDeductions
                ReverseValueAddress = FTabs.B1.ToString()
            });
            // GetScreenLedger never looks this attribute up. Because tldSGST is local and only
            // passed to GetScreenLedger, neither this value nor any ReverseValue reaches bfd.
            // Changing them has no effect on the returned tab.
            tldSGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Cancel.ToString(),
                Value = "1",
                ReverseValue = "1"
            });

            //ChargesDeductions
            TransLedgerData tldCGST = new TransLedgerData(0)
            {
                Key = FColumnNames.CDCGST.ToString(),//ChargesDeductions
            };
            // The CGST rule repeats the SGST layout with CDCGST as Key and amount. The four rules
            // are built attribute by attribute in the same way, so a change to one posting field
            // usually has to be made in all four.
            tldCGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.EntryDate.ToString(),
                Value = FColumnNames.Date.ToString(),
                ReverseValue = FColumnNames.Date.ToString()
            });
            tldCGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.BranchId.ToString(),
                Value = FColumnNames.Branch.ToString(),
                ReverseValue = FColumnNames.Branch.ToString()
            });
            // As for SGST: Party forward, CDAccount with FTabs.B1 on the reverse side.
            tldCGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.AccountId.ToString(),
                Value = FColumnNames.Party.ToString(),
                ReverseValue = FColumnNames.CDAccount.ToString(),
                ReverseValueAddress = FTabs.B1.ToString()
            });
            tldCGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.ContraAccountId.ToString(),
                Value = FColumnNames.CDAccount.ToString(),//ChargesDeductions
                Address = FTabs.B1.ToString(),
                ReverseValue = FColumnNames.Party.ToString()
            });
            // The screen rule debits CDCGST from FTabs.B1.
            tldCGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Debit.ToString(),
                Value = FColumnNames.CDCGST.ToString(),//ChargesDeductions
                Address = FTabs.B1.ToString(),
            });
            // Reverse-only, as in the SGST rule, so Credit on the screen rule comes from an
            // unassigned Value.
            tldCGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Credit.ToString(),
                ReverseValueAddress = FTabs.B1.ToString(),
                ReverseValue = FColumnNames.CDCGST.ToString()//ChargesDeductions
            });
            tldCGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Narration.ToString(),
                Address = FTabs.B1.ToString(),
                Value = FColumnNames.CDNarration.ToString(),//ChargesDeductions
                ReverseValue = FColumnNames.CDNarration.ToString(),//ChargesDeductions
                ReverseValueAddress = FTabs.B1.ToString()
            });
            tldCGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Cancel.ToString(),
                Value = "1",
                ReverseValue = "1"
            });

            //ChargesDeductions
            TransLedgerData tldIGST = new TransLedgerData(0)
            {
                Key = FColumnNames.CDIGST.ToString(),//ChargesDeductions
            };
            // The IGST rule matches the other two tax rules except for its Key and amount column,
            // CDIGST.
            tldIGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.EntryDate.ToString(),
                Value = FColumnNames.Date.ToString(),
                ReverseValue = FColumnNames.Date.ToString()
            });
            tldIGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.BranchId.ToString(),
                Value = FColumnNames.Branch.ToString(),
                ReverseValue = FColumnNames.Branch.ToString()
            });
            tldIGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.AccountId.ToString(),
                Value = FColumnNames.Party.ToString(),
                ReverseValue = FColumnNames.CDAccount.ToString(),
                ReverseValueAddress = FTabs.B1.ToString()
            });
            tldIGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.ContraAccountId.ToString(),
                Value = FColumnNames.CDAccount.ToString(),//ChargesDeductions
                Address = FTabs.B1.ToString(),
                ReverseValue = FColumnNames.Party.ToString()
            });
            // The screen rule debits CDIGST from FTabs.B1.
            tldIGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Debit.ToString(),
                Value = FColumnNames.CDIGST.ToString(),//ChargesDeductions
                Address = FTabs.B1.ToString(),
            });
            // Reverse-only again, so only the debit side of this rule carries an amount column on
            // the screen rule.
            tldIGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Credit.ToString(),
                ReverseValueAddress = FTabs.B1.ToString(),
                ReverseValue = FColumnNames.CDIGST.ToString()//ChargesDeductions
            });
            tldIGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Narration.ToString(),
                Address = FTabs.B1.ToString(),
                Value = FColumnNames.CDNarration.ToString(),//ChargesDeductions
                ReverseValue = FColumnNames.CDNarration.ToString(),//ChargesDeductions
                ReverseValueAddress = FTabs.B1.ToString()
            });
            tldIGST.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Cancel.ToString(),
                Value = "1",
                ReverseValue = "1"
            });

            //ChargesDeductions
            TransLedgerData tldHead = new TransLedgerData(0)
            {
                Key = "CharDedSum"
            };
            // The head rule's Key is the literal "CharDedSum". FColumnNames.CharDedSum.ToString()
            // used by the purchase variant yields the member name, so both variants end up with
            // the same Key text.
            tldHead.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.EntryDate.ToString(),
                Value = FColumnNames.Date.ToString(),
                ReverseValue = FColumnNames.Date.ToString()
            });
            tldHead.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.BranchId.ToString(),
                Value = FColumnNames.Branch.ToString(),
                ReverseValue = FColumnNames.Branch.ToString()
            });
            // Same account pairing as the tax rules: Party forward, CDAccount on FTabs.B1 in
            // reverse.
            tldHead.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.AccountId.ToString(),
                Value = FColumnNames.Party.ToString(),
                ReverseValue = FColumnNames.CDAccount.ToString(),
                ReverseValueAddress = FTabs.B1.ToString()
            });
            tldHead.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.ContraAccountId.ToString(),
                Value = FColumnNames.CDAccount.ToString(),//ChargesDeductions
                Address = FTabs.B1.ToString(),
                ReverseValue = FColumnNames.Party.ToString()
            });
            // Unlike the tax rules, the head rule names amount columns on both Debit and Credit.
            // The forward debit is CDCharges, so the screen rule debits charges.
            tldHead.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Debit.ToString(),
                Value = FColumnNames.CDCharges.ToString(),//ChargesDeductions
                Address = FTabs.B1.ToString(),
                ReverseValue = FColumnNames.CDDeductions.ToString(),//ChargesDeductions
                ReverseValueAddress = FTabs.B1.ToString()
            });
            // The forward credit is CDDeductions. Taken together with the Debit attribute above,
            // charges of 500 and deductions of 50 make a screen rule that points its debit at the
            // 500 column and its credit at the 50 column in the same entry. The purchase variant
            // swaps the two columns.
            tldHead.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Credit.ToString(),
                Value = FColumnNames.CDDeductions.ToString(),//ChargesDeductions
                Address = FTabs.B1.ToString(),
                ReverseValue = FColumnNames.CDCharges.ToString(),//ChargesDeductions
                ReverseValueAddress = FTabs.B1.ToString()
            });
            // As in the tax rules, the narration comes from CDNarration on both sides.
            tldHead.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Narration.ToString(),
                Address = FTabs.B1.ToString(),
                Value = FColumnNames.CDNarration.ToString(),//ChargesDeductions
                ReverseValue = FColumnNames.CDNarration.ToString(),//ChargesDeductions
                ReverseValueAddress = FTabs.B1.ToString()
            });
            // Not read by GetScreenLedger, like the Cancel attribute of the other three rules.
            tldHead.LedgerList.Add(new TransLedgerAttData(0)
            {
                Name = LedgerTableColumns.Cancel.ToString(),
                Value = "1",
                ReverseValue = "1"
            });

            // The rules reach the posting through bfd's screen-level ledger list, in this order.
            foreach (TransLedgerData tld in new[] { tldSGST, tldCGST, tldIGST, tldHead })
                bfd._screenLevelLedgerList.Add(GetScreenLedger(tld));

            // The same bfd passed in is returned, now holding four more screen-level entries, in
            // the order SGST, CGST, IGST, head.
            return bfd;
        }
        /// <summary>
        /// The forward side of a sales rule as the screen-level ledger list holds it; the posting
        /// writes the opposite entry itself. Cancel has no place there.
        /// </summary>
        private FTransLedgerData GetScreenLedger(TransLedgerData tld)
        {
            // The lookup compares each attribute's Name with the enum member's name.
            // Enumerable.First throws InvalidOperationException when no attribute matches. Each
            // rule built in GetSalesLedger adds all seven names looked up below, so these calls
            // succeed for those rules; a new rule that leaves one out would throw here. If a name
            // were added twice, First would return the earlier attribute.
            Func<LedgerTableColumns, TransLedgerAttData> att = name => tld.LedgerList.First(x => x.Name == name.ToString());
            // Each field takes the attribute's Value, and each TabName field takes its Address.
            // Date, BranchId and AccountId get no tab name. For tldSGST this gives AccountId
            // "Party", ContraAccountId "CDAccount" on FTabs.B1, Debit "CDSGST" on FTabs.B1,
            // Narration "CDNarration" on FTabs.B1, and a Credit taken from the unassigned Value.
            // TabId is ScreenAdHocTabId1, the same value the purchase rules use.
            return new FTransLedgerData(0)
            {
                Key = tld.Key,
                Date = att(LedgerTableColumns.EntryDate).Value,
                BranchId = att(LedgerTableColumns.BranchId).Value,
                AccountId = att(LedgerTableColumns.AccountId).Value,
                ContraAccountId = att(LedgerTableColumns.ContraAccountId).Value,
                ContraAccountIdTabName = att(LedgerTableColumns.ContraAccountId).Address,
                Debit = att(LedgerTableColumns.Debit).Value,
                DebitTabName = att(LedgerTableColumns.Debit).Address,
                Credit = att(LedgerTableColumns.Credit).Value,
                CreditTabName = att(LedgerTableColumns.Credit).Address,
                Narration = att(LedgerTableColumns.Narration).Value,
                NarrationTabName = att(LedgerTableColumns.Narration).Address,
                TabId = LedgerTabIds.ScreenAdHocTabId1.ToString(),
            };
        }
        /// <summary>
        /// Builds the four purchase entries directly as FTransLedgerData, with no attribute step.
        /// It adds them in the same order as the sales variant, SGST, CGST, IGST, head, all with
        /// TabId ScreenAdHocTabId1. The three tax entries credit their amount column with Party as
        /// account and CDAccount on FTabs.B1 as contra; the sales variant debits it. Narration
        /// names a column called Narration, not CDNarration. The method mutates bfd and returns the
        /// same object.
        /// </summary>
        private TransBodyFeaturesData GetPurchaseLedger(TransBodyFeaturesData bfd)
        {
            //ChargesDeductions
            FTransLedgerData tldSGST = new FTransLedgerData(0)
            {
                Key = FColumnNames.CDSGST.ToString(),//ChargesDeductions
                Date = FColumnNames.Date.ToString(),

                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.Party.ToString(),

                ContraAccountId = FColumnNames.CDAccount.ToString(),//ChargesDeductions
                ContraAccountIdTabName = FTabs.B1.ToString(),

                Credit = FColumnNames.CDSGST.ToString(),//ChargesDeductions
                CreditTabName = FTabs.B1.ToString(),

                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),

                TabId = LedgerTabIds.ScreenAdHocTabId1.ToString(),
            };
            // The SGST entry sets only Credit and leaves Debit unassigned.
            bfd._screenLevelLedgerList.Add(tldSGST);

            //ChargesDeductions
            FTransLedgerData tldCGST = new FTransLedgerData(0)
            {
                Key = FColumnNames.CDCGST.ToString(),//ChargesDeductions
                Date = FColumnNames.Date.ToString(),

                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.Party.ToString(),

                ContraAccountId = FColumnNames.CDAccount.ToString(),//ChargesDeductions
                ContraAccountIdTabName = FTabs.B1.ToString(),

                Credit = FColumnNames.CDCGST.ToString(),//ChargesDeductions
                CreditTabName = FTabs.B1.ToString(),

                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),

                TabId = LedgerTabIds.ScreenAdHocTabId1.ToString(),
            };
            // The CGST entry matches the SGST one except for its Key and credit column.
            bfd._screenLevelLedgerList.Add(tldCGST);

            //ChargesDeductions
            FTransLedgerData tldIGST = new FTransLedgerData(0)
            {
                Key = FColumnNames.CDIGST.ToString(),//ChargesDeductions
                Date = FColumnNames.Date.ToString(),

                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.Party.ToString(),

                ContraAccountId = FColumnNames.CDAccount.ToString(),//ChargesDeductions
                ContraAccountIdTabName = FTabs.B1.ToString(),

                Credit = FColumnNames.CDIGST.ToString(),//ChargesDeductions
                CreditTabName = FTabs.B1.ToString(),

                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),

                TabId = LedgerTabIds.ScreenAdHocTabId1.ToString(),
            };
            // The IGST entry follows the same pattern with CDIGST.
            bfd._screenLevelLedgerList.Add(tldIGST);

            //ChargesDeductions
            FTransLedgerData tldHead = new FTransLedgerData(0)
            {
                Key = FColumnNames.CharDedSum.ToString(),//ChargesDeductions
                Date = FColumnNames.Date.ToString(),

                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.Party.ToString(),

                ContraAccountId = FColumnNames.CDAccount.ToString(),//ChargesDeductions
                ContraAccountIdTabName = FTabs.B1.ToString(),

                Credit = FColumnNames.CDCharges.ToString(),//ChargesDeductions
                CreditTabName = FTabs.B1.ToString(),

                Debit = FColumnNames.CDDeductions.ToString(),//ChargesDeductions
                DebitTabName = FTabs.B1.ToString(),

                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),

                TabId = LedgerTabIds.ScreenAdHocTabId1.ToString(),
            };
            // The head entry credits CDCharges and debits CDDeductions, the reverse of the sales
            // head rule. With charges 500 and deductions 50, the credit points at the 500 column
            // and the debit at the 50 column.
            bfd._screenLevelLedgerList.Add(tldHead);

            // Returns bfd itself; GetChargesDeductionCols stores it back into its own variable.
            return bfd;
        }

        /// <summary>
        /// Builds a single payments body tab of eight columns, all mapped to the Accounts table.
        /// When _salesOrPurchase is 1 or 2 it also adds one ledger entry keyed on the Payments
        /// column; any other value leaves the tab without a rule from this method.
        /// </summary>
        public TransFeaturesData GetPaymentsColumns(int _salesOrPurchase)
        {
            // DefaultVS "SO" matches GetChargesDeductionCols. No header group is built.
            TransFeaturesData transFeaturesData = new TransFeaturesData(0)
            {
                DefaultVS = "SO",
            };

            //Payments
            TransBodyFeaturesData bodyFeaturesData = new TransBodyFeaturesData(0)
            {
                TabName = "Payments",
                address = FTabs.B1.ToString(),
                RequiredFooter = 1,
            };

            // Same Delete item pattern as the other tabs: bound to the tab's address and skipped
            // when no handler was given.
            if (_iMenuItem != null)
            {
                // Table Cell Menu Items
                CustomMenuItem cmi = new CustomMenuItem(_iMenuItem, "Delete") { address = bodyFeaturesData.address };
                bodyFeaturesData._menuItemsList.Add(cmi);
            }

            // Position 1. The group Id 102 is a literal. Account has no Caption here. This column
            // is the contra account of the payment ledger entry, so renaming it breaks that
            // entry's ContraAccountId.
            bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Account.ToString(),//Payments
                DataType = FDataTypes.tbSearch.ToString(),//Payments
                TableName = FTables.Accounts.ToString(),//Payments
                TableColumnName = FTableColumns.AccountId.ToString(),//Payments
                Width = 200,
                MstTypeGroup = new MstType() { Id = 102 },//Payments
                IsRequired = true,
                Position = bodyFeaturesData.bodyColsList.Count() + 1,//Payments
                Address = bodyFeaturesData.address
            });
            // Position 2. The Payments column is shown with the caption "Amount" and stored as
            // Accounts.Amount. Its ColumnName is both the Key and the amount column of the ledger
            // entry, so it must stay aligned with GetSalesLedger and GetPurchaseLedger.
            bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Payments.ToString(),//Payments
                Caption = "Amount",
                DataType = FDataTypes.tbMoney.ToString(),//Payments
                TableName = FTables.Accounts.ToString(),//Payments
                TableColumnName = FTableColumns.Amount.ToString(),//Payments
                Width = 100,
                IsRequired = true,
                Position = bodyFeaturesData.bodyColsList.Count() + 1,//Payments
                Address = bodyFeaturesData.address
            });
            // Positions 3 to 6 hold the four instrument fields. Each is stored in an Accounts
            // column of the same name, and InstrumentDate alone uses tbDate.
            bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InstrumentType.ToString(),//Payments
                DataType = FDataTypes.tbText.ToString(),//Payments
                TableName = FTables.Accounts.ToString(),//Payments
                TableColumnName = FTableColumns.InstrumentType.ToString(),//Payments
                Width = 100,
                Position = bodyFeaturesData.bodyColsList.Count() + 1,//Payments
                Address = bodyFeaturesData.address
            });
            // InstrumentNo is the only one of the four with width 130; the others use 100.
            bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.InstrumentNo.ToString(),//Payments
                DataType = FDataTypes.tbText.ToString(),//Payments
                TableName = FTables.Accounts.ToString(),//Payments
                TableColumnName = FTableColumns.InstrumentNo.ToString(),//Payments
                Width = 130,
                Position = bodyFeaturesData.bodyColsList.Count() + 1,//Payments
                Address = bodyFeaturesData.address
            });
            bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InstrumentDate.ToString(),//Payments
                DataType = FDataTypes.tbDate.ToString(),//Payments
                TableName = FTables.Accounts.ToString(),//Payments
                TableColumnName = FTableColumns.InstrumentDate.ToString(),//Payments
                Width = 100,
                Position = bodyFeaturesData.bodyColsList.Count() + 1,//Payments
                Address = bodyFeaturesData.address
            });
            bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.InstrumentDetails.ToString(),//Payments
                DataType = FDataTypes.tbText.ToString(),//Payments
                TableName = FTables.Accounts.ToString(),//Payments
                TableColumnName = FTableColumns.InstrumentDetails.ToString(),//Payments
                Width = 100,
                Position = bodyFeaturesData.bodyColsList.Count() + 1,//Payments
                Address = bodyFeaturesData.address
            });
            // Position 7. Built like CDExecutive on the charges tab, but stored in
            // Accounts.ExecutiveId.
            bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.Executive.ToString(),//Payments
                DataType = FDataTypes.tbMstTypeGroup.ToString(),//Payments
                TableName = FTables.Accounts.ToString(),//Payments
                TableColumnName = FTableColumns.ExecutiveId.ToString(),//Payments
                MstTypeGroup = new MstType() { Id = Convert.ToInt32(MstTypeId.Executives) },//Payments
                Width = 100,
                Position = bodyFeaturesData.bodyColsList.Count() + 1,//Payments
                Address = bodyFeaturesData.address
            });
            // Position 8. Payment narration is stored in LineInfo. The ledger entries below set no
            // Narration, so this column is not referred to by them.
            bodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Narration.ToString(),//Payments
                DataType = FDataTypes.tbText.ToString(),//Payments
                TableName = FTables.Accounts.ToString(),//Payments
                TableColumnName = FTableColumns.LineInfo.ToString(),//Payments
                Width = 100,
                Position = bodyFeaturesData.bodyColsList.Count() + 1,//Payments
                Address = bodyFeaturesData.address
            });

            // These are two separate if statements, but the values cannot both match, so at most
            // one entry is added. The ledger methods take no tab argument; their result is added
            // here.
            if (_salesOrPurchase == 1)
            {
                // Value 1 calls the parameterless GetPurchaseLedger. That overload differs from
                // GetPurchaseLedger(bfd) by its signature and builds a single payment entry.
                FTransLedgerData tldBuyBack = GetPurchaseLedger();
                bodyFeaturesData._screenLevelLedgerList.Add(tldBuyBack);
            }
            if (_salesOrPurchase == 2)
            {
                // Value 2 calls the parameterless GetSalesLedger, which likewise differs from
                // GetSalesLedger(bfd) by its signature.
                FTransLedgerData tldBuyBack = GetSalesLedger();
                bodyFeaturesData._screenLevelLedgerList.Add(tldBuyBack);
            }
            
            // One body tab is added after its ledger entry, so the returned TransFeaturesData has
            // exactly one body tab.
            transFeaturesData.TransBodyColsList.Add(bodyFeaturesData);

            return transFeaturesData;
        }
        /// <summary>
        /// Builds the sales payment entry. It credits the Payments amount from FTabs.B1 with Party
        /// as account and Account on FTabs.B1 as contra. It uses ScreenAdHocTabId2, whereas the
        /// charges-deduction rules use ScreenAdHocTabId1, and it sets no Narration or Debit.
        /// </summary>
        private FTransLedgerData GetSalesLedger()
        {
            return new FTransLedgerData(0)
            {
                Key = FColumnNames.Payments.ToString(),//Payments
                Date = FColumnNames.Date.ToString(),

                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.Party.ToString(),

                ContraAccountId = FColumnNames.Account.ToString(),//Payments
                ContraAccountIdTabName = FTabs.B1.ToString(),

                Credit = FColumnNames.Payments.ToString(),//Payments
                CreditTabName = FTabs.B1.ToString(),

                TabId = LedgerTabIds.ScreenAdHocTabId2.ToString(),
            };
        }
        /// <summary>
        /// The purchase payment entry mirrors the sales one: the same Key, accounts and TabId, but
        /// Payments is on the debit side. For a row with Payments 2000, the sales entry names that
        /// column as credit and this one names it as debit.
        /// </summary>
        private FTransLedgerData GetPurchaseLedger()
        {
            return new FTransLedgerData(0)
            {
                Key = FColumnNames.Payments.ToString(),//Payments
                Date = FColumnNames.Date.ToString(),

                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.Party.ToString(),

                ContraAccountId = FColumnNames.Account.ToString(),//Payments
                ContraAccountIdTabName = FTabs.B1.ToString(),

                Debit = FColumnNames.Payments.ToString(),//Payments
                DebitTabName = FTabs.B1.ToString(),

                TabId = LedgerTabIds.ScreenAdHocTabId2.ToString(),
            };
        }

        /// <summary>
        /// Builds a BuyBack body tab of eight columns with no header group, no DefaultVS and no
        /// ledger rules. Product, Brand, Category and Color look up master groups whose Ids come
        /// from MstTypeGroups members converted to Int64.
        /// </summary>
        public TransFeaturesData GetBuyBackCols()
        {
            TransFeaturesData transFeaturesData = new TransFeaturesData(0);

            //BuyBack
            TransBodyFeaturesData transBodyFeaturesData = new TransBodyFeaturesData(0)
            {
                TabName = "BuyBack",
                address = FTabs.B1.ToString(),
                RequiredFooter = 1,
            };

            if (_iMenuItem != null)
            {
                // Table Cell Menu Items
                CustomMenuItem cmi = new CustomMenuItem(_iMenuItem, "Delete") { address = transBodyFeaturesData.address };
                transBodyFeaturesData._menuItemsList.Add(cmi);
            }

            // Position 1 and required. Stored as FBuyBack.ProductId.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),
                Width = 120,
                IsRequired=true,
                DataType = FDataTypes.tbMstTypeGroup.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Product) },
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.ProductId.ToString(),
                Position = transBodyFeaturesData.bodyColsList.Count() + 1, //BuyBack
                Address = transBodyFeaturesData.address
            });
            // Position 2, stored as FBuyBack.BrandId.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Brand.ToString(),
                Width = 120,
                DataType = FDataTypes.tbMstTypeGroup.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Brand) },
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.BrandId.ToString(),
                Position = transBodyFeaturesData.bodyColsList.Count() + 1, //BuyBack
                Address = transBodyFeaturesData.address
            });
            // Position 3, stored as FBuyBack.CategoryId.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Category.ToString(),
                Width = 120,
                DataType = FDataTypes.tbMstTypeGroup.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Category) },
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.CategoryId.ToString(),
                Position = transBodyFeaturesData.bodyColsList.Count() + 1, //BuyBack
                Address = transBodyFeaturesData.address
            });
            // Position 4. Unlike Product, Brand and Category, Color has no TableName or
            // TableColumnName, so this layout gives it no stored column.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Color.ToString(),
                Width = 120,
                DataType = FDataTypes.tbMstTypeGroup.ToString(),
                MstTypeGroup = new MstType() { Id = Convert.ToInt64(MstTypeGroups.Color) },
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });
            // Position 5, shown as "Qty". BBQty is the name the BBAmt formula multiplies, so its
            // ColumnName must stay as it is.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BBQty.ToString(),
                Caption="Qty",
                Width = 70,
                DataType = FDataTypes.tbQty.ToString(),
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.Qty.ToString(),
                Position = transBodyFeaturesData.bodyColsList.Count() + 1, //BuyBack
                Address = transBodyFeaturesData.address
            });
            // Position 6, stored as FBuyBack.Rate, and the second factor of the BBAmt formula.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BBRate.ToString(),
                Caption="Rate",
                Width = 70,
                DataType = FDataTypes.tbMoney.ToString(),
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.Rate.ToString(),
                Position = transBodyFeaturesData.bodyColsList.Count() + 1, //BuyBack
                Address = transBodyFeaturesData.address
            });
            // Position 7. This amount is read-only and required, comes only from its formula, and
            // has no table mapping. A quantity of 2 at a rate of 350 gives 700.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BBAmt.ToString(),
                Caption="Amount",
                Width = 70,
                DataType = FDataTypes.tbMoney.ToString(),
                Formula = "BBQty*BBRate",
                IsReadOnly = true,
                IsRequired=true,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1, //BuyBack
                Address = transBodyFeaturesData.address
            });
            // Position 8. Stored as FBuyBack.Narration, unlike the charges and payments tabs,
            // which store narration in LineInfo.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Narration.ToString(),
                Width = 75,
                DataType = FDataTypes.tbText.ToString(),
                TableName = FTables.FBuyBack.ToString(),
                TableColumnName = FTableColumns.Narration.ToString(),
                Position = transBodyFeaturesData.bodyColsList.Count() + 1, //BuyBack
                Address = transBodyFeaturesData.address
            });

            // The one body tab is added last, so the caller gets it with all eight columns in
            // place.
            transFeaturesData.TransBodyColsList.Add(transBodyFeaturesData);

            return transFeaturesData;
        }

        /// <summary>
        /// Builds a customer search layout: a header group of input fields and buttons, plus a
        /// read-only result tab. Neither part has table mappings or ledger rules. The header and
        /// the tab both contain CustName and CustMobileNo columns; the two entries differ only in
        /// Address and flags.
        /// </summary>
        public TransFeaturesData GetCustomerSearchCols()
        {
            // A new TransFeaturesData with its header and body lists filled below.
            TransFeaturesData transFeaturesData = new TransFeaturesData(0);

            //Customer Search
            TransHeaderFeaturesData thd = new TransHeaderFeaturesData(0)
            {
                MaxHeaderHeight = 500,
                HorizontalScrollBarVisibility = "Disabled",
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto.ToString(),
                GridLength = 100.00,
                GBName = "Customer Search",//Customer Search
                address = FTabs.H1.ToString(),
                ColumnDefinitions = 1,
            };

            // Position 1 in the header. The header's Position counts thd.headerColsList, so header
            // and body numbering are independent and both start at 1.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustName.ToString(),//Customer Search
                Caption = "Name",//Customer Search
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                Width = 150,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            // Position 2, typed tbBool and given no Caption.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.OR.ToString(),//Customer Search
                DataType = FDataTypes.tbBool.ToString(),//Customer Search
                Width = 150,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            // Position 3, the mobile number input with caption "Mobile No".
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustMobileNo.ToString(),//Customer Search
                Caption = "Mobile No",//Customer Search
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                Width = 150,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            // Positions 4 and 5 are the Search and Clear buttons, typed btnCaption and given no
            // Width.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Search.ToString(),//Customer Search
                DataType = FDataTypes.btnCaption.ToString(),//Customer Search
                Address = thd.address,
                Position = thd.headerColsList.Count() + 1,
            });
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Clear.ToString(),//Customer Search
                DataType = FDataTypes.btnCaption.ToString(),//Customer Search
                Address = thd.address,
                Position = thd.headerColsList.Count() + 1,
            });

            // The header group goes in before the body tab is even built, so TransHeaderColsList
            // holds one group.
            transFeaturesData.TransHeaderColsList.Add(thd);


            //Customer Search
            TransBodyFeaturesData transBodyFeaturesData = new TransBodyFeaturesData(0)
            {
                TabName = "Customer Search",//Customer Search
                address = FTabs.B1.ToString(),
                DontRequiredDefaultRow = 1,
            };

            if (_iMenuItem != null)
            {
                // Table Cell Menu Items
                CustomMenuItem cmi = new CustomMenuItem(_iMenuItem, "Delete") { address = transBodyFeaturesData.address };
                transBodyFeaturesData._menuItemsList.Add(cmi);
            }

            // Position 1, hidden and read-only. It holds the customer's Id for the row and is the
            // only tbInt column on this tab.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustomerId.ToString(),//Customer Search
                IsHidden = true,
                IsReadOnly = true,
                DataType = FDataTypes.tbInt.ToString(),//Customer Search
                Width = 90,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//Customer Search
                Address = transBodyFeaturesData.address
            });
            // Positions 2 to 5 show name, mobile number, email and GSTN. All are read-only and 90
            // wide. The mobile caption "Mobile No " has a trailing space that the header's caption
            // does not.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustName.ToString(),//Customer Search
                Caption = "Name",//Customer Search
                IsReadOnly = true,
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                Width = 90,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//Customer Search
                Address = transBodyFeaturesData.address
            });
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustMobileNo.ToString(),//Customer Search
                Caption = "Mobile No ",//Customer Search
                IsReadOnly = true,
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                Width = 90,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//Customer Search
                Address = transBodyFeaturesData.address
            });
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustEmail.ToString(),//Customer Search
                Caption = "Email",//Customer Search
                IsReadOnly = true,
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                Width = 90,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//Customer Search
                Address = transBodyFeaturesData.address
            });
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustGSTN.ToString(),//Customer Search
                Caption = "GSTN",//Customer Search
                IsReadOnly = true,
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                Width = 90,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//Customer Search
                Address = transBodyFeaturesData.address
            });
            // Position 6, a per-row button captioned "Fill". It is marked read-only like the data
            // columns beside it.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Fill.ToString(),//Customer Search
                Caption = "Fill",//Customer Search
                IsReadOnly = true,
                DataType = FDataTypes.btnCaption.ToString(),//Customer Search
                Width=70,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,//Customer Search
                Address = transBodyFeaturesData.address
            });
 
            // The result tab is the only body tab. Its Delete item was added above when a handler
            // exists.
            transFeaturesData.TransBodyColsList.Add(transBodyFeaturesData);

            return transFeaturesData;
        }

        /// <summary>
        /// Builds a header-only customer creation form with eight fields and no body tab. No Delete
        /// menu item is created here whatever _iMenuItem holds. Only the name and mobile fields are
        /// required, and none of the fields has a table mapping.
        /// </summary>
        public TransFeaturesData GetCustomerCreationCols()
        {
            // Only TransHeaderColsList is filled; TransBodyColsList is left as constructed.
            TransFeaturesData transFeaturesData = new TransFeaturesData(0);

            //Customer Search
            TransHeaderFeaturesData thd = new TransHeaderFeaturesData(0)
            {
                MaxHeaderHeight = 500,
                HorizontalScrollBarVisibility = "Disabled",
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto.ToString(),
                GridLength = 100.00,
                GBName = "Creation",//Customer Search
                address = FTabs.H1.ToString(),
                ColumnDefinitions = 1,
            };

            // Position 1. The customer Id is hidden and has no Width, so it travels with the form
            // without being shown.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustomerId.ToString(),//Customer Search
                Caption = "CustomerId",//Customer Search
                DataType = FDataTypes.tbInt.ToString(),//Customer Search
                IsHidden = true,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            // Position 2, required. The caption here is "Customer" where the search layout shows
            // "Name" for the same ColumnName.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustName.ToString(),//Customer Search
                Caption = "Customer",//Customer Search
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                IsRequired = true,
                Width = 200,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            // Position 3, required like the name field.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustMobileNo.ToString(),//Customer Search
                Caption = "Mobile No",//Customer Search
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                IsRequired = true,
                Width = 200,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            // Positions 4 to 8 are optional text fields 200 wide: email, three address lines and
            // GSTN.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustEmail.ToString(),//Customer Search
                Caption = "Email",//Customer Search
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                Width = 200,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustAddress1.ToString(),//Customer Search
                Caption = "Address1",//Customer Search
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                Width = 200,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustAddress2.ToString(),//Customer Search
                Caption = "Address2",//Customer Search
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                Width = 200,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustAddress3.ToString(),//Customer Search
                Caption = "Address3",//Customer Search
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                Width = 200,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CustGSTN.ToString(),//Customer Search
                Caption = "GSTN",//Customer Search
                DataType = FDataTypes.tbText.ToString(),//Customer Search
                Width = 200,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });

            // The single header group is the whole result; the method returns right after adding
            // it.
            transFeaturesData.TransHeaderColsList.Add(thd);
            return transFeaturesData;
        }

        /// <summary>
        /// Builds a two-column product list tab with no header group, no table mappings and no
        /// ledger rules. DontRequiredDefaultRow is set and RequiredFooter is not.
        /// </summary>
        public TransFeaturesData GetSystemDefinedColumnsForAddProducts()
        {
            TransFeaturesData transFeaturesData = new TransFeaturesData(0);

            //FAddProduct
            TransBodyFeaturesData transBodyFeaturesData = new TransBodyFeaturesData(0)
            {
                TabName = "Products",
                address = FTabs.B1.ToString(),
                DontRequiredDefaultRow = 1
            };

            // Same handler check as every other body tab in this class.
            if (_iMenuItem != null)
            {
                // Table Cell Menu Items
                CustomMenuItem cmi = new CustomMenuItem(_iMenuItem, "Delete") { address = transBodyFeaturesData.address };
                transBodyFeaturesData._menuItemsList.Add(cmi);
            }

            // Position 1, read-only and typed tbProduct, with no MstTypeGroup set.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),//FAddProduct
                IsReadOnly = true,
                DataType = FDataTypes.tbProduct.ToString(),
                Width = 250,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });
             // Position 2 and the only editable column on this tab.
             transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
             {
                ColumnName = FColumnNames.Qty.ToString(),//FAddProduct
                DataType = FDataTypes.tbQty.ToString(),//FAddProduct
                Width=70,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });

            // One body tab, returned right after being added.
            transFeaturesData.TransBodyColsList.Add(transBodyFeaturesData);

            return transFeaturesData;
        }

        /// <summary>
        /// Builds an exchange layout with three parts: a header group for fetching a bill, a
        /// Products tab on FTabs.B1 carrying four ledger rules, and a Composite Products tab on
        /// FTabs.B2 with none. On the Products tab every column except Qty is read-only. Several
        /// computed-looking columns have no table mapping.
        /// </summary>
        public TransFeaturesData GetExchangeCols()
        {
            // A new TransFeaturesData whose header list gets one group and whose body list gets
            // two tabs.
            TransFeaturesData transFeaturesData = new TransFeaturesData(0);

            //Exchange
            TransHeaderFeaturesData thd = new TransHeaderFeaturesData(0)
            {
                MaxHeaderHeight = 500,
                HorizontalScrollBarVisibility = "Disabled",
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto.ToString(),
                GridLength = 100.00,
                GBName = "Exchange",//Exchange
                address = FTabs.H1.ToString(),
                ColumnDefinitions = 1,
            };

            // Position 1. DisableEnterKey is set only on this column in the whole class.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExBillNo.ToString(),//Exchange
                Caption = "Bill No",//Exchange
                DataType = FDataTypes.tbText.ToString(),//Exchange
                DisableEnterKey=true,
                Width = 150,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            // Positions 2 and 3 are the Get and Clear buttons, each 60 wide.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Get.ToString(),//Exchange
                DataType = FDataTypes.btnCaption.ToString(),//Exchange
                Width = 60,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Clear.ToString(),//Exchange
                DataType = FDataTypes.btnCaption.ToString(),//Exchange
                Width = 60,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            // Position 4. The bill date is typed tbText, not tbDate, and is read-only.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExBillDate.ToString(),//Exchange
                Caption="Bill Date",//Exchange
                DataType = FDataTypes.tbText.ToString(),//Exchange
                IsReadOnly=true,
                Width = 100,
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            // Position 5, read-only, and the only column in the class with a FontWeight of "Bold".
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExBillValue.ToString(),//Exchange
                Caption="Bill Value",//Exchange
                DataType = FDataTypes.tbMoney.ToString(),//Exchange
                IsReadOnly=true,
                Width = 100,
                FontWeight = "Bold",
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });
            // Position 6, hidden and read-only. It is the only header field in this group with a
            // table mapping, stored as FLinkedData.LinkedId.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.AgainstTransId.ToString(),//Exchange
                DataType = FDataTypes.tbText.ToString(),//Exchange
                IsReadOnly = true,
                IsHidden=true,
                Width = 100,
                TableName=FTables.FLinkedData.ToString(),//Exchange
                TableColumnName=FTableColumns.LinkedId.ToString(),//Exchange
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });

            // The header group is added before either body tab is built.
            transFeaturesData.TransHeaderColsList.Add(thd);

            // This tab sets both RequiredFooter and DontRequiredDefaultRow to 1.
            TransBodyFeaturesData transBodyFeaturesData_Products = new TransBodyFeaturesData(0)
            {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.B1.ToString(),
                DontRequiredDefaultRow = 1
            };

            // The Delete item is added to this tab only. The Composite Products tab below gets
            // none.
            if (_iMenuItem != null)
            {
                // Table Cell Menu Items
                CustomMenuItem cmi = new CustomMenuItem(_iMenuItem, "Delete") { address = transBodyFeaturesData_Products.address };
                transBodyFeaturesData_Products._menuItemsList.Add(cmi);
            }
            
            // Position 1, read-only. Its group Id is MstTypeId.A800_5 converted to Int64, and it
            // is stored as DALDEFENExProducts.ProductId.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),//Exchange
                Caption="Product",//Exchange
                DataType = FDataTypes.tbProduct.ToString(),//Exchange
                IsReadOnly=true,
                MstTypeGroup = new MstType() { Id = Convert.ToInt64( MstTypeId.A800_5)},//Exchange
                Width = 200,
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.ProductId.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
           
            // Positions 2 and 3 are read-only quantities with no table mapping.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExIssuedQty.ToString(),//Exchange
                Caption="Iss Qty",//Exchange
                DataType = FDataTypes.tbQty.ToString(),//Exchange
                Width = 80,
                IsReadOnly=true,
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExReturnQty.ToString(),//Exchange
                Caption="Ret Qty",//Exchange
                DataType = FDataTypes.tbQty.ToString(),//Exchange
                Width = 80,
                IsReadOnly = true,
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Position 4. IsReadOnly is set to false explicitly, and this is the only editable
            // column on this tab. It is required and stored as DALDEFENExProducts.Qty.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),//Exchange
                Caption="Qty",//Exchange
                DataType = FDataTypes.tbQty.ToString(),//Exchange
                Width = 70,
                IsReadOnly=false,
                IsRequired=true,//Exchange
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.Qty.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Position 5, a read-only btnCaption column named DALDEFEN. It has no Caption or
            // Width.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.DALDEFEN.ToString(),//Exchange
                DataType = FDataTypes.btnCaption.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,
                IsReadOnly=true,
                Address = transBodyFeaturesData_Products.address
            });
            // Hidden but stored as DALDEFENExProducts.NLC.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExNLC.ToString(),//Exchange
                Caption="NLC",//Exchange
                DataType = FDataTypes.tbMoney.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                IsHidden=true,//Exchange
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.NLC.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Position 7, stored as DALDEFENExProducts.Rate.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExRate.ToString(),//Exchange
                Caption="Rate",//Exchange
                DataType = FDataTypes.tbRate.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.Rate.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Position 8. ExGross has no table mapping and no formula here.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExGross.ToString(),//Exchange
                Caption="Gross",//Exchange
                DataType = FDataTypes.tbMoney.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Positions 9 to 11 are MRP, discount rate and discount, each stored in the
            // DALDEFENExProducts column of the matching name.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExMRP.ToString(),//Exchange
                Caption="MRP",//Exchange
                DataType = FDataTypes.tbMoney.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.MRP.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExDiscRate.ToString(),//Exchange
                Caption="Disc Rate",//Exchange
                DataType = FDataTypes.tbRate.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.DiscRate.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExDisc.ToString(),//Exchange
                Caption="Disc",//Exchange
                DataType = FDataTypes.tbMoney.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.Disc.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Position 12. Named ExGMD, with no table mapping.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExGMD.ToString(),//Exchange
                Caption="GMD",//Exchange
                DataType = FDataTypes.tbMoney.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Position 13, stored as DALDEFENExProducts.AV. ExAV is also the Key and credit column
            // of the first ledger rule below.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExAV.ToString(),//Exchange
                Caption="AV",//Exchange
                DataType = FDataTypes.tbMoney.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.AV.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Position 14. The CGST rate is stored; the CGST amount in the next column is not
            // mapped, yet that amount is what the CGST ledger rule credits.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExCGSTRate.ToString(),//Exchange
                Caption="CGSTRate",//Exchange
                DataType = FDataTypes.tbRate.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.CGSTRate.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });

            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExCGST.ToString(),//Exchange
                Caption="CGST",//Exchange
                DataType = FDataTypes.tbMoney.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Positions 16 and 17 follow the same pattern for SGST: a stored rate and an unmapped
            // amount.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExSGSTRate.ToString(),//Exchange
                Caption="SGSTRate",//Exchange
                DataType = FDataTypes.tbRate.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.SGSTRate.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExSGST.ToString(),//Exchange
                Caption="SGST",//Exchange
                DataType = FDataTypes.tbMoney.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Position 18. Both IGST columns are hidden, but the rate is still stored and the
            // amount still feeds the IGST ledger rule.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExIGSTRate.ToString(),//Exchange
                Caption="IGSTRate",//Exchange
                DataType = FDataTypes.tbRate.ToString(),//Exchange
                Width = 100,
                IsHidden=true,
                IsReadOnly=true,
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.IGSTRate.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExIGST.ToString(),//Exchange
                Caption="IGST",//Exchange
                DataType = FDataTypes.tbMoney.ToString(),//Exchange
                IsHidden=true,//Exchange
                Width = 100,
                IsReadOnly=true,
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Position 20. ExNet is read-only with no table mapping or formula.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExNet.ToString(),//Exchange
                Caption="Net",//Exchange
                DataType = FDataTypes.tbMoney.ToString(),//Exchange
                Width = 100,
                IsReadOnly=true,
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Position 21, read-only text with no table mapping.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Barcodes.ToString(),//Exchange
                Caption="Barcodes",//Exchange
                DataType = FDataTypes.tbText.ToString(),//Exchange
                Width = 150,
                IsReadOnly=true,
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                Address = transBodyFeaturesData_Products.address
            });
            // Position 22. Stored as DALDEFENExProducts.Narration, but read-only like the columns
            // before it.
            transBodyFeaturesData_Products.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.ExNarration.ToString(),//Exchange
                Caption="Narration",//Exchange
                DataType = FDataTypes.tbText.ToString(),//Exchange
                Width = 100,
                TableName = FTables.DALDEFENExProducts.ToString(),//Exchange
                TableColumnName = FTableColumns.Narration.ToString(),//Exchange
                Position = transBodyFeaturesData_Products.bodyColsList.Count() + 1,//Exchange
                IsReadOnly=true,
                Address = transBodyFeaturesData_Products.address
            });

            //Exchange
            FTransLedgerData tldAV = new FTransLedgerData(0)
            {
                Key = FColumnNames.ExAV.ToString(),//Exchange
                Date = FColumnNames.Date.ToString(),

                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.Party.ToString(),

                ContraAccountId = FColumnNames.ExSalesAccount.ToString(),//Exchange

                Credit = FColumnNames.ExAV.ToString(),//Exchange
                CreditTabName = FTabs.B1.ToString(),
                TabId = "3",
                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),
            };
            // The AV rule credits ExAV from FTabs.B1 with Party as account and ExSalesAccount as
            // contra. Unlike the three tax rules, it sets no ContraAccountIdTabName.
            // ExSalesAccount, CGSTAccount, SGSTAccount and IGSTAccount are not columns of this
            // layout. All four exchange rules use the literal TabId "3", not a LedgerTabIds
            // member.
            transBodyFeaturesData_Products._screenLevelLedgerList.Add(tldAV);

            //Exchange
            FTransLedgerData tldCGST = new FTransLedgerData(0)
            {
                Key = FColumnNames.ExCGST.ToString(),//Exchange
                Date = FColumnNames.Date.ToString(),

                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.Party.ToString(),

                ContraAccountId = FColumnNames.CGSTAccount.ToString(),//Exchange
                ContraAccountIdTabName = FTabs.B1.ToString(),

                Credit = FColumnNames.ExCGST.ToString(),//Exchange
                CreditTabName = FTabs.B1.ToString(),

                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),

                TabId = "3",
            };
            // The CGST rule credits ExCGST with contra CGSTAccount on FTabs.B1.
            transBodyFeaturesData_Products._screenLevelLedgerList.Add(tldCGST);

            //Exchange
            FTransLedgerData tldSGST = new FTransLedgerData(0)
            {
                Key = FColumnNames.ExSGST.ToString(),//Exchange
                Date = FColumnNames.Date.ToString(),

                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.Party.ToString(),

                ContraAccountId = FColumnNames.SGSTAccount.ToString(),//Exchange
                ContraAccountIdTabName = FTabs.B1.ToString(),

                Credit = FColumnNames.ExSGST.ToString(),//Exchange
                CreditTabName = FTabs.B1.ToString(),

                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),

                TabId = "3",
            };
            // The SGST rule follows the CGST one with ExSGST and SGSTAccount.
            transBodyFeaturesData_Products._screenLevelLedgerList.Add(tldSGST);

            //Exchange
            FTransLedgerData tldIGST = new FTransLedgerData(0)
            {
                Key = FColumnNames.ExIGST.ToString(),//Exchange
                Date = FColumnNames.Date.ToString(),

                BranchId = FColumnNames.Branch.ToString(),
                AccountId = FColumnNames.Party.ToString(),

                ContraAccountId = FColumnNames.IGSTAccount.ToString(),//Exchange
                ContraAccountIdTabName = FTabs.B1.ToString(),

                Credit = FColumnNames.ExIGST.ToString(),//Exchange
                CreditTabName = FTabs.B1.ToString(),
                Narration = FColumnNames.Narration.ToString(),
                NarrationTabName = FTabs.B1.ToString(),
                TabId = "3",
            };
            // The IGST rule completes the four, in the order AV, CGST, SGST, IGST. All of them
            // credit, and none sets Debit.
            transBodyFeaturesData_Products._screenLevelLedgerList.Add(tldIGST);

            // The Products tab is added first, so it comes before Composite Products in
            // TransBodyColsList.
            transFeaturesData.TransBodyColsList.Add(transBodyFeaturesData_Products);

            //Exchange
            TransBodyFeaturesData transBodyFeaturesData_CompositeProducts = new TransBodyFeaturesData(0)
            {
                TabName = "Composite Products",
                RequiredFooter = 1,
                address = FTabs.B2.ToString(),
                DontRequiredDefaultRow = 1
            };
            
            // This tab lives on FTabs.B2 and gets no Delete menu item. Its Position values restart
            // at 1 because they count this tab's own list, and all five of its columns are
            // read-only.
            transBodyFeaturesData_CompositeProducts.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Product.ToString(),//Exchange
                Caption="Product",//Exchange
                DataType = FDataTypes.tbProduct.ToString(),//Exchange
                IsReadOnly=true,
                Width = 200,
                Position = transBodyFeaturesData_CompositeProducts.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData_CompositeProducts.address
            });
            // Position 2, a second read-only tbProduct column.
            transBodyFeaturesData_CompositeProducts.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.CompositeProduct.ToString(),//Exchange
                Caption="Composite Product",//Exchange
                DataType = FDataTypes.tbProduct.ToString(),//Exchange
                IsReadOnly=true,
                Width = 200,
                Position = transBodyFeaturesData_CompositeProducts.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData_CompositeProducts.address
            });
            // Position 3, read-only quantity with no table mapping.
            transBodyFeaturesData_CompositeProducts.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Qty.ToString(),//Exchange
                Caption="Qty",//Exchange
                DataType = FDataTypes.tbQty.ToString(),//Exchange
                Width = 60,
                IsReadOnly=true,
                Position = transBodyFeaturesData_CompositeProducts.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData_CompositeProducts.address
            });
            // Position 4, a visible barcode text column 250 wide.
            transBodyFeaturesData_CompositeProducts.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Barcodes.ToString(),//Exchange
                Caption="Barcodes",//Exchange
                DataType = FDataTypes.tbText.ToString(),//Exchange
                IsReadOnly=true,
                Width = 250,
                Position = transBodyFeaturesData_CompositeProducts.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData_CompositeProducts.address
            });
            // Position 5. It is hidden and its DataType is the literal "String", not a value taken
            // from FDataTypes like every other column here.
            transBodyFeaturesData_CompositeProducts.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BarcodesList.ToString(),//Exchange
                DataType = "String",
                IsHidden=true,
                IsReadOnly=true,
                Width = 250,
                Position = transBodyFeaturesData_CompositeProducts.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData_CompositeProducts.address
            });

            // Two body tabs and one header group make up the result.
            transFeaturesData.TransBodyColsList.Add(transBodyFeaturesData_CompositeProducts);

            // Returns the layout with ledger rules only on the Products tab.
            return transFeaturesData;
        }

        /// <summary>
        /// Builds a bill adjustment layout: a header group with one Auto Adjust checkbox and a
        /// nine-column body tab. No column has a table mapping and no ledger rules are added. Only
        /// the Adjust checkbox and the Amount Adjust column are editable.
        /// </summary>
        public TransFeaturesData GetBillsAdjustmentCols()
        {
            // A new TransFeaturesData with one header group and one body tab added below.
            TransFeaturesData transFeaturesData = new TransFeaturesData(0);

            //Bills Adjustments
            TransHeaderFeaturesData thd = new TransHeaderFeaturesData(0)
            {
                MaxHeaderHeight = 500,
                GridLength = 100.00,
                GBName = "Bills Adjustments",//Bills Adjustments
                address = FTabs.H1.ToString(),
                ColumnDefinitions = 1,
            };

            // The header's only field, position 1, typed tbCheckBox with no Width.
            thd.headerColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAAutoAdjust.ToString(),//Bills Adjustments
                Caption = "Auto Adjust",//Bills Adjustments
                DataType = FDataTypes.tbCheckBox.ToString(),//Bills Adjustments
                Position = thd.headerColsList.Count() + 1,
                Address = thd.address
            });

            // The header group is added before the body tab is built.
            transFeaturesData.TransHeaderColsList.Add(thd);

            //FBillAdjustment
            TransBodyFeaturesData transBodyFeaturesData = new TransBodyFeaturesData(0)
            {
                TabName = "Products",
                RequiredFooter = 1,
                address = FTabs.B1.ToString(),
                DontRequiredDefaultRow = 1
            };

            // The Delete item follows the same pattern as the other body tabs.
            if (_iMenuItem != null)
            {
                // Table Cell Menu Items
                CustomMenuItem cmi = new CustomMenuItem(_iMenuItem, "Delete") { address = transBodyFeaturesData.address };
                transBodyFeaturesData._menuItemsList.Add(cmi);
            }

            // Position 1, hidden and read-only, typed tbText.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAPendingId.ToString(),//FBillAdjustment
                Caption = "PendingId",//FBillAdjustment
                DataType = FDataTypes.tbText.ToString(),//FBillAdjustment
                IsHidden=true,
                IsReadOnly=true,
                Width = 100,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });
            // Positions 2 to 5 are read-only text. The dates here are tbText, not tbDate.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BADate.ToString(),//FBillAdjustment
                Caption = "Date",//FBillAdjustment
                DataType = FDataTypes.tbText.ToString(),//FBillAdjustment
                IsReadOnly=true,
                Width = 100,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAVoucherNo.ToString(),//FBillAdjustment
                Caption = "Voucher No" ,//FBillAdjustment
                DataType = FDataTypes.tbText.ToString(),//FBillAdjustment
                IsReadOnly=true,
                Width = 90,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BARefBillNo.ToString(),//FBillAdjustment
                Caption = "Ref Bill No" ,//FBillAdjustment
                DataType = FDataTypes.tbText.ToString(),//FBillAdjustment
                IsReadOnly=true,
                Width = 100,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BARefBillDate.ToString(),//FBillAdjustment
                Caption = "Ref Bill Date" ,//FBillAdjustment
                DataType = FDataTypes.tbText.ToString(),//FBillAdjustment
                IsReadOnly=true,
                Width = 100,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });
            // Positions 6 and 7 are read-only money amounts for the pending and balance values.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAPendingRaised.ToString(),//FBillAdjustment
                Caption = "Pending Raised" ,//FBillAdjustment
                DataType = FDataTypes.tbMoney.ToString(),//FBillAdjustment
                IsReadOnly=true,
                Width = 100,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BABalance.ToString(),//FBillAdjustment
                Caption = "Balance" ,//FBillAdjustment
                DataType = FDataTypes.tbMoney.ToString(),//FBillAdjustment
                IsReadOnly=true,
                Width = 100,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });
            // Position 8, the only per-row checkbox in this class, 60 wide.
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAAdjust.ToString(),//FBillAdjustment
                Caption = "Adjust" ,//FBillAdjustment
                DataType = FDataTypes.tbCheckBox.ToString(),//FBillAdjustment
                Width = 60,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });
            // Position 9, the editable adjustment amount, shown as "Amount Adjust".
            transBodyFeaturesData.bodyColsList.Add(new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.BAAdjustments.ToString(),//FBillAdjustment
                Caption = "Amount Adjust",
                DataType = FDataTypes.tbMoney.ToString(),//FBillAdjustment
                Width = 100,
                Position = transBodyFeaturesData.bodyColsList.Count() + 1,
                Address = transBodyFeaturesData.address
            });

            // The body tab is added after all nine columns are in place.
            transFeaturesData.TransBodyColsList.Add(transBodyFeaturesData);

            // Returns the header group and the one body tab together.
            return transFeaturesData;
        }
    }
}
