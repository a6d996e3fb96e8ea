/*
 * Builds the row sources for the dgBodyConfig3 and dgBodyConfig4 configuration grids from the
 * Body3 and Body4 children of a configuration XElement. It adds a row for each grid column the XML
 * does not yet list, then sorts the rows by RNoPosition. Email settings are copied from
 * EmailConfiguration children into the newEmailData field, and transitBinsList is filled from the
 * first row with TypeId 8. Each default-value cell's Loaded handler shows either a plain text box
 * or an autocomplete list, chosen by the row's TypeId, and the two LostFocus handlers write the
 * typed text or the picked entry back into that row's CommonMst.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using PrivoLia;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Grid;
using TalleTor;
using DevExpress.Data;
using System.Windows.Media.Effects;
using FenlaTra;
using GarlaRex;
using System.Net.Mail;
using Newtonsoft.Json;
using BrivaVio;
using Newtonsoft.Json.Linq;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Tools
{
    #region UC - TransConfigForMultiDataGrids
    /// <summary>
    /// Interaction logic for TransConfigForMultiDataGrids.xaml
    /// </summary>
    public partial class TransConfigForMultiDataGrids : UserControl
    {
        #region --private methods--

        /// <summary>
        /// Fourth Data Grid Binding With Configuration Data Fetched From Xml Element
        /// </summary>
        /// <param name="xElement"></param>
        private void FourthDataGridBindingWithXEleUnmatchedDefaultValues(XElement xElement, List<DataGridColumn> list)
        {
            // Rows are gathered here first and only become the grid source after sorting at the
            // end, so the grid is given one finished collection.
            ObservableCollection<TransactionConfigurationBodyData> localSource = new ObservableCollection<TransactionConfigurationBodyData>();
            // Holds the ColumnName of every row read from XML; the second pass uses it to skip
            // grid columns that already have a saved row.
            List<string> existingList = new List<string>();
            // Only direct children named Body3 are read. If there are several, rows from all of
            // them are appended in document order; if there is none, the grid is built from the
            // column list alone.
            foreach (XElement BodyEle in xElement.Elements())
            {
                if (BodyEle.Name.ToString() == "Body3")
                {
                    foreach (XElement BodyDataEle in BodyEle.Elements())
                    {
                        // bodyData is a field, not a local, so after the loop it still refers to
                        // the last row parsed from Body3.
                        bodyData = new TransactionConfigurationBodyData();
                        // ColumnName, Caption, DesignWidth, Width, IsHidden, IsReadOnly,
                        // IsRequired and RNoPosition must all be present on each child. A missing
                        // one makes .Value throw NullReferenceException, and non-numeric text
                        // makes Convert.ToInt32 throw FormatException.
                        bodyData.ColumnName = BodyDataEle.Attribute("ColumnName").Value;
                        bodyData.Caption = BodyDataEle.Attribute("Caption").Value;
                        bodyData.DesignWidth = Convert.ToInt32(BodyDataEle.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(BodyDataEle.Attribute("Width").Value);
                        // Flags are stored as integers: "0" gives false and any other integer
                        // gives true, so "1" and "2" both mean true.
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(BodyDataEle.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(BodyDataEle.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(BodyDataEle.Attribute("IsRequired").Value));
                        bodyData.RNoPosition = Convert.ToInt32(BodyDataEle.Attribute("RNoPosition").Value);
                        // ConfigTypeId is optional; when it is absent, the property keeps the
                        // value the new object starts with.
                        if (BodyDataEle.Attribute("ConfigTypeId") != null)
                        {
                            bodyData.ConfigTypeId = Convert.ToInt32(BodyDataEle.Attribute("ConfigTypeId").Value);
                        }
                        localSource.Add(bodyData);
                        // Duplicate ColumnName values in the XML each produce their own row; the
                        // name simply appears twice in this list.
                        existingList.Add(bodyData.ColumnName);
                    }
                }
            }

            // Contains<object> compares each column's Header object with the saved names using
            // object equality. Only a header that is a string equal to a ColumnName counts as
            // already configured, so a header of any other type never matches and always yields a
            // new row.
            var v = list.Where(colName => !existingList.Contains<object>(colName.Header));
            // Only EntryDataGridTextColumn, EntryDataGridTemplateColumn and
            // EntryDataGridComboBoxColumn columns get a row; a column of any other type is
            // skipped.
            foreach (var dataGridColumn in v)
            {
                if (dataGridColumn is EntryDataGridTextColumn)
                {
                    // Columns with ConfigTypeId 5, 6 or 7 are added with IsHidden set and no
                    // DesignWidth. Every other column is added visible, with DesignWidth equal to
                    // its current Width. The same split is made for all three column types below.
                    if (((EntryDataGridTextColumn)dataGridColumn).ConfigTypeId == 5 || ((EntryDataGridTextColumn)dataGridColumn).ConfigTypeId == 6
                        || ((EntryDataGridTextColumn)dataGridColumn).ConfigTypeId == 7)
                    {
                        // Width.Value is the number part of the DataGridLength, so an Auto or "*"
                        // width gives its factor of 1 rather than pixels. Convert.ToInt32 rounds
                        // to the nearest integer with halves going to even, so 120.5 becomes 120
                        // and 121.5 becomes 122.
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridTextColumn)dataGridColumn).ConfigTypeId,
                            ColumnName = ((EntryDataGridTextColumn)dataGridColumn).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTextColumn)dataGridColumn).Width.Value),
                            RNoPosition = ((EntryDataGridTextColumn)dataGridColumn).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        // Caption, IsReadOnly and IsRequired are not set for columns added from
                        // the grid, so these rows carry the class's initial values for them.
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dataGridColumn.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTextColumn)dataGridColumn).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridTextColumn)dataGridColumn).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)dataGridColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)dataGridColumn).RNoPosition
                        });
                    }
                }
                else if (dataGridColumn is EntryDataGridTemplateColumn)
                {
                    // The same rule as for text columns applies: ConfigTypeId 5, 6 or 7 gives a
                    // hidden row without DesignWidth.
                    if (((EntryDataGridTemplateColumn)dataGridColumn).ConfigTypeId == 5 || ((EntryDataGridTemplateColumn)dataGridColumn).ConfigTypeId == 6
                        || ((EntryDataGridTemplateColumn)dataGridColumn).ConfigTypeId == 7)
                    {
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridTemplateColumn)dataGridColumn).ConfigTypeId,
                            ColumnName = ((EntryDataGridTemplateColumn)dataGridColumn).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTemplateColumn)dataGridColumn).Width.Value),
                            RNoPosition = ((EntryDataGridTemplateColumn)dataGridColumn).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        // Width is read through the base DataGridColumn here; it is the same
                        // property the text branch reads through the cast.
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dataGridColumn.Header.ToString(),
                            Width = Convert.ToInt32(dataGridColumn.Width.Value),
                            DesignWidth = Convert.ToInt32(dataGridColumn.Width.Value),
                            ConfigTypeId = (dataGridColumn as EntryDataGridTemplateColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTemplateColumn)dataGridColumn).RNoPosition,
                        });
                    }
                }
                else if (dataGridColumn is EntryDataGridComboBoxColumn)
                {
                    // Combo box columns follow the same hidden-or-visible split on ConfigTypeId 5,
                    // 6 or 7.
                    if (((EntryDataGridComboBoxColumn)dataGridColumn).ConfigTypeId == 5 || ((EntryDataGridComboBoxColumn)dataGridColumn).ConfigTypeId == 6
                        || ((EntryDataGridComboBoxColumn)dataGridColumn).ConfigTypeId == 7)
                    {
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridComboBoxColumn)dataGridColumn).ConfigTypeId,
                            ColumnName = ((EntryDataGridComboBoxColumn)dataGridColumn).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridComboBoxColumn)dataGridColumn).Width.Value),
                            RNoPosition = ((EntryDataGridComboBoxColumn)dataGridColumn).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dataGridColumn.Header.ToString(),
                            Width = Convert.ToInt32(dataGridColumn.Width.Value),
                            DesignWidth = Convert.ToInt32(dataGridColumn.Width.Value),
                            ConfigTypeId = (dataGridColumn as EntryDataGridComboBoxColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridComboBoxColumn)dataGridColumn).RNoPosition
                        });
                    }
                }
            }

            // OrderBy is a stable sort, so rows with equal RNoPosition keep XML rows first, then
            // columns in grid order. For example, XML rows at positions 2 and 0 and a new column
            // at 1 end up ordered 0, 1, 2. The field is replaced by a new collection, so anything
            // holding the previous instance no longer sees this grid's rows.
            screenConfigBodyDataSource3 = new ObservableCollection<TransactionConfigurationBodyData>(localSource.OrderBy(x => x.RNoPosition));
            // Assigning the new collection to ItemsSource is what refreshes dgBodyConfig3; without
            // it the grid keeps showing the old source.
            dgBodyConfig3.ItemsSource = screenConfigBodyDataSource3;

        }

        /// <summary>
        /// Fifth Data Grid Binding With Configuration Data Fetched From Xml Element
        /// </summary>
        /// <param name="xElement"></param>
        private void FifthDataGridBindingWithXEleUnmatchedDefaultValues(XElement xElement, List<DataGridColumn> list)
        {
            // Follows the same procedure as the fourth grid, but reads Body4 children and fills
            // screenConfigBodyDataSource4 and dgBodyConfig4.
            ObservableCollection<TransactionConfigurationBodyData> localSource = new ObservableCollection<TransactionConfigurationBodyData>();
            List<string> existingList = new List<string>();
            foreach (XElement BodyEle in xElement.Elements())
            {
                // Only children named Body4 are read and Body3 rows are ignored here, so each grid
                // gets its own saved layout.
                if (BodyEle.Name.ToString() == "Body4")
                {
                    foreach (XElement BodyDataEle in BodyEle.Elements())
                    {
                        // This also overwrites the shared bodyData field, so after either method
                        // runs, it points at the last row that method parsed.
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = BodyDataEle.Attribute("ColumnName").Value;
                        bodyData.Caption = BodyDataEle.Attribute("Caption").Value;
                        bodyData.DesignWidth = Convert.ToInt32(BodyDataEle.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(BodyDataEle.Attribute("Width").Value);
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(BodyDataEle.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(BodyDataEle.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(BodyDataEle.Attribute("IsRequired").Value));
                        bodyData.RNoPosition = Convert.ToInt32(BodyDataEle.Attribute("RNoPosition").Value);
                        // ConfigTypeId stays optional here too; the other attributes must exist
                        // and be numeric, as for Body3.
                        if (BodyDataEle.Attribute("ConfigTypeId") != null)
                        {
                            bodyData.ConfigTypeId = Convert.ToInt32(BodyDataEle.Attribute("ConfigTypeId").Value);
                        }
                        localSource.Add(bodyData);
                        existingList.Add(bodyData.ColumnName);
                    }
                }
            }

            // Header matching works as in the fourth grid: only string headers equal to a saved
            // ColumnName are skipped.
            var v = list.Where(colName => !existingList.Contains<object>(colName.Header));
            foreach (var dataGridColumn in v)
            {
                if (dataGridColumn is EntryDataGridTextColumn)
                {
                    // ConfigTypeId 5, 6 or 7 again yields a hidden row without DesignWidth, for
                    // every column type below.
                    if (((EntryDataGridTextColumn)dataGridColumn).ConfigTypeId == 5 || ((EntryDataGridTextColumn)dataGridColumn).ConfigTypeId == 6
                        || ((EntryDataGridTextColumn)dataGridColumn).ConfigTypeId == 7)
                    {
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridTextColumn)dataGridColumn).ConfigTypeId,
                            ColumnName = ((EntryDataGridTextColumn)dataGridColumn).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTextColumn)dataGridColumn).Width.Value),
                            RNoPosition = ((EntryDataGridTextColumn)dataGridColumn).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        // Visible rows record the column's current width as both Width and
                        // DesignWidth, with the same rounding as in the fourth grid.
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dataGridColumn.Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTextColumn)dataGridColumn).Width.Value),
                            DesignWidth = Convert.ToInt32(((EntryDataGridTextColumn)dataGridColumn).Width.Value),
                            ConfigTypeId = ((EntryDataGridTextColumn)dataGridColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTextColumn)dataGridColumn).RNoPosition
                        });
                    }
                }
                else if (dataGridColumn is EntryDataGridTemplateColumn)
                {
                    if (((EntryDataGridTemplateColumn)dataGridColumn).ConfigTypeId == 5 || ((EntryDataGridTemplateColumn)dataGridColumn).ConfigTypeId == 6
                        || ((EntryDataGridTemplateColumn)dataGridColumn).ConfigTypeId == 7)
                    {
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridTemplateColumn)dataGridColumn).ConfigTypeId,
                            ColumnName = ((EntryDataGridTemplateColumn)dataGridColumn).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridTemplateColumn)dataGridColumn).Width.Value),
                            RNoPosition = ((EntryDataGridTemplateColumn)dataGridColumn).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dataGridColumn.Header.ToString(),
                            Width = Convert.ToInt32(dataGridColumn.Width.Value),
                            DesignWidth = Convert.ToInt32(dataGridColumn.Width.Value),
                            ConfigTypeId = (dataGridColumn as EntryDataGridTemplateColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridTemplateColumn)dataGridColumn).RNoPosition,
                        });
                    }
                }
                else if (dataGridColumn is EntryDataGridComboBoxColumn)
                {
                    if (((EntryDataGridComboBoxColumn)dataGridColumn).ConfigTypeId == 5 || ((EntryDataGridComboBoxColumn)dataGridColumn).ConfigTypeId == 6
                        || ((EntryDataGridComboBoxColumn)dataGridColumn).ConfigTypeId == 7)
                    {
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ConfigTypeId = ((EntryDataGridComboBoxColumn)dataGridColumn).ConfigTypeId,
                            ColumnName = ((EntryDataGridComboBoxColumn)dataGridColumn).Header.ToString(),
                            Width = Convert.ToInt32(((EntryDataGridComboBoxColumn)dataGridColumn).Width.Value),
                            RNoPosition = ((EntryDataGridComboBoxColumn)dataGridColumn).RNoPosition,
                            IsHidden = true
                        });
                    }
                    else
                    {
                        localSource.Add(new TransactionConfigurationBodyData()
                        {
                            ColumnName = dataGridColumn.Header.ToString(),
                            Width = Convert.ToInt32(dataGridColumn.Width.Value),
                            DesignWidth = Convert.ToInt32(dataGridColumn.Width.Value),
                            ConfigTypeId = (dataGridColumn as EntryDataGridComboBoxColumn).ConfigTypeId,
                            RNoPosition = ((EntryDataGridComboBoxColumn)dataGridColumn).RNoPosition
                        });
                    }
                }
            }

            // The rows are stable-sorted by RNoPosition, then a new collection replaces
            // screenConfigBodyDataSource4.
            screenConfigBodyDataSource4 = new ObservableCollection<TransactionConfigurationBodyData>(localSource.OrderBy(x => x.RNoPosition));
            dgBodyConfig4.ItemsSource = screenConfigBodyDataSource4;
        }
        #endregion --private methods--

        #region --Private Methods--

        /// <summary>
        /// Loads the transit bins for the location selected in the header configuration
        /// </summary>
        private void GetTransitBinsListForTheSelectedLocation(List<TransactionConfigurationBodyData> localDataSource)
        {
            // Header rows take precedence: when screenConfigHeaderDataSource has any rows, the
            // localDataSource argument is not examined, even if no header row has TypeId 8.
            if (screenConfigHeaderDataSource != null && screenConfigHeaderDataSource.Count > 0)
            {
                // Only the first row with TypeId 8 is used; further matches are ignored.
                List<TransactionConfigurationBodyData> transactions = screenConfigHeaderDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (transactions != null && transactions.Count > 0)
                {
                    // The lookup runs only when that row has a CommonMst with a positive Id.
                    // Otherwise, and whenever no row matches, transitBinsList keeps its previous
                    // value.
                    if (transactions[0].CommonMst != null && transactions[0].CommonMst.Id > 0)
                        transitBinsList = ch.GetOnlyTransitBins(transactions[0].CommonMst.Id);
                }
            }
            else if (localDataSource != null && localDataSource.Count > 0)
            {
                // This fallback runs when the header source is null or empty, and applies the same
                // TypeId 8 and positive-Id rules to the rows passed in.
                List<TransactionConfigurationBodyData> transactions = localDataSource.Where(x => x.TypeId.Equals(8)).ToList();
                if (transactions != null && transactions.Count > 0)
                {
                    if (transactions[0].CommonMst != null && transactions[0].CommonMst.Id > 0)
                        transitBinsList = ch.GetOnlyTransitBins(transactions[0].CommonMst.Id);
                }
            }
        }


        #endregion

        #region --Email Configuration--

        /// <summary>
        /// Copies the ToEmail, Cc, Bcc, Subject and Body attributes from each child of every
        /// EmailConfiguration element into the newEmailData field. An absent attribute leaves the
        /// field's earlier value. When several children carry the same attribute, the last one read
        /// wins, so two children with Subject "A" then "B" leave the subject as "B". Children of
        /// other elements are ignored.
        /// </summary>
        private void FillingEmailConfigurationValuesNew(XElement xElement)
        {
            foreach (XElement emailEle in xElement.Elements())
            {
                if (emailEle.Name.ToString() == "EmailConfiguration")
                {
                    foreach (XElement emailConfigEle in emailEle.Elements())
                    {
                        // The XML attribute is named ToEmail while the property is To; the other
                        // four keep the same name on both sides.
                        if (emailConfigEle.Attribute("ToEmail") != null)
                            newEmailData.To = emailConfigEle.Attribute("ToEmail").Value;

                        if (emailConfigEle.Attribute("Cc") != null)
                            newEmailData.Cc = emailConfigEle.Attribute("Cc").Value;

                        if (emailConfigEle.Attribute("Bcc") != null)
                            newEmailData.Bcc = emailConfigEle.Attribute("Bcc").Value;

                        if (emailConfigEle.Attribute("Subject") != null)
                            newEmailData.Subject = emailConfigEle.Attribute("Subject").Value;

                        if (emailConfigEle.Attribute("Body") != null)
                            newEmailData.Body = emailConfigEle.Attribute("Body").Value;
                    }
                }
            }
        }


        #endregion

        /// <summary>
        /// Runs when a default-value cell's autocomplete box loads. The sender must be a
        /// MyAutocompleteBox inside a StackPanel that also holds a TextBox named txtConfig, and its
        /// DataContext must be a row with a non-null CommonMst; otherwise one of the dereferences
        /// below throws NullReferenceException.
        /// </summary>
        private void dgCACBDefaultValue_Loaded(object sender, RoutedEventArgs e)
        {
            // autoBox and txtbox are fields, and each row's Loaded event overwrites them. The
            // LostFocus handlers work out their row from the sender.
            autoBox = sender as MyAutocompleteBox;
            // The LostFocus handler is attached to the inner txtMainTextBox, which is why
            // txtMainTextBox_LostFocus has to search upward for the owning box.
            autoBox.txtMainTextBox.LostFocus += new RoutedEventHandler(txtMainTextBox_LostFocus);

            StackPanel panel = autoBox.Parent as StackPanel;
            // FindName resolves txtConfig through the panel's namescope, so the TextBox found is
            // the one declared beside this box.
            txtbox = panel.FindName("txtConfig") as TextBox;
            txtbox.LostFocus += new RoutedEventHandler(txtbox_LostFocus);

            TransactionConfigurationBodyData listItem = autoBox.DataContext as TransactionConfigurationBodyData;
            // Shows the currently stored value's name in the box before any list is assigned.
            autoBox.txtMainTextBox.Text = listItem.CommonMst.Name;
            // For TypeId 0, the autocomplete box is hidden and the plain text box stays visible
            // for free text. Every other TypeId hides the text box and fills a pick list instead.
            if (listItem.TypeId == 0)
            {
                autoBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                txtbox.Visibility = Visibility.Collapsed;
                if (listItem.TypeId == 1)
                {
                    // TypeIds 1, 2 and 3 each take a list of type ids from MstTypeGroup
                    // (AccountsGroup, PartiesGroup or NonPartiesAccountsGroup). They call
                    // lh.GetTop50PartyMstDataList once per id and concatenate the results in group
                    // order.
                    List<int> accountsGroup = new MstTypeGroup().AccountsGroup;
                    List<CommonMstData> filterAccountsList = new List<CommonMstData>();
                    // In every branch, an empty CommonMstData is placed first, ahead of every
                    // fetched entry.
                    filterAccountsList.Add(new CommonMstData());

                    List<PartyMstData> localList = new List<PartyMstData>();
                    foreach (int tId in accountsGroup)
                    {
                        localList.AddRange(lh.GetTop50PartyMstDataList(tId));
                    }
                    foreach (PartyMstData data in localList)
                    {
                        filterAccountsList.Add(data.BaseData);
                    }
                    autoBox.ListBoxSource = filterAccountsList;
                    // For TypeIds 1 to 3, the entries are appended to the row's existing
                    // CommonMstList, so that list must already exist and it keeps whatever it held
                    // before. The autocomplete box gets the separate filter list.
                    listItem.CommonMstList.AddRange(filterAccountsList);
                }
                else if (listItem.TypeId == 2)
                {
                    List<int> partyList = new MstTypeGroup().PartiesGroup;
                    List<CommonMstData> filterPartyList = new List<CommonMstData>();
                    filterPartyList.Add(new CommonMstData());

                    List<PartyMstData> localList = new List<PartyMstData>();
                    foreach (int tId in partyList)
                    {
                        localList.AddRange(lh.GetTop50PartyMstDataList(tId));
                    }
                    foreach (PartyMstData data in localList)
                    {
                        filterPartyList.Add(data.BaseData);
                    }

                    autoBox.ListBoxSource = filterPartyList;
                    listItem.CommonMstList.AddRange(filterPartyList);
                }
                else if (listItem.TypeId == 3)
                {
                    List<int> partyAccountList = new MstTypeGroup().NonPartiesAccountsGroup;
                    List<CommonMstData> filterPartyAccountUserList = new List<CommonMstData>();
                    filterPartyAccountUserList.Add(new CommonMstData());
                    List<PartyMstData> localList = new List<PartyMstData>();
                    foreach (int tId in partyAccountList)
                    {
                        localList.AddRange(lh.GetTop50PartyMstDataList(tId));
                    }
                    foreach (PartyMstData data in localList)
                    {
                        filterPartyAccountUserList.Add(data.BaseData);
                    }

                    autoBox.ListBoxSource = filterPartyAccountUserList;
                    listItem.CommonMstList.AddRange(filterPartyAccountUserList);
                }
                else
                {
                    // Any other TypeId below MstTypeId.Product is fetched as a single type through
                    // lh.GetTop50PartyMstDataList.
                    if (listItem.TypeId < Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Product))
                    {
                        List<CommonMstData> source = new List<CommonMstData>();
                        source.Add(new CommonMstData());

                        List<PartyMstData> localList = lh.GetTop50PartyMstDataList(listItem.TypeId);
                        foreach (PartyMstData data in localList)
                        {
                            source.Add(data.BaseData);
                        }

                        autoBox.ListBoxSource = source;
                        // Here CommonMstList is replaced by the same list instance the box
                        // displays, so a later change to one shows in the other.
                        listItem.CommonMstList = source;
                    }
                    else
                    {
                        // TypeIds at or above Product come from
                        // LoginUserSession._LoginMstDataList, keeping entries with the same TypeId
                        // whose Inactive is not 1 and whose GroupId is not 1. No fetch through lh
                        // is made.
                        List<CommonMstData> source = new List<CommonMstData>();
                        source.Add(new CommonMstData());

                        source.AddRange(LoginUserSession._LoginMstDataList
                            .Where(x => x.TypeId.Equals(listItem.TypeId) && x.Inactive != 1 && (x.GroupId != 1)).ToList());
                        autoBox.ListBoxSource = source;
                        listItem.CommonMstList = source;
                    }
                }
            }
        }

        /// <summary>
        /// Stores whatever is in the free-text box as the row's value. The local txtbox shadows the
        /// field of the same name, so this handler never reads or changes that field.
        /// </summary>
        private void txtbox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txtbox = (TextBox)sender;
            TransactionConfigurationBodyData listItem = txtbox.DataContext as TransactionConfigurationBodyData;
            // A null DataContext, or one of another type, leaves the row unchanged.
            if (listItem != null)
            {
                // The typed text becomes a new CommonMstData with Id -1 and TypeId -1, replacing
                // any earlier CommonMst. Even an empty box stores a new entry each time focus is
                // lost.
                CommonMstData item = new CommonMstData();
                item.Name = txtbox.Text;
                item.Id = -1;
                item.TypeId = -1;
                listItem.CommonMst = item;
            }
        }

        /// <summary>
        /// Writes the entry picked in the autocomplete drop-down back to the row when the inner
        /// text box loses focus.
        /// </summary>
        private void txtMainTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // The sender is the inner text box, so the owning MyAutocompleteBox is found by
            // walking up from it; if no such parent is found, the handler does nothing.
            MyAutocompleteBox autoBox = GarlaRex.Helpers.DataGridHelper.TryFindParent<MyAutocompleteBox>(sender as DependencyObject);
            if (autoBox == null)
                return;
            TransactionConfigurationBodyData listItem = autoBox.DataContext as TransactionConfigurationBodyData;
            if (listItem != null)
            {
                // The selected item must be a CommonMstData, or the cast throws
                // InvalidCastException. With no selection, CommonMst is left as it was, so text
                // typed without picking an entry does not change the row.
                CommonMstData itemSource = (CommonMstData)autoBox._dropDownListBox.SelectedItem;
                if (itemSource != null)
                {
                    listItem.CommonMst = itemSource;
                }
            }
        }
    }
    #endregion Class - TransConfigForMultiDataGrids
}
