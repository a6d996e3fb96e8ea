/*
 * Loads a saved XML screen layout into the body-column grid and the email settings of the
 * TransactionConfiguration control, and handles two of its control events. The body loader builds
 * one row per saved column from the "Body" element. It then adds rows for grid columns that no
 * saved row names, sorts all rows by RNoPosition and binds the result to dgBodyConfig. The email
 * loader copies any To, Cc, Bcc, Subject and Body attributes into newEmailData. The selection
 * handler clears both configuration grids. The text-input handler sends typed text to a lookup
 * helper chosen by the row's TypeId. All of these work through shared class fields:
 * screenConfigBodyDataSource, bodyData, newEmailData, hData and ch.
 */
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.DataModel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration : UserControl
    {
        #region OLD METHODS

        /// <summary>
        /// Merges saved column settings with the live grid's columns. xElement is the saved layout
        /// root and list holds the grid columns. Saved rows are read first and unmatched columns
        /// are appended after them, so the later stable sort keeps that order among equal
        /// positions.
        /// </summary>
        void BindingDataGridWithBodyXEleUnmatchedDefaultValuesNew(XElement xElement, List<DataGridColumn> list)
        {
            // A fresh collection on each call, so rows from an earlier load never carry over into
            // the new binding.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>();
            // Collects the ColumnName of every saved row, which is later used to tell which grid
            // columns have no saved settings.
            List<string> existingList = new List<string>();
            foreach (XElement xele in xElement.Elements())
            {
                // Only children named "Body" are read; any other sibling element is skipped here.
                // If there are several Body elements, the rows from all of them are added.
                if (xele.Name.ToString() == "Body")
                {
                    foreach (XElement ele in xele.Elements())
                    {
                        // bodyData is a class field rather than a local, so after the loop it
                        // still refers to the last saved row read, or keeps its earlier value when
                        // no Body rows exist.
                        bodyData = new TransactionConfigurationBodyData();
                        // ColumnName, Caption, DesignWidth, Width, IsHidden, IsReadOnly,
                        // IsRequired and RNoPosition are read without a null check. A missing
                        // attribute therefore throws NullReferenceException, and a non-numeric
                        // value in a numeric attribute throws FormatException.
                        bodyData.ColumnName = ele.Attribute(LandevelEnums.ColumnAttri.ColumnName.ToString()).Value;
                        bodyData.Caption = ele.Attribute(LandevelEnums.ColumnAttri.Caption.ToString()).Value;
                        bodyData.DesignWidth = Convert.ToInt32(ele.Attribute(LandevelEnums.ColumnAttri.DesignWidth.ToString()).Value);
                        bodyData.Width = Convert.ToInt32(ele.Attribute(LandevelEnums.ColumnAttri.Width.ToString()).Value);
                        // Flags are stored as integers and turned into booleans through
                        // Convert.ToInt32. For example "0" gives false and "1" or "2" gives true,
                        // while the text "true" throws FormatException.
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(ele.Attribute(LandevelEnums.ColumnAttri.IsHidden.ToString()).Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(ele.Attribute(LandevelEnums.ColumnAttri.IsReadOnly.ToString()).Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(ele.Attribute(LandevelEnums.ColumnAttri.IsRequired.ToString()).Value));
                        bodyData.RNoPosition = Convert.ToInt32(ele.Attribute(LandevelEnums.ColumnAttri.RNoPosition.ToString()).Value);
                        // ConfigTypeId is the only optional attribute; when it is absent, the row
                        // keeps the default value given by a new TransactionConfigurationBodyData.
                        if (ele.Attribute("ConfigTypeId") != null)
                            bodyData.ConfigTypeId = Convert.ToInt32(ele.Attribute("ConfigTypeId").Value);
                        // Duplicate ColumnName values are not checked, so two saved elements with
                        // the same name produce two rows.
                        screenConfigBodyDataSource.Add(bodyData);
                        existingList.Add(bodyData.ColumnName);
                    }
                }
            }

            // A grid column is unmatched when its Header equals none of the saved names. The query
            // is lazy but existingList is no longer changed, so it is evaluated against the
            // complete list of saved names.
            IEnumerable<DataGridColumn> nonExistingColumns = list.Where(colName => !existingList.Contains(colName.Header));
            // Each of the five Entry column types is handled by the same pattern. A column of any
            // other type gets no row at all.
            foreach (DataGridColumn dgCol in nonExistingColumns)
            {
                if (dgCol is EntryDataGridTextColumn)
                {
                    // Columns whose ConfigTypeId is Row, Bank or Commission get a hidden row with
                    // no Caption and no DesignWidth. All other columns get a visible row whose
                    // DesignWidth equals the current width.
                    if ((((EntryDataGridTextColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Row || ((EntryDataGridTextColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Bank)
                        || ((EntryDataGridTextColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Commission)
                    {
                        // Width.Value is a double, and Convert.ToInt32 rounds it to the nearest
                        // integer with halves going to the even number. For example, 120.5 becomes
                        // 120 and 121.5 becomes 122.
                        screenConfigBodyDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridTextColumn)dgCol).ConfigTypeId,
                            ColumnName = ((EntryDataGridTextColumn)dgCol).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTextColumn)dgCol).Width.Value),
                            RNoPosition = ((EntryDataGridTextColumn)dgCol).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        // IsHidden, IsReadOnly and IsRequired are left at their defaults, so a
                        // newly found column appears in the configuration grid with only its
                        // width, type and position filled in.
                        screenConfigBodyDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dgCol.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTextColumn)dgCol).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridTextColumn)dgCol).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)dgCol).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)dgCol).RNoPosition
                        });
                    }
                }
                else if (dgCol is EntryDataGridTemplateColumn)
                {
                    // Same Row/Bank/Commission split as for text columns, applied to template
                    // columns.
                    if ((((EntryDataGridTemplateColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Row || ((EntryDataGridTemplateColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Bank) ||
                       ((EntryDataGridTemplateColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Commission)
                    {
                        screenConfigBodyDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridTemplateColumn)dgCol).ConfigTypeId,
                            ColumnName = ((EntryDataGridTemplateColumn)dgCol).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTemplateColumn)dgCol).Width.Value),
                            RNoPosition = ((EntryDataGridTemplateColumn)dgCol).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        screenConfigBodyDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dgCol.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTemplateColumn)dgCol).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridTemplateColumn)dgCol).Width.Value),
                            ConfigTypeId = (dgCol as EntryDataGridTemplateColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTemplateColumn)dgCol).RNoPosition
                        });
                    }
                }
                else if (dgCol is EntryDataGridComboBoxColumn)
                {
                    // Same Row/Bank/Commission split, applied to combo box columns.
                    if ((((EntryDataGridComboBoxColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Row || ((EntryDataGridComboBoxColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Bank) ||
                       ((EntryDataGridComboBoxColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Commission)
                    {
                        screenConfigBodyDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridComboBoxColumn)dgCol).ConfigTypeId,
                            ColumnName = ((EntryDataGridComboBoxColumn)dgCol).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgCol).Width.Value),
                            RNoPosition = ((EntryDataGridComboBoxColumn)dgCol).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        screenConfigBodyDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dgCol.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgCol).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridComboBoxColumn)dgCol).Width.Value),
                            ConfigTypeId = (dgCol as EntryDataGridComboBoxColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridComboBoxColumn)dgCol).RNoPosition
                        });
                    }


                }
                else if (dgCol is EntryDataGridCheckBoxColumn)
                {
                    // Same Row/Bank/Commission split, applied to check box columns.
                    if ((((EntryDataGridCheckBoxColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Row || ((EntryDataGridCheckBoxColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Bank) ||
                       ((EntryDataGridCheckBoxColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Commission)
                    {
                        screenConfigBodyDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridCheckBoxColumn)dgCol).ConfigTypeId,
                            ColumnName = ((EntryDataGridCheckBoxColumn)dgCol).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridCheckBoxColumn)dgCol).Width.Value),
                            RNoPosition = ((EntryDataGridCheckBoxColumn)dgCol).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        screenConfigBodyDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dgCol.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridCheckBoxColumn)dgCol).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridCheckBoxColumn)dgCol).Width.Value),
                            ConfigTypeId = (dgCol as EntryDataGridCheckBoxColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridCheckBoxColumn)dgCol).RNoPosition
                        });
                    }

                }
                else if (dgCol is EntryDataGridMultiTextColumn)
                {
                    // Same Row/Bank/Commission split, applied to multi-text columns.
                    if ((((EntryDataGridMultiTextColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Row || ((EntryDataGridMultiTextColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Bank) ||
                       ((EntryDataGridMultiTextColumn)dgCol).ConfigTypeId == (int)LandevelEnums.ConfigType.Commission)
                    {
                        screenConfigBodyDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridMultiTextColumn)dgCol).ConfigTypeId,
                            ColumnName = ((EntryDataGridMultiTextColumn)dgCol).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridMultiTextColumn)dgCol).Width.Value),
                            RNoPosition = ((EntryDataGridMultiTextColumn)dgCol).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        screenConfigBodyDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dgCol.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridMultiTextColumn)dgCol).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridMultiTextColumn)dgCol).Width.Value),
                            ConfigTypeId = (dgCol as EntryDataGridMultiTextColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridMultiTextColumn)dgCol).RNoPosition
                        });
                    }

                }
            }
            // OrderBy is a stable sort, so rows with equal RNoPosition keep their insertion order.
            // For example, a saved row and an unmatched column both at position 3 end up with the
            // saved row first. The field is replaced by the sorted copy before binding.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>(screenConfigBodyDataSource.OrderBy(x => x.RNoPosition));
            // The grid is bound to the sorted collection, so later edits through the grid change
            // the items held in screenConfigBodyDataSource.
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        /// <summary>
        /// Reads the EmailConfiguration element of the saved layout. newEmailData must already be
        /// non-null. Only attributes that are present overwrite a value, so any missing ones keep
        /// whatever newEmailData held before.
        /// </summary>
        void FillingEmailConfigurationValuesNew(XElement xElement)
        {
            foreach (XElement xele in xElement.Elements())
            {
                // The element name is compared with the text of the enum member's name, so the XML
                // element must be spelled exactly like that member.
                if (xele.Name.ToString() == LandevelEnums.HeaderXMLColumns.EmailConfiguration.ToString())
                {
                    // Every child element is read in turn. With several children, the later ones
                    // win attribute by attribute. For example, a second child carrying only
                    // Subject replaces the subject but keeps the first child's To.
                    foreach (XElement ele in xele.Elements())
                    {
                        // Each attribute is looked up twice: once to test for null and once to
                        // read its value.
                        if (ele.Attribute(LandevelEnums.EmailConfigurationXMLColumns.ToEmail.ToString()) != null) newEmailData.To = ele.Attribute(LandevelEnums.EmailConfigurationXMLColumns.ToEmail.ToString()).Value;
                        if (ele.Attribute(LandevelEnums.EmailConfigurationXMLColumns.Cc.ToString()) != null) newEmailData.Cc = ele.Attribute(LandevelEnums.EmailConfigurationXMLColumns.Cc.ToString()).Value;
                        if (ele.Attribute(LandevelEnums.EmailConfigurationXMLColumns.Bcc.ToString()) != null) newEmailData.Bcc = ele.Attribute(LandevelEnums.EmailConfigurationXMLColumns.Bcc.ToString()).Value;
                        if (ele.Attribute(LandevelEnums.EmailConfigurationXMLColumns.Subject.ToString()) != null) newEmailData.Subject = ele.Attribute(LandevelEnums.EmailConfigurationXMLColumns.Subject.ToString()).Value;
                        if (ele.Attribute(LandevelEnums.EmailConfigurationXMLColumns.Body.ToString()) != null) newEmailData.Body = ele.Attribute(LandevelEnums.EmailConfigurationXMLColumns.Body.ToString()).Value;
                    }
                }
            }
        }


        #endregion

        #region CONTROL METHODS

        /// <summary>
        /// Clears both configuration grids when the transaction selection changes, but only while
        /// the combo is enabled. This lets selection changes made while it is disabled leave the
        /// loaded grids in place.
        /// </summary>
        private void comboTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboTransaction.IsEnabled)
            {
                // The grids are unbound rather than emptied, so the collections they showed are
                // not modified.
                dgHeaderConfig.ItemsSource = null;
                dgBodyConfig.ItemsSource = null;
                // hData.Transaction must be non-null here. When BaseMenuItemId is positive, Save
                // As is collapsed, and nothing in this handler makes it visible again.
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
        /// Sends text typed into a combo box in the body grid to a lookup routine. The master group
        /// and master type are chosen from the row's TypeId. Senders that are not combo boxes, and
        /// rows whose DataContext is not a TransactionConfigurationBodyData, are ignored.
        /// </summary>
        private void newdgCACBDefaultValue_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (sender is ComboBox)
            {
                TransactionConfigurationBodyData _bodyData = (sender as ComboBox).DataContext as TransactionConfigurationBodyData;
                if (_bodyData != null)
                {
                    // The first matching id wins. Ids 1 to 7, 11, 17 to 19, 22 to 26, 41 and 60
                    // have fixed groups. For example, TypeId 4 searches TaxAccountsGroup as
                    // Account masters, while ids 7 and 19 both use HSN but as Stock and Other
                    // masters respectively.
                    if (_bodyData.TypeId == 1)
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().AccountsGroup, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if (_bodyData.TypeId == 2)
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroup, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if (_bodyData.TypeId == 3)
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().NonPartiesAccountsGroup, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if (_bodyData.TypeId == 4)
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().TaxAccountsGroup, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if (_bodyData.TypeId == 5)
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if (_bodyData.TypeId == 6)
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CashBankODAccountsGroup, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if (_bodyData.TypeId == 7)
                        ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.HSN, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Stock);
                    else if ((int)_bodyData.TypeId == 11)
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().IncomesAccountsGroup, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if ((int)_bodyData.TypeId == 17)
                        ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.OtherTransactions, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.None);
                    else if ((int)_bodyData.TypeId == 18)
                        ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.Brand, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.None);
                    else if ((int)_bodyData.TypeId == 19)//SubUnit
                        ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.HSN, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Other);
                    else if ((int)_bodyData.TypeId == 22)//customer
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if ((int)_bodyData.TypeId == 23)//supplier
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if ((int)_bodyData.TypeId == 24)//BankODAsset
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().BankODAssetsAccountsGroup, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if ((int)_bodyData.TypeId == 25)//ControlAccounts
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().ControlAccountsGroup, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if ((int)_bodyData.TypeId == 26)//PurchaseWithInventory
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PurchaseAccountsWithInventoryGroup, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Account);
                    else if ((int)_bodyData.TypeId == 41)
                        ch.comboCommonMstPreviewTextInput(new MstTypeGroup().StudentsGroup, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Student);
                    else if ((int)_bodyData.TypeId == 60)//Achievement
                        ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.Achievement, (sender as ComboBox), e, _bodyData.CommonMstList, LandevelEnums.MasterType.Student);
                    else if (_bodyData.TypeId < Convert.ToInt32(LandevelEnums.MstTypeId.AmountMaster))
                    {
                        // Any other id below AmountMaster is turned back into the MstTypeId member
                        // with the same number. If no member has that number, None is passed on.
                        LandevelEnums.MstTypeId transType = LandevelEnums.MstTypeId.None;
                        // Enum.GetValues returns members in ascending order of their values.
                        // Because of the break, the first member found is kept when several names
                        // share one number.
                        foreach (LandevelEnums.MstTypeId enu in Enum.GetValues(typeof(LandevelEnums.MstTypeId)))
                        {
                            if (Convert.ToInt32(enu) == _bodyData.TypeId)
                            {
                                transType = enu;
                                break;
                            }
                        }
                        // Unlike the branches above, this path calls
                        // CustomerAccountsCommonMstFields_PreviewTextInput and passes only the
                        // resolved type, not a group.
                        ch.CustomerAccountsCommonMstFields_PreviewTextInput((sender as ComboBox) as ComboBox, e, _bodyData.CommonMstList, transType);
                    }
                    else if (_bodyData.TypeId == Convert.ToInt32(LandevelEnums.MstTypeId.Achievement))
                    {
                    }
                }
            }
        }

        #endregion
    }
}
