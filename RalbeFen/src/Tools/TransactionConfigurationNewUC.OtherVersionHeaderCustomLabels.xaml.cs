/*
 * Collects the CustomLabel controls shown in a transaction screen's header and merges them with a
 * saved XML configuration to fill the header configuration grid. The two collectors that take a
 * transaction id get the screen's UserControl and walk its named "headerGrid" grids down through
 * group boxes, scroll viewers and wrap panels. Each collector numbers every label it keeps by
 * setting RNoPosition. SubGetHeaderCustomLabelListForHeader applies the same keep rules to a
 * single wrap panel. BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNewForUDC turns the XML's
 * Header rows into TransactionConfigurationBodyData, adds rows for labels that the XML lacks, and
 * binds the result to dgHeaderConfig sorted by RNoPosition. Several of these methods reassign the
 * shared headerData field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Windows.Controls.Primitives;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using RalbeFen.Helpers;
using TalleTor.Constants;
using PrivoLia;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for TransactionConfigurationNewUC.xaml
    /// </summary>
    public partial class TransactionConfigurationNewUC : UserControl 
    {        
         /// <summary>
         /// Appends to lblList the labels found in wp's direct StackPanel children and in
         /// StackPanels one WrapPanel level down; deeper nesting is not searched. A label whose
         /// ConfigTypeId is 6 or 7 is kept only when its StackPanel is collapsed, and any other
         /// label is kept only when IsConfigurable is true.
         /// </summary>
         private void SubGetHeaderCustomLabelListForHeader(WrapPanel wp, List<CustomLabel> lblList)
         {
             // Numbering starts at 0 on every call and does not continue from lblList.Count, so
             // the positions are relative to this panel only.
             int cnt = 0;
             foreach (UIElement uie in wp.Children)
             {
                 if (uie is StackPanel)
                 {
                     // GetVisualChild can return null when a StackPanel holds no CustomLabel; such
                     // a panel is skipped.
                     CustomLabel ucl = DataGridHelper.GetVisualChild<CustomLabel>(uie as StackPanel);

                     if (ucl != null && (ucl.ConfigTypeId == 6 || ucl.ConfigTypeId == 7))
                     {
                         // A visible type 6 or 7 label is neither added nor numbered: the else
                         // below belongs to the outer test, so such a label never reaches the
                         // IsConfigurable branch.
                         if (uie.Visibility == Visibility.Collapsed)
                         {
                             #region
                             ucl.RNoPosition = cnt++;
                             // The panel's Collapsed value is copied onto the label, so a label
                             // read back from lblList reports itself hidden.
                             ucl.Visibility = uie.Visibility;
                             lblList.Add(ucl);
                             #endregion

                         }
                     }

                     else
                     {
                         // This branch is reached both for a null label and for a label of any
                         // other ConfigTypeId, which is why the null check is repeated here.
                         if (ucl != null)
                         {
                             if (ucl.IsConfigurable)
                             {
                                 #region
                                 // cnt is post-incremented, so the first kept label gets 0 and the
                                 // next gets 1; collapsed type 6/7 labels and configurable labels
                                 // share one sequence.
                                 ucl.RNoPosition = cnt++;
                                 lblList.Add(ucl);
                                 #endregion
                             }
                         }
                     }
                 }
                 else if (uie is WrapPanel)
                 {
                     // Only one nested WrapPanel level is read; its StackPanels follow the same
                     // rules and continue the same counter.
                     foreach (UIElement core in (uie as WrapPanel).Children)
                     {
                         if (core is StackPanel)
                         {
                             CustomLabel ucl = DataGridHelper.GetVisualChild<CustomLabel>(core as StackPanel);
                             if (ucl != null && (ucl.ConfigTypeId == 6 || ucl.ConfigTypeId == 7))
                             {
                                 if (core.Visibility == Visibility.Collapsed)
                                 {
                                     #region
                                     ucl.RNoPosition = cnt++;
                                     ucl.Visibility = core.Visibility;
                                     lblList.Add(ucl);
                                     #endregion

                                 }
                             }

                             else
                             {
                                 if (ucl != null)
                                 {
                                     if (ucl.IsConfigurable)
                                     {
                                         #region
                                         ucl.RNoPosition = cnt++;
                                         lblList.Add(ucl);
                                         #endregion
                                     }
                                 }
                             }
                         }
                     }
                 }

             }
         }

         /// <summary>
         /// Builds the ordered list of header labels for the screen that belongs to
         /// selectedTransId, using the same keep rules as SubGetHeaderCustomLabelListForHeader.
         /// </summary>
         private List<CustomLabel> GetHeaderCustomLabelListForHeader(int selectedTransId)
         {
             // A null return here would throw NullReferenceException at the FindName call below.
             UserControl _currentTransactionHeaderWithBodyUC = new ConfigHelperForTrans().GetSelectedTransIdUserControlName(selectedTransId);

             List<CustomLabel> lblList = new List<CustomLabel>();

             // One counter spans every group box, so positions run on across groups: with three
             // kept labels in the first box and two in the second, they get 0 to 2 and 3 to 4.
             int cnt = 0;

             #region
             Grid hg = _currentTransactionHeaderWithBodyUC.FindName("headerGrid") as Grid;
             // When the screen has no element named headerGrid, the empty list is returned without
             // error.
             if (hg != null)
             {
                 List<GroupBox> groupHeaderBoxList = new List<GroupBox>();
                 // The list is filled in place and returned, so this assignment keeps the same
                 // instance.
                 groupHeaderBoxList = GetGroupBoxesList(hg, groupHeaderBoxList);

                 foreach (GroupBox gb in groupHeaderBoxList)
                 {
                     // Only resets the shared headerData field; nothing below writes to it.
                     headerData = new TransactionConfigurationBodyData();
                     // Each group box must hold a CustomScrollViewer whose content is a WrapPanel;
                     // otherwise an as-cast yields null and the next member access throws
                     // NullReferenceException.
                     CustomScrollViewer csv = gb.Content as CustomScrollViewer;
                     WrapPanel wp = csv.Content as WrapPanel;
                     foreach (UIElement uie in wp.Children)
                     {
                         if (uie is StackPanel)
                         {
                             CustomLabel ucl = DataGridHelper.GetVisualChild<CustomLabel>(uie as StackPanel);

                             if (ucl != null)
                             {
                                 if (ucl.ConfigTypeId == 6 || ucl.ConfigTypeId == 7)
                                 {
                                     if (uie.Visibility == Visibility.Collapsed)
                                     {
                                         #region
                                         ucl.RNoPosition = cnt++;
                                         ucl.Visibility = uie.Visibility;
                                         lblList.Add(ucl);
                                         #endregion
                                         
                                     }
                                 }

                                 else
                                 {
                                     if (ucl != null)
                                     {
                                         if (ucl.IsConfigurable)
                                         {
                                             #region
                                             ucl.RNoPosition = cnt++;
                                             lblList.Add(ucl);
                                             #endregion
                                         }
                                     }
                                 }
                             }
                             
                         }
                         else if (uie is WrapPanel)
                         {
                             foreach (UIElement core in (uie as WrapPanel).Children)
                             {
                                 if (core is StackPanel)
                                 {
                                     CustomLabel ucl = DataGridHelper.GetVisualChild<CustomLabel>(core as StackPanel);

                                     if (ucl != null && (ucl.ConfigTypeId == 6 || ucl.ConfigTypeId == 7))
                                     {
                                         // As in the top-level branch, a visible type 6 or 7 label
                                         // inside a nested WrapPanel is skipped and does not
                                         // advance cnt.
                                         if (core.Visibility == Visibility.Collapsed)
                                         {
                                             #region
                                             ucl.RNoPosition = cnt++;
                                             ucl.Visibility = core.Visibility;
                                             lblList.Add(ucl);
                                             #endregion

                                         }
                                     }

                                     else
                                     {
                                         if (ucl != null)
                                         {
                                             if (ucl.IsConfigurable)
                                             {
                                                 #region
                                                 ucl.RNoPosition = cnt++;
                                                 lblList.Add(ucl);
                                                 #endregion
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }
                 }
             }
             #endregion
             return lblList;
         }

         /// <summary>
         /// Walks headerGrid depth-first in child order. It appends GroupBoxes, recurses into
         /// nested Grids, and for each child UserControl adds only the GroupBoxes that sit directly
         /// in that control's own headerGrid. Other element types, and GroupBoxes nested deeper
         /// inside a UserControl, are not collected. The passed list is both filled and returned.
         /// </summary>
         private List<GroupBox> GetGroupBoxesList(Grid headerGrid, List<GroupBox> groupBoxesList)
         {
             foreach (UIElement uie in headerGrid.Children)
             {
                 if (uie is GroupBox)
                 {
                     groupBoxesList.Add((GroupBox)uie);
                 }
                 else if (uie is Grid)
                 {
                     GetGroupBoxesList((Grid)uie, groupBoxesList);
                 }
                 else if (uie is UserControl)
                 {
                     UserControl uc = (UserControl)uie;
                     Grid hg = uc.FindName("headerGrid") as Grid;
                     if (hg != null)
                     {
                         foreach (UIElement uiel in hg.Children)
                         {
                             if (uiel is GroupBox)
                             {
                                 groupBoxesList.Add((GroupBox)uiel);
                             }
                         }
                     }
                 }
             }
             return groupBoxesList;
         }

         /// <summary>
         /// Looks only inside child UserControls of the screen's headerGrid whose Name is exactly
         /// "_headerUC" (case-sensitive), and treats every child of each one's own headerGrid as a
         /// group box. The keep rules and the single running counter match
         /// GetHeaderCustomLabelListForHeader.
         /// </summary>
         private List<CustomLabel> GetPOSHeaderCustomLabelListForHeader(int selectedTransId)
         {
             UserControl _currentTransactionHeaderWithBodyUC = new ConfigHelperForTrans().GetSelectedTransIdUserControlName(selectedTransId);

             List<CustomLabel> lblList = new List<CustomLabel>();

             int cnt = 0;

             #region
             Grid hg = _currentTransactionHeaderWithBodyUC.FindName("headerGrid") as Grid;
             // When headerGrid is missing, or no child is named _headerUC, the returned list is
             // empty.
             if (hg != null)
             {
                 // Children of headerGrid that are not UserControls are skipped; every child of
                 // the inner grid is cast to CustomGroupBox, so any other element type there throws
                 // InvalidCastException.
                 foreach (UserControl u in hg.Children.OfType<UserControl>())
                 {
                     if (u.Name.Equals("_headerUC"))
                     {
                         Grid ug = u.FindName("headerGrid") as Grid;
                         if (ug != null)
                         {
                             foreach (CustomGroupBox cb in ug.Children)
                             {
                                 headerData = new TransactionConfigurationBodyData();
                                 CustomScrollViewer csv = cb.Content as CustomScrollViewer;
                                 WrapPanel wp = csv.Content as WrapPanel;
                                 foreach (UIElement uie in wp.Children)
                                 {
                                     if (uie is StackPanel)
                                     {
                                         CustomLabel ucl = DataGridHelper.GetVisualChild<CustomLabel>(uie as StackPanel);

                                         if (ucl != null && (ucl.ConfigTypeId == 6 || ucl.ConfigTypeId == 7))
                                         {
                                             if (uie.Visibility == Visibility.Collapsed)
                                             {
                                                 #region
                                                 ucl.RNoPosition = cnt++;
                                                 ucl.Visibility = uie.Visibility;
                                                 lblList.Add(ucl);
                                                 #endregion

                                             }
                                         }

                                         else
                                         {
                                             if (ucl != null)
                                             {
                                                 if (ucl.IsConfigurable)
                                                 {
                                                     #region
                                                     ucl.RNoPosition = cnt++;
                                                     lblList.Add(ucl);
                                                     #endregion
                                                 }
                                             }
                                         }
                                     }
                                     else if (uie is WrapPanel)
                                     {
                                         // Nested WrapPanels are read one level deep, continuing
                                         // the counter shared by all group boxes of _headerUC.
                                         foreach (UIElement core in (uie as WrapPanel).Children)
                                         {
                                             if (core is StackPanel)
                                             {
                                                 CustomLabel ucl = DataGridHelper.GetVisualChild<CustomLabel>(core as StackPanel);

                                                 if (ucl != null && (ucl.ConfigTypeId == 6 || ucl.ConfigTypeId == 7))
                                                 {
                                                     if (core.Visibility == Visibility.Collapsed)
                                                     {
                                                         #region
                                                         ucl.RNoPosition = cnt++;
                                                         ucl.Visibility = core.Visibility;
                                                         lblList.Add(ucl);
                                                         #endregion

                                                     }
                                                 }

                                                 else
                                                 {
                                                     if (ucl != null)
                                                     {
                                                         if (ucl.IsConfigurable)
                                                         {
                                                             #region
                                                             ucl.RNoPosition = cnt++;
                                                             lblList.Add(ucl);
                                                             #endregion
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
             #endregion
             return lblList;
         }                
        
        /// <summary>
        /// To make xmlConfig compatable with any changes happned in xaml file. Like Deleting existing labels , adding new labels, changing datatype .... etc'
        /// </summary>
        private void BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNewForUDC(XElement xElement, List<CustomLabel> list)
         {
             // nodesList holds the XML rows first and the added label rows after them; this
             // insertion order decides ties in the final sort.
             ObservableCollection<TransactionConfigurationBodyData> nodesList = new ObservableCollection<TransactionConfigurationBodyData>();
             // existingList records every ColumnName read from the XML and is used later to find
             // udcLabelNameList entries that have no XML row.
             List<string> existingList = new List<string>();
             foreach (XElement nElement in xElement.Elements())
             {
                 // Every child element named Header contributes rows, and each of its child
                 // elements becomes one row whatever its own name is.
                 if (nElement.Name.ToString() == "Header")
                 {
                     foreach (var dxee in nElement.Elements())
                     {
                         headerData = new TransactionConfigurationBodyData();
                         // ColumnName, TypeId, Caption, DefaultValue, IsHidden, IsReadOnly,
                         // IsRequired and RNoPosition are required. A missing attribute makes
                         // Attribute return null, so .Value throws NullReferenceException;
                         // non-numeric text in a numeric attribute throws FormatException.
                         headerData.ColumnName = dxee.Attribute("ColumnName").Value;
                         headerData.TypeId = Convert.ToInt32(dxee.Attribute("TypeId").Value);
                         headerData.Caption = dxee.Attribute("Caption").Value;
                         if (dxee.Attribute("DesignHeight") != null)
                         {
                             headerData.DesignHeight = Convert.ToInt32(dxee.Attribute("DesignHeight").Value);
                         }

                         else
                         {
                             // A row without DesignHeight or Height gets 25 for that value.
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

                         // An empty DefaultValue leaves CommonMst as created. For types other than
                         // the listed master groups and None, the value is matched by Id against
                         // LoginUserSession._LoginMstDataList. It is parsed inside the lambda, so
                         // it is converted once per entry and never when that list is empty. When
                         // nothing matches, the ?? keeps the current CommonMst.
                         if (!string.IsNullOrEmpty(dxee.Attribute("DefaultValue").Value))
                         {
                             // to get specific master data..for default value 
                             if (new MstTypeGroup().AccountsGroup.Contains(headerData.TypeId) ||
                                 headerData.TypeId == Convert.ToInt32(LandevelEnums.MstTypeId.GeneralLEdger) ||
                                 headerData.TypeId == (int)LandevelEnums.MstTypeId.Customer ||
                                 headerData.TypeId == (int)LandevelEnums.MstTypeId.Supplier ||
                                 headerData.TypeId == (int)LandevelEnums.MstTypeId.Employee ||
                                 headerData.TypeId == (int)LandevelEnums.MstTypeId.Agent)
                             {
                                 // Account-group, general ledger, customer, supplier, employee and
                                 // agent types fetch their master record through lh, passing the
                                 // DefaultValue text as the id.
                                 headerData.CommonMst = lh.GetMasterDataFromDataBaseUsingMstId(dxee.Attribute("DefaultValue").Value);
                             }
                             else if (headerData.TypeId == (int)LandevelEnums.MstTypeId.None)
                             {
                                // For type None the text is written into the Name of the existing
                                // CommonMst object rather than replacing the object.
                                headerData.CommonMst.Name = dxee.Attribute("DefaultValue").Value;
                             }

                             else // to get users selected master data when user login....
                             {
                                 // to pass user selected master into default value
                                 headerData.CommonMst = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt32(dxee.Attribute("DefaultValue").Value))).FirstOrDefault() ?? headerData.CommonMst;
                             }                             
                         }
                         // The flags are stored as integers: "0" gives false and any other integer
                         // gives true, while text such as "true" throws FormatException.
                         headerData.IsHidden = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsHidden").Value));
                         headerData.IsReadOnly = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsReadOnly").Value));
                         headerData.IsRequired = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsRequired").Value));
                         headerData.RNoPosition = Convert.ToInt32(Convert.ToInt32(dxee.Attribute("RNoPosition").Value));

                         // IsLable and ConfigTypeId are optional and keep their defaults when
                         // absent.
                         if (dxee.Attribute("IsLable") != null) headerData.IsLable = Convert.ToBoolean(Convert.ToInt32(dxee.Attribute("IsLable").Value));

                         if(dxee.Attribute("ConfigTypeId") != null)
                         {
                             headerData.ConfigTypeId = Convert.ToInt32(dxee.Attribute("ConfigTypeId").Value);
                         }
                         nodesList.Add(headerData);
                         existingList.Add(headerData.ColumnName);
                     }
                 }
             }
             // Selects the udcLabelNameList names that have no row in the XML; List.Contains
             // compares strings exactly and case-sensitively.
             var existingUdcLabelName = udcLabelNameList.Where(colName => !existingList.Contains(colName));
             // ToList evaluates the query once, so it is not re-run on each pass of the nested
             // loop below.
             var xeleLblList = existingUdcLabelName.ToList();
             
             foreach (CustomLabel ucl in list)
             {                
                 foreach (string lbl in xeleLblList)
                 {
                     // A label matches when its Name is "lbl" plus the name with spaces removed,
                     // so "Due Date" matches lblDueDate. The else below pairs with the inner
                     // ConfigTypeId test, so both branches run only after a name match.
                     if (((FrameworkElement)ucl).Name == "lbl" + lbl.Replace(" ", ""))
                         if (ucl.ConfigTypeId == 6 || ucl.ConfigTypeId == 7)                                                                        
                             {
                                 // Type 6 and 7 labels enter as hidden rows, while other added
                                 // rows leave IsHidden at its default. Added rows take ColumnName
                                 // from the label's Text rather than from the matched name, and
                                 // use the label's Height for both heights.
                                 nodesList.Add(new TransactionConfigurationBodyData()
                                 {
                                     ConfigTypeId = ucl.ConfigTypeId,
                                     ColumnName = ucl.Text,
                                     RNoPosition = ucl.RNoPosition,
                                     TypeId = ucl.TypeId,
                                     IsHidden = true,
                                     Height = Convert.ToInt32(((FrameworkElement)ucl).Height),
                                     DesignHeight = Convert.ToInt32(((FrameworkElement)ucl).Height)
                                 });
                             }

                         else
                             {
                                 // Height is a double. Convert.ToInt32 rounds it to the nearest
                                 // integer and throws OverflowException when it is NaN, which is
                                 // the FrameworkElement default when no explicit height is set.
                                 nodesList.Add(new TransactionConfigurationBodyData()
                                 {
                                     ColumnName = ucl.Text,
                                     TypeId = ucl.TypeId,                                     
                                     ConfigTypeId = ucl.ConfigTypeId,
                                     RNoPosition = ucl.RNoPosition,
                                     Height = Convert.ToInt32(((FrameworkElement)ucl).Height),
                                     DesignHeight = Convert.ToInt32(((FrameworkElement)ucl).Height)
                                 });
                             }
                 }
             }
             // OrderBy is stable, so among rows with equal RNoPosition the XML rows stay ahead of
             // added ones. For example, XML positions 0 and 2 plus an added label at 1 bind as 0,
             // 1, 2. Every XML row is kept, including any whose label is not in list.
             screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>(nodesList.OrderBy(x => x.RNoPosition));
             // The grid and screenConfigHeaderDataSource share one collection instance, so rows
             // changed through either are seen by both.
             dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
         }
    }
}
