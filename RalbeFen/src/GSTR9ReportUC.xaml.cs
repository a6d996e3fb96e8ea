/*
 * A WPF user control collects a date range and a set of branches, then opens the Excel workbook
 * that the path helper finds for "GSTR9.xlsx" and saves a timestamped copy into an ExportFiles
 * folder under the application base directory. Branch choices come from a checkbox combo whose
 * list holds an "All" entry followed by the user's branches, and BranchesXELement turns the ticked
 * entries into a Branches XML element. GetReportXElemnt builds a ReportData XML element from the
 * bound dates, a fixed set of menu item ids and that branch element. After a successful save the
 * form is reset, and the Excel COM objects are released whether or not the export failed.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class GSTR9ReportUC : UserControl
    {
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Bound as the DataContext of spOptions, so the date fields edit this object;
        /// ClearReportData swaps in a new instance and rebinds it.
        /// </summary>
        GSTR3BReportData reportData;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        MSGHelper msh;
        GarlaRex.Helpers.ReportHelper rh;
        GarlaRex.Helpers.ImportHelper ih;
        VoucherSeriesNoDisplayHelper vsd;

        /// <summary>
        /// Branches available to the current user; the source of both the combo entries and the
        /// expansion used when "All" or nothing is ticked.
        /// </summary>
        List<CommonMstData> BranchList = new List<CommonMstData>();
        /// <summary>
        /// Index 0 is the "All" entry with Id 0, followed by one entry per BranchList item in the
        /// same order; BranchesXELement reads index 0 directly.
        /// </summary>
        List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;

        /// <summary>
        /// BranchList must be filled before GetComboCheckBoxBranchList runs, because that method
        /// reads the field rather than taking a parameter.
        /// </summary>
        public GSTR9ReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            ih = new GarlaRex.Helpers.ImportHelper();
            dch = new DataConnHelper();
            rh = new GarlaRex.Helpers.ReportHelper();
            reportData = new GSTR3BReportData();
            vsd = new VoucherSeriesNoDisplayHelper();
            spOptions.DataContext = reportData;
            BranchList = new ConfigurationHelper().GetUserWiseTotalBranchesListInCommonMstDataFormat();
            ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = ComboCheckBoxBranchList;
            Loaded += GSTR9ReportUC_Loaded;
        }
        private void GSTR9ReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            new ConfigurationHelper().ControlFocusApplying(spOptions);
        }
        /// <summary>
        /// With branches (5, North) and (7, South), this yields (0, All), (5, North), (7, South).
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            var list = new List<ReportSelectionCommonMstData>();
            list.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (var obj in BranchList)
            {
                var data = new ReportSelectionCommonMstData(obj.Id, obj.Name);
                list.Add(data);
            }
            return list;
        }
        private void btnGenerate_Click(object sender, RoutedEventArgs e)
        {
            GenerateClickProcess();
        }
        /// <summary>
        /// The export is skipped with no message when the helper returns a null or empty path.
        /// </summary>
        private void GenerateClickProcess()
        {
            Excel.Application excelApp = null;
            Excel.Workbook workbook = null;
            var fileName = "GSTR9.xlsx";
            string FilePath = tvh.GetBaseDirectoryPathWithFileNameForAuto(fileName);
            if (!string.IsNullOrEmpty(FilePath))
            {
                try
                {

                    excelApp = new Excel.Application();
                    workbook = excelApp.Workbooks.Open(FilePath);
                    // The selection can include the "All" entry at index 0.
                    var selBranchList = ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
                    XElement branchesXEle = BranchesXELement(selBranchList);

                    string dir = AppDomain.CurrentDomain.BaseDirectory + "ExportFiles";
                    DirectoryInfo directory = new DirectoryInfo(dir);
                    string ex = dir + "\\";
                    // Day, month and year are joined with hyphens and hour, minute and second with
                    // dots, none zero-padded, all inside nested parentheses after "GSTR9".
                    string FileName = "GSTR9" + "(" + DateTime.Now.Date.Day + "-" + DateTime.Now.Date.Month + "-" + DateTime.Now.Date.Year + "(" + DateTime.Now.Hour + "." + DateTime.Now.Minute + "." + DateTime.Now.Second + ")" + ")";
                    // The folder is created before SaveAs so the target path exists.
                    if (!directory.Exists) directory.Create();
                    string extn = ".xlsx";
                    string unique = string.Format(FileName + extn);
                    // unique always begins with "GSTR9", so this branch is always taken.
                    if (!string.IsNullOrEmpty(unique))
                    {
                        // The save call below is given the full path, so the ExportFiles folder
                        // is the target.
                        workbook.SaveAs(ex + unique, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        msh.MessageBox(MessageType.Success, "Report Exported Successfully.");
                        // The form is reset only after SaveAs and the success message have
                        // completed.
                        ClearReportData();
                    }
                    // Close and Quit run only on the success path; if an exception is thrown they
                    // are skipped, and only the finally block's releases run.
                    workbook.Close(true, Type.Missing, Type.Missing);
                    excelApp.Quit();
                }
                catch (Exception ex)
                {
                    msh.MessageBox(MessageType.Error, ex.Message);
                }
                finally
                {
                    // The workbook is released before the application that owns it.
                    ReleaseObject(workbook);
                    ReleaseObject(excelApp);
                }
            }
        }
        /// <summary>
        /// Builds a ReportData root with FromDate and ToDate in yyyyMMdd form, then adds one child
        /// per menu item id. Purchase, import and service entries reuse the SalesData and
        /// SalesReturnData tag names, so the tag marks a return versus a non-return document, not
        /// the sales module. The Branches element is appended last when one is given.
        /// </summary>
        private XElement GetReportXElemnt(XElement branchesXEle)
        {
            var root = new XElement("ReportData",
                new XAttribute("FromDate", reportData.FromDateAsyyyyMMdd),
                new XAttribute("ToDate", reportData.ToDateAsyyyyMMdd)
                );

            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.GSTR2A_Sales))));
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.GSTR2B_Sales))));
            root.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.GSTR2A_Sales_Return))));
            root.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.GSTR2B_Sales_Return))));

            // Purchase
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Purchase_InvCashMemo))));
            root.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Purchase_Return))));

            // Purchase For Import
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Purchase_InvImportLoc))));
            root.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Purchase_ImportReturn))));

            // Service Invoice
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.OSAServiceInvoice))));
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.OSAServiceOnAccountSales))));
            root.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.OSAServiceInvoiceR))));
            root.Add(new XElement("SalesReturnData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.OSAServiceOnAccountSalesR))));

            // Service Invoice TP
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sup_ServiceInvoice))));
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sup_Service_Inv_LocalPurchase))));
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sup_Service_InvSymbol))));
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sup_Service_Inv_Import_Local))));
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sup_Service_Inv_Import_Location))));
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sup_Serv_Inv_Exempt_Sales))));
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Sup_Service_Inv_ZeroRated))));
            root.Add(new XElement("SalesData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Custom_Certificate))));

            if (branchesXEle != null)
                root.Add(branchesXEle);
            return root;
        }

        /// <summary>
        /// Three cases. If nothing is ticked, every BranchList id is written. If the "All" entry is
        /// ticked, every BranchList id is written, even when other branches are ticked too.
        /// Otherwise only the ticked ids are written. Example: ticking only branch 7 gives one
        /// BranchesData with BranchId 7, while ticking All and 7 gives every branch.
        /// </summary>
        private XElement BranchesXELement(List<ReportSelectionCommonMstData> selBranchList)
        {
            XElement root = new XElement("Branches");

            if (selBranchList != null && selBranchList.Count > 0)
            {
                // Reads the "All" entry's check state from the combo list itself, relying on it
                // always sitting at index 0.
                if (ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (CommonMstData obj in BranchList)
                    {
                        var B = new XElement("BranchesData", new XAttribute("BranchId", obj.Id));
                        root.Add(B);
                    }
                }
                else
                {
                    foreach (CommonMstData obj in selBranchList)
                    {
                        var B = new XElement("BranchesData", new XAttribute("BranchId", obj.Id));
                        root.Add(B);
                    }
                }
            }
            else
            {
                foreach (CommonMstData obj in BranchList)
                {
                    var B = new XElement("BranchesData", new XAttribute("BranchId", obj.Id));
                    root.Add(B);
                }
            }
            return root;
        }
        /// <summary>
        /// Reloads branches from configuration and rebuilds the combo list, so every tick is
        /// cleared and any branch change since construction is picked up; the combo text is blanked
        /// as well.
        /// </summary>
        private void ClearReportData()
        {
            reportData = new GSTR3BReportData();
            spOptions.DataContext = reportData;
            BranchList = new ConfigurationHelper().GetUserWiseTotalBranchesListInCommonMstDataFormat();
            ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;
        }
        /// <summary>
        /// Objects that are not COM objects, including null, are ignored. A release failure is
        /// reported to the user and not rethrown, and GC.Collect runs for every COM object passed
        /// in, whether or not the release succeeded.
        /// </summary>
        private void ReleaseObject(Object obj)
        {
            if (obj != null && System.Runtime.InteropServices.Marshal.IsComObject(obj))
            {
                try
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                    obj = null;
                }
                catch (Exception ex)
                {
                    obj = null;
                    msh.MessageBox(MessageType.Error, ex.Message);
                }
                finally
                {
                    GC.Collect();
                }
            }
        }
    }
}
