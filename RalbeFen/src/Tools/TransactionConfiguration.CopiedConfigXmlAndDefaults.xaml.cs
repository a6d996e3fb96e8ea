/*
 * Turns the live header controls and body grid columns of a transaction screen into editable
 * configuration rows, and writes the edited rows back out as one XML element. The binding methods
 * create one TransactionConfigurationBodyData per header label or grid column, append it to the
 * shared screenConfigHeaderDataSource or screenConfigBodyDataSource list, and then bind that list
 * to dgHeaderConfig or dgBodyConfig. The XML builder reads those same lists together with hData
 * and newEmailData. It also changes some row flags in place before writing them, so the bound
 * grids show the changed values afterwards. The lists must be filled before the XML is built, or
 * only the root element with its attributes comes out.
 */
using TalleTor;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using VersionControl;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration : System.Windows.Controls.UserControl
    {
        #region Method

        /// <summary>
        /// Picks out the header labels worth configuring, keeping the order of the panels.
        /// GetVisualChild finds a CustomLabel inside each panel, and panels with none are skipped.
        /// An empty input list gives an empty result.
        /// </summary>
        public List<CustomLabel> GetHeaderCustomLabelListForUDC(List<HorizontalStackPanel> udcSPList)
        {
            List<CustomLabel> headerList = new List<CustomLabel>();
            
            foreach (HorizontalStackPanel item in udcSPList)
            {
                CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(item);

                // A type 6 or 7 label whose panel is visible is dropped here, even if
                // IsConfigurable is set, because the else branch is never reached for it.
                if (lbl != null && (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7)) //Hidden
                {
                    if (item.Visibility == Visibility.Collapsed)
                    {
                        // The panel's Collapsed state is copied onto the label, so the binding
                        // method reads it from label.Visibility and marks the row hidden.
                        lbl.Visibility = item.Visibility;
                    
                        headerList.Add(lbl);
                    }
                }
                else
                {
                    if (lbl != null && lbl.IsConfigurable)
                    {
                        headerList.Add(lbl);
                    } 
                }
            }

            return headerList;
        }

        /// <summary>
        /// Builds one header row per label from GetHeaderCustomLabelListForUDC. The rows are
        /// appended to screenConfigHeaderDataSource, which this method never clears, so calling it
        /// twice adds every label twice.
        /// </summary>
        private void BindingDataGridWithHeaderDefaultValuesNewForUDC(List<HorizontalStackPanel> udcSPList)
        {
            int currentMenuItemId = this.hData.Transaction.MenuItemId;

            if (this.hData.Transaction.BaseMenuItemId > 0)
                currentMenuItemId = this.hData.Transaction.BaseMenuItemId;

            List<CustomLabel> labelList = GetHeaderCustomLabelListForUDC(udcSPList);

            foreach (CustomLabel label in labelList)
            {
                // A fresh object is created on each pass, so every row in the list is its own
                // instance, even though the headerData field ends up holding only the last one.
                this.headerData = new TransactionConfigurationBodyData();

                this.headerData.ColumnName = label.Text;
                this.headerData.TypeId = label.TypeId;
                this.headerData.RNoPosition = label.RNoPosition;
                this.headerData.ConfigTypeId = label.ConfigTypeId;
                // Convert.ToInt32 rounds to the nearest whole number, so a height of 24.6 becomes
                // 25. Each label needs an explicit Height, because an unset one is NaN and makes
                // the conversion throw. DesignHeight and Height start out equal, and the XML
                // builder later treats any difference between them as a user change worth saving.
                this.headerData.DesignHeight = Convert.ToInt32(label.Height);
                this.headerData.Height = Convert.ToInt32(label.Height);

                // For labels supplied by GetHeaderCustomLabelListForUDC, type 6 and 7 labels are
                // always Collapsed at this point, so IsHidden comes out true for them.
                if (this.headerData.ConfigTypeId == 6 || this.headerData.ConfigTypeId == 7)
                {
                    if (label.Visibility == System.Windows.Visibility.Collapsed)
                        this.headerData.IsHidden = true;
                    else this.headerData.IsHidden = false;
                }
                
                // Type 3 rows are marked read-only only when the label is disabled, but the XML
                // builder clears this flag again before it writes.
                if (this.headerData.ConfigTypeId == 3 && !label.IsEnabled) //Read Only
                    this.headerData.IsReadOnly = true;
                
                if (this.headerData.ConfigTypeId == 7 && !label.IsEnabled) //Hidden or Read Only
                    this.headerData.IsReadOnly = true;

                // Every type 8 row starts out required, and the XML builder clears this flag again
                // at save time.
                if (this.headerData.ConfigTypeId == 8) //Required
                    this.headerData.IsRequired = true;

                this.screenConfigHeaderDataSource.Add(this.headerData);
            }

            // The grid is bound to the shared list, so edits made in dgHeaderConfig land directly
            // in the rows the XML builder reads.
            dgHeaderConfig.ItemsSource = this.screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Serializes the configuration into a TransactionConfiguration root element. It holds a
        /// Header element, then a Body element, then an EmailConfiguration element, and each one is
        /// added only when it has children. Rows that still match their design defaults are left
        /// out. RNo numbers only the rows actually written, counting from 1 in each section.
        /// </summary>
        private XElement GetXElementForScreenConfigurationDataNew()
        {
            // Passing booleans straight to XAttribute writes SendSMS and SendEmail as true or
            // false, while the row flags below are written as 0 or 1 through Convert.ToInt32.
            XElement xRoot = new XElement("TransactionConfiguration",
                           new XAttribute("MenuItemId", this.hData.Transaction.MenuItemId),
                           new XAttribute("UserRoleId", this.hData.UserRole.Id),
                           new XAttribute("SendSMS", this.hData.SendSMS),
                           new XAttribute("SendEmail", this.hData.SendEmail));

            // Example: with header rows A, B and C, where A is left out as unchanged, B is written
            // with RNo 1 and C with RNo 2.
            int DefaultRNo = 0;
            XElement xHeader = new XElement("Header");
            foreach (TransactionConfigurationBodyData item in this.screenConfigHeaderDataSource)
            {
                // Types 1 and 2 can never be saved as required. The else branch sets true only
                // where the flag is already true, so other types keep their value.
                if (item.ConfigTypeId == 1 || item.ConfigTypeId == 2) //ControlName, Label
                { //This configuration is not required
                    if (item.IsRequired)
                        item.IsRequired = false;
                }
                else { if (item.IsRequired) item.IsRequired = true; }

                // Type 3 rows are always written with IsReadOnly 0, whatever the binding step set.
                if (item.ConfigTypeId == 3 && item.IsReadOnly) //NumberBox / TextBox
                    item.IsReadOnly = false;
                
                if (item.ConfigTypeId == 8) //Required
                {
                    if (item.IsRequired) item.IsRequired = false;
                }

                // Heights below 25 are raised to 25. Example: a design height of 18 becomes Height
                // 25 while DesignHeight stays 18, so the two now differ and the row is written
                // even if nothing else changed.
                if (item.Height < 25)
                    item.Height = 25;

                // For types other than 6 and 7, a row is skipped only when it has no caption, an
                // unchanged height, no flags, no IsLable and no CommonMst name. A CommonMst with a
                // positive Id but an empty Name therefore does not, on its own, cause the row to
                // be written.
                if (item.ConfigTypeId != 6 && item.ConfigTypeId != 7) //Hidden, Read Only
                {
                    if (string.IsNullOrEmpty(item.Caption) && item.DesignHeight == item.Height && !item.IsHidden && !item.IsReadOnly && !item.IsRequired &&
                        !item.IsLable && (item.CommonMst == null || string.IsNullOrEmpty(item.CommonMst.Name))) { }
                    else
                    {
                        // The default value is the CommonMst Id when it is positive, otherwise the
                        // Name when TypeId is 0, otherwise empty. Example: Id 12 gives "12", while
                        // Id 0 with a Name and TypeId 1 gives an empty value.
                        string DefaultValue = string.Empty;
                        if (item.CommonMst != null)
                        {
                            if (item.CommonMst.Id > 0)
                                DefaultValue = item.CommonMst.Id.ToString();
                            else if (!string.IsNullOrEmpty(item.CommonMst.Name) && item.TypeId == 0)
                                DefaultValue = item.CommonMst.Name;
                        }

                        // The counter advances only for rows that are written, which keeps RNo
                        // free of gaps.
                        DefaultRNo++;

                        // ColumnName and Caption must not be null here, because XAttribute throws
                        // ArgumentNullException on a null value.
                        XElement xAData = new XElement("HeaderData",
                            new XAttribute("RNo", DefaultRNo),
                            new XAttribute("ColumnName", item.ColumnName),
                            new XAttribute("TypeId", item.TypeId),
                            new XAttribute("Caption", item.Caption),
                            new XAttribute("DefaultValue", DefaultValue),
                            new XAttribute("DesignHeight", item.DesignHeight),
                            new XAttribute("Height", item.Height),
                            new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                            new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                            new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                            new XAttribute("CheckWithDB", Convert.ToInt32(item.CheckWithDB)),
                            new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                            new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId)),
                            new XAttribute("IsLable", Convert.ToInt32(item.IsLable)));

                        xHeader.Add(xAData);
                    }
                }
                else if (item.ConfigTypeId == 6 || item.ConfigTypeId == 7) //Hidden, Read Only
                {
                    // A hidden type 6 or 7 row is saved through this branch when it carries a
                    // default name, a changed height or IsLable. Its caption, required flag and
                    // read-only flag are cleared first, both in the XML and in the bound row, so
                    // only the default value, the height and the remaining flags are kept.
                    if ((item.CommonMst != null && !string.IsNullOrEmpty(item.CommonMst.Name) && item.IsHidden) || item.DesignHeight != item.Height || item.IsLable)
                    {
                        item.Caption = string.Empty;
                        item.IsRequired = false;
                        item.IsReadOnly = false;

                        string DefaultValue = string.Empty;
                        if (item.CommonMst != null)
                        {
                            if (item.CommonMst.Id > 0)
                                DefaultValue = item.CommonMst.Id.ToString();
                            else if (!string.IsNullOrEmpty(item.CommonMst.Name) && item.TypeId == 0)
                                DefaultValue = item.CommonMst.Name;
                        }

                        // This shares the header counter with the other branches, so rows of every
                        // type are numbered in one sequence.
                        DefaultRNo++;

                        XElement xAData = new XElement("HeaderData",
                        new XAttribute("RNo", DefaultRNo),
                        new XAttribute("ColumnName", item.ColumnName),
                        new XAttribute("TypeId", item.TypeId),
                        new XAttribute("Caption", item.Caption),
                        new XAttribute("DefaultValue", DefaultValue),
                        new XAttribute("DesignHeight", item.DesignHeight),
                        new XAttribute("Height", item.Height),
                        new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                        new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                        new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                        new XAttribute("CheckWithDB", Convert.ToInt32(item.CheckWithDB)),
                        new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                        new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId)),
                        new XAttribute("IsLable", Convert.ToInt32(item.IsLable)));

                        xHeader.Add(xAData);
                    }
                    else if (string.IsNullOrEmpty(item.Caption) && item.IsHidden && !item.IsReadOnly && !item.IsRequired && !item.CheckWithDB && (item.CommonMst == null ||
                        string.IsNullOrEmpty(item.CommonMst.Name)) && item.DesignHeight == item.Height && !item.IsLable) { }
                    else
                    {
                        // Type 6 and 7 rows reach this branch when they are not the plain hidden
                        // default. For example, a row the user made visible has IsHidden false, so
                        // it is written here with its caption and flags kept.
                        string DefaultValue = string.Empty;
                        if (item.CommonMst != null)
                        {
                            if (item.CommonMst.Id > 0)
                                DefaultValue = item.CommonMst.Id.ToString();
                            else if (!string.IsNullOrEmpty(item.CommonMst.Name) && item.TypeId == 0)
                                DefaultValue = item.CommonMst.Name;
                        }
                        
                        DefaultRNo++;

                        XElement xAData = new XElement("HeaderData",
                            new XAttribute("RNo", DefaultRNo),
                            new XAttribute("ColumnName", item.ColumnName),
                            new XAttribute("TypeId", item.TypeId),
                            new XAttribute("Caption", item.Caption),
                            new XAttribute("DefaultValue", DefaultValue),
                            new XAttribute("DesignHeight", item.DesignHeight),
                            new XAttribute("Height", item.Height),
                            new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                            new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                            new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                            new XAttribute("CheckWithDB", Convert.ToInt32(item.CheckWithDB)),
                            new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                            new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId)),
                            new XAttribute("IsLable", Convert.ToInt32(item.IsLable)));

                        xHeader.Add(xAData);
                    }
                }
            }
                        
            // A header with nothing changed adds no Header element at all.
            if (xHeader.HasElements)
                xRoot.Add(xHeader);

            XElement xBody = new XElement("Body");
            // i is the RNo of the body rows and advances only when a row is written, in the same
            // way as DefaultRNo for the header.
            int i = 0;
            foreach (TransactionConfigurationBodyData item in this.screenConfigBodyDataSource)
            {
                if (i < this.screenConfigBodyDataSource.Count)
                {
                    // Types 1, 2 and 6 are never saved as required, and types 3 and 7 are never
                    // saved as read-only. All other types keep their flags.
                    if (item.ConfigTypeId == 2 || item.ConfigTypeId == 1 || item.ConfigTypeId == 6) //ControlName, Label, //Hidden
                        item.IsRequired = false;
                    else if (item.IsRequired) item.IsRequired = true;

                    if (item.ConfigTypeId == 3 || item.ConfigTypeId == 7) //NumberBox / TextBox, //Read Only
                        item.IsReadOnly = false;
                    else if (item.IsReadOnly) item.IsReadOnly = true;

                    if (item.ConfigTypeId == 5 || item.ConfigTypeId == 6 || item.ConfigTypeId == 7) //Read Only Text Box Column, Read Only DataGrid Template Column
                    {
                        if (item.IsHidden)
                            item.IsHidden = true;
                        else item.IsHidden = false;
                    }

                    // For types other than 5, 6 and 7, a row is skipped when it has no caption, an
                    // unchanged width and no flags. Type 10 rows are always read-only from
                    // binding, and that flag is not cleared above, so they are always written.
                    if (item.ConfigTypeId != 5 && item.ConfigTypeId != 6 && item.ConfigTypeId != 7) //Read Only Txt Col
                    {
                        if (string.IsNullOrEmpty(item.Caption) && item.DesignWidth == item.Width && !item.IsHidden && !item.IsReadOnly && !item.IsRequired) { }
                        else
                        {
                            i = i + 1;

                            XElement xBData = new XElement("BodyData",
                                new XAttribute("RNo", i),
                                new XAttribute("ColumnName", item.ColumnName),
                                new XAttribute("Caption", item.Caption),
                                new XAttribute("DesignWidth", Convert.ToInt32(item.DesignWidth)),
                                new XAttribute("Width", Convert.ToInt32(item.Width)),
                                new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                                new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                                new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                                new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                                new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId)));

                            xBody.Add(xBData);
                        }
                    }
                    else if (item.ConfigTypeId == 5 || item.ConfigTypeId == 6 || item.ConfigTypeId == 7) //Read Only Text Box Column, Read Only DataGrid Template Column, Read Only ComboBox, ReadOnlyCheckBox
                    {
                        // Hidden rows of types 5, 6 and 7 are never written. The inner skip test
                        // requires IsHidden to be true, so every visible row of these types is
                        // written.
                        if (!item.IsHidden)
                        {
                            if (string.IsNullOrEmpty(item.Caption) && item.DesignWidth == item.Width && item.IsHidden && !item.IsReadOnly && !item.IsRequired) { }
                            else
                            {
                                i = i + 1;

                                XElement xBData = new XElement("BodyData",
                                    new XAttribute("RNo", i),
                                    new XAttribute("ColumnName", item.ColumnName),
                                    new XAttribute("Caption", item.Caption),
                                    new XAttribute("DesignWidth", Convert.ToInt32(item.DesignWidth)),
                                    new XAttribute("Width", Convert.ToInt32(item.Width)),
                                    new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                                    new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                                    new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                                    new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                                    new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId)));

                                xBody.Add(xBData);
                            }
                        }
                    }
                }
            }
            // A body with no written rows adds no Body element.
            if (xBody.HasElements)
                xRoot.Add(xBody);

            XElement xEmailConfiguration = new XElement("EmailConfiguration");
            // The email element is added when any one of the five fields is non-empty. All five
            // are then written, so none of them may be null at that point, because XAttribute
            // would throw.
            if (!string.IsNullOrEmpty(this.newEmailData.To) ||
            !string.IsNullOrEmpty(this.newEmailData.Cc) ||
            !string.IsNullOrEmpty(this.newEmailData.Bcc) ||
            !string.IsNullOrEmpty(this.newEmailData.Subject) ||
            !string.IsNullOrEmpty(this.newEmailData.Body))
            {
                XElement x_Mail_Data = new XElement("EmailConfigurationData",
                                            new XAttribute("ToEmail", this.newEmailData.To),
                                            new XAttribute("Cc", this.newEmailData.Cc),
                                            new XAttribute("Bcc", this.newEmailData.Bcc),
                                            new XAttribute("Subject", this.newEmailData.Subject),
                                            new XAttribute("Body", this.newEmailData.Body));
                xEmailConfiguration.Add(x_Mail_Data);
            }
            if (xEmailConfiguration.HasElements)
                xRoot.Add(xEmailConfiguration);

            return xRoot;
        }

        /// <summary>
        /// Builds one body row per grid column for the menu item, appends the rows to
        /// screenConfigBodyDataSource and binds that list to dgBodyConfig. Like the header method,
        /// it never clears the list, so repeated calls duplicate the rows.
        /// </summary>
        private void BindingDataGridWithBodyDefaultValuesLayout()
        {
            int currentMenuItemId = this.hData.Transaction.MenuItemId;

            // A positive BaseMenuItemId wins over the menu item's own id. Example: MenuItemId 40
            // with BaseMenuItemId 12 looks up the columns for 12, while BaseMenuItemId 0 keeps 40.
            if (this.hData.Transaction.BaseMenuItemId > 0)
                currentMenuItemId = this.hData.Transaction.BaseMenuItemId;

            // Column types other than the ones tested below still add a row, but with only default
            // property values.
            List<DataGridColumn> headerList = GetBodyDataGridHeaderList(currentMenuItemId);

            foreach (DataGridColumn column in headerList)
            {
                this.bodyData = new TransactionConfigurationBodyData();

                // At most one of the template, text, combo and checkbox branches runs. The
                // multi-text test below is a separate if, so a column that also matches it has its
                // values overwritten there.
                if (column is EntryDataGridTemplateColumn)
                {
                    // Each column must have a header, because calling ToString on a null Header
                    // throws.
                    this.bodyData.ColumnName = column.Header.ToString();
                    // Width.Value is the raw number of the DataGridLength whatever its unit, so a
                    // star-sized column of 2* is recorded as width 2.
                    this.bodyData.DesignWidth = Convert.ToInt32(column.Width.Value);
                    this.bodyData.Width = Convert.ToInt32(column.Width.Value);
                    this.bodyData.RNoPosition = ((EntryDataGridTemplateColumn)column).RNoPosition;
                    this.bodyData.ConfigTypeId = ((EntryDataGridTemplateColumn)column).ConfigTypeId;

                    // For types 5, 6 and 7, a Collapsed column starts out hidden. For type 9, a
                    // visible column sets IsHidden to false. Type 10 is hidden when Collapsed and
                    // is always read-only.
                    if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7) //Read Only Text Box Column, Read Only DataGrid Template Column, Read Only ComboBox
                    {
                        if (((EntryDataGridTemplateColumn)column).Visibility == System.Windows.Visibility.Collapsed)
                            this.bodyData.IsHidden = true;
                    }
                    else if (bodyData.ConfigTypeId == 9) //ReadOnlyCheckBox
                    {
                        if (((EntryDataGridTemplateColumn)column).Visibility == System.Windows.Visibility.Visible)
                            this.bodyData.IsHidden = false;
                    }
                    else if (bodyData.ConfigTypeId == 10) //Hidden
                    {
                        if (((EntryDataGridTemplateColumn)column).Visibility == System.Windows.Visibility.Collapsed)
                            this.bodyData.IsHidden = true;

                        // This read-only flag survives the XML builder, which clears IsReadOnly
                        // only for types 3 and 7, so type 10 rows are always saved.
                        this.bodyData.IsReadOnly = true;
                    }
                }
                else if (column is EntryDataGridTextColumn)
                {
                    this.bodyData.ColumnName = column.Header.ToString();
                    this.bodyData.DesignWidth = Convert.ToInt32(column.Width.Value);
                    this.bodyData.Width = Convert.ToInt32(column.Width.Value);
                    this.bodyData.RNoPosition = ((EntryDataGridTextColumn)column).RNoPosition;
                    this.bodyData.ConfigTypeId = ((EntryDataGridTextColumn)column).ConfigTypeId;
                    if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7) //Read Only Text Box Column, Read Only DataGrid Template Column, Read Only ComboBox
                    {
                        if (((EntryDataGridTextColumn)column).Visibility == System.Windows.Visibility.Collapsed)
                            this.bodyData.IsHidden = true;
                    }
                    else if (bodyData.ConfigTypeId == 9) //ReadOnlyCheckBox
                    {
                        if (((EntryDataGridTextColumn)column).Visibility == System.Windows.Visibility.Visible)
                            this.bodyData.IsHidden = false;
                    }
                    else if (bodyData.ConfigTypeId == 10) //Hidden
                    {
                        if (((EntryDataGridTextColumn)column).Visibility == System.Windows.Visibility.Collapsed)
                            this.bodyData.IsHidden = true;

                        this.bodyData.IsReadOnly = true;
                    }
                }
                else if (column is EntryDataGridComboBoxColumn)
                {
                    this.bodyData.ColumnName = column.Header.ToString();
                    this.bodyData.DesignWidth = Convert.ToInt32(column.Width.Value);
                    this.bodyData.Width = Convert.ToInt32(column.Width.Value);
                    this.bodyData.RNoPosition = ((EntryDataGridComboBoxColumn)column).RNoPosition;
                    this.bodyData.ConfigTypeId = ((EntryDataGridComboBoxColumn)column).ConfigTypeId;

                    if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7) //Read Only Text Box Column, Read Only DataGrid Template Column, Read Only ComboBox
                    {
                        if (((EntryDataGridComboBoxColumn)column).Visibility == System.Windows.Visibility.Collapsed)
                            this.bodyData.IsHidden = true;
                    }
                }
                else if (column is EntryDataGridCheckBoxColumn)
                {
                    this.bodyData.ColumnName = column.Header.ToString();
                    this.bodyData.DesignWidth = Convert.ToInt32(column.Width.Value);
                    this.bodyData.Width = Convert.ToInt32(column.Width.Value);
                    this.bodyData.RNoPosition = ((EntryDataGridCheckBoxColumn)column).RNoPosition;
                    this.bodyData.ConfigTypeId = ((EntryDataGridCheckBoxColumn)column).ConfigTypeId;

                    if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7) //Read Only Text Box Column, Read Only DataGrid Template Column, Read Only ComboBox
                    {
                        if (((EntryDataGridCheckBoxColumn)column).Visibility == System.Windows.Visibility.Collapsed)
                            this.bodyData.IsHidden = true;
                    }
                }
                
                // Multi-text columns follow the same rules as template and text columns, including
                // the forced read-only flag for type 10.
                if (column is EntryDataGridMultiTextColumn)
                {
                    this.bodyData.ColumnName = column.Header.ToString();
                    this.bodyData.DesignWidth = Convert.ToInt32(column.Width.Value);
                    this.bodyData.Width = Convert.ToInt32(column.Width.Value);
                    this.bodyData.RNoPosition = ((EntryDataGridMultiTextColumn)column).RNoPosition;
                    this.bodyData.ConfigTypeId = ((EntryDataGridMultiTextColumn)column).ConfigTypeId;

                    if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7) //Read Only Text Box Column, Read Only DataGrid Template Column, Read Only ComboBox
                    {
                        if (((EntryDataGridMultiTextColumn)column).Visibility == System.Windows.Visibility.Collapsed)
                            this.bodyData.IsHidden = true;
                    }
                    else if (bodyData.ConfigTypeId == 9) //ReadOnlyCheckBox
                    {
                        if (((EntryDataGridMultiTextColumn)column).Visibility == System.Windows.Visibility.Visible)
                            this.bodyData.IsHidden = false;
                    }
                    else if (bodyData.ConfigTypeId == 10) //Hidden
                    {
                        if (((EntryDataGridMultiTextColumn)column).Visibility == System.Windows.Visibility.Collapsed)
                            this.bodyData.IsHidden = true;

                        this.bodyData.IsReadOnly = true;
                    }
                }

                // Every column adds a row, whichever branch ran, so the list keeps the same order
                // as the column list.
                this.screenConfigBodyDataSource.Add(this.bodyData);
            }

            dgBodyConfig.ItemsSource = this.screenConfigBodyDataSource;
        }

        /// <summary>
        /// The POS version of the body binding reads its columns from GetPOSBodyDataGridHeaderList
        /// and handles only template, text and combo columns. Only types 5, 6 and 7 get the
        /// Collapsed-to-hidden rule, so type 10 columns here are not made read-only.
        /// </summary>
        private void BindingPOSDataGridWithBodyDefaultValuesLayout()
        {
            int currentMenuItemId = this.hData.Transaction.MenuItemId;

            if (this.hData.Transaction.BaseMenuItemId > 0)
                currentMenuItemId = this.hData.Transaction.BaseMenuItemId;

            // Any other column type, such as a checkbox or multi-text column, still adds a row,
            // but with only default property values.
            List<DataGridColumn> headerList = GetPOSBodyDataGridHeaderList(currentMenuItemId);

            foreach (DataGridColumn column in headerList)
            {
                this.bodyData = new TransactionConfigurationBodyData();

                if (column is EntryDataGridTemplateColumn)
                {
                    this.bodyData.ColumnName = column.Header.ToString();
                    this.bodyData.DesignWidth = Convert.ToInt32(column.Width.Value);
                    this.bodyData.Width = Convert.ToInt32(column.Width.Value);
                    this.bodyData.RNoPosition = ((EntryDataGridTemplateColumn)column).RNoPosition;
                    this.bodyData.ConfigTypeId = ((EntryDataGridTemplateColumn)column).ConfigTypeId;

                    if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7) //Read Only Text Box Column, Read Only DataGrid Template Column, Read Only ComboBox
                    {
                        if (((EntryDataGridTemplateColumn)column).Visibility == System.Windows.Visibility.Collapsed)
                            this.bodyData.IsHidden = true;
                    }
                }
                else if (column is EntryDataGridTextColumn)
                {
                    this.bodyData.ColumnName = column.Header.ToString();
                    this.bodyData.DesignWidth = Convert.ToInt32(column.Width.Value);
                    this.bodyData.Width = Convert.ToInt32(column.Width.Value);
                    this.bodyData.RNoPosition = ((EntryDataGridTextColumn)column).RNoPosition;
                    this.bodyData.ConfigTypeId = ((EntryDataGridTextColumn)column).ConfigTypeId;
                    if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7) //Read Only Text Box Column, Read Only DataGrid Template Column, Read Only ComboBox
                    {
                        if (((EntryDataGridTextColumn)column).Visibility == System.Windows.Visibility.Collapsed)
                            this.bodyData.IsHidden = true;
                    }
                }
                else if (column is EntryDataGridComboBoxColumn)
                {
                    this.bodyData.ColumnName = column.Header.ToString();
                    this.bodyData.DesignWidth = Convert.ToInt32(column.Width.Value);
                    this.bodyData.Width = Convert.ToInt32(column.Width.Value);
                    this.bodyData.RNoPosition = ((EntryDataGridComboBoxColumn)column).RNoPosition;
                    this.bodyData.ConfigTypeId = ((EntryDataGridComboBoxColumn)column).ConfigTypeId;

                    if (bodyData.ConfigTypeId == 5 || bodyData.ConfigTypeId == 6 || bodyData.ConfigTypeId == 7) //Read Only Text Box Column, Read Only DataGrid Template Column, Read Only ComboBox
                    {
                        if (((EntryDataGridComboBoxColumn)column).Visibility == System.Windows.Visibility.Collapsed)
                            this.bodyData.IsHidden = true;
                    }
                }

                // This appends to the same screenConfigBodyDataSource as the non-POS method, so
                // running both leaves both sets of rows in the grid and in the saved XML.
                this.screenConfigBodyDataSource.Add(this.bodyData);
            }

            dgBodyConfig.ItemsSource = this.screenConfigBodyDataSource;
        }
        #endregion

    }
}
