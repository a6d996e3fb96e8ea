/*
 * Shows a list of report rows in a DevExpress pivot grid whose fields come from column XML, and
 * lets the user save the layout, export it to Excel or print it. The constructor loads the saved
 * configuration for the menu item if there is one, and otherwise falls back to the XML it was
 * given. AddPivotGridFields maps each column's PivotType code to a pivot area. On save, the area
 * each field is in at that moment is written back per column through a stored procedure.
 */
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PivotGrid;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for DevExpressPivotGrid.xaml
    /// </summary>
    public partial class DevExpressPivotGridControl
    {
        private int _menuItemId;
        private LandevelMenuItemData _fmData;
        private DataConnHelper dch;
        private ConfigurationHelper ch;
        XElement configColumnsListXEle;
        TrailVersionHelper tvh = new TrailVersionHelper();
        /// <summary>
        /// The column XML passed to the constructor; btnSave_Click iterates this, not the loaded
        /// saved configuration, so the set and order of saved columns always follow the caller's
        /// XML.
        /// </summary>
        XElement saveXdata;
        private MSGHelper msh;
        /// <summary>
        /// Copied into the saved ReportConfiguration element's ApplyAll attribute; it is documented
        /// as 0 or 1.
        /// </summary>
        int applyAll=0;

        /// <summary>
        /// Devexpress Pivot Control
        /// </summary>
        /// <param name="fmData"></param>
        /// <param name="xdata"> Dynamically Creating Columns</param>
        /// <param name="list"> Adding Object</param>
        /// <param name="ApplyAll"> Apply for all (0 or 1)</param>
        public DevExpressPivotGridControl(LandevelMenuItemData fmData, XElement xdata, IEnumerable<object> list, int ApplyAll)
        {
            // Must run first so pivotGridControl1 exists before fields are added and the data
            // source is set.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            // Fields are created before the data source is assigned, so the grid binds the list
            // against an already defined field set.
            PivotConfiguration(xdata);
            pivotGridControl1.DataSource = list;
            saveXdata = xdata;
            applyAll = ApplyAll;
        }

        // The report screens hand their summary row too; the pivot shows the body list alone.
        public DevExpressPivotGridControl(LandevelMenuItemData fmData, XElement xdata, IEnumerable<object> list, int ApplyAll, object summaryData)
            : this(fmData, xdata, list, ApplyAll)
        {
        }

        /// <summary>
        /// Dynamically creating PivotGrid Fields
        /// </summary>
        /// <param name="xdata"></param>
        internal void AddPivotGridFields(List<XElement> xdata)
        {    
            // Binding, Caption, DataType, Width, IsHidden and Total are read with .Value directly,
            // so a column lacking any of them throws NullReferenceException; flags must be numeric
            // strings ("1" becomes true, "0" false) or Convert.ToInt32 throws FormatException.
            foreach (XElement xel in xdata)
            {
                    DevExpPivotGridField grpField = new DevExpPivotGridField();
                    grpField.data.ColumnName = xel.Attribute("Binding").Value;
                    grpField.data.BindingMember = xel.Attribute("Binding").Value;
                    grpField.data.Caption = xel.Attribute("Caption").Value;

                    if (xel.Attribute("Caption").Value == null)
                    {
                        grpField.Caption = xel.Attribute("ColumnName").Value;
                    }
                    else
                    {
                        grpField.Caption = xel.Attribute("Caption").Value;
                    }
                    grpField.data.DataType = xel.Attribute("DataType").Value;
                    grpField.data.Width = Convert.ToInt32(xel.Attribute("Width").Value);
                    grpField.data.IsHidden = Convert.ToBoolean(Convert.ToInt32(xel.Attribute("IsHidden").Value));
                    grpField.data.Total = Convert.ToBoolean(Convert.ToInt32(xel.Attribute("Total").Value));

                    // These four summary flags are optional and stay at the field data's default
                    // when absent.
                    if (xel.Attribute("GroupSum") != null)
                        grpField.data.GroupSum = Convert.ToBoolean(Convert.ToInt32(xel.Attribute("GroupSum").Value));
                    if (xel.Attribute("GroupCount") != null)
                        grpField.data.GroupCount = Convert.ToBoolean(Convert.ToInt32(xel.Attribute("GroupCount").Value));
                    if (xel.Attribute("TotalSum") != null)
                        grpField.data.TotalSum = Convert.ToBoolean(Convert.ToInt32(xel.Attribute("TotalSum").Value));
                    if (xel.Attribute("TotalCount") != null)
                        grpField.data.TotalCount = Convert.ToBoolean(Convert.ToInt32(xel.Attribute("TotalCount").Value));

                   // Columns without a PivotType attribute are skipped entirely and never reach
                   // the grid.
                   if (xel.Attribute("PivotType") != null)
                   {
                       // PivotType codes map to areas: 2, 8 and 9 go to the filter area, 0 to
                       // rows, 1 to columns and 3 to data; a visible column with any other code
                       // gets no FieldName or Area here but is still added below.
                       if ((xel.Attribute("PivotType").Value == "2" || xel.Attribute("PivotType").Value == "9" || xel.Attribute("PivotType").Value == "8") && xel.Attribute("IsHidden").Value != "1")
                       {
                           grpField.FieldName = xel.Attribute("Binding").Value;
                           grpField.Area = FieldArea.FilterArea;

                           if (xel.Attribute("DataType").Value == "Qty")
                           {
                               // Builds a standard .NET numeric format from the session setting,
                               // e.g. 3 quantity decimals gives "N3", so 1234.5 shows as
                               // 1,234.500.
                               grpField.CellFormat = "N" + LoginUserSession._qtyDecimalPlaces.ToString();
                           }
                           else if (xel.Attribute("DataType").Value == "Amount")
                           {
                               grpField.CellFormat = LoginUserSession._amountFormat.ToString();
                               grpField.CellFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                           }
                           else if (xel.Attribute("DataType").Value == "Rate")
                           {
                               grpField.CellFormat = "N" + LoginUserSession._rateDecimalPlaces.ToString();
                           }
                       }
                       else if (xel.Attribute("PivotType").Value == "0" && xel.Attribute("IsHidden").Value != "1")
                       {
                           grpField.FieldName = xel.Attribute("Binding").Value;
                           grpField.Area = FieldArea.RowArea;
                       }
                       else if (xel.Attribute("PivotType").Value == "1" && xel.Attribute("IsHidden").Value != "1")
                       {
                           grpField.FieldName = xel.Attribute("Binding").Value;
                           grpField.Area = FieldArea.ColumnArea;
                       }
                       else if (xel.Attribute("PivotType").Value == "3" && xel.Attribute("IsHidden").Value != "1")
                       {
                           grpField.FieldName = xel.Attribute("Binding").Value;
                           grpField.Area = FieldArea.DataArea;

                           // Data-area fields use the same DataType-to-format rules as filter
                           // fields, so totals carry the session's decimal places.
                           if (xel.Attribute("DataType").Value == "Qty")
                           {
                               grpField.CellFormat = "N" + LoginUserSession._qtyDecimalPlaces.ToString();
                           }
                           else if (xel.Attribute("DataType").Value == "Amount")
                           {
                               grpField.CellFormat = LoginUserSession._amountFormat.ToString();
                               grpField.CellFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                           }
                           else if (xel.Attribute("DataType").Value == "Rate")
                           {
                               grpField.CellFormat = "N" + LoginUserSession._rateDecimalPlaces.ToString();
                           }
                       }

                       // Columns with IsHidden "1" are configured but never added to the grid, so
                       // they cannot be dragged into an area by the user.
                       if (xel.Attribute("IsHidden").Value != "1")
                       {
                           pivotGridControl1.Fields.Add(grpField);
                       }
                           // Records the assigned area as the FieldArea enum's integer value in
                           // the field data.
                           grpField.data.PivotType = Convert.ToInt32(grpField.Area);
                    }
            }
        }

        /// <summary>
        /// Save Button CLick for saving or updating Pivot Columns Data in ConfigColumns Table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Root element identifying whose layout this is: the menu item, the logged-in user's
            // role and the ApplyAll flag.
            XElement configXml = new XElement("ReportConfiguration",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("UserRoleId", LoginUserSession._userRoleId),
            new XAttribute("ApplyAll", applyAll));

            int rowno = 0;
            XElement xele = new XElement("StandardColumns");
            foreach (XElement xel in saveXdata.Elements())
            {
                
                // Each column's area starts as RowArea and is then replaced by either the matching
                // grid field's area or FilterArea.
                FieldArea fieldArea = FieldArea.RowArea;
                if (xel != null)
                {
                    // Matches by FieldName, which AddPivotGridFields sets from Binding; the area
                    // read here is the current one, so fields the user dragged to another area are
                    // saved in their new place.
                    List<PivotGridField> itemlist = pivotGridControl1.Fields.Where(x => x.FieldName.Equals(xel.Attribute("Binding").Value)).ToList();
                    if (itemlist != null && itemlist.Count > 0)
                    {
                        fieldArea = itemlist[0].Area;
                    }
                    else
                    {
                        // Columns with no grid field, such as hidden ones, are saved as
                        // FilterArea.
                        fieldArea = FieldArea.FilterArea;
                    }
                }
                   // GroupSum, GroupCount, TotalSum and TotalCount are optional, as in
                   // AddPivotGridFields; a missing one is simply left out of the saved column.
                   XElement columnEle = new XElement("Column",
                        new XAttribute("RNo", rowno),
                        new XAttribute("Binding", xel.Attribute("Binding").Value),
                        new XAttribute("ColumnName", xel.Attribute("ColumnName").Value),
                        new XAttribute("Caption", xel.Attribute("Caption").Value),
                        new XAttribute("DataType", xel.Attribute("DataType").Value),
                        new XAttribute("Width", xel.Attribute("Width").Value),
                        new XAttribute("IsHidden", xel.Attribute("IsHidden").Value),
                        new XAttribute("Total", xel.Attribute("Total").Value),
                        xel.Attribute("GroupSum"),
                        xel.Attribute("GroupCount"),
                        xel.Attribute("TotalSum"),
                        xel.Attribute("TotalCount"),
                        new XAttribute("PivotType", Convert.ToInt32(fieldArea)));
                        // RNo numbers the saved columns 0, 1, 2 … in the order of the
                        // constructor's XML.
                        xele.Add(columnEle);
                        rowno = rowno + 1;
                    
            }
            configXml.Add(xele);
            // Sends the whole configuration in one call under the SAVE transaction type; the
            // stored procedure decides between insert and update.
            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.usp_SaveorUpdateReportConfiguration.ToString(), configXml, TalleTor.LandevelEnums.TransType.SAVE.ToString());

            // A null or empty result is treated as success; any other result shows no message.
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Info, "Pivot Configuration saved successfully.");
            }
        }

        /// <summary>
        /// Method for Pivot Configuration Saved columns
        /// </summary>
        /// <param name="xdata"></param>
        private void PivotConfiguration(XElement xdata)
        {
            // The saved configuration for this menu item, when present, takes precedence over the
            // caller's XML.
            XElement menuConfigData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
                if (menuConfigData != null && menuConfigData.HasElements)
                {
                    foreach (XElement xel in menuConfigData.Elements())
                    {
                        // Only a StandardColumns child produces fields; if the configuration has
                        // elements but none named StandardColumns, the grid ends up with no fields
                        // at all.
                        if (xel.Name.ToString().Equals("StandardColumns"))
                        {
                            XElement configColumnsXEle = menuConfigData.Element("StandardColumns");
                            // Kept in a field alongside the local, but nothing else in this code
                            // reads it.
                            configColumnsListXEle = configColumnsXEle;
                            if (configColumnsXEle != null && configColumnsXEle.HasElements)
                            {
                                AddPivotGridFields(configColumnsXEle.Elements().ToList());
                            }
                        }
                    }

                }
                else
                {
                    // No saved configuration, or an empty one, so the caller's column XML defines
                    // the grid.
                    AddPivotGridFields(xdata.Elements().ToList());
                }
            

        }

        /// <summary>
        /// Export to Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            // Each export goes to a new time-stamped file inside the application's
            // PivotExportFiles folder.
            string strPath = FilePath(_fmData.MenuItemName);
            // TextExportMode.Text writes cells as their formatted display text (using the N
            // formats set above) rather than raw values.
            pivotGridControl1.ExportToXls(strPath, new DevExpress.XtraPrinting.XlsExportOptions() { TextExportMode = DevExpress.XtraPrinting.TextExportMode.Text });
          
               msh.MessageBox(MessageType.Info, "Exported Sucessfully");
           
           
        }

        /// <summary>
        /// Print Pivot Preview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passing this control as the owner ties the preview window to it.
                pivotGridControl1.ShowPrintPreview(this);
            }
            catch
            {
                pivotGridControl1.ShowPrintPreview(this);
            }
        }

        /// <summary>
        /// for file path
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public string FilePath(string reportName)
        {

            // BaseDirectory normally ends with a separator, so the folder sits directly under the
            // application directory.
            string strPath = AppDomain.CurrentDomain.BaseDirectory + "PivotExportFiles";
            DirectoryInfo dir = new DirectoryInfo(strPath);
            string fileAttachPath = strPath + @"\";
            // The name appends day-month-year and (hour.minute.second) without zero padding, so
            // day 5 appears as "5"; two exports of the same report within one second get the same
            // path.
            string fileName = reportName + DateTime.Now.Date.Day.ToString() + "-" + DateTime.Now.Date.Month.ToString() + "-" + DateTime.Now.Date.Year.ToString() + "(" + DateTime.Now.Hour.ToString() +
                              "." + DateTime.Now.Minute.ToString() + "." + DateTime.Now.Second.ToString() + ")" + ".xls";
            string path = fileAttachPath + fileName;
            // Creates the folder on first use so the export call has somewhere to write; the path
            // is returned either way.
            if (!dir.Exists)
                dir.Create();
            return path;
        }
    }
}
