/*
 * Builds and drives a DevExpress report grid (dgReport) whose data columns are created at runtime
 * from an XML column description, with a read-only unbound "Rno" column that numbers the rows. The
 * constructor adds Rno and wires the grid events, and AddDataGridColumns then appends one column
 * per visible XML column, together with any group and total summaries that column asks for. A
 * right-click on the grid reads the current column's binding path and picks a context menu for
 * that kind of field. Before the menu is shown, the current row, the cell text and the menu
 * permissions are stored in fields, and the menu's click handlers read those fields later. Some
 * handlers also write voucher details into the shared LoginUserSession before they ask
 * MainWindowPanelHelper or ReportHelper to open another screen, so a menu must be built before its
 * items are clicked.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using System.Reflection;
using GarlaRex.Helpers;
using DevExpress.Xpf.PivotGrid;
using TalleTor.DataModel;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for DevExpDynamicReportGridControl.xaml
    /// </summary>
    public partial class DevExpDynamicReportGridControl : System.Windows.Controls.UserControl
    {
        private ConfigurationHelper ch;
        private ReportHelper rh;
        private ListHelper lh;
        /// <summary>
        /// Menu permissions for the row that was last right-clicked. SetCellContentAndfmData and
        /// ApplyContextMenu overwrite it, and the View, Edit, Print and Delete handlers read it.
        /// The constructor sets it to an empty instance, so ApplyContextMenu1 and
        /// printMenuItem_Click never meet a null here before the first right-click.
        /// </summary>
        private FusilMenuItemData fmDataForContextMenu;
        /// <summary>
        /// Text of the current cell, taken when the menu is built. The View, Edit, Print and Delete
        /// handlers pass it to ReportHelper as the key of the transaction to act on.
        /// </summary>
        private string cellContent = string.Empty;
        /// <summary>
        /// Row number for each row handle, used only while the grid is grouped. GroupRowExpanded
        /// writes a 0-based position through SetCellValue, which reaches this map through the
        /// IsSetData path of the unbound handler. The IsGetData path reads it back and adds 1.
        /// </summary>
        private Dictionary<int, int> values = new Dictionary<int, int>();
        /// <summary>
        /// Current row typed as a report row. The right-click handler sets it for the SaleRate,
        /// BarcodeNumber and EANCode fields, and the CustomMenuItem builders copy it into their
        /// items' Tag.
        /// </summary>
        private DynamicRetailPurchaseVouchersReportData dgRow;
        /// <summary>
        /// Voucher element chosen by TransactionEditProcess. viewContextMenu_Click reads its VS, VN
        /// and MenuItemId attributes.
        /// </summary>
        private XElement refXEle = null;
        private int transMenuItemId = 0;
        /// <summary>
        /// propertiesMenuItem_Click acts only when this id is greater than zero.
        /// </summary>
        private int masterMenuItemId = 0;
        private BarcodeModificationData barcodeData;
        /// <summary>
        /// Current row when it is a HotelRoomAdvanceAmountData. It is null when the VoucherSeries
        /// branch finds a row of another type, so AdvanceMenuItem_Click checks for null.
        /// </summary>
        private HotelRoomAdvanceAmountData AdvancePaidData;
        private DataConnHelper dch;
        /// <summary>
        /// The grid that was right-clicked in the VoucherSeries branch.
        /// </summary>
        private GridControl tempGc;
        private MSGHelper msh;
        /// <summary>
        /// InitializeComponent has to run first, because dgReport comes from the XAML. addrowcolumn
        /// runs here, before any call to AddDataGridColumns, so Rno is always the first column. The
        /// three handlers together keep the group row numbering consistent: grouping collapses
        /// every group, and expanding a group numbers its children.
        /// </summary>
        public DevExpDynamicReportGridControl()
        {
            InitializeComponent();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            rh = new ReportHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            fmDataForContextMenu = new FusilMenuItemData();
            addrowcolumn();
            this.dgReport.PreviewMouseRightButtonDown += new System.Windows.Input.MouseButtonEventHandler(dgReport_PreviewMouseRightButtonDown);
            this.dgReport.EndGrouping += new System.Windows.RoutedEventHandler(dgReport_EndGrouping);
            this.dgReport.GroupRowExpanded += new DevExpress.Xpf.Grid.RowEventHandler(dgReport_GroupRowExpanded);
        }

        /// <summary>
        /// Numbers the children of a group when the user expands it. Each child gets its 0-based
        /// position in the group. Because Rno is unbound, SetCellValue comes back to
        /// dgReport_CustomUnboundColumnData as a set request, which stores the number in values.
        /// For example, a group with three children stores 0, 1 and 2, and the grid shows 1, 2 and
        /// 3. An expanded row handle that is not a group row changes nothing.
        /// </summary>
        void dgReport_GroupRowExpanded(object sender, DevExpress.Xpf.Grid.RowEventArgs e)
        {
            if (this.dgReport.IsGroupRowHandle(e.RowHandle))
            {
                for (int i = 0; i < this.dgReport.GetChildRowCount(e.RowHandle); i++)
                {
                    int hnd = this.dgReport.GetChildRowHandle(e.RowHandle, i);
                    this.dgReport.SetCellValue(hnd, "Rno", i);
                }
            }
        }

        /// <summary>
        /// Collapsing every group after a grouping change means that children are numbered only as
        /// the user expands groups again through GroupRowExpanded.
        /// </summary>
        void dgReport_EndGrouping(object sender, RoutedEventArgs e)
        {
            this.dgReport.CollapseAllGroups();
        }
        /// <summary>
        /// Adds the 50-wide, read-only Rno column. Its UnboundType makes the grid ask
        /// dgReport_CustomUnboundColumnData for every Rno value, both to read and to write. Each
        /// call adds one more column and one more subscription to that event.
        /// </summary>
        public void addrowcolumn()
        {
            DevExpGridTextColumn dg = new DevExpGridTextColumn();
            dg.UnboundType = DevExpress.Data.UnboundColumnType.String;
            dg.Visible = true;
            dg.Width = 50;
            dg.FieldName = "Rno";
            dg.ReadOnly = true;
            DevExpress.Xpf.Editors.Settings.TextEditSettings textEdit = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
            textEdit.TextWrapping = TextWrapping.Wrap;
            dg.EditSettings = textEdit;
            this.dgReport.Columns.Add(dg);
            this.dgReport.CustomUnboundColumnData += new DevExpress.Xpf.Grid.GridColumnDataEventHandler(dgReport_CustomUnboundColumnData);
        }

        /// <summary>
        /// Supplies and stores Rno values. The column's FieldName tells Rno apart from any other
        /// unbound column that might be routed here.
        /// </summary>
        void dgReport_CustomUnboundColumnData(object sender, DevExpress.Xpf.Grid.GridColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                if (e.Column.FieldName == "Rno")
                {
                    // While the grid is grouped, the number comes from values, keyed by row
                    // handle. TryGetValue leaves 0 for a handle that has no entry yet, so every
                    // row in a group that has not been expanded shows 1.
                    if (this.dgReport.IsGrouped)
                    {
                        int value;
                        this.values.TryGetValue(this.dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex), out value);
                        e.Value = value + 1;
                    }
                    else
                    {
                        // Without grouping, the number is the row's visible index plus 1. It
                        // follows the current sort and filter, so the first visible row shows 1
                        // and the numbers move when the order changes.
                        e.Value = dgReport.GetRowVisibleIndexByHandle(this.dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex)) + 1;
                    }
                }
            }
            if (e.IsSetData)
            {
                if (e.Column.FieldName == "Rno")
                {
                    // Remove comes before Add so that a second write for the same handle replaces
                    // the old number. Dictionary.Add would throw on a duplicate key, and Remove on
                    // a missing key does nothing.
                    this.values.Remove(this.dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex));
                    this.values.Add(this.dgReport.GetRowHandleByListIndex(e.ListSourceRowIndex), Convert.ToInt32(e.Value));
                }
            }
        }

        /// <summary>
        /// Turns each child of a StandardColumns element into a grid column with a binding, editor
        /// settings, cell style and summaries. Every column element that has a ColumnName must also
        /// carry IsHidden and Binding, because both are read without a null check. Any exception
        /// ends the whole loop, and the empty catch keeps the columns added up to that point.
        /// </summary>
        public void AddDataGridColumns(XElement xdata)
        {
            try
            {
                foreach (XElement xele1 in xdata.Elements())
                {
                    if (xele1.Name.ToString() == "StandardColumns")
                    {
                        foreach (XElement xelecol in xele1.Elements())
                        {
                            // A column is skipped when it has no ColumnName or when IsHidden is
                            // "1". Any other IsHidden value shows the column.
                            if (xelecol.Attribute("ColumnName") != null && xelecol.Attribute("IsHidden").Value != "1")
                            {
                                DevExpGridTextColumn dg;
                                string dt = string.Empty;
                                // dt becomes the first four characters of Binding only when
                                // Binding is longer than four characters. For example, "EditQty"
                                // gives "Edit" and selects the column constructor that takes
                                // false, while a Binding of exactly "Edit" leaves dt empty.
                                if (xelecol.Attribute("Binding") != null)
                                {
                                    string binding = xelecol.Attribute("Binding").Value;
                                    if (binding.Length > 4)
                                        dt = binding.Substring(0, 4);
                                }
                                if (!string.IsNullOrEmpty(dt) && dt == "Edit")
                                {
                                    dg = new DevExpGridTextColumn(false);
                                    
                                }
                                else
                                {
                                    dg = new DevExpGridTextColumn();
                                }

                                if (xelecol.Attribute("Width") != null)
                                    dg.Width = Convert.ToDouble(((System.Xml.Linq.XAttribute)(xelecol).Attribute("Width")).Value);
                                // The header is Caption when Caption is present and not empty, and
                                // ColumnName otherwise. In both branches FieldName is the full
                                // Binding value.
                                if (xelecol.Attribute("Caption") != null && !string.IsNullOrEmpty(xelecol.Attribute("Caption").Value))
                                {
                                    dg.Header = ((System.Xml.Linq.XAttribute)(xelecol).Attribute("Caption")).Value;
                                    dg.FieldName = ((System.Xml.Linq.XAttribute)(xelecol).Attribute("Binding")).Value;
                                }
                                else
                                {
                                    dg.FieldName = ((System.Xml.Linq.XAttribute)(xelecol).Attribute("Binding")).Value;
                                    dg.Header = ((System.Xml.Linq.XAttribute)(xelecol).Attribute("ColumnName")).Value;
                                }
                                if (xelecol.Attribute("DataType") != null)
                                {
                                    dg.DataType = xelecol.Attribute("DataType").Value;
                                }
                                // The binding path is shortened to the third dot-separated segment
                                // when there are more than two segments. For example,
                                // "Report.Row.Qty" becomes "Qty", "Row.Qty" stays as it is, and
                                // "A.B.C.D" becomes "C". The summaries below use this shortened
                                // name too.
                                string strbinding = xelecol.Attribute("Binding").Value;
                                string[] arr = strbinding.Split('.');
                                if (arr != null && arr.Count() > 2)
                                    strbinding = arr[2];

                                // A two-way binding with the PropertyChanged trigger writes each
                                // edit back to the row property at once, instead of waiting for
                                // the cell to lose focus.
                                Binding b = new Binding(strbinding);
                                b.Mode = BindingMode.TwoWay;
                                b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                dg.Binding = b;
                                // Only elements that have child elements get the colour-converter
                                // cell style, which is loaded from the RalbeFen resource
                                // assembly.
                                if (xelecol.HasElements)
                                {
                                    if (dg != null)
                                    {
                                        // A new ResourceDictionary is loaded for each column with
                                        // child elements. The style is looked up by key with an
                                        // "as" cast, so a missing key or a resource that is not a
                                        // Style leaves CellStyle null.
                                        ResourceDictionary rs = new ResourceDictionary();
                                        rs.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
                                        dg.CellStyle = rs["DevExpressDataGridCellStyleUsingColorConverter"] as System.Windows.Style;
                                    }
                                }
                                // Party columns show the name nested under BaseData and replace
                                // the binding set above. For example, a Binding of "R.Row.Party"
                                // gives the FieldName "R.Row.Party.BaseData.Name" and the binding
                                // path "Party.BaseData.Name".
                                if (dg.DataType == "PartyMstData")
                                {
                                    dg.FieldName = ((System.Xml.Linq.XAttribute)(xelecol).Attribute("Binding")).Value + ".BaseData.Name";
                                    Binding cstBinding = new Binding(strbinding + ".BaseData.Name");
                                    cstBinding.Mode = BindingMode.TwoWay;
                                    cstBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                    dg.Binding = cstBinding;
                                }
                                // Common master columns point both FieldName and the binding at
                                // the nested Name. For example, "R.Row.Account" becomes
                                // "R.Row.Account.Name", bound to "Account.Name".
                                if (dg.DataType == "CommonMstData")
                                {
                                    dg.FieldName = ((System.Xml.Linq.XAttribute)(xelecol).Attribute("Binding")).Value + ".Name";
                                    Binding commBinding = new Binding(strbinding + ".Name");
                                    commBinding.Mode = BindingMode.TwoWay;
                                    commBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                                    dg.Binding = commBinding;
                                }
                                // Amount, Rate and Qty cells each get their own display converter,
                                // wrapping and right alignment. Int is right-aligned without a
                                // converter, and every other DataType, or none, gets wrapping text
                                // with default alignment. Each branch creates a new
                                // TextEditSettings, so columns never share editor settings.
                                if (dg.DataType == "Amount")
                                {
                                    TextEditSettings textEdit = new TextEditSettings();
                                    textEdit.DisplayTextConverter = new ReportAmountConverter();
                                    textEdit.TextWrapping = TextWrapping.Wrap;
                                    dg.EditSettings = textEdit;
                                    dg.EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                                }
                                else if (dg.DataType == "Rate")
                                {
                                    TextEditSettings textEdit = new TextEditSettings();
                                    textEdit.DisplayTextConverter = new ReportRateConverter();
                                    textEdit.TextWrapping = TextWrapping.Wrap;
                                    dg.EditSettings = textEdit;
                                    dg.EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                                }
                                else if (dg.DataType == "Qty")
                                {
                                    TextEditSettings textEdit = new TextEditSettings();
                                    textEdit.DisplayTextConverter = new ReportQtyConverter();
                                    textEdit.TextWrapping = TextWrapping.Wrap;
                                    dg.EditSettings = textEdit;
                                    dg.EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                                }
                                else if (dg.DataType == "Int")
                                {
                                    TextEditSettings textEdit = new TextEditSettings();
                                    textEdit.TextWrapping = TextWrapping.Wrap;
                                    dg.EditSettings = textEdit;
                                    dg.EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                                }
                                else
                                {
                                    TextEditSettings textEdit = new TextEditSettings();
                                    textEdit.TextWrapping = TextWrapping.Wrap;
                                    dg.EditSettings = textEdit;
                                }
                                // Each summary flag counts only when its value is exactly "1", and
                                // any number of flags can apply to one column. Summaries key on
                                // the shortened binding, so they match the bound property rather
                                // than the full FieldName, and are shown under the column's
                                // FieldName.
                                if (xelecol.Attribute("GroupSum") != null && xelecol.Attribute("GroupSum").Value == "1")
                                {
                                    DevExpGridSummaryItem gi = new DevExpGridSummaryItem();
                                    gi.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                                    gi.FieldName = strbinding;
                                    gi.ShowInColumn = dg.FieldName;
                                    // Group sums are formatted as "N" followed by the session's
                                    // decimal places. For example, 2 amount decimals give "N2".
                                    // Only Sum also formats Qty. Average, Max and Min format
                                    // Amount only, and other types keep the default format.
                                    if (dg.DataType == "Amount")
                                    {
                                        gi.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                    }
                                    else if (dg.DataType == "Qty")
                                    {
                                        gi.DisplayFormat = "N" + LoginUserSession._qtyDecimalPlaces.ToString();
                                    }
                                    this.dgReport.GroupSummary.Add(gi);
                                }
                                // Counts have no DisplayFormat, so they show the plain row count
                                // of each group.
                                if (xelecol.Attribute("GroupCount") != null && xelecol.Attribute("GroupCount").Value == "1")
                                {
                                    DevExpGridSummaryItem gi = new DevExpGridSummaryItem();
                                    gi.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                    gi.FieldName = strbinding;
                                    gi.ShowInColumn = dg.FieldName;

                                    this.dgReport.GroupSummary.Add(gi);
                                }
                                if (xelecol.Attribute("GroupAverage") != null && xelecol.Attribute("GroupAverage").Value == "1")
                                {
                                    DevExpGridSummaryItem gi = new DevExpGridSummaryItem();
                                    gi.SummaryType = DevExpress.Data.SummaryItemType.Average;
                                    gi.FieldName = strbinding;
                                    gi.ShowInColumn = dg.FieldName;
                                    if (dg.DataType == "Amount")
                                    {
                                        gi.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                    }
                                    this.dgReport.GroupSummary.Add(gi);
                                }
                                if (xelecol.Attribute("GroupMax") != null && xelecol.Attribute("GroupMax").Value == "1")
                                {
                                    DevExpGridSummaryItem gi = new DevExpGridSummaryItem();
                                    gi.SummaryType = DevExpress.Data.SummaryItemType.Max;
                                    gi.FieldName = strbinding;
                                    gi.ShowInColumn = dg.FieldName;
                                    if (dg.DataType == "Amount")
                                    {
                                        gi.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                    }
                                    this.dgReport.GroupSummary.Add(gi);
                                }
                                if (xelecol.Attribute("GroupMin") != null && xelecol.Attribute("GroupMin").Value == "1")
                                {
                                    DevExpGridSummaryItem gi = new DevExpGridSummaryItem();
                                    gi.SummaryType = DevExpress.Data.SummaryItemType.Min;
                                    gi.FieldName = strbinding;
                                    gi.ShowInColumn = dg.FieldName;
                                    if (dg.DataType == "Amount")
                                    {
                                        gi.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                    }
                                    this.dgReport.GroupSummary.Add(gi);
                                }
                                // Total summaries follow the same rules as the group summaries
                                // above, but they go into TotalSummary and appear once for the
                                // whole grid rather than once per group.
                                if (xelecol.Attribute("TotalSum") != null && xelecol.Attribute("TotalSum").Value == "1")
                                {
                                    DevExpGridSummaryItem gi = new DevExpGridSummaryItem();
                                    gi.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                                    gi.FieldName = strbinding;
                                    gi.ShowInColumn = dg.FieldName;
                                    if (dg.DataType == "Amount")
                                    {
                                        gi.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                    }
                                    else if (dg.DataType == "Qty")
                                    {
                                        gi.DisplayFormat =  "N" + LoginUserSession._qtyDecimalPlaces.ToString();
                                    }
                                    this.dgReport.TotalSummary.Add(gi);
                                }
                                // The total count, like the group count, is left without a format.
                                if (xelecol.Attribute("TotalCount") != null && xelecol.Attribute("TotalCount").Value == "1")
                                {
                                    DevExpGridSummaryItem gi = new DevExpGridSummaryItem();
                                    gi.SummaryType = DevExpress.Data.SummaryItemType.Count;
                                    gi.FieldName = strbinding;
                                    gi.ShowInColumn = dg.FieldName;

                                    this.dgReport.TotalSummary.Add(gi);
                                }
                                if (xelecol.Attribute("TotalAverage") != null && xelecol.Attribute("TotalAverage").Value == "1")
                                {
                                    DevExpGridSummaryItem gi = new DevExpGridSummaryItem();
                                    gi.SummaryType = DevExpress.Data.SummaryItemType.Average;
                                    gi.FieldName = strbinding;
                                    gi.ShowInColumn = dg.FieldName;
                                    if (dg.DataType == "Amount")
                                    {
                                        gi.DisplayFormat ="N" + LoginUserSession._amountDecimalPlaces.ToString();
                                    }
                                    this.dgReport.TotalSummary.Add(gi);
                                }
                                if (xelecol.Attribute("TotalMax") != null && xelecol.Attribute("TotalMax").Value == "1")
                                {
                                    DevExpGridSummaryItem gi = new DevExpGridSummaryItem();
                                    gi.SummaryType = DevExpress.Data.SummaryItemType.Max;
                                    gi.FieldName = strbinding;
                                    gi.ShowInColumn = dg.FieldName;
                                    if (dg.DataType == "Amount")
                                    {
                                        gi.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                    }
                                    this.dgReport.TotalSummary.Add(gi);
                                }
                                if (xelecol.Attribute("TotalMin") != null && xelecol.Attribute("TotalMin").Value == "1")
                                {
                                    DevExpGridSummaryItem gi = new DevExpGridSummaryItem();
                                    gi.SummaryType = DevExpress.Data.SummaryItemType.Min;
                                    gi.FieldName = strbinding;
                                    gi.ShowInColumn = dg.FieldName;
                                    if (dg.DataType == "Amount")
                                    {
                                        gi.DisplayFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                                    }
                                    this.dgReport.TotalSummary.Add(gi);
                                }
                                // The filter popup lists values instead of offering a free-text
                                // filter. Turning off ShowAllTableValuesInCheckedFilterPopup
                                // limits it to the values left by the filters already applied.
                                dg.FilterPopupMode = FilterPopupMode.List;
                                dg.ShowAllTableValuesInCheckedFilterPopup = DevExpress.Utils.DefaultBoolean.False;
                                // The column is added only after its binding, editor and summaries
                                // are set up, and it goes after Rno and any column added earlier.
                                this.dgReport.Columns.Add(dg);
                            }
                        }
                    }
                }
            }
            catch
            {
            }          
        }
        /// <summary>
        /// All three items share viewContextMenu_Click, so View, Edit and Print would act the same
        /// when clicked.
        /// </summary>
        private void TransctionWinOpensWhenContextMenuClick()
        {
            ReportMenuItemNew views = new ReportMenuItemNew();
            views.Header = "View";
            views.Click += viewContextMenu_Click;

            ReportMenuItemNew edit = new ReportMenuItemNew();
            edit.Header = "Edit";
            edit.Click += viewContextMenu_Click;

            ReportMenuItemNew print = new ReportMenuItemNew();
            print.Header = "Print";
            print.Click += viewContextMenu_Click;
        }

        /// <summary>
        /// Opens the voucher held in refXEle for editing. The voucher series and number go into the
        /// session, and editTransactionFromReport is set. The screen of the matching menu entry is
        /// then loaded into the main window, with the minimize container and main menu disabled.
        /// refXEle must carry VS, VN and MenuItemId, because they are read without null checks. The
        /// session menu list must contain that id, because [0] throws on an empty result.
        /// </summary>
        private void viewContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (refXEle != null)
            {
                TalleTor.Constants.LoginUserSession.voucherSeries = refXEle.Attribute("VS").Value;
                TalleTor.Constants.LoginUserSession.voucherNo = Convert.ToInt32(refXEle.Attribute("VN").Value);
                int menuItemId = Convert.ToInt32(refXEle.Attribute("MenuItemId").Value);
                TalleTor.Constants.LoginUserSession.editTransactionFromReport = true;
                FusilMenuItemData fmData = TalleTor.Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(menuItemId)).ToList()[0];
                MainWindowPanelHelper mh = new MainWindowPanelHelper();
                MainWindowPanel mwindow = mh.GetMainWindow();
                if (mwindow != null)
                {
                    mh.AssignScreenByGivenMenu(mwindow, fmData.MenuItemId);
                    mwindow.MinimizeContainer.IsEnabled = false;
                    mwindow.MainMenu.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Gives every ReportFilterTextBlock named "HeaderTitle" in the panel a new light-yellow
        /// "Add New Column" menu. Other children are left unchanged.
        /// </summary>
        private void GetColumnDetails(StackPanel sp)
        {
            foreach (UIElement c in sp.Children)
            {
                if (c is ReportFilterTextBlock)
                {
                    ReportFilterTextBlock tbc = c as ReportFilterTextBlock;
                    if (tbc != null)
                    {
                        if (tbc.Name.Equals("HeaderTitle"))
                        {
                            tbc.ContextMenu = GetContextMenu();
                            tbc.ContextMenu.Background = System.Windows.Media.Brushes.LightYellow;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a menu with a single item, named "AddNewColumn", that is wired to
        /// addColumnMenuItem_Click. Each call returns a new menu.
        /// </summary>
        private ContextMenu GetContextMenu()
        {
            ContextMenu cmn = new ContextMenu();
            MenuItem mi = new MenuItem();
            mi.Name = "AddNewColumn";
            mi.Header = "Add New Column";
            mi.Click += new RoutedEventHandler(addColumnMenuItem_Click);

            cmn.Items.Add(mi);

            return cmn;
        }
        private void addColumnMenuItem_Click(object sender, RoutedEventArgs e)
        { 
        }

        /// <summary>
        /// Finds the voucher element for the cell and attaches a permission-based menu to the cell.
        /// The cell's Content must be a TextBlock. The match is a substring test on VoucherNo, in
        /// document order, so the cell text "12" could match "112" before "12", and the first match
        /// wins. Only VS and VN attributes that are present go into the session. A missing
        /// MenuItemId gives 0, and the menu then holds only entries with that id. An empty cell
        /// text or no match leaves the cell's menu and refXEle unchanged.
        /// </summary>
        private void TransactionEditProcess(DataGridCell cell, XElement xElement)
        {
            string content = (cell.Content as TextBlock).Text;
            if (!string.IsNullOrEmpty(content))
            {
                List<XElement> xeleList = (from x in xElement.Elements()
                                           where x.Attribute("VoucherNo").Value.Contains(content)
                                           select x).ToList();
                if (xeleList != null && xeleList.Count > 0)
                {
                    refXEle = xeleList[0];
                    if (refXEle.Attribute("VS") != null)
                    {
                        TalleTor.Constants.LoginUserSession.voucherSeries = refXEle.Attribute("VS").Value;
                    }
                    if (refXEle.Attribute("VN") != null)
                    {
                        TalleTor.Constants.LoginUserSession.voucherNo = Convert.ToInt32(refXEle.Attribute("VN").Value);
                    }
                    int menuItemId = 0;
                    if (refXEle.Attribute("MenuItemId") != null)
                    {
                        menuItemId = Convert.ToInt32(refXEle.Attribute("MenuItemId").Value);
                    }
                    transMenuItemId = menuItemId;
                    cell.ContextMenu = ApplyContextMenu(menuItemId);
                    cell.ContextMenu.Background = System.Windows.Media.Brushes.LightYellow;
                }
            }
        }
        /// <summary>
        /// The party name is the cell text when the content is a TextBlock, and it is empty
        /// otherwise. The menu is attached even when the name is empty.
        /// </summary>
        private void AccountsMastersEditProcess(DataGridCell cell)
        {
            string partyName = string.Empty;
            TextBlock tb = cell.Content as TextBlock;
            if (tb != null)
            {
                partyName = tb.Text;
            }
            cell.ContextMenu = ApplyContextMenuForLeder(partyName);
            cell.ContextMenu.Background = System.Windows.Media.Brushes.LightYellow;
        }

        /// <summary>
        /// Builds the Ledger, Edit and View menu for one party. Each item keeps the party name in
        /// its own Tag, and the handlers read it from the clicked item, not from a field. Menus
        /// built for different cells therefore never share a name.
        /// </summary>
        private ContextMenu ApplyContextMenuForLeder(string partyName)
        {
            ContextMenu contextMenu = new ContextMenu();
            MenuItem ledgerItem = new MenuItem();
            ledgerItem.Name = "Ledger";
            ledgerItem.Header = "Ledger";
            ledgerItem.Tag = partyName;
            ledgerItem.Click += mi_Click;

            MenuItem modifyItem = new MenuItem() { Header = "Edit" };
            modifyItem.Tag = partyName;
            modifyItem.Click += miModify_Click;


            MenuItem viewItem = new MenuItem() { Header = "View" };
            viewItem.Click += miView_Click;
            viewItem.Tag = partyName;

            contextMenu.Items.Add(ledgerItem);
            contextMenu.Items.Add(modifyItem);
            contextMenu.Items.Add(viewItem);
            contextMenu.Background = System.Windows.Media.Brushes.LightYellow;
            return contextMenu;
        }
        /// <summary>
        /// Opens the ledger screen for the party that was clicked. The name is stored in the Tag of
        /// the menu data returned by ListHelper before the screen is assigned by that data's
        /// MenuItemId. A menu item without a Tag passes an empty name.
        /// </summary>
        private void mi_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;
            MenuItem tb = sender as MenuItem;
            if (tb != null)
            {
                if (tb.Tag != null)
                {
                    partyName = tb.Tag.ToString();
                }
            }
            FusilMenuItemData fmData = lh.GetFusilMenuItemData(MenuItemId.LedgerScreenFromReport);
            fmData.Tag = partyName;
            MainWindowPanelHelper mh = new MainWindowPanelHelper();
            mh.AssignScreenToContentPanel(fmData.MenuItemId);
        }

        /// <summary>
        /// Puts the party name on the accounts-modify menu data and loads the account master with
        /// that name, using the Account master type.
        /// </summary>
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;
            MenuItem tb = sender as MenuItem;
            if (tb != null)
            {
                if (tb.Tag != null)
                {
                    partyName = tb.Tag.ToString();
                }
            }
            FusilMenuItemData fmData = lh.GetFusilMenuItemData(MenuItemId.AccountsModifyReport);
            fmData.Tag = partyName;
            CommonMstData cmData = lh.GetMasterDataFromDataBaseUsingName(partyName, (int)MstTypeId.Account);

        }

        /// <summary>
        /// Does the same lookup as the Edit item: the accounts-modify menu data gets the party
        /// name, and the account master is fetched by name.
        /// </summary>
        private void miView_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;
            MenuItem tb = sender as MenuItem;
            if (tb != null)
            {
                if (tb.Tag != null)
                {
                    partyName = tb.Tag.ToString();
                }
            }
            FusilMenuItemData fmData = lh.GetFusilMenuItemData(MenuItemId.AccountsModifyReport);
            fmData.Tag = partyName;
            CommonMstData cmData = lh.GetMasterDataFromDataBaseUsingName(partyName, (int)MstTypeId.Account);
        }
        /// <summary>
        /// Gets the product name from the cell's TextBlock, or an empty name for other content, and
        /// attaches the stock ledger menu.
        /// </summary>
        private void ProductMasterEditProcess(DataGridCell cell)
        {
            string partyName = string.Empty;
            TextBlock tb = cell.Content as TextBlock;
            if (tb != null)
            {
                partyName = tb.Text;
            }
            cell.ContextMenu = ApplyContextMenuForStockLeder(partyName);
            cell.ContextMenu.Background = System.Windows.Media.Brushes.LightYellow;
        }
        /// <summary>
        /// Builds the Stock Ledger, Edit and View menu for one product. Each item carries the
        /// product name in its Tag, as the party ledger menu does.
        /// </summary>
        private ContextMenu ApplyContextMenuForStockLeder(string partyName)
        {
            ContextMenu contextMenu = new ContextMenu();
            MenuItem stockledgerItem = new MenuItem();
            stockledgerItem.Name = "StockLedger";
            stockledgerItem.Header = "Stock Ledger";
            stockledgerItem.Tag = partyName;
            stockledgerItem.Click += stockLedgerMi_Click;

            MenuItem modifyItem = new MenuItem() { Header = "Edit" };
            modifyItem.Tag = partyName;
            modifyItem.Click += miEdit_Click;


            MenuItem viewItem = new MenuItem() { Header = "View" };
            viewItem.Click += minuView_Click;
            viewItem.Tag = partyName;

            contextMenu.Items.Add(stockledgerItem);
            contextMenu.Items.Add(modifyItem);
            contextMenu.Items.Add(viewItem);
            contextMenu.Background = System.Windows.Media.Brushes.LightYellow;
            return contextMenu;
        }
        /// <summary>
        /// Puts the product name on the stock ledger menu data, then opens that screen in the
        /// content panel.
        /// </summary>
        private void stockLedgerMi_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;
            MenuItem tb = sender as MenuItem;
            if (tb != null)
            {
                if (tb.Tag != null)
                {
                    partyName = tb.Tag.ToString();
                }
            }
            FusilMenuItemData fmData = lh.GetFusilMenuItemData(MenuItemId.StockLedgerScreenFromReport);
            fmData.Tag = partyName;
            MainWindowPanelHelper mh = new MainWindowPanelHelper();
            mh.AssignScreenToContentPanel(fmData.MenuItemId);
        }

        /// <summary>
        /// The permission check uses the menu data found under the StockItem master type id. The
        /// product lookup runs only when CanEdit is exactly 1.
        /// </summary>
        private void miEdit_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;
            MenuItem tb = sender as MenuItem;
            if (tb != null)
            {
                if (tb.Tag != null)
                {
                    partyName = tb.Tag.ToString();
                }
            }
            FusilMenuItemData fmData = lh.GetFusilMenuItemData(Convert.ToInt32(MstTypeId.StockItem));
            if (fmData.CanEdit.Equals(1))
            {
                FusilMenuItemData fmData1 = lh.GetFusilMenuItemData(MenuItemId.StockItemsMasterModifyReport);
                fmData1.Tag = partyName;
                CommonMstData pmData = lh.GetMasterDataFromDataBaseUsingName(partyName, Convert.ToInt32(MstTypeId.StockItem));
            }
        }

        /// <summary>
        /// Works like miEdit_Click, but the check is that CanView is exactly 1.
        /// </summary>
        private void minuView_Click(object sender, RoutedEventArgs e)
        {
            string partyName = string.Empty;
            MenuItem tb = sender as MenuItem;
            if (tb != null)
            {
                if (tb.Tag != null)
                {
                    partyName = tb.Tag.ToString();
                }
            }
            FusilMenuItemData fmData = lh.GetFusilMenuItemData(Convert.ToInt32(MstTypeId.StockItem));
            if (fmData.CanView.Equals(1))
            {
                FusilMenuItemData fmData1 = lh.GetFusilMenuItemData(MenuItemId.StockItemsMasterModifyReport);
                fmData1.Tag = partyName;
                CommonMstData pmData = lh.GetMasterDataFromDataBaseUsingName(partyName, Convert.ToInt32(MstTypeId.StockItem));
            }
        }

        /// <summary>
        /// Adds Edit (when CanEdit is 1) and Print (when CanReprint is 1) for each session menu
        /// entry with the given id. If no entry matches, the menu is empty. Duplicate entries
        /// repeat the items. fmDataForContextMenu ends up as the last matching entry, and
        /// printMenuItem_Click then uses it.
        /// </summary>
        private ContextMenu ApplyContextMenu(int menuItemId)
        {
            List<FusilMenuItemData> fusilMenuItemDataList = TalleTor.Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(menuItemId)).ToList();
            ContextMenu contextMenu = new ContextMenu();
            
            foreach(FusilMenuItemData fm in fusilMenuItemDataList)
            {
                fmDataForContextMenu = fm;
                MenuItem editMenuItem = new MenuItem();
                MenuItem printMenuItem = new MenuItem();
                MenuItem deleteMenuItem = new MenuItem();
                if (fm.CanEdit.Equals(1))
                {
                    editMenuItem.Name = "Edit";
                    editMenuItem.Header = "Edit";
                    editMenuItem.Click += viewContextMenu_Click;
                    contextMenu.Items.Add(editMenuItem);
                }
                if (fm.CanReprint.Equals(1))
                {
                    printMenuItem.Name = "Print";
                    printMenuItem.Header = "Print";
                    printMenuItem.Click += printMenuItem_Click;
                    contextMenu.Items.Add(printMenuItem);
                }
            }
            return contextMenu;
        }
        /// <summary>
        /// Uses the menu id and menu data saved when the menu was built, not anything taken from
        /// the clicked item.
        /// </summary>
        private void printMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (fmDataForContextMenu != null)
            {
                GetSelectedTransIdUserControlName(transMenuItemId, fmDataForContextMenu);
            }
        }
        /// <summary>
        /// Adds a Properties item for each session entry with the given id. CanEdit 1 wires it to
        /// propertiesMenuItem_Click. CanEdit 0 wires it to viewContextMenu_Click and hides the Save
        /// button. Any other CanEdit value adds no item. The Save button is found by casting the
        /// main window's Content to TransactionWindow, which throws if the content is of another
        /// type. The Ledger item is always appended last.
        /// </summary>
        private ContextMenu ApplyContextMenuLedger(int menuItemId)
        {
            List<FusilMenuItemData> fusilMenuItemDataList = TalleTor.Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(menuItemId)).ToList();
            ContextMenu contextMenu = new ContextMenu();
            MenuItem ledger = new MenuItem();
            foreach (FusilMenuItemData fm in fusilMenuItemDataList)
            {
                FusilMenuItemData tempFM = fm;
                MenuItem propertiesMenuItem = new MenuItem();
                if (fm.CanEdit.Equals(1))
                {
                    propertiesMenuItem.Name = "Properties";
                    propertiesMenuItem.Header = "Properties";
                    propertiesMenuItem.Click += propertiesMenuItem_Click;
                    contextMenu.Items.Add(propertiesMenuItem);
                }
                else if (fm.CanEdit.Equals(0)) //Only View ID                    
                {
                    propertiesMenuItem.Name = "Properties";
                    propertiesMenuItem.Header = "Properties";
                    propertiesMenuItem.Click += viewContextMenu_Click;
                    contextMenu.Items.Add(propertiesMenuItem);
                    ((TransactionWindow)(System.Windows.Application.Current.MainWindow.Content)).btnSave.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            List<FusilMenuItemData> ledgerMenu = TalleTor.Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals((int)MenuItemId.LedgerReport)).ToList();
            ledger.Name = "Ledger";
            ledger.Header = "Ledger";
            ledger.Click += ledgerMenuItem_Click;
            contextMenu.Items.Add(ledger);
            return contextMenu;
        }
        /// <summary>
        /// Opens the master screen for masterMenuItemId and disables the minimize container and
        /// main menu. The session flag openParentWindow is set even when no main window is found.
        /// The session list must contain the id, because [0] throws otherwise.
        /// </summary>
        private void propertiesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (masterMenuItemId > 0)
            {
                FusilMenuItemData fm = TalleTor.Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(masterMenuItemId)).ToList()[0];
                MainWindowPanelHelper mwindow_ph = new MainWindowPanelHelper();
                MainWindowPanel cw = mwindow_ph.GetMainWindow();
                if (cw != null)
                {
                    mwindow_ph.AssignScreenByGivenMenu(cw, fm.MenuItemId);
                    cw.MinimizeContainer.IsEnabled = false;
                    cw.MainMenu.IsEnabled = false;
                }
                TalleTor.Constants.LoginUserSession.openParentWindow = true;
            }
        }
        /// <summary>
        /// Opens the ledger report screen. The session menu list must contain a LedgerReport entry,
        /// because [0] throws on an empty result.
        /// </summary>
        private void ledgerMenuItem_Click(object sender, RoutedEventArgs e)
        {
            FusilMenuItemData fmData = TalleTor.Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals((int)MenuItemId.LedgerReport)).ToList()[0];
            MainWindowPanelHelper mh = new MainWindowPanelHelper();
            mh.AssignScreenToContentPanel(fmData.MenuItemId);
        }
        /// <summary>
        /// Builds the Properties items in the same way as ApplyContextMenuLedger. The Ledger item
        /// is added only for stock ledger session entries whose CanView is 0. With no such entry,
        /// the menu has no Ledger item.
        /// </summary>
        private ContextMenu ApplyContextMenuStockLedger(int menuItemId)
        {
            List<FusilMenuItemData> fusilMenuItemDataList = TalleTor.Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(menuItemId)).ToList();
            ContextMenu contextMenu = new ContextMenu();
            MenuItem ledger = new MenuItem();
            foreach (FusilMenuItemData fm in fusilMenuItemDataList)
            {
                FusilMenuItemData tempFM = fm;
                MenuItem propertiesMenuItem = new MenuItem();
                if (fm.CanEdit.Equals(1))
                {
                    propertiesMenuItem.Name = "Properties";
                    propertiesMenuItem.Header = "Properties";
                    propertiesMenuItem.Click += propertiesMenuItem_Click;
                    contextMenu.Items.Add(propertiesMenuItem);
                }
                else if (fm.CanEdit.Equals(0)) //Only View ID                    
                {
                    propertiesMenuItem.Name = "Properties";
                    propertiesMenuItem.Header = "Properties";
                    propertiesMenuItem.Click += viewContextMenu_Click;
                    contextMenu.Items.Add(propertiesMenuItem);
                    ((TransactionWindow)(System.Windows.Application.Current.MainWindow.Content)).btnSave.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

            List<FusilMenuItemData> ledgerMenu = TalleTor.Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals((int)MenuItemId.StockLedgerScreenFromReport)).ToList();
            foreach (FusilMenuItemData lmi in ledgerMenu)
            {
                if(lmi.CanView.Equals(0))
                {
                    ledger.Name = "Ledger";
                    ledger.Header = "Ledger";
                    ledger.Click += stcokledgerMenuItem_Click;
                    contextMenu.Items.Add(ledger);
                }
            }
            return contextMenu;
        }
        /// <summary>
        /// Opens the stock ledger screen. The session list must contain a
        /// StockLedgerScreenFromReport entry, because [0] throws otherwise.
        /// </summary>
        private void stcokledgerMenuItem_Click(object sender, RoutedEventArgs e)
        {
            FusilMenuItemData fmData = TalleTor.Constants.LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals((int)MenuItemId.StockLedgerScreenFromReport)).ToList()[0];
            MainWindowPanelHelper mh = new MainWindowPanelHelper();
            mh.AssignScreenToContentPanel(fmData.MenuItemId);
        }
        private void GetSelectedTransIdUserControlName(int selectedTransId, FusilMenuItemData fmd)
        {

        }
        /// <summary>
        /// Chooses a context menu from the focused column and row before the right-click opens it.
        /// fName is the third dot-separated segment of the column's binding path. For example,
        /// "Report.Row.VoucherNo" gives "VoucherNo". A path with fewer than three segments leaves
        /// fName empty and ends up in the final branch. A branch that builds no menu leaves the
        /// grid's earlier menu in place.
        /// </summary>
        private void dgReport_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            GridControl gc = sender as GridControl;
            if (gc != null)
            {
                GridColumn gcol = gc.CurrentColumn as GridColumn;
                string fName = string.Empty;
                if (gcol != null)
                {
                    Binding b = (gcol as GridColumn).Binding as Binding;
                    if (b != null)
                    {
                        string[] arr = b.Path.Path.Split('.');
                        if (arr != null && arr.Count() > 2)
                            fName = arr[2];
                    }
                    if (fName.Equals("VoucherNo"))
                    {

                        if (gc.CurrentItem != null)
                        {
                            // This call must come first, because it refreshes cellContent and
                            // fmDataForContextMenu, and both ApplyContextMenu1 and its handlers
                            // read them.
                            SetCellContentAndfmData(gc);
                            // A base menu id of 0 means the row's own menu entry is its base. For
                            // example, BaseMenuItemId 0 with MenuItemId 12 gives 12.
                            int baseMenuItemId = fmDataForContextMenu.BaseMenuItemId;
                            if (baseMenuItemId == 0)
                                baseMenuItemId = fmDataForContextMenu.MenuItemId;
                            // Rows whose base screen is barcode generation get no voucher menu,
                            // and any menu already on the grid is removed.
                            if (baseMenuItemId != Convert.ToInt32(MenuItemId.BarcodeGeneration))
                                gc.ContextMenu = ApplyContextMenu1();
                            else
                                gc.ContextMenu = null;
                        }
                    }
                    else if (fName.Equals("SaleRate"))
                    {
                        if (gc.CurrentItem != null)
                        {
                            // Here the current row has to be a
                            // DynamicRetailPurchaseVouchersReportData, because the result of the
                            // "as" cast is used without a null check. The CSR menu is set only for
                            // price survey rows with ISCSRVisible true.
                            dgRow = (gc.CurrentItem as DynamicRetailPurchaseVouchersReportData);
                            if (dgRow.MenuItemId.Equals(Convert.ToInt32(MenuItemId.PriceSurvey)))
                            {
                                if(dgRow.ISCSRVisible)
                                gc.ContextMenu = ApplyContextMenu2();
                            }
                        }
                    }
                    else if (fName.Equals("Party") || fName.Equals("Account"))
                    {
                        if (gc.CurrentItem != null)
                        {
                            // An empty cell passes an empty party name.
                            gc.ContextMenu = ApplyContextMenuForLeder(Convert.ToString(gc.CurrentCellValue));
                        }
                    }
                    else if (fName.Equals("Product") || fName.Equals("InputProduct") || fName.Equals("OutputProduct"))
                    {
                        if (gc.CurrentItem != null)
                        {
                            // Product, InputProduct and OutputProduct columns all get the same
                            // stock ledger menu, built from the cell value.
                            gc.ContextMenu = ApplyContextMenuForStockLeder(Convert.ToString(gc.CurrentCellValue));
                        }
                    }
                    else if (fName.Equals("Barcode"))
                    {
                        if (gc.CurrentItem != null)
                        {
                            // The Modify menu is set only when the row is barcode modification
                            // data. The grid's Tag receives the current row either way, so other
                            // code that reads Tag sees the row that was last right-clicked.
                            barcodeData = (gc.CurrentItem as BarcodeModificationData);
                            if (barcodeData != null)
                            {
                                gc.ContextMenu = ApplyContextMenuforBarcode();
                            }
                            this.dgReport.Tag = gc.CurrentItem;
                        }
                    }
                    else if (fName.Equals("BarcodeNumber"))
                    {
                        if (gc.CurrentItem != null)
                        {
                            // Price survey and barcode assignment rows get the attribute and ratio
                            // menu, shaped by the two session flags. Goods inward rows get the
                            // attributes-only menu. Other rows keep the grid's earlier menu. Tag
                            // is set to the row in every case.
                            dgRow = (gc.CurrentItem as DynamicRetailPurchaseVouchersReportData);
                            if (dgRow != null)
                            {
                                if (dgRow.MenuItemId.Equals(Convert.ToInt32(MenuItemId.PriceSurvey)) || dgRow.MenuItemId.Equals(Convert.ToInt32(MenuItemId.BarcodeAssignment)))
                                { 
                                    gc.ContextMenu = ApplyContextMenuforStockSearchReport(LoginUserSession.modifyBarcodeAttributes, LoginUserSession.modifyRatios);
                                }
                                else
                                {
                                    if (dgRow.MenuItemId.Equals(Convert.ToInt32(MenuItemId.GoodsInward)))
                                    {
                                        gc.ContextMenu = ApplyContextMenuforStockSearchForSMReport();
                                    }
                                }
                            }
                            this.dgReport.Tag = gc.CurrentItem;
                        }
                    }
                    else if (fName.Equals("EANCode"))
                    {
                        if (gc.CurrentItem != null)
                        {
                            // As in the SaleRate branch, the row is used directly after the cast.
                            // Only barcode rows for that screen get the Modify Attributes menu,
                            // and Tag is set regardless.
                            dgRow = (gc.CurrentItem as DynamicRetailPurchaseVouchersReportData);
                            if (dgRow.MenuItemId.Equals(Convert.ToInt32(MenuItemId.GioSmBarcode)))
                                gc.ContextMenu = ApplyContextMenuforSMModifyBarcodesReport();
                            this.dgReport.Tag = gc.CurrentItem;
                        }
                    }
                    else if (fName.Equals("VoucherSeries"))
                    {
                        if (gc.CurrentItem != null)
                        {
                            // The menu is built even when the row is not advance data. In that
                            // case AdvancePaidData is null and the Modify handler does nothing.
                            AdvancePaidData = (gc.CurrentItem as HotelRoomAdvanceAmountData);
                            gc.ContextMenu = ApplyContextMenuforAdvanceAmount();
                            tempGc = gc;
                        }
                    }
                    else
                    {
                        // The existing menu is collapsed, not removed. Every menu built in the
                        // branches above is a new ContextMenu with default visibility, so a
                        // collapsed menu never hides a later one.
                        if (gc.ContextMenu != null)
                        {
                            gc.ContextMenu.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The CustomMenuItem receives the control's Tag as an IMenuItem, which is null when Tag
        /// holds anything else. It carries the current row in its own Tag.
        /// </summary>
        private ContextMenu ApplyContextMenu2()
        {
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Background = Brushes.LightYellow;
            CustomMenuItem modifyItem = new CustomMenuItem(this.Tag as TalleTor.Rules.IMenuItem);
            modifyItem.Tag = dgRow;
            modifyItem.Name = "CSR";
            modifyItem.Header = "CSR";
            contextMenu.Items.Add(modifyItem);
            return contextMenu;
        }
        /// <summary>
        /// One Modify item whose handler reads AdvancePaidData, which the right-click stored.
        /// </summary>
        private ContextMenu ApplyContextMenuforAdvanceAmount()
        {
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Background = Brushes.LightYellow;
            MenuItem modifyItem = new MenuItem();
            modifyItem.Name = "Modify";
            modifyItem.Header = "Modify";
            modifyItem.Click += AdvanceMenuItem_Click;
            contextMenu.Items.Add(modifyItem);
            return contextMenu;
        }
        /// <summary>
        /// The Modify item carries the barcode row captured at right-click time. Later right-clicks
        /// replace barcodeData but do not change this item.
        /// </summary>
        private ContextMenu ApplyContextMenuforBarcode()
        {
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Background = Brushes.LightYellow;
            CustomMenuItem modifyItem = new CustomMenuItem(this.Tag as TalleTor.Rules.IMenuItem);
            modifyItem.Name = "Modify";
            modifyItem.Header = "Modify";
            modifyItem.Tag = barcodeData;
            contextMenu.Items.Add(modifyItem);
            return contextMenu;
        }
        /// <summary>
        /// Each item appears only when its session flag is false. For example, modifyAttributes
        /// false with modifyRatios true gives only "Modify Attributes", and both true give an empty
        /// menu. Both items carry the same row in Tag.
        /// </summary>
        private ContextMenu ApplyContextMenuforStockSearchReport(bool modifyAttributes, bool modifyRatios)
        {
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Background = Brushes.LightYellow;
            if (!modifyAttributes)
            {
                CustomMenuItem modifyItem = new CustomMenuItem(this.Tag as TalleTor.Rules.IMenuItem);
                modifyItem.Tag = dgRow;
                modifyItem.Name = "ModifyAttributes";
                modifyItem.Header = "Modify Attributes";
                contextMenu.Items.Add(modifyItem);
            }
            if (!modifyRatios)
            {
                CustomMenuItem modifyItem = new CustomMenuItem(this.Tag as TalleTor.Rules.IMenuItem);
                modifyItem.Tag = dgRow;
                modifyItem.Name = "ModifyRatios";
                modifyItem.Header = "Modify Ratio's";
                contextMenu.Items.Add(modifyItem);
            }
            return contextMenu;
        }
        /// <summary>
        /// Always holds a single Modify Attributes item for the current row. No session flag is
        /// checked.
        /// </summary>
        private ContextMenu ApplyContextMenuforStockSearchForSMReport()
        {
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Background = Brushes.LightYellow;

            CustomMenuItem modifyItem = new CustomMenuItem(this.Tag as TalleTor.Rules.IMenuItem);
            modifyItem.Tag = dgRow;
            modifyItem.Name = "ModifyAttributes";
            modifyItem.Header = "Modify Attributes";
            contextMenu.Items.Add(modifyItem);

            return contextMenu;
        }
        private void modifyRatiosMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns a ModifyRatio element with one ModifyRatioData child built from the row and the
        /// two ratios, with UPLUG fixed at 0. TRColor, TRSize and TRRack must be non-null, because
        /// their Id is read directly. XAttribute rejects null values, so reference-typed fields
        /// such as BarcodeNumber and StyleNo must be set.
        /// </summary>
        public XElement GetRatioDataXElement(DynamicRetailPurchaseVouchersReportData data, decimal rwvat, decimal rwovat)
        {
                    XElement XEle = new XElement("ModifyRatio");
                    XElement oXEle = new XElement("ModifyRatioData",
                        new XAttribute("Barcode", data.BarcodeNumber),
                        new XAttribute("ExchangeRate", data.ExchangeRate),
                        new XAttribute("Product", data.ProductId),
                        new XAttribute("RatioWithVat", rwvat),
                        new XAttribute("RatioWithOutVat", rwovat),
                        new XAttribute("SaleRate", data.SaleRate),
                        new XAttribute("ColorId", data.TRColor.Id),
                        new XAttribute("SizeId", data.TRSize.Id),
                        new XAttribute("RackId", data.TRRack.Id),
                        new XAttribute("StyleNo", data.StyleNo),
                        new XAttribute("UPLUG", 0));
                    XEle.Add(oXEle);
                    return XEle;
        }

        /// <summary>
        /// Builds the same element as GetRatioDataXElement and adds purchase rate, MRP, expiry,
        /// margin and discount attributes. SaleRate appears twice, under the names SaleRate and
        /// SalesRate, and both hold the same value. MarginRate is taken from the row's Margin. The
        /// same non-null requirements apply.
        /// </summary>
        public XElement GetRatioDataXElementForSM(DynamicRetailPurchaseVouchersReportData data, decimal rwvat, decimal rwovat)
        {
            
            XElement XEle = new XElement("ModifyRatio");
            XElement oXEle = new XElement("ModifyRatioData",
                new XAttribute("Barcode", data.BarcodeNumber),
                new XAttribute("ExchangeRate", data.ExchangeRate),
                new XAttribute("Product", data.ProductId),
                new XAttribute("RatioWithVat", rwvat),
                new XAttribute("RatioWithOutVat", rwovat),
                new XAttribute("SaleRate", data.SaleRate),
                new XAttribute("ColorId", data.TRColor.Id),
                new XAttribute("SizeId", data.TRSize.Id),
                new XAttribute("PRate", data.PRate),
                new XAttribute("SalesRate", data.SaleRate),
                new XAttribute("MRP", data.MRP),
                new XAttribute("ExpiryDate", data.ExpiryDate),
                new XAttribute("MarginRate", data.Margin),
                new XAttribute("SDiscRate", data.SDiscRate),
                new XAttribute("RackId", data.TRRack.Id),
                new XAttribute("StyleNo", data.StyleNo),
                new XAttribute("UPLUG", 0));
            XEle.Add(oXEle);
            return XEle;
        }


        private void barcodeAttributesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch
            {
            }
        }

        private void barcodeAttributesMenuItemForSM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.OK, ex.Message);
            }
        }

        /// <summary>
        /// Holds one Modify Attributes item that carries the current row, the same shape as the
        /// goods inward menu.
        /// </summary>
        private ContextMenu ApplyContextMenuforSMModifyBarcodesReport()
        {
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Background = Brushes.LightYellow;
            CustomMenuItem modifyItem = new CustomMenuItem(this.Tag as TalleTor.Rules.IMenuItem);
            modifyItem.Tag = dgRow;
            modifyItem.Name = "ModifyAttributes";
            modifyItem.Header = "Modify Attributes";
            contextMenu.Items.Add(modifyItem);
            return contextMenu;
        }
        private void barcodeMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Returns the row's DataContext, or null when the row has none.
        /// </summary>
        private object SetDataGridRowContent(DataGridRow dgRow)
        {
            int menuItemId = 0;

            menuItemId = Convert.ToInt32(dgReport.TransactionId);
            if (dgRow.DataContext != null)
            {
                object dRow = dgRow.DataContext;
                if (dRow != null)
                {
                    PropertyInfo[] pInfo = dRow.GetType().GetProperties();
                    if (pInfo != null)
                    {
                        foreach (PropertyInfo item in pInfo)
                        {
                            if (item.Name == "MenuItemId")
                            {
                                Type propertyType = item.PropertyType;
                                if (propertyType.Name == "Int32")
                                {
                                    menuItemId = (int)item.GetValue(dRow, null);
                                }
                            }

                        }
                    }
                }
                return dRow;

            }
            return null;
        }
        /// <summary>
        /// Chooses the menu data for the right-clicked row. The id starts as the grid's
        /// TransactionId and is replaced by the row's MenuItemId when that property exists and is
        /// an Int32. For example, TransactionId 40 with a row MenuItemId of 12 gives 12, and a row
        /// type without the property keeps 40. The current cell value must be non-null, because
        /// ToString is called on it directly.
        /// </summary>
        private void SetCellContentAndfmData(GridControl gc)
        {
            int menuItemId = 0;

            menuItemId = Convert.ToInt32(dgReport.TransactionId);
            if (gc != null)
            {
                if (gc.CurrentItem != null)
                {
                    PropertyInfo pInfo = gc.CurrentItem.GetType().GetProperty("MenuItemId");
                    if (pInfo != null)
                    {
                        if (pInfo.Name == "MenuItemId")
                        {
                            Type propertyType = pInfo.PropertyType;
                            if (propertyType.Name == "Int32")
                            {
                                menuItemId = (int)pInfo.GetValue(gc.CurrentItem, null);
                            }
                        }
                    }
                }

                cellContent = gc.CurrentCellValue.ToString();
                fmDataForContextMenu = lh.GetFusilMenuItemData(menuItemId);
            }
        }

        /// <summary>
        /// Does the same for a standard DataGridCell. It scans every property for an Int32
        /// MenuItemId, and the last such property found wins. When the cell has no DataContext,
        /// neither cellContent nor fmDataForContextMenu changes. Content that is present must be a
        /// TextBlock.
        /// </summary>
        private void SetCellContentAndfmData(DataGridCell cell)
        {
            int menuItemId = 0;

            menuItemId = Convert.ToInt32(dgReport.TransactionId);
            if (cell.DataContext != null)
            {
                object dRow = cell.DataContext;
                if (dRow != null)
                {
                    PropertyInfo[] pInfo = dRow.GetType().GetProperties();
                    if (pInfo != null)
                    {
                        foreach (PropertyInfo item in pInfo)
                        {
                            if (item.Name == "MenuItemId")
                            {
                                Type propertyType = item.PropertyType;
                                if (propertyType.Name == "Int32")
                                {
                                    menuItemId = (int)item.GetValue(dRow, null);
                                }
                            }
                        }
                    }
                }
                if (cell.Content != null)
                    cellContent = (cell.Content as TextBlock).Text;
                fmDataForContextMenu = lh.GetFusilMenuItemData(menuItemId);
            }
        }

        /// <summary>
        /// View is always added. Edit, Print and Delete are added only when their permission flag
        /// is exactly 1. Stock journal and journal entries then lose Edit and Delete, and removing
        /// an item that was never added does nothing. For example, a journal entry with CanEdit 1,
        /// CanReprint 0 and CanDelete 1 ends up with only View.
        /// </summary>
        private ContextMenu ApplyContextMenu1()
        {
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Background = Brushes.LightYellow;
            MenuItem viewMenuItem = new MenuItem();
            MenuItem editMenuItem = new MenuItem();
            MenuItem printMenuItem = new MenuItem();
            MenuItem deleteMenuItem = new MenuItem();

            viewMenuItem.Name = "View";
            viewMenuItem.Header = "View";
            viewMenuItem.Click += viewMenuItem_Click;
            contextMenu.Items.Add(viewMenuItem);
            if (fmDataForContextMenu.CanEdit.Equals(1))
            {
                editMenuItem.Name = "Edit";
                editMenuItem.Header = "Edit";
                editMenuItem.Click += editMenuItem_Click;
                contextMenu.Items.Add(editMenuItem);
            }
            if (fmDataForContextMenu.CanReprint.Equals(1))
            {
                printMenuItem.Name = "Print";
                printMenuItem.Header = "Print";
                printMenuItem.Click += printMenuItem_Click1;
                contextMenu.Items.Add(printMenuItem);
            }
            if (fmDataForContextMenu.CanDelete.Equals(1))
            {
                deleteMenuItem.Name = "Delete";
                deleteMenuItem.Header = "Delete";
                deleteMenuItem.Click += deleteMenuItem_Click;
                contextMenu.Items.Add(deleteMenuItem);
            }
            if (fmDataForContextMenu.MenuItemId == Convert.ToInt32(MenuItemId.StockJournal) || fmDataForContextMenu.MenuItemId == Convert.ToInt32(MenuItemId.Journal))
            {
                contextMenu.Items.Remove(editMenuItem);
                contextMenu.Items.Remove(deleteMenuItem);
            }
            return contextMenu;
        }

        /// <summary>
        /// Like the other three handlers, this one passes the cell text and menu data captured at
        /// right-click time, along with the action name. A later right-click elsewhere changes what
        /// an open menu acts on.
        /// </summary>
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            rh.TransactionEditProcessFromReport(cellContent, fmDataForContextMenu, "Edit");
        }
        private void deleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            rh.TransactionEditProcessFromReport(cellContent, fmDataForContextMenu, "Delete");
        }
        private void viewMenuItem_Click(object sender, RoutedEventArgs e)
        {
            rh.TransactionEditProcessFromReport(cellContent, fmDataForContextMenu, "View");
        }
        private void printMenuItem_Click1(object sender, RoutedEventArgs e)
        {
            rh.TransactionEditProcessFromReport(cellContent, fmDataForContextMenu, "Print");
        }
        /// <summary>
        /// Continues only when advance data was captured and the row belongs to room allocation.
        /// </summary>
        private void AdvanceMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (AdvancePaidData != null)
            {
                if (AdvancePaidData.MenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RoomAllocation))
                {
                }
            }
        }
    }
}   
