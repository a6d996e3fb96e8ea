/*
 * Rebuilds the header and body grids of the transaction configuration screen from a saved XML
 * configuration. Each grid gets one row per saved element, plus a row for every live screen column
 * that has no saved entry. The rows are then sorted by RNoPosition and bound to dgHeaderConfig or
 * dgBodyConfig. When a default-value cell loads, its row's TypeId decides whether it shows a plain
 * text box or an autocomplete box, and the autocomplete list is filled from the database or from
 * the session's master list. Two LostFocus handlers write the typed text or the selected master
 * back into the row's CommonMst. The methods share class fields such as headerData, bodyData,
 * autoBox, txtbox and the two grid collections, which Clear empties and unbinds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using PrivoLia;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Tools
{
    public partial class TransactionConfigurationNewUC : UserControl
    {
        /// <summary>
        /// Reads every child of each "Header" element into a row. The ColumnName, TypeId, Caption,
        /// DefaultValue, IsHidden, IsReadOnly, IsRequired and RNoPosition attributes must be
        /// present, because Attribute returns null for a missing one and reading .Value on it
        /// throws. Labels in list that match no saved ColumnName are then appended as bare rows,
        /// and the combined set is sorted and bound to the header grid.
        /// </summary>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValues(XElement xElement, List<CustomLabel> list)
        {
            ObservableCollection<TransactionConfigurationBodyData> screenConfigDataSource = new ObservableCollection<TransactionConfigurationBodyData>();
            // Collects the names of the saved columns so that labels without a saved entry can be
            // picked out after the XML loop.
            List<string> existingList = new List<string>();
            foreach (XElement headerXEle in xElement.Elements())
            {
                // Only elements named exactly "Header" are read here, so "Body" and any other
                // siblings are ignored.
                if (headerXEle.Name.ToString() == "Header")
                {
                    foreach (XElement dxee in headerXEle.Elements())
                    {
                        // headerData is a class field that is overwritten for each element. Each
                        // row is still a new object, so rows already added to the collection keep
                        // their own values.
                        headerData = new TransactionConfigurationBodyData();
                        headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                        headerData.Caption = dxee.Attribute("Caption").Value;
                        // DesignHeight and Height are optional and fall back to 25 when the
                        // attribute is absent.
                        if (dxee.Attribute("DesignHeight") != null)
                        {
                            headerData.DesignHeight = Convert.ToInt32(dxee.Attribute("DesignHeight").Value);
                        }
                        else { headerData.DesignHeight = 25; }
                        if (dxee.Attribute("Height") != null)
                        {
                            headerData.Height = Convert.ToInt32(dxee.Attribute("Height").Value);
                        }
                        else { headerData.Height = 25; }

                        // An empty DefaultValue leaves CommonMst as it was when the row was
                        // created. Otherwise the TypeId decides how the value is read.
                        if (dxee.Attribute("DefaultValue").Value != "" && dxee.Attribute("DefaultValue").Value != null)
                        {
                            // For TypeIds in the accounts group, the transaction type, or 1 to 4,
                            // the default value is a master id and the record is fetched through
                            // lh.
                            if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) || headerData.TypeId == Convert.ToInt32(MstTypeId.Transaction) || headerData.TypeId == 1 || headerData.TypeId == 2 || headerData.TypeId == 3 || headerData.TypeId == 4)
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == 0)
                            {
                                // TypeId 0 stores the default value as literal text in Name, so
                                // CommonMst must already hold an object on a new row.
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else
                            {
                                // Other types look the id up in the session's master list. A
                                // non-numeric value throws FormatException, and an id with no
                                // match throws at ToList()[0] because the list is empty.
                                headerData.CommonMst = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(dxee.Attribute("DefaultValue").Value))).ToList()[0];
                            }
                        }

                        // The flags are stored as integers and converted to bool, so any non-zero
                        // value is true. For example, "1" gives 1 and then true, and "0" gives
                        // false. A value such as "true" fails at ToInt32 with a FormatException.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        headerData.RNoPosition = Convert.ToInt32(Convert.ToInt32(dxee.Attribute("RNoPosition").Value));
                        // ConfigTypeId is optional. When it is absent, the row keeps the type's
                        // default for that property.
                        if (dxee.Attribute("ConfigTypeId") != null)
                        {
                            headerData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                        }
                        screenConfigDataSource.Add(headerData);
                        existingList.Add(headerData.ColumnName);
                    }
                }
            }
            // Labels whose Text is not among the saved names become rows with only ColumnName,
            // TypeId, ConfigTypeId and RNoPosition set. Caption, the heights, the flags and the
            // default value stay at their defaults. For example, saved {A, B} and labels {A, B, C}
            // add a single row for C.
            var unTagged = list.Where(colName => !existingList.Contains(colName.Text));
            foreach(var item in unTagged)
            {
                screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                {
                    ColumnName = item.Text,
                    TypeId = item.TypeId,
                    ConfigTypeId = item.ConfigTypeId,
                    RNoPosition = item.RNoPosition
                });
            }
            // OrderBy is a stable sort, so rows with equal RNoPosition keep their insertion order:
            // saved rows first, then unmatched labels. The sorted copy replaces the field that the
            // grid is bound to.
            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>(screenConfigDataSource.OrderBy(x => x.RNoPosition));
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Does the same as the header method for "Body" elements and live DataGrid columns. Body
        /// rows read no TypeId, height or default value. DesignWidth and Width are required
        /// attributes here, whereas the header heights are optional.
        /// </summary>
        private void BindingDataGridWithBodyXEleUnmatchedDefaultValues(XElement xElement, List<DataGridColumn> list)
        {
            ObservableCollection<TransactionConfigurationBodyData> screenConfigDataSource = new ObservableCollection<TransactionConfigurationBodyData>();
            List<string> existingList = new List<string>();
            foreach (XElement headerXEle in xElement.Elements())
            {
                if (headerXEle.Name.ToString() == "Body")
                {
                    foreach (XElement dxee in headerXEle.Elements())
                    {
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = dxee.Attribute("ColumnName").Value;
                        bodyData.Caption = dxee.Attribute("Caption").Value;
                        bodyData.DesignWidth = Convert.ToInt32(dxee.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(dxee.Attribute("Width").Value);
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        bodyData.RNoPosition = Convert.ToInt32(Convert.ToInt32(dxee.Attribute("RNoPosition").Value));
                        if (dxee.Attribute("ConfigTypeId") != null)
                        {
                            bodyData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                        }
                        screenConfigDataSource.Add(bodyData);
                        existingList.Add(bodyData.ColumnName);
                    }
                }
            }
            // Contains<object> compares each column Header to the saved strings with object
            // equality. A string header matches a saved name with the same text, but a header of
            // any other type never equals a string, so that column is always treated as unmatched.
            var unTagged = list.Where(colName => !existingList.Contains<object>(colName.Header));
            foreach(var item in unTagged)
            {
                // Text columns are tested against each known subclass, from the most specific
                // upward, and cast to it before reading Width. Every branch fills the same fields,
                // with Width and DesignWidth both taken from the column's current width.
                if (item is EntryDataGridTextColumn)
                {
                    if (item is EntryDataGridReadOnlyAmountColumn)
                    {
                        // Width.Value is the numeric part of the DataGridLength, so an Auto width
                        // gives 1 and a "2*" width gives 2. Convert.ToInt32 rounds half to even,
                        // so 120.5 becomes 120 and 121.5 becomes 122.
                        screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridReadOnlyAmountColumn)item).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridReadOnlyAmountColumn)item).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyAmountColumn)item).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyAmountColumn)item).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyAmountColumnWOStyle)
                    {
                        screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridReadOnlyAmountColumnWOStyle)item).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridReadOnlyAmountColumnWOStyle)item).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyAmountColumnWOStyle)item).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyAmountColumnWOStyle)item).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyRateColumn)
                    {
                        screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridReadOnlyRateColumn)item).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridReadOnlyRateColumn)item).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyRateColumn)item).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyRateColumn)item).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyRateColumnWOStyle)
                    {
                        screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridReadOnlyRateColumnWOStyle)item).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridReadOnlyRateColumnWOStyle)item).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyRateColumnWOStyle)item).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyRateColumnWOStyle)item).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyQtyColumn)
                    {
                        screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridReadOnlyQtyColumn)item).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridReadOnlyQtyColumn)item).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyQtyColumn)item).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyQtyColumn)item).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridRedOnlyQtyColumnWOStyle)
                    {
                        screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridRedOnlyQtyColumnWOStyle)item).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridRedOnlyQtyColumnWOStyle)item).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)(EntryDataGridRedOnlyQtyColumnWOStyle)item).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)(EntryDataGridRedOnlyQtyColumnWOStyle)item).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyTextColumn)
                    {
                        screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridReadOnlyTextColumn)item).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridReadOnlyTextColumn)item).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyTextColumn)item).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyTextColumn)item).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridReadOnlyTextColumnWOStyles)
                    {
                        screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridReadOnlyTextColumnWOStyles)item).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridReadOnlyTextColumnWOStyles)item).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyTextColumnWOStyles)item).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)(EntryDataGridReadOnlyTextColumnWOStyles)item).RNoPosition
                        });
                    }
                    else
                    {
                        // Any other EntryDataGridTextColumn, including the base type itself, falls
                        // through to this branch.
                        screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTextColumn)item).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridTextColumn)item).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)item).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)item).RNoPosition
                        });                        
                    }
                }
                else
                {
                    // Among non-text columns, only template and combo box columns get a row. An
                    // unmatched column of any other type is left out of the body grid.
                    if (item is EntryDataGridTemplateColumn)
                    {
                        screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(item.Width.Value),
                            DesignWidth = Convert.ToInt32(item.Width.Value),
                            ConfigTypeId = (item as EntryDataGridTemplateColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTemplateColumn)(item)).RNoPosition
                        });
                    }
                    else if (item is EntryDataGridComboBoxColumn)
                    {
                        screenConfigDataSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = item.Header.ToString(),
                            Width = Convert.ToInt32(item.Width.Value),
                            DesignWidth = Convert.ToInt32(item.Width.Value),
                            ConfigTypeId = (item as EntryDataGridComboBoxColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridComboBoxColumn)(item)).RNoPosition
                        });
                    }
                }
            }
            // Sorts by RNoPosition the same way as the header grid, replaces the bound field and
            // rebinds dgBodyConfig.
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>(screenConfigDataSource.OrderBy(x => x.RNoPosition));
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        #region Common Events
        /// <summary>
        /// This runs each time a row's default-value cell is loaded, and that can happen again when
        /// rows are virtualised. Each run adds another LostFocus handler and replaces the shared
        /// autoBox and txtbox fields; the handlers work out their cell from the sender.
        /// </summary>
        private void dgCACBDefaultValue_Loaded(object sender, RoutedEventArgs e)
        {
            // The shared autoBox field points at the most recently loaded cell. Senders that are
            // not autocomplete boxes are ignored.
            autoBox = sender as MyAutocompleteBox;
            if (autoBox != null)
            {
                autoBox.txtMainTextBox.LostFocus += new RoutedEventHandler(txtMainTextBox_LostFocus);
                // The cell template must place the autocomplete box directly inside a StackPanel
                // that can resolve a TextBox named "txtConfig". If FindName finds nothing, txtbox
                // is null and attaching the handler throws.
                StackPanel sp = autoBox.Parent as StackPanel;
                if (sp != null)
                {
                    txtbox = sp.FindName("txtConfig") as TextBox;
                    txtbox.LostFocus += new RoutedEventHandler(txtbox_LostFocus);
                    TransactionConfigurationBodyData bData = autoBox.DataContext as TransactionConfigurationBodyData;
                    
                    if (bData != null)
                    {
                        // The saved default name is shown before the list loads, so CommonMst must
                        // not be null on any row that reaches this point.
                        autoBox.txtMainTextBox.Text = bData.CommonMst.Name;
                        // TypeId 0 is a free-text default, so only the text box stays visible. For
                        // every other type, the text box is hidden and the autocomplete box is
                        // used.
                        if (bData.TypeId == 0)
                        {
                            autoBox.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            txtbox.Visibility = Visibility.Collapsed;
                            if (bData.TypeId == 1)
                            {
                                // TypeIds 1 to 4 each load up to 50 masters from a fixed group:
                                // accounts, parties, non-party accounts and tax accounts. The
                                // result replaces the list built on the lines before it and is
                                // appended to CommonMstList with AddRange, whereas the branches
                                // below replace CommonMstList.
                                List<CommonMstData> list = new List<CommonMstData>();
                                list.Add(new CommonMstData());
                                list = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Master);
                                autoBox.ListBoxSource = list;
                                bData.CommonMstList.AddRange(list);
                            }
                            else if (bData.TypeId == 2)
                            {
                                List<CommonMstData> list = new List<CommonMstData>();
                                list.Add(new CommonMstData());
                                list = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.Master);
                                autoBox.ListBoxSource = list;
                                bData.CommonMstList.AddRange(list);
                            }
                            else if (bData.TypeId == 3)
                            {
                                List<CommonMstData> list = new List<CommonMstData>();
                                list.Add(new CommonMstData());
                                list = lh.GetTop50MastersFromDataBase(new MstTypeGroup().NonPartiesAccountsGroup, MasterType.Master);
                                autoBox.ListBoxSource = list;
                                bData.CommonMstList.AddRange(list);
                            }
                            else if (bData.TypeId == 4)
                            {
                                List<int> typeIdList = new List<int>();
                                typeIdList = new MstTypeGroup().TaxAccountsGroup;
                                List<CommonMstData> list = new List<CommonMstData>();
                                list.Add(new CommonMstData());
                                list = lh.GetTop50MastersFromDataBase(new MstTypeGroup().TaxAccountsGroup, MasterType.Master);
                                autoBox.ListBoxSource = list;
                                bData.CommonMstList.AddRange(list);
                            }
                            else
                            {
                                // Types below Staff load up to 50 masters of that one type from
                                // the database.
                                if(bData.TypeId < Convert.ToInt32(MstTypeId.Staff))
                                {
                                    List<CommonMstData> typeList = new List<CommonMstData>();
                                    typeList.Add(new CommonMstData());
                                    typeList = lh.GetTop50MastersFromDataBase(bData.TypeId, MasterType.Master);
                                    autoBox.ListBoxSource = typeList;
                                    bData.CommonMstList = typeList;
                                }
                                else
                                {
                                    // Staff and higher types are taken from the session's master
                                    // list instead. The entries must match the TypeId, must not
                                    // have Inactive equal to 1, and must not have GroupId 1. A
                                    // blank CommonMstData is placed first in the list.
                                    List<CommonMstData> emptyStaffList = new List<CommonMstData>();
                                    emptyStaffList.Add(new CommonMstData());
                                    emptyStaffList.AddRange(LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(bData.TypeId) && x.Inactive != 1 && !(x.GroupId == 1)).ToList());
                                    autoBox.ListBoxSource = emptyStaffList;
                                    bData.CommonMstList = emptyStaffList;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs each time focus leaves the free-text box. It replaces the row's CommonMst with a
        /// new object that holds the typed text, with Id and TypeId set to -1. The local txtbox
        /// hides the class field of the same name, so the handler always works on the sender's own
        /// cell.
        /// </summary>
        private void txtbox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txtbox = (TextBox)sender;
            TransactionConfigurationBodyData bData = txtbox.DataContext as TransactionConfigurationBodyData;
            if (bData != null)
            {
                bData.CommonMst = new CommonMstData() { Name = txtbox.Text, Id = -1, TypeId = -1 };
            }
        }

        /// <summary>
        /// Runs when focus leaves the text box inside an autocomplete. The sender is that inner
        /// TextBox, so the handler walks up the visual tree to reach the owning box and its row.
        /// </summary>
        private void txtMainTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            MyAutocompleteBox autoBox = GarlaRex.Helpers.DataGridHelper.TryFindParent<MyAutocompleteBox>(sender as DependencyObject);
            if (autoBox == null)
                return;
            TransactionConfigurationBodyData bData = autoBox.DataContext as TransactionConfigurationBodyData;
            if (bData != null)
            {
                // Only a selected drop-down item is written back. With no selection, the row keeps
                // its previous CommonMst, so clearing the text does not clear the default.
                CommonMstData cData = (CommonMstData)autoBox._dropDownListBox.SelectedItem;
                if (cData != null)
                {
                    bData.CommonMst = cData;
                }
            }
        }
        #endregion

        /// <summary>
        /// Resets the screen to its empty state. The module, transaction and role combos are
        /// blanked, both notification flags are set to 0, and both grid collections are emptied
        /// before the grids are unbound.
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
    }
}
