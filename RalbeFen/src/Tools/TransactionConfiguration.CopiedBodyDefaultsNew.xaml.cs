/*
 * Builds the rows of the body-column settings grid by merging saved XML body settings with live
 * grid columns that the XML does not mention, then orders the rows by RNoPosition and binds them.
 * It also copies email settings from XML into newEmailData. It clears both settings grids when the
 * transaction selection changes. When text is typed into a default-value combo box, it forwards
 * the keystroke to a ch method, using a type group and MasterType chosen from the bound row's
 * TypeId. The methods share the class fields bodyData, screenConfigBodyDataSource, newEmailData,
 * hData and ch, and write their results into those fields and into the grids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using PrivoLia;
using System.Windows.Markup;
using GarlaRex.Helpers;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration : UserControl
    {
        /// <summary>
        /// Every child of every Body element becomes one row and must carry ColumnName, Caption,
        /// DesignWidth, Width, IsHidden, IsReadOnly, IsRequired and RNoPosition, because reading
        /// .Value on an absent attribute throws NullReferenceException. Each column in list whose
        /// Header matches no saved ColumnName then gets a default row. The combined rows are sorted
        /// by RNoPosition into screenConfigBodyDataSource and bound to dgBodyConfig.
        /// </summary>
        void BindingDataGridWithBodyXEleUnmatchedDefaultValuesNew(XElement xElement, List<DataGridColumn> list)
        {
            ObservableCollection<TransactionConfigurationBodyData> allDataCollection = new ObservableCollection<TransactionConfigurationBodyData>();
            // Collects the ColumnName of each saved row, so that a live column with the same
            // header is not added a second time.
            List<string> existingList = new List<string>();
            foreach (XElement xE in xElement.Elements())
            {
                // XName.ToString includes any namespace, as in "{ns}Body", so only a Body element
                // with no namespace matches here.
                if (xE.Name.ToString() == "Body")
                {
                    foreach (XElement xEBody in xE.Elements())
                    {
                        // bodyData is a class field that is reassigned for each element, so after
                        // the loop it still refers to the last saved row.
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = xEBody.Attribute("ColumnName").Value;
                        bodyData.Caption = (xEBody.Attribute("Caption").Value);
                        bodyData.DesignWidth = Convert.ToInt32(xEBody.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(xEBody.Attribute("Width").Value);
                        // The flags are stored as integers: "1" (or any non-zero number) gives
                        // true and "0" gives false, while text such as "true" throws
                        // FormatException in Convert.ToInt32.
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(xEBody.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(xEBody.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(xEBody.Attribute("IsRequired").Value));
                        // RNoPosition decides where this row appears once the rows are sorted at
                        // the end of the method.
                        bodyData.RNoPosition = Convert.ToInt32(Convert.ToInt32(xEBody.Attribute("RNoPosition").Value));
                        // ConfigTypeId is optional; when it is absent, the row keeps whatever
                        // value the constructor gave it.
                        if (xEBody.Attribute("ConfigTypeId") != null)
                        {
                            bodyData.ConfigTypeId = Convert.ToInt32(xEBody.Attribute("ConfigTypeId").Value);
                        }
                        allDataCollection.Add(bodyData);
                        existingList.Add(bodyData.ColumnName);
                    }
                }

            }
            // The query is lazy, so it runs only in the loop below, after existingList is
            // complete. Contains<object> compares with object equality: a string Header matches by
            // its text, while a non-string Header never matches, so that column is always added.
            var unmatchedList = list.Where(colName => !existingList.Contains<object>(colName.Header));

            // Five column types get the same treatment; a column of any other type adds no row.
            foreach (DataGridColumn dgc in unmatchedList)
            {
                if (dgc is EntryDataGridTextColumn)
                {
                    // The condition holds only for ConfigTypeId 5, 6 or 7. For example, 6 gives a
                    // hidden row and 4 gives a visible row.
                    if ((((EntryDataGridTextColumn)dgc).ConfigTypeId >= 5
                    && ((EntryDataGridTextColumn)dgc).ConfigTypeId < 7)
                        || 
                        ((EntryDataGridTextColumn)dgc).ConfigTypeId == 7)
                    {
                        // Rows for types 5 to 7 are added hidden, with Caption and DesignWidth
                        // left unset. Convert.ToInt32 on the double width rounds half to even, so
                        // 120.5 becomes 120; an Auto width has Value 1.0 and becomes 1.
                        allDataCollection.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridTextColumn)dgc).ConfigTypeId,
                            ColumnName = dgc.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTextColumn)dgc).Width.Value),
                            RNoPosition = ((EntryDataGridTextColumn)dgc).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        // A visible default row copies the column's current width into both Width
                        // and DesignWidth; IsReadOnly, IsRequired and Caption keep their
                        // constructed values.
                        allDataCollection.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dgc.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTextColumn)dgc).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridTextColumn)dgc).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)dgc).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)dgc).RNoPosition
                        });
                    }
                }
                else if (dgc is EntryDataGridTemplateColumn)
                {
                    // Template columns follow the same ConfigTypeId 5 to 7 rule as text columns.
                    if ((((EntryDataGridTemplateColumn)dgc).ConfigTypeId >= 5
                    && ((EntryDataGridTemplateColumn)dgc).ConfigTypeId < 7)
                        || 
                        ((EntryDataGridTemplateColumn)dgc).ConfigTypeId == 7)
                    {
                        allDataCollection.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridTemplateColumn)dgc).ConfigTypeId,
                            ColumnName = dgc.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTemplateColumn)dgc).Width.Value),
                            RNoPosition = ((EntryDataGridTemplateColumn)dgc).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        allDataCollection.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dgc.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTemplateColumn)dgc).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridTemplateColumn)dgc).Width.Value),
                            ConfigTypeId = ((EntryDataGridTemplateColumn)dgc as EntryDataGridTemplateColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTemplateColumn)dgc).RNoPosition
                        });
                    }
                }
                else if (dgc is EntryDataGridComboBoxColumn)
                {
                    // Combo box columns follow the same ConfigTypeId 5 to 7 rule.
                    if ((((EntryDataGridComboBoxColumn)dgc).ConfigTypeId >= 5
                    && ((EntryDataGridComboBoxColumn)dgc).ConfigTypeId < 7)
                        || 
                        ((EntryDataGridComboBoxColumn)dgc).ConfigTypeId == 7)
                    {
                        allDataCollection.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridComboBoxColumn)dgc).ConfigTypeId,
                            ColumnName = dgc.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgc).Width.Value),
                            RNoPosition = ((EntryDataGridComboBoxColumn)dgc).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        allDataCollection.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dgc.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgc).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgc).Width.Value),
                            ConfigTypeId = ((EntryDataGridComboBoxColumn)dgc as EntryDataGridComboBoxColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridComboBoxColumn)dgc).RNoPosition
                        });
                    }
                }
                else if (dgc is EntryDataGridCheckBoxColumn)
                {
                    // Check box columns follow the same ConfigTypeId 5 to 7 rule.
                    if ((((EntryDataGridCheckBoxColumn)dgc).ConfigTypeId >= 5
                    && ((EntryDataGridCheckBoxColumn)dgc).ConfigTypeId < 7)
                        || 
                        ((EntryDataGridCheckBoxColumn)dgc).ConfigTypeId == 7)
                    {
                        allDataCollection.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridCheckBoxColumn)dgc).ConfigTypeId,
                            ColumnName = dgc.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridCheckBoxColumn)dgc).Width.Value),
                            RNoPosition = ((EntryDataGridCheckBoxColumn)dgc).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        allDataCollection.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dgc.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridCheckBoxColumn)dgc).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridCheckBoxColumn)dgc).Width.Value),
                            ConfigTypeId = ((EntryDataGridCheckBoxColumn)dgc).ConfigTypeId,
                            RNoPosition = ((EntryDataGridCheckBoxColumn)dgc).RNoPosition
                        });
                    }
                }
                else if (dgc is EntryDataGridMultiTextColumn)
                {
                    // Multi-text columns follow the same ConfigTypeId 5 to 7 rule.
                    if ((((EntryDataGridMultiTextColumn)dgc).ConfigTypeId >= 5
                    && ((EntryDataGridMultiTextColumn)dgc).ConfigTypeId < 7)
                        || 
                        ((EntryDataGridMultiTextColumn)dgc).ConfigTypeId == 7)
                    {
                        allDataCollection.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridMultiTextColumn)dgc).ConfigTypeId,
                            ColumnName = dgc.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridMultiTextColumn)dgc).Width.Value),
                            RNoPosition = ((EntryDataGridMultiTextColumn)dgc).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        allDataCollection.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dgc.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridMultiTextColumn)dgc).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridMultiTextColumn)dgc).Width.Value),
                            ConfigTypeId = ((EntryDataGridMultiTextColumn)dgc).ConfigTypeId,
                            RNoPosition = ((EntryDataGridMultiTextColumn)dgc).RNoPosition
                        });
                    }
                }
            }
            // LINQ orderby is a stable sort, so rows with equal RNoPosition keep the order they
            // were added in. For example, a saved row at position 3 stays ahead of a new column at
            // position 3. The field is replaced by a new collection, so any code still holding the
            // old collection will not see these rows.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>(
                  (from x in allDataCollection
                   orderby x.RNoPosition
                   select x).ToList()
                   );
            // Binding the new collection replaces whatever dgBodyConfig showed before.
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }
        /// <summary>
        /// Only attributes that are present overwrite newEmailData, so missing ones keep their
        /// earlier values. If EmailConfiguration has several children, later children overwrite
        /// earlier ones attribute by attribute. newEmailData must already be set, or the first
        /// assignment throws.
        /// </summary>
        void FillingEmailConfigurationValuesNew(XElement xElement)
        {
            foreach (XElement xE in xElement.Elements())
            {
                if (xE.Name.ToString() == "EmailConfiguration")
                {
                    foreach (XElement xEBody in xE.Elements())
                    {
                        if (xEBody.Attribute("ToEmail") != null)
                            newEmailData.To = xEBody.Attribute("ToEmail").Value;
                        if (xEBody.Attribute("Cc") != null)
                            newEmailData.Cc = xEBody.Attribute("Cc").Value;
                        if (xEBody.Attribute("Bcc") != null)
                            newEmailData.Bcc = xEBody.Attribute("Bcc").Value;
                        if (xEBody.Attribute("Subject") != null)
                            newEmailData.Subject = xEBody.Attribute("Subject").Value;
                        if (xEBody.Attribute("Body") != null)
                            newEmailData.Body = xEBody.Attribute("Body").Value;
                    }
                }
            }
        }
        private void comboTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The grids are cleared only while the combo is enabled, so selection changes made
            // while it is disabled leave the loaded settings in place.
            if (comboTransaction.IsEnabled)
            {
                // Setting both sources to null empties the grids, so the settings of the previous
                // transaction are not shown for the new one.
                dgHeaderConfig.ItemsSource = null;
                dgBodyConfig.ItemsSource = null;
                // A positive BaseMenuItemId hides the Save As button. Nothing in this method makes
                // it visible again.
                if (hData.Transaction.BaseMenuItemId > 0)
                {
                    btnSaveAs.Visibility = Visibility.Collapsed;
                }
            }
        }
        private void btnOptions_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The handler acts only when the sender is a ComboBox whose DataContext is a
        /// TransactionConfigurationBodyData; otherwise the keystroke passes through untouched. The
        /// TypeId checks run in order and the first match wins. A TypeId of 1102 or more that
        /// matches no earlier branch does nothing.
        /// </summary>
        private void newdgCACBDefaultValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                TransactionConfigurationBodyData dg = combo.DataContext as TransactionConfigurationBodyData;
                if (dg != null)
                {
                    if (dg.TypeId == (int)MstTypeId.CustomerAccounts)
                    {
                        // Each branch passes a type or group, the row's CommonMstList and a
                        // MasterType to ch.comboCommonMstPreviewTextInput. A new MstTypeGroup is
                        // created on every keystroke.
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == (int)MstTypeId.Parties)
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == (int)MstTypeId.NonPartiesAccounts)
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == (int)MstTypeId.TaxAccounts)
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().TaxAccountsGroup, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == (int)MstTypeId.PartyAccountsWithCashBankODAccounts)
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == (int)MstTypeId.CashBankODAccounts)
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == (int)MstTypeId.Additionaltaxmst)
                    {
                        // Additionaltaxmst passes the single type Mst_Common with
                        // MasterType.AdditionalTaxes, unlike most branches here, which pass a
                        // group of account types with MasterType.Accounts.
                        ch.comboCommonMstPreviewTextInput(MstTypeId.Mst_Common, sender as ComboBox, e, dg.CommonMstList, MasterType.AdditionalTaxes);
                    }
                    else if (dg.TypeId == (int)MstTypeId.AdditionalTaxesWithLedger)
                    {
                        // AdditionalTaxesWithLedger passes the incomes accounts group rather than
                        // an additional-tax type.
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().IncomesAccountsGroup, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == 17)
                    {
                        // The numeric ids 17, 18 and 19 are compared as literals and are mapped to
                        // Location, Department and Mst_Common respectively.
                        ch.comboCommonMstPreviewTextInput(MstTypeId.Location, sender as ComboBox, e, dg.CommonMstList, MasterType.Default);
                    }
                    else if (dg.TypeId == 18)
                    {
                        ch.comboCommonMstPreviewTextInput(MstTypeId.Department, sender as ComboBox, e, dg.CommonMstList, MasterType.Default);
                    }
                    else if (dg.TypeId == 19)
                    {
                        ch.comboCommonMstPreviewTextInput(MstTypeId.Mst_Common, sender as ComboBox, e, dg.CommonMstList, MasterType.Additional);
                    }
                    else if (dg.TypeId == (int)MstTypeId.PartyAccountsWithCashBankODAccountsWithDNCN)
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == (int)MstTypeId.SupplierAccountsWithCashBankODAccountsWithDNCN)
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == (int)MstTypeId.BankODAssetAccounts)
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().BankODAssetsAccountsGroup, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == (int)MstTypeId.ControlAccounts)
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().ControlAccountsGroup, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == (int)MstTypeId.PurchaseAccountsWithInventory)
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, sender as ComboBox, e, dg.CommonMstList, MasterType.Accounts);
                    }
                    else if (dg.TypeId == (int)MstTypeId.BillSundryStudents)
                    {
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().StudentsGroup, sender as ComboBox, e, dg.CommonMstList, MasterType.BillSundryStudents);
                    }
                    else if (dg.TypeId == 60)
                    {
                        // Id 60 passes the single type BillSundryWithLedger with
                        // MasterType.BillSundryStudents.
                        ch.comboCommonMstPreviewTextInput(MstTypeId.BillSundryWithLedger, sender as ComboBox, e, dg.CommonMstList, MasterType.BillSundryStudents);
                    }
                    else if (dg.TypeId < 1102)
                    {
                        // new MstTypeId() is the enum's zero value, and it is what gets passed on
                        // when no member equals TypeId.
                        MstTypeId type = new MstTypeId();
                        // A linear search turns the integer TypeId back into an enum member. The
                        // break keeps the first member in Enum.GetValues order when several
                        // members share a value.
                        foreach (MstTypeId value in Enum.GetValues(typeof(MstTypeId)))
                        {
                            if (Convert.ToInt32(value) == dg.TypeId)
                            {
                                type = value;
                                break;
                            }
                        }
                        // This fallback calls a different ch method, which receives the combo
                        // itself together with the resolved type.
                        ch.CustomerAccountsCommonMstFields_PreviewTextInput(combo, e, dg.CommonMstList, type);
                    }
                }
            }
        }
    }
}
