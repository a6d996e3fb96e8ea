/*
 * Fills the header and body configuration grids of the transaction configuration screen with one
 * row per label or grid column of the entry screen, and turns the edited rows back into a
 * TransactionConfiguration XML element. Each Binding method builds a
 * TransactionConfigurationBodyData per label or column, using the headerData or bodyData field as
 * the current row. It appends that row to screenConfigHeaderDataSource or
 * screenConfigBodyDataSource and sets the list as the ItemsSource of dgHeaderConfig or
 * dgBodyConfig. GetXElementForScreenConfigurationDataNew reads those same lists plus newEmailData
 * and hData, so a binding call has to fill them first. It also changes flags and heights on the
 * rows in place while writing them, and each row's ConfigTypeId decides which flags are read and
 * which rows are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor;
using TalleTor.DataModel;
using DevExpress.Xpf.Grid;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration : UserControl
    {
        /// <summary>
        /// Builds header grid rows from the labels found in the given panels rather than from a
        /// menu item's label list, copying text, type, position, config type and height and
        /// deriving hidden, read-only and required flags per config type.
        /// </summary>
        void BindingDataGridWithHeaderDefaultValuesNewForUDC(List<HorizontalStackPanel> udcSPList)//For Caption Binding In Configuration Screen
        {
            int menuItemId = hData.Transaction.MenuItemId;
            if (hData.Transaction.BaseMenuItemId > 0)
            {
                menuItemId = hData.Transaction.BaseMenuItemId;
            }

            List<CustomLabel> lstCustomLabel = GetHeaderCustomLabelListForUDC(udcSPList);
           
            foreach (CustomLabel objCustomLabel in lstCustomLabel)
            {
                // A new object for every label, so each row in the list is its own instance; the
                // headerData field only refers to the row being filled.
                headerData = new TransactionConfigurationBodyData();
                headerData.ColumnName = objCustomLabel.Text;
                headerData.TypeId = objCustomLabel.TypeId;
                headerData.RNoPosition = objCustomLabel.RNoPosition;
                headerData.ConfigTypeId = objCustomLabel.ConfigTypeId;
                // DesignHeight and Height start equal; at save time a difference between them
                // counts as a user change and makes the row get written.
                headerData.DesignHeight = Convert.ToInt32(objCustomLabel.Height);
                headerData.Height = Convert.ToInt32(objCustomLabel.Height);
                // Only these two config types take IsHidden from the label's visibility; every
                // other row keeps the value a new TransactionConfigurationBodyData has.
                if (headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                {
                    if (objCustomLabel.Visibility == Visibility.Collapsed)
                    {
                        headerData.IsHidden = true;
                    }
                    else
                    {
                        headerData.IsHidden = false;
                    }
                }
                // A disabled label marks the row read-only only for the read-only config types; an
                // enabled label leaves IsReadOnly as it was.
                if (headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Header_OnlyReadOnly && objCustomLabel.IsEnabled == false)
                {
                    headerData.IsReadOnly = true;
                }
                if (headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly && objCustomLabel.IsEnabled == false)
                {
                    headerData.IsReadOnly = true;
                }
                // Header_OnlyRequired rows always start as required, whatever the label's state.
                if (headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Header_OnlyRequired)
                {
                    headerData.IsRequired = true;
                }
                // Appends only; the list is not cleared here, so another call adds a second row
                // for each label.
                screenConfigHeaderDataSource.Add(headerData);
            }
            // The grid gets the whole list once all rows are added.
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Builds the XML for this menu item and user role: a root with the menu item, role and
        /// SMS/email flags, then Header, Body and EmailConfiguration sections, each added only when
        /// it has at least one child. A screen with no changes therefore gives a bare root element.
        /// Rows in both lists are changed in place while this runs.
        /// </summary>
        XElement GetXElementForScreenConfigurationDataNew()
        {
            // Uses MenuItemId directly, not the BaseMenuItemId the binding methods prefer when it
            // is positive.
            XElement xml = new XElement("TransactionConfiguration",
                new XAttribute("MenuItemId", hData.Transaction.MenuItemId),
                new XAttribute("UserRoleId", hData.UserRole.Id),
                new XAttribute("SendSMS", hData.SendSMS),
                new XAttribute("SendEmail", hData.SendEmail));
            // RNo of the next written HeaderData; it only advances when a row is written, so
            // skipped rows leave no gaps. Example: of four rows, if only the second and fourth
            // qualify, they get RNo 1 and 2.
            int rNo = 0;
            XElement headerElement = new XElement("Header");
            foreach (var item in screenConfigHeaderDataSource)
            {
                // A required flag is never kept for the two OnlyVisible config types.
                if ((item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Header_OnlyVisible || item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyVisible) && item.IsRequired == true)
                {
                    item.IsRequired = false;
                }
                else if (item.IsRequired == true)
                {
                    item.IsRequired = true;
                }

                // Header_OnlyReadOnly rows are written with IsReadOnly cleared.
                if (item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Header_OnlyReadOnly && item.IsReadOnly == true)
                {
                    item.IsReadOnly = false;
                }

                // Header_OnlyRequired rows start required after binding but are written with
                // IsRequired 0, because the flag is reset here.
                if (item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Header_OnlyRequired && item.IsRequired == true)
                {
                    item.IsRequired = false;
                }
                // Heights under 25 are raised before the change tests below. Example: a label
                // designed at 18 gets Height 25 while DesignHeight stays 18, so the two differ and
                // the row is written even if nothing else changed.
                if (item.Height < 25)
                {
                    item.Height = 25;
                }

                // Rows other than DetailHidden and Detail_OnlyReadOnly are written only when
                // something is set: a caption, a changed height, any flag, IsLable, or a named
                // CommonMst.
                if (item.ConfigTypeId != (int)LandevelEnums.ConfigTypeId.DetailHidden && item.ConfigTypeId != (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                {
                    if (!string.IsNullOrEmpty(item.Caption) || item.DesignHeight != item.Height || item.IsHidden == true || item.IsReadOnly == true || item.IsRequired == true || item.IsLable == true || (item.CommonMst != null && !string.IsNullOrEmpty(item.CommonMst.Name)))
                    {
                        // Default value rule, repeated in each branch: a positive CommonMst Id is
                        // written as text, else the CommonMst Name when TypeId is 0, else an empty
                        // string. Example: Id 7 gives "7"; Id 0 with Name "North" and TypeId 0
                        // gives "North"; the same with TypeId 2 gives "".
                        string defaultValue = string.Empty;
                        if (item.CommonMst != null)
                        {
                            if (item.CommonMst.Id > 0)
                            {
                                defaultValue = item.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(item.CommonMst.Name) && item.TypeId == 0)
                            {
                                defaultValue = item.CommonMst.Name;
                            }
                        }

                        rNo = rNo + 1;
                        // ColumnName and Caption must be non-null on any written row, since
                        // XAttribute does not accept a null value and throws.
                        XElement headerDataElement = new XElement("HeaderData",
                        new XAttribute("RNo", rNo),
                        new XAttribute("ColumnName", item.ColumnName),
                        new XAttribute("TypeId", item.TypeId),
                        new XAttribute("Caption", item.Caption),
                        new XAttribute("DefaultValue", defaultValue),
                        new XAttribute("DesignHeight", item.DesignHeight),
                        new XAttribute("Height", item.Height),
                        new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                        new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                        new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                        new XAttribute("CheckWithDB", Convert.ToInt32(item.CheckWithDB)),
                        new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                        new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId)),
                        new XAttribute("IsLable", Convert.ToInt32(item.IsLable)));
                        headerElement.Add(headerDataElement);
                    }
                }
                else if (item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                {
                    // For the two detail types, a hidden row with a named CommonMst, a changed
                    // height, or IsLable is written with its caption blanked and both required and
                    // read-only cleared, so only visibility, height and default value carry over.
                    if ((item.CommonMst != null && !string.IsNullOrEmpty(item.CommonMst.Name) && item.IsHidden == true) || item.DesignHeight != item.Height || item.IsLable == true)
                    {
                        // These are cleared on the row object itself, so the row in
                        // screenConfigHeaderDataSource keeps the blank caption and cleared flags
                        // after the call.
                        item.Caption = string.Empty;
                        item.IsRequired = false;
                        item.IsReadOnly = false;
                        string defaultValue = string.Empty;
                        if (item.CommonMst != null)
                        {
                            if (item.CommonMst.Id > 0)
                            {
                                defaultValue = item.CommonMst.Id.ToString();
                            }
                            else if (!string.IsNullOrEmpty(item.CommonMst.Name) && item.TypeId == 0)
                            {
                                defaultValue = item.CommonMst.Name;
                            }
                        }
                        // The same rNo counter runs across all branches, so RNo forms one sequence
                        // over every written header row.
                        rNo = rNo + 1;
                        XElement headerDataElement = new XElement("HeaderData",
                        new XAttribute("RNo", rNo),
                        new XAttribute("ColumnName", item.ColumnName),
                        new XAttribute("TypeId", item.TypeId),
                        new XAttribute("Caption", item.Caption),
                        new XAttribute("DefaultValue", defaultValue),
                        new XAttribute("DesignHeight", item.DesignHeight),
                        new XAttribute("Height", item.Height),
                        new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                        new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                        new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                        new XAttribute("CheckWithDB", Convert.ToInt32(item.CheckWithDB)),
                        new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                        new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId)),
                        new XAttribute("IsLable", Convert.ToInt32(item.IsLable)));
                        headerElement.Add(headerDataElement);
                    }
                    else
                    {
                        // Otherwise the row is written if it is visible or has any other setting;
                        // only a hidden row with no caption, flags, CheckWithDB, named CommonMst,
                        // height change or IsLable is left out.
                        if (!string.IsNullOrEmpty(item.Caption) || item.IsHidden == false || item.IsReadOnly == true || item.IsRequired == true || item.CheckWithDB == true || (item.CommonMst != null && !string.IsNullOrEmpty(item.CommonMst.Name)) || item.DesignHeight != item.Height || item.IsLable == true)
                        {
                            string defaultValue = string.Empty;
                            if (item.CommonMst != null)
                            {
                                if (item.CommonMst.Id > 0)
                                {
                                    defaultValue = item.CommonMst.Id.ToString();
                                }
                                else if (!string.IsNullOrEmpty(item.CommonMst.Name) && item.TypeId == 0)
                                {
                                    defaultValue = item.CommonMst.Name;
                                }
                            }

                            rNo = rNo + 1;
                            XElement headerDataElement = new XElement("HeaderData",
                            new XAttribute("RNo", rNo),
                            new XAttribute("ColumnName", item.ColumnName),
                            new XAttribute("TypeId", item.TypeId),
                            new XAttribute("Caption", item.Caption),
                            new XAttribute("DefaultValue", defaultValue),
                            new XAttribute("DesignHeight", item.DesignHeight),
                            new XAttribute("Height", item.Height),
                            new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                            new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                            new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                            new XAttribute("CheckWithDB", Convert.ToInt32(item.CheckWithDB)),
                            new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                            new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId)),
                            new XAttribute("IsLable", Convert.ToInt32(item.IsLable)));
                            headerElement.Add(headerDataElement);
                        }
                    }
                }
            }
            // An empty Header element is never added to the root.
            if (headerElement.HasElements)
            {
                xml.Add(headerElement);
            }


            // Body rows follow the same pattern with their own RNo sequence starting at 1, and
            // compare Width with DesignWidth instead of heights; they carry no default value,
            // TypeId or IsLable.
            XElement bodyElement = new XElement("Body");
            // count is the RNo of the last written BodyData and also feeds the guard below; it
            // only grows when a row is written.
            int count = 0;
            foreach (var item in screenConfigBodyDataSource)
            {
                if (count < screenConfigBodyDataSource.Count)
                {
                    // Required is dropped for the two OnlyVisible types and for DetailHidden.
                    if ((item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyVisible ||
                         item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Header_OnlyVisible ||
                         item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden) &&
                        item.IsRequired == true)
                    {
                        item.IsRequired = false;
                    }
                    else if (item.IsRequired == true)
                    {
                        item.IsRequired = true;
                    }

                    // Read-only is dropped for both OnlyReadOnly types.
                    if ((item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Header_OnlyReadOnly ||
                         item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly) &&
                        item.IsReadOnly == true)
                    {
                        item.IsReadOnly = false;
                    }
                    else if (item.IsReadOnly == true)
                    {
                        item.IsReadOnly = true;
                    }

                    if (item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.HeaderHidden ||
                        item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden ||
                        item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                    {
                        if (item.IsHidden == true)
                        {
                            item.IsHidden = true;
                        }
                        else
                        {
                            item.IsHidden = false;
                        }
                    }
                    // Ordinary columns are written when the caption is set, the width changed, or
                    // any flag is set.
                    if (item.ConfigTypeId != (int)LandevelEnums.ConfigTypeId.HeaderHidden &&
                        item.ConfigTypeId != (int)LandevelEnums.ConfigTypeId.DetailHidden &&
                        item.ConfigTypeId != (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                    {
                        if (!string.IsNullOrEmpty(item.Caption) || item.DesignWidth != item.Width || item.IsHidden == true || item.IsReadOnly == true || item.IsRequired == true)
                        {
                            count = count + 1;
                            // Widths are written as integers via Convert.ToInt32.
                            XElement bodyDataElement = new XElement("BodyData",
                            new XAttribute("RNo", count),
                            new XAttribute("ColumnName", item.ColumnName),
                            new XAttribute("Caption", item.Caption),
                            new XAttribute("DesignWidth", Convert.ToInt32(item.DesignWidth)),
                            new XAttribute("Width", Convert.ToInt32(item.Width)),
                            new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                            new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                            new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                            new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                            new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId)));
                            bodyElement.Add(bodyDataElement);
                        }
                    }
                    else if ((item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.HeaderHidden ||
                              item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden ||
                              item.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly) && item.IsHidden == false)
                    {
                        // Only visible rows of the hidden-capable types reach here, and because
                        // IsHidden is false this test always passes, so every visible column of
                        // these types is written and every hidden one is left out.
                        if (!string.IsNullOrEmpty(item.Caption) || item.DesignWidth != item.Width || item.IsHidden == false || item.IsReadOnly == true || item.IsRequired == true)
                        {
                            count = count + 1;
                            XElement bodyDataElement = new XElement("BodyData",
                            new XAttribute("RNo", count),
                            new XAttribute("ColumnName", item.ColumnName),
                            new XAttribute("Caption", item.Caption),
                            new XAttribute("DesignWidth", Convert.ToInt32(item.DesignWidth)),
                            new XAttribute("Width", Convert.ToInt32(item.Width)),
                            new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                            new XAttribute("IsReadOnly", Convert.ToInt32(item.IsReadOnly)),
                            new XAttribute("IsRequired", Convert.ToInt32(item.IsRequired)),
                            new XAttribute("RNoPosition", Convert.ToInt32(item.RNoPosition)),
                            new XAttribute("ConfigTypeId", Convert.ToInt32(item.ConfigTypeId)));
                            bodyElement.Add(bodyDataElement);
                        }
                    }
                }
            }
            // An empty Body element is never added.
            if (bodyElement.HasElements)
            {
                xml.Add(bodyElement);
            }

            XElement emailConfigurationElement = new XElement("EmailConfiguration");
            // One EmailConfigurationData is written when any of To, Cc, Bcc, Subject or Body is
            // non-empty; all five must then be non-null, since XAttribute rejects null values,
            // though empty strings are accepted.
            if (!string.IsNullOrEmpty(newEmailData.To) ||
                !string.IsNullOrEmpty(newEmailData.Cc) ||
                !string.IsNullOrEmpty(newEmailData.Bcc) ||
                !string.IsNullOrEmpty(newEmailData.Subject) ||
                !string.IsNullOrEmpty(newEmailData.Body))
            {
                XElement emailDataElement = new XElement("EmailConfigurationData",
                    new XAttribute("ToEmail", newEmailData.To),
                    new XAttribute("Cc", newEmailData.Cc),
                    new XAttribute("Bcc", newEmailData.Bcc),
                    new XAttribute("Subject", newEmailData.Subject),
                    new XAttribute("Body", newEmailData.Body)
                    );
                emailConfigurationElement.Add(emailDataElement);
            }

            // The email section is added only when it holds that one element.
            if (emailConfigurationElement.HasElements)
            {
                xml.Add(emailConfigurationElement);
            }
            return xml;
        }

        /// <summary>
        /// Builds body grid rows, one per column in the menu item's body column list, copying
        /// header text, width, RNoPosition and ConfigTypeId, and reading hidden and read-only state
        /// from the column for the matching config types.
        /// </summary>
        void BindingDataGridWithBodyDefaultValuesLayout()//For Caption Binding In Configuration Screen
        {
            // A positive BaseMenuItemId replaces MenuItemId for choosing the column list.
            int menuItemId = hData.Transaction.MenuItemId;
            if (hData.Transaction.BaseMenuItemId > 0)
            {
                menuItemId = hData.Transaction.BaseMenuItemId;
            }

            List<System.Windows.Controls.DataGridColumn> lstBodyDataGridColumn = GetBodyDataGridHeaderList(menuItemId);
            foreach (DataGridColumn item in lstBodyDataGridColumn)
            {
                // A fresh row for each column; a column of none of the handled types is still
                // added, with the row's default values and no ColumnName.
                bodyData = new TransactionConfigurationBodyData();
                if (item is EntryDataGridTemplateColumn)
                {
                    bodyData.ColumnName = item.Header.ToString();
                    // DataGridLength.Value is a double and Convert.ToInt32 rounds it, halves going
                    // to the even number: 120.6 becomes 121 and 80.5 becomes 80. DesignWidth and
                    // Width start equal so a later edit shows as a difference at save time.
                    bodyData.DesignWidth = Convert.ToInt32(item.Width.Value);
                    bodyData.Width = Convert.ToInt32(item.Width.Value);
                    bodyData.RNoPosition = ((EntryDataGridTemplateColumn)item).RNoPosition;
                    bodyData.ConfigTypeId = ((EntryDataGridTemplateColumn)item).ConfigTypeId;
                    // For the hidden-capable types IsHidden is only turned on for a collapsed
                    // column; a visible one keeps the default.
                    if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.HeaderHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                    {
                        if (((EntryDataGridTemplateColumn)item).Visibility == Visibility.Collapsed)
                        {
                            bodyData.IsHidden = true;
                        }
                    }
                    else if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Button)
                    {
                        // Button columns set IsHidden false only when visible; any other
                        // visibility leaves the default.
                        if (((EntryDataGridTemplateColumn)item).Visibility == Visibility.Visible)
                        {
                            bodyData.IsHidden = false;
                        }
                    }
                    else if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.ButtonHidden)
                    {
                        if (((EntryDataGridTemplateColumn)item).Visibility == Visibility.Collapsed)
                        {
                            bodyData.IsHidden = true;
                        }
                        // ButtonHidden rows are always read-only, whatever their visibility.
                        bodyData.IsReadOnly = true;
                    }
                }
                else if (item is EntryDataGridTextColumn)
                {
                    bodyData.ColumnName = item.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(item.Width.Value);
                    bodyData.Width = Convert.ToInt32(item.Width.Value);
                    bodyData.RNoPosition = ((EntryDataGridTextColumn)item).RNoPosition;
                    bodyData.ConfigTypeId = ((EntryDataGridTextColumn)item).ConfigTypeId;
                    if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.HeaderHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                    {
                        if (((EntryDataGridTextColumn)item).Visibility == Visibility.Collapsed)
                        {
                            bodyData.IsHidden = true;
                        }
                    }
                    else if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Button)
                    {
                        if (((EntryDataGridTextColumn)item).Visibility == Visibility.Visible)
                        {
                            bodyData.IsHidden = false;
                        }
                    }
                    else if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.ButtonHidden)
                    {
                        if (((EntryDataGridTextColumn)item).Visibility == Visibility.Collapsed)
                        {
                            bodyData.IsHidden = true;
                        }
                        bodyData.IsReadOnly = true;
                    }
                }
                else if (item is EntryDataGridComboBoxColumn)
                {
                    // Combo box and check box columns get only the hidden-type handling; Button
                    // and ButtonHidden are not checked for them.
                    bodyData.ColumnName = item.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(item.Width.Value);
                    bodyData.Width = Convert.ToInt32(item.Width.Value);
                    bodyData.RNoPosition = ((EntryDataGridComboBoxColumn)item).RNoPosition;
                    bodyData.ConfigTypeId = ((EntryDataGridComboBoxColumn)item).ConfigTypeId;
                    if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.HeaderHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                    {
                        if (((EntryDataGridComboBoxColumn)item).Visibility == Visibility.Collapsed)
                        {
                            bodyData.IsHidden = true;
                        }
                    }
                }
                else if (item is EntryDataGridCheckBoxColumn)
                {
                    bodyData.ColumnName = item.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(item.Width.Value);
                    bodyData.Width = Convert.ToInt32(item.Width.Value);
                    bodyData.RNoPosition = ((EntryDataGridCheckBoxColumn)item).RNoPosition;
                    bodyData.ConfigTypeId = ((EntryDataGridCheckBoxColumn)item).ConfigTypeId;
                    if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.HeaderHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                    {
                        if (((EntryDataGridCheckBoxColumn)item).Visibility == Visibility.Collapsed)
                        {
                            bodyData.IsHidden = true;
                        }
                    }
                }
                // A separate if, not part of the chain above, so it is tested for every column
                // after that chain; it applies the same Button and ButtonHidden handling as
                // template and text columns.
                if (item is EntryDataGridMultiTextColumn)
                {
                    bodyData.ColumnName = item.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(item.Width.Value);
                    bodyData.Width = Convert.ToInt32(item.Width.Value);
                    bodyData.RNoPosition = ((EntryDataGridMultiTextColumn)item).RNoPosition;
                    bodyData.ConfigTypeId = ((EntryDataGridMultiTextColumn)item).ConfigTypeId;
                    if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.HeaderHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                    {
                        if (((EntryDataGridMultiTextColumn)item).Visibility == Visibility.Collapsed)
                        {
                            bodyData.IsHidden = true;
                        }
                    }
                    else if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Button)
                    {
                        if (((EntryDataGridMultiTextColumn)item).Visibility == Visibility.Visible)
                        {
                            bodyData.IsHidden = false;
                        }
                    }
                    else if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.ButtonHidden)
                    {
                        if (((EntryDataGridMultiTextColumn)item).Visibility == Visibility.Collapsed)
                        {
                            bodyData.IsHidden = true;
                        }
                        bodyData.IsReadOnly = true;
                    }
                }
                // Appends only; existing rows in the list are not removed first.
                screenConfigBodyDataSource.Add(bodyData);
            }
            // The grid gets the whole list once all columns are processed.
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        /// <summary>
        /// Same as the body layout method but with the POS column list; only template, text and
        /// combo box columns are read, each with the hidden-type handling only, and any other
        /// column, check boxes included, adds a row with default values.
        /// </summary>
        void BindingPOSDataGridWithBodyDefaultValuesLayout()//For Caption Binding In Configuration Screen
        {
            int menuItemId = hData.Transaction.MenuItemId;
            if (hData.Transaction.BaseMenuItemId > 0)
            {
                menuItemId = hData.Transaction.BaseMenuItemId;
            }

            // Column list chosen by the same base-or-own menu item id.
            List<DataGridColumn> lstBodyDataGridColumn = GetPOSBodyDataGridHeaderList(menuItemId);
            foreach (DataGridColumn item in lstBodyDataGridColumn)
            {
                bodyData = new TransactionConfigurationBodyData();
                if (item is EntryDataGridTemplateColumn)
                {
                    bodyData.ColumnName = item.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(item.Width.Value);
                    bodyData.Width = Convert.ToInt32(item.Width.Value);
                    bodyData.RNoPosition = ((EntryDataGridTemplateColumn)item).RNoPosition;
                    bodyData.ConfigTypeId = ((EntryDataGridTemplateColumn)item).ConfigTypeId;
                    if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.HeaderHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                    {
                        if (((EntryDataGridTemplateColumn)item).Visibility == Visibility.Collapsed)
                        {
                            bodyData.IsHidden = true;
                        }
                    }
                }
                else if (item is EntryDataGridTextColumn)
                {
                    bodyData.ColumnName = item.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(item.Width.Value);
                    bodyData.Width = Convert.ToInt32(item.Width.Value);
                    bodyData.RNoPosition = ((EntryDataGridTextColumn)item).RNoPosition;
                    bodyData.ConfigTypeId = ((EntryDataGridTextColumn)item).ConfigTypeId;
                    if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.HeaderHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                    {
                        if (((EntryDataGridTextColumn)item).Visibility == Visibility.Collapsed)
                        {
                            bodyData.IsHidden = true;
                        }
                    }
                }
                else if (item is EntryDataGridComboBoxColumn)
                {
                    bodyData.ColumnName = item.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(item.Width.Value);
                    bodyData.Width = Convert.ToInt32(item.Width.Value);
                    bodyData.RNoPosition = ((EntryDataGridComboBoxColumn)item).RNoPosition;
                    bodyData.ConfigTypeId = ((EntryDataGridComboBoxColumn)item).ConfigTypeId;
                    if (bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.HeaderHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || bodyData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                    {
                        if (((EntryDataGridComboBoxColumn)item).Visibility == Visibility.Collapsed)
                        {
                            bodyData.IsHidden = true;
                        }
                    }
                }
                screenConfigBodyDataSource.Add(bodyData);
            }
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        /// <summary>
        /// Builds header grid rows from the menu item's header labels, using the enquiry label list
        /// for FinalEnquiry; DetailVisible rows are treated like the hidden-capable detail types.
        /// </summary>
        void BindingDataGridWithHeaderDefaultValuesNew()//For Caption Binding In Configuration Screen
        {
            int menuItemId = hData.Transaction.MenuItemId;
            if (hData.Transaction.BaseMenuItemId > 0)
            {
                menuItemId = hData.Transaction.BaseMenuItemId;
            }

            List<CustomLabel> lstCustomLabel;
            // Only the FinalEnquiry id selects the enquiry labels; every other id, including a
            // base id chosen above, uses the general header list.
            if (menuItemId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.FinalEnquiry)) || menuItemId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.FinalEnquiry)))
            {
                lstCustomLabel = GetEnquiryHeaderCustomLabelListForHeader(menuItemId);
            }
            else
            {
                lstCustomLabel = GetHeaderCustomLabelListForHeader(menuItemId);
            }
            foreach (CustomLabel objCustomLabel in lstCustomLabel)
            {
                headerData = new TransactionConfigurationBodyData();
                headerData.ColumnName = objCustomLabel.Text;
                headerData.TypeId = objCustomLabel.TypeId;
                headerData.RNoPosition = objCustomLabel.RNoPosition;
                headerData.ConfigTypeId = objCustomLabel.ConfigTypeId;
                headerData.DesignHeight = Convert.ToInt32(objCustomLabel.Height);
                // Height is copied from the already converted DesignHeight, so both start equal.
                headerData.Height = headerData.DesignHeight;
                // Unlike the UDC and POS versions, DetailVisible rows also take IsHidden from the
                // label here and become read-only below when the label is disabled.
                if (headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly || headerData.ConfigTypeId== (int)LandevelEnums.ConfigTypeId.DetailVisible)
                {
                    if (objCustomLabel.Visibility == Visibility.Collapsed)
                    {
                        headerData.IsHidden = true;
                    }
                    else
                    {
                        headerData.IsHidden = false;
                    }
                }
                if (headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Header_OnlyReadOnly && objCustomLabel.IsEnabled == false)
                {
                    headerData.IsReadOnly = true;
                }
                if ((headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly || headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailVisible) && objCustomLabel.IsEnabled == false)
                {
                    headerData.IsReadOnly = true;
                }
                if (headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Header_OnlyRequired)
                {
                    headerData.IsRequired = true;
                }
                // Appends only; a repeat call adds each label again.
                screenConfigHeaderDataSource.Add(headerData);
            }
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        /// <summary>
        /// POS header binding: the same rules as the UDC version, with labels taken from the POS
        /// header list for the base-or-own menu item id.
        /// </summary>
        void BindingPOSDataGridWithHeaderDefaultValuesNew()//For Caption Binding In Configuration Screen
        {
            int menuItemId = hData.Transaction.MenuItemId;
            if (hData.Transaction.BaseMenuItemId > 0)
            {
                menuItemId = hData.Transaction.BaseMenuItemId;
            }

            List<CustomLabel> lstCustomLabel = GetPOSHeaderCustomLabelListForHeader(menuItemId);
            foreach (CustomLabel objCustomLabel in lstCustomLabel)
            {
                headerData = new TransactionConfigurationBodyData();
                headerData.ColumnName = objCustomLabel.Text;
                headerData.TypeId = objCustomLabel.TypeId;
                headerData.RNoPosition = objCustomLabel.RNoPosition;
                headerData.ConfigTypeId = objCustomLabel.ConfigTypeId;
                headerData.DesignHeight = Convert.ToInt32(objCustomLabel.Height);
                headerData.Height = Convert.ToInt32(objCustomLabel.Height);
                if (headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.DetailHidden || headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly)
                {
                    if (objCustomLabel.Visibility == Visibility.Collapsed)
                    {
                        headerData.IsHidden = true;
                    }
                    else
                    {
                        headerData.IsHidden = false;
                    }
                }
                if (headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Header_OnlyReadOnly && objCustomLabel.IsEnabled == false)
                {
                    headerData.IsReadOnly = true;
                }
                if (headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Detail_OnlyReadOnly && objCustomLabel.IsEnabled == false)
                {
                    headerData.IsReadOnly = true;
                }
                if (headerData.ConfigTypeId == (int)LandevelEnums.ConfigTypeId.Header_OnlyRequired)
                {
                    headerData.IsRequired = true;
                }
                // Appends only; the list is not cleared first.
                screenConfigHeaderDataSource.Add(headerData);
            }
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }
    }
}
