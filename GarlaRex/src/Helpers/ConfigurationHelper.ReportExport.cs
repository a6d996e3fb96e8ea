/*
 * Builds report exports from on-screen grids. Each public method reads the visible columns of a
 * WPF DataGrid or a DevExpress grid and records each column's title, binding path and, in most
 * methods, its data type. The first two methods put these in a title-to-path dictionary and the
 * others in ExportColumnsData entries. The column list and the row collection then go to an export
 * routine on a new ReportHelper. That routine's return value decides the outcome: a non-empty file
 * path is returned to the caller and usually announced with an information message, while an empty
 * path makes the method return string.Empty. GetPropertyValue separately reads a named property by
 * reflection and reduces master-data objects to their name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;
using TalleTor;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Data;
using System.Reflection;
using TalleTor.Constants;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Scans the object's public properties for one whose name equals pname exactly (a
        /// case-sensitive comparison) and returns its value as text. A name that matches no
        /// property gives string.Empty. Master-data types are recognised by their simple type name
        /// only, so a type with the same name in another namespace takes the same branch.
        /// </summary>
        private string GetPropertyValue(object obj, string pname)
        {
            System.Reflection.PropertyInfo[] properties = obj.GetType().GetProperties();

            foreach (System.Reflection.PropertyInfo property in properties)
            {

                if (property.Name == pname)
                {

                    Type t1 = property.PropertyType;
                    if (t1.Name == "CommonMstData")
                    {
                        PropertyInfo comData = obj.GetType().GetProperty(pname);
                        // For a CommonMstData property, the returned text is the object's Name
                        // rather than the result of ToString.
                        CommonMstData cmd = (CommonMstData)(comData.GetValue(obj, null));
                        return cmd.Name;
                    }
                    else if (t1.Name == "PartyMstData")
                    {
                        PropertyInfo comData = obj.GetType().GetProperty(pname);
                        PartyMstData cmd = (PartyMstData)(comData.GetValue(obj, null));
                        // PartyMstData keeps its display name one level down, under BaseData.
                        return cmd.BaseData.Name;
                    }
                    else if (t1.Name == "ItemMstData")
                    {
                        PropertyInfo comData1 = obj.GetType().GetProperty(pname);
                        ItemMstData cmd123 = (ItemMstData)(comData1.GetValue(obj, null));
                        // ItemMstData is reduced to its Name, the same way as CommonMstData.
                        return cmd123.Name;
                    }
                    else if (t1.Name == "ArticleMstData")
                    {
                        PropertyInfo comData = obj.GetType().GetProperty(pname);
                    }
                    // Every other property type, ArticleMstData included, reaches this line and is
                    // converted with ToString.
                    return property.GetValue(obj, null).ToString();
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// Maps each visible column's header text to its binding path and exports dataCollection
        /// through ReportHelper.ExportReportProcess, forwarding count unchanged. Every column of
        /// dgReport must be a DataGridTextColumn, because the foreach casts each one. Visible
        /// header texts must also be distinct, because Dictionary.Add throws on a repeated key.
        /// </summary>
        public string ExportReport(DataGrid dgReport, IEnumerable<object> dataCollection, int count, string reportName)
        {
            Dictionary<String, String> headerNames = new Dictionary<String, String>();
            foreach (DataGridTextColumn dgc in dgReport.Columns)
            {
                // Hidden columns are left out, so the export follows the columns the user
                // currently sees.
                if (dgc.Visibility == Visibility.Visible)
                {
                    Binding b1 = dgc.Binding as Binding;
                    // Only the path string is kept. A converter or string format on the binding is
                    // not carried into the export.
                    string bindingPath = b1.Path.Path;
                    headerNames.Add(dgc.Header.ToString(),bindingPath);
                }
            }
            // The null argument and count are passed as given. An empty returned path is treated
            // as no export, and the method returns string.Empty without a message.
            string filePath = new ReportHelper().ExportReportProcess(headerNames, reportName, dataCollection,null,count);

            if (!string.IsNullOrEmpty(filePath))
            {
                msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                return filePath;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same flow as ExportReport, except that every column must be a
        /// ReportDataGridTextColumnNew. The dictionary key is the column's DesignName instead of
        /// its header, so a DesignName repeated among visible columns makes Add throw.
        /// </summary>
        public string NewExportReport(DataGrid dgReport, IEnumerable<object> dataCollection, int count, string reportName)
        {
            Dictionary<String, String> headerNames = new Dictionary<String, String>();
            foreach (ReportDataGridTextColumnNew dgc in dgReport.Columns)
            {
                if (dgc.Visibility == Visibility.Visible)
                {
                    Binding b1 = dgc.Binding as Binding;
                    string bindingPath = b1.Path.Path;
                    headerNames.Add(dgc.DesignName.ToString(), bindingPath);
                }
            }
            string filePath = new ReportHelper().ExportReportProcess(headerNames, reportName, dataCollection, null, count);

            if (!string.IsNullOrEmpty(filePath))
            {
                msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                return filePath;
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds an ordered list of ExportColumnsData instead of a dictionary, so duplicate titles
        /// are kept and each entry also carries the column's DataType. Every column must be a
        /// ReportDataGridTextColumnNew whose Header is a StackPanel containing a TextBlock named
        /// HeaderTitle.
        /// </summary>
        public string NewExportReportForNewStructure(DataGrid dgReport, IEnumerable<object> dataCollection, int count, string reportName)
        {
            List<ExportColumnsData> headerNames = new List<ExportColumnsData>();
            foreach (ReportDataGridTextColumnNew dgc in dgReport.Columns)
            {
                if (dgc.Visibility == Visibility.Visible)
                {
                    Binding b1 = dgc.Binding as Binding;
                    ExportColumnsData exportColumnsData = new ExportColumnsData();
                    StackPanel TemplateHeaderText = dgc.Header as StackPanel;
                    // FindName resolves HeaderTitle through the header panel's name scope. The
                    // text shown on screen, not DesignName, becomes the exported title.
                    TextBlock tb = TemplateHeaderText.FindName("HeaderTitle") as TextBlock;
                    exportColumnsData.DesignName = tb.Text;
                    exportColumnsData.BindingPath = b1.Path.Path;
                    exportColumnsData.DataType = dgc.DataType;
                    headerNames.Add(exportColumnsData);
                }
            }
            // This call passes a list rather than a dictionary, so a different ExportReportProcess
            // overload handles these typed column descriptors.
            string filePath = new ReportHelper().ExportReportProcess(headerNames, reportName, dataCollection, null, count);

            if (!string.IsNullOrEmpty(filePath))
            {
                msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                return filePath;
            }
            return string.Empty;
        }

        /// <summary>
        /// Checks for data before touching the grid: a null or empty dataCollection only shows a No
        /// Data Found message and returns string.Empty. Columns that are not
        /// ReportDataGridTextColumnNew are skipped rather than cast. footerDataCollection is passed
        /// to the export alongside the rows.
        /// </summary>
        public string ExportReportWithSummaryForListingReport(DataGrid dgReport, IEnumerable<object> dataCollection, IEnumerable<object> footerDataCollection, string reportName)
        {
            // Count() walks the whole sequence only to test whether it has any items.
            if (dataCollection != null && dataCollection.Count() > 0)
            {
                List<ExportColumnsData> headerNames = new List<ExportColumnsData>();
                foreach (DataGridColumn dgColumn in dgReport.Columns)
                {
                    // A type test instead of a typed foreach lets template columns or other column
                    // kinds sit in the grid without breaking the export.
                    if (dgColumn is ReportDataGridTextColumnNew)
                    {
                        ReportDataGridTextColumnNew dgc = dgColumn as ReportDataGridTextColumnNew;
                        if (dgc.Visibility == Visibility.Visible)
                        {
                            Binding b1 = dgc.Binding as Binding;
                            ExportColumnsData exportColumnsData = new ExportColumnsData();
                            StackPanel TemplateHeaderText = dgc.Header as StackPanel;
                            TextBlock tb = TemplateHeaderText.FindName("HeaderTitle") as TextBlock;
                            exportColumnsData.DesignName = tb.Text;
                            exportColumnsData.BindingPath = b1.Path.Path;
                            exportColumnsData.DataType = dgc.DataType;
                            headerNames.Add(exportColumnsData);
                        }
                    }
                }
                string filePath = new ReportHelper().ExportReportProcess(headerNames, reportName, dataCollection, footerDataCollection);

                // An empty path shows no message here; the method falls through to return
                // string.Empty.
                if (!string.IsNullOrEmpty(filePath))
                {
                    msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                    return filePath;
                }                
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Variant for grids built from EntryDataGridTextColumn, whose plain Header becomes the
        /// title through ToString instead of being read from a HeaderTitle TextBlock. Every column
        /// must be of that type, because the foreach casts each one.
        /// </summary>
        public string ExportReportWithSummaryForStaticReports(DataGrid dgReport, IEnumerable<object> dataCollection, IEnumerable<object> footerDataCollection, string reportName)
        {
            if (dataCollection != null && dataCollection.Count() > 0)
            {
                List<ExportColumnsData> headerNames = new List<ExportColumnsData>();
                foreach (EntryDataGridTextColumn dgc in dgReport.Columns)
                {
                    if (dgc.Visibility == Visibility.Visible)
                    {
                        Binding b1 = dgc.Binding as Binding;
                        ExportColumnsData exportColumnsData = new ExportColumnsData();
                        exportColumnsData.DesignName = dgc.Header.ToString();
                        exportColumnsData.BindingPath = b1.Path.Path;
                        exportColumnsData.DataType = dgc.DataType;
                        headerNames.Add(exportColumnsData);
                    }
                }

                string filePath = new ReportHelper().ExportReportProcess(headerNames, reportName, dataCollection, footerDataCollection);

                if (!string.IsNullOrEmpty(filePath))
                {
                    msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                    return filePath;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Frames the visible report columns with two columns that have no binding path, a leading
        /// Sr column and a trailing Remarks column, both typed Text. Columns bound to Date or
        /// ProductCategory.Name are dropped. For example, visible columns bound to Date, Qty,
        /// ProductCategory.Name and Amount export as Sr, Qty, Amount, Remarks. The list goes to
        /// ExportDayWiseReportProcess together with isProtect.
        /// </summary>
        public string ExportDayWiseReportWithSummaryForListingReport(DataGrid dgReport, IEnumerable<object> dataCollection, IEnumerable<object> footerDataCollection, string reportName, bool isProtect)
        {
            if (dataCollection != null && dataCollection.Count() > 0)
            {
                List<ExportColumnsData> headerNames = new List<ExportColumnsData>();
                // Added before the grid loop so that Sr is always the first column. It carries no
                // BindingPath.
                ExportColumnsData exportColumnsDataSr = new ExportColumnsData();
                exportColumnsDataSr.DesignName = "Sr";
                exportColumnsDataSr.DataType = "Text";
                headerNames.Add(exportColumnsDataSr);
                foreach (DataGridColumn dgColumn in dgReport.Columns)
                {
                    if (dgColumn is ReportDataGridTextColumnNew)
                    {
                        ReportDataGridTextColumnNew dgc = dgColumn as ReportDataGridTextColumnNew;
                        if (dgc.Visibility == Visibility.Visible)
                        {
                            Binding b1 = dgc.Binding as Binding;
                            ExportColumnsData exportColumnsData = new ExportColumnsData();
                            StackPanel TemplateHeaderText = dgc.Header as StackPanel;
                            TextBlock tb = TemplateHeaderText.FindName("HeaderTitle") as TextBlock;
                            // The filter compares binding paths, not titles, so renaming a header
                            // does not change which columns are dropped.
                            if (b1.Path.Path != "Date" && b1.Path.Path != "ProductCategory.Name")
                            {
                                exportColumnsData.DesignName = tb.Text;
                                exportColumnsData.BindingPath = b1.Path.Path;
                                exportColumnsData.DataType = dgc.DataType;
                                headerNames.Add(exportColumnsData);
                            }
                        }
                    }
                }
                // Appended after the loop, so Remarks is the last column whatever the grid
                // contains.
                ExportColumnsData exportColumnsDataRemarks = new ExportColumnsData();
                exportColumnsDataRemarks.DesignName = "Remarks";
                exportColumnsDataRemarks.DataType = "Text";
                headerNames.Add(exportColumnsDataRemarks);

                string filePath = new ReportHelper().ExportDayWiseReportProcess(headerNames, reportName, dataCollection, footerDataCollection, isProtect);

                if (!string.IsNullOrEmpty(filePath))
                {
                    msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                    return filePath;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Like the summary export, except that a ReportDataGridTextColumnNew whose header is not a
        /// StackPanel is skipped instead of being read. headerData and spOptions are forwarded to
        /// the ExportReportProcess overload that accepts them.
        /// </summary>
        public string ExportReportWithHeaderandSummaryForListingReport(DataGrid dgReport, IEnumerable<object> dataCollection, IEnumerable<object> footerDataCollection, string reportName, object headerData, StackPanel spOptions)
        {
            if (dataCollection != null && dataCollection.Count() > 0)
            {
                List<ExportColumnsData> headerNames = new List<ExportColumnsData>();
                foreach (DataGridColumn dgColumn in dgReport.Columns)
                {
                    if (dgColumn is ReportDataGridTextColumnNew)
                    {
                        ReportDataGridTextColumnNew dgc = dgColumn as ReportDataGridTextColumnNew;
                        if (dgc.Visibility == Visibility.Visible)
                        {
                            Binding b1 = dgc.Binding as Binding;
                            ExportColumnsData exportColumnsData = new ExportColumnsData();
                            StackPanel TemplateHeaderText = dgc.Header as StackPanel;
                            if (TemplateHeaderText != null)
                            {
                                TextBlock tb = TemplateHeaderText.FindName("HeaderTitle") as TextBlock;
                                exportColumnsData.DesignName = tb.Text;
                                exportColumnsData.BindingPath = b1.Path.Path;
                                exportColumnsData.DataType = dgc.DataType;
                                headerNames.Add(exportColumnsData);
                            }
                        }
                    }
                }
                string filePath = new ReportHelper().ExportReportProcess(headerNames, reportName, dataCollection, footerDataCollection, headerData, spOptions);

                if (!string.IsNullOrEmpty(filePath))
                {
                    msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                    return filePath;
                }  
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Exports a column list built by the caller instead of reading a grid, into the sheet
        /// named by sheetName, through ExportReportProcessStatements. Unlike the other methods, it
        /// shows no success message; it announces only the No Data Found case.
        /// </summary>
        public string ExportReportWithHeaderandRowBoldForStatementReport(List<ExportColumnsData> columnsDataMembersList, IEnumerable<object> dataCollection, IEnumerable<object> footerDataCollection, string reportName, string sheetName, object headerData, StackPanel spOptions)
        {
            if (dataCollection != null && dataCollection.Count() > 0)
            {
                string filePath = new ReportHelper().ExportReportProcessStatements(columnsDataMembersList, reportName, sheetName, dataCollection, footerDataCollection, headerData, spOptions);

                if (!string.IsNullOrEmpty(filePath))
                {
                    return filePath;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }

        /// <summary>
        /// Splits the grid into two column lists for ExportReportProcessForBranchWiseTrialBalance.
        /// headerNames holds the visible ReportDataGridTextColumnNew columns. It also holds, for
        /// each visible EntryDataGridTemplateColumn, the first header label's text as a column
        /// without a binding path. headerNamesDynamic holds one entry for each bound label in each
        /// template column's cell template, titled from the label at the matching position in that
        /// column's header.
        /// </summary>
        public string ExportReportWithHeaderandSummaryForListingReportForBranchWiseTrialBalance(DataGrid dgReport, IEnumerable<object> dataCollection, IEnumerable<object> footerDataCollection, string reportName, object headerData, StackPanel spOptions,int menuItemId)
        {
            if (dataCollection != null && dataCollection.Count() > 0)
            {
                List<ExportColumnsData> headerNames = new List<ExportColumnsData>();
                List<ExportColumnsData> headerNamesDynamic = new List<ExportColumnsData>();
                foreach (DataGridColumn dgColumn in dgReport.Columns)
                {
                    // RightHeaderData is recreated for every column, so cell labels are matched
                    // only against header labels of the same template column.
                    List<ExportColumnsData> RightHeaderData = new List<ExportColumnsData>();
                    if (dgColumn is ReportDataGridTextColumnNew)
                    {
                        ReportDataGridTextColumnNew dgc = dgColumn as ReportDataGridTextColumnNew;
                        if (dgc.Visibility == Visibility.Visible)
                        {
                            Binding b1 = dgc.Binding as Binding;
                            ExportColumnsData exportColumnsData = new ExportColumnsData();
                            StackPanel TemplateHeaderText = dgc.Header as StackPanel;
                            if (TemplateHeaderText != null)
                            {
                                TextBlock tb = TemplateHeaderText.FindName("HeaderTitle") as TextBlock;
                                exportColumnsData.DesignName = tb.Text;
                                exportColumnsData.BindingPath = b1.Path.Path;
                                exportColumnsData.DataType = dgc.DataType;
                                headerNames.Add(exportColumnsData);
                            }
                        }
                    }
                    else if (dgColumn is EntryDataGridTemplateColumn)
                    {

                        EntryDataGridTemplateColumn dgct = dgColumn as EntryDataGridTemplateColumn;
                        if (dgct.Visibility == Visibility.Visible)
                        {
                            if (dgct.Header != null)
                            {
                                UIElement element = dgct.Header as UIElement;
                                if (element is Grid)
                                {
                                    Grid t1 = element as Grid;
                                    if (t1 != null)
                                    {
                                        if (t1.Children != null && t1.Children.Count > 0)
                                        {
                                            // Only the header grid's first child is taken as the
                                            // group title for headerNames, and only when it is a
                                            // CustomReportLable. A plain Label in that position is
                                            // ignored.
                                            UIElement ui = t1.Children[0];
                                            if (ui != null && ui is Label)
                                            {
                                                CustomReportLable lbl = ui as CustomReportLable;
                                                if (lbl != null)
                                                {
                                                    string headerTitle = lbl.Content.ToString();
                                                    ExportColumnsData columnsData = new ExportColumnsData();
                                                    columnsData.DesignName = headerTitle;
                                                    columnsData.BindingPath = string.Empty;
                                                    columnsData.DataType = lbl.DataType;
                                                    headerNames.Add(columnsData);
                                                }
                                            }
                                        }

                                        // i counts every child of the header grid, labels or not,
                                        // so ElementNo is the child's position in the grid. For a
                                        // header with children [Branch A, Debit, Credit], the
                                        // entries get ElementNo 0, 1 and 2.
                                        int i = 0;
                                        foreach (UIElement ui1 in t1.Children)
                                        {
                                            if (ui1 != null && ui1 is Label)
                                            {
                                                CustomReportLable lbl1 = ui1 as CustomReportLable;
                                                if (lbl1 != null)
                                                {
                                                    string headerTitle = lbl1.Content.ToString();
                                                    ExportColumnsData columnsData = new ExportColumnsData();
                                                    columnsData.DesignName = headerTitle;
                                                    columnsData.ElementNo = i;
                                                    columnsData.BindingPath = string.Empty;
                                                    columnsData.DataType = lbl1.DataType;
                                                    RightHeaderData.Add(columnsData);
                                                }
                                            }
                                            i++;
                                        }
                                    }
                                }
                            }

                            if (dgct.CellTemplate != null)
                            {
                                // LoadContent builds a new copy of the cell template's element
                                // tree. Only the bindings and DataType of its labels are read; no
                                // row's displayed cells are examined.
                                UIElement element = dgct.CellTemplate.LoadContent() as UIElement;
                                if (element is Grid)
                                {
                                    Grid t1 = element as Grid;
                                    if (t1 != null)
                                    {
                                        int elementNo = 0;
                                        foreach (UIElement ui in t1.Children)
                                        {
                                            if (ui != null && ui is CustomReportLable)
                                            {
                                                CustomReportLable lbl = ui as CustomReportLable;
                                                if (lbl != null)
                                                {
                                                    ExportColumnsData columnsData = new ExportColumnsData();
                                                    // The data member is taken from the binding on the
                                                    // label's Content. A label without such a binding
                                                    // keeps a null BindingPath and is not added below.
                                                    var be = lbl.GetBindingExpression(Label.ContentProperty);
                                                    if (be != null)
                                                    {
                                                        // elementNo is raised before matching, and only for
                                                        // bound labels. With two or more children, the first
                                                        // bound cell label therefore matches header position
                                                        // 1, position 0 being the group title. In the
                                                        // example, cell labels bound to the debit and credit
                                                        // values get elementNo 1 and 2 and take the titles
                                                        // Debit and Credit. A template grid with a single
                                                        // child keeps elementNo 0.
                                                        if (t1.Children.Count > 1)
                                                            elementNo = elementNo + 1;
                                                        columnsData.BindingPath = be.ParentBinding.Path.Path;
                                                        // A cell label whose elementNo has no header entry
                                                        // keeps a null DesignName, but it is still exported
                                                        // if it has a binding path.
                                                        foreach (ExportColumnsData col in RightHeaderData)
                                                        {
                                                            if (col.ElementNo == elementNo)
                                                            {
                                                                columnsData.DesignName = col.DesignName;
                                                            }
                                                        }
                                                    }
                                                    columnsData.DataType = lbl.DataType;
                                                    if (!string.IsNullOrEmpty(columnsData.BindingPath))
                                                        headerNamesDynamic.Add(columnsData);
                                                }
                                            }

                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                
                // headerNames goes in as the first list argument and headerNamesDynamic as the
                // second.
                string filePath = new ReportHelper().ExportReportProcessForBranchWiseTrialBalance(headerNames, headerNamesDynamic, reportName, dataCollection, footerDataCollection, headerData, spOptions, menuItemId);

                if (!string.IsNullOrEmpty(filePath))
                {
                    msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                    return filePath;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }

        /// <summary>
        /// DevExpress version of the branch-wise trial balance export. It builds headerNames from
        /// the grid's text columns and headerNamesDynamic from its bands, then sends both to
        /// ExportReportProcessForBranchWiseTrialBalance. A null or empty dataCollection returns
        /// string.Empty with no message. A grid that yields no visible rows shows No Data Found.
        /// </summary>
        public string ExportReportWithHeaderandSummaryForListingReportForBranchWiseTrialBalanceNew(DevExpDynamicReportGridControl dynamicReport, IEnumerable<object> dataCollection, IEnumerable<object> footerDataCollection, string reportName, object headerData, StackPanel spOptions, int menuItemId)
        {
            if (dataCollection != null && dataCollection.Count() > 0)
            {
                List<ExportColumnsData> headerNames = new List<ExportColumnsData>();

                List<object> listObj = new List<object>();
                // GetRow is called for each index from 0 to VisibleRowCount - 1, and null results
                // are left out. listObj is used only to decide whether there is anything to
                // export.
                for (int j = 0; j < dynamicReport.dgReport.VisibleRowCount; j++)
                {
                    object row1 = dynamicReport.dgReport.GetRow(j);
                    if (row1 != null)
                    {
                        listObj.Add(dynamicReport.dgReport.GetRow(j));
                    }
                }
                if (footerDataCollection != null && footerDataCollection.Count() > 0)
                {
                    foreach (object obj in footerDataCollection)
                    {
                        break;
                    }
                }

                if (listObj != null && listObj.Count > 0)
                {
                    List<ExportColumnsData> headerNamesDynamic = new List<ExportColumnsData>();
                    // Every column must be a DevExpGridTextColumn, because the foreach casts each
                    // one. Unlike the DataGrid methods, hidden columns are not filtered out here.
                    foreach (DevExpGridTextColumn column in dynamicReport.dgReport.Columns)
                    {
                        if (column != null)
                        {
                            DevExpGridTextColumn h = column as DevExpGridTextColumn;
                            if (h != null)
                            {
                                Binding b = h.Binding as Binding;
                                if (b != null)
                                {
                                    ExportColumnsData cd = new ExportColumnsData();
                                    cd.DesignName = h.Header.ToString();
                                    string bp = b.Path.Path;
                                    // Removes the RowData.Row. prefix from the binding path, so
                                    // RowData.Row.Amount becomes Amount before it is stored as
                                    // BindingPath.
                                    bp = bp.Replace("RowData.Row.", string.Empty);
                                    cd.BindingPath = bp;
                                    cd.DataType = h.DataType;
                                    headerNames.Add(cd);
                                }
                            }
                        }
                    }
                    // Bands become the other list. The first band is always titled Account
                    // whatever its header, and later bands use their header text; a null header
                    // leaves DesignName unset. For example, bands with headers [x, Branch A,
                    // Branch B] give Account, Branch A, Branch B.
                    int cnt = 0;
                    foreach (DevExpress.Xpf.Grid.GridControlBand band in dynamicReport.tableView1.Grid.Bands)
                    {
                        ExportColumnsData rcd = new ExportColumnsData();
                        if(cnt==0)
                            rcd.DesignName = "Account";
                        else
                        {
                            if (band.Header != null) rcd.DesignName = band.Header.ToString();
                        }
                        headerNamesDynamic.Add(rcd);
                        cnt++;
                    }


                    // The band list is passed as the first list argument and the column list as
                    // the second. This is the reverse of the DataGrid-based method above, which
                    // passes fixed columns first.
                    string filePath = new ReportHelper().ExportReportProcessForBranchWiseTrialBalance(headerNamesDynamic, headerNames, reportName, dataCollection, footerDataCollection, headerData, spOptions, menuItemId);

                    if (!string.IsNullOrEmpty(filePath))
                    {
                        msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                        return filePath;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "No Data Found to Export.");
                }
                
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the same column and band lists as the DevExpress trial balance export, but calls
        /// ExportReportProcessForDefaultorsReport and also passes it the grid control itself. Empty
        /// input is handled the same way: no message for a null or empty dataCollection, and No
        /// Data Found when the grid yields no visible rows.
        /// </summary>
        public string ExportReportWithHeaderandSummaryForListingReportForDefaultorsReport(DevExpDynamicReportGridControl dynamicReport, IEnumerable<object> dataCollection, IEnumerable<object> footerDataCollection, string reportName, object headerData, StackPanel spOptions, int menuItemId)
        {
            if (dataCollection != null && dataCollection.Count() > 0)
            {
                List<ExportColumnsData> headerNames = new List<ExportColumnsData>();

                List<object> listObj = new List<object>();
                for (int j = 0; j < dynamicReport.dgReport.VisibleRowCount; j++)
                {
                    object row1 = dynamicReport.dgReport.GetRow(j);
                    if (row1 != null)
                    {
                        listObj.Add(dynamicReport.dgReport.GetRow(j));
                    }
                }
                if (footerDataCollection != null && footerDataCollection.Count() > 0)
                {
                    foreach (object obj in footerDataCollection)
                    {
                        break;
                    }
                }

                if (listObj != null && listObj.Count > 0)
                {
                    List<ExportColumnsData> headerNamesDynamic = new List<ExportColumnsData>();
                    foreach (DevExpGridTextColumn column in dynamicReport.dgReport.Columns)
                    {
                        if (column != null)
                        {
                            DevExpGridTextColumn h = column as DevExpGridTextColumn;
                            if (h != null)
                            {
                                Binding b = h.Binding as Binding;
                                if (b != null)
                                {
                                    ExportColumnsData cd = new ExportColumnsData();
                                    cd.DesignName = h.Header.ToString();
                                    string bp = b.Path.Path;
                                    // The same RowData.Row. prefix removal as in the trial balance
                                    // export.
                                    bp = bp.Replace("RowData.Row.", string.Empty);
                                    cd.BindingPath = bp;
                                    cd.DataType = h.DataType;
                                    headerNames.Add(cd);
                                }
                            }
                        }
                    }
                    int cnt = 0;
                    foreach (DevExpress.Xpf.Grid.GridControlBand band in dynamicReport.tableView1.Grid.Bands)
                    {
                        ExportColumnsData rcd = new ExportColumnsData();
                        // As in the trial balance export, the first band's title is forced to
                        // Account.
                        if (cnt == 0)
                            rcd.DesignName = "Account";
                        else
                        {
                            if (band.Header != null) rcd.DesignName = band.Header.ToString();
                        }
                        headerNamesDynamic.Add(rcd);
                        cnt++;
                    }


                    string filePath = new ReportHelper().ExportReportProcessForDefaultorsReport(dynamicReport, headerNamesDynamic, headerNames, reportName, dataCollection, footerDataCollection, headerData, spOptions, menuItemId);

                    if (!string.IsNullOrEmpty(filePath))
                    {
                        msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                        return filePath;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "No Data Found to Export.");
                }

            }
            return string.Empty;
        }

        /// <summary>
        /// Listing export that also forwards headerOptionsList and exportedFilePath to
        /// ExportReportProcessNew. For a few named reports, it puts an RNo column, bound to RNo and
        /// typed Int, in front of the grid's columns. It also suppresses the success message for
        /// returned paths containing ER1 or ER6.
        /// </summary>
        public string ExportReportWithHeaderandSummaryForListingReportNew(DataGrid dgReport, IEnumerable<object> dataCollection, IEnumerable<object> footerDataCollection, string reportName, object headerData, StackPanel spOptions, List<string> headerOptionsList, string exportedFilePath)
        {
            if (dataCollection != null && dataCollection.Count() > 0)
            {
                List<ExportColumnsData> headerNames = new List<ExportColumnsData>();
                // Contains is a case-sensitive substring test, so any reportName that includes one
                // of these titles, such as one with extra text after FORM ER1 Report, also gets
                // the RNo column.
                if (reportName.Contains("Personal Ledger Account Report") || reportName.Contains("FORM ER1 Report") || reportName.Contains("FORM ER6 Report") || reportName.Contains("Jobwork Annexure IV Report") || reportName.Contains("Jobwork Annexure V Report"))
                {
                    // Added before the grid loop so that RNo becomes the first exported column.
                    ExportColumnsData exportColumnsDataR = new ExportColumnsData();
                    exportColumnsDataR.DesignName = "RNo";
                    exportColumnsDataR.BindingPath = "RNo";
                    exportColumnsDataR.DataType = "Int";
                    headerNames.Add(exportColumnsDataR);
                }
                foreach (DataGridColumn dgColumn in dgReport.Columns)
                {
                    if (dgColumn is ReportDataGridTextColumnNew)
                    {
                        ReportDataGridTextColumnNew dgc = dgColumn as ReportDataGridTextColumnNew;
                        if (dgc.Visibility == Visibility.Visible)
                        {
                            Binding b1 = dgc.Binding as Binding;
                            ExportColumnsData exportColumnsData = new ExportColumnsData();
                            StackPanel TemplateHeaderText = dgc.Header as StackPanel;
                            if (TemplateHeaderText != null)
                            {
                                TextBlock tb = TemplateHeaderText.FindName("HeaderTitle") as TextBlock;
                                exportColumnsData.DesignName = tb.Text;
                                exportColumnsData.BindingPath = b1.Path.Path;
                                exportColumnsData.DataType = dgc.DataType;
                                headerNames.Add(exportColumnsData);
                            }
                        }
                    }
                }
                string filePath = new ReportHelper().ExportReportProcessNew(headerNames, reportName, dataCollection, footerDataCollection, headerData, spOptions, headerOptionsList, exportedFilePath);

                if (!string.IsNullOrEmpty(filePath))
                {
                    // The test looks at the returned path text, so a path containing ER6 or ER1
                    // anywhere, including in a folder name, skips the message. The path is still
                    // returned.
                    if (filePath.Contains("ER6") || filePath.Contains("ER1"))
                    { }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                    }
                    return filePath;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }

    }

}
