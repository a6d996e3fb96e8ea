/*
 * Builds the rows of the header configuration grid for a transaction screen.
 * BindingDataGridWithHeaderDefaultValuesNew and its POS counterpart first settle which transaction
 * id to use. They get that screen's UserControl through ConfigHelperForTrans and call a collector
 * that walks named panels to gather CustomLabel controls, numbering them in RNoPosition order.
 * Each label then becomes a TransactionConfigurationBodyData row added to
 * screenConfigHeaderDataSource, which is bound to dgHeaderConfig. The XML method instead builds
 * rows from a saved Header element and adds rows for labels the XML does not name. The collectors
 * write RNoPosition and Visibility onto the live labels they return, and several methods overwrite
 * the shared headerData field.
 */
using RalbeFen;
using TalleTor.Constants;
using System.ComponentModel;
using TalleTor.DataModel;
using FusilControlsLib.Helpers;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using TalleTor;
using System.Collections.ObjectModel;
using PrivoLia;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using RalbeFen.Tools;
using GarlaRex.Helpers;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using RalbeFen.Helpers;
using GarlaRex.ControlFactory;
using FusilControlsLib.ControlFactory;
using RalbeFen.Transactions;
using System.Data;
namespace RalbeFen.Tools
{
    public partial class TransactionConfiguration : UserControl
    {
        /// <summary>
        /// Fills the header grid from the screen's current layout rather than from saved
        /// configuration. Labels are collected, then each becomes a row whose flags come from the
        /// label's ConfigTypeId, Visibility and IsEnabled. Rows are appended to
        /// screenConfigHeaderDataSource and nothing here clears it first, so two calls without a
        /// reset in between list each field twice.
        /// </summary>
        private void BindingDataGridWithHeaderDefaultValuesNew()
        {
            int currTransId = hData.Transaction.MenuItemId;
            // A positive BaseMenuItemId wins over MenuItemId, so the base screen's layout is read;
            // e.g. MenuItemId 120 with BaseMenuItemId 45 uses 45, while BaseMenuItemId 0 keeps
            // 120.
            if (hData.Transaction.BaseMenuItemId > 0)
            {
                currTransId = hData.Transaction.BaseMenuItemId;
            }

            List<CustomLabel> lblList;

            // The Enquiry screen lays out its header in differently named group boxes, so it has
            // its own collector; every other id goes through the headerGrid/headerGrid2 walk.
            if (currTransId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Enquiry)) || currTransId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Enquiry)))
            {
                lblList = GetEnquiryHeaderCustomLabelListForHeader(currTransId);
            }
            else
            {
                lblList = GetHeaderCustomLabelListForHeader(currTransId);
            }

           
            foreach (CustomLabel cl in lblList)
            {
                // A fresh object is created on each pass and stored in the headerData field;
                // reusing one instance would make every entry in the collection the same row.
                headerData = new TransactionConfigurationBodyData();
                headerData.ColumnName = cl.Text;
                headerData.TypeId = cl.TypeId;
                headerData.RNoPosition = cl.RNoPosition;
                headerData.ConfigTypeId = cl.ConfigTypeId;
                // DesignHeight keeps the label's laid-out height, and Height starts equal to it so
                // the editable value begins from the design value.
                headerData.DesignHeight = Convert.ToInt32(cl.Height);
                headerData.Height = headerData.DesignHeight;
                // Only ConfigTypeId 6, 7 and 11 take IsHidden from the label's Visibility, which
                // the collector copied from the label's StackPanel; for other types IsHidden stays
                // at whatever a new TransactionConfigurationBodyData holds.
                if (headerData.ConfigTypeId == 6 || headerData.ConfigTypeId == 7 || headerData.ConfigTypeId == 11)
                {
                    if (cl.Visibility == Visibility.Collapsed)
                    {
                        headerData.IsHidden = true;
                    }
                    else
                    {
                        headerData.IsHidden = false;
                    }
                }
                // A disabled label makes the row read-only only for ConfigTypeId 3, 7 and 11; a
                // disabled label of any other type leaves IsReadOnly untouched.
                if (headerData.ConfigTypeId == 3 && cl.IsEnabled == false)
                {
                    headerData.IsReadOnly = true;
                }
                if ((headerData.ConfigTypeId == 7 || headerData.ConfigTypeId == 11) && cl.IsEnabled == false)
                {
                    headerData.IsReadOnly = true;
                }
                // ConfigTypeId 8 rows are always required, whatever the label's visibility or
                // enabled state.
                if (headerData.ConfigTypeId == 8)
                {
                    headerData.IsRequired = true;
                }
                screenConfigHeaderDataSource.Add(headerData);
            }

            // Binds the grid to the shared collection so it shows the rows just appended.
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }
        /// <summary>
        /// Same row building as the general binding, but for POS screens. Labels come from the
        /// nested _headerUC control, ConfigTypeId 11 gets no special handling, and Height is read
        /// from the label again instead of copied from DesignHeight, giving the same number.
        /// </summary>
        private void BindingPOSDataGridWithHeaderDefaultValuesNew()
        {
            int currTransId = hData.Transaction.MenuItemId;
            if (hData.Transaction.BaseMenuItemId > 0)
            {
                currTransId = hData.Transaction.BaseMenuItemId;
            }

            // POS screens use one collector whatever the transaction id.
            List<CustomLabel> lblList = GetPOSHeaderCustomLabelListForHeader(currTransId);
            
            foreach (CustomLabel cl in lblList)
            {
                headerData = new TransactionConfigurationBodyData();
                headerData.ColumnName = cl.Text;
                headerData.TypeId = cl.TypeId;
                headerData.RNoPosition = cl.RNoPosition;
                headerData.ConfigTypeId = cl.ConfigTypeId;
                headerData.DesignHeight = Convert.ToInt32(cl.Height);
                headerData.Height = Convert.ToInt32(cl.Height);
                // Here only types 6 and 7 take IsHidden from Visibility, and only types 3 and 7
                // become read-only when their label is disabled.
                if (headerData.ConfigTypeId == 6 || headerData.ConfigTypeId == 7)
                {
                    if (cl.Visibility == Visibility.Collapsed)
                    {
                        headerData.IsHidden = true;
                    }
                    else
                    {
                        headerData.IsHidden = false;
                    }
                }
                if (headerData.ConfigTypeId == 3 && cl.IsEnabled == false)
                {
                    headerData.IsReadOnly = true;
                }
                if (headerData.ConfigTypeId == 7 && cl.IsEnabled == false)
                {
                    headerData.IsReadOnly = true;
                }
                if (headerData.ConfigTypeId == 8)
                {
                    headerData.IsRequired = true;
                }
                screenConfigHeaderDataSource.Add(headerData);
            }
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }

        /// <summary>
        /// Collects configurable labels from WrapPanel-based headers. A single panel named wpHeader
        /// is handed to SubGetHeaderCustomLabelListForHeader and the result is returned at once.
        /// Otherwise panels wpHeader1 to wpHeader9 are read in order, and the search stops at the
        /// first missing name, so with wpHeader1 and wpHeader3 present only wpHeader1 is read.
        /// </summary>
        private List<CustomLabel> GetHeaderCustomLabelListForHeaderNew(int selectedTransId)
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            // The returned control is used without a null check, so the id must map to a screen.
            UserControl userControl=configHelperForTrans.GetSelectedTransIdUserControlName(selectedTransId);

            List<CustomLabel> lblList = new List<CustomLabel>();
            // One counter runs across all numbered panels, so positions continue from panel to
            // panel: three labels in wpHeader1 take 0 to 2 and the first one in wpHeader2 takes 3.
            int i = 0;
            var headerGrid = userControl.FindName("wpHeader") as WrapPanel;
            if (headerGrid != null)
            {
                SubGetHeaderCustomLabelListForHeader(headerGrid, lblList);
                return lblList;
            }

            for (int j = 1; j<10; j++)
            {
                var headerGridString = "wpHeader" + j.ToString();
                var headerGridNew = userControl.FindName(headerGridString) as WrapPanel;
                if (headerGridNew == null)
                {
                    break;
                }
                // Only direct StackPanel children are read here; unlike the single-panel path,
                // WrapPanels nested inside a numbered panel are not searched.
                foreach (UIElement ele in headerGridNew.Children)
                {

                    if (ele is StackPanel)
                    {
                        CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(ele as StackPanel);
                        // Labels with ConfigTypeId 6 or 7 are listed only when their StackPanel is
                        // collapsed, and they take that Visibility so the binding can mark them
                        // hidden; every other label is listed only if IsConfigurable. Example: a
                        // configurable type 3 label, a visible type 6 label and a collapsed type 7
                        // label give positions 0 and 1 to the first and third and skip the second.
                        if (cl != null && (cl.ConfigTypeId == 6 || cl.ConfigTypeId == 7))
                        {
                            if (ele.Visibility == Visibility.Collapsed)
                            {
                                // RNoPosition is written onto the live label, so the screen's
                                // control keeps this number after the call.
                                cl.RNoPosition = i++;
                                cl.Visibility = ele.Visibility;
                                lblList.Add(cl);
                            }
                        }
                        else
                        {
                            if (cl != null && cl.IsConfigurable)
                            {
                                cl.RNoPosition = i++;
                                lblList.Add(cl);
                            }
                        }
                    }
                   
                }
            }

            return lblList;
        }
        /// <summary>
        /// Applies the same selection rule as the numbered-panel walk to one WrapPanel and to
        /// WrapPanels one level inside it; deeper nesting is not searched. Numbering restarts at 0
        /// and ignores any labels already in lblList.
        /// </summary>
        private void SubGetHeaderCustomLabelListForHeader(WrapPanel wp, List<CustomLabel> lblList)
        {
            int i = 0;

                foreach (UIElement ele in wp.Children)
                {

                    if (ele is StackPanel)
                    {
                        CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(ele as StackPanel);
                        if (cl != null && (cl.ConfigTypeId == 6 || cl.ConfigTypeId == 7))
                        {
                            if (ele.Visibility == Visibility.Collapsed)
                            {
                                cl.RNoPosition = i++;
                                cl.Visibility = ele.Visibility;
                                lblList.Add(cl);
                            }
                        }
                        else
                        {
                            if (cl != null && cl.IsConfigurable)
                            {
                                cl.RNoPosition = i++;
                                lblList.Add(cl);
                            }
                        }
                    }
                    else if (ele is WrapPanel)
                    {
                        // Nested labels share the outer counter, so they are numbered in the order
                        // they appear among the outer panel's children.
                        foreach (UIElement ele2 in (ele as WrapPanel).Children)
                        {
                            if (ele2 is StackPanel)
                            {
                                CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(ele2 as StackPanel);
                                if (cl != null && (cl.ConfigTypeId == 6 || cl.ConfigTypeId == 7))
                                {
                                    if (ele2.Visibility == Visibility.Collapsed)
                                    {
                                        cl.RNoPosition = i++;
                                        cl.Visibility = ele2.Visibility;
                                        lblList.Add(cl);
                                    }
                                }
                                else
                                {
                                    if (cl != null && cl.IsConfigurable)
                                    {
                                        cl.RNoPosition = i++;
                                        lblList.Add(cl);
                                    }
                                }
                            }
                        }
                    }
                }
            }
          
        /// <summary>
        /// Collects labels from the grids named headerGrid and headerGrid2. headerGrid2 is read
        /// only when headerGrid produced at least one label, so a screen whose first grid yields
        /// none returns an empty list even if headerGrid2 holds labels.
        /// </summary>
        private List<CustomLabel> GetHeaderCustomLabelListForHeader(int selectedTransId)
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();

            UserControl userControl = configHelperForTrans.GetSelectedTransIdUserControlName(selectedTransId);
           
            var lblList = new List<CustomLabel>();
            var headerGrid = userControl.FindName("headerGrid") as Grid;
            if (headerGrid != null)
            {
                GetHeaderCustomLabelList(headerGrid, lblList);
            }
            var headerGrid2 = userControl.FindName("headerGrid2") as Grid;
            if (headerGrid2 != null && lblList.Count>0)
            {
                GetHeaderCustomLabelList(headerGrid2, lblList);
            }
            return lblList;
        }
        /// <summary>
        /// Walks each GroupBox child of the grid and skips other child types. Each GroupBox must
        /// hold a CustomScrollViewer whose content is a WrapPanel, because those casts are used
        /// without null checks.
        /// </summary>
        private void GetHeaderCustomLabelList(Grid headerGrid, List<CustomLabel> lblList)
        {
            // Numbering starts at the list's current length so a second grid continues the first:
            // if headerGrid produced five labels at 0 to 4, the first label from headerGrid2 gets
            // 5.
            int i = lblList.Count;
            foreach (var item in headerGrid.Children)
            {
                GroupBox gb = item as GroupBox;
                if (gb != null)
                {
                    headerData = new TransactionConfigurationBodyData();
                    CustomScrollViewer contentScrollView = gb.Content as CustomScrollViewer;
                    WrapPanel wp = contentScrollView.Content as WrapPanel;
                    foreach (UIElement ele in wp.Children)
                    {

                        if (ele is StackPanel)
                        {
                            CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(ele as StackPanel);
                            if (cl != null)
                            {
                                // Here ConfigTypeId 11 joins 6 and 7: such labels enter the list
                                // only while their StackPanel is collapsed, and all others need
                                // IsConfigurable.
                                if (cl.ConfigTypeId == 6 || cl.ConfigTypeId == 7 || cl.ConfigTypeId == 11)
                                {
                                    if (ele.Visibility == Visibility.Collapsed)
                                    {
                                        cl.RNoPosition = i++;
                                        cl.Visibility = ele.Visibility;
                                        lblList.Add(cl);
                                    }
                                }
                                else
                                {
                                    if (cl != null && cl.IsConfigurable)
                                    {
                                        cl.RNoPosition = i++;
                                        lblList.Add(cl);
                                    }
                                }
                            }
                        }
                        else if (ele is WrapPanel)
                        {
                            // Only one level of nested WrapPanel is searched; StackPanels deeper
                            // than that are not reached.
                            foreach (UIElement ele2 in (ele as WrapPanel).Children)
                            {
                                if (ele2 is StackPanel)
                                {
                                    CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(ele2 as StackPanel);
                                    if (cl != null && (cl.ConfigTypeId == 6 || cl.ConfigTypeId == 7 || cl.ConfigTypeId == 11))
                                    {
                                        if (ele2.Visibility == Visibility.Collapsed)
                                        {
                                            cl.RNoPosition = i++;
                                            cl.Visibility = ele2.Visibility;
                                            lblList.Add(cl);
                                        }
                                    }
                                    else
                                    {
                                        if (cl != null && cl.IsConfigurable)
                                        {
                                            cl.RNoPosition = i++;
                                            lblList.Add(cl);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects labels for the Enquiry screen from three optional sources, read in this order:
        /// the gbAdmin group box, the gbEAM group box and the GroupBoxes in subGridPanel3. One
        /// counter runs across all three, so two labels from gbAdmin take 0 and 1 and the first
        /// from gbEAM takes 2. Only types 6 and 7 follow the collapsed-only rule here; type 11 is
        /// listed when IsConfigurable.
        /// </summary>
        private List<CustomLabel> GetEnquiryHeaderCustomLabelListForHeader(int selectedTransId)
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();

            UserControl userControl = configHelperForTrans.GetSelectedTransIdUserControlName(selectedTransId);

            List<CustomLabel> lblList = new List<CustomLabel>();
            int i = 0;
            var headerGrid = userControl.FindName("gbAdmin") as GroupBox;
            if (headerGrid != null)
            {
                headerData = new TransactionConfigurationBodyData();
                CustomScrollViewer contentScrollView = headerGrid.Content as CustomScrollViewer;
                WrapPanel wp = contentScrollView.Content as WrapPanel;
                // Only direct StackPanel children of this panel are read; nested WrapPanels are
                // not searched in gbAdmin or in gbEAM.
                foreach (UIElement ele in wp.Children)
                {
                    if (ele is StackPanel)
                    {
                        CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(ele as StackPanel);
                        if (cl != null)
                        {
                            if (cl.ConfigTypeId == 6 || cl.ConfigTypeId == 7)
                            {
                                if (ele.Visibility == Visibility.Collapsed)
                                {
                                    cl.RNoPosition = i++;
                                    cl.Visibility = ele.Visibility;
                                    lblList.Add(cl);
                                }
                            }
                            else
                            {
                                if (cl != null && cl.IsConfigurable)
                                {
                                    cl.RNoPosition = i++;
                                    lblList.Add(cl);
                                }
                            }
                        }
                    }
                }
            }

            var headerGrid2 = userControl.FindName("gbEAM") as GroupBox;
            if (headerGrid2 != null)
            {
                headerData = new TransactionConfigurationBodyData();
                // gbEAM wraps its scroll viewer in a Border, so the panel is reached through
                // Border.Child instead of the group box content.
                Border borderView = headerGrid2.Content as Border;
                CustomScrollViewer contentScrollView = borderView.Child as CustomScrollViewer;
                WrapPanel wp = contentScrollView.Content as WrapPanel;
                foreach (UIElement ele in wp.Children)
                {
                    if (ele is StackPanel)
                    {
                        CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(ele as StackPanel);
                        if (cl != null)
                        {
                            if (cl.ConfigTypeId == 6 || cl.ConfigTypeId == 7)
                            {
                                if (ele.Visibility == Visibility.Collapsed)
                                {
                                    cl.RNoPosition = i++;
                                    cl.Visibility = ele.Visibility;
                                    lblList.Add(cl);
                                }
                            }
                            else
                            {
                                if (cl != null && cl.IsConfigurable)
                                {
                                    cl.RNoPosition = i++;
                                    lblList.Add(cl);
                                }
                            }
                        }
                    }
                }
            }

            var headerGrid3 = userControl.FindName("subGridPanel3") as Grid;
            if (headerGrid3 != null)
            {
                // Every child of subGridPanel3 must be a GroupBox: the typed foreach casts each
                // one and throws InvalidCastException for any other type.
                foreach (GroupBox gb in headerGrid3.Children)
                {
                    headerData = new TransactionConfigurationBodyData();
                    CustomScrollViewer contentScrollView = gb.Content as CustomScrollViewer;
                    WrapPanel wp = contentScrollView.Content as WrapPanel;
                    foreach (UIElement ele in wp.Children)
                    {

                        if (ele is StackPanel)
                        {
                            CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(ele as StackPanel);
                            if (cl != null)
                            {
                                if (cl.ConfigTypeId == 6 || cl.ConfigTypeId == 7)
                                {
                                    if (ele.Visibility == Visibility.Collapsed)
                                    {
                                        cl.RNoPosition = i++;
                                        cl.Visibility = ele.Visibility;
                                        lblList.Add(cl);
                                    }
                                }
                                else
                                {
                                    if (cl != null && cl.IsConfigurable)
                                    {
                                        cl.RNoPosition = i++;
                                        lblList.Add(cl);
                                    }
                                }
                            }
                        }
                        else if (ele is WrapPanel)
                        {
                            // Unlike the two named group boxes, subGridPanel3 also reads
                            // StackPanels inside WrapPanels one level down.
                            foreach (UIElement ele2 in (ele as WrapPanel).Children)
                            {
                                if (ele2 is StackPanel)
                                {
                                    CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(ele2 as StackPanel);
                                    if (cl != null && (cl.ConfigTypeId == 6 || cl.ConfigTypeId == 7))
                                    {
                                        if (ele2.Visibility == Visibility.Collapsed)
                                        {
                                            cl.RNoPosition = i++;
                                            cl.Visibility = ele2.Visibility;
                                            lblList.Add(cl);
                                        }
                                    }
                                    else
                                    {
                                        if (cl != null && cl.IsConfigurable)
                                        {
                                            cl.RNoPosition = i++;
                                            lblList.Add(cl);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return lblList;
        }
        /// <summary>
        /// Collects labels for POS screens, whose header sits in a child UserControl named
        /// _headerUC inside the outer headerGrid. That child has its own headerGrid whose children
        /// are CustomGroupBoxes. Types 6 and 7 are listed only when collapsed and others only when
        /// IsConfigurable, with one counter across all group boxes.
        /// </summary>
        private List<CustomLabel> GetPOSHeaderCustomLabelListForHeader(int selectedTransId)
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();

            UserControl userControl = configHelperForTrans.GetSelectedTransIdUserControlName(selectedTransId);

            List<CustomLabel> lblList = new List<CustomLabel>();
            int i = 0;
            var headerGrid = userControl.FindName("headerGrid") as Grid;
            if (headerGrid != null)
            {
                // Children of the outer grid that are not UserControls are skipped, and only the
                // one named "_headerUC" is read.
                foreach (UserControl item in headerGrid.Children.OfType<UserControl>())
                {
                    if (item.Name.Equals("_headerUC"))
                    {
                        // The inner grid is looked up through the _headerUC control rather than
                        // through the outer screen control.
                        var headerGrid2 = item.FindName("headerGrid") as Grid;
                        if (headerGrid2 != null)
                        {
                            // Each child of the inner grid must be a CustomGroupBox holding a
                            // CustomScrollViewer with WrapPanel content; the typed foreach and the
                            // unchecked casts depend on that shape.
                            foreach (CustomGroupBox gb in headerGrid2.Children)
                            {
                                headerData = new TransactionConfigurationBodyData();
                                CustomScrollViewer contentScrollView = gb.Content as CustomScrollViewer;
                                WrapPanel wp = contentScrollView.Content as WrapPanel;
                                foreach (UIElement ele in wp.Children)
                                {
                                    if (ele is StackPanel)
                                    {
                                        CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(ele as StackPanel);
                                        if (cl != null && (cl.ConfigTypeId == 6 || cl.ConfigTypeId == 7))
                                        {
                                            if (ele.Visibility == Visibility.Collapsed)
                                            {
                                                cl.RNoPosition = i++;
                                                cl.Visibility = ele.Visibility;
                                                lblList.Add(cl);
                                            }
                                        }
                                        else
                                        {
                                            if (cl != null && cl.IsConfigurable)
                                            {
                                                cl.RNoPosition = i++;
                                                lblList.Add(cl);
                                            }
                                        }
                                    }
                                    else if (ele is WrapPanel)
                                    {
                                        foreach (UIElement ele2 in (ele as WrapPanel).Children)
                                        {
                                            if (ele2 is StackPanel)
                                            {
                                                CustomLabel cl = DataGridHelper.GetVisualChild<CustomLabel>(ele2 as StackPanel);
                                                if (cl != null && (cl.ConfigTypeId == 6 || cl.ConfigTypeId == 7))
                                                {
                                                    if (ele2.Visibility == Visibility.Collapsed)
                                                    {
                                                        cl.RNoPosition = i++;
                                                        cl.Visibility = ele2.Visibility;
                                                        lblList.Add(cl);
                                                    }
                                                }
                                                else
                                                {
                                                    if (cl != null && cl.IsConfigurable)
                                                    {
                                                        cl.RNoPosition = i++;
                                                        lblList.Add(cl);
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
            return lblList;
        }
        /// <summary>
        /// Rebuilds the header rows from saved configuration for a user-defined screen. Rows come
        /// first from the Header element's children. Then any name in udcLabelNameList that no
        /// saved row uses as ColumnName is matched against the given labels and added, so labels
        /// missing from the saved XML still get rows. The merged rows replace
        /// screenConfigHeaderDataSource, ordered by RNoPosition.
        /// </summary>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNewForUDC(XElement xElement, List<CustomLabel> list)
        {
            ObservableCollection<TransactionConfigurationBodyData> dxeData = new ObservableCollection<TransactionConfigurationBodyData>();

            // Holds every saved ColumnName so the second pass can tell which label names the XML
            // already covers.
            List<string> existingList = new List<string>();
            foreach (XElement xElementNext in xElement.Elements())
            {
                // Only child elements named Header are read and other children of xElement are
                // ignored; several Header elements would all contribute rows.
                if (xElementNext.Name.ToString() == "Header")
                {
                    foreach (XElement dxee in xElementNext.Elements())
                    {
                        headerData = new TransactionConfigurationBodyData();
                        // ColumnName, TypeId, Caption, DefaultValue, IsHidden, IsReadOnly,
                        // IsRequired and RNoPosition are read through .Value directly, so each
                        // saved element must carry them; DesignHeight, Height, ConfigTypeId and
                        // IsLable are optional.
                        headerData.ColumnName = (dxee.Attribute("ColumnName").Value);
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                        headerData.Caption = (dxee.Attribute("Caption").Value);
                        // A missing DesignHeight or Height falls back to 25 on its own: an element
                        // with only Height="40" gets DesignHeight 25 and Height 40.
                        if (dxee.Attribute("DesignHeight") != null)
                        {
                            headerData.DesignHeight = Convert.ToInt32(dxee.Attribute("DesignHeight").Value);//Height
                        }
                        else
                        {
                            headerData.DesignHeight = 25;
                        }
                        if (dxee.Attribute("Height") != null)
                        {
                            headerData.Height = Convert.ToInt32(dxee.Attribute("Height").Value);//Height
                        }
                        else
                        {
                            headerData.Height = 25;
                        }
                        // An empty DefaultValue leaves CommonMst as the new row holds it; a
                        // non-empty one is resolved by TypeId in one of three ways.
                        if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                        {
                            if (
                                new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId)
                                || headerData.TypeId == Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Employee)
                                || headerData.TypeId == 1
                                || headerData.TypeId == 2
                                || headerData.TypeId == 3
                                || headerData.TypeId == 4)
                            {
                                // Type ids in the accounts group, the Employee type and ids 1 to 4
                                // are fetched through lh.GetMasterDataFromDataBaseUsingMstId with
                                // the raw saved string.
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == 0)
                            {
                                // TypeId 0 stores the saved text itself as the name, with no
                                // lookup.
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else
                            {
                                // Any other type is looked up by Id in the session's master list.
                                // The value must parse as an integer and match an entry, since the
                                // first element of the filtered list is taken.
                                headerData.CommonMst = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(dxee.Attribute("DefaultValue").Value))).ToList()[0];
                            }
                        }
                        // Flags are saved as integers: Convert.ToInt32 then ToBoolean maps "0" to
                        // false and any other number to true, while text such as "true" throws
                        // FormatException.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        headerData.RNoPosition = Convert.ToInt32(Convert.ToInt32(dxee.Attribute("RNoPosition").Value));
                        if (dxee.Attribute("ConfigTypeId") != null)
                        {
                            headerData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                        }

                        if (dxee.Attribute("IsLable") != null)
                            headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));
                        dxeData.Add(headerData);

                        existingList.Add(headerData.ColumnName);
                    }
                }
            }

            // Lazy query for the names in udcLabelNameList that no saved row uses as ColumnName;
            // ToList evaluates it once so the nested loop does not re-filter for every label.
            var currentList = udcLabelNameList.Where(colName => !existingList.Contains(colName));
            var ii = currentList.ToList();

            foreach (var item in list)
            {
                foreach (var str in ii)
                {
                    // A label matches a name when its Name is "lbl" plus the name with spaces
                    // removed; e.g. "Due Date" matches a label named lblDueDate. Only spaces are
                    // stripped, so every other character must appear in the label name exactly as
                    // in the list.
                    if (item.Name == "lbl" + str.Replace(" ", ""))
                        if (item.ConfigTypeId == 6||item.ConfigTypeId==7)
                        {
                            // Types 6 and 7 are added hidden and other types get default flags. In
                            // both cases the label's Text becomes ColumnName and its RNoPosition
                            // and Height are copied, with Height also used as DesignHeight.
                            dxeData.Add(new TransactionConfigurationBodyData { ConfigTypeId = item.ConfigTypeId, ColumnName = item.Text, RNoPosition = item.RNoPosition, TypeId = item.TypeId, IsHidden = true, Height = Convert.ToInt32(item.Height) ,DesignHeight= Convert.ToInt32(item.Height)});
                        }
                        else
                        {
                            dxeData.Add(new TransactionConfigurationBodyData() { ColumnName = item.Text, TypeId = item.TypeId, ConfigTypeId = item.ConfigTypeId, RNoPosition = item.RNoPosition, Height = Convert.ToInt32(item.Height), DesignHeight = Convert.ToInt32(item.Height) });
                        }
                }
            }

            // OrderBy is stable, so rows with equal RNoPosition keep insertion order, with saved
            // rows ahead of added labels; e.g. saved positions 0, 1 and 3 plus a label at 2 come
            // out as 0, 1, 2, 3. A new collection replaces the shared field, so rows added earlier
            // by another binding are dropped.
            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>(dxeData.OrderBy(x => x.RNoPosition));
            // The grid must be pointed at the new instance, or it would keep showing the previous
            // collection.
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
        }
    }
}
