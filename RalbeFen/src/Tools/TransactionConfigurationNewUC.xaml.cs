/*
 * Edits a per-role screen configuration for one transaction screen: the header fields and body
 * grid columns of that screen are shown as editable rows in dgHeaderConfig and dgBodyConfig. Rows
 * come either from the layout of the live transaction UserControl (design defaults) or from XML
 * returned by a stored procedure, and they are written back as XML by
 * GetXElementForScreenConfiguration. The row collections screenConfigHeaderDataSource and
 * screenConfigBodyDataSource are shared by all loaders, and the selected transaction and role come
 * from hData. The binding methods only append, so callers clear both collections and detach the
 * grids' ItemsSource before refilling them. The headerData and bodyData fields are reused as
 * scratch objects, and each row gets a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using CustomLabel = GarlaRex.ControlFactory.CustomLabel;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Tools
{
    public partial class TransactionConfigurationNewUC : UserControl
    {
        #region XML Builder For Sending To Server

        /// <summary>
        /// Builds the save payload. The root carries MenuItemId and UserRoleId from hData, with an
        /// optional Header child and an optional Body child. Each child is added only when at least
        /// one row qualifies, so a screen left entirely at its design state produces a bare root
        /// element.
        /// </summary>
        private XElement GetXElementForScreenConfiguration()
        {
            var xElement = new XElement("TransactionConfiguration",
                                            new XAttribute("MenuItemId", hData.Transaction.MenuItemId),
                                            new XAttribute("UserRoleId", hData.UserRole.Id)
                                       );

            // index is the 1-based RNo written on each emitted row. It counts only emitted rows,
            // so skipped rows leave no gaps: if the third row is the first that qualifies, it gets
            // RNo 1.
            int index = 0;
            XElement headerXEle = new XElement("Header");

            // The adjustments below change the bound row objects themselves, so after saving the
            // grid shows the adjusted flags as well.
            foreach (var row in this.screenConfigHeaderDataSource)
            {

                // Validation Startss

                if (row.ConfigTypeId == 1 || row.ConfigTypeId == 2)
                {
                    // Rows with ConfigTypeId 1 or 2 cannot be required, so their IsRequired flag
                    // is cleared before the filter and the XML see it.
                    if (row.IsRequired)
                    {
                        row.IsRequired = false;
                    }
                }
                else
                {
                    // For every other ConfigTypeId, the IsRequired value the user set is kept as
                    // it is.
                    if (row.IsRequired)
                    {
                        row.IsRequired = true;
                    }
                }

                // Validation Ends


                if (!(string.IsNullOrEmpty(row.Caption) && row.DesignHeight == row.Height && row.IsHidden == false && row.IsReadOnly == false &&
                    row.IsRequired == false) || (row.CommonMst != null && !string.IsNullOrEmpty(row.CommonMst.Name)))
                {
                    // DefaultValue becomes the master Id when one is selected (for example, Id 42
                    // gives "42"). A free-text name is used only for TypeId 0 rows whose Id is not
                    // positive. In every other case DefaultValue is an empty string.
                    string defaultValue = string.Empty;
                    if (row.CommonMst != null)
                    {
                        if (row.CommonMst.Id > 0)
                        {
                            defaultValue = row.CommonMst.Id.ToString();
                        }
                        else if (!string.IsNullOrEmpty(row.CommonMst.Name) && row.TypeId == 0)
                        {
                            defaultValue = row.CommonMst.Name;
                        }
                    }
                    // The row passed the filter above. It is kept unless it is entirely at design
                    // state: empty caption, Height equal to DesignHeight, and not hidden,
                    // read-only or required. A non-empty CommonMst name keeps the row in any case.
                    // For example, a row with Height 30 against DesignHeight 25 is emitted.
                    index = index + 1;
                    XElement itemXele = new XElement("HeaderData",
                                new XAttribute("RNo", index),
                                new XAttribute("ColumnName", row.ColumnName),
                                new XAttribute("TypeId", row.TypeId),
                                new XAttribute("Caption", row.Caption),
                                new XAttribute("DefaultValue", defaultValue),
                                new XAttribute("DesignHeight", row.DesignHeight),
                                new XAttribute("Height", row.Height),
                                new XAttribute("IsHidden", Convert.ToInt32(row.IsHidden)),
                                new XAttribute("IsReadOnly", Convert.ToInt32(row.IsReadOnly)),
                                new XAttribute("IsRequired", Convert.ToInt32(row.IsRequired)),
                                new XAttribute("RNoPosition", Convert.ToInt32(row.RNoPosition)),
                                new XAttribute("ConfigTypeId", Convert.ToInt32(row.ConfigTypeId))
                               );
                    // Boolean flags are written as 0 or 1, which is the form
                    // BindingDataGridWithHeaderConfigValues parses back with Convert.ToInt32
                    // followed by Convert.ToBoolean.
                    headerXEle.Add(itemXele);
                }
            }

            if (headerXEle.HasElements)
            {
                xElement.Add(headerXEle);
            }

            // Body rows restart numbering at 1 independently of the header rows.
            index = 0;
            XElement bodyXEle = new XElement("Body");

            // i is never incremented, so the Count check below holds for every row that the loop
            // visits.
            int i = 0;
            foreach (TransactionConfigurationBodyData row in this.screenConfigBodyDataSource)
            {
                // Validation Starts

                if(i < this.screenConfigBodyDataSource.Count)
                {
                    // ConfigTypeId 1 or 2 clears IsRequired. ConfigTypeId 3 clears IsReadOnly. Any
                    // other type keeps its flags as the user set them.
                    if (row.ConfigTypeId == 2 || row.ConfigTypeId == 1)
                    {
                        if (row.IsRequired)
                        {
                            row.IsRequired = false;
                        }

                    }
                    else
                    {
                        if (row.ConfigTypeId == 3)
                        {
                            if (row.IsReadOnly)
                            {
                                row.IsReadOnly = false;
                            }
                        }
                        else
                        {
                            if (row.IsReadOnly)
                            {
                                row.IsReadOnly = true;
                            }

                        }

                    }
                }

                // Validation Ends


                if (!(string.IsNullOrEmpty(row.Caption) && row.DesignWidth == row.Width && row.IsHidden == false && row.IsReadOnly == false) || row.IsRequired == true)
                {
                        // This body row passed the filter: it differs from design (non-empty
                        // caption, Width not equal to DesignWidth, hidden or read-only), or it is
                        // required. Unlike header rows, body rows carry no TypeId or DefaultValue
                        // attribute.
                        index = index + 1;
                        XElement itemXele = new XElement("BodyData",
                                   new XAttribute("RNo", index),
                                   new XAttribute("ColumnName", row.ColumnName),
                                   new XAttribute("Caption", row.Caption),
                                   new XAttribute("DesignWidth", Convert.ToInt32(row.DesignWidth)),
                                   new XAttribute("Width", Convert.ToInt32(row.Width)),
                                   new XAttribute("IsHidden", Convert.ToInt32(row.IsHidden)),
                                   new XAttribute("IsReadOnly", Convert.ToInt32(row.IsReadOnly)), 
                                   new XAttribute("IsRequired", Convert.ToInt32(row.IsRequired)),
                                   new XAttribute("RNoPosition", Convert.ToInt32(row.RNoPosition)),
                                   new XAttribute("ConfigTypeId", Convert.ToInt32(row.ConfigTypeId))
                                  );
                        bodyXEle.Add(itemXele);
                }
            }
            // An empty Body element is omitted, just as an empty Header element is.
            if (bodyXEle.HasElements)
            {
                xElement.Add(bodyXEle);
            }

            return xElement;
        }

        #endregion

        /// <summary>
        /// Reloads the editor for one transaction and role. The request uses the transactionId and
        /// userRoleId arguments, but the layout lookups below read hData.Transaction.MenuItemId, so
        /// both should refer to the same transaction.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedTransaction(int transactionId, int userRoleId)
        {
            // The collections and ItemsSource are reset first because every binding method appends
            // to the existing collections.
            screenConfigHeaderDataSource.Clear();
            screenConfigBodyDataSource.Clear();
            dgHeaderConfig.ItemsSource = null;
            dgBodyConfig.ItemsSource = null;
            // When HeaderValidation returns false, nothing is loaded and both grids stay empty.
            if (HeaderValidation())
            {
                // The request nests its attributes in a TransactionConfigurationData child. This
                // differs from the shape built by GetXElementForScreenConfiguration, where the
                // attributes sit on the root.
                XElement xEle = new XElement("TransactionConfiguration",
                                                new XElement("TransactionConfigurationData",
                                                new XAttribute("MenuItemId", transactionId),
                                                new XAttribute("UserRoleId", userRoleId))
                                            );

                string getScreens = dch.GetResultFromDataBase(SPName.USP_Landevel_TransactionConfigurationGetHeaderAndBodyData.ToString(), xEle, TransType.Select.ToString());
                // An empty result means no saved configuration exists, and both grids fall back to
                // design defaults.
                if (!string.IsNullOrEmpty(getScreens))
                {
                    XElement xRootEle = XElement.Parse(getScreens);
                    // A saved Header section is merged with the labels currently on the screen, so
                    // that saved rows and fields present only in the layout can both appear. The
                    // body section is handled the same way.
                    if (xRootEle.Element("Header") != null)
                    {
                        List<CustomLabel> customLabelList = this.GetHeaderCustomLabelList(hData.Transaction.MenuItemId);
                        BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(xRootEle, customLabelList);
                    }
                    else
                    {
                        BindingDataGridWithHeaderDefaultValuesNew();
                    }

                    if (xRootEle.Element("Body") != null)
                    {
                        List<DataGridColumn> dataGridHeaderList = this.GetBodyDataGridHeaderList(hData.Transaction.MenuItemId);
                        BindingDataGridWithBodyXEleUnmatchedDefaultValuesNew(xRootEle, dataGridHeaderList);
                    }
                    else
                    {
                        BindingDataGridWithBodyDefaultValuesLayout();
                    }
                }
                else
                {
                    // The indexed lookup throws if the session menu list has no entry for the
                    // current MenuItemId.
                    LandevelMenuItemData selectedTransaction = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(hData.Transaction.MenuItemId)).ToList()[0];
                    this.BindingDataGridWithHeaderDefaultValuesNew();
                    this.BindingDataGridWithBodyDefaultValuesLayout();
                }
            }
        }

        /// <summary>
        /// Picks a loader from the mode flags. The UDC mode wins over the POS mode when both flags
        /// are set, and the plain transaction loader runs when neither is set.
        /// </summary>
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (isUDCConfiguration)
                GettingUDCConfigurationValuesOfSelectedTransactionNew(hData.Transaction.MenuItemId, hData.UserRole.Id);
            else if (isPOSConfiguration)
                GettingPOSConfigurationValuesOfSelectedTransactionNew(hData.Transaction.MenuItemId, hData.UserRole.Id);
            else
                GettingConfigurationValuesOfSelectedTransactionNew(hData.Transaction.MenuItemId, hData.UserRole.Id);
        }

        /// <summary>
        /// Discards every edit and rebinds design defaults from the live screen layout. The header
        /// and body rows, the email and SMS flags on hData, the formula list and the column-type
        /// list are all cleared.
        /// </summary>
        private void btnRestoreDefault_Click(object sender, RoutedEventArgs e)
        {
            screenConfigHeaderDataSource.Clear();
            this.hData.SendEmail = 0;
            this.hData.SendSMS = 0;
            screenConfigBodyDataSource.Clear();
            dgHeaderConfig.ItemsSource = null;
            dgBodyConfig.ItemsSource = null;
            FormulaXElementList.Clear();
            ColumnTypeXElementList.Clear();
            if (HeaderValidation())
            {
                BindingDataGridWithHeaderDefaultValuesNew();
                BindingDataGridWithBodyDefaultValuesLayout();
                // Formula state is reset to an empty FormulaColumn element only when the defaults
                // were actually rebound.
                this.storedFormulaXele = new XElement("FormulaColumn");
            }
            // The email settings are replaced even when HeaderValidation fails and the grids stay
            // empty.
            this.newEmailData = new EmailDataNew();
        }

        /// <summary>
        /// Creates one header row per configurable label found on the live screen, in the order
        /// GetHeaderCustomLabelList visits them.
        /// </summary>
        private void BindingDataGridWithHeaderDefaultValues()
        {
            List<CustomLabel> customLabelList = this.GetHeaderCustomLabelList(hData.Transaction.MenuItemId);
            foreach (CustomLabel cl in customLabelList)
            {
                headerData = new TransactionConfigurationBodyData();
                headerData.ColumnName = cl.Text;
                headerData.TypeId = cl.TypeId;
                headerData.RNoPosition = cl.RNoPosition;
                headerData.ConfigTypeId = cl.ConfigTypeId;
                headerData.DesignHeight = Convert.ToInt32(cl.Height);
                // Height starts equal to DesignHeight, so an untouched row fails the save filter
                // and is not emitted.
                headerData.Height = headerData.DesignHeight;
                this.screenConfigHeaderDataSource.Add(headerData);
            }
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Creates the target transaction's UserControl and collects its configurable CustomLabels
        /// from the group boxes under headerGrid. RNoPosition is numbered from 0 in visit order and
        /// written onto the label objects themselves. A screen without headerGrid yields an empty
        /// list.
        /// </summary>
        private List<CustomLabel> GetHeaderCustomLabelList(int selectedTransId)
        {
            UserControl selectedTrans = new ConfigHelperForTrans().GetSelectedTransIdUserControlName(selectedTransId);
            List<CustomLabel> customLabelList = new List<CustomLabel>();
            int rno = 0;
            Grid headerGrid = selectedTrans.FindName("headerGrid") as Grid;
            if (headerGrid != null)
            {
                List<GroupBox> groupBoxList = new List<GroupBox>();
                groupBoxList = this.GetGroupBoxesList(headerGrid, groupBoxList);
                foreach (GroupBox gb in groupBoxList)
                {
                    // Each group box is expected to hold a CustomScrollViewer whose content is a
                    // WrapPanel. Any other content makes the following member access throw.
                    CustomScrollViewer scrView = gb.Content as CustomScrollViewer;
                    WrapPanel wrapPanel = scrView.Content as WrapPanel;

                    // StackPanels are read at three depths. At the first and second levels, a
                    // StackPanel's CustomLabel is taken directly. At the third level, only
                    // WrapPanel children are descended into, so a StackPanel placed directly at
                    // that depth is not read.
                    foreach (UIElement uiElement in wrapPanel.Children)
                    {
                        if (uiElement is StackPanel)
                        {
                            CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(uiElement as StackPanel);
                            if (cl != null)
                            {
                                if (cl.IsConfigurable)
                                {
                                    // Only configurable labels consume a position. For example,
                                    // labels A (configurable), B (not) and C (configurable) get
                                    // positions 0 and 1.
                                    cl.RNoPosition = rno++;
                                    customLabelList.Add(cl);
                                }
                            }
                        }
                        else if (uiElement is WrapPanel)
                        {
                            foreach (UIElement uiElement2 in (uiElement as WrapPanel).Children)
                            {
                                if (uiElement2 is StackPanel)
                                {
                                    CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(uiElement2 as StackPanel);
                                    if (cl != null)
                                    {
                                        if (cl.IsConfigurable)
                                        {
                                            cl.RNoPosition = rno++;
                                            customLabelList.Add(cl);
                                        }
                                    }
                                }
                                else if (uiElement2 is WrapPanel)
                                {
                                    if ((uiElement2 as WrapPanel).Children.Count > 0)
                                    {
                                        foreach (UIElement uiElementChld in (uiElement2 as WrapPanel).Children)
                                        {
                                            if (uiElementChld is WrapPanel)
                                            {
                                                if ((uiElementChld as WrapPanel).Children.Count > 0)
                                                {
                                                    foreach (UIElement uiElementChld1 in (uiElementChld as WrapPanel).Children)
                                                    {
                                                        if (uiElementChld1 is StackPanel)
                                                        {
                                                            CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(uiElementChld1 as StackPanel);
                                                            if (cl != null)
                                                            {
                                                                if (cl.IsConfigurable)
                                                                {
                                                                    cl.RNoPosition = rno++;
                                                                    customLabelList.Add(cl);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The list holds the same label instances that exist in the created control, not
            // copies.
            return customLabelList;
        }

        /// <summary>
        /// Creates one body row per configurable column of the screen's dgBody grid. DesignWidth
        /// and Width start equal, so an untouched row is not emitted on save.
        /// </summary>
        private void BindingDataGridWithBodyDefaultValues()
        {
            List<DataGridColumn> dataGridHeaderList = this.GetBodyDataGridHeaderList(hData.Transaction.MenuItemId);
            foreach (DataGridColumn dgc in dataGridHeaderList)
            {
                bodyData = new TransactionConfigurationBodyData();
                if (dgc is EntryDataGridTemplateColumn)
                {
                    bodyData.ColumnName = dgc.Header.ToString();
                    // DataGridLength.Value is taken without checking its unit type, and
                    // Convert.ToInt32 rounds it to the nearest integer.
                    bodyData.DesignWidth = Convert.ToInt32(dgc.Width.Value);
                    bodyData.Width = Convert.ToInt32(dgc.Width.Value);
                    bodyData.RNoPosition = (dgc as EntryDataGridTemplateColumn).RNoPosition;
                    bodyData.ConfigTypeId = (dgc as EntryDataGridTemplateColumn).ConfigTypeId;
                }
                else if (dgc is EntryDataGridTextColumn)
                {
                    bodyData.ColumnName = dgc.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(dgc.Width.Value);
                    bodyData.Width = Convert.ToInt32(dgc.Width.Value);
                    bodyData.RNoPosition = (dgc as EntryDataGridTextColumn).RNoPosition;
                    bodyData.ConfigTypeId = (dgc as EntryDataGridTextColumn).ConfigTypeId;
                }
                else if (dgc is EntryDataGridComboBoxColumn)
                {
                    bodyData.ColumnName = dgc.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(dgc.Width.Value);
                    bodyData.Width = Convert.ToInt32(dgc.Width.Value);
                    bodyData.RNoPosition = (dgc as EntryDataGridComboBoxColumn).RNoPosition;
                    bodyData.ConfigTypeId = (dgc as EntryDataGridComboBoxColumn).ConfigTypeId;
                }
                else if (dgc is EntryDataGridCheckBoxColumn)
                {
                    bodyData.ColumnName = dgc.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(dgc.Width.Value);
                    bodyData.Width = Convert.ToInt32(dgc.Width.Value);
                    bodyData.RNoPosition = (dgc as EntryDataGridCheckBoxColumn).RNoPosition;
                    bodyData.ConfigTypeId = (dgc as EntryDataGridCheckBoxColumn).ConfigTypeId;
                }
                else if (dgc is EntryDataGridMultiTextColumn)
                {
                    bodyData.ColumnName = dgc.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(dgc.Width.Value);
                    bodyData.Width = Convert.ToInt32(dgc.Width.Value);
                    bodyData.RNoPosition = (dgc as EntryDataGridMultiTextColumn).RNoPosition;
                    bodyData.ConfigTypeId = (dgc as EntryDataGridMultiTextColumn).ConfigTypeId;
                }
                else if (dgc is EntryDataGridMultiTemplateColumn)
                {
                    bodyData.ColumnName = dgc.Header.ToString();
                    bodyData.DesignWidth = Convert.ToInt32(dgc.Width.Value);
                    bodyData.Width = Convert.ToInt32(dgc.Width.Value);
                    bodyData.RNoPosition = (dgc as EntryDataGridMultiTemplateColumn).RNoPosition;
                    bodyData.ConfigTypeId = (dgc as EntryDataGridMultiTemplateColumn).ConfigTypeId;
                }
                // GetBodyDataGridHeaderList returns only the six column types handled above, so
                // every added row has its fields filled.
                this.screenConfigBodyDataSource.Add(bodyData);
            }
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }

        /// <summary>
        /// Collects the configurable columns of the target screen's dgBody grid. Columns with
        /// ConfigTypeId -1, and columns of any other type, are skipped. Included columns get
        /// consecutive 0-based RNoPosition values set on the column objects themselves. For
        /// example, columns with ConfigTypeId -1, 2 and 0 yield two entries, numbered 0 and 1.
        /// </summary>
        private List<DataGridColumn> GetBodyDataGridHeaderList(int selectedTransId)
        {
            UserControl selectedTrans = new ConfigHelperForTrans().GetSelectedTransIdUserControlName(selectedTransId);
            List<DataGridColumn> dataGridHeaderList = new List<DataGridColumn>();
            DataGrid entryGrid = selectedTrans.FindName("dgBody") as DataGrid;
            int rno = 0;
            if (entryGrid != null)
            {
                foreach (DataGridColumn dgc in entryGrid.Columns)
                {
                    if (dgc is EntryDataGridTemplateColumn)
                    {
                        if ((dgc as EntryDataGridTemplateColumn).ConfigTypeId != -1)
                        {
                            (dgc as EntryDataGridTemplateColumn).RNoPosition = rno++;
                            dataGridHeaderList.Add(dgc);
                        }
                    }
                    else if (dgc is EntryDataGridTextColumn)
                    {
                        if ((dgc as EntryDataGridTextColumn).ConfigTypeId != -1)
                        {
                            (dgc as EntryDataGridTextColumn).RNoPosition = rno++;
                            dataGridHeaderList.Add(dgc);
                        }
                    }
                    else if (dgc is EntryDataGridComboBoxColumn)
                    {
                        if ((dgc as EntryDataGridComboBoxColumn).ConfigTypeId != -1)
                        {
                            (dgc as EntryDataGridComboBoxColumn).RNoPosition = rno++;
                            dataGridHeaderList.Add(dgc);
                        }
                    }
                    else if (dgc is EntryDataGridCheckBoxColumn)
                    {
                        if ((dgc as EntryDataGridCheckBoxColumn).ConfigTypeId != -1)
                        {
                            (dgc as EntryDataGridCheckBoxColumn).RNoPosition = rno++;
                            dataGridHeaderList.Add(dgc);
                        }
                    }
                    else if (dgc is EntryDataGridMultiTextColumn)
                    {
                        if ((dgc as EntryDataGridMultiTextColumn).ConfigTypeId != -1)
                        {
                            (dgc as EntryDataGridMultiTextColumn).RNoPosition = rno++;
                            dataGridHeaderList.Add(dgc);
                        }
                    }
                    else if (dgc is EntryDataGridMultiTemplateColumn)
                    {
                        if ((dgc as EntryDataGridMultiTemplateColumn).ConfigTypeId != -1)
                        {
                            (dgc as EntryDataGridMultiTemplateColumn).RNoPosition = rno++;
                            dataGridHeaderList.Add(dgc);
                        }
                    }
                }
            }

            return dataGridHeaderList;
        }

        /// <summary>
        /// A POS screen variant. It looks for UserControls named _itemsUC that are direct children
        /// of headerGrid and reads their dgBody grids. Only template, text and combo box columns
        /// are considered. Numbering restarts at 0 for each matching control.
        /// </summary>
        private List<DataGridColumn> GetPOSBodyDataGridHeaderList(int selectedTransId)
        {
            UserControl selectedTrans = new ConfigHelperForTrans().GetSelectedTransIdUserControlName(selectedTransId);
            List<DataGridColumn> dataGridHeaderList = new List<DataGridColumn>();
            Grid headerGrid = selectedTrans.FindName("headerGrid") as Grid;
            if (headerGrid != null)
            {
                foreach (UserControl userControl in headerGrid.Children.OfType<UserControl>())
                {
                    if (userControl.Name.Equals("_itemsUC"))
                    {
                        DataGrid entryGrid = userControl.FindName("dgBody") as DataGrid;
                        int rno = 0;
                        if (entryGrid != null)
                        {
                            foreach (DataGridColumn dgc in entryGrid.Columns)
                            {
                                if (dgc is EntryDataGridTemplateColumn)
                                {
                                    if ((dgc as EntryDataGridTemplateColumn).ConfigTypeId != -1)
                                    {
                                        (dgc as EntryDataGridTemplateColumn).RNoPosition = rno++;
                                        dataGridHeaderList.Add(dgc);
                                    }
                                }
                                else if (dgc is EntryDataGridTextColumn)
                                {
                                    if ((dgc as EntryDataGridTextColumn).ConfigTypeId != -1)
                                    {
                                        (dgc as EntryDataGridTextColumn).RNoPosition = rno++;
                                        dataGridHeaderList.Add(dgc);
                                    }
                                }
                                else if (dgc is EntryDataGridComboBoxColumn)
                                {
                                    if ((dgc as EntryDataGridComboBoxColumn).ConfigTypeId != -1)
                                    {
                                        (dgc as EntryDataGridComboBoxColumn).RNoPosition = rno++;
                                        dataGridHeaderList.Add(dgc);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return dataGridHeaderList;
        }

        /// <summary>
        /// Fills header rows from saved XML, taking every child of each Header element. ColumnName,
        /// TypeId, Caption, DefaultValue, IsHidden, IsReadOnly and IsRequired must be present, or
        /// the Value access throws. RNoPosition and ConfigTypeId are not read here.
        /// </summary>
        private void BindingDataGridWithHeaderConfigValues(XElement xElement)
        {
            foreach (XElement xEle in xElement.Elements())
            {
                if (xEle.Name.ToString() == "Header")
                {
                    foreach (XElement dxee in xEle.Elements())
                    {
                        headerData = new TransactionConfigurationBodyData();
                        headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                        headerData.Caption = dxee.Attribute("Caption").Value;

                        // DesignHeight and Height fall back to 25 when they are absent from the
                        // saved XML.
                        if (dxee.Attribute("DesignHeight") != null)
                        {
                            headerData.DesignHeight = Convert.ToInt32(dxee.Attribute("DesignHeight").Value);
                        }
                        else
                        {
                            headerData.DesignHeight = 25;
                        }
                        if (dxee.Attribute("Height") != null)
                        {
                            headerData.Height = Convert.ToInt32(dxee.Attribute("Height").Value);
                        }
                        else
                        {
                            headerData.Height = 25;
                        }


                        if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                        {
                            // Account-group types, the Yes/No list type and TypeIds 1 to 3 resolve
                            // the stored Id through a database lookup of the master record.
                            if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) || headerData.TypeId == Convert.ToInt32(MstTypeId.UDCAsTxt_YesNoList) || headerData.TypeId == 1 || headerData.TypeId == 2 || headerData.TypeId == 3)
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == 0)
                            {
                                // For TypeId 0, the stored text is written into the Name of the
                                // CommonMst object the new row already has, rather than replacing
                                // that object.
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else
                            {
                                // Any other type takes the first session master whose Id matches
                                // the stored value. A non-numeric value, or an Id missing from the
                                // session list, throws.
                                headerData.CommonMst = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(dxee.Attribute("DefaultValue").Value))).ToList()[0];
                            }
                        }


                        // Flags are stored as integers, so any non-zero value is read as true.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));

                        //  Binding Datagrid with back-end result
                        this.screenConfigHeaderDataSource.Add(headerData);
                    }
                }
            }
            dgHeaderConfig.ItemsSource = this.screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Fills body rows from every child of each Body element. Unlike the header loader,
        /// DesignWidth and Width have no fallback and must be present. RNoPosition and ConfigTypeId
        /// are not read.
        /// </summary>
        private void BindingDataGridWithBodyConfigValues(XElement xElement)
        {
            foreach (XElement xEle in xElement.Elements())
            {
                if (xEle.Name.ToString() == "Body")
                {
                    foreach (XElement dxee in xEle.Elements())
                    {
                        bodyData = new TransactionConfigurationBodyData();
                        bodyData.ColumnName = dxee.Attribute("ColumnName").Value;
                        bodyData.Caption = dxee.Attribute("Caption").Value;
                        bodyData.DesignWidth = Convert.ToInt32(dxee.Attribute("DesignWidth").Value);
                        bodyData.Width = Convert.ToInt32(dxee.Attribute("Width").Value);
                        bodyData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        bodyData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        bodyData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));

                        //  Bind To the List 
                        this.screenConfigBodyDataSource.Add(bodyData);
                    }
                }
            }
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
        }
    }
}
