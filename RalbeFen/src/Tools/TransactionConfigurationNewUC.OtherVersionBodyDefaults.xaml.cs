/*
 * Builds the rows that describe body grid columns and fills lookup lists that depend on rows
 * chosen in the header configuration. The two lookup helpers take the first header row of a given
 * TypeId, read from screenConfigHeaderDataSource or from a passed list when that source is empty,
 * and load storage bins or parties through ch. The two body-binding methods rebuild
 * screenConfigBodyDataSource, either by appending formula columns or by merging saved XML rows
 * with live grid columns. Each then sorts the rows by RNoPosition and rebinds dgBodyConfig, and
 * both overwrite the shared bodyData field for every row they create. Changing the selection in
 * comboTransaction while it is enabled empties both grids.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransactionConfigurationNewUC.xaml
    /// </summary>
    public partial class TransactionConfigurationNewUC : UserControl
    {
        #region "HELPER METHODS"

        /// <summary>
        /// Sets toStorageBinsList from the first row whose TypeId is ToLocationType.
        /// screenConfigHeaderDataSource wins whenever it holds any rows, and localDataSource is
        /// read only when that source is null or empty. If the chosen source has no such row, or
        /// the row's CommonMst is null or has an Id of 0 or less, toStorageBinsList keeps whatever
        /// value it already had.
        /// </summary>
        private void GetToStorageBinsListForTheSelectedLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                // Only the first match is used; any later to-location rows are ignored.
                List<TransactionConfigurationBodyData> toLocationList = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals((int)MstTypeGroup.ToLocationType)).ToList();
                if (toLocationList != null && toLocationList.Count > 0)
                {
                    if (toLocationList[0].CommonMst != null && toLocationList[0].CommonMst.Id > 0)
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(toLocationList[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                // Same lookup against the caller's list: with the header source empty and a local
                // to-location row whose CommonMst.Id is 7, the bins for id 7 are loaded.
                List<TransactionConfigurationBodyData> toLocationList = localDataSource.Where(x => x.TypeId.Equals((int)MstTypeGroup.ToLocationType)).ToList();
                if (toLocationList != null && toLocationList.Count > 0)
                {
                    if (toLocationList[0].CommonMst != null && toLocationList[0].CommonMst.Id > 0)
                        toStorageBinsList = ch.GetStorageBinsListToARequiredBranchAndLocation(toLocationList[0].CommonMst.Id);
                }
            }
        }

        /// <summary>
        /// Sets partyList from the first RetailGSTBranchType row, with the same source priority as
        /// the storage-bin helper. Here the whole CommonMst of that row is passed to ch, together
        /// with the SupplierAccountsWithCashBankODAccounts value of a new MstTypeGroup and
        /// Account_Master. No branch row, a null CommonMst or an Id of 0 or less leaves partyList
        /// unchanged.
        /// </summary>
        private void GetPartyListForSelectedBranch(List<TransactionConfigurationBodyData> localDataSource)
        {
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                List<TransactionConfigurationBodyData> branchList = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals((int)MstTypeGroup.RetailGSTBranchType)).ToList();
                if (branchList != null && branchList.Count > 0)
                {
                    if (branchList[0].CommonMst != null && branchList[0].CommonMst.Id > 0)
                        partyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Account_Master, branchList[0].CommonMst);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                // Reached only when the header source is null or empty; a non-empty header source
                // without a branch row never falls through to this list.
                List<TransactionConfigurationBodyData> branchList = localDataSource.Where(x => x.TypeId.Equals((int)MstTypeGroup.RetailGSTBranchType)).ToList();
                if (branchList != null && branchList.Count > 0)
                {
                    if (branchList[0].CommonMst != null && branchList[0].CommonMst.Id > 0)
                        partyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Account_Master, branchList[0].CommonMst);
                }
            }
        }

        /// <summary>
        /// Appends one row per child of a FormulaColumn element and rebinds the grid. An element
        /// with any other name makes the call do nothing. Each child needs ColumnName and Caption
        /// attributes, because .Value on a missing attribute throws NullReferenceException.
        /// ConfigTypeId and ComboTypeId are optional but must parse as integers when present.
        /// </summary>
        private void BindingDataGridWithBodyFormulaColumns(XElement xElement)
        {
            if (xElement.Name.ToString() == "FormulaColumn")
            {
                foreach (XElement element in xElement.Elements())
                {
                    // bodyData is a field, so after the loop it still refers to the last row
                    // added.
                    bodyData = new TransactionConfigurationBodyData();
                    bodyData.ColumnName = element.Attribute("ColumnName").Value;
                    bodyData.Caption = element.Attribute("Caption").Value;
                    bodyData.Width = 150;
                    // The binding member is the column name itself, so the child's ColumnName must
                    // match a member the grid can bind to.
                    bodyData.BindingMember = element.Attribute("ColumnName").Value;
                    bodyData.CType = "FC";
                    // The position is the row count before this add, which places each new row
                    // after the existing ones: with 5 rows present, three children get 5, 6 and 7
                    // in document order.
                    bodyData.RNoPosition = screenConfigBodyDataSource.Count;
                    if (element.Attribute("ConfigTypeId") != null)
                    {
                        bodyData.ConfigTypeId = Convert.ToInt32(element.Attribute("ConfigTypeId").Value);
                    }
                    if (element.Attribute("ComboTypeId") != null)
                    {
                        bodyData.ComboTypeId = Convert.ToInt32(element.Attribute("ComboTypeId").Value);
                    }
                    screenConfigBodyDataSource.Add(bodyData);
                }
                // Sorting produces a new collection instance, so the field is replaced and the
                // grid has to be pointed at the new instance on the next line.
                screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>(screenConfigBodyDataSource.OrderBy(x => x.RNoPosition));
                dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
            }
        }

        /// <summary>
        /// Rebuilds the body rows from saved XML plus any grid columns the XML does not name. Rows
        /// come first from every child of each Body element. Then each column in list whose header
        /// matches none of those names gets a default row. The merged rows are sorted by
        /// RNoPosition, renumbered around formula rows, sorted again and bound to dgBodyConfig.
        /// </summary>
        private void BindingDataGridWithBodyXEleUnmatchedDefaultValuesNew(XElement xElement, List<DataGridColumn> list)
        {
            ObservableCollection<TransactionConfigurationBodyData> localScreenConfigurationBodyData = new ObservableCollection<TransactionConfigurationBodyData>();
            // Collects the column names read from the XML, so the grid columns can later be
            // matched against them by header.
            List<string> existingList = new List<string>();

            foreach (XElement xml in xElement.Elements())
            {
                // Only Body children are read; sibling elements of any other name are skipped.
                if (xml.Name.ToString() == "Body")
                {
                    foreach (XElement element in xml.Elements())
                    {
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = element.Attribute("ColumnName").Value;
                        // GroupValue is a comma-separated list, and each entry becomes one
                        // SectionSelectionCommonMstData in SelectedAccountGroupsList, in list
                        // order.
                        if (element.Attribute("GroupValue") != null)
                        {
                            if (!string.IsNullOrEmpty(element.Attribute("GroupValue").Value))
                            {
                                string[] accGroupMstIdsArray = element.Attribute("GroupValue").Value.Split(',');
                                if (accGroupMstIdsArray != null && accGroupMstIdsArray.Count() > 0)
                                {
                                    foreach (string str in accGroupMstIdsArray)
                                    {
                                        CommonMstData singleRowData = lh.GetMasterDataFromDataBaseUsingMstId(str);
                                        long aggMstId = 0;
                                        // Each entry is first looked up through lh, then patched
                                        // by how it parses. For "12,Cash": "12" parses and is
                                        // below 1000, so Id becomes 12 while the name stays from
                                        // the lookup. "Cash" fails to parse, so it is stored with
                                        // Id 0 and the name Cash.
                                        if (!long.TryParse(str, out aggMstId))
                                        {
                                            // A failed TryParse sets aggMstId to 0, so every
                                            // non-numeric entry reaches this branch.
                                            if (aggMstId == 0)
                                            {
                                                singleRowData.Id = 0;
                                                singleRowData.Name = str;
                                            }
                                        }
                                        else if (aggMstId < 1000)
                                        {
                                            // Numeric entries of 1000 or more skip this step and
                                            // keep the Id returned by the lookup.
                                            singleRowData.Id = aggMstId;
                                        }
                                        SectionSelectionCommonMstData ssData = new SectionSelectionCommonMstData(singleRowData.Id, singleRowData.Name);
                                        bodyData.SelectedAccountGroupsList.Add(ssData);
                                    }
                                }
                            }
                        }
                        // Caption, DesignWidth, Width, IsHidden, IsReadOnly, IsRequired and
                        // RNoPosition are all required. The three flags are stored as integers,
                        // and any nonzero value means true: "1" gives true and "0" gives false.
                        // Text such as "true" throws FormatException in Convert.ToInt32.
                        bodyData.Caption = element.Attribute("Caption").Value;
                        bodyData.DesignWidth = Convert.ToInt32(element.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(element.Attribute("Width").Value);
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsRequired").Value));
                        // The saved position decides where this row lands when the merged list is
                        // sorted below.
                        bodyData.RNoPosition = Convert.ToInt32(Convert.ToInt32(element.Attribute("RNoPosition").Value));
                        if (element.Attribute("BindingMember") != null)
                        {
                            bodyData.BindingMember = element.Attribute("BindingMember").Value;
                        }
                        if (element.Attribute("ConfigTypeId") != null)
                        {
                            bodyData.ConfigTypeId = Convert.ToInt32(element.Attribute("ConfigTypeId").Value);
                        }
                        if (element.Attribute("ComboTypeId") != null)
                        {
                            bodyData.ComboTypeId = Convert.ToInt32(element.Attribute("ComboTypeId").Value);
                        }
                        if (element.Attribute("ColumnTypeId") != null)
                        {
                            bodyData.ColumnTypeId = Convert.ToInt32(element.Attribute("ColumnTypeId").Value);
                        }
                        // FormulaData and BndMemDataTypeData children are kept on the row. They
                        // are also copied into control-level lists, which are not cleared here, so
                        // repeated calls keep adding to them.
                        if (element.HasElements)
                        {
                            bodyData.FormulaXElementList = element.Elements("FormulaData").ToList();
                            bodyData.ColumnTypeXElementList = element.Elements("BndMemDataTypeData").ToList();
                            foreach (XElement xElement2 in element.Elements())
                            {
                                if (xElement2.Name == "FormulaData")
                                {
                                    FormulaXElementList.Add(xElement2);
                                }
                                if (xElement2.Name == "BndMemDataTypeData")
                                {
                                    ColumnTypeXElementList.Add(xElement2);
                                }
                            }
                        }
                        localScreenConfigurationBodyData.Add(bodyData);
                        // Recorded after the row is complete, so a name counts as existing only if
                        // all its required attributes parsed.
                        existingList.Add(bodyData.ColumnName);
                    }
                }
            }

            // Where is evaluated lazily, when the foreach runs, and by then existingList is
            // complete. A header must equal a saved column name exactly, case included; otherwise
            // the column gets a second row.
            var filterList = list.Where(colName => !existingList.Contains(colName.Header));
            foreach (var dr in filterList)
            {
                // The six column types are handled the same way, and columns of any other type are
                // skipped. DefaultDate, BackColorForGrid and Formula columns give a hidden row
                // with no DesignWidth, and other columns give a visible row whose DesignWidth
                // equals Width. Convert.ToInt32 rounds a fractional width to the nearest even
                // integer, so 80.5 becomes 80 and 81.5 becomes 82.
                if (dr is EntryDataGridTextColumn)
                {
                    if (((EntryDataGridTextColumn)dr).ConfigTypeId == (int)ConfigType.DefaultDate ||
                        ((EntryDataGridTextColumn)dr).ConfigTypeId == (int)ConfigType.BackColorForGrid ||
                        ((EntryDataGridTextColumn)dr).ConfigTypeId == (int)ConfigType.Formula)
                    {
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridTextColumn)dr).ConfigTypeId,
                            ColumnName = ((EntryDataGridTextColumn)dr).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTextColumn)dr).Width.Value),
                            RNoPosition = ((EntryDataGridTextColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name,
                            IsHidden = true,
                            ColumnTypeId = ((EntryDataGridTextColumn)dr).ColumnTypeId
                        });
                    }
                    else
                    {
                        // Default row for an ordinary text column: its current width serves as
                        // both Width and DesignWidth, and ColumnTypeId is carried over.
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dr.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTextColumn)dr).Width.Value),
                            DesignWidth = Convert.ToInt32((((EntryDataGridTextColumn)dr).Width.Value)),
                            ConfigTypeId = ((EntryDataGridTextColumn)dr).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name,
                            ColumnTypeId = ((EntryDataGridTextColumn)dr).ColumnTypeId
                        });
                    }
                }
                else if (dr is EntryDataGridTemplateColumn)
                {
                    // Template columns follow the text rules but copy no ColumnTypeId, so their
                    // rows keep the default value of that property.
                    if (((EntryDataGridTemplateColumn)dr).ConfigTypeId == (int)ConfigType.DefaultDate ||
                        ((EntryDataGridTemplateColumn)dr).ConfigTypeId == (int)ConfigType.BackColorForGrid ||
                        ((EntryDataGridTemplateColumn)dr).ConfigTypeId == (int)ConfigType.Formula)
                    {
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridTemplateColumn)dr).ConfigTypeId,
                            ColumnName = ((EntryDataGridTemplateColumn)dr).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTemplateColumn)dr).Width.Value),
                            RNoPosition = ((EntryDataGridTemplateColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dr.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTemplateColumn)dr).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridTemplateColumn)dr).Width.Value),
                            ConfigTypeId = ((dr as EntryDataGridTemplateColumn)).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTemplateColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name
                        });
                    }
                }
                else if (dr is EntryDataGridComboBoxColumn)
                {
                    // Combo box columns follow the template rules, with no ColumnTypeId copied.
                    if (((EntryDataGridComboBoxColumn)dr).ConfigTypeId == (int)ConfigType.DefaultDate ||
                        ((EntryDataGridComboBoxColumn)dr).ConfigTypeId == (int)ConfigType.BackColorForGrid ||
                        ((EntryDataGridComboBoxColumn)dr).ConfigTypeId == (int)ConfigType.Formula)
                    {
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridComboBoxColumn)dr).ConfigTypeId,
                            ColumnName = ((EntryDataGridComboBoxColumn)dr).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridComboBoxColumn)dr).Width.Value),
                            RNoPosition = ((EntryDataGridComboBoxColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dr.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridComboBoxColumn)dr).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridComboBoxColumn)dr).Width.Value),
                            ConfigTypeId = ((dr as EntryDataGridComboBoxColumn)).ConfigTypeId,
                            RNoPosition = ((EntryDataGridComboBoxColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name
                        });
                    }
                }
                else if (dr is EntryDataGridCheckBoxColumn)
                {
                    // Check box columns follow the template rules, with no ColumnTypeId copied.
                    if (((EntryDataGridCheckBoxColumn)dr).ConfigTypeId == (int)ConfigType.DefaultDate ||
                        ((EntryDataGridCheckBoxColumn)dr).ConfigTypeId == (int)ConfigType.BackColorForGrid ||
                        ((EntryDataGridCheckBoxColumn)dr).ConfigTypeId == (int)ConfigType.Formula)
                    {
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridCheckBoxColumn)dr).ConfigTypeId,
                            ColumnName = ((EntryDataGridCheckBoxColumn)dr).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridCheckBoxColumn)dr).Width.Value),
                            RNoPosition = ((EntryDataGridCheckBoxColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dr.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridCheckBoxColumn)dr).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridCheckBoxColumn)dr).Width.Value),
                            ConfigTypeId = ((EntryDataGridCheckBoxColumn)dr).ConfigTypeId,
                            RNoPosition = ((EntryDataGridCheckBoxColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name
                        });
                    }
                }
                else if (dr is EntryDataGridMultiTextColumn)
                {
                    // Multi-text columns match the text-column rules, ColumnTypeId included.
                    if (((EntryDataGridMultiTextColumn)dr).ConfigTypeId == (int)ConfigType.DefaultDate ||
                        ((EntryDataGridMultiTextColumn)dr).ConfigTypeId == (int)ConfigType.BackColorForGrid ||
                        ((EntryDataGridMultiTextColumn)dr).ConfigTypeId == (int)ConfigType.Formula)
                    {
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridMultiTextColumn)dr).ConfigTypeId,
                            ColumnName = ((EntryDataGridMultiTextColumn)dr).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridMultiTextColumn)dr).Width.Value),
                            RNoPosition = ((EntryDataGridMultiTextColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name,
                            IsHidden = true,
                            ColumnTypeId = ((EntryDataGridMultiTextColumn)dr).ColumnTypeId
                        });
                    }
                    else
                    {
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dr.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridMultiTextColumn)dr).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridMultiTextColumn)dr).Width.Value),
                            ConfigTypeId = ((EntryDataGridMultiTextColumn)dr).ConfigTypeId,
                            RNoPosition = ((EntryDataGridMultiTextColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name,
                            ColumnTypeId = ((EntryDataGridMultiTextColumn)dr).ColumnTypeId
                        });
                    }
                }
                else if (dr is EntryDataGridMultiTemplateColumn)
                {
                    // Multi-template columns also copy ColumnTypeId, unlike plain template
                    // columns.
                    if (((EntryDataGridMultiTemplateColumn)dr).ConfigTypeId == (int)ConfigType.DefaultDate ||
                        ((EntryDataGridMultiTemplateColumn)dr).ConfigTypeId == (int)ConfigType.BackColorForGrid ||
                        ((EntryDataGridMultiTemplateColumn)dr).ConfigTypeId == (int)ConfigType.Formula)
                    {
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridMultiTemplateColumn)dr).ConfigTypeId,
                            ColumnName = ((EntryDataGridMultiTemplateColumn)dr).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridMultiTemplateColumn)dr).Width.Value),
                            RNoPosition = ((EntryDataGridMultiTemplateColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name,
                            IsHidden = true,
                            ColumnTypeId = ((EntryDataGridMultiTemplateColumn)dr).ColumnTypeId,
                        });
                    }
                    else
                    {
                        localScreenConfigurationBodyData.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dr.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridMultiTemplateColumn)dr).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridMultiTemplateColumn)dr).Width.Value),
                            ConfigTypeId = ((EntryDataGridMultiTemplateColumn)dr).ConfigTypeId,
                            RNoPosition = ((EntryDataGridMultiTemplateColumn)dr).RNoPosition,
                            BindingMember = ih.GetBindingMember(dr).Name,
                            ColumnTypeId = ((EntryDataGridMultiTemplateColumn)dr).ColumnTypeId,
                        });
                    }
                }
            }

            // This first sort puts the saved and default rows into one sequence by position before
            // any renumbering.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>
            (localScreenConfigurationBodyData.OrderBy(x => x.RNoPosition).ToList());
            if (screenConfigBodyDataSource != null && screenConfigBodyDataSource.Count() > 0)
            {
                // The match is a case-sensitive substring test, so any column whose name contains
                // Formula counts as a formula row and keeps its position.
                List<TransactionConfigurationBodyData> configListFormula = screenConfigBodyDataSource.Where(x => x.ColumnName.Contains("Formula")).ToList();

                if (configListFormula != null && configListFormula.Count() > 0)
                {
                    // Gives non-formula rows consecutive positions and steps over positions held
                    // by formula rows. With formula rows at 1 and 3 and other rows A, B and C: A
                    // gets 0. B sees 1 taken and gets 2. C sees 3 taken and gets 4. The merged
                    // order is then 0 to 4 with no gaps.
                    int i = 0;
                    foreach (TransactionConfigurationBodyData bodyConfigData in screenConfigBodyDataSource)
                    {
                        if (!bodyConfigData.ColumnName.Contains("Formula"))
                        {
                            // Only position i is checked, and a match moves i forward by one
                            // before it is assigned.
                            if (configListFormula.Where(x => x.RNoPosition.Equals(i)).Count() > 0)
                                i++;
                            bodyConfigData.RNoPosition = i;
                            i++;
                        }
                    }
                }
            }
            // Sorting again slots the formula rows into the gaps left by the renumbering, and the
            // grid is bound to the new collection.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>
            (screenConfigBodyDataSource.OrderBy(x => x.RNoPosition).ToList());
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        #endregion

        #region "EVENTS & METHODS"

        /// <summary>
        /// Reacts only while the combo is enabled, so selection changes made while it is disabled
        /// leave both grids as they are.
        /// </summary>
        private void comboTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboTransaction.IsEnabled)
            {
                // Both grids are emptied, so their configuration has to be loaded again for the
                // newly chosen transaction.
                dgHeaderConfig.ItemsSource = null;
                dgBodyConfig.ItemsSource = null;
                // This handler only collapses the button when hData.Transaction.BaseMenuItemId is
                // above 0; it never makes the button visible again.
                if (hData.Transaction.BaseMenuItemId > 0)
                {
                    // hide the save as button
                    btnSaveAs.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void btnOptions_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion
    }
}
