/*
 * Hosts a DevExpress grid whose columns and summaries are built at run time from an XML column
 * description, with a read-only row-number column in front. The constructor runs the XAML setup,
 * adds the unbound Rno column through addrowcolumn and locks down most table view options, so Rno
 * is in place before AddDataGridColumns appends the configured columns. Row numbers come from the
 * CustomUnboundColumnData handler. Ungrouped rows show their visible position. Grouped rows show
 * the per-group index that the GroupRowExpanded handler writes into Rno and that the setter side
 * of the same handler keeps in the values dictionary. After grouping ends, every group is
 * collapsed, so a group's rows get their numbers when it is expanded.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using GarlaRex.Helpers;
using System.Windows.Markup;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using DevExpress.Xpf.Printing;
using TalleTor.DataModel;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Charts;
using TalleTor.Rules;
using System.Windows.Media.Effects;
using TalleTor.Helpers;
using System.Windows.Threading;
using TalleTor.FusilEnums;
using Ionic.Zip;
using System.Net.Http;
using DevExpress.Xpf.Editors.Settings;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for DevExpDynamicTransactionGridControl.xaml
    /// </summary>
    public partial class DevExpDynamicTransactionGridControl : UserControl
    {
        private ConfigurationHelper ch;
        private ReportHelper rh;
        private ListHelper lh;
        private FusilMenuItemData fmDataForContextMenu;
        private DataConnHelper dch;
        string cellContent = string.Empty;

        public DevExpDynamicTransactionGridControl()
        {
            // Must come first: dgReport and tableView1 are created from the XAML markup, and every
            // later statement in the constructor uses them.
            this.InitializeComponent();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            rh = new ReportHelper();
            dch = new DataConnHelper();
            fmDataForContextMenu = new FusilMenuItemData();
                        
            // Adds Rno during construction, so it comes before every column that
            // AddDataGridColumns appends later.
            addrowcolumn();

            dgReport.Height = 300;
            dgReport.Margin = new Thickness(-5, 0, 0, 0);
            tableView1.Margin = new Thickness(0, -5, 0, 0);

            tableView1.AllowGrouping = false;
            tableView1.AllowBestFit = false;
            tableView1.AllowSorting = false;
            // Lets the footer show the TotalSummary items that AddDataGridColumns adds for the
            // TotalSum, TotalCount, TotalAverage, TotalMax and TotalMin flags.
            tableView1.ShowTotalSummary = true;

            //settableview
            tableView1.AllowAdvancedHorizontalNavigation = false;
            // These settings freeze the layout: users cannot move or resize columns and bands or
            // use a group panel, so the order and widths set by AddDataGridColumns stay as
            // configured.
            tableView1.AllowBandMoving = false;
            tableView1.AllowBandResizing = false;
            tableView1.AllowCascadeUpdate = false;
            tableView1.AllowChangeBandParent = false;
            tableView1.AllowChangeColumnParent = false;
            tableView1.AllowColumnMoving = false;
            tableView1.AllowGrouping = false;
            tableView1.AllowGroupSummaryCascadeUpdate = false;
            tableView1.AllowHorizontalScrollingVirtualization = false;
            tableView1.AllowMoveColumnToDropArea = false;
            tableView1.AllowResizing = false;
            tableView1.AllowScrollHeaders = false;
            tableView1.ShowGroupPanel = false;

            // The two handlers work as a pair: EndGrouping collapses every group, and expanding a
            // group numbers its child rows through Rno.
            dgReport.EndGrouping += new RoutedEventHandler(dgReport_EndGrouping);
            dgReport.GroupRowExpanded += new RowEventHandler(dgReport_GroupRowExpanded);

        }

        /// <summary>
        /// Writes 0, 1, 2 and so on into Rno for each child of the expanded group. Setting a value
        /// on the unbound Rno column raises CustomUnboundColumnData with IsSetData, which stores
        /// the number in values, and the getter then adds 1. Example: a group with three rows
        /// stores 0, 1, 2 and displays 1, 2, 3.
        /// </summary>
        void dgReport_GroupRowExpanded(object sender, RowEventArgs e)
        {
            // Only group rows have child rows, so a data row handle is ignored.
            if (dgReport.IsGroupRowHandle(e.RowHandle))
            {
                // Numbering restarts at zero in each group, and expanding the same group again
                // rewrites the same numbers.
                for (int i = 0; i < dgReport.GetChildRowCount(e.RowHandle); i++)
                {
                    int rowHandle = dgReport.GetChildRowHandle(e.RowHandle, i);
                    dgReport.SetCellValue(rowHandle, "Rno", i);
                }
            }
        }

        /// <summary>
        /// Leaves every group collapsed after a grouping change, so child rows get their per-group
        /// numbers only once their group is expanded.
        /// </summary>
        void dgReport_EndGrouping(object sender, RoutedEventArgs e)
        {
            dgReport.CollapseAllGroups();
        }

        /// <summary>
        /// Maps a grid row handle to its zero-based position inside its group. Only the set branch
        /// of the unbound-data handler fills it, and it is read only while the grid is grouped. An
        /// entry is removed only so that a new value for the same handle can replace it.
        /// </summary>
        Dictionary<int, int> values = new Dictionary<int, int>();

       /// <summary>
       /// Adds the read-only unbound Rno column, 50 wide, and subscribes the handler that supplies
       /// and stores its values. A second call adds another Rno column and subscribes the handler a
       /// second time.
       /// </summary>
       public void addrowcolumn()
        {
            DevExpGridTextColumn column = new DevExpGridTextColumn();            
            column.UnboundType = DevExpress.Data.UnboundColumnType.String;
            column.Visible = true;
            column.Width = 50;
            column.FieldName = "Rno";
            column.ReadOnly = true;
            dgReport.Columns.Add(column);
            dgReport.CustomUnboundColumnData += new DevExpress.Xpf.Grid.GridColumnDataEventHandler(dgReport_CustomUnboundColumnData);
        }

       /// <summary>
       /// Serves both directions of the Rno column: get supplies the displayed number, and set
       /// records a number written through SetCellValue.
       /// </summary>
       void dgReport_CustomUnboundColumnData(object sender, DevExpress.Xpf.Grid.GridColumnDataEventArgs e)
       {
           if (e.IsGetData)
           {
               if (e.Column.FieldName == "Rno")
               {
                   // Grouped rows use the per-group number stored in values, so numbering restarts
                   // inside each group instead of running down the whole view.
                   if (dgReport.IsGrouped)
                   {
                       int value;
                       // A handle with no entry, such as a row in a group never expanded, leaves
                       // value at 0 and shows 1.
                       values.TryGetValue(dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex), out value);
                       e.Value = value + 1;
                   }
                   else
                   {
                       // Ungrouped rows show their visible position plus one: the third visible
                       // row has visible index 2 and shows 3.
                       e.Value = dgReport.GetRowVisibleIndexByHandle(dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex)) + 1;
                   }
               }
           }
           if (e.IsSetData)
           {
               if (e.Column.FieldName == "Rno")
               {
                   // Removing first turns the Add into a replacement, because Dictionary.Add
                   // throws ArgumentException on a key already present. Convert.ToInt32 turns the
                   // stored object back into a number and throws on a value it cannot convert.
                   values.Remove(dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex));
                   values.Add(dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex), Convert.ToInt32(e.Value));
               }
           }

       }

       /// <summary>
       /// Reads each StandardColumns child of xdata and appends one DevExpGridTextColumn, in
       /// document order, for every element that has a ColumnName and an IsHidden other than "1".
       /// It also adds any group and total summaries that the element's flags ask for, and it skips
       /// other child element names. Any exception, such as a missing IsHidden or Binding attribute
       /// or an unparsable Width, jumps to the empty catch. The column being built and every later
       /// one are then left out, while columns added earlier remain.
       /// </summary>
       public void AddDataGridColumns(XElement xdata)
       {
           try
           {

               foreach (XElement xe in xdata.Elements())
               {
                   if (xe.Name.ToString() == "StandardColumns")
                   {
                       foreach (XElement xele in xe.Elements())
                       {
                           if ((xele.Attribute("ColumnName") != null) && xele.Attribute("IsHidden").Value != "1")
                           {
                               DevExpGridTextColumn col;
                               string bindString = string.Empty;
                               // bindString holds the first four characters of Binding, and only
                               // when Binding is longer than four. Example: "EditRate" gives
                               // "Edit" and an editable column, while a Binding of exactly "Edit"
                               // is too short and leaves bindString empty.
                               if (xele.Attribute("Binding") != null)
                               {
                                   string bindvalue = (string)xele.Attribute("Binding").Value;
                                   if (bindvalue.Length > 4)
                                       bindString = bindvalue.Substring(0, 4);
                               }

                               if (!string.IsNullOrEmpty(bindString) && bindString == "Edit")
                               {
                                   col = new DevExpGridTextColumn(false);
                               }
                               else
                               {
                                   // Without the Edit prefix, a column is editable only when
                                   // IsEdit is 1 and IsReadOnly is 0. If either attribute is
                                   // missing, the column stays read-only. A non-numeric value
                                   // makes Convert.ToInt32 throw and ends the loop through the
                                   // catch.
                                   if (xele.Attribute("IsEdit") != null && xele.Attribute("IsReadOnly") != null)
                                   {
                                       if (Convert.ToInt32(xele.Attribute("IsEdit").Value) == 1 && Convert.ToInt32(xele.Attribute("IsReadOnly").Value) == 0)
                                       {
                                           col = new DevExpGridTextColumn(false);
                                       }
                                       else
                                           col = new DevExpGridTextColumn();
                                   }
                                   else
                                       col = new DevExpGridTextColumn();
                               }


                               if (xele.Attribute("Width") != null)
                                   col.Width = Convert.ToDouble(xele.Attribute("Width").Value);
                               // Header prefers a non-empty Caption and otherwise falls back to
                               // ColumnName. FieldName always comes from Binding, and Text always
                               // comes from ColumnName.
                               if (xele.Attribute("Caption") != null && !string.IsNullOrEmpty(xele.Attribute("Caption").Value))
                               {
                                   col.Header = xele.Attribute("Caption").Value;
                                   col.FieldName = xele.Attribute("Binding").Value;
                                   col.Text = xele.Attribute("ColumnName").Value;
                               }
                               else
                               {
                                   col.FieldName = xele.Attribute("Binding").Value;
                                   col.Header = xele.Attribute("ColumnName").Value;
                                   col.Text = xele.Attribute("ColumnName").Value;
                               }

                               if (xele.Attribute("DataType") != null)
                               {
                                   col.DataType = xele.Attribute("DataType").Value;
                               }
                               // Keeps only the third segment when Binding has more than two
                               // dot-separated parts: "A.B.C.D" binds to "C", while "Item.Qty"
                               // stays "Item.Qty". FieldName keeps the full Binding, so the two
                               // can differ.
                               string bindingValue = xele.Attribute("Binding").Value;
                               string[] bindingobj = bindingValue.Split('.');
                               if (bindingobj != null && bindingobj.Count() > 2)
                                   bindingValue = bindingobj[2];
                               Binding cellBinding = new Binding(bindingValue);
                               // TwoWay with PropertyChanged writes each edit back to the source
                               // as the value changes, not only when the cell loses focus.
                               cellBinding.Mode = BindingMode.TwoWay;
                               cellBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                               col.Binding = cellBinding;

                               // Child elements under a column element select the color-converter
                               // cell style. Loading it requires the RalbeFen assembly and that
                               // resource key at run time.
                               if (xele.HasElements)
                               {
                                   if (col != null)
                                   {
                                       ResourceDictionary dictionary = new ResourceDictionary();
                                       dictionary.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                                       col.CellStyle = (Style)dictionary["DevExpressDataGridCellStyleUsingColorConverter"];
                                   }
                               }

                               // Master-data columns replace the binding set above with a nested
                               // Name path. FieldName extends the full Binding, while the binding
                               // path extends the trimmed bindingValue. For Binding "A.B.Party",
                               // FieldName is "A.B.Party.BaseData.Name" and the binding path is
                               // "Party.BaseData.Name".
                               if (col.DataType == "PartyMstData")
                               {
                                   col.FieldName = xele.Attribute("Binding").Value + ".BaseData.Name";
                                   Binding cellBinding1 = new Binding(bindingValue + ".BaseData.Name");
                                   cellBinding1.Mode = BindingMode.TwoWay;
                                   cellBinding1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                   col.Binding = cellBinding1;

                               }
                               else if (col.DataType == "CommonMstData")
                               {
                                   // Same pattern one level shallower: Binding "Item.Unit" gives
                                   // both FieldName and binding path "Item.Unit.Name".
                                   col.FieldName = xele.Attribute("Binding").Value + ".Name";

                                   Binding cellBinding1 = new Binding(bindingValue + ".Name");
                                   cellBinding1.Mode = BindingMode.TwoWay;
                                   cellBinding1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                   col.Binding = cellBinding1;
                               }

                               else if (col.DataType == "Amount")
                               {
                                   // Amount, Rate and Qty each format their display text through
                                   // their own converter and right-align it. Int only
                                   // right-aligns, and any other DataType only wraps text.
                                   TextEditSettings editSettings = new TextEditSettings();
                                   editSettings.DisplayTextConverter = new GarlaRex.ControlFactory.ReportAmountConverter();
                                   editSettings.TextWrapping = TextWrapping.Wrap;
                                   col.EditSettings = editSettings;
                                   col.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                               }

                               else if (col.DataType == "Rate")
                               {
                                   TextEditSettings editSettings = new TextEditSettings();
                                   editSettings.DisplayTextConverter = new GarlaRex.ControlFactory.ReportRateConverter();
                                   editSettings.TextWrapping = TextWrapping.Wrap;
                                   col.EditSettings = editSettings;
                                   col.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                               }

                               else if (col.DataType == "Qty")
                               {
                                   TextEditSettings editSettings = new TextEditSettings();
                                   editSettings.DisplayTextConverter = new GarlaRex.ControlFactory.ReportQtyConverter();
                                   editSettings.TextWrapping = TextWrapping.Wrap;
                                   col.EditSettings = editSettings;
                                   col.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                               }
                               else if (col.DataType == "Int")
                               {
                                   TextEditSettings editSettings = new TextEditSettings();
                                   editSettings.TextWrapping = TextWrapping.Wrap;
                                   col.EditSettings = editSettings;
                                   col.EditSettings.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Right;
                               }
                               else
                               {
                                   TextEditSettings editSettings = new TextEditSettings();
                                   editSettings.TextWrapping = TextWrapping.Wrap;
                                   col.EditSettings = editSettings;

                               }

                               // Each flag equal to "1" adds one summary item, so a column can
                               // carry several group and total summaries at once. Any other value,
                               // or a missing attribute, adds none.
                               if (xele.Attribute("GroupSum") != null && xele.Attribute("GroupSum").Value == "1")
                               {
                                   DevExpGridSummaryItem summary = new DevExpGridSummaryItem();
                                   summary.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                                   // Summaries compute on the trimmed binding path, not col.FieldName,
                                   // and are shown under col.FieldName.
                                   // For PartyMstData and CommonMstData this is the object path,
                                   // not the name path.
                                   summary.FieldName = bindingValue;
                                   summary.ShowInColumn = col.FieldName;
                                   if (col.DataType == "Amount")
                                   {
                                       // The format is built from the session's decimal places:
                                       // with 2 it is "N2", and a sum of 1234.5 then shows two
                                       // decimals with group separators from the current culture.
                                       summary.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                   }
                                   else if (col.DataType == "Qty")
                                   {
                                       // Quantity formatting is applied only to Sum summaries.
                                       // Average, Max and Min format Amount columns only.
                                       summary.DisplayFormat = "N" + LoginUserSession._qtyDecimalPlaces.ToString();
                                   }
                                   dgReport.GroupSummary.Add(summary);
                               }
                               if (xele.Attribute("GroupCount") != null && xele.Attribute("GroupCount").Value == "1")
                               {
                                   // Count summaries get no DisplayFormat.
                                   DevExpGridSummaryItem summary = new DevExpGridSummaryItem();
                                   summary.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                   summary.FieldName = bindingValue;
                                   summary.ShowInColumn = col.FieldName;                                  
                                   dgReport.GroupSummary.Add(summary);
                               }

                               if (xele.Attribute("GroupAverage") != null && xele.Attribute("GroupAverage").Value == "1")
                               {
                                   DevExpGridSummaryItem summary = new DevExpGridSummaryItem();
                                   summary.SummaryType = DevExpress.Data.SummaryItemType.Average;
                                   summary.FieldName = bindingValue;
                                   summary.ShowInColumn = col.FieldName;
                                   if (col.DataType == "Amount")
                                   {
                                       summary.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                   }
                                   dgReport.GroupSummary.Add(summary);
                               }

                               if (xele.Attribute("GroupMax") != null && xele.Attribute("GroupMax").Value == "1")
                               {
                                   DevExpGridSummaryItem summary = new DevExpGridSummaryItem();
                                   summary.SummaryType = DevExpress.Data.SummaryItemType.Max;
                                   summary.FieldName = bindingValue;
                                   summary.ShowInColumn = col.FieldName;                                   
                                   if (col.DataType == "Amount")
                                   {
                                       summary.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                   }
                                   dgReport.GroupSummary.Add(summary);
                               }

                               if (xele.Attribute("GroupMin") != null && xele.Attribute("GroupMin").Value == "1")
                               {
                                   DevExpGridSummaryItem summary = new DevExpGridSummaryItem();
                                   summary.SummaryType = DevExpress.Data.SummaryItemType.Min;
                                   summary.FieldName = bindingValue;
                                   summary.ShowInColumn = col.FieldName;                                   
                                   if (col.DataType == "Amount")
                                   {
                                       summary.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                   }
                                   dgReport.GroupSummary.Add(summary);
                               }

                               if (xele.Attribute("TotalSum") != null && xele.Attribute("TotalSum").Value == "1")
                               {
                                   // Total summaries follow the same rules as the group ones but
                                   // go to TotalSummary, which the footer shows because
                                   // ShowTotalSummary is on.
                                   DevExpGridSummaryItem summary = new DevExpGridSummaryItem();
                                   summary.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                                   summary.FieldName = bindingValue;
                                   summary.ShowInColumn = col.FieldName;                                   
                                   if (col.DataType == "Amount")
                                   {
                                       summary.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                   }
                                   else if (col.DataType == "Qty")
                                   {
                                       summary.DisplayFormat = "N" + LoginUserSession._qtyDecimalPlaces.ToString();
                                   }
                                   dgReport.TotalSummary.Add(summary);
                               }

                               if (xele.Attribute("TotalCount") != null && xele.Attribute("TotalCount").Value == "1")
                               {
                                   DevExpGridSummaryItem summary = new DevExpGridSummaryItem();
                                   summary.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                   summary.FieldName = bindingValue;
                                   summary.ShowInColumn = col.FieldName;                                   
                                   dgReport.TotalSummary.Add(summary);
                               }

                               if (xele.Attribute("TotalAverage") != null && xele.Attribute("TotalAverage").Value == "1")
                               {
                                   DevExpGridSummaryItem summary = new DevExpGridSummaryItem();
                                   summary.SummaryType = DevExpress.Data.SummaryItemType.Average;
                                   summary.FieldName = bindingValue;
                                   summary.ShowInColumn = col.FieldName;
                                   if (col.DataType == "Amount")
                                   {
                                       summary.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                   }
                                   dgReport.TotalSummary.Add(summary);
                               }

                               if (xele.Attribute("TotalMax") != null && xele.Attribute("TotalMax").Value == "1")
                               {
                                   DevExpGridSummaryItem summary = new DevExpGridSummaryItem();
                                   summary.SummaryType = DevExpress.Data.SummaryItemType.Max;
                                   summary.FieldName = bindingValue;
                                   summary.ShowInColumn = col.FieldName;
                                   if (col.DataType == "Amount")
                                   {
                                       summary.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                   }
                                   dgReport.TotalSummary.Add(summary);
                               }

                               if (xele.Attribute("TotalMin") != null && xele.Attribute("TotalMin").Value == "1")
                               {
                                   DevExpGridSummaryItem summary = new DevExpGridSummaryItem();
                                   summary.SummaryType = DevExpress.Data.SummaryItemType.Min;
                                   summary.FieldName = bindingValue;
                                   summary.ShowInColumn = col.FieldName;
                                   if (col.DataType == "Amount")
                                   {
                                       summary.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                   }
                                   dgReport.TotalSummary.Add(summary);
                               }
                               col.FilterPopupMode = FilterPopupMode.List;
                               col.ShowAllTableValuesInCheckedFilterPopup = DevExpress.Utils.DefaultBoolean.False;
                               // The column is added last, after its summaries. An exception
                               // anywhere above therefore leaves the column out of the grid, while
                               // any summaries already added for it stay.
                               dgReport.Columns.Add(col);

                           }
                       }
                   }
               }
           }
           catch { }
       }

    }
}
