/*
 * Gathers the CustomLabel controls of a transaction screen's header from the visual tree of the
 * hosted control _uc, and builds the header configuration rows shown in dgHeaderConfig. Each
 * getter finds a layout by element name: the wpHeader panels, headerGrid and headerGrid2, the
 * enquiry group boxes, or the embedded _headerUC. It opens each StackPanel to reach its
 * CustomLabel and numbers the chosen labels in child order through RNoPosition. Labels with
 * ConfigTypeId 6 or 7 (and 11 in the headerGrid path) are taken only when their StackPanel is
 * Collapsed, and any other label only when IsConfigurable. The binding method turns the saved
 * Header XML into rows, appends rows for labels named in udcLabelNameList that the XML lacks,
 * sorts everything by RNoPosition and binds it, so _uc and udcLabelNameList must be assigned
 * before these methods run.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using TalleTor;



using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.DataModel;
using System.Collections.ObjectModel;
using TalleTor.Constants;
using System.Data;


namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for TransactionConfiguration.xaml
    /// </summary>
    public partial class TransactionConfiguration : UserControl
    {
        #region Class Level Objects
        
        /// <summary>
        /// The control whose named elements every getter searches with FindName; it must be set
        /// before any of them runs, since each one dereferences it directly.
        /// </summary>
        private UserControl _uc;

        /// <summary>
        /// Scratch row object. The binding method replaces it with a fresh instance for each XML
        /// Header child before filling it, so no values carry over from one row to the next.
        /// </summary>
        TransactionConfigurationBodyData headerData = new TransactionConfigurationBodyData();

        /// <summary>
        /// Sorted rows last bound to dgHeaderConfig; each binding call replaces the whole
        /// collection rather than editing it, so a reference held to the old collection no longer
        /// matches the grid.
        /// </summary>
        ObservableCollection<TransactionConfigurationBodyData> screenConfigHeaderDataSource;
        /// <summary>
        /// Used for the database master-data lookup of DefaultValue for account-group, Role and
        /// type 1 to 4 rows.
        /// </summary>
        ListHelper lh = new ListHelper();
        
        /// <summary>
        /// Names of header fields present on the screen; the binding method reads it to find fields
        /// missing from the saved XML. It must be non-null at that point, because Where on a null
        /// source throws. A name maps to a label by adding the prefix lbl and removing spaces.
        /// </summary>
        public List<string> udcLabelNameList;

        #endregion

        /// <summary>
        /// Collects labels from a wrap-panel layout. A single panel named wpHeader goes to
        /// SubGetHeaderCustomLabelListForHeader, which also descends one nested WrapPanel level.
        /// Otherwise the numbered panels wpHeader1, wpHeader2 and so on are read in order, and only
        /// their direct StackPanel children are examined.
        /// </summary>
        private List<CustomLabel> GetHeaderCustomLabelListForHeaderNew(int selectedTransId)
        {
            List<CustomLabel> lblList = new List<CustomLabel>();
            // Shared across all numbered panels so positions run on: if wpHeader1 yields 3 labels
            // numbered 0, 1 and 2, the first label taken from wpHeader2 gets 3.
            int rNoPosition = 0;

            // FindName returns null when no element of that name exists in the name scope of _uc,
            // and that null selects the numbered-panel path below.
            WrapPanel wp = _uc.FindName("wpHeader") as WrapPanel;

            if (wp != null)
            {
                SubGetHeaderCustomLabelListForHeader(wp, lblList); 
                return lblList;
            }
            else
            {
                // Scans at most wpHeader1 through wpHeader9, and the first missing name ends the
                // scan. If wpHeader1 and wpHeader3 exist but wpHeader2 does not, wpHeader3 is
                // never read.
                for (int i = 1; i < 10; i++)
                {
                    string wpname = "wpHeader" + i.ToString();

                    WrapPanel wp1 = _uc.FindName(wpname) as WrapPanel;

                    if (wp1 == null)
                    {
                        break;
                    }

                    // Only direct StackPanel children are examined here. A WrapPanel nested inside
                    // a numbered panel is not descended into, unlike the single-panel path.
                    foreach (UIElement ele in wp1.Children)
                    {
                        if (ele is StackPanel)
                        {
                            CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(ele as StackPanel);

                            // Type 6 and 7 labels bypass the IsConfigurable rule and are counted
                            // only when hidden.
                            if (lbl != null && (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7))
                            {
                                // Only a collapsed type 6 or 7 field is listed; a visible one is
                                // skipped entirely and uses up no position number.
                                if (ele.Visibility == Visibility.Collapsed ) 
                                {
                                    lbl.RNoPosition = rNoPosition++;
                                    // Copies the StackPanel's state, which is Collapsed here, onto
                                    // the label itself, so the returned label also reports itself
                                    // as hidden.
                                    lbl.Visibility = ele.Visibility;
                                    lblList.Add(lbl);
                                }
                            }
                            else
                            {
                                // Every other label lands here, and so does a null lbl from a
                                // StackPanel without one; only configurable labels are kept.
                                if (lbl != null && lbl.IsConfigurable)
                                {
                                    lbl.RNoPosition = rNoPosition++;
                                    lblList.Add(lbl);
                                }
                            }
                        }
                    }
                }
                return lblList;
            }
        }


        /// <summary>
        /// Fills lblList from one wrap panel and from the StackPanels of WrapPanels nested directly
        /// inside it, one level deep. Numbering starts at 0 whatever lblList already holds, so the
        /// list should arrive empty, as GetHeaderCustomLabelListForHeaderNew passes it.
        /// </summary>
        void SubGetHeaderCustomLabelListForHeader(WrapPanel wp, List<CustomLabel> lblList)
        {
            int rNoPosition = 0;
            // Children are visited in panel order, so RNoPosition follows layout order. A nested
            // WrapPanel's labels are numbered at the point where that WrapPanel sits among its
            // siblings, and children that are neither StackPanel nor WrapPanel are ignored.
            foreach (UIElement ele in wp.Children)
            {
                if (ele is StackPanel)
                {
                    CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(ele as StackPanel);
                    if (lbl != null && (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7))
                    {
                        if (ele.Visibility == Visibility.Collapsed)
                        {
                            lbl.RNoPosition = rNoPosition++;
                            lbl.Visibility = ele.Visibility;
                            lblList.Add(lbl);
                        }
                    }
                    else
                    {
                        if (lbl != null && lbl.IsConfigurable)
                        {
                            lbl.RNoPosition = rNoPosition++;
                            lblList.Add(lbl);
                        }
                    }
                }
                else if (ele is WrapPanel)
                {
                    foreach (var item in (ele as WrapPanel).Children)
                    {
                        if (item is StackPanel)
                        {
                            CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(item as StackPanel);

                            if (lbl != null && (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7))
                            {
                                // The nested child is cast to UIElement to read its Visibility and
                                // follows the same hidden-only rule as the outer level.
                                if (((UIElement)item).Visibility == Visibility.Collapsed)
                                {
                                    lbl.RNoPosition = rNoPosition++;
                                    lbl.Visibility = ((UIElement)item).Visibility;
                                    lblList.Add(lbl);
                                }
                            }
                            else
                            {
                                if (lbl != null && lbl.IsConfigurable)
                                {
                                    lbl.RNoPosition = rNoPosition++;
                                    lblList.Add(lbl);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the grid layout, headerGrid first and then headerGrid2, appending both to one
        /// list.
        /// </summary>
        private List<CustomLabel> GetHeaderCustomLabelListForHeader(int selectedTransId)
        {
            List<CustomLabel> lblList = new List<CustomLabel>();

            Grid headerGrid = _uc.FindName("headerGrid") as Grid;
            if (headerGrid != null)
            {
                GetHeaderCustomLabelList(headerGrid, lblList);
            }

            Grid headerGrid2 = _uc.FindName("headerGrid2") as Grid;
            // headerGrid2 is read only when headerGrid produced at least one label. If headerGrid
            // is missing or yields nothing, the second grid's labels are not collected.
            if (headerGrid2 != null && lblList.Count >0)
            {
                GetHeaderCustomLabelList(headerGrid2, lblList);
            }
            return lblList;
        }

        private void GetHeaderCustomLabelList(Grid headerGrid, List<CustomLabel> lblList)
        {
            // Continues numbering after the labels already in the list: with 5 labels from
            // headerGrid at positions 0 to 4, the first label from headerGrid2 gets 5.
            int rNoPosition = lblList.Count;
            foreach (var ele in headerGrid.Children)
            {
                // Only GroupBox children carry fields; the null check passes over any other grid
                // child.
                GroupBox childElement = ele as GroupBox;
                if (childElement != null)
                {
                    headerData = new TransactionConfigurationBodyData();

                    // Each GroupBox must hold a CustomScrollViewer whose content is a WrapPanel.
                    // Otherwise an as cast gives null and the member access on the next step
                    // throws.
                    CustomScrollViewer cScrollViewer =
                       childElement.Content as CustomScrollViewer;

                    WrapPanel wrapPanel =
                         cScrollViewer.Content as WrapPanel;

                    foreach (UIElement item in wrapPanel.Children)
                    {
                        if (item is StackPanel)
                        {
                            CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(item as StackPanel);
                            if (lbl != null)
                            {
                                // This layout also treats ConfigTypeId 11 like 6 and 7 and lists
                                // it only when collapsed; the other getters send type 11 through
                                // the IsConfigurable test instead.
                                if (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7 || lbl.ConfigTypeId==11 )
                                {
                                    if (((UIElement)item).Visibility == Visibility.Collapsed)
                                    {
                                        lbl.RNoPosition = rNoPosition++;
                                        lbl.Visibility = ((UIElement)item).Visibility;
                                        lblList.Add(lbl);
                                    }
                                }
                                else
                                {
                                    if (lbl != null && lbl.IsConfigurable)
                                    {
                                        lbl.RNoPosition = rNoPosition++;
                                        lblList.Add(lbl);
                                    }
                                }
                            }
                        }
                        else if (item is WrapPanel)
                        {
                            // One level of nested WrapPanel is read with the same rule, type 11
                            // included.
                            foreach (var item1 in (item as WrapPanel).Children)
                            {
                                if (item1 is StackPanel)
                                {
                                    CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(item1 as StackPanel);

                                    if (lbl != null && (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7 || lbl.ConfigTypeId == 11))
                                    {
                                        if (((UIElement)item1).Visibility == Visibility.Collapsed)
                                        {
                                            lbl.RNoPosition = rNoPosition++;
                                            lbl.Visibility = ((UIElement)item1).Visibility;
                                            lblList.Add(lbl);
                                        }
                                    }
                                    else
                                    {
                                        if (lbl != null && lbl.IsConfigurable)
                                        {
                                            lbl.RNoPosition = rNoPosition++;
                                            lblList.Add(lbl);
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
        /// Reads an enquiry layout from three optional sources in fixed order: the gbAdmin group
        /// box, the gbEAM group box and the group boxes in subGridPanel3. One counter numbers
        /// labels across all three, so the order of these blocks sets RNoPosition.
        /// </summary>
        private List<CustomLabel> GetEnquiryHeaderCustomLabelListForHeader(int selectedTransId)
        {
            List<CustomLabel> lblList = new List<CustomLabel>();
            int rNoPosition = 0;
            GroupBox childElement = _uc.FindName("gbAdmin") as GroupBox;
            if (childElement != null)
            {
                headerData = new TransactionConfigurationBodyData();

                CustomScrollViewer cScrollViewer =
                   childElement.Content as CustomScrollViewer;

                WrapPanel wrapPanel =
                     cScrollViewer.Content as WrapPanel;

                // Only direct StackPanel children of the gbAdmin panel are read; WrapPanels nested
                // here are not descended.
                foreach (UIElement item in wrapPanel.Children)
                {
                    if (item is StackPanel)
                    {
                        CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(item as StackPanel);
                        if (lbl != null)
                        {
                            if (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7)
                            {
                                if (((UIElement)item).Visibility == Visibility.Collapsed)
                                {
                                    lbl.RNoPosition = rNoPosition++;
                                    lbl.Visibility = ((UIElement)item).Visibility;
                                    lblList.Add(lbl);
                                }
                            }
                            else
                            {
                                if (lbl != null && lbl.IsConfigurable)
                                {
                                    lbl.RNoPosition = rNoPosition++;
                                    lblList.Add(lbl);
                                }
                            }
                        }
                    }
                }

            }
            GroupBox childElement2 = _uc.FindName("gbEAM") as GroupBox;
            if (childElement2 != null)
            {
                headerData = new TransactionConfigurationBodyData();

                // gbEAM wraps its scroll viewer in a Border, so the path runs GroupBox,
                // Border.Child, CustomScrollViewer, WrapPanel.
                Border border = childElement2.Content as Border;

                CustomScrollViewer cScrollViewer =
                   border.Child as CustomScrollViewer;

                WrapPanel wrapPanel =
                     cScrollViewer.Content as WrapPanel;

                foreach (UIElement item in wrapPanel.Children)
                {
                    if (item is StackPanel)
                    {
                        CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(item as StackPanel);
                        if (lbl != null)
                        {
                            if (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7)
                            {
                                if (((UIElement)item).Visibility == Visibility.Collapsed)
                                {
                                    lbl.RNoPosition = rNoPosition++;
                                    lbl.Visibility = ((UIElement)item).Visibility;
                                    lblList.Add(lbl);
                                }
                            }
                            else
                            {
                                if (lbl != null && lbl.IsConfigurable)
                                {
                                    lbl.RNoPosition = rNoPosition++;
                                    lblList.Add(lbl);
                                }
                            }
                        }
                    }
                }

            }
            // subGridPanel3 is optional like the two group boxes; when it is absent the labels
            // found so far are returned.
            Grid headerGrid = _uc.FindName("subGridPanel3") as Grid;
            if (headerGrid != null)
            {
                // The foreach casts every child of subGridPanel3 to GroupBox, so any other child
                // type throws InvalidCastException. Of the three enquiry sources, this is the only
                // one that also reads one nested WrapPanel level.
                foreach (GroupBox groupBox in headerGrid.Children)
                {
                    {
                        headerData = new TransactionConfigurationBodyData();

                        CustomScrollViewer cScrollViewer =
                           groupBox.Content as CustomScrollViewer;

                        WrapPanel wrapPanel =
                             cScrollViewer.Content as WrapPanel;

                        foreach (UIElement item in wrapPanel.Children)
                        {
                            if (item is StackPanel)
                            {
                                CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(item as StackPanel);
                                if (lbl != null)
                                {
                                    if (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7)
                                    {
                                        if (((UIElement)item).Visibility == Visibility.Collapsed)
                                        {
                                            lbl.RNoPosition = rNoPosition++;
                                            lbl.Visibility = ((UIElement)item).Visibility;
                                            lblList.Add(lbl);
                                        }
                                    }
                                    else
                                    {
                                        if (lbl != null && lbl.IsConfigurable)
                                        {
                                            lbl.RNoPosition = rNoPosition++;
                                            lblList.Add(lbl);
                                        }
                                    }
                                }
                            }
                            else if (item is WrapPanel)
                            {
                                foreach (var item1 in (item as WrapPanel).Children)
                                {
                                    if (item1 is StackPanel)
                                    {
                                        CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(item1 as StackPanel);

                                        if (lbl != null && (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7))
                                        {
                                            if (((UIElement)item1).Visibility == Visibility.Collapsed)
                                            {
                                                lbl.RNoPosition = rNoPosition++;
                                                lbl.Visibility = ((UIElement)item1).Visibility;
                                                lblList.Add(lbl);
                                            }
                                        }
                                        else
                                        {
                                            if (lbl != null && lbl.IsConfigurable)
                                            {
                                                lbl.RNoPosition = rNoPosition++;
                                                lblList.Add(lbl);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            // Example: 2 labels collected from gbAdmin, 1 from gbEAM and 3 from subGridPanel3 get
            // positions 0 to 5 in that order. With none of the three present the list is empty.
            return lblList;
        }
        /// <summary>
        /// Reads the header grid of the embedded user control named "_headerUC" inside the outer
        /// "headerGrid". Outer children that are not UserControls are skipped; the inner grid's
        /// children must all be CustomGroupBoxes, because that foreach casts each item.
        /// </summary>
        private List<CustomLabel> GetPOSHeaderCustomLabelListForHeader(int selectedTransId)
        {
            List<CustomLabel> lblList = new List<CustomLabel>();
            // One counter spans every group box of the embedded header, so positions run on from
            // one box to the next.
            int rNoPosition = 0;
            Grid headerGrid = _uc.FindName("headerGrid") as Grid;
            if (headerGrid != null)
            {
                foreach (UserControl item in headerGrid.Children.OfType<UserControl>())
                {
                    if (item.Name.Equals("_headerUC"))
                    {
                        // FindName on the embedded control searches its own name scope, so this
                        // inner grid named headerGrid is distinct from the outer grid of the same
                        // name.
                        Grid headerGrid2 = item.FindName("headerGrid") as Grid;
                        if (headerGrid2 != null)
                        {
                            // The inner grid's children are visited in order, so group boxes
                            // earlier in the grid get lower positions.
                            foreach (CustomGroupBox childElement in headerGrid2.Children)
                            {
                                {
                                    headerData = new TransactionConfigurationBodyData();

                                    CustomScrollViewer cScrollViewer =
                                       childElement.Content as CustomScrollViewer;

                                    WrapPanel wrapPanel =
                                         cScrollViewer.Content as WrapPanel;

                                    foreach (UIElement item1 in wrapPanel.Children)
                                    {
                                        if (item1 is StackPanel)
                                        {
                                            CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(item1 as StackPanel);

                                            // Same rule as the other getters: types 6 and 7 are
                                            // listed only when collapsed, and others only when
                                            // configurable. Type 11 gets no special case here.
                                            if (lbl != null && (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7))
                                            {
                                                if (((UIElement)item1).Visibility == Visibility.Collapsed)
                                                {
                                                    lbl.RNoPosition = rNoPosition++;
                                                    lbl.Visibility = ((UIElement)item1).Visibility;
                                                    lblList.Add(lbl);
                                                }
                                            }
                                            else
                                            {
                                                if (lbl != null && lbl.IsConfigurable)
                                                {
                                                    lbl.RNoPosition = rNoPosition++;
                                                    lblList.Add(lbl);
                                                }
                                            }
                                        }
                                        else if (item1 is WrapPanel)
                                        {
                                            // One nested WrapPanel level is read; anything nested
                                            // deeper is not reached.
                                            foreach (var item2 in (item1 as WrapPanel).Children)
                                            {
                                                if (item2 is StackPanel)
                                                {
                                                    CustomLabel lbl = DataGridHelper.GetVisualChild<CustomLabel>(item2 as StackPanel);

                                                    if (lbl != null && (lbl.ConfigTypeId == 6 || lbl.ConfigTypeId == 7))
                                                    {
                                                        if (((UIElement)item2).Visibility == Visibility.Collapsed)
                                                        {
                                                            lbl.RNoPosition = rNoPosition++;
                                                            lbl.Visibility = ((UIElement)item2).Visibility;
                                                            lblList.Add(lbl);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (lbl != null && lbl.IsConfigurable)
                                                        {
                                                            lbl.RNoPosition = rNoPosition++;
                                                            lblList.Add(lbl);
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
            return lblList;

        }

        #region Data Loaders

        /// <summary>
        /// Builds header configuration rows from the saved XML plus rows for on-screen fields the
        /// XML lacks, then binds them sorted. list is the label list from one of the getters, and
        /// its RNoPosition values place the added rows.
        /// </summary>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNewForUDC(XElement xElement, List<CustomLabel> list)
        {
            var screenConfigHeaderDataSourceTemp = new ObservableCollection<TransactionConfigurationBodyData>();
            // Column names already described by the XML; used later to keep only the
            // udcLabelNameList entries that still need a row.
            List<string> existingList = new List<string>();

            foreach (XElement xChildNode in xElement.Elements())
            {
                // Only direct children named Header are read, and each child of a Header is one
                // field; other children of xElement are skipped.
                if (xChildNode.Name.ToString() == "Header")
                {
                    foreach (XElement dxee in xChildNode.Elements())
                    {
                        headerData = new TransactionConfigurationBodyData();

                        // ColumnName, TypeId, Caption, DefaultValue, IsHidden, IsReadOnly,
                        // IsRequired and RNoPosition are read without a null check, so each Header
                        // child must carry them. A missing one throws NullReferenceException, and
                        // a non-numeric TypeId throws FormatException.
                        headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                        headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                        headerData.Caption = dxee.Attribute("Caption").Value;
                        // DesignHeight and Height are optional, and each defaults to 25 when
                        // absent.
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


                        // How the saved DefaultValue is resolved depends on TypeId. Account-group
                        // types, Role and types 1 to 4 are looked up in the master data from the
                        // database. Type 0 keeps the raw text as the name. Any other type must
                        // match the Id of an entry in the logged-in user's master list; a value
                        // with no match leaves CommonMst as it is.
                        if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                        {
                            if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) || headerData.TypeId == Convert.ToInt32(LandevelEnums.MstTypeId.Role) || headerData.TypeId == 1 || headerData.TypeId == 2 || headerData.TypeId == 3 || headerData.TypeId == 4)
                            {
                                headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                            }
                            else if (headerData.TypeId == 0)
                            {
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                            }
                            else
                            {
                                // For these types DefaultValue must be an integer string, and it
                                // is parsed again for each entry compared. The first entry whose
                                // Id matches is used.
                                headerData.CommonMst = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(dxee.Attribute("DefaultValue").Value))).FirstOrDefault() ?? headerData.CommonMst;
                            }
                        }

                        // Flags are stored as integers: "1" becomes true, "0" becomes false, and
                        // any nonzero number is true. Text such as "true" fails in
                        // Convert.ToInt32.
                        headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                        headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                        headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                        // The saved position decides where this row sorts among the added rows
                        // before binding.
                        headerData.RNoPosition = Convert.ToInt32(dxee.Attribute("RNoPosition").Value);
                        // ConfigTypeId and IsLable are optional, and when absent the row keeps
                        // whatever its constructor set.
                        if (dxee.Attribute("ConfigTypeId") != null)
                        {
                            headerData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                        }
                        if (dxee.Attribute("IsLable") != null)
                            headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));

                        // Rows go into the temporary collection in XML order; only the sort at the
                        // end sets the final order.
                        screenConfigHeaderDataSourceTemp.Add(headerData);

                        // Recorded exactly as it appears in the XML; matching against
                        // udcLabelNameList uses the list's default string equality, which is
                        // case-sensitive.
                        existingList.Add(headerData.ColumnName);
                    }
                }

                // data from ui controls which are not in xml file. 

            }
           // Keeps the screen field names that no XML row covers. ToList fixes the result once, so
           // the nested loop below does not rerun the filter for every label.
           var filteredList= udcLabelNameList.Where(colName => !existingList.Contains(colName));
           List<string> newLabelList= filteredList.ToList();

           // Pairs every label with every missing name and adds a row for each matching pair, so a
           // name listed twice in udcLabelNameList adds two rows.
           foreach (var itemM in list)
           {
               foreach (var item in newLabelList)
               {
                   // A name maps to a label by adding lbl and removing spaces: a missing name Ship
                   // Date matches a label named lblShipDate. Apart from the removed spaces, the
                   // comparison is exact.
                   if (itemM.Name == "lbl" + item.Replace(" ",""))
                       if (itemM.ConfigTypeId == 6 || itemM.ConfigTypeId==7)
                       {
                           // A missing type 6 or 7 field is added as hidden. The row's ColumnName
                           // is the label's Text, not the udcLabelNameList entry, and both heights
                           // come from the label's own Height.
                           screenConfigHeaderDataSourceTemp.Add(new TransactionConfigurationBodyData()
                           {
                               ConfigTypeId = itemM.ConfigTypeId,
                               ColumnName = itemM.Text,
                               RNoPosition = itemM.RNoPosition,
                               TypeId = itemM.TypeId,
                               IsHidden=true,
                               Height = Convert.ToInt32(itemM.Height),
                               DesignHeight = Convert.ToInt32(itemM.Height)
                           });
                       }
                       else
                       {
                           // Any other missing field is added without setting IsHidden,
                           // IsReadOnly, IsRequired or Caption.
                           screenConfigHeaderDataSourceTemp.Add(new TransactionConfigurationBodyData()
                           {
                               ColumnName = itemM.Text,
                               TypeId = itemM.TypeId,
                               ConfigTypeId = itemM.ConfigTypeId,
                               RNoPosition = itemM.RNoPosition,
                               Height = Convert.ToInt32(itemM.Height),
                               DesignHeight = Convert.ToInt32(itemM.Height)
                           });
                       }
               }
           }


            // OrderBy is stable, so rows with equal RNoPosition keep insertion order: if an XML
            // row and an added row both sit at position 3, the XML row comes first.
            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>(screenConfigHeaderDataSourceTemp.OrderBy(x => x.RNoPosition));
            // Binds the new collection, replacing whatever the grid showed before.
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;


        }
        #endregion
    }

}
