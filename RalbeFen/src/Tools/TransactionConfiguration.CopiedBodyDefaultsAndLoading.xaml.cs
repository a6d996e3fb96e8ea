/*
 * Builds the body-column settings grid of the transaction configuration screen and sets up the
 * editors in each row. BindingDataGridWithBodyXEleUnmatchedDefaultValues merges the saved Body
 * column settings from XML with the live grid columns. It sorts the merged rows by RNoPosition and
 * binds them to dgBodyConfig through the screenConfigBodyDataSource field. As each row's cells
 * load, the Loaded handlers choose which default-value editor is shown (free text, autocomplete or
 * combo box), fill its lookup list, and disable or preset controls according to the row's
 * ConfigTypeId. The LostFocus handlers write the chosen or typed default back into the row's
 * CommonMst, and btnClear_Click empties the selections, both sources and both grids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using GarlaRex.ControlFactory;

using BrivaVio;

using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;

using PrivoLia;
using System.Collections.ObjectModel;
using ValdaVio;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration : UserControl
    {
        /// <summary>
        /// Makes one TransactionConfigurationBodyData per saved column, then one for every grid
        /// column in list whose header has no saved entry. This way columns added to the grid after
        /// the settings were saved still show up with their current width. Every Body child must
        /// carry ColumnName, Caption, DesignWidth, Width, IsHidden, IsReadOnly, IsRequired and
        /// RNoPosition, because XElement.Attribute returns null for a missing attribute and reading
        /// .Value on it throws. Only ConfigTypeId is optional. Each row is built in the shared
        /// bodyData field, which is replaced on every element.
        /// </summary>
        void BindingDataGridWithBodyXEleUnmatchedDefaultValues(XElement xElement, List<DataGridColumn> list)
        {
            ObservableCollection<TransactionConfigurationBodyData> ss = new ObservableCollection<TransactionConfigurationBodyData>();
            // Holds the saved ColumnName values, which are later matched against the grid column
            // headers to tell saved columns apart from new ones.
            List<string> existingList = new List<string>();
            foreach (XElement item in xElement.Elements())
            {
                // Only the Body element is read here. Any other children of the settings element
                // are skipped.
                if (item.Name.ToString() == "Body")
                {
                    foreach (XElement element in item.Elements())
                    {
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = element.Attribute("ColumnName").Value;
                        bodyData.Caption = element.Attribute("Caption").Value;

                        bodyData.DesignWidth = Convert.ToInt32(element.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(element.Attribute("Width").Value);
                        // The flags are stored as numbers. They are first parsed to int, and any
                        // nonzero value becomes true, so "1" gives true and "0" gives false. A
                        // value such as "true" would throw a FormatException in Convert.ToInt32.
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsRequired").Value));
                        bodyData.RNoPosition = Convert.ToInt32(Convert.ToInt32(element.Attribute("RNoPosition").Value));
                        // When ConfigTypeId is missing, the property keeps its default value. That
                        // value later decides which checkboxes and editors the Loaded handlers
                        // disable.
                        if (element.Attribute("ConfigTypeId") != null)
                        {
                            bodyData.ConfigTypeId = Convert.ToInt32(element.Attribute("ConfigTypeId").Value);
                        }
                        
                        ss.Add(bodyData);
                        existingList.Add(bodyData.ColumnName);
                    }
                }
            }
            // A grid column counts as new when its Header equals none of the saved ColumnName
            // strings. The comparison is by value only when the header is itself a string, so
            // headers held as other objects are always treated as new.
            IEnumerable<DataGridColumn> newDGColumnData = list.Where(colName => !existingList.Contains(colName.Header));

            // Each branch copies the same five values: ColumnName from the header, Width and
            // DesignWidth both from the column's current width, ConfigTypeId and RNoPosition.
            // Caption and the flags are left at their defaults. A column that is neither a text
            // column nor a template or combo column gets no row at all.
            foreach (DataGridColumn item in newDGColumnData)
            {
                // The specific read-only subtypes are tested inside the text-column check, so
                // those subtypes are only reached if they derive from EntryDataGridTextColumn.
                // Anything else of that kind falls through to the plain text-column branch.
                if (item is EntryDataGridTextColumn)
                {
                    if (item is EntryDataGridReadOnlyAmountColumn)
                    {
                        // DataGridLength.Value is a double and Convert.ToInt32 rounds halves to
                        // even: a width of 120.5 gives 120 and 121.5 gives 122. For a star width
                        // the star factor is stored, so 1* gives 1.
                        ss.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName=item.Header.ToString(),
                            Width=Convert.ToInt32(((item as EntryDataGridReadOnlyAmountColumn) as DataGridColumn).Width.Value),DesignWidth=Convert.ToInt32(((item as EntryDataGridReadOnlyAmountColumn) as DataGridColumn).Width.Value),
                            ConfigTypeId=(item as EntryDataGridReadOnlyAmountColumn).ConfigTypeId,RNoPosition=(item as EntryDataGridReadOnlyAmountColumn).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyAmountColumnWOStyle)
                    {
                        ss.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((item as EntryDataGridReadOnlyAmountColumnWOStyle) as DataGridColumn).Width.Value),
                            DesignWidth = Convert.ToInt32(((item as EntryDataGridReadOnlyAmountColumnWOStyle) as DataGridColumn).Width.Value),
                            ConfigTypeId = (item as EntryDataGridReadOnlyAmountColumnWOStyle).ConfigTypeId,
                            RNoPosition = (item as EntryDataGridReadOnlyAmountColumnWOStyle).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyRateColumn)
                    {
                        ss.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((item as EntryDataGridReadOnlyRateColumn) as DataGridColumn).Width.Value),
                            DesignWidth = Convert.ToInt32(((item as EntryDataGridReadOnlyRateColumn) as DataGridColumn).Width.Value),
                            ConfigTypeId = (item as EntryDataGridReadOnlyRateColumn).ConfigTypeId,
                            RNoPosition = (item as EntryDataGridReadOnlyRateColumn).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyRateColumnWOStyle)
                    {
                        ss.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((item as EntryDataGridReadOnlyRateColumnWOStyle) as DataGridColumn).Width.Value),
                            DesignWidth = Convert.ToInt32(((item as EntryDataGridReadOnlyRateColumnWOStyle) as DataGridColumn).Width.Value),
                            ConfigTypeId = (item as EntryDataGridReadOnlyRateColumnWOStyle).ConfigTypeId,
                            RNoPosition = (item as EntryDataGridReadOnlyRateColumnWOStyle).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyQtyColumn)
                    {
                        ss.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((item as EntryDataGridReadOnlyQtyColumn) as DataGridColumn).Width.Value),
                            DesignWidth = Convert.ToInt32(((item as EntryDataGridReadOnlyQtyColumn) as DataGridColumn).Width.Value),
                            ConfigTypeId = (item as EntryDataGridReadOnlyQtyColumn).ConfigTypeId,
                            RNoPosition = (item as EntryDataGridReadOnlyQtyColumn).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridRedOnlyQtyColumnWOStyle)
                    {
                        ss.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((item as EntryDataGridRedOnlyQtyColumnWOStyle) as DataGridColumn).Width.Value),
                            DesignWidth = Convert.ToInt32(((item as EntryDataGridRedOnlyQtyColumnWOStyle) as DataGridColumn).Width.Value),
                            ConfigTypeId = (item as EntryDataGridRedOnlyQtyColumnWOStyle).ConfigTypeId,
                            RNoPosition = (item as EntryDataGridRedOnlyQtyColumnWOStyle).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyTextColumn)
                    {
                        ss.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((item as EntryDataGridReadOnlyTextColumn) as DataGridColumn).Width.Value),
                            DesignWidth = Convert.ToInt32(((item as EntryDataGridReadOnlyTextColumn) as DataGridColumn).Width.Value),
                            ConfigTypeId = (item as EntryDataGridReadOnlyTextColumn).ConfigTypeId,
                            RNoPosition = (item as EntryDataGridReadOnlyTextColumn).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyTextColumnWOStyles)
                    {
                        ss.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((item as EntryDataGridReadOnlyTextColumnWOStyles) as DataGridColumn).Width.Value),
                            DesignWidth = Convert.ToInt32(((item as EntryDataGridReadOnlyTextColumnWOStyles) as DataGridColumn).Width.Value),
                            ConfigTypeId = (item as EntryDataGridReadOnlyTextColumnWOStyles).ConfigTypeId,
                            RNoPosition = (item as EntryDataGridReadOnlyTextColumnWOStyles).RNoPosition
                        });
                    }
                    else
                    {
                        ss.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((item as EntryDataGridTextColumn) as DataGridColumn).Width.Value),
                            DesignWidth = Convert.ToInt32(((item as EntryDataGridTextColumn) as DataGridColumn).Width.Value),
                            ConfigTypeId = (item as EntryDataGridTextColumn).ConfigTypeId,
                            RNoPosition = (item as EntryDataGridTextColumn).RNoPosition
                        });
                    }
                    
                }
                else
                {
                    // Columns not derived from EntryDataGridTextColumn are only kept when they are
                    // template or combo box columns.
                    if (item is EntryDataGridTemplateColumn)
                    {
                        ss.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32((item as EntryDataGridTemplateColumn).Width.Value),
                            DesignWidth = Convert.ToInt32((item as EntryDataGridTemplateColumn).Width.Value),
                            ConfigTypeId=(item as EntryDataGridTemplateColumn).ConfigTypeId,
                            RNoPosition = (item as EntryDataGridTemplateColumn).RNoPosition
                        });
                    }
                     else if(item is EntryDataGridComboBoxColumn)
                     {
                         ss.Add(new TransactionConfigurationBodyData
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32((item as EntryDataGridComboBoxColumn).Width.Value),
                            DesignWidth = Convert.ToInt32((item as EntryDataGridComboBoxColumn).Width.Value),
                            ConfigTypeId = (item as EntryDataGridComboBoxColumn).ConfigTypeId,
                            RNoPosition = (item as EntryDataGridComboBoxColumn).RNoPosition
                        });
                     }
                        
                }
            }
            // OrderBy is a stable sort, so rows with the same RNoPosition keep their insertion
            // order, saved rows before new ones. For example, saved positions 1 and 3 plus a new
            // column at 2 come out as 1, 2, 3. The field is replaced with a new collection, so
            // earlier references to the old collection no longer track the grid.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>(ss.OrderBy(x => x.RNoPosition));
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        /// <summary>
        /// Runs once per row as its autocomplete editor loads. The row's TypeId decides the editor:
        /// 0 keeps the sibling free-text box, and any other value shows the autocomplete with a
        /// lookup list chosen by TypeId.
        /// </summary>
        private void dgCACBDefaultValue_Loaded(object sender, RoutedEventArgs e)
        {
            // autoBox and txtbox are fields that are overwritten by every row that loads. The
            // LostFocus handlers work out their row from the sender.
            autoBox = sender as MyAutocompleteBox;
            if (autoBox != null)
            {
                // Handlers are attached on every Loaded. A row that loads again, for example after
                // virtualization, gets another subscription on the same controls.
                autoBox.txtMainTextBox.LostFocus += new RoutedEventHandler(txtMainTextBox_LostFocus);
                StackPanel sPanel = autoBox.Parent as StackPanel;
                if (sPanel != null)
                {
                    // The sibling text box is looked up by its name inside the StackPanel that
                    // holds both editors. If "txtConfig" is not in scope, txtbox is null and the
                    // next line throws.
                    txtbox = sPanel.FindName("txtConfig") as TextBox;
                    txtbox.LostFocus += new RoutedEventHandler(txtbox_LostFocus);
                    TransactionConfigurationBodyData data = autoBox.DataContext as TransactionConfigurationBodyData;
                    if (data != null)
                    {
                        // Shows the saved default's name in the autocomplete. This needs
                        // data.CommonMst to be non-null for every row with a TypeId set, including
                        // rows that use the text editor.
                        autoBox.txtMainTextBox.Text = data.CommonMst.Name;

                        if (data.TypeId == 0)
                        {
                            autoBox.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            txtbox.Visibility = Visibility.Collapsed;

                            // The four named master types are looked up by a group list from
                            // MstTypeGroup rather than by TypeId. These branches append the
                            // fetched rows to data.CommonMstList.
                            if (data.TypeId == (int)MstTypeId.Account)
                            {
                                var v = new MstTypeGroup().AccountsGroup;
                                List<CommonMstData> tmplist = new List<CommonMstData>();
                                tmplist.Add(new CommonMstData());
                                tmplist = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.ByGroupId);
                                autoBox.ListBoxSource = tmplist;
                                data.CommonMstList.AddRange(tmplist);
                                
                            }
                            else if (data.TypeId == (int)MstTypeId.Party)
                            {
                                var v = new MstTypeGroup().PartiesGroup;
                                List<CommonMstData> tmplist = new List<CommonMstData>();
                                tmplist.Add(new CommonMstData());
                                tmplist = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.ByGroupId);
                                autoBox.ListBoxSource = tmplist;
                                data.CommonMstList.AddRange(tmplist);
                            }
                            else if (data.TypeId == (int)MstTypeId.OtherParty)
                            {
                                var v = new MstTypeGroup().NonPartiesAccountsGroup;
                                List<CommonMstData> tmplist = new List<CommonMstData>();
                                tmplist.Add(new CommonMstData());
                                tmplist = lh.GetTop50MastersFromDataBase(new MstTypeGroup().NonPartiesAccountsGroup, MasterType.ByGroupId);
                                autoBox.ListBoxSource = tmplist;
                                data.CommonMstList.AddRange(tmplist);
                            }
                            else if (data.TypeId == (int)MstTypeId.TaxAccount)
                            {
                                var v = new MstTypeGroup().TaxAccountsGroup;
                                List<CommonMstData> tmplist = new List<CommonMstData>();
                                tmplist.Add(new CommonMstData());
                                tmplist = lh.GetTop50MastersFromDataBase(new MstTypeGroup().TaxAccountsGroup, MasterType.ByGroupId);
                                autoBox.ListBoxSource = tmplist;
                                data.CommonMstList.AddRange(tmplist);
                            }
                            else
                            {
                                // Type ids below ConfigTransactionItem are themselves used as the
                                // group id for the database lookup, and the result replaces
                                // data.CommonMstList.
                                if (data.TypeId < Convert.ToInt32(MstTypeId.ConfigTransactionItem))
                                {
                                    List<CommonMstData> tmplist = new List<CommonMstData>();
                                    tmplist.Add(new CommonMstData());
                                    tmplist = lh.GetTop50MastersFromDataBase(data.TypeId, MasterType.ByGroupId);
                                    autoBox.ListBoxSource = tmplist;
                                    data.CommonMstList = tmplist;
                                }
                                else
                                {
                                    List<CommonMstData> tmplist = new List<CommonMstData>();
                                    tmplist.Add(new CommonMstData());
                                    // Type ids from ConfigTransactionItem upward are served from
                                    // the session's in-memory master list. Records must match the
                                    // TypeId, have Inactive other than 1 and have GroupId other
                                    // than 1. The empty CommonMstData added first stays at the
                                    // head of this list as a blank choice.
                                    tmplist.AddRange(LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(data.TypeId) && x.Inactive != 1 && x.GroupId != 1).ToList());
                                    autoBox.ListBoxSource = tmplist;
                                    data.CommonMstList = tmplist;
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Turns whatever was typed into a stand-alone CommonMstData for the row. Its Id and TypeId
        /// of -1 keep it out of the combo list built in newdgCACBDefaultValue_Loaded, which only
        /// lists a CommonMst whose Id is above 0. The row's existing default is replaced even when
        /// the text is empty.
        /// </summary>
        private void txtbox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txtbox = (TextBox)sender;
            TransactionConfigurationBodyData data = txtbox.DataContext as TransactionConfigurationBodyData;
            if (data != null)
            {
                CommonMstData cData = new CommonMstData();
                cData.Name = txtbox.Text;
                cData.Id = -1;
                cData.TypeId = -1;
                data.CommonMst = cData;
            }
        }

        private void txtMainTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // The sender is the inner text box, so the visual tree is walked upward to reach the
            // MyAutocompleteBox that owns the row's DataContext.
            MyAutocompleteBox autoBox = GarlaRex.Helpers.DataGridHelper.TryFindParent<MyAutocompleteBox>(sender as DependencyObject);
            if (autoBox == null)
                return;
            TransactionConfigurationBodyData data = autoBox.DataContext as TransactionConfigurationBodyData;

            if (data != null)
            {
                // Only a list selection is stored. If nothing is selected, CommonMst keeps its
                // previous value, and typed text that matches no list entry is discarded.
                CommonMstData cData = (CommonMstData)((MyAutocompleteBox)autoBox)._dropDownListBox.SelectedItem;
                if (cData != null)
                {
                    data.CommonMst = cData;
                }
            }
        }

        /// <summary>
        /// Resets the screen to an empty state. It clears the module, transaction and role texts,
        /// sets the SMS and email flags on hData to 0, empties both row collections and detaches
        /// both grids. The collections must exist before Clear is called on them.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            comboModule.Text = null;
            comboTransaction.Text = null;
            comboUserRole.Text = null;
            hData.SendSMS = 0;
            hData.SendEmail = 0;
            screenConfigHeaderDataSource.Clear();
            screenConfigBodyDataSource.Clear();

            dgHeaderConfig.ItemsSource = null;
            dgBodyConfig.ItemsSource = null;
        }

        /// <summary>
        /// Combo box version of dgCACBDefaultValue_Loaded. It pairs each row's combo with the
        /// sibling "newtxtConfig" box and overwrites the shared txtbox field, as the autocomplete
        /// handler does.
        /// </summary>
        private void newdgCACBDefaultValue_Loaded(object sender, RoutedEventArgs e)
        {

            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                StackPanel sPanel = comboBox.Parent as StackPanel;
                if (sPanel != null)
                {
                    txtbox = sPanel.FindName("newtxtConfig") as CustomTextBox;
                    txtbox.LostFocus += new RoutedEventHandler(txtbox_LostFocus);
                    TransactionConfigurationBodyData data = comboBox.DataContext as TransactionConfigurationBodyData;
                    if (data != null)
                    {
                       
                        // Rows without a master type use the text box. For the listed config types
                        // that box is disabled as well, so their default value cannot be typed.
                        if (data.TypeId == 0)
                        {
                            comboBox.Visibility = Visibility.Collapsed;
                            if (data.ConfigTypeId == (int)MstTypeId.ConfigGSPBilling
                                || data.ConfigTypeId == (int)MstTypeId.ConfigPayment
                                || data.ConfigTypeId == (int)MstTypeId.TransactionItem
                                || data.ConfigTypeId == (int)MstTypeId.TransactionRate
                                || data.ConfigTypeId == (int)MstTypeId.TransactionMultipleUom
                                || data.ConfigTypeId == (int)MstTypeId.TransactionDepartment
                                || data.ConfigTypeId == (int)MstTypeId.CheckBox
                                || data.ConfigTypeId == (int)MstTypeId.TransactionBatch)
                            {
                                txtbox.IsEnabled = false;
                            }
                        }
                        else
                        {
                            txtbox.Visibility = Visibility.Collapsed;
                            // The combo gets no lookup query here. Its list holds only the row's
                            // current default when that default has an Id above 0, so a typed
                            // default (Id -1) or an unset one leaves the list empty. The list is
                            // also appended to data.CommonMstList.
                            var tmplist = new List<CommonMstData>();
                            if (data.CommonMst.Id > 0)
                                tmplist.Add(data.CommonMst);
                            comboBox.ItemsSource = tmplist;
                            data.CommonMstList.AddRange(tmplist);
                            // For these config types the combo is disabled, which fixes the saved
                            // default in place. The cast assumes the sender is a CustomComboBox.
                            if (data.ConfigTypeId == (int)MstTypeId.ConfigGSPBilling
                                || data.ConfigTypeId == (int)MstTypeId.ConfigPayment
                                || data.ConfigTypeId == (int)MstTypeId.TransactionRate
                                || data.ConfigTypeId == (int)MstTypeId.TransactionMultipleUom
                                || data.ConfigTypeId == (int)MstTypeId.CheckBox)
                            {
                                (sender as CustomComboBox).IsEnabled = false;
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// The caption can be edited in every row except those whose ConfigTypeId is
        /// ConfigGSPBilling.
        /// </summary>
        private void txtCaption_Loaded(object sender, RoutedEventArgs e)
        {
            CustomTextBox combobox = sender as CustomTextBox;
            TransactionConfigurationBodyData data = combobox.DataContext as TransactionConfigurationBodyData;
            if (data != null)
            {
                if (data.ConfigTypeId == (int)MstTypeId.ConfigGSPBilling)
                {
                    (sender as CustomTextBox).IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// GSPBilling and MultipleUom rows cannot change the hidden flag. For Qty, Rate and
        /// CheckBox rows, the checkbox is set directly to match data.IsHidden. All other rows keep
        /// whatever state the control already has.
        /// </summary>
        private void cbHidden_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox comboBox = sender as CheckBox;
            TransactionConfigurationBodyData data = comboBox.DataContext as TransactionConfigurationBodyData;
            if (data != null)
            {
                if (data.ConfigTypeId == (int)MstTypeId.ConfigGSPBilling
                    || data.ConfigTypeId == (int)MstTypeId.TransactionMultipleUom)
                {
                    (sender as CheckBox).IsEnabled = false;
                }
                else if (data.ConfigTypeId == (int)MstTypeId.TransactionQty
                    || data.ConfigTypeId == (int)MstTypeId.TransactionRate
                    || data.ConfigTypeId == (int)MstTypeId.CheckBox)
                {
                    if (data.IsHidden)
                        (sender as CheckBox).IsChecked = true;
                    else
                        (sender as CheckBox).IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Seven config types lock the read-only checkbox. ConfigPayment is one of them, so by the
        /// second test its checkbox is already disabled, and that test then also forces it checked.
        /// The other six stay disabled without their state being changed.
        /// </summary>
        private void cbReadOnly_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox comboBox = sender as CheckBox;
            if (comboBox != null)
            {
                TransactionConfigurationBodyData data = comboBox.DataContext as TransactionConfigurationBodyData;
                if (data != null)
                {
                    if (data.ConfigTypeId == (int)MstTypeId.ConfigPayment
                    || data.ConfigTypeId == (int)MstTypeId.TransactionItem
                    || data.ConfigTypeId == (int)MstTypeId.TransactionRate
                    || data.ConfigTypeId == (int)MstTypeId.TransactionMultipleUom
                    || data.ConfigTypeId == (int)MstTypeId.TransactionDepartment
                    || data.ConfigTypeId == (int)MstTypeId.CheckBox
                    || data.ConfigTypeId == (int)MstTypeId.TransactionBatch)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }

                    if (data.ConfigTypeId == (int)MstTypeId.ConfigPayment && !comboBox.IsEnabled)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    } 
                }
            }
        }

        /// <summary>
        /// Taken together, GSPBilling, Amount and MultipleUom rows end up disabled and checked.
        /// Payment, Item and Rate rows end up disabled with their state left as loaded. Other rows
        /// stay editable.
        /// </summary>
        private void cbRequired_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox comboBox = sender as CheckBox;
            if (comboBox != null)
            {
                TransactionConfigurationBodyData data = comboBox.DataContext as TransactionConfigurationBodyData;
                if (data != null)
                {
                    if (data.ConfigTypeId == (int)MstTypeId.ConfigGSPBilling
                        || data.ConfigTypeId == (int)MstTypeId.ConfigPayment
                        || data.ConfigTypeId == (int)MstTypeId.TransactionAmount
                        || data.ConfigTypeId == (int)MstTypeId.TransactionItem
                        || data.ConfigTypeId == (int)MstTypeId.TransactionRate)
                    {
                        (sender as CheckBox).IsEnabled = false;
                    }

                    if (data.ConfigTypeId == (int)MstTypeId.TransactionAmount
                        || data.ConfigTypeId == (int)MstTypeId.ConfigGSPBilling)
                    {
                        (sender as CheckBox).IsChecked = true;
                    }

                    if (data.ConfigTypeId == (int)MstTypeId.TransactionMultipleUom)
                    {
                        (sender as CheckBox).IsEnabled = false;
                        (sender as CheckBox).IsChecked = true;
                    } 

                }
            }
        }

        /// <summary>
        /// Saves the combo's current SelectedIndex in the shared index field each time the pointer
        /// enters a row's combo, before any change made by clicking. The value is -1 when nothing
        /// is selected.
        /// </summary>
        private void newdgCACBDefaultValue_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
                index = (sender as ComboBox).SelectedIndex;
        }
    }
}
