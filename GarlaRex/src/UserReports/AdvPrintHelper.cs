/*
 * Prints transaction and report data from XML print designs saved per menu item and user. The
 * designs come from a stored procedure call. When that call returns nothing, they come from an XML
 * file in the DefaultPrintFormats folder, or from a generated report design filled with the
 * visible columns, company details, menu item name and report options. Each design becomes a
 * PrintOptionsData that is printed by PrintWorkerNewForSyraTo, offered in PrintOptionsWindow, or
 * used to preview the report grid through a DevExpress PrintableControlLink with a generated
 * header template. _fmData, set at construction, supplies the menu item, and _reportData, set by
 * PrintProcessForReports, supplies the report option values.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using IxneTor;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using System.Net.NetworkInformation;
using System.IO;

namespace GarlaRex.UserReports
{
    public class AdvPrintHelper
    {
        /// <summary>
        /// Menu item whose id keys every print-format query and whose name picks the fallback
        /// design file and titles generated report headers.
        /// </summary>
        FusilMenuItemData _fmData;
        /// <summary>
        /// Report whose option values are printed in a generated header. Only
        /// PrintProcessForReports sets it. While it is null, GetReportOptionsData adds only the
        /// menu item name row.
        /// </summary>
        FusilUserReportData _reportData;

        /// <summary>
        /// Takes the menu item for this helper. It isn't checked here, so a null value fails on the
        /// first print call, where its MenuItemId is read.
        /// </summary>
        public AdvPrintHelper(FusilMenuItemData fmData)
        {
            this._fmData = fmData;
        }


      
        /// <summary>
        /// Entry for screens backed by a report grid. The columns feed the fallback design. When
        /// the database has no designs, they also make the grid preview run instead of the message
        /// box. The print variation passed on is 0.
        /// </summary>
        public bool PrintProcessForAll(
                                       object headerDataObj,
                                       IEnumerable<object> bodyDataObj,
                                       object footerDataObj,
                                       List<FusilReportColumnsData> columnsList,
                                       DevExpReportGridControl dynamicReport)
        {
            
            return ReportPrintFormatProcess(headerDataObj, bodyDataObj, footerDataObj, columnsList, dynamicReport, 0);
        }

        /// <summary>
        /// Entry without grid or columns. When the database has no designs, the empty list means
        /// the message box is shown and the null grid is never touched. The fallback lookup still
        /// runs first and can open its page-orientation dialog.
        /// </summary>
        public bool PrintProcessForAll(
                                      object headerDataObj,
                                      IEnumerable<object> bodyDataObj,
                                      object footerDataObj, int printVariation)
        {
            return ReportPrintFormatProcess(headerDataObj, bodyDataObj, footerDataObj, new List<FusilReportColumnsData>(), null, printVariation);
        }

        /// <summary>
        /// Returns true only when the database returned designs. In that case each chosen design is
        /// printed through PrintWorkerNewForSyraTo. Otherwise the grid preview or the message box
        /// is used, and false is returned.
        /// </summary>
        private bool ReportPrintFormatProcess(
                                         object headerDataObj,
                                         IEnumerable<object> bodyDataObj,
                                         object footerDataObj,
                                         List<FusilReportColumnsData> columnsList,
                                         DevExpReportGridControl dynamicReport,
                                         int printVariation)
        {
            // Set only when the database answered with designs. It is the return value, and it
            // chooses between the printing branch and the grid-preview or message branch below.
            bool printHelperFlag = false;
            ObservableCollection<PrintOptionsData> printOptionsDataSource = new ObservableCollection<PrintOptionsData>();
           
            
            string result = string.Empty;
            // Request shape: a PrintFormatData root with one PrintFormat element carrying the menu
            // item id and the logged-in user id.
            XElement xAGetPrintFormatsData = new XElement("PrintFormatData",
                                           new XElement("PrintFormat",
                                                       new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                       new XAttribute("UserId", LoginUserSession._userId)));
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // The answer is the designs XML as a string. Null or empty means no designs are
                // saved for this menu item and user.
                result = new DataConnHelper().GetResultFromDataBase(SPName.SPUDCRUDPrintFormat.ToString(), xAGetPrintFormatsData, TransType.GetPrintFormatsData.ToString());
            }
            else
            {
                result = new DataConnHelper().GetResultFromDataBase(SPName.SPUDCRUDPrintFormat.ToString(), xAGetPrintFormatsData, TransType.GetPrintFormatsData.ToString());
            }

            if (!string.IsNullOrEmpty(result))
            {
                // Parse throws on text that isn't well-formed XML, and nothing here catches it.
                XElement printDataXEle = XElement.Parse(result);

                // Adds one option per child of the root, so a root with no children leaves the
                // list empty while the flag is still set.
                GetPrintFormatsData(printDataXEle, printOptionsDataSource);
                printHelperFlag = true;
            }
            else
            {
                // Fallback design from a file, the report query or a generated default. The flag
                // stays false, so these options only feed the grid preview. GetPrintFormatsData is
                // skipped when the element has no children, for example after the orientation
                // dialog was cancelled.
                XElement printDataXEle = PrintProcessFromFileIfThereAreNoPrintDesignsForReports(columnsList);
                if (printDataXEle.HasElements)
                    GetPrintFormatsData(printDataXEle, printOptionsDataSource);
            }

            if(printHelperFlag)
            {
                // Built even when it won't be shown, because the selection check after this block
                // reads its selected-design lists in every case.
                PrintOptionsWindow printoptionswindow = new PrintOptionsWindow(printOptionsDataSource);
                if (printOptionsDataSource.Count > 0)
                {
                    // Designs whose design element has DoNotShowPromptWhilePrinting = 1. The whole
                    // set is printed without the dialog only when every design has it.
                    List<PrintOptionsData> donotshowpromptwhileprinting = printOptionsDataSource.Where(x => x.DoNotShowPromptWhilePrinting.Equals(1)).ToList();
                    // Every design is printed here, each using its own NoOfCopies.
                    if (donotshowpromptwhileprinting.Count == printOptionsDataSource.Count)
                    {
                        //printing the all printformats
                        foreach (PrintOptionsData printOptionsData in printOptionsDataSource)
                        for (int i = 0; i < Convert.ToInt32(printOptionsData.NoOfCopies); i++)
                        {
                            // The loop index is the copy number passed to the worker, so
                            // NoOfCopies "3" gives 0, 1 and 2. Convert.ToInt32 throws on a
                            // non-numeric copy count.
                            PrintWorkerNewForSyraTo printWorker1 = new PrintWorkerNewForSyraTo(headerDataObj, bodyDataObj, printVariation, i);
                            printWorker1.FillingProcess(printOptionsData);
                            // After each copy the IsPrinted flags on this design's XML are set
                            // back to 0, but only when more than one copy or more than one design
                            // is involved.
                            GetNoOfCopiesIsPrintedData(Convert.ToInt32(printOptionsData.NoOfCopies), printOptionsData.PrintFormatDataXEle, printOptionsDataSource.Count);
                        }

                    }
                    else
                    {
                        // A single design that needs a prompt shows the dialog unless the user
                        // option DonotPromptWhilePrintingInRetail is on. With that option on, it
                        // prints directly with its own copy count.
                        if (printOptionsDataSource.Count == 1)
                        {

                            if (!LoginUserOptions.DonotPromptWhilePrintingInRetail)
                            {
                                printoptionswindow.ShowDialog();
                            }
                            else
                            {
                                for (int i = 0; i < Convert.ToInt32(printOptionsDataSource[0].NoOfCopies); i++)
                                {
                                    PrintWorkerNewForSyraTo printWorker1 = new PrintWorkerNewForSyraTo(headerDataObj, bodyDataObj, printVariation, i);
                                    printWorker1.FillingProcess(printOptionsDataSource[0]);
                                    GetNoOfCopiesIsPrintedData(Convert.ToInt32(printOptionsDataSource[0].NoOfCopies), printOptionsDataSource[0].PrintFormatDataXEle, printOptionsDataSource.Count);
                                }
                            }
                        }
                        else
                        {
                            // Several designs, with at least one that needs a prompt, always open
                            // the dialog.
                            printoptionswindow.ShowDialog();
                        }
                    }
                }

                // Prints each design in the window's SelectedDesignList, each with its own
                // NoOfCopies, whenever SelectedDesignNameList is not empty.
                if (printoptionswindow.SelectedDesignNameList.Count > 0)
                {
                    foreach (PrintOptionsData printOptionData in printoptionswindow.SelectedDesignList)
                    {
                        for (int i = 0; i < Convert.ToInt32(printOptionData.NoOfCopies); i++)
                        {
                            // ea makes the wrap below happen once. Assigning bodyDataObj inside
                            // the foreach does not change the sequence being enumerated, so the
                            // loop finishes over the original items.
                            int ea = 0;
                            foreach (var s in bodyDataObj)
                            {
                                PrintingDataObjects pdo = s as PrintingDataObjects;
                                if (pdo == null)
                                {
                                    if (ea == 0)
                                    {
                                        ea++;
                                        // A plain body list, for example three line objects,
                                        // becomes one PrintingDataObjects named Body1 holding
                                        // them. Later copies see the wrapper, which is a
                                        // PrintingDataObjects, so no second wrap happens. The
                                        // direct-print branches above pass the body unwrapped.
                                        List<PrintingDataObjects> lstbdy = new List<PrintingDataObjects>();
                                        lstbdy.Add(new PrintingDataObjects { Name = "Body1", ObjList = bodyDataObj });
                                        bodyDataObj = lstbdy;
                                    }
                                }
                            }


                            PrintWorkerNewForSyraTo printWorker1 = new PrintWorkerNewForSyraTo(headerDataObj, bodyDataObj, printVariation, i);
                            printWorker1.FillingProcess(printOptionData);
                            // The design count passed is that of all loaded designs, not only the
                            // selected ones. So one selection out of two loaded designs still
                            // resets the flags.
                            GetNoOfCopiesIsPrintedData(Convert.ToInt32(printOptionData.NoOfCopies), printOptionData.PrintFormatDataXEle, printOptionsDataSource.Count);
                        }
                    }
                }
            }
            else
            {
                // No database designs: with columns, each fallback design is previewed on the
                // grid; without columns, only the message is shown.
                if (columnsList.Count > 0)
                    AdvancedPrintProcessIfPrintOptionsDataSourceCountOnlyOne(dynamicReport, printOptionsDataSource, headerDataObj);
                else
                    new CustomMessageBox(MessageType.Normal, "There are No Print formats to Print Transaction.").ShowDialog();
            }
            return printHelperFlag;
        }


        /// <summary>
        /// Despite the name, previews every option in the list, one modal preview each. For each
        /// design it builds the header template, hides grid columns missing from the design's
        /// Body1, previews the grid on A4 and then restores the columns. An empty list shows
        /// nothing.
        /// </summary>
        private void AdvancedPrintProcessIfPrintOptionsDataSourceCountOnlyOne(DevExpReportGridControl dynamicReport, ObservableCollection<PrintOptionsData> printOptionsDataSource, object headerDataObj)
        {
            XElement xACompanyInfo = new XElement("CompanyInfo");
            // Company details are fetched when ModeValidation passes or a network is available.
            // Otherwise the empty CompanyInfo element makes CompanyInfo header items produce
            // nothing.
            if ((new ModeHelper().ModeValidation()) || NetworkInterface.GetIsNetworkAvailable())
            {
                xACompanyInfo = GetCompanyInfoDataXEle();
            }
            foreach (PrintOptionsData printOptionsData in printOptionsDataSource)
            {
                // Receives every grid column before removal. It is the only record used to put
                // them back afterwards.
                List<GridColumn> colList = new List<GridColumn>();
                DataTemplate headerDataTemplate = CreateDataTemplate(printOptionsData.PrintFormatDataXEle, xACompanyInfo, headerDataObj);

                RemoveUnnecessaryColumnsFromTableView(dynamicReport.tableView1, colList, printOptionsData.PrintFormatDataXEle);

                // The link prints the table view as it stands after the column removal above.
                PrintableControlLink link = new PrintableControlLink(dynamicReport.tableView1);

                if (link != null)
                {
                    link.PaperKind = PaperKind.A4;
                    // System.Drawing.Printing.Margins are in hundredths of an inch, so 20 on each
                    // side is a fifth of an inch.
                    System.Drawing.Printing.Margins c = new System.Drawing.Printing.Margins();
                    c.Left = 20;
                    c.Right = 20;
                    c.Top = 20;
                    c.Bottom = 20;
                    link.Margins = c;
                    link.ReportHeaderTemplate = headerDataTemplate;
                    link.ReportHeaderData = headerDataObj;
                    // The header template and data are set before CreateDocument, which builds the
                    // pages from them.
                    link.CreateDocument();
                    Window owner = Application.Current.MainWindow;
                    // Modal and owned by the main window. The columns are restored only after it
                    // closes.
                    link.ShowPrintPreviewDialog(owner);
                }

                // Clears the grid and puts all saved columns back in their original order.
                ReassignTableViewColumns(dynamicReport.tableView1, colList);
            }
        }


        /// <summary>
        /// Report entry point. It stores reportData for the generated header, loads designs the
        /// same way as ReportPrintFormatProcess, and returns true in every case. With database
        /// designs it only decides whether to show PrintOptionsWindow and does not read the
        /// window's selection. Without them it hands the fallback designs to
        /// PrintProcessIfPrintOptionsDataSourceCountOnlyOne.
        /// </summary>
        public bool PrintProcessForReports(DevExpReportGridControl dynamicReport,
                                           object headerDataObj,
                                           IEnumerable<object> bodyDataObj,
                                           object footerDataObj,
                                           bool printSubTotals,
                                           List<FusilReportColumnsData> visibileReportColumnsList,
                                                   FusilUserReportData reportData)
        {
            bool printHelperFlag = false;
            _reportData = reportData;
            // Print variation passed to the fallback path. It is never changed from 0.
            int vartnOption = 0;
            ObservableCollection<PrintOptionsData> printOptionsDataSource = new ObservableCollection<PrintOptionsData>();
            string result = string.Empty;

            XElement xAGetPrintFormatsData = new XElement("PrintFormatData",
                                           new XElement("PrintFormat",
                                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                        new XAttribute("UserId", LoginUserSession._userId)));
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                result = new DataConnHelper().GetResultFromDataBase(SPName.SPUDCRUDPrintFormat.ToString(), xAGetPrintFormatsData, TransType.GetPrintFormatsData.ToString());
            }
            else
            {
                result = new DataConnHelper().GetResultFromDataBase(SPName.SPUDCRUDPrintFormat.ToString(), xAGetPrintFormatsData, TransType.GetPrintFormatsData.ToString());
            }

            if (!string.IsNullOrEmpty(result))
            {
                XElement printDataXEle = XElement.Parse(result);

                GetPrintFormatsData(printDataXEle, printOptionsDataSource);
                printHelperFlag = true;
            }
            else
            {
                XElement printDataXEle = PrintProcessFromFileIfThereAreNoPrintDesignsForReports(visibileReportColumnsList);
                // Unlike ReportPrintFormatProcess, no HasElements check is made here; an empty
                // element simply adds no options.
                GetPrintFormatsData(printDataXEle, printOptionsDataSource);
            }

            if (printHelperFlag)
            {
                PrintOptionsWindow printoptionswindow = new PrintOptionsWindow(printOptionsDataSource);
                if (printOptionsDataSource.Count > 0)
                {
                    List<PrintOptionsData> donotshowpromptwhileprinting = printOptionsDataSource.Where(x => x.DoNotShowPromptWhilePrinting.Equals(1)).ToList();
                    // When every design has DoNotShowPromptWhilePrinting = 1, nothing further
                    // happens in this method.
                    if (donotshowpromptwhileprinting.Count != printOptionsDataSource.Count)
                    {
                        if (printOptionsDataSource.Count == 1)
                        {
                            if (!LoginUserOptions.DonotPromptWhilePrintingInRetail)
                            {
                                printoptionswindow.ShowDialog();
                            }
                        }
                        else
                        {
                            printoptionswindow.ShowDialog();
                        }
                    }
                }
            }
            else
            {
                // With no options, for example after a cancelled orientation dialog, this prints
                // and previews nothing.
                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(dynamicReport, printOptionsDataSource, headerDataObj, bodyDataObj, footerDataObj, vartnOption);
            }
            return true;
        }

        
        /// <summary>
        /// Handles fallback designs for reports. When EnableAdvancePrintingInReports is off, each
        /// design is printed by PrintWorkerNewForSyraTo after its column captions are synced from
        /// the grid. When it is on, each design previews the grid like
        /// AdvancedPrintProcessIfPrintOptionsDataSourceCountOnlyOne, but without setting paper kind
        /// or margins. Only the preview branch uses the company details.
        /// </summary>
        private void PrintProcessIfPrintOptionsDataSourceCountOnlyOne(DevExpReportGridControl dynamicReport, ObservableCollection<PrintOptionsData> printOptionsDataSource, object headerDataObj, IEnumerable<object> bodyDataObj, object footerDataObj, int printVariation)
        {
            XElement xACompanyInfo = new XElement("CompanyInfo");
            if ((new ModeHelper().ModeValidation()) || NetworkInterface.GetIsNetworkAvailable())
            {
                xACompanyInfo = GetCompanyInfoDataXEle();
            }
            if (!LoginUserOptions.EnableAdvancePrintingInReports)
            {
                // The same one-time wrap of a plain body list into a single Body1
                // PrintingDataObjects as in ReportPrintFormatProcess.
                int da = 0;
                foreach (var s in bodyDataObj)
                {
                    PrintingDataObjects pdo = s as PrintingDataObjects;
                    if (pdo == null)
                    {
                        if (da == 0)
                        {
                            da++;
                            List<PrintingDataObjects> lstbdy = new List<PrintingDataObjects>();
                            lstbdy.Add(new PrintingDataObjects { Name = "Body1", ObjList = bodyDataObj });
                            bodyDataObj = lstbdy;
                        }
                    }
                }
                foreach (PrintOptionsData printOptionsData in printOptionsDataSource)
                {
                    for (int i = 0; i < Convert.ToInt32(printOptionsData.NoOfCopies); i++)
                    {
                        // Here the worker's last argument is the total copy count, not the loop
                        // index. The same count goes to the flag reset.
                        int ia = Convert.ToInt32(printOptionsData.NoOfCopies);
                        // Runs before every copy. Once a caption has been replaced it no longer
                        // equals the grid field name, so later runs leave it alone.
                        AssiningDynamicNamesOfReportColumnsToPrintHeader(dynamicReport, printOptionsData.PrintFormatDataXEle);

                        PrintWorkerNewForSyraTo printWorker = new PrintWorkerNewForSyraTo(headerDataObj, bodyDataObj, printVariation, ia);
                        printWorker.FillingProcess(printOptionsData);
                        GetNoOfCopiesIsPrintedData(ia, printOptionsData.PrintFormatDataXEle, printOptionsDataSource.Count);
                    }
                }
            }
            else         
            {
                foreach (PrintOptionsData printOptionsData in printOptionsDataSource)
                {
                    List<GridColumn> colList = new List<GridColumn>();
                    // CreateDataTemplate rewrites the design's header Title attributes in place,
                    // so the stored design keeps those binding paths after the preview.
                    DataTemplate headerDataTemplate = CreateDataTemplate(printOptionsData.PrintFormatDataXEle, xACompanyInfo, headerDataObj);

                    RemoveUnnecessaryColumnsFromTableView(dynamicReport.tableView1, colList, printOptionsData.PrintFormatDataXEle);

                    PrintableControlLink link = new PrintableControlLink(dynamicReport.tableView1);

                    if (link != null)
                    {
                        link.ReportHeaderTemplate = headerDataTemplate;
                        link.ReportHeaderData = headerDataObj;
                        link.CreateDocument();
                        Window owner = Application.Current.MainWindow;
                        link.ShowPrintPreviewDialog(owner);
                    }

                    ReassignTableViewColumns(dynamicReport.tableView1, colList);
                }
            }
        }

        /// <summary>
        /// Copies the grid's column-chooser captions into the design's Body1 columns, changing the
        /// design XML in place. A design column matches a grid column when its Caption equals the
        /// grid field name, which holds for generated columns whose report column had no caption.
        /// For example, field Qty with grid caption Quantity turns Caption "Qty" into "Quantity".
        /// </summary>
        private void AssiningDynamicNamesOfReportColumnsToPrintHeader(DevExpReportGridControl dynamicReport, XElement designXEle)
        {
            // bn is never incremented, so only Body1 is examined.
            int bn = 1;
            foreach (DevExpGridTextColumn gridTxtColumn in dynamicReport.dgReport.Columns)
            {
                string colFieldName = gridTxtColumn.FieldName.ToString();
                if (!string.IsNullOrEmpty(colFieldName))
                {
                    foreach (XElement printFormatXEle in designXEle.Elements())
                    {
                        if (printFormatXEle.Name.LocalName == "PrintFormat")
                        {
                            foreach (XElement bodyParentXEle in printFormatXEle.Elements())
                            {
                                foreach (XElement bodyXEle in bodyParentXEle.Elements())
                                {
                                    if (bodyXEle.Name.LocalName.Equals("Body" + bn.ToString()))
                                    {
                                        // Needs a Columns child with at least one element. Only
                                        // the first Columns element's children are visited.
                                        if (bodyXEle.Elements("Columns") != null && bodyXEle.Elements("Columns").Count() > 0 && bodyXEle.Elements("Columns").Elements() != null
                                            && bodyXEle.Elements("Columns").Elements().Count() > 0)
                                        {
                                            foreach (XElement colEle in bodyXEle.Element("Columns").Elements())
                                            {
                                                if (colEle.Attribute("Caption") != null)
                                                {
                                                    if (colFieldName == colEle.Attribute("Caption").Value)
                                                    {
                                                        string captn = gridTxtColumn.ActualColumnChooserHeaderCaption.ToString();
                                                        if (!string.IsNullOrEmpty(captn))
                                                        {
                                                            if (captn != colEle.Attribute("Caption").Value)
                                                            {

                                                                // The attribute is removed and added again, so the
                                                                // new Caption ends up last among the element's
                                                                // attributes.
                                                                colEle.Attribute("Caption").Remove();
                                                                colEle.Add(new XAttribute("Caption", captn));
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

        /// <summary>
        /// Restores the full column set saved by RemoveUnnecessaryColumnsFromTableView. Each
        /// column's VisibleIndex is set to its position, so the third saved column gets 2. A null
        /// view leaves everything as it is.
        /// </summary>
        private void ReassignTableViewColumns(TableView tableView, List<GridColumn> colList)
        {
            if (tableView != null)
            {
                tableView.Grid.Columns.Clear();
                int i1 = 0;
                foreach (GridColumn gc in colList)
                {
                    gc.VisibleIndex = i1;
                    tableView.Grid.Columns.Insert(i1, gc);
                    i1++;
                }
            }
        }

        /// <summary>
        /// Fills colList with every current grid column, in order, so the caller can restore them.
        /// It then removes the columns whose FieldName is not among the design's Body1 column
        /// names; if the design has no Body1 names, nothing is removed. For example, grid columns
        /// Rno, Item, Qty, Rate with design names RNo, Item, Qty leave Rno, Item and Qty. Rate
        /// goes, and Rno stays because RemoveCol never removes it.
        /// </summary>
        private void RemoveUnnecessaryColumnsFromTableView(TableView tableView, List<GridColumn> colList, XElement printDesignXele)
        {
            List<string> bodyColumnsList = GetBodyCloumnsNamesList(printDesignXele);

            if (tableView != null)
            {
                foreach (GridColumn gc in tableView.Grid.Columns)
                {
                    colList.Add(gc);
                }
                if (colList != null && colList.Count > 0 && bodyColumnsList != null && bodyColumnsList.Count > 0)
                {
                    // The ToList snapshot lets RemoveCol remove from Grid.Columns without changing
                    // a collection that is being enumerated.
                    List<GridColumn> newList = tableView.Grid.Columns.Where(x => !bodyColumnsList.Contains(x.FieldName)).ToList();
                    if (newList != null && newList.Count > 0)
                    {
                        RemoveCol(newList, tableView);
                    }
                }
            }
        }

        /// <summary>
        /// The comparison is case-sensitive. Only the field named exactly Rno is kept; a column
        /// named RNo in this list is removed.
        /// </summary>
        private void RemoveCol(List<GridColumn> list, TableView tableView)
        {
            foreach (GridColumn item in list)
            {
                if (item.FieldName != "Rno")
                {
                    tableView.Grid.Columns.Remove(item);
                }
            }
        }

        /// <summary>
        /// Walks three levels below the design option element (PrintFormat, the design, its
        /// sections) to find Body1. It then goes two levels down (Columns, then each column) and
        /// gathers their Name attributes. A null or childless element gives an empty list.
        /// XName.ToString includes any namespace, so a namespaced Body1 is not matched.
        /// </summary>
        private List<string> GetBodyCloumnsNamesList(XElement printDesignXele)
        {
            List<string> rtnLst = new List<string>();
            if (printDesignXele != null && printDesignXele.HasElements)
            {
                foreach (XElement bodyXele in printDesignXele.Elements().Elements().Elements().ToList())
                {
                    if (bodyXele.Name.ToString() == "Body1")
                    {
                        foreach (XElement colsXele in bodyXele.Elements().Elements().ToList())
                        {
                            if (colsXele.Attribute("Name") != null)
                                rtnLst.Add(colsXele.Attribute("Name").Value);
                        }
                    }
                }
            }

            return rtnLst;
        }

        /// <summary>
        /// Builds a header DataTemplate from the design's Header sections: a vertical stack holding
        /// one horizontal stack per distinct Top value, each item placed by its Left value. Items
        /// are TextEdits filled from company details, a fixed Value, or a one-way binding to the
        /// header object. GetModifedBindingsOfHeader first rewrites Title attributes in the design
        /// XML itself.
        /// </summary>
        public DataTemplate CreateDataTemplate(XElement printDesignXele, XElement companyXele, object headerDataObj)
        {
            printDesignXele = GetModifedBindingsOfHeader(printDesignXele, headerDataObj);
            DataTemplate customReportGridHeaderDataTemplate = new DataTemplate();
            FrameworkElementFactory spParentHeaders = new FrameworkElementFactory(typeof(System.Windows.Controls.StackPanel));
            spParentHeaders.SetValue(System.Windows.Controls.StackPanel.OrientationProperty, System.Windows.Controls.Orientation.Vertical);

            // Bottom edge of the lowest line laid out so far, across all Header rows. Each line's
            // top margin is its Top minus this value.
            double _hgt = 0;

            foreach (XElement bodyXele in printDesignXele.Elements().Elements().Elements().ToList())
            {
                if (bodyXele.Name.ToString() == "Header")
                {
                    foreach (XElement rowXele in bodyXele.Elements().ToList())
                    {
                        // Distinct Top values of this row's items, sorted ascending below. Each
                        // becomes one horizontal line.
                        List<int> distTop = rowXele.Elements().Where(x => x.Attribute("Top") != null)
                        .Select(x => Convert.ToInt32(x.Attribute("Top").Value)).Distinct().ToList();

                        if (distTop != null && distTop.Count > 0)
                        {
                            distTop = distTop.OrderBy(x => x).ToList();
                            foreach (int topVal in distTop)
                            {
                                // Items lacking Left are dropped here, so a Top group made only of
                                // such items produces no line.
                                List<XElement> sortedColsList = rowXele.Elements().Where(x => x.Attribute("Top") != null).Where(x => Convert.ToInt32(x.Attribute("Top").Value).Equals(topVal)).Where(x => x.Attribute("Left") != null).OrderBy(x => Convert.ToInt32(x.Attribute("Left").Value)).ToList();
                                if (sortedColsList != null && sortedColsList.Count > 0)
                                {
                                    FrameworkElementFactory sp = new FrameworkElementFactory(typeof(System.Windows.Controls.StackPanel));
                                    sp.SetValue(System.Windows.Controls.StackPanel.OrientationProperty, System.Windows.Controls.Orientation.Horizontal);
                                    double prevLeft = 0;
                                    // All items in the group share this Top.
                                    double _top = Convert.ToDouble(sortedColsList.Select(x => Convert.ToDouble(x.Attribute("Top").Value)).ToList()[0]);
                                    double _height = 0;
                                    // Tallest item in the line, or 0 when no item has Height.
                                    List<double> resltHgt = sortedColsList.Where(x => x.Attribute("Height") != null).Select(x => Convert.ToDouble(x.Attribute("Height").Value)).OrderByDescending(x => x).ToList();
                                    if (resltHgt != null && resltHgt.Count > 0)
                                        _height = resltHgt[0];
                                    foreach (XElement dataXele in sortedColsList)
                                    {


                                        if (dataXele.Attribute("Type") != null && dataXele.Attribute("Type").Value == "CompanyInfo"
                                            && dataXele.Attribute("Title") != null)
                                        {
                                            // Looks on each child of the company details for the
                                            // attribute named by Title, such as CompanyName, and
                                            // uses the first match. With no match the item is
                                            // skipped.
                                            List<string> coInoList = companyXele.Elements().Where(x => x.Attribute(dataXele.Attribute("Title").Value)
                                                != null).Select(x => x.Attribute(dataXele.Attribute("Title").Value).Value).ToList();

                                            if (coInoList != null && coInoList.Count > 0)
                                            {
                                                FrameworkElementFactory textBlockFactory = new FrameworkElementFactory(typeof(DevExpress.Xpf.Editors.TextEdit));
                                                textBlockFactory.SetValue(DevExpress.Xpf.Editors.TextEdit.EditValueProperty, coInoList[0]);
                                                textBlockFactory.SetValue(DevExpress.Xpf.Editors.TextEdit.TextWrappingProperty, System.Windows.TextWrapping.NoWrap);

                                                if (dataXele.Attribute("FontStyle") != null && dataXele.Attribute("FontStyle").Value == "Bold")
                                                    textBlockFactory.SetValue(System.Windows.Controls.Control.FontWeightProperty, FontWeights.Bold);
                                                if (dataXele.Attribute("FontSize") != null)
                                                    textBlockFactory.SetValue(System.Windows.Controls.Control.FontSizeProperty, Convert.ToDouble(dataXele.Attribute("FontSize").Value));
                                                if (dataXele.Attribute("Width") != null)
                                                    textBlockFactory.SetValue(System.Windows.FrameworkElement.WidthProperty, Convert.ToDouble(dataXele.Attribute("Width").Value));
                                                if (dataXele.Attribute("Height") != null)
                                                    textBlockFactory.SetValue(System.Windows.FrameworkElement.HeightProperty, Convert.ToDouble(dataXele.Attribute("Height").Value));
                                                if (dataXele.Attribute("Left") != null)
                                                {
                                                    // Left is an absolute position. The left margin is
                                                    // the gap after the previous item's right edge. For
                                                    // example, the previous item at Left 0, Width 100
                                                    // and this one at Left 150 gives a margin of 50.
                                                    // A missing Width counts as 0.
                                                    double _left = Convert.ToDouble(dataXele.Attribute("Left").Value) - prevLeft;
                                                    textBlockFactory.SetValue(System.Windows.FrameworkElement.MarginProperty, new System.Windows.Thickness(_left, 0, 0, 0));
                                                    prevLeft = Convert.ToDouble(dataXele.Attribute("Left").Value) + (dataXele.Attribute("Width") != null ? Convert.ToDouble(dataXele.Attribute("Width").Value) : 0);
                                                }
                                                sp.AppendChild(textBlockFactory);

                                            }
                                        }
                                        else
                                            if (dataXele.Attribute("Value") != null && !string.IsNullOrEmpty(dataXele.Attribute("Value").Value))
                                        {

                                            FrameworkElementFactory lblFactory = new FrameworkElementFactory(typeof(DevExpress.Xpf.Editors.TextEdit));
                                            lblFactory.SetValue(DevExpress.Xpf.Editors.TextEdit.EditValueProperty, dataXele.Attribute("Value").Value);
                                            lblFactory.SetValue(DevExpress.Xpf.Editors.TextEdit.TextWrappingProperty, System.Windows.TextWrapping.NoWrap);

                                            // Items with DefaultPrinting = 1, such as the
                                            // generated company and menu-name labels, are centred
                                            // and get no left margin. prevLeft is not advanced
                                            // past them.
                                            if (dataXele.Attribute("DefaultPrinting") != null && dataXele.Attribute("DefaultPrinting").Value == "1")
                                            {
                                                lblFactory.SetValue(System.Windows.Controls.Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                                            }
                                            else
                                            {

                                                if (dataXele.Attribute("Left") != null)
                                                {
                                                    // Same gap calculation as for company items. For
                                                    // generated option labels at Left 30 and 190, each
                                                    // 160 wide, the margins are 30 and 0.
                                                    double _left1 = Convert.ToDouble(dataXele.Attribute("Left").Value) - prevLeft;
                                                    lblFactory.SetValue(System.Windows.FrameworkElement.MarginProperty, new System.Windows.Thickness(_left1, 0, 0, 0));
                                                    prevLeft = Convert.ToDouble(dataXele.Attribute("Left").Value) + (dataXele.Attribute("Width") != null ? Convert.ToDouble(dataXele.Attribute("Width").Value) : 0);

                                                }
                                            }
                                            if (dataXele.Attribute("FontStyle") != null && dataXele.Attribute("FontStyle").Value == "Bold")
                                                lblFactory.SetValue(System.Windows.Controls.Control.FontWeightProperty, FontWeights.Bold);
                                            if (dataXele.Attribute("FontSize") != null)
                                                lblFactory.SetValue(System.Windows.Controls.Control.FontSizeProperty, Convert.ToDouble(dataXele.Attribute("FontSize").Value));
                                            if (dataXele.Attribute("Width") != null)
                                                lblFactory.SetValue(System.Windows.FrameworkElement.WidthProperty, Convert.ToDouble(dataXele.Attribute("Width").Value));
                                            if (dataXele.Attribute("Height") != null)
                                                lblFactory.SetValue(System.Windows.FrameworkElement.HeightProperty, Convert.ToDouble(dataXele.Attribute("Height").Value));

                                            sp.AppendChild(lblFactory);
                                        }
                                        else
                                            if (dataXele.Attribute("Title") != null && !string.IsNullOrEmpty(dataXele.Attribute("Title").Value))
                                        {
                                            {
                                                FrameworkElementFactory txtBoxFactory = new FrameworkElementFactory(typeof(DevExpress.Xpf.Editors.TextEdit));
                                                // One-way binding to Content plus the rewritten
                                                // Title, for example Content.Party.BaseData.Name,
                                                // read from the template's data context.
                                                txtBoxFactory.SetBinding(DevExpress.Xpf.Editors.TextEdit.EditValueProperty, new System.Windows.Data.Binding { Mode = System.Windows.Data.BindingMode.OneWay, Path = new PropertyPath("Content." + dataXele.Attribute("Title").Value) });
                                                txtBoxFactory.SetValue(DevExpress.Xpf.Editors.TextEdit.TextWrappingProperty, System.Windows.TextWrapping.NoWrap);

                                                if (dataXele.Attribute("FontStyle") != null && dataXele.Attribute("FontStyle").Value == "Bold")
                                                    txtBoxFactory.SetValue(System.Windows.Controls.Control.FontWeightProperty, FontWeights.Bold);
                                                if (dataXele.Attribute("FontSize") != null)
                                                    txtBoxFactory.SetValue(System.Windows.Controls.Control.FontSizeProperty, Convert.ToDouble(dataXele.Attribute("FontSize").Value));
                                                if (dataXele.Attribute("Width") != null)
                                                    txtBoxFactory.SetValue(System.Windows.FrameworkElement.WidthProperty, Convert.ToDouble(dataXele.Attribute("Width").Value));
                                                if (dataXele.Attribute("Height") != null)
                                                    txtBoxFactory.SetValue(System.Windows.FrameworkElement.HeightProperty, Convert.ToDouble(dataXele.Attribute("Height").Value));
                                                if (dataXele.Attribute("Left") != null && dataXele.Attribute("Top") != null)
                                                {
                                                    double _left1 = Convert.ToDouble(dataXele.Attribute("Left").Value) - prevLeft;
                                                    txtBoxFactory.SetValue(System.Windows.FrameworkElement.MarginProperty, new System.Windows.Thickness(_left1, 0, 0, 0));
                                                    prevLeft = Convert.ToDouble(dataXele.Attribute("Left").Value) + (dataXele.Attribute("Width") != null ? Convert.ToDouble(dataXele.Attribute("Width").Value) : 0);
                                                }
                                                sp.AppendChild(txtBoxFactory);
                                            }
                                        }
                                    }

                                    // Vertical gap above this line. For lines at Top 30 and 55,
                                    // each 25 high, the first gets a margin of 30 and _hgt becomes
                                    // 55, so the second gets 0. _hgt then becomes 80, and a line
                                    // at Top 90 would get 10.
                                    double marHgt = _top - _hgt;
                                    sp.SetValue(System.Windows.FrameworkElement.MarginProperty, new System.Windows.Thickness(0, marHgt, 0, 0));
                                    // _hgt only grows, so a line that ends higher than an earlier
                                    // one does not pull it back.
                                    if (_top + _height > _hgt)
                                        _hgt = _top + _height;
                                    spParentHeaders.AppendChild(sp);
                                }
                            }
                        }
                    }
                }
            }
            customReportGridHeaderDataTemplate.VisualTree = spParentHeaders;
            return customReportGridHeaderDataTemplate;
        }

        /// <summary>
        /// Rewrites every non-empty Title on the items inside each Header section into a binding
        /// path for headerDataObj, and returns the same element. Running it again leaves paths
        /// alone, because a dotted path names no property and GetBindingMenmeder returns it
        /// unchanged.
        /// </summary>
        private XElement GetModifedBindingsOfHeader(XElement printDesignXele, object headerDataObj)
        {
            foreach (XElement bodyXele in printDesignXele.Elements().Elements().Elements().ToList())
            {
                if (bodyXele.Name.ToString() == "Header")
                {
                    foreach (XElement colsXele in bodyXele.Elements().Elements().ToList())
                    {
                        if (colsXele.Attribute("Title") != null && !string.IsNullOrEmpty(colsXele.Attribute("Title").Value))
                            colsXele.SetAttributeValue("Title", GetBindingMenmeder(headerDataObj, colsXele.Attribute("Title").Value));
                    }
                }
            }

            return printDesignXele;
        }

        /// <summary>
        /// Turns a property name into a binding path based on the property's type name, matched
        /// without namespace. A property Party of type PartyMstData gives Party.BaseData.Name, and
        /// Status of type CommonMstData gives Status.Name. An unknown name or any other type is
        /// returned as is. obj must not be null, since GetType is called on it.
        /// </summary>
        public string GetBindingMenmeder(object obj, string pname)
        {
            PropertyInfo prop = obj.GetType().GetProperty(pname);
            if (prop != null)
            {
                Type propertyType = prop.PropertyType;
                if (propertyType.Name == "CommonMstData" || propertyType.Name == "MstType")
                {
                    return pname + ".Name";
                }
                else if (propertyType.Name == "PartyMstData" || propertyType.Name == "ItemMstData" || propertyType.Name == "SizeSetSizesData"
                    || propertyType.Name == "HotelRoomTypesMstData" || propertyType.Name == "VehicleMstData" || propertyType.Name == "BarcodePolicyMstData")
                {
                    return pname + ".BaseData.Name";
                }
                else
                {
                    return pname;
                }
            }
            else
                return pname;
        }

        /// <summary>
        /// Resets IsPrinted from 1 to 0 on a design's XML between copies, but only when there is
        /// more than one copy or more than one design. It covers each Header section and its direct
        /// children, the Rows children of each section whose name contains Body, and each Footer
        /// section and its direct children. Items nested deeper inside header rows are not reset,
        /// and values other than 1 are left as they are.
        /// </summary>
        public void GetNoOfCopiesIsPrintedData(int noOfCopies, XElement designXEle, int printDesignsCount)
        {
            if (noOfCopies > 1 || printDesignsCount > 1)
            {
                foreach (XElement headerXEle in designXEle.Elements().Elements().Elements("Header"))
                {
                    if (headerXEle.Attribute("IsPrinted") != null)
                    {
                        if (headerXEle.Attribute("IsPrinted").Value == "1")
                        {
                            headerXEle.Attribute("IsPrinted").Value = "0";
                        }
                    }

                    foreach (XElement colsXEle in headerXEle.Elements())
                    {
                        if (colsXEle.Attribute("IsPrinted") != null)
                        {
                            if (colsXEle.Attribute("IsPrinted").Value == "1")
                            {
                                colsXEle.Attribute("IsPrinted").Value = "0";
                            }
                        }
                    }
                }

                // Sections named exactly Body. The name-based loop below visits them again, which
                // changes nothing, since the reset only turns 1 into 0.
                foreach (XElement colsXEle in designXEle.Elements().Elements().Elements("Body").Elements("Rows").Elements())
                {
                    if (colsXEle.Attribute("IsPrinted") != null)
                    {
                        if (colsXEle.Attribute("IsPrinted").Value == "1")
                        {
                            colsXEle.Attribute("IsPrinted").Value = "0";
                        }
                    }
                }
                List<XElement> designXEleList = designXEle.Elements().Elements().Elements().ToList();
                if (designXEleList != null && designXEleList.Count > 0)
                {
                    foreach (XElement bodyelement in designXEleList)
                    {
                        // Contains matches Body, Body1, Body2 and so on. The section name is then
                        // looked up again, so every section with that name is reset.
                        if (bodyelement.Name.ToString().Contains("Body"))
                        {
                            string bodyName = bodyelement.Name.ToString();
                            foreach (XElement bodyXEle in designXEle.Elements().Elements().Elements(bodyName))
                            {

                                List<XElement> resultXele = bodyXEle.Elements("Rows").Elements().ToList();
                                foreach (XElement colsXEle in resultXele)
                                {
                                    if (colsXEle.Attribute("IsPrinted") != null)
                                    {
                                        if (colsXEle.Attribute("IsPrinted").Value == "1")
                                        {
                                            colsXEle.Attribute("IsPrinted").Value = "0";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                foreach (XElement footerXEle in designXEle.Elements().Elements().Elements("Footer").ToList())
                {
                    if (footerXEle.Attribute("IsPrinted") != null)
                    {
                        if (footerXEle.Attribute("IsPrinted").Value == "1")
                        {
                            footerXEle.Attribute("IsPrinted").Value = "0";
                        }
                    }

                    foreach (XElement colsXEle in footerXEle.Elements())
                    {
                        if (colsXEle.Attribute("IsPrinted") != null)
                        {
                            if (colsXEle.Attribute("IsPrinted").Value == "1")
                            {
                                colsXEle.Attribute("IsPrinted").Value = "0";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one option per direct child of printDataXEle, whatever its name, and stores that
        /// child on the option as its design. The collection is not cleared first.
        /// </summary>
        public void GetPrintFormatsData(XElement printDataXEle, ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            foreach (XElement dataXEle in printDataXEle.Elements())
            {
                PrintOptionsData pod = GetPrintFormatData(dataXEle);
                pod.PrintFormatDataXEle = dataXEle;
                printOptionsDataSource.Add(pod);
            }
        }

        /// <summary>
        /// Requires PrintFormatName and NoOfCopies attributes; a missing one throws. PrintMode
        /// defaults to LaserPrint, and an empty or missing DefaultPrinter falls back to the system
        /// default printer name. DoNotShowPromptWhilePrinting is read from the first grandchild,
        /// the design element under PrintFormat, and stays at the option's default when absent.
        /// </summary>
        private PrintOptionsData GetPrintFormatData(XElement dataXEle)
        {
            PrintOptionsData pod = new PrintOptionsData();
            pod.PrintFormatName = dataXEle.Attribute("PrintFormatName").Value;
            pod.NoOfCopies = dataXEle.Attribute("NoOfCopies").Value;
            if (dataXEle.Attribute("PrintMode") != null && !string.IsNullOrEmpty(dataXEle.Attribute("PrintMode").Value))
            {
                pod.PrintMode = dataXEle.Attribute("PrintMode").Value;
            }
            else
            {
                pod.PrintMode = FusilPrintMode.LaserPrint.ToString();
            }
            // A new PrintDocument reports the default printer in its PrinterSettings.
            PrintDocument document = new PrintDocument();
            if (dataXEle.Attribute("DefaultPrinter") != null)
            {
                if (!string.IsNullOrEmpty(dataXEle.Attribute("DefaultPrinter").Value))
                {
                    pod.DefaultPrinter = dataXEle.Attribute("DefaultPrinter").Value;
                }
                else
                {
                    string prntr = document.PrinterSettings.PrinterName;
                    pod.DefaultPrinter = prntr;
                }
            }
            else
            {
                string prntr = document.PrinterSettings.PrinterName;
                pod.DefaultPrinter = prntr;
            }

            List<XElement> pdChildEles = dataXEle.Elements().Elements().ToList();
            if (pdChildEles != null && pdChildEles.Count > 0)
            {
                if (pdChildEles[0].Attribute("DoNotShowPromptWhilePrinting") != null)
                {
                    // Convert.ToInt32 throws on a non-numeric value.
                    pod.DoNotShowPromptWhilePrinting = Convert.ToInt32(pdChildEles[0].Attribute("DoNotShowPromptWhilePrinting").Value);
                }
            }
            return pod;
        }

        /// <summary>
        /// Fallback when the database has no designs. A file named after the menu item in the
        /// DefaultPrintFormats folder of the application directory is used first. If the folder or
        /// file is missing, a report design is built from the columns. A parse or attribute error
        /// in the file shows its message and returns the empty PrintFormatData root.
        /// </summary>
        private XElement PrintProcessFromFileIfThereAreNoPrintDesignsForReports(List<FusilReportColumnsData> visibileReportColumnsList)
        {
            XElement printDataXEle = new XElement("PrintFormatData" );
            FusilMenuItemData fusilMenuItemData = new ListHelper().GetFusilMenuItemData(_fmData.MenuItemId);

            string directoryPath = AppDomain.CurrentDomain.BaseDirectory + "DefaultPrintFormats";
            DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
            if (directoryInfo.Exists)
            {
                // The file name is the menu item's name plus .xml.
                string filePath = directoryPath + "\\" + fusilMenuItemData.MenuItemName + ".xml";
                if (File.Exists(filePath))
                {
                    FileInfo fi = new FileInfo(filePath);
                    string fileStr = fi.OpenText().ReadToEnd();
                    // The try also covers GetPrintFormatXElementAsSQL. So a missing required
                    // attribute in the file ends here too, before anything is added to the root.
                    try
                    {
                        XElement printDataXEleFromFile = XElement.Parse(fileStr);
                        printDataXEle = GetPrintFormatXElementAsSQL(printDataXEleFromFile, printDataXEle);
                    }
                    catch (Exception ex)
                    {
                        new CustomMessageBox(MessageType.Normal, ex.Message).ShowDialog();
                    }
                }
                else
                {
                    printDataXEle = GetPrintWithoutPrintDesign(visibileReportColumnsList);
                }
            }
            else
            {
                printDataXEle = GetPrintWithoutPrintDesign(visibileReportColumnsList);
            }

            return printDataXEle;
        }

        /// <summary>
        /// Reshapes a file design into the database shape and appends it to the given root. The
        /// result is a PrintFomat element carrying eight attributes copied from the file root,
        /// holding a PrintFormat element that wraps the whole file root. All eight attributes must
        /// exist on the file root. The nesting matters because later code walks fixed levels, such
        /// as three levels down from PrintFomat to reach Header and Body1.
        /// </summary>
        private XElement GetPrintFormatXElementAsSQL(XElement printFormatXEle, XElement printFormatFinalXElement)
        {
            XElement printFormatAsSQlXEle = new XElement("PrintFomat");
            printFormatAsSQlXEle.Add(new XAttribute("MenuItemId", printFormatXEle.Attribute("MenuItemId").Value));
            printFormatAsSQlXEle.Add(new XAttribute("MenuItemName", printFormatXEle.Attribute("MenuItemName").Value));
            printFormatAsSQlXEle.Add(new XAttribute("PrintFormatName", printFormatXEle.Attribute("PrintFormatName").Value));
            printFormatAsSQlXEle.Add(new XAttribute("PrintMode", printFormatXEle.Attribute("PrintMode").Value));
            printFormatAsSQlXEle.Add(new XAttribute("DefaultPrinter", printFormatXEle.Attribute("DefaultPrinter").Value));
            printFormatAsSQlXEle.Add(new XAttribute("NoOfCopies", printFormatXEle.Attribute("NoOfCopies").Value));
            printFormatAsSQlXEle.Add(new XAttribute("IsDefault", printFormatXEle.Attribute("IsDefault").Value));
            printFormatAsSQlXEle.Add(new XAttribute("UserId", printFormatXEle.Attribute("UserId").Value));
            XElement printDesignXEle = new XElement("PrintFormat", printFormatXEle);
            printFormatAsSQlXEle.Add(printDesignXEle);

            printFormatFinalXElement.Add(printFormatAsSQlXEle);
            return printFormatFinalXElement;
        }

        /// <summary>
        /// Builds a report design from the visible columns. It asks the database for the shared
        /// reports design and, if that is empty, builds a default one after asking for page
        /// orientation. Body sections then get the column list and GenerateAutoFooter = 1, each
        /// Header gets company, menu-name and report-option labels, and Body sections are moved
        /// down to start below them. A cancelled orientation dialog returns the empty Data element.
        /// </summary>
        private XElement GetPrintWithoutPrintDesign(List<FusilReportColumnsData> visibileReportColumnsList)
        {
            string result = string.Empty;
            XElement reportDataXEle = new XElement("Data");

            XElement getPrintForReports = new XElement("PrintFormat",
                                                      new XAttribute("MenuItemId", (int)MenuItemId.FusilReports));
            result = new DataConnHelper().GetResultFromDataBase(SPName.SPUDCRUDPrintFormat.ToString(),
                getPrintForReports, TransType.GetPrintFormatForReports.ToString());

            // An answer with no child elements counts as no design, the same as an empty answer.
            if (!string.IsNullOrEmpty(result))
            {
                XElement xmlText = XElement.Parse(result);

                if (xmlText.HasElements)
                {
                    reportDataXEle = xmlText;
                }
                else
                {
                    string defaultPrintFormatXEleSyntax = GetDefaultPrintFormatSyntax();

                    if (!string.IsNullOrEmpty(defaultPrintFormatXEleSyntax))
                        reportDataXEle = XElement.Parse(defaultPrintFormatXEleSyntax);
                }
            }
            else
            {
                string defaultPrintFormatXEleSyntax = GetDefaultPrintFormatSyntax();

                if (!string.IsNullOrEmpty(defaultPrintFormatXEleSyntax))
                    reportDataXEle = XElement.Parse(defaultPrintFormatXEleSyntax);
            }

            if (reportDataXEle != null)
            {
                if (reportDataXEle.HasElements)
                {
                    #region Adding dynamic column properties to Body1 Element
                    // RNo followed by the visible columns. The same element list is added to
                    // several places, and LINQ to XML clones nodes that already have a parent, so
                    // each place gets its own copy.
                    List<XElement> headerColumnLine = GetColumnsXElementList(visibileReportColumnsList);
                    foreach (XElement bodyXele in reportDataXEle.Elements().Elements().Elements("Body").ToList())
                    {
                        // XElement.Add throws when the attribute already exists, so the section
                        // must not already carry GenerateAutoFooter.
                        bodyXele.Add(new XAttribute("GenerateAutoFooter", 1));
                        // The column list goes into every child of each Body section, such as its
                        // Columns element.
                        foreach (XElement colXEle in bodyXele.Elements())
                        {
                            colXEle.Add(headerColumnLine);
                        }
                    }

                    int bodyChkNo = 1;
                    // The name is built once, as Body1, when the loop starts. Incrementing
                    // bodyChkNo does not change which elements are visited.
                    foreach (XElement bodyXele in reportDataXEle.Elements().Elements().Elements("Body" + bodyChkNo.ToString()))
                    {
                        bodyXele.Add(new XAttribute("GenerateAutoFooter", 1));
                        foreach (XElement colXEle in bodyXele.Elements())
                        {
                            // With no Columns child, a new one holding the column list is added.
                            // Otherwise only an empty Columns element is filled, as in the default
                            // design. A Body1 with no children at all is never entered here and
                            // gets no columns.
                            List<XElement> colEle = bodyXele.Elements().Where(x => x.Name.ToString().Equals("Columns")).ToList();
                            if (colEle != null && colEle.Count == 0)
                            {
                                XElement dynColXEle = new XElement("Columns");
                                dynColXEle.Add(headerColumnLine);
                                bodyXele.Add(dynColXEle);
                            }
                            else
                            {
                                if (colXEle.Name.ToString().Equals("Columns"))
                                {
                                    if (!colXEle.HasElements)
                                    {
                                        colXEle.Add(headerColumnLine);
                                    }
                                }
                            }
                        }
                        bodyChkNo++;
                    }
                    #endregion

                    #region Header

                    // Top at which the body will start. It ends as the value for the last Header
                    // processed.
                    double _topFour = 0;
                    List<XElement> headerList = reportDataXEle.Elements().Elements().Elements("Header").ToList();
                    foreach (XElement parentElement in headerList)
                    {
                        if (parentElement.HasElements)
                        {
                            foreach (XElement pChildElement in parentElement.Elements())
                            {
                                // GBHeader parent Element
                                if (pChildElement.Name.ToString().Equals("GBHeader"))
                                {
                                    // Existing header: the report labels go below the bottom of
                                    // its lowest items.
                                    double maxTop4 = GetMaxTop(pChildElement);
                                    _topFour = GetReportOptionsData(pChildElement, maxTop4);
                                }
                            }
                        }
                        else
                        {
                            // Empty header, as in the default design: a GBHeader is added and
                            // filled with company labels from top 30, then the report labels.
                            string gbHeaderSyntax = "<GBHeader Left='30' Top='0' Height='300' Width='800' IsFooterTitle='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0'/> ";
                            XElement gbHeaderXele = XElement.Parse(gbHeaderSyntax);
                            parentElement.Add(gbHeaderXele);

                            //GBHeader parent Element
                            foreach (XElement gbHeaderDataXele in parentElement.Elements())
                            {
                                if (gbHeaderDataXele.Name.ToString().Equals("GBHeader"))
                                {
                                    double maxTop3 = GetMaxTop(gbHeaderDataXele);
                                    // AddCompanyProperties ignores maxTop3 and starts at 30. With
                                    // all four company lines the labels sit at 30, 55, 80 and 105,
                                    // giving 130. The menu name then sits at 130 and an option row
                                    // at 155, so the body starts at 180.
                                    maxTop3 = AddCompanyProperties(gbHeaderDataXele, maxTop3);
                                    _topFour = GetReportOptionsData(gbHeaderDataXele, maxTop3);
                                }
                            }
                        }
                    }

                    #endregion

                    #region Body

                    //Body Element
                    int chkNo3 = 1;
                    foreach (XElement bodyXele in reportDataXEle.Elements().Elements().Elements("Body" + chkNo3.ToString()))
                    {
                        if (bodyXele.Attribute("Top") != null)
                        {
                            // Only sections that already have Top are moved. The generated default
                            // Body1 has Top 0, which becomes the header's bottom.
                            bodyXele.Attribute("Top").Value = _topFour.ToString();
                        }
                        chkNo3++;
                    }

                    // Plain Body sections get the same start position.
                    foreach (XElement bodyXele in reportDataXEle.Elements().Elements().Elements("Body"))
                    {
                        if (bodyXele.Attribute("Top") != null)
                        {
                            bodyXele.Attribute("Top").Value = _topFour.ToString();
                        }
                    }

                    #endregion
                }
            }

            return reportDataXEle;
        }

        /// <summary>
        /// Builds the print columns: a fixed RNo column 35 wide with no decimals, then one column
        /// per visible report column using the template defaults. Name and Title take the column
        /// name, and Caption takes the caption or else the name. Width takes the column width,
        /// RequiredTotal is 0 for AmountText and the column's Total otherwise, and ColumnDataType
        /// takes the data type. Report columns named exactly RNo or Rno are skipped, since RNo is
        /// already first.
        /// </summary>
        private List<XElement> GetColumnsXElementList(List<FusilReportColumnsData> visibileReportColumnsList)
        {
            List<XElement> xeleList = new List<XElement>();
            string syntaxRNo = "<ColumnName Title='RNo' Name='RNo' Caption='RNo' ColumnHeaderAlignment='Left' Alignment='Left' ColumnType='NonNumericColumn' DecimalPlaces='0' Width='35' FontSize='12' FontType='Tahoma' FontStyle='Regular' WordWrap='0' MultiLinePrint='0' PrintPageTotals='0' Hide='0' />";
            XElement rtnR = XElement.Parse(syntaxRNo);
            xeleList.Add(rtnR);
            foreach (FusilReportColumnsData col in visibileReportColumnsList)
            {
                // Parsed afresh for each column, so every column gets its own element.
                string syntax = "<ColumnName Title='' Name='' Caption='' ColumnHeaderAlignment='Left' Alignment='Left' ColumnType='NonNumericColumn' DecimalPlaces='2' Width='100' FontSize='12' FontType='Tahoma' FontStyle='Regular' WordWrap='0' MultiLinePrint='0' PrintPageTotals='0' Hide='0' />";
                XElement rtnXele = XElement.Parse(syntax);
                rtnXele.Attribute("Name").Value = col.ColumnName;
                rtnXele.Attribute("Title").Value = col.ColumnName;
                if (!string.IsNullOrEmpty(col.Caption))
                {
                    rtnXele.Attribute("Caption").Value = col.Caption;
                }
                else
                {
                    rtnXele.Attribute("Caption").Value = col.ColumnName;
                }
                rtnXele.Attribute("Width").Value = col.Width.ToString();
                if (col.DataType == "AmountText")
                {
                    rtnXele.Add(new XAttribute("RequiredTotal", 0));
                }
                else
                {
                    rtnXele.Add(new XAttribute("RequiredTotal", col.Total));
                }
                rtnXele.Add(new XAttribute("ColumnDataType", col.DataType));
                if (!col.ColumnName.Equals("RNo"))
                {
                    if (!col.ColumnName.Equals("Rno"))
                    {
                        xeleList.Add(rtnXele);
                    }
                }
            }

            return xeleList;
        }

        /// <summary>
        /// Asks for page orientation and returns a default design as XML text, or an empty string
        /// when the dialog is not confirmed. Both designs nest a PrintFomat under the root, a
        /// PrintFormat under that and the design element inside it. The design has an empty Header,
        /// a Body1 with empty Columns and an empty Footer. The landscape one adds Landscape = 1 and
        /// swaps PageHeight and PageWidth.
        /// </summary>
        private string GetDefaultPrintFormatSyntax()
        {
            PrintDocument pd = new PrintDocument();
            // Escaped because the name is spliced into a quoted attribute, where an apostrophe or
            // ampersand would break parsing.
            string prntr = SecurityElement.Escape(pd.PrinterSettings.PrinterName);
            string syntaxForDefaultPrintFormat = string.Empty;

            PrintModeWindow printModePopUp = new PrintModeWindow("OK","Cancel","Print Format");
            // Modal; the rest waits for the user's choice.
            printModePopUp.cwin.ShowDialog();
            if (printModePopUp != null && printModePopUp.cwin.OKClicked)
            {
                if (printModePopUp._data.Landscape == 0)
                {
                    syntaxForDefaultPrintFormat = " <PrintFormatData>" +
                        "  <PrintFomat EntityId='1' MenuItemId='2130' MenuItemName='2130' PrintFormatName='SI 1' PrintMode='LaserPrint' DefaultPrinter='" + prntr + "' NoOfCopies='1' IsDefault='1' UserId='1'>" +
                        "  <PrintFormat>" +
                        "  <PrintFormatData MenuItemId='2516' MenuItemName='2516' PrintFormatName='design1' PrintMode='LaserPrint' DefaultPrinter='Microsoft XPS Document Writer' NoOfCopies='1' IsDefault='1' UserId='1' FixedBody='0' PrintTwoCopiesInTheSamePage='0' ShouldNotPrintHeaderOnEveryPage='0' FooterShouldPrintOnEveryPage='0' PrintFooterOnLastPageWhereFooterDesigned='0' PageHeight='1056' PageWidth='816' Left='0' Top='0' Right='0' Bottom='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0'>" +
                        " <Header /><Body1 Left='30' Top='0' Height='200' FontSize='12' FontType='Tahoma' FontStyle='Regular' ColumnHeaderHeight='25' RowHeight='25' RowMargin='0' DoNotPrintBodyHeader='0' DoNotPrintHeaderBorderLines='0' DoNotPrintBodyBorderLines='0' PrintBorderLinesForEveryRow='0' GroupSimilarProducts='0' RequiredBandColumns='0' RequiredGroupTitles='0' SubTotal='0' GroupWiseSubTotals='0' PrintOnlySubTotals='0' BodyName='Body1'><Columns/></Body1>" +
                        " <Footer /></PrintFormatData>    " +
                        " </PrintFormat>" +
                        " </PrintFomat></PrintFormatData>";
                }
                else
                {
                    syntaxForDefaultPrintFormat = " <PrintFormatData>" +
                        "  <PrintFomat EntityId='1' MenuItemId='2130' MenuItemName='2130' PrintFormatName='SI 1' PrintMode='LaserPrint' DefaultPrinter='" + prntr + "' NoOfCopies='1' IsDefault='1' UserId='1'>" +
                        "  <PrintFormat>" +
                        "  <PrintFormatData MenuItemId='2516' MenuItemName='2516' PrintFormatName='design1' PrintMode='LaserPrint' DefaultPrinter='Microsoft XPS Document Writer' NoOfCopies='1' IsDefault='1' UserId='1' FixedBody='0' PrintTwoCopiesInTheSamePage='0' ShouldNotPrintHeaderOnEveryPage='0' FooterShouldPrintOnEveryPage='0' PrintFooterOnLastPageWhereFooterDesigned='0' Landscape='1' PageHeight='816' PageWidth='1056' Left='0' Top='0' Right='0' Bottom='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0'>" +
                        " <Header /><Body1 Left='30' Top='0' Height='200' FontSize='12' FontType='Tahoma' FontStyle='Regular' ColumnHeaderHeight='25' RowHeight='25' RowMargin='0' DoNotPrintBodyHeader='0' DoNotPrintHeaderBorderLines='0' DoNotPrintBodyBorderLines='0' PrintBorderLinesForEveryRow='0' GroupSimilarProducts='0' RequiredBandColumns='0' RequiredGroupTitles='0' SubTotal='0' GroupWiseSubTotals='0' PrintOnlySubTotals='0' BodyName='Body1'><Columns/></Body1>" +
                        " <Footer /></PrintFormatData>    " +
                        " </PrintFormat>" +
                        " </PrintFomat></PrintFormatData>";
                }
            }
            return syntaxForDefaultPrintFormat;
        }

        /// <summary>
        /// Returns the bottom of the lowest items: the largest Top plus the largest Height among
        /// items at that Top. Items at Top 30 with height 25, and at Top 55 with heights 25 and 40,
        /// give 95. Every child needs Top, and those at the largest Top need Height, or an
        /// exception follows. No children gives 0.
        /// </summary>
        private double GetMaxTop(XElement gbHeaderDataXele)
        {
            double _top = 0;
            List<XElement> headerChdXele = gbHeaderDataXele.Elements().ToList();
            if (headerChdXele != null && headerChdXele.Count > 0)
            {
                double maxTop = headerChdXele.Max(x => Convert.ToDouble(x.Attribute("Top").Value));
                double maxTopHgt = 0;
                // The match compares text, so a Top written as 55.0 does not equal 55, and the
                // height then counts as 0.
                List<XElement> topMatchedData = headerChdXele.Where(x => x.Attribute("Top").Value.Equals(maxTop.ToString())).ToList();
                if (topMatchedData != null && topMatchedData.Count > 0)
                {
                    maxTopHgt = topMatchedData.Max(x => Convert.ToDouble(x.Attribute("Height").Value));
                }
                _top = maxTop + maxTopHgt;
            }

            return _top;
        }

        /// <summary>
        /// Adds centred labels for company name, address lines and city, in that order, each 25
        /// high and 750 wide, from top 30 down. It returns the top below the last one, and the
        /// incoming top is replaced by 30. A missing attribute is skipped without leaving a gap. An
        /// error shows its message and returns the top reached so far.
        /// </summary>
        private double AddCompanyProperties(XElement gbHeaderDataXele, double _top)
        {
            try
            {
                double _height = 25;
                _top = 30;
                XElement xCompanyInfo = GetCompanyInfoDataXEle();
                if (xCompanyInfo != null && xCompanyInfo.HasElements)
                {

                    foreach (XElement comapanyData in xCompanyInfo.Elements())
                    {
                        if (comapanyData.Name.ToString().Equals("CompanyInfoData"))
                        {
                            if (comapanyData.Attribute("CompanyName") != null)
                            {
                                // The value is escaped because it is spliced into a quoted
                                // attribute of XML text.
                                string syntax1 = "<ColumnName Type='Label' Title='' Value='" + SecurityElement.Escape(comapanyData.Attribute("CompanyName").Value) + "' Left='0' Top='" + _top.ToString() + "' Height='" + _height + "' Width='750' FontSize='13' FontType='Tahoma' FontStyle='Bold' Alignment='Center' DecimalPlaces='' DateFormat='' IsFooterTitle='0' WordWrap='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0' DefaultPrinting='1' />";
                                _top = _top + _height;
                                XElement xEle = XElement.Parse(syntax1);
                                gbHeaderDataXele.Add(xEle);
                            }

                            if (comapanyData.Attribute("Address1") != null)
                            {
                                string syntax2 = "<ColumnName Type='Label' Title='' Value='" + SecurityElement.Escape(comapanyData.Attribute("Address1").Value) + "' Left='0' Top='" + _top.ToString() + "' Height='" + _height + "' Width='750' FontSize='12' FontType='Tahoma' FontStyle='Regular' Alignment='Center' DecimalPlaces='' DateFormat='' IsFooterTitle='0' WordWrap='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0' DefaultPrinting='1'/>";
                                _top = _top + _height;
                                XElement xEle = XElement.Parse(syntax2);
                                gbHeaderDataXele.Add(xEle);
                            }

                            if (comapanyData.Attribute("Address2") != null)
                            {

                                string syntax2 = "<ColumnName Type='Label' Title='' Value='" + SecurityElement.Escape(comapanyData.Attribute("Address2").Value) + "' Left='0' Top='" + _top.ToString() + "' Height='" + _height + "' Width='750' FontSize='12' FontType='Tahoma' FontStyle='Regular' Alignment='Center' DecimalPlaces='' DateFormat='' IsFooterTitle='0' WordWrap='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0' DefaultPrinting='1'/>";
                                _top = _top + _height;
                                XElement xEle = XElement.Parse(syntax2);
                                gbHeaderDataXele.Add(xEle);
                            }

                            if (comapanyData.Attribute("City") != null)
                            {
                                string syntax2 = "<ColumnName Type='Label' Title='' Value='" + SecurityElement.Escape(comapanyData.Attribute("City").Value) + "' Left='0' Top='" + _top.ToString() + "' Height='" + _height + "' Width='750' FontSize='12' FontType='Tahoma' FontStyle='Regular' Alignment='Center' DecimalPlaces='' DateFormat='' IsFooterTitle='0' WordWrap='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0' DefaultPrinting='1'/>";
                                _top = _top + _height;
                                XElement xEle = XElement.Parse(syntax2);
                                gbHeaderDataXele.Add(xEle);
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(MessageType.Normal, ex.Message).ShowDialog();
            }

            return _top;
        }

        /// <summary>
        /// Adds a centred menu-name label at the given top. When the report has options, it adds
        /// one row of option labels below it at Left 30, 190, 350 and on, each 160 wide. It returns
        /// the top below what was added: the given top plus 25, or plus 50 with options.
        /// </summary>
        private double GetReportOptionsData(XElement gbHeaderDataXele, double _top)
        {
            double _height = 25;
            double _topOne = 30;

            FusilMenuItemData fusilMenuItemData = new ListHelper().GetFusilMenuItemData(_fmData.MenuItemId);
            XElement menuItemNameEle = GetOptionXElementForMenuItemName(fusilMenuItemData.MenuItemName, _top, _height);
            gbHeaderDataXele.Add(menuItemNameEle);
            _top = _top + _height;
            if (_reportData != null && _reportData.reportOptionsList != null && _reportData.reportOptionsList.Count() > 0)
            {
                string textBoxHeader = string.Empty;
                foreach (FusilReportColumnsData data in _reportData.reportOptionsList)
                {
                    if (!string.IsNullOrEmpty(data.Caption))
                    {
                        // A caption, when present, is used for the label text instead of the
                        // column name.
                        textBoxHeader = data.Caption;
                    }
                    else
                        textBoxHeader = data.ColumnName;

                    string value = GetValueByDataType(data);

                    XElement optionXEle = GetOptionXElement(textBoxHeader, value, _topOne, _top, _height, 160, 12);
                    gbHeaderDataXele.Add(optionXEle);
                    // Each option shifts 160 to the right; they all share one row.
                    _topOne = _topOne + 160;
                }
                // The top moves down once for the whole option row.
                _top = _top + _height;
            }

            return _top;
        }

        /// <summary>
        /// Reads the option's current value by data type: DateTime as dd-MM-yyyy, String as is,
        /// Object by its Name, and the decimal types as decimal text. Other types give an empty
        /// string.
        /// </summary>
        private string GetValueByDataType(FusilReportColumnsData data)
        {
            string value = string.Empty;
            if (data.DataType.Equals(FusilDataTypes.DateTime.ToString()))
            {
                value = _reportData._reportOptData.GetDateTimeResultOfMember(data.ColumnName).ToString("dd-MM-yyyy");
                return value;
            }
            else
                if (data.DataType.Equals(FusilDataTypes.String.ToString()))
            {
                value = _reportData._reportOptData.GetStringResultOfMember(data.ColumnName);
                return value;
            }
            else
                if (data.DataType.Equals(FusilDataTypes.Object.ToString()))
            {
                // Object options are read as CommonMstData and shown by Name.
                string valu = _reportData._reportOptData.GetCommonMstDataResultOfMember(data.ColumnName).Name.ToString();
                return valu;
            }
            else
                if (data.DataType.Equals(FusilDataTypes.Decimal.ToString()) || data.DataType.Equals(FusilDataTypes.LongDecimal.ToString())
                || data.DataType.Equals(FusilDataTypes.CurrencyDecimal.ToString()) || data.DataType.Equals(FusilDataTypes.VoucherCompliedDecimal.ToString()))
            {
                value = _reportData._reportOptData.GetDecimalResultOfMember(data.ColumnName).ToString();
                return value;
            }
            else
                    if (data.DataType.Equals("Decimal"))
            {
                value = _reportData._reportOptData.GetDecimalResultOfMember(data.ColumnName).ToString();
                return value;
            }
            else
                return value;
        }

        /// <summary>
        /// Builds a bold, centred option label whose text is the header, a colon and the value,
        /// such as Branch : Main. It has no DefaultPrinting, so CreateDataTemplate places it by its
        /// Left margin.
        /// </summary>
        private XElement GetOptionXElement(string textBoxHeader, string value, double left, double _top, double height, int width, int fontSize)
        {
            XElement designXEle = new XElement("ColumnName",
              new XAttribute("Type", "Label"),
              new XAttribute("Title", string.Empty),
              new XAttribute("Value", textBoxHeader + " : " + value),
              new XAttribute("Left", left),
              new XAttribute("Top", _top),
              new XAttribute("Height", height),
              new XAttribute("Width", width),
              new XAttribute("FontSize", fontSize),
              new XAttribute("FontType", "Tahoma"),
              new XAttribute("FontStyle", "Bold"),
              new XAttribute("Alignment", "Center"),
              new XAttribute("DecimalPlaces", string.Empty),
              new XAttribute("DateFormat", string.Empty),
              new XAttribute("IsFooterTitle", 0),
              new XAttribute("WordWrap", 0),
              new XAttribute("BLLeft", 0),
              new XAttribute("BLTop", 0),
              new XAttribute("BLRight", 0),
              new XAttribute("BLBottom", 0));

            return designXEle;
        }

        /// <summary>
        /// Menu-name label: bold, size 13, 750 wide at Left 0. DefaultPrinting = 1 makes
        /// CreateDataTemplate centre it instead of offsetting it.
        /// </summary>
        private XElement GetOptionXElementForMenuItemName(string menuItemName, double top, double height)
        {
            XElement designXEle = new XElement("ColumnName",
              new XAttribute("Type", "Label"),
              new XAttribute("Title", string.Empty),
              new XAttribute("Value", menuItemName),
              new XAttribute("Left", 0),
              new XAttribute("Top", top),
              new XAttribute("Height", height),
              new XAttribute("Width", 750),
              new XAttribute("FontSize", 13),
              new XAttribute("FontType", "Tahoma"),
              new XAttribute("FontStyle", "Bold"),
              new XAttribute("Alignment", "Center"),
              new XAttribute("DecimalPlaces", string.Empty),
              new XAttribute("DateFormat", string.Empty),
              new XAttribute("IsFooterTitle", 0),
              new XAttribute("WordWrap", 0),
              new XAttribute("BLLeft", 0),
              new XAttribute("BLTop", 0),
              new XAttribute("BLRight", 0),
              new XAttribute("BLBottom", 0),
              new XAttribute("DefaultPrinting", 1));

            return designXEle;
        }

        /// <summary>
        /// Sends an empty CompanyInfo request element. When the answer is empty it returns that
        /// element, so callers find no company children.
        /// </summary>
        public XElement GetCompanyInfoDataXEle()
        {
            XElement xACompanyInfo = new XElement("CompanyInfo");
            string result = new DataConnHelper().GetResultFromDataBase(SPName.SPUDCRUDCompanyFinal.ToString(), xACompanyInfo, TransType.GetCompanyInfo.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement companyDataXele = XElement.Parse(result);
                xACompanyInfo = companyDataXele;
            }

            return xACompanyInfo;
        }
    }
}
