/*
 * Gathers the print layouts stored for one menu item and the signed-in user, decides whether to
 * ask the user which to use, and prints them. Printing goes through PrintWorkerNewForSyraTo or,
 * when advanced report printing is on, through DevExpress grid previews with a generated header.
 * When the server returns no layout, the report methods fall back to a layout file named after the
 * menu item or to one built from the report columns, and PrintProcess falls back to the file
 * alone. Each layout becomes a PrintOptionsData that keeps its own XML element; the print methods
 * look layouts up again by PrintFormatName, wrap plain rows into a Body1 object, split rows by
 * ProductType when Body1 asks for it, and reset IsPrinted flags between copies. Instance fields
 * carry the menu item, the report options panel and header object read while building a header,
 * and the email settings copied into the worker before each print call.
 */
using DevExpress.Xpf.Printing;
using GarlaRex.ControlFactory;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using ValdaVio;
using IxneTor;
using System.IO;
using System.Windows.Controls;
using TalleTor.Constants;
using Microsoft.Win32;
using DevExpress.Xpf.Grid;
using System.Reflection;
using System.Windows.Data;
using DevExpress.Xpf.Editors;
using BribeVo;
using System.Windows;
using TalleTor.Helpers;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using System.Net.NetworkInformation;
using System.Drawing.Printing;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// One instance serves one menu item: the id given to the constructor is used for every layout
    /// request, the fallback file name, the generated title row and the mail call. The email fields
    /// are public and must be set before a print method runs, because they are copied into the
    /// print worker at print time and read again when mailing. The panel and header fields keep the
    /// values from the last report call that set them, so a later call on the same instance still
    /// sees them.
    /// </summary>
    public class NewPrintHelper
    {
        /// <summary>
        /// Numeric menu item id. It is sent with every PrintFormats request, compared with the
        /// MenuItemId attribute in the barcode filter, and used to look up the menu item name for
        /// the fallback file and the generated title row.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Supplies the visible report columns for the grid fallback, and sends the mail that
        /// follows an email-mode print run.
        /// </summary>
        ConfigurationHelper ch;
        /// <summary>
        /// Only ModeValidation is used from this helper. Its result, or an available network,
        /// decides whether the automatic print methods fetch company data before printing.
        /// </summary>
        ModeHelper mh = new ModeHelper();
        /// <summary>
        /// Every database round trip in this class goes through this helper: stored print layouts,
        /// shared fallback layouts and company data. Each request is named by a stored procedure
        /// and a TransType string.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// Shows the error text for unreadable layout files, failed company lines, missing
        /// transaction layouts and automatic print runs that throw.
        /// </summary>
        MSGHelper msh;
        /// <summary>
        /// Options panel of the report screen. GetReportOptionsData walks its children to print the
        /// chosen filters in a generated header. It stays null unless a report overload that takes
        /// a panel has run on this instance.
        /// </summary>
        StackPanel _reportOptions;
        /// <summary>
        /// Header object of the last report overload that set it. Filter controls are bound to its
        /// properties, and GetReportOptionsData reads their values through reflection by the
        /// binding path.
        /// </summary>
        object _headerObj;
        /// <summary>
        /// Email mode switch. When true, the email fields below are copied into each print worker,
        /// one mail is sent after the run, and PrintProcess with a variation treats the dialog's
        /// picks differently.
        /// </summary>
        public bool _emailPrintHelper = false;
        /// <summary>
        /// Copied into the worker only in email mode. With email mode off, the worker keeps
        /// whatever value it starts with.
        /// </summary>
        public bool _enableDateExt = true;
        /// <summary>
        /// Voucher number handed to the worker in email mode; this class does nothing else with it.
        /// </summary>
        public string _emailVoucherNo = string.Empty;
        /// <summary>
        /// Recipient passed to SendingMailForTransactions after the run. It is not copied into the
        /// worker.
        /// </summary>
        public string _toMailId = string.Empty;
        /// <summary>
        /// The two password fields are handed to the worker in email mode only; this class does not
        /// read them otherwise.
        /// </summary>
        public string _ownerPwd = string.Empty;
        public string _userPwd = string.Empty;

        /// <summary>
        /// The menu item decides which stored layouts and which fallback file are used.
        /// </summary>
        public NewPrintHelper(MenuItemId menuItemId)
        {
            // Helpers are created per instance, so each NewPrintHelper has its own database,
            // configuration and message helpers. The enum is stored by its numeric value, the same
            // form the int constructor takes, so both constructors leave the instance in the same
            // state.
            dch = new DataConnHelper();
            _menuItemId = Convert.ToInt32(menuItemId);
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
        }

        /// <summary>
        /// Takes the raw id. Nothing checks that a menu item with this id exists; that matters only
        /// when a fallback path later reads the menu item name, which is used without a null check.
        /// </summary>
        public NewPrintHelper(int menuItemId)
        {
            dch = new DataConnHelper();
            _menuItemId = menuItemId;
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
        }
        

        /// <summary>
        /// Returns the company data from the database. When nothing comes back, it returns an empty
        /// CompanyInfo element instead of null.
        /// </summary>
        public XElement GetCompanyInfoDataXEle()
        {

            // The request element doubles as the default result, so callers get a CompanyInfo
            // element with no children when the database returns nothing, and never have to test
            // for null.
            XElement companyInfoReqXele = new XElement("CompanyInfo");

            // The company request goes to its own stored procedure, separate from the one used for
            // print layouts.
            string companyInfoResult = dch.GetResultFromDataBase(SPName.CompanyInfoXmlReqAndResProc.ToString(), companyInfoReqXele, TransType.CompanyInfo.ToString());

            if (!string.IsNullOrEmpty(companyInfoResult))
            {
                // A non-empty result must be well-formed XML. Parse throws otherwise, and this
                // method does not catch it, so the caller's own handling decides what the user
                // sees. AddCompanyProperties and the non-grid automatic print method catch it and
                // show a message.
                XElement companyInfoResultXele = XElement.Parse(companyInfoResult);

                // The parsed result replaces the request element entirely. CreateDataTemplate and
                // AddCompanyProperties then read attributes from its child elements, not from the
                // root.
                companyInfoReqXele = companyInfoResultXele;
            }

            return companyInfoReqXele;
        }

        /// <summary>
        /// Returns true in every case. Printing errors are either shown to the user or thrown,
        /// never reported through the return value.
        /// </summary>
        public bool PrintProcessForReports(object headerDataObj,
            IEnumerable<object> bodyDataObj,
            object footerDataObj,
            bool printSubTotals,
            List<ReportColumnsData> bindingMembersList)
        {


            // isPrintXmlExist is true only for layouts stored on the server. Layouts from a file
            // or built from columns print directly, with no dialog.
            bool isPrintXmlExist = false;
            // This stays 0 for the whole call and is passed on as the print variation, so report
            // prints never use another variation.
            int printFormantRecId = 0;

            // Filled by GetPrintFormatsData from either the server result or the fallback layout,
            // with one entry per child element of that result.
            ObservableCollection<PrintOptionsData> printOptionsDataSource =
                new ObservableCollection<PrintOptionsData>();

            string printXmlResult = string.Empty;

            // The request names the menu item and the signed-in user, so the server can return the
            // layouts for that pair. The same shape is built in every method of this class that
            // asks for PrintFormats.
            XElement printFormatReqXEle = new XElement("PrintFormatData", new XElement("PrintFormat", new XAttribute("MenuItemId", _menuItemId), 
            new XAttribute("UserId", LoginUserSession._userId)));

            // Both branches send the same request.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }
            else
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }


            // A null or empty result means the server has no layout for this menu item and user,
            // and the fallback below is tried.
            if (!string.IsNullOrEmpty(printXmlResult))
            {
                // Parse throws on a malformed result, and nothing in this method catches it, so
                // the exception reaches the caller of PrintProcessForReports.
                XElement printFormatXEle = XElement.Parse(printXmlResult);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);

                isPrintXmlExist = true;
            }
            else
            {
                // The fallback may read a layout file, show an error message, ask the user for
                // page orientation, or query the shared layouts. It can return an element with no
                // children, and the source then stays empty.
                XElement printFormatXEle = PrintProcessFromFileIfThereAreNoPrintDesignsForReports(bindingMembersList);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);
            }


            if (isPrintXmlExist)
            {
                // The window is created before it is known whether it will be shown, because its
                // SelectedDesignNameList is read further down on every path of this branch.
                PrintOptionsWindow popup = new PrintOptionsWindow(printOptionsDataSource);

                if (printOptionsDataSource.Count > 0)
                {
                    // Designs print without a dialog only when every one of them sets
                    // DoNotShowPromptWhilePrinting to 1. A single design without it brings the
                    // dialog back.
                    List<PrintOptionsData> optionData = printOptionsDataSource.Where(x =>
                    x.DoNotShowPromptWhilePrinting.Equals(1)).
                    ToList();
                    // Example: three designs with two of them flagged give 2 against 3, so the
                    // dialog path is taken. All three flagged give 3 against 3, and they all print
                    // at once without asking.
                    if (optionData.Count == printOptionsDataSource.Count)
                    {
                        // This call prints every design in the source, each with the number of
                        // copies it asks for, not only one design.
                        PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId
                            );
                    }
                    else
                    {
                        if (printOptionsDataSource.Count == 1)
                        {
                            // With one design, the retail option can also skip the dialog.
                            if (!LoginUserOptions.DonotPromptWhilePrintingInRetail)
                            {
                                // ShowDialog blocks until the window closes; the picks it records
                                // are handled after this if block, not here.
                                popup.ShowDialog();
                            }
                            else
                            {
                                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                                    headerDataObj,
                                    bodyDataObj,
                                    footerDataObj,
                                    printFormantRecId);
                            }
                        }
                        else
                        {
                            // Two or more designs that are not all flagged always show the dialog,
                            // whatever the retail option says.
                            popup.ShowDialog();
                        }
                    }
                }
                else
                {
                    // No stored designs at all means the print goes on with an empty source only
                    // when printSubTotals is true.
                    if (printSubTotals)
                    {
                        // With an empty source, the design loop in the called method does not run,
                        // so only the company lookup and, in email mode, the mail call take place.
                        PrintProcessIfPrintOptionsDataSourceCountOnlyOne(
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
                    }
                }

                // The dialog result is checked even when the dialog was not shown, in which case
                // the list is empty. Picked designs print only when printSubTotals is true.
                if (popup.SelectedDesignNameList.Count > 0)
                {
                    if (printSubTotals)
                    {
                        // The picked designs print through the public overload that takes the
                        // selection list and looks each layout up again by name in the full
                        // source.
                        PrintProcessForSelectedDesign(popup.SelectedDesignList,
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
                    }
                }
            }
            else
            {
                // Fallback layouts go straight to printing. With a cancelled orientation dialog or
                // an unreadable file, the source is empty and nothing prints.
                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
            }

            return true;
        }

        /// <summary>
        /// Same selection flow as the overload above. The only addition is that the panel and
        /// header are stored first; they matter only when the fallback generates a header, since
        /// GetReportOptionsData reads them from the fields.
        /// </summary>
        public bool PrintProcessForReports(object headerDataObj,
            IEnumerable<object> bodyDataObj,
            object footerDataObj,
            bool printSubTotals,
            List<ReportColumnsData> bindingMembersList, StackPanel reportOptions)
        {
            // The options panel and header object are kept so that a generated header can list the
            // report filters.
            _reportOptions = reportOptions;
            _headerObj = headerDataObj;

            bool isPrintXmlExist = false;
            int printFormantRecId = 0;

            ObservableCollection<PrintOptionsData> printOptionsDataSource =
                new ObservableCollection<PrintOptionsData>();

            string printXmlResult = string.Empty;

            XElement printFormatReqXEle = new XElement("PrintFormatData", new XElement("PrintFormat", new XAttribute("MenuItemId", _menuItemId), 
            new XAttribute("UserId", LoginUserSession._userId)));

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }
            else
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }


            if (!string.IsNullOrEmpty(printXmlResult))
            {
                XElement printFormatXEle = XElement.Parse(printXmlResult);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);

                isPrintXmlExist = true;
            }
            else
            {
                // The fields set at the top of this method must already hold this call's panel and
                // header here, because generating a header reads them during this call.
                XElement printFormatXEle = PrintProcessFromFileIfThereAreNoPrintDesignsForReports(bindingMembersList);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);
            }


            if (isPrintXmlExist)
            {
                PrintOptionsWindow popup = new PrintOptionsWindow(printOptionsDataSource);

                if (printOptionsDataSource.Count > 0)
                {
                    List<PrintOptionsData> optionData = printOptionsDataSource.Where(x =>
                    x.DoNotShowPromptWhilePrinting.Equals(1)).
                    ToList();
                    if (optionData.Count == printOptionsDataSource.Count)
                    {
                        PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId
                            );
                    }
                    else
                    {
                        if (printOptionsDataSource.Count == 1)
                        {
                            if (!LoginUserOptions.DonotPromptWhilePrintingInRetail)
                            {
                                popup.ShowDialog();
                            }
                            else
                            {
                                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                                    headerDataObj,
                                    bodyDataObj,
                                    footerDataObj,
                                    printFormantRecId);
                            }
                        }
                        else
                        {
                            popup.ShowDialog();
                        }
                    }
                }
                else
                {
                    if (printSubTotals)
                    {
                        PrintProcessIfPrintOptionsDataSourceCountOnlyOne(
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
                    }
                }

                if (popup.SelectedDesignNameList.Count > 0)
                {
                    if (printSubTotals)
                    {
                        PrintProcessForSelectedDesign(popup.SelectedDesignList,
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
                    }
                }
            }
            else
            {
                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
            }

            return true;
        }

        /// <summary>
        /// Same flow as above, but with the grid. Captions follow the grid's column headers, and
        /// advanced printing previews the grid instead.
        /// </summary>
        public bool PrintProcessForReports(DevExpDynamicReportGridControl dynamicReport, object headerDataObj,
            IEnumerable<object> bodyDataObj,
            object footerDataObj,
            bool printSubTotals,
            List<ReportColumnsData> bindingMembersList, StackPanel reportOptions)
        {
            // Stored before the layout request for the same reason as in the overload above: a
            // header generated by the fallback reads these fields.
            _reportOptions = reportOptions;
            _headerObj = headerDataObj;

            bool isPrintXmlExist = false;
            int printFormantRecId = 0;

            ObservableCollection<PrintOptionsData> printOptionsDataSource =
                new ObservableCollection<PrintOptionsData>();

            string printXmlResult = string.Empty;

            XElement printFormatReqXEle = new XElement("PrintFormatData", new XElement("PrintFormat", new XAttribute("MenuItemId", _menuItemId), 
            new XAttribute("UserId", LoginUserSession._userId)));

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }
            else
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }


            if (!string.IsNullOrEmpty(printXmlResult))
            {
                XElement printFormatXEle = XElement.Parse(printXmlResult);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);

                isPrintXmlExist = true;
            }
            else
            {
                // The columns here come straight from the caller, visible or not.
                // AdvancedPrintProcessForReports filters them through the column configuration
                // first.
                XElement printFormatXEle = PrintProcessFromFileIfThereAreNoPrintDesignsForReports(bindingMembersList);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);
            }


            if (isPrintXmlExist)
            {
                PrintOptionsWindow popup = new PrintOptionsWindow(printOptionsDataSource);

                if (printOptionsDataSource.Count > 0)
                {
                    List<PrintOptionsData> optionData = printOptionsDataSource.Where(x =>
                    x.DoNotShowPromptWhilePrinting.Equals(1)).
                    ToList();
                    if (optionData.Count == printOptionsDataSource.Count)
                    {
                        // The grid overload is called here, so the advanced printing option
                        // decides whether this prints through the worker or previews the grid.
                        PrintProcessIfPrintOptionsDataSourceCountOnlyOne(dynamicReport,
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId
                            );
                    }
                    else
                    {
                        if (printOptionsDataSource.Count == 1)
                        {
                            if (!LoginUserOptions.DonotPromptWhilePrintingInRetail)
                            {
                                popup.ShowDialog();
                            }
                            else
                            {
                                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(dynamicReport,
                                    printOptionsDataSource,
                                    headerDataObj,
                                    bodyDataObj,
                                    footerDataObj,
                                    printFormantRecId);
                            }
                        }
                        else
                        {
                            popup.ShowDialog();
                        }
                    }
                }
                else
                {
                    if (printSubTotals)
                    {
                        PrintProcessIfPrintOptionsDataSourceCountOnlyOne(
                            dynamicReport,
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
                    }
                }

                if (popup.SelectedDesignNameList.Count > 0)
                {
                    if (printSubTotals)
                    {
                        // The grid overload of the selected-design print renames Body1 captions
                        // from the grid before printing, or previews the grid when advanced
                        // printing is on.
                        PrintProcessForSelectedDesign(dynamicReport, popup.SelectedDesignList,
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
                    }
                }
            }
            else
            {
                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(dynamicReport,
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
            }

            return true;
        }

        /// <summary>
        /// The grid version that builds the fallback columns from the column configuration. It
        /// prints, or previews, even when the stored source is empty.
        /// </summary>
        public bool AdvancedPrintProcessForReports(DevExpDynamicReportGridControl dynamicReport, object headerDataObj,
            XElement bodyXEle,
            XElement configColumnsListXEle,
            StackPanel reportOptions)
        {
            _reportOptions = reportOptions;
            _headerObj = headerDataObj;

            bool isPrintXmlExist = false;

            ObservableCollection<PrintOptionsData> printOptionsDataSource =
                new ObservableCollection<PrintOptionsData>();

            string printXmlResult = string.Empty;

            XElement printFormatReqXEle = new XElement("PrintFormatData", new XElement("PrintFormat", new XAttribute("MenuItemId", _menuItemId), 
            new XAttribute("UserId", LoginUserSession._userId)));

            // Unlike the other entry points, this one sends the request once with no network
            // check.
            printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());

            if (!string.IsNullOrEmpty(printXmlResult))
            {
                XElement printFormatXEle = XElement.Parse(printXmlResult);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);

                isPrintXmlExist = true;
            }
            else
            {
                // Only visible columns are used, so the generated layout matches what the grid
                // shows.
                List<ReportColumnsData> columnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, bodyXEle, dynamicReport);

                // The generated layout gets these columns in Body1, so it lists the same columns
                // the grid shows.
                XElement printFormatXEle = PrintProcessFromFileIfThereAreNoPrintDesignsForReports(columnsList);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);
            }

            if (isPrintXmlExist)
            {
                PrintOptionsWindow popup = new PrintOptionsWindow(printOptionsDataSource);

                if (printOptionsDataSource.Count > 0)
                {
                    List<PrintOptionsData> optionData = printOptionsDataSource.Where(x =>
                    x.DoNotShowPromptWhilePrinting.Equals(1)).
                    ToList();
                    if (optionData.Count == printOptionsDataSource.Count)
                    {
                        // Every path of this method ends in a grid preview. The print worker is
                        // never used here, so email mode and copy counts have no effect.
                        AdvancedPrintProcessIfPrintOptionsDataSourceCountOnlyOne(dynamicReport,
                            printOptionsDataSource,
                            headerDataObj
                            );
                    }
                    else
                    {
                        if (printOptionsDataSource.Count == 1)
                        {
                            if (!LoginUserOptions.DonotPromptWhilePrintingInRetail)
                            {
                                popup.ShowDialog();
                            }
                            else
                            {
                                AdvancedPrintProcessIfPrintOptionsDataSourceCountOnlyOne(dynamicReport,
                                    printOptionsDataSource,
                                    headerDataObj);
                            }
                        }
                        else
                        {
                            popup.ShowDialog();
                        }
                    }
                }
                else
                {
                    // Unlike the other overloads, an empty stored source still previews here,
                    // without any printSubTotals check.
                    AdvancedPrintProcessIfPrintOptionsDataSourceCountOnlyOne(
                        dynamicReport,
                        printOptionsDataSource,
                        headerDataObj
                        );

                }

                // There is no printSubTotals flag on this method, so picked designs always preview
                // once the dialog has recorded a pick.
                if (popup.SelectedDesignNameList.Count > 0)
                {
                    AdvancedPrintProcessForSelectedDesign(dynamicReport, popup.SelectedDesignList,
                        printOptionsDataSource,
                        headerDataObj
                        );
                }
            }
            else
            {

                // The fallback source previews the grid design by design. With no design in it,
                // the preview loop in the called method has nothing to run over.
                AdvancedPrintProcessIfPrintOptionsDataSourceCountOnlyOne(
                    dynamicReport,
                    printOptionsDataSource,
                    headerDataObj
                    );

            }

            return true;
        }

        /// <summary>
        /// Prints every design in the source. The layout engine is used unless advanced printing is
        /// on, in which case each design is previewed over the grid.
        /// </summary>
        void PrintProcessIfPrintOptionsDataSourceCountOnlyOne(DevExpDynamicReportGridControl dynamicReport,
            ObservableCollection<PrintOptionsData> printOptionsDataSource,
            object headerDataObj,
            IEnumerable<object> bodyDataObj,
            object footerDataObj,
            int printVariation)
        {

            // When neither check passes, the empty element stays, and CompanyInfo fields in the
            // header template find no value and produce no control.
            XElement companyInfoXEle = new XElement("CompanyInfo");

            // Company data is fetched only when the mode check passes or a network is up.
            // Otherwise the header's company fields stay empty.
            if (mh.ModeValidation() || NetworkInterface.GetIsNetworkAvailable())
            {
                companyInfoXEle = GetCompanyInfoDataXEle();
            }

            // The option is read at print time, so changing it between calls switches the engine
            // without a new instance.
            if (!LoginUserOptions.EnableAdvancePrintingInReports)
            {
                // One worker serves every design and copy of this call, so the file list it
                // collects for mailing covers the whole run.
                PrintWorkerNewForSyraTo print = new PrintWorkerNewForSyraTo();
                // i counts designs, not copies, so it always matches the position of design in the
                // source.
                int i = 0;

                // This grid variant has no product-type split; every design prints its full body
                // with the original footer.
                foreach (PrintOptionsData design in printOptionsDataSource)
                {
                    // NoOfCopies must be a whole number. Zero or a negative value prints nothing
                    // for that design.
                    for (int j = 0; j < Convert.ToInt32(design.NoOfCopies); j++)
                    {
                        // The copy count is passed on with every call. Example: NoOfCopies '2'
                        // runs j = 0 and j = 1, and each call receives noOfCopies 2 together with
                        // its own j.
                        int noOfCopies = Convert.ToInt32(design.NoOfCopies);
                        // GetPrintFormatData has already replaced an empty or missing printer with
                        // the machine's default printer, so this holds a name for designs read
                        // through it.
                        string printer = design.DefaultPrinter;

                        // The stored layout element already has a parent, so adding it to the new
                        // wrapper below makes LINQ to XML add a copy. printDesignXEle therefore
                        // becomes a fresh copy for each copy printed, and changes made to it do
                        // not reach the element held by the source.
                        XElement printDesignXEle = new XElement("Trans");

                        // printOptionsDataSource[i] is used instead of design. The two refer to
                        // the same entry because i goes up once per design.
                        XElement deseginXele = new XElement("Trans", printOptionsDataSource[i].PrintFormatDataXEle);

                        // The loop leaves printDesignXEle set to the last child of the wrapper.
                        // Here that is the single design element that was just added.
                        foreach (XElement transX in deseginXele.Elements())
                        {
                            printDesignXEle = transX;
                        }

                        // count1 allows at most one wrap per pass. Once wrapped, bodyDataObj holds
                        // PrintingDataObjects, so later copies and designs in this call skip the
                        // wrap.
                        var count1 = 0;
                        foreach (object objItem in bodyDataObj)
                        {
                            // Reports may pass plain row objects. The first row that is not a
                            // PrintingDataObjects causes the whole sequence to be wrapped once as
                            // Body1. A list already made of wrappers is passed on unchanged.
                            PrintingDataObjects printingDataObject = objItem as PrintingDataObjects;
                            if (printingDataObject == null && count1 == 0)
                            {
                                count1 = count1 + 1;

                                List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
                                printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = bodyDataObj });

                                // Reassigning the parameter does not disturb the running foreach,
                                // whose enumerator still walks the original sequence; the rest of
                                // that pass sees count1 already at 1.
                                bodyDataObj = printingDataList;
                            }

                        }

                        // Outside email mode these fields are not touched, so the worker keeps
                        // whatever values it starts with.
                        if (_emailPrintHelper)
                        {
                            print._emailPrintHelper = _emailPrintHelper;
                            print._emailVoucherNo = _emailVoucherNo;
                            print._enableDateExt = _enableDateExt;
                            print._ownerPwd = _ownerPwd;
                            print._userPwd = _userPwd;
                        }

                        // The automatic path always sets this to true; the selected-design path
                        // takes it from each design's SelectForPrinter instead.
                        print._printSelect = true;

                        // Captions in Body1 that match a grid field name are replaced by the
                        // header captions currently shown in the grid, so the print follows any
                        // renamed columns.
                        AssiningDynamicNamesOfReportColumnsToPrintHeader(dynamicReport, printDesignXEle);

                        // The worker receives the copy index j and the variation number along with
                        // the layout copy, header, body, footer, printer and company data.
                        XElement outputXEle = print.UpdatePrintXML(headerDataObj, bodyDataObj, footerDataObj, printDesignXEle, noOfCopies, printer, companyInfoXEle, j, printVariation);

                        // The count of designs is passed so that a single copy still clears the
                        // flags when more than one design prints.
                        GetNoOfCopiesIsPrintedData(noOfCopies, printDesignXEle, printOptionsDataSource.Count);

                    }
                    // i moves once per design, after all of that design's copies have printed.
                    i = i + 1;

                }
                // Mailing happens once after all designs, using the file paths the worker
                // collected.
                if (_emailPrintHelper)
                    ch.SendingMailForTransactions(print._emailFilePathsList, _toMailId, _menuItemId,
                    headerDataObj,
                    footerDataObj);
            }
            else
            {
                // Advanced printing does not use the layout engine. It previews the grid itself,
                // with a header built from each design.
                foreach (PrintOptionsData pfData in printOptionsDataSource)
                {
                    // A new list per design receives the full column set before trimming, so
                    // restoring after this design starts again from the complete grid.
                    List<GridColumn> gridColList = new List<GridColumn>();

                    // The header is built before trimming. CreateDataTemplate rewrites header
                    // titles in this stored layout element itself, not in a copy.
                    DataTemplate headerTemplate =
                        CreateDataTemplate(pfData.PrintFormatDataXEle, companyInfoXEle, headerDataObj);

                    // gridColList receives every grid column before any is removed, so the preview
                    // can trim the columns and then restore them.
                    RemoveUnnecessaryColumnsFromTableView(dynamicReport.tableView1,
                        gridColList, pfData.PrintFormatDataXEle);

                    // The link prints whatever columns the view holds when CreateDocument runs, so
                    // trimming has to happen before that call.
                    var printableControlLink =
                        new PrintableControlLink(dynamicReport.tableView1 as IPrintableControl);


                    // The null test never fails after new. A failed cast to IPrintableControl
                    // shows up inside the link, not here.
                    if (printableControlLink != null)
                    {

                        printableControlLink.ReportHeaderTemplate = headerTemplate;
                        printableControlLink.ReportHeaderData = headerDataObj;


                        // Document pages are produced here from the trimmed columns and the header
                        // template, whose bindings resolve against headerDataObj.
                        printableControlLink.CreateDocument();
                        var main = Application.Current.MainWindow;

                        // The preview is modal and owned by the main window. The loop goes on to
                        // the next design only after the user closes it.
                        printableControlLink.ShowPrintPreviewDialog(main);

                        // The columns are restored after each preview, because the next design
                        // trims from the full set again.
                        ReassignTableViewColumns(dynamicReport.tableView1, gridColList);

                    }
                }
            }
        }

        /// <summary>
        /// Previews the grid once per design, with each design's header. The column set is trimmed
        /// to that design's Body1 and restored afterwards.
        /// </summary>
        void AdvancedPrintProcessIfPrintOptionsDataSourceCountOnlyOne(DevExpDynamicReportGridControl dynamicReport,
            ObservableCollection<PrintOptionsData> printOptionsDataSource,
            object headerDataObj)
        {

            // Same company rule as the automatic print method: company data is fetched only when
            // the mode check passes or a network is up.
            XElement companyInfoXEle = new XElement("CompanyInfo");

            if (mh.ModeValidation() || NetworkInterface.GetIsNetworkAvailable())
            {
                companyInfoXEle = GetCompanyInfoDataXEle();
            }

            // Each design gets its own trim, preview and restore, so designs with different Body1
            // columns each show only their own columns.
            foreach (PrintOptionsData pfData in printOptionsDataSource)
            {
                List<GridColumn> gridColList = new List<GridColumn>();

                DataTemplate headerTemplate =
                    CreateDataTemplate(pfData.PrintFormatDataXEle, companyInfoXEle, headerDataObj);

                RemoveUnnecessaryColumnsFromTableView(dynamicReport.tableView1,
                    gridColList, pfData.PrintFormatDataXEle);

                var printableControlLink =
                    new PrintableControlLink(dynamicReport.tableView1 as IPrintableControl);


                if (printableControlLink != null)
                {

                    printableControlLink.ReportHeaderTemplate = headerTemplate;
                    printableControlLink.ReportHeaderData = headerDataObj;


                    printableControlLink.CreateDocument();
                    var main = Application.Current.MainWindow;

                    printableControlLink.ShowPrintPreviewDialog(main);

                    ReassignTableViewColumns(dynamicReport.tableView1, gridColList);

                }
            }
        }

        /// <summary>
        /// Grid version of printing the designs the user picked. Layouts are found by name, so a
        /// picked name missing from the source throws.
        /// </summary>
        void PrintProcessForSelectedDesign(DevExpDynamicReportGridControl dynamicReport,
            List<PrintOptionsData> selectedDesignList,
            ObservableCollection<PrintOptionsData> printOptionsDataSource,
            object headerDataObj,
            IEnumerable<object> bodyDataObj,
            object footerDataObj,
            int printVariation)
        {

            XElement companyInfoXEle = new XElement("CompanyInfo");

            // Company data is always fetched here, without the network check used in the automatic
            // path.
            companyInfoXEle = GetCompanyInfoDataXEle();

            if (!LoginUserOptions.EnableAdvancePrintingInReports)
            {
                

                // One worker for every picked design and copy, so the mail sent afterwards lists
                // every file it collected.
                PrintWorkerNewForSyraTo print = new PrintWorkerNewForSyraTo();
                // Copies, printer and SelectForPrinter come from the picked entry, while the
                // layout comes from the source entry with the same name.
                foreach (PrintOptionsData design in selectedDesignList)
                {
                    for (int j = 0; j < Convert.ToInt32(design.NoOfCopies); j++)
                    {
                        int noOfCopies = Convert.ToInt32(design.NoOfCopies);
                        string printer = design.DefaultPrinter;
                        string printMode = design.PrintMode;

                        XElement printDesignXEle = new XElement("Trans");

                        // ToList()[0] throws when no design in the source has this name.
                        XElement deseginXele = new XElement("Trans", printOptionsDataSource.
                          Where(x => x.PrintFormatName.Equals(design.PrintFormatName)).ToList()[0].PrintFormatDataXEle);

                        foreach (XElement transX in deseginXele.Elements())
                        {
                            printDesignXEle = transX;
                        }

                        var count1 = 0;
                        foreach (object objItem in bodyDataObj)
                        {
                            PrintingDataObjects printingDataObject = objItem as PrintingDataObjects;
                            if (printingDataObject == null && count1 == 0)
                            {
                                count1 = count1 + 1;

                                List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
                                printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = bodyDataObj });

                                bodyDataObj = printingDataList;
                            }

                        }

                        if (_emailPrintHelper)
                        {
                            print._emailPrintHelper = _emailPrintHelper;
                            print._emailVoucherNo = _emailVoucherNo;
                            print._enableDateExt = _enableDateExt;
                            print._ownerPwd = _ownerPwd;
                            print._userPwd = _userPwd;
                        }
                        // The design's SelectForPrinter choice decides _printSelect for this copy.
                        if (design.SelectForPrinter)
                        {
                            print._printSelect = true;
                        }
                        else
                        {
                            print._printSelect = false;
                        }

                        // Captions are renamed on the copied layout, so the stored design keeps
                        // its original captions for later runs.
                        AssiningDynamicNamesOfReportColumnsToPrintHeader(dynamicReport, printDesignXEle);

                        XElement outputXEle = print.UpdatePrintXML(headerDataObj, bodyDataObj,
                                footerDataObj, printDesignXEle, noOfCopies, printer, companyInfoXEle, j, printVariation);

                        // The count of picked designs, not of all designs, decides whether flags
                        // are reset after a single copy.
                        GetNoOfCopiesIsPrintedData(noOfCopies, printDesignXEle, selectedDesignList.Count);

                    }
                }
                if (_emailPrintHelper)
                    ch.SendingMailForTransactions(print._emailFilePathsList, _toMailId, _menuItemId,
                    headerDataObj,
                    footerDataObj);
            }
            else
            {

                // Advanced previews use the picked entry's own layout element, with no lookup by
                // name, so a pick missing from the source does not throw here.
                foreach (var pfData in selectedDesignList)
                {
                    List<GridColumn> gridColList = new List<GridColumn>();

                    DataTemplate headerTemplate =
                        CreateDataTemplate(pfData.PrintFormatDataXEle, companyInfoXEle, headerDataObj);

                    RemoveUnnecessaryColumnsFromTableView(dynamicReport.tableView1,
                        gridColList, pfData.PrintFormatDataXEle);

                    var printableControlLink =
                        new PrintableControlLink(dynamicReport.tableView1 as IPrintableControl);


                    if (printableControlLink != null)
                    {

                        printableControlLink.ReportHeaderTemplate = headerTemplate;
                        printableControlLink.ReportHeaderData = headerDataObj;


                        printableControlLink.CreateDocument();
                        var main = Application.Current.MainWindow;

                        printableControlLink.ShowPrintPreviewDialog(main);

                        ReassignTableViewColumns(dynamicReport.tableView1, gridColList);

                    }
                }
            }
        }

        /// <summary>
        /// Previews the grid once per picked design, with that design's header.
        /// </summary>
        void AdvancedPrintProcessForSelectedDesign(DevExpDynamicReportGridControl dynamicReport, List<PrintOptionsData> selectedDesignList,
           ObservableCollection<PrintOptionsData> printOptionsDataSource,
           object headerDataObj
            )
        {

            XElement companyInfoXEle = new XElement("CompanyInfo");

            // Picked designs always fetch company data, without the mode or network check used by
            // the automatic previews.
            companyInfoXEle = GetCompanyInfoDataXEle();

            foreach (var pfData in selectedDesignList)
            {
                List<GridColumn> gridColList = new List<GridColumn>();

                DataTemplate headerTemplate =
                    CreateDataTemplate(pfData.PrintFormatDataXEle, companyInfoXEle, headerDataObj);

                RemoveUnnecessaryColumnsFromTableView(dynamicReport.tableView1,
                    gridColList, pfData.PrintFormatDataXEle);

                var printableControlLink =
                    new PrintableControlLink(dynamicReport.tableView1 as IPrintableControl);


                if (printableControlLink != null)
                {

                    printableControlLink.ReportHeaderTemplate = headerTemplate;
                    printableControlLink.ReportHeaderData = headerDataObj;


                    printableControlLink.CreateDocument();
                    var main = Application.Current.MainWindow;

                    printableControlLink.ShowPrintPreviewDialog(main);

                    ReassignTableViewColumns(dynamicReport.tableView1, gridColList);

                }
            }
        }

        /// <summary>
        /// Rebuilds the grid columns from the saved list, in the saved order, with VisibleIndex set
        /// to match. For example, columns saved as A, B, C come back at 0, 1, 2.
        /// </summary>
        void ReassignTableViewColumns(TableView tableView, List<GridColumn> colList)
        {
            if (tableView != null)
            {
                // Clearing first is needed. Inserting a column that is still in the collection
                // would duplicate it.
                tableView.Grid.Columns.Clear();

                int visibleIndex = 0;
                foreach (var col in colList)
                {
                    col.VisibleIndex = visibleIndex;
                    // Because the index rises from 0 in step with the growing collection, each
                    // insert lands at the end, keeping the saved order.
                    tableView.Grid.Columns.Insert(visibleIndex, col);

                    visibleIndex = visibleIndex + 1;
                }
            }
        }

        /// <summary>
        /// Keeps only the grid columns named in the design's Body1. An empty or missing Body1
        /// column list leaves every column in place.
        /// </summary>
        void RemoveUnnecessaryColumnsFromTableView(TableView tableView, List<GridColumn> colList,
            XElement printDesignXele)
         {
             // Names are read before the view is checked, so a design without Body1 gives an empty
             // list and the condition below keeps every column.
             List<string> bodyColumnsList = GetBodyCloumnsNamesList(printDesignXele);

             if(tableView != null)
             {
                 // Every column is saved into the caller's list, kept or not, so
                 // ReassignTableViewColumns can put the full set back after the preview.
                 foreach (var col in tableView.Grid.Columns)
                 {
                     colList.Add(col);
                 }

                if (colList != null && colList.Count > 0 && bodyColumnsList != null && bodyColumnsList.Count > 0)
                {
                    // The columns are collected into a list before any removal, so the grid's
                    // column collection is not changed while it is being enumerated.
                    List<GridColumn> columnList = tableView.Grid.Columns.Where(x =>
                        !bodyColumnsList.Contains(x.FieldName)).ToList();

                    if (columnList != null && columnList.Count > 0)
                    {
                        // Removal goes through RemoveCol, which keeps the Rno column even when the
                        // design does not list it.
                        RemoveCol(columnList, tableView);
                    }
                }
             }
         }

        /// <summary>
        /// Removes each given column from the grid except the one whose FieldName is exactly Rno.
        /// The check is case-sensitive, so a column named RNo is removed like any other unlisted
        /// column.
        /// </summary>
        void RemoveCol(List<GridColumn> list,TableView tableView)
        {
            foreach (var col in list)
            {
                // The Rno column is always kept, whether or not the design lists it.
                if (col.FieldName != "Rno")
                {
                    tableView.Grid.Columns.Remove(col);
                }
            }
        }

        /// <summary>
        /// Reads the Name attributes found at
        /// design/PrintFormat/PrintFormatData/Body1/Columns/ColumnName. Only Body1 is read; other
        /// bodies are ignored.
        /// </summary>
        List<string> GetBodyCloumnsNamesList(XElement printDesignXele)
        {
            List<string> bodyColumnsNameList = new List<string>();

            if (printDesignXele != null && printDesignXele.HasElements)
            {
                // Three levels down from the design element: PrintFormat, then the inner
                // PrintFormatData, then its sections such as Header, Body1 and Footer.
                foreach (var printFormatDataXEle in printDesignXele.Elements().Elements().Elements())
                {
                    if (printFormatDataXEle.Name.ToString() == "Body1")
                    {
                        if (printFormatDataXEle.HasElements)
                        {
                            // Grandchildren under every child of Body1 are read, not only those
                            // under Columns. Each needs a Name attribute to count, and repeated
                            // names are kept as often as they appear.
                            foreach (var columnXEle in printFormatDataXEle.Elements().Elements())
                            {
                                if (columnXEle.Attribute("Name")!=null) bodyColumnsNameList.Add(columnXEle.Attribute("Name").Value);
                            }
                        }
                    }
                }
            }

            return bodyColumnsNameList;
        }

        /// <summary>
        /// Builds a report header from the design's Header fields. Fields that share a Top value
        /// become one horizontal row, rows are stacked in Top order, and fields in a row are
        /// ordered by Left.
        /// </summary>
        public DataTemplate CreateDataTemplate(XElement printDesignXele, XElement companyXele, object headerDataObj)
        {

            // The binding rewrite changes the Title attributes inside printDesignXele itself. A
            // later call on the same element rewrites titles that were already rewritten.
            printDesignXele = GetModifedBindingsOfHeader(printDesignXele, headerDataObj);

            // The template holds only a factory tree; the real controls are created when the
            // header is rendered.
            DataTemplate template = new DataTemplate();

            FrameworkElementFactory parentpanel = new FrameworkElementFactory(typeof(StackPanel));

            // Rows are stacked top to bottom inside this vertical panel, one horizontal panel per
            // distinct Top.
            parentpanel.SetValue(StackPanel.OrientationProperty, Orientation.Vertical);

            // _parentHeightTop is the lowest bottom edge (Top + Height) of the rows placed so far.
            // Each row's top margin is measured from it.
            double _parentHeightTop = 0.0;

            // Only sections named Header take part; bodies and footers are ignored by the
            // template.
            foreach (var printFormatDataXEle in printDesignXele.Elements().Elements().Elements())
            {
                if (printFormatDataXEle.Name.ToString() == "Header")
                {
                    // Each child of Header, usually a GBHeader panel, is laid out on its own, but
                    // every row goes into the same vertical panel and shares the bottom mark.
                    foreach (var gbHeaderXEle in printFormatDataXEle.Elements())
                    {
                        // Top values must be whole numbers; Convert.ToInt32 throws on text such as
                        // 25.5. Example: fields at Top 60, 30 and 60 give the distinct list 60,
                        // 30, which is then sorted.
                        List<int> topList = gbHeaderXEle.Elements().
                            Where(x => x.Attribute("Top") != null).Select(x => Convert.ToInt32(x.Attribute("Top").Value)).Distinct().ToList();

                        if (topList != null && topList.Count > 0)
                        {
                            topList = topList.OrderBy(x => x).ToList();

                            foreach (var str in topList)
                            {
                                // Fields without a Left attribute are left out of the row, even
                                // when they have a Top.
                                List<XElement> filterDataXEleList = (from x in gbHeaderXEle.Elements()
                                                                     where x.Attribute("Top") != null && Convert.ToInt32(x.Attribute("Top").Value).Equals(str) &&
                                                                     x.Attribute("Left") != null
                                                                     orderby Convert.ToInt32(x.Attribute("Left").Value)
                                                                     select x).ToList();

                                if (filterDataXEleList != null && filterDataXEleList.Count > 0)
                                {
                                    FrameworkElementFactory childpanel = new FrameworkElementFactory(typeof(StackPanel));

                                    childpanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

                                    // _left is the right edge of the last field placed in this
                                    // row. The next field's left margin is its Left minus _left.
                                    // For example, a field at Left 30 with Width 160 gets margin
                                    // 30 and sets _left to 190; a field at Left 250 then gets
                                    // margin 60.
                                    double _left = 0.0;
                                    double _top = 0.0;

                                    // Every field in the list shares this Top, so the first one
                                    // gives the row's position.
                                    _top = (from x in filterDataXEleList select Convert.ToDouble(x.Attribute("Top").Value)).ToList()[0];

                                    double _height = 0.0;

                                    // The tallest field sets the row height used for the next
                                    // row's offset.
                                    List<double> heightList = (from x in filterDataXEleList where x.Attribute("Height") != null select
                                                                   Convert.ToDouble(x.Attribute("Height").Value)).OrderByDescending(x => x).ToList();
                                    // A row whose fields all lack Height counts as 0 tall, so the
                                    // next row is measured from its Top.
                                    if (heightList != null && heightList.Count > 0) _height = heightList[0];

                                    foreach (XElement dataXele in filterDataXEleList)
                                    {
                                        // CompanyInfo fields take their text from the first
                                        // company child element that has an attribute named by the
                                        // field's Title.
                                        if (dataXele.Attribute("Type") != null && dataXele.Attribute("Type").Value == "CompanyInfo" &&
                                            dataXele.Attribute("Title") != null)
                                        {
                                            // Each child of the company element is tried in order,
                                            // and only the first matching attribute is shown. With
                                            // no match, the field produces no control and does not
                                            // move _left.
                                            List<string> valueList = (from x in companyXele.Elements() where
                                                                          x.Attribute(dataXele.Attribute("Title").Value) != null select x.Attribute(dataXele.Attribute("Title").Value).Value).ToList();
                                            if (valueList != null && valueList.Count > 0)
                                            {

                                                FrameworkElementFactory companyTextBlock = 
                                                    new FrameworkElementFactory(typeof(TextEdit));

                                                // The value is set directly, not bound, so it is
                                                // fixed when the template is made.
                                                companyTextBlock.SetValue(TextEdit.EditValueProperty, valueList[0]);

                                                companyTextBlock.SetValue(TextEdit.TextWrappingProperty, TextWrapping.NoWrap);

                                                if(dataXele.Attribute("FontStyle")!=null && 
                                                    dataXele.Attribute("FontStyle").Value== "Bold")
                                                    companyTextBlock.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);

                                                if (dataXele.Attribute("FontSize") != null) 
                                                    companyTextBlock.SetValue(TextBlock.FontSizeProperty,
                                                        Convert.ToDouble(dataXele.Attribute("FontSize").Value));

                                                if (dataXele.Attribute("Width") != null) companyTextBlock.SetValue(TextBlock.WidthProperty,
                                                    Convert.ToDouble(dataXele.Attribute("Width").Value));

                                                if (dataXele.Attribute("Height") != null) companyTextBlock.SetValue(TextBlock.HeightProperty,
                                                    Convert.ToDouble(dataXele.Attribute("Height").Value));

                                                if (dataXele.Attribute("Left") != null)
                                                {
                                                    // A field placed left of the previous field's right
                                                    // edge gets a negative margin and overlaps it.
                                                    double horiMargin = Convert.ToDouble(dataXele.Attribute("Left").Value) - _left;

                                                    companyTextBlock.SetValue(StackPanel.MarginProperty,
                                                        new System.Windows.Thickness(horiMargin, 0, 0, 0));

                                                    // A missing Width counts as 0.
                                                    _left = Convert.ToDouble(dataXele.Attribute("Left").Value) + (dataXele.Attribute("Width") != null ? Convert.ToDouble(dataXele.Attribute("Width").Value) : 0);
                                                }

                                                childpanel.AppendChild(companyTextBlock);
                                            }
                                        }

                                        else if(dataXele.Attribute("Value")!=null && !string.IsNullOrEmpty(dataXele.Attribute("Value").Value))
                                        {
                                            // Value labels come second in the checks: a field with
                                            // both Value and Title shows the Value, and a
                                            // CompanyInfo field never reaches this branch.
                                            FrameworkElementFactory textBlock = new FrameworkElementFactory(typeof(TextEdit));

 
                                            textBlock.SetValue(TextEdit.EditValueProperty,
                                            dataXele.Attribute("Value").Value);


                                            textBlock.SetValue(TextEdit.TextWrappingProperty, TextWrapping.NoWrap);


                                            // Fields with DefaultPrinting set to 1 are centred and
                                            // given no left margin, and they do not move _left.
                                            // Both the generated company lines and the menu title
                                            // use this.
                                            if (dataXele.Attribute("DefaultPrinting") != null && dataXele.Attribute("DefaultPrinting").Value == "1")
                                            {
                                                // Centring applies to the text inside the control;
                                                // no margin is set and _left stays where the
                                                // previous field left it.
                                                textBlock.SetValue(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                                            }
                                            else
                                            {
                                                if (dataXele.Attribute("Left") != null)
                                                {
                                                    double _horiMargin = Convert.ToDouble(dataXele.Attribute("Left").Value) - _left;
                                                    textBlock.SetValue(TextBlock.MarginProperty,
                                                        new System.Windows.Thickness(_horiMargin, 0, 0, 0));
                                                    _left = Convert.ToDouble(dataXele.Attribute("Left").Value) + (dataXele.Attribute("Width") != null ? Convert.ToDouble(dataXele.Attribute("Width").Value) : 0);
                                                }
                                            }

                                            if (dataXele.Attribute("FontStyle") != null &&
                                                        dataXele.Attribute("FontStyle").Value == "Bold")
                                                textBlock.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);

                                            if (dataXele.Attribute("FontSize") != null) textBlock.SetValue(TextBlock.FontSizeProperty,
                                                Convert.ToDouble(dataXele.Attribute("FontSize").Value));

                                            if (dataXele.Attribute("Width") != null) textBlock.SetValue(TextBlock.WidthProperty,
                                                Convert.ToDouble(dataXele.Attribute("Width").Value));

                                            if (dataXele.Attribute("Height") != null) textBlock.SetValue(TextBlock.HeightProperty,
                                                Convert.ToDouble(dataXele.Attribute("Height").Value));

                                            childpanel.AppendChild(textBlock);
                                        }

                                        else if (dataXele.Attribute("Title") != null && !string.IsNullOrEmpty(dataXele.Attribute("Title").Value))
                                        {
                                            // Title fields are bound, not copied, so they show
                                            // whatever the header object holds when the report
                                            // renders.
                                            FrameworkElementFactory textBlock = new FrameworkElementFactory(typeof(TextEdit));

                                            // The header data is exposed as Content in the header
                                            // template. The Title, already rewritten to a property
                                            // path, is bound below it, for example
                                            // Content.Party.BaseData.Name.
                                            Binding bind = new Binding("Content." + dataXele.Attribute("Title").Value)
                                            {
                                                Mode = BindingMode.OneWay
                                            };

                                            textBlock.SetBinding(TextEdit.EditValueProperty, bind);

                                            textBlock.SetValue(TextEdit.TextWrappingProperty, TextWrapping.NoWrap);

                                            if (dataXele.Attribute("FontStyle") != null &&
                                                        dataXele.Attribute("FontStyle").Value == "Bold")
                                                textBlock.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);

                                            if (dataXele.Attribute("FontSize") != null) textBlock.SetValue(TextBlock.FontSizeProperty,
                                                Convert.ToDouble(dataXele.Attribute("FontSize").Value));

                                            if (dataXele.Attribute("Width") != null) textBlock.SetValue(TextBlock.WidthProperty,
                                                Convert.ToDouble(dataXele.Attribute("Width").Value));

                                            if (dataXele.Attribute("Height") != null) textBlock.SetValue(TextBlock.HeightProperty,
                                                Convert.ToDouble(dataXele.Attribute("Height").Value));

                                            // A bound field needs both Left and Top to get a
                                            // margin; with either missing it is appended right
                                            // after the previous field.
                                            if (dataXele.Attribute("Left") != null && dataXele.Attribute("Top") != null)
                                            {
                                                double _horiMargin = Convert.ToDouble(dataXele.Attribute("Left").Value) - _left;
                                                textBlock.SetValue(TextBlock.MarginProperty,
                                                    new System.Windows.Thickness(_horiMargin, 0, 0, 0));

                                                _left = Convert.ToDouble(dataXele.Attribute("Left").Value) + (dataXele.Attribute("Width") != null ? Convert.ToDouble(dataXele.Attribute("Width").Value) : 0);
                                            }

                                            childpanel.AppendChild(textBlock);
                                        }
                                    }

                                    // For example, a first row at Top 30 with height 25 gets
                                    // margin 30, and _parentHeightTop becomes 55. A next row at
                                    // Top 60 then gets margin 5.
                                    double _actualTop = _top - _parentHeightTop;

                                    childpanel.SetValue(StackPanel.MarginProperty, new System.Windows.Thickness(0, _actualTop, 0, 0));

                                    // Rows that overlap an earlier row get a negative margin. The
                                    // bottom mark only moves down, never up.
                                    if (_top + _height > _parentHeightTop) _parentHeightTop = _top + _height;

                                    parentpanel.AppendChild(childpanel);
                                }
                            }
                        }
                    }
                }
            }

            // An empty design, or one without Header fields, gives a template holding just the
            // empty vertical panel.
            template.VisualTree = parentpanel;

            return template;
        }

        /// <summary>
        /// Rewrites each header field's Title into a binding path into the header object, so that
        /// master-data properties show their name rather than the object.
        /// </summary>
        XElement GetModifedBindingsOfHeader(XElement printDesignXele, object headerDataObj)
        {
            foreach (var printFormatDataXEle in printDesignXele.Elements().Elements().Elements())
            {
                if (printFormatDataXEle.Name.ToString() == "Header")
                {
                    foreach (var gbHeaderXEle in printFormatDataXEle.Elements())
                    {
                        foreach (var dataXEle in gbHeaderXEle.Elements())
                        {
                            // Example: a Title of Party on a header whose Party property is
                            // PartyMstData becomes Party.BaseData.Name. A dotted title matches no
                            // property, so it comes back as it was. CompanyInfo fields pass
                            // through here too, so their Title changes only when the header has a
                            // master-typed property of the same name.
                            if (dataXEle.Attribute("Title") != null && !string.IsNullOrEmpty(dataXEle.Attribute("Title").Value))
                                dataXEle.SetAttributeValue("Title", GetBindingMenmeder(headerDataObj, dataXEle.Attribute("Title").Value));
                        }
                    }
                }
            }

            // The same element is returned, so the caller's reference and the stored design both
            // carry the rewritten titles.
            return printDesignXele;
        }

        /// <summary>
        /// Maps a property name to the path of its display text: the Name of common master types,
        /// or BaseData.Name of the listed master types. Unknown names come back unchanged. obj must
        /// not be null.
        /// </summary>
        public string GetBindingMenmeder(object obj, string pname)
        {
            // GetProperty looks for a public property with exactly this name; a dotted path finds
            // nothing.
            PropertyInfo p = obj.GetType().GetProperty(pname);
            if (p != null)
            {
                Type pType = p.PropertyType;
                // Types are matched by their short Name, so any type with one of these names
                // matches, whatever its namespace.
                if (pType.Name == "CommonMstData" ||
                pType.Name == "MstType")
                {
                    return pname + ".Name";
                }
                else if (pType.Name == "PartyMstData" || pType.Name == "ItemMstData" ||
                    pType.Name == "SizeSetSizesData" || pType.Name == "HotelRoomTypesMstData" || pType.Name == "VehicleMstData" ||
                pType.Name == "BarcodePolicyMstData")
                {
                    return pname + ".BaseData.Name";
                }
                else
                {
                    // Other property types, such as decimal or string, are bound directly by the
                    // property name.
                    return pname;
                }
            }
            else
                return pname;
        }

        /// <summary>
        /// Fallback when the server has no layouts for this menu and user. A file named after the
        /// menu item under DefaultPrintFormats is used first, then one is built from the report
        /// columns.
        /// </summary>
        XElement PrintProcessFromFileIfThereAreNoPrintDesignsForReports(List<ReportColumnsData> bindingMemList)
        {

            // The empty PrintFormatData is what callers get when the file exists but cannot be
            // read as a layout.
            XElement printFormatFinalXElement = new XElement("PrintFormatData");

            ListHelper listHelper = new ListHelper();
            // The menu item name is read without a null check below, so the id must resolve to a
            // menu item.
            LandevelMenuItemData objData = listHelper.GetLandevelMenuItemData(_menuItemId);

            // The folder sits next to the application, and the file name is the menu item name
            // plus .xml.
            string path = System.AppDomain.CurrentDomain.BaseDirectory + "DefaultPrintFormats";

            // A missing folder goes straight to generating a layout, without any message.
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            if (dirInfo.Exists)
            {
                // Example: a menu item named Stock Report gives DefaultPrintFormats\Stock
                // Report.xml in the application folder.
                string filePath = path + "\\" + objData.MenuItemName + ".xml";

                if (File.Exists(filePath))
                {
                    FileInfo fileInfo = new FileInfo(filePath);

                    // A layout file that cannot be parsed only shows a message. The empty
                    // PrintFormatData is returned, and no design is offered.
                    string printformatXElestr = fileInfo.OpenText().ReadToEnd();

                    try
                    {
                        XElement printFormatXEle = XElement.Parse(printformatXElestr);

                        // The file's root becomes the layout, wrapped in the same outer shape as a
                        // server result so GetPrintFormatsData reads it the same way.
                        printFormatFinalXElement = GetPrintFormatXElementAsSQL(printFormatXEle, printFormatFinalXElement);
                    }
                    catch (Exception ex)
                    {
                        msh.MessageBox(MessageType.Error, ex.Message);
                    }
                }
                else
                {
                    // No file for this menu item: a layout is built from the columns instead,
                    // which may ask the user for page orientation.
                    printFormatFinalXElement = GetPrintWithoutPrintDesign(bindingMemList);
                }
            }
            else
            {
                printFormatFinalXElement = GetPrintWithoutPrintDesign(bindingMemList);
            }

            return printFormatFinalXElement;
        }

        /// <summary>
        /// Builds a layout from the report columns. It starts from the layouts stored for the
        /// report-print menu item. If there are none, it asks the user for the orientation and uses
        /// a built-in skeleton.
        /// </summary>
        XElement GetPrintWithoutPrintDesign(List<ReportColumnsData> bindingMemList)
        {
            string printOutputData = string.Empty;


            // Data with no children is returned when nothing could be found or built, and the
            // caller then offers no design.
            XElement printFormatFinalXElement = new XElement("Data");

            // Fallback layouts are shared. They are looked up under the report-print menu item,
            // not the current one.
            XElement printFormatXEle = new XElement("PrintFormat",
            new XAttribute("MenuItemId",
            Convert.ToInt32(MenuItemId.ReportPrint)));

            // The request asks for PrintFormatsWithCreatedBy and carries no UserId, unlike the
            // per-user PrintFormats request.
            printOutputData = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.
                    ToString(), printFormatXEle, TransType.PrintFormatsWithCreatedBy.ToString());

            if (!string.IsNullOrEmpty(printOutputData))
            {
                XElement resPrintFormatXEle = XElement.Parse(printOutputData);

                // A result with no child elements counts as no shared layout, and the built-in
                // skeleton is used.
                if (resPrintFormatXEle.HasElements)
                {
                    printFormatFinalXElement = resPrintFormatXEle;
                }
                else
                {
                    string printFormatSyntaxStr = GetDefaultPrintFormatSyntax();

                    // A cancelled orientation dialog returns an empty string. The bare Data
                    // element is then returned, and no design is produced.
                    if (!string.IsNullOrEmpty(printFormatSyntaxStr))
                        printFormatFinalXElement = XElement.Parse(printFormatSyntaxStr);
                }
            }
            else
            {
                string printFormatSyntaxStr = GetDefaultPrintFormatSyntax();

                if (!string.IsNullOrEmpty(printFormatSyntaxStr))
                    printFormatFinalXElement = XElement.Parse(printFormatSyntaxStr);
            }

            // Column filling and header placement run only when a layout exists; otherwise the
            // bare Data element is returned.
            if (printFormatFinalXElement.HasElements)
            {
                // The list is built once. Adding an element that already has a parent makes LINQ
                // to XML add a copy, so the same list can be added to many sections.
                List<XElement> cols = GetColumnsXElementList(bindingMemList);

                // Plain Body sections are marked for an automatic footer, and every child receives
                // all the generated columns.
                foreach (XElement ele in printFormatFinalXElement.Elements().Elements().Elements().Elements("Body"))
                {
                    // An element cannot hold two attributes with one name, so a plain Body that
                    // already has GenerateAutoFooter makes this Add throw.
                    ele.Add(new XAttribute("GenerateAutoFooter", 1));

                    foreach (XElement ele1 in ele.Elements())
                    {
                        // Every child of a plain Body receives the whole column list, whatever
                        // that child is.
                        ele1.Add(cols);
                    }
                }

                int count = 1;


                // The element name is built once, when Elements is called, while count is 1. Only
                // Body1 sections are visited here, whatever count becomes later.
                foreach (XElement ele in printFormatFinalXElement.Elements().Elements().Elements().Elements("Body" + count.ToString()))
                {
                    // The same one-attribute rule applies: a Body1 that already carries
                    // GenerateAutoFooter makes this Add throw.
                    ele.Add(new XAttribute("GenerateAutoFooter", 1));

                    foreach (XElement eleBody in ele.Elements())
                    {

                        // This looks at Body1 itself, not at eleBody, so the answer is the same
                        // for each child. After the first new Columns is added, later passes see
                        // it and add no more. A Body1 with no children at all never enters this
                        // loop.
                        List<XElement> xeleColumns = ele.Elements().Where(x => x.Name.ToString().
                                Equals("Columns")).ToList();

                        // A Body1 without a Columns child gets a new one. An existing Columns
                        // child is filled only when it is empty, so designed columns are kept.
                        if (xeleColumns != null && xeleColumns.Count == 0)
                        {
                            XElement xele = new XElement("Columns");
                            xele.Add(cols);

                            ele.Add(xele);
                        }
                        else
                        {
                            if (eleBody.Name.ToString().Equals("Columns"))
                            {
                                if (eleBody.HasElements == false)
                                {
                                    eleBody.Add(cols);

                                }
                            }
                        }
                    }

                    count = count + 1;
                }

                // height ends up as the bottom of the generated header, including the menu title
                // and the report options row. The bodies are then moved to start there.
                double height = 0;

                foreach (XElement ele in printFormatFinalXElement.Elements().Elements().Elements().Elements("Header"))
                {
                    if (ele.HasElements)
                    {
                        foreach (XElement ele1 in ele.Elements())
                        {
                            if (ele1.Name.ToString().Equals("GBHeader"))
                            {
                                // An existing header keeps its own fields; the title and options
                                // go below its lowest field, and no company lines are added.
                                double maxTop = GetMaxTop(ele1);
                                height = GetReportOptionsData(ele1, maxTop);
                            }
                        }
                    }
                    else
                    {
                        // An empty Header gets a default header panel, then the company lines,
                        // then the title and options. For example, four company lines end at 130,
                        // the title sits at 130 and the options at 155, so the body starts at 180.
                        string headerString = "<GBHeader Left='30' Top='0' Height='300' Width='800' IsFooterTitle='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0'/> ";

                        XElement xele = XElement.Parse(headerString);

                        ele.Add(xele);

                        foreach (XElement ele1 in ele.Elements())
                        {
                            if (ele1.Name.ToString().Equals("GBHeader"))
                            {
                                // The new panel has no fields yet, so this gives 0;
                                // AddCompanyProperties starts at 30 anyway.
                                double maxTop = GetMaxTop(ele1);
                                maxTop = AddCompanyProperties(ele1, maxTop);
                                height = GetReportOptionsData(ele1, maxTop);
                            }
                        }
                    }
                }


                int count1 = 1;

                foreach (XElement ele in printFormatFinalXElement.Elements().Elements().Elements().Elements("Body" + count1.ToString()))
                {
                    // Example: a generated header ending at 180 sets Top to 180, so the body
                    // starts directly below the header.
                    if (ele.Attribute("Top") != null)
                    {
                        // Sections without a Top attribute keep their own position.
                        ele.Attribute("Top").Value = height.ToString();
                    }

                    count1 = count1 + 1;
                }

                foreach (XElement ele in printFormatFinalXElement.Elements().Elements().Elements().Elements("Body"))
                {
                    if (ele.Attribute("Top") != null)
                    {
                        // Plain Body sections with a Top move to the same place as Body1.
                        ele.Attribute("Top").Value = height.ToString();
                    }

                    count1 = count1 + 1;
                }
            }

            return printFormatFinalXElement;

        }

        /// <summary>
        /// Returns the bottom edge of the lowest field in a header panel. For example, fields at
        /// Top 0 and Top 25 with heights 25 and 30 give 25 + 30 = 55. Every field must have Top and
        /// Height.
        /// </summary>
        double GetMaxTop(XElement gbHeaderDataXele)
        {
            double height = 0;

            // With no fields the method returns 0.
            List<XElement> filterDataXEleList = gbHeaderDataXele.Elements().ToList();

            if (filterDataXEleList != null && filterDataXEleList.Count > 0)
            {
                // Example: fields at Top 0, 25 and 25 give 25 here; the Heights of the two fields
                // at 25 are then compared.
                double maxTop = filterDataXEleList.Select(x => Convert.ToDouble(x.Attribute("Top").Value)).Max();

                double _maxHeightTop = 0.0;

                // Fields are matched by comparing text with maxTop.ToString(). A Top written as
                // "25.0" does not match 25, and the height then counts as 0.
                var filtr = filterDataXEleList.Where(x => x.Attribute("Top").Value.Equals(maxTop.ToString()));

                if (filtr != null)
                {
                    List<XElement> maxLastXEleList = filtr.ToList();

                    if (maxLastXEleList != null && maxLastXEleList.Count > 0)
                    {
                        // Among the fields on the lowest row, the tallest one decides the bottom
                        // edge.
                        _maxHeightTop = maxLastXEleList.Select(x => Convert.ToDouble(x.Attribute("Height").Value)).Max();
                    }
                }

                height = maxTop + _maxHeightTop;
            }

            return height;

        }

        /// <summary>
        /// The incoming _top is ignored. Company lines always start at 30 and take 25 each, so all
        /// four lines end at 130. The returned value is where the next header content goes.
        /// </summary>
        double AddCompanyProperties(XElement gbHeaderDataXele, double _top)
        {
            try
            {
                // Each company line is 25 tall.
                double height = 25;

                _top = 30;



                // Company data is fetched again here, separately from any fetch made by the print
                // methods.
                XElement companyXele = GetCompanyInfoDataXEle();

                if (companyXele != null && companyXele.HasElements)
                {
                    foreach (XElement xele in companyXele.Elements())
                    {
                        // Only children named CompanyInfoData add lines. Each present attribute
                        // adds one line, in the order name, Address1, Address2, City. Example:
                        // only CompanyName and City give lines at 30 and 55, and 80 is returned.
                        if (xele.Name.ToString().Equals("CompanyInfoData"))
                        {
                            if (xele.Attribute("CompanyName") != null)
                            {
                                // The value is escaped because it is spliced into XML text. An
                                // ampersand or quote in the company name would otherwise make
                                // Parse fail.
                                string companyNameXEleStr =
                                    "<ColumnName Type='Label' Title='' Value='" + System.Security.SecurityElement.Escape(xele.Attribute("CompanyName").Value) +
                                    "' Left='0' Top='" + _top + "' Height='" + height + "' Width='750' FontSize='13' FontType='Tahoma' FontStyle='Bold' Alignment='Center' "
                                    + "DecimalPlaces='' DateFormat='' IsFooterTitle='0' WordWrap='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0' DefaultPrinting='1' />";
                                _top = _top + height;

                                // A failure here lands in the catch below, which shows the error
                                // and keeps the lines already added.
                                XElement companyNameXEle = XElement.Parse(companyNameXEleStr);

                                gbHeaderDataXele.Add(companyNameXEle);
                            }

                            if (xele.Attribute("Address1") != null)
                            {
                                string companyNameXEleStr = "<ColumnName Type='Label' Title='' Value='" + System.Security.SecurityElement.Escape(xele.Attribute("Address1").Value) +
                                    "' Left='0' Top='" + _top + "' Height='" + height + "' Width='750' FontSize='12' FontType='Tahoma' FontStyle='Regular' Alignment='Center' DecimalPlaces='' DateFormat='' IsFooterTitle='0' WordWrap='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0' DefaultPrinting='1'/>";
                                _top = _top + height;

                                XElement companyNameXEle = XElement.Parse(companyNameXEleStr);

                                gbHeaderDataXele.Add(companyNameXEle);
                            }


                            if (xele.Attribute("Address2") != null)
                            {
                                string companyNameXEleStr = "<ColumnName Type='Label' Title='' Value='" + System.Security.SecurityElement.Escape(xele.Attribute("Address2").Value) +
                                    "' Left='0' Top='" + _top + "' Height='" + height + "' Width='750' FontSize='12' FontType='Tahoma' FontStyle='Regular' Alignment='Center' DecimalPlaces='' DateFormat='' IsFooterTitle='0' WordWrap='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0' DefaultPrinting='1'/>";
                                _top = _top + height;

                                XElement companyNameXEle = XElement.Parse(companyNameXEleStr);

                                gbHeaderDataXele.Add(companyNameXEle);
                            }

                            if (xele.Attribute("City") != null)
                            {
                                string companyNameXEleStr = "<ColumnName Type='Label' Title='' Value='" + System.Security.SecurityElement.Escape(xele.Attribute("City").Value) +
                                    "' Left='0' Top='" + _top + "' Height='" + height + "' Width='750' FontSize='12' FontType='Tahoma' FontStyle='Regular' Alignment='Center' DecimalPlaces='' DateFormat='' IsFooterTitle='0' WordWrap='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0' DefaultPrinting='1'/>";
                                _top = _top + height;

                                XElement companyNameXEle = XElement.Parse(companyNameXEleStr);

                                gbHeaderDataXele.Add(companyNameXEle);
                            }


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The returned value is wherever the lines stopped, so the title goes right below
                // the last line added.
                msh.MessageBox(MessageType.Error, ex.Message);
            }

            return _top;
        }

        /// <summary>
        /// Adds the menu title row at _top, then one row with one label per report filter. It
        /// returns the top of the space below them. For example, a _top of 130 puts the title at
        /// 130 and the options at 155, and returns 180.
        /// </summary>
        double GetReportOptionsData(XElement gbHeaderDataXele, double _top)
        {
            // Each row here, title and options alike, is 25 tall.
            double height = 25;

            // Filter labels start 30 in from the left and move right by their step.
            double left = 30;

          
            // The menu item must exist, because objData.MenuItemName is read without a check.
            ListHelper listHelper = new ListHelper();
            LandevelMenuItemData objData = listHelper.GetLandevelMenuItemData(_menuItemId);

            // The title is centred across 750 and printed bold at size 13. A null menu item name
            // makes the attribute constructor throw.
            XElement menuItemNameXEle = GetOptionXElementForMenuItemName(objData.MenuItemName, _top, height);

            gbHeaderDataXele.Add(menuItemNameXEle);

            _top = _top + height;
            

            if (_reportOptions != null)
            {
                int count = 0;
                string textBlockHeader = string.Empty;
                // Children are read in panel order. textBlockHeader keeps the last TextBlock text
                // until another replaces it, so one caption can label several controls. Example: a
                // TextBlock From, then a DatePicker bound to FromDate, gives From : followed by
                // the date as dd-MM-yyyy.
                foreach (var child in _reportOptions.Children)
                {
                    // A TextBlock is not printed itself. Its text becomes the caption of the next
                    // control, as "Caption : value".
                    if (child is TextBlock)
                    {
                        TextBlock tb = child as TextBlock;

                        if (tb != null)
                        {
                            textBlockHeader = tb.Text;
                        }
                    }

                    if (child is DatePicker)
                    {
                        DatePicker dp = child as DatePicker;

                        if (dp != null)
                        {
                            string option = string.Empty;

                            // The filter value comes from the header object property that the
                            // control is bound to, not from the control's text, so the print shows
                            // the value the report was run with.
                            BindingExpression dpBind = dp.GetBindingExpression(DatePicker.SelectedDateProperty);
                            if (dpBind != null)
                            {
                                // Only a simple property name works; a dotted path finds no
                                // property and the control prints nothing.
                                option = dpBind.ParentBinding.Path.Path; 

                            }

                            if (!string.IsNullOrEmpty(option))
                            {
                                if (_headerObj != null)
                                {
                                    PropertyInfo p = _headerObj.GetType().GetProperty(option);
                                    if (p != null)
                                    {
                                        // A null value in a master-typed or decimal property
                                        // throws inside GetPropertyValue, and this method has no
                                        // catch.
                                        string pValue = GetPropertyValue(_headerObj, option);

                                        if (!string.IsNullOrEmpty(pValue))
                                        {
                                            // Example: three dated filters sit at 30, 190 and 350.
                                            XElement optionXEle = GetOptionXElement(textBlockHeader, pValue, left, _top, height, 160,12);

                                            gbHeaderDataXele.Add(optionXEle);

                                            // Date labels are 160 wide and advance 160. Combo
                                            // labels are 250 wide and advance 300.
                                            left = left + 160;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    else if (child is ComboBox)
                    {
                        ComboBox cmb = child as ComboBox;

                        if (cmb != null)
                        {
                            string option = string.Empty;

                            BindingExpression cmbBind = cmb.GetBindingExpression(ComboBox.SelectedItemProperty);
                            if (cmbBind != null)
                            {
                                option = cmbBind.ParentBinding.Path.Path; 

                            }

                            if (!string.IsNullOrEmpty(option))
                            {
                                if (_headerObj != null)
                                {
                                    PropertyInfo p = _headerObj.GetType().GetProperty(option);
                                    if (p != null)
                                    {
                                        string pValue = GetPropertyValue(_headerObj, option);

                                        if (!string.IsNullOrEmpty(pValue))
                                        {
                                            XElement optionXEle = GetOptionXElement(textBlockHeader, pValue, left, _top, height, 250, 12);

                                            gbHeaderDataXele.Add(optionXEle);

                                            // Example: a combo at 30 is 250 wide and the next
                                            // label starts at 330.
                                            left = left + 300;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // An unbound combo prints its visible text instead, when there is
                                // any.
                                if (!string.IsNullOrEmpty(cmb.Text))
                                {
                                    XElement optionXEle = GetOptionXElement(textBlockHeader, cmb.Text, left, _top, height, 250, 12);

                                    gbHeaderDataXele.Add(optionXEle);

                                    left = left + 300;
                                }
                            }
                        }
                    }

                    else if (child is TextBox)
                    {
                        // TextBoxes are never printed as filters.
                        continue;
                    }

                    else
                    {
                        // Only one level of nesting is read. A TextBlock inside the nested panel
                        // also sets the caption for later top-level controls.
                        if (child is StackPanel)
                        {
                            var parent = child as StackPanel;

                            if (parent != null)
                            {
                                foreach (var subChild in parent.Children)
                                {
                                    if (subChild is TextBlock)
                                    {
                                        TextBlock tb = subChild as TextBlock;

                                        if (tb != null)
                                        {
                                            textBlockHeader = tb.Text;
                                        }
                                    }

                                    if (subChild is ComboBox)
                                    {
                                        ComboBox cmb = subChild as ComboBox;

                                        if (cmb != null)
                                        {
                                            // Combos inside nested panels are always printed from
                                            // their text, even when it is empty.
                                            XElement optionXEle = GetOptionXElement(textBlockHeader, cmb.Text, left, _top, height, 250, 12);

                                            gbHeaderDataXele.Add(optionXEle);

                                            left = left + 300;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The options row always takes one line, even when no filter produced a label.
                _top = _top + height;
            }

            // The value returned is where the body should start.
            return _top;
        }

        /// <summary>
        /// Builds the title label. DefaultPrinting 1 makes CreateDataTemplate centre it and skip
        /// its Left. A null name makes the Value attribute throw.
        /// </summary>
        XElement GetOptionXElementForMenuItemName(string menuItemName,
            double top, double height)
        {

            XElement optionXEle =
            new XElement("ColumnName",
                         new XAttribute("Type", "Label"),
                            new XAttribute("Title", string.Empty),
                            new XAttribute("Value", menuItemName),
                            new XAttribute("Left", 0),
                            new XAttribute("Top", top),
                            new XAttribute("Height", height),
                            new XAttribute("Width",
                                750),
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
                            new XAttribute("DefaultPrinting", 1)
                         );
            return optionXEle;
        }

        /// <summary>
        /// Builds one filter label. It has no DefaultPrinting, so CreateDataTemplate places it by
        /// Left. The caption and value are joined with ' : ', so an empty caption still shows the
        /// colon.
        /// </summary>
        XElement GetOptionXElement(string textBoxHeader, string value, double left,
            double _top, double height, int width, int fontSize)
        {
            XElement optionXEle =
            new XElement("ColumnName",
                         new XAttribute("Type", "Label"),
                            new XAttribute("Title", string.Empty),
                            new XAttribute("Value", textBoxHeader + " : " + value),
                            new XAttribute("Left", left),
                            new XAttribute("Top", _top),
                            new XAttribute("Height", height),
                            new XAttribute("Width",
                                width),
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
                            new XAttribute("BLBottom", 0)
                         );
            return optionXEle;
        }

        /// <summary>
        /// Turns a header property into display text. Decimals are shown as 0.00, dates as
        /// dd-MM-yyyy, and master types by their name. A null value of most types throws.
        /// SizeSetSizesData and HotelRoomTypesMstData fall through to the final ToString when null,
        /// which also throws.
        /// </summary>
        public string GetPropertyValue(object obj, string pname)
        {
            // obj must not be null; GetType on null throws.
            PropertyInfo p = obj.GetType().GetProperty(pname);
            if (p != null)
            {
                Type pType = p.PropertyType;
                // Types are matched by short Name, as in GetBindingMenmeder.
                if (pType.Name == "CommonMstData")
                {
                    CommonMstData cmd = (CommonMstData)p.GetValue(obj, null);

                    return cmd.Name;
                }
                else if (pType.Name == "PartyMstData")
                {
                    PartyMstData pmd = (PartyMstData)p.GetValue(obj, null);

                    return pmd.BaseData.Name;
                }
                else if (pType.Name == "ItemMstData")
                {
                    ItemMstData pmd = (ItemMstData)p.GetValue(obj, null);

                    return pmd.BaseData.Name;
                }
                else if (pType.Name == "SizeSetSizesData")
                {
                    SizeSetSizesData pmd = (SizeSetSizesData)p.GetValue(obj, null);

                    if (pmd != null)
                    {
                        return pmd.BaseData.Name;
                    }
                }
                else if (pType.Name == "HotelRoomTypesMstData")
                {
                    HotelRoomTypesMstData pmd = (HotelRoomTypesMstData)p.GetValue(obj, null);

                    if (pmd != null)
                    {
                        return pmd.BaseData.Name;
                    }
                }
                else if (pType.Name == "VehicleMstData")
                {
                    VehicleMstData pmd = (VehicleMstData)p.GetValue(obj, null);

                    return pmd.BaseData.Name;
                }
                else if (pType.Name == "BarcodePolicyMstData")
                {
                    BarcodePolicyMstData pmd = (BarcodePolicyMstData)p.GetValue(obj, null);

                    return pmd.BaseData.Name;
                }
                else if (pType.Name == "Decimal")
                {
                    decimal val = 0;
                    // A null decimal property makes ToString throw before TryParse runs.
                    bool isDecimal = decimal.TryParse(p.GetValue(obj, null).ToString(), out val);
                    if (isDecimal)
                    {
                        // Example: 12.5 becomes 12.50, and 3 becomes 3.00.
                        return val.ToString("0.00");
                    }
                }
                else if (pType.Name == "MstType")
                {
                    MstType pmd = (MstType)p.GetValue(obj, null);

                    return pmd.Name;
                }
                else if(pType.Name == "DateTime")
                {
                    // Only a plain DateTime matches here; a nullable date has another type name
                    // and falls through to ToString.
                    DateTime dateTime = (DateTime)p.GetValue(obj, null);

                    return dateTime.ToString("dd-MM-yyyy");
                }

                // Any type not handled above, and a decimal whose text does not parse, ends here.
                return p.GetValue(obj, null).ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// The row-number column always comes first, 35 wide with no decimals. It is followed by
        /// one column per report column, 100 wide by default and then set to ColumnWidth.
        /// </summary>
        List<XElement> GetColumnsXElementList(List<ReportColumnsData> bindingMemList)
        {
            List<XElement> cols = new List<XElement>();

            string colStr = "<ColumnName Title='RNo' Name='RNo' Caption='RNo' ColumnHeaderAlignment='Left' "
                                    + "Alignment='Left' ColumnType='NonNumericColumn' DecimalPlaces='0' "
                                    + "Width='35' FontSize='12' FontType='Tahoma' FontStyle='Regular' "
                                    + "WordWrap='0' MultiLinePrint='0' PrintPageTotals='0' Hide='0' />";

            // The row-number column is parsed from fixed text on each call.
            XElement xele = XElement.Parse(colStr);

            cols.Add(xele);

            // One column per report column, in the given order. A null list throws here.
            foreach (ReportColumnsData bindingMem in bindingMemList)
            {
                string _colStr = "<ColumnName Title='' Name='' Caption='' ColumnHeaderAlignment='Left' "
                                + "Alignment='Left' ColumnType='NonNumericColumn' DecimalPlaces='2' "
                                + "Width='100' FontSize='12' FontType='Tahoma' FontStyle='Regular' "
                                + "WordWrap='0' MultiLinePrint='0' PrintPageTotals='0' Hide='0' />";

                // Each column starts from the same template and is then edited.
                XElement _xele = XElement.Parse(_colStr);

                // A null BindingMember throws here, since an attribute value cannot be set to
                // null.
                _xele.Attribute("Name").Value = bindingMem.BindingMember;
                _xele.Attribute("Title").Value = bindingMem.BindingMember;
                if (!string.IsNullOrEmpty(bindingMem.ColumnCaption))
                {
                    _xele.Attribute("Caption").Value = bindingMem.ColumnCaption;
                }
                else
                {
                    _xele.Attribute("Caption").Value = bindingMem.BindingMember;
                }

                // Example: ColumnWidth 120 overwrites the template width of 100.
                _xele.Attribute("Width").Value = bindingMem.ColumnWidth.ToString();
                // AmountText columns are never totalled, whatever RequiredTotal says.
                if (bindingMem.ColumnDataType == "AmountText")
                {
                    _xele.Add(new XAttribute("RequiredTotal", 0));
                }
                else
                {
                    _xele.Add(new XAttribute("RequiredTotal", bindingMem.RequiredTotal));
                }
                // ColumnDataType is copied as given; a null value makes the attribute constructor
                // throw.
                _xele.Add(new XAttribute("ColumnDataType", bindingMem.ColumnDataType));

                // Report columns named RNo or Rno are dropped, because the row-number column has
                // already been added.
                if (!bindingMem.BindingMember.Equals("RNo"))
                {
                    if (!bindingMem.BindingMember.Equals("Rno"))
                    {
                        cols.Add(_xele);
                    }
                }
            }

            return cols;
        }

        /// <summary>
        /// Shows the print-mode dialog and returns a one-body layout skeleton with an empty Columns
        /// list. The outer DefaultPrinter is the machine's default printer. It returns an empty
        /// string when the dialog is cancelled.
        /// </summary>
        string GetDefaultPrintFormatSyntax()
        {
            // A new PrintDocument's settings name the machine's default printer.
            PrintDocument print = new PrintDocument();
            string printer = print.PrinterSettings.PrinterName;

            string printFormatSyntaxStr = string.Empty;


            // The window asks for page orientation; ShowDialog blocks until it closes.
            PrintModeWindow w = new PrintModeWindow("OK", "Cancel", "Print Format");

            w.cwin.ShowDialog();

            if (w != null && w.cwin.OKClicked)
            {
                // 0 takes the portrait skeleton; any other value takes the landscape one.
                if (w._data.Landscape == 0)
                {
                    // The printer name is escaped because it is spliced into XML text; a quote or
                    // ampersand in it would otherwise make Parse fail.
                    printFormatSyntaxStr = " <PrintFormatData>  <PrintFomat EntityId='1' MenuItemId='2130' MenuItemName='2130' PrintFormatName='SI 1' PrintMode='LaserPrint'" +
                    " DefaultPrinter='" + System.Security.SecurityElement.Escape(printer) + "' NoOfCopies='1' IsDefault='1' UserId='1'>  <PrintFormat>  <PrintFormatData MenuItemId='2516' MenuItemName='2516'" +
                    " PrintFormatName='design1' PrintMode='LaserPrint' DefaultPrinter='Microsoft XPS Document Writer' NoOfCopies='1' IsDefault='1' UserId='1' FixedBody='0'" +
                    " PrintTwoCopiesInTheSamePage='0' ShouldNotPrintHeaderOnEveryPage='0' FooterShouldPrintOnEveryPage='0' PrintFooterOnLastPageWhereFooterDesigned='0'" +
                    " PageHeight='1056' PageWidth='816' Left='0' Top='0' Right='0'" +
                    " Bottom='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0'>"
                    + " <Header /><Body1 Left='30' Top='0' Height='200' FontSize='12' FontType='Tahoma' FontStyle='Regular'" +
                    " ColumnHeaderHeight='25' RowHeight='25' RowMargin='0' DoNotPrintBodyHeader='0' DoNotPrintHeaderBorderLines='0' DoNotPrintBodyBorderLines='0'" +
                    " PrintBorderLinesForEveryRow='0' GroupSimilarProducts='0'" +
                    " RequiredBandColumns='0' RequiredGroupTitles='0' SubTotal='0' GroupWiseSubTotals='0' PrintOnlySubTotals='0' BodyName='Body1'>" +
                    "<Columns/>"
                    + "</Body1> <Footer /></PrintFormatData>     </PrintFormat> </PrintFomat></PrintFormatData>";
                }
                else
                {
                    // Landscape swaps the page height and width of the portrait skeleton and adds
                    // Landscape='1'.
                    printFormatSyntaxStr = " <PrintFormatData>  <PrintFomat EntityId='1' MenuItemId='2130' MenuItemName='2130' PrintFormatName='SI 1' PrintMode='LaserPrint'" +
                  " DefaultPrinter='" + System.Security.SecurityElement.Escape(printer) + "' NoOfCopies='1' IsDefault='1' UserId='1'>  <PrintFormat>  <PrintFormatData MenuItemId='2516' MenuItemName='2516'" +
                  " PrintFormatName='design1' PrintMode='LaserPrint' DefaultPrinter='Microsoft XPS Document Writer' NoOfCopies='1' IsDefault='1' UserId='1' FixedBody='0'" +
                  " PrintTwoCopiesInTheSamePage='0' ShouldNotPrintHeaderOnEveryPage='0' FooterShouldPrintOnEveryPage='0' PrintFooterOnLastPageWhereFooterDesigned='0' Landscape='1'" +
                  " PageHeight='816' PageWidth='1056' Left='0' Top='0' Right='0'" +
                  " Bottom='0' BLLeft='0' BLTop='0' BLRight='0' BLBottom='0'>"
                  + " <Header /><Body1 Left='30' Top='0' Height='200' FontSize='12' FontType='Tahoma' FontStyle='Regular'" +
                  " ColumnHeaderHeight='25' RowHeight='25' RowMargin='0' DoNotPrintBodyHeader='0' DoNotPrintHeaderBorderLines='0' DoNotPrintBodyBorderLines='0'" +
                  " PrintBorderLinesForEveryRow='0' GroupSimilarProducts='0'" +
                  " RequiredBandColumns='0' RequiredGroupTitles='0' SubTotal='0' GroupWiseSubTotals='0' PrintOnlySubTotals='0' BodyName='Body1'>" +
                  "<Columns/>"
                  + "</Body1> <Footer /></PrintFormatData>     </PrintFormat> </PrintFomat></PrintFormatData>";
                } 
            }

            return printFormatSyntaxStr;
        }

        /// <summary>
        /// Prints once per body item. Each item is passed as both header and footer, along with the
        /// full body list.
        /// </summary>
        public bool PrintProcessForPartyReports(IEnumerable<object> bodyDataObj,
            bool printSubTotals,
            List<ReportColumnsData> bindingMembersList)
        {

            #region PrintProcess
            bool isPrintXmlExist = false;
            int printFormantRecId = 0;

            ObservableCollection<PrintOptionsData> printOptionsDataSource =
                new ObservableCollection<PrintOptionsData>();

            string printXmlResult = string.Empty;

            XElement printFormatReqXEle = new XElement("PrintFormatData", new XElement("PrintFormat", new XAttribute("MenuItemId", _menuItemId), 
            new XAttribute("UserId", LoginUserSession._userId)));

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }
            else
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }


            if (!string.IsNullOrEmpty(printXmlResult))
            {
                XElement printFormatXEle = XElement.Parse(printXmlResult);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);

                isPrintXmlExist = true;
            }
            else
            {
                XElement printFormatXEle = PrintProcessFromFileIfThereAreNoPrintDesignsForReports(bindingMembersList);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);
            }


            if (isPrintXmlExist)
            {
                // The dialog's picks are read after this block, as in the other entry points.
                PrintOptionsWindow popup = new PrintOptionsWindow(printOptionsDataSource);

                if (printOptionsDataSource.Count > 0)
                {
                    // Unlike the other entry points, every design's DoNotShowPromptWhilePrinting
                    // setting is ignored. Only the retail option skips the dialog.
                    if (printOptionsDataSource.Count == 1)
                    {
                        if (!LoginUserOptions.DonotPromptWhilePrintingInRetail)
                        {
                            popup.ShowDialog();
                        }
                        else
                        {
                            // Example: three body items give three runs, each with one item as
                            // header and footer and all three items as body.
                            foreach (object obj in bodyDataObj)
                            {
                                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                                    obj,
                                    bodyDataObj,
                                    obj,
                                    printFormantRecId);
                            }
                        }
                    }
                    else
                    {
                        popup.ShowDialog();
                    }
                }
                else
                {
                    if (printSubTotals)
                    {
                        foreach (object obj in bodyDataObj)
                        {

                            PrintProcessIfPrintOptionsDataSourceCountOnlyOne(
                            printOptionsDataSource,
                            obj,
                            bodyDataObj,
                            obj,
                            printFormantRecId);
                        }
                    }
                }

                // Designs picked in the dialog are printed once per body item, and only when
                // printSubTotals is true.
                if (popup.SelectedDesignNameList.Count > 0)
                {
                    if (printSubTotals)
                    {
                        foreach (object obj in bodyDataObj)
                        {
                            PrintProcessForSelectedDesign(popup.SelectedDesignList,
                            printOptionsDataSource,
                            obj,
                            bodyDataObj,
                            obj,
                            printFormantRecId);
                        }
                    }
                }
            }
            else
            {
                // Fallback layouts print once per body item, with no dialog.
                foreach (object obj in bodyDataObj)
                {
                    PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                                    obj,
                                    bodyDataObj,
                                    obj,
                                    printFormantRecId);
                }
            }
            #endregion
            return true;
        }


        /// <summary>
        /// printVariation is passed on to the print worker, unlike the overload below, which always
        /// passes 0.
        /// </summary>
        public bool PrintProcess(object headerDataObj,
           IEnumerable<object> bodyDataObj,
           object footerDataObj,
           bool printSubTotals, int printVariation)
        {



            bool isPrintXmlExist = false;

            ObservableCollection<PrintOptionsData> printOptionsDataSource =
                new ObservableCollection<PrintOptionsData>();

            string printXmlResult = string.Empty;

            XElement printFormatReqXEle = new XElement("PrintFormatData", new XElement("PrintFormat", new XAttribute("MenuItemId", _menuItemId), 
                new XAttribute("UserId", LoginUserSession._userId)));

            // Both branches send the same request.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }
            else
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }


            if (!string.IsNullOrEmpty(printXmlResult))
            {
                XElement printFormatXEle = XElement.Parse(printXmlResult);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);

                isPrintXmlExist = true;
            }
            else
            {
                // Unlike the report path, a missing stored layout falls back only to the menu
                // file. No layout is built, and a message is shown when there is none.
                XElement printFormatXEle = PrintProcessFromFileIfThereAreNoPrintDesigns();

                // A missing or unreadable file leaves the source empty, and the direct print below
                // then prints nothing.
                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);
            }


            if (isPrintXmlExist)
            {
                PrintOptionsWindow popup = new PrintOptionsWindow(printOptionsDataSource);

                if (printOptionsDataSource.Count > 0)
                {
                    List<PrintOptionsData> optionData = printOptionsDataSource.Where(x =>
                    x.DoNotShowPromptWhilePrinting.Equals(1)).
                    ToList();
                    // When every design skips the prompt, all of them print at once, with no
                    // dialog.
                    if (optionData.Count == printOptionsDataSource.Count)
                    {
                        PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printVariation
                            );
                    }
                    else
                    {
                        if (printOptionsDataSource.Count == 1)
                        {
                            if (!LoginUserOptions.DonotPromptWhilePrintingInRetail)
                            {
                                popup.ShowDialog();
                                // In email mode, the single design counts as chosen even if the
                                // dialog was closed without a pick.
                                if (_emailPrintHelper)
                                {
                                    // Every design in the source is taken; with one design that is
                                    // just that design.
                                    popup.SelectedDesignList = printOptionsDataSource.
                                    Select(x => x).ToList();

                                    popup.SelectedDesignNameList = printOptionsDataSource.
                                        Select(x => x.PrintFormatName).ToList();
                                }
                            }
                            else
                            {
                                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                                    headerDataObj,
                                    bodyDataObj,
                                    footerDataObj,
                                    printVariation);
                            }
                        }
                        else
                        {
                            popup.ShowDialog();
                            // In email mode, the chosen designs are taken from the Select flags on
                            // the source, whatever the dialog reported.
                            if (_emailPrintHelper)
                            {
                                // The Select flags live on the source entries that were handed to
                                // the dialog.
                                popup.SelectedDesignList = printOptionsDataSource.
                                Where(x => x.Select.Equals(true)).Select(x => x).ToList();

                                popup.SelectedDesignNameList = printOptionsDataSource.
                                    Where(x => x.Select.Equals(true)).
                                    Select(x => x.PrintFormatName).ToList();
                            }
                        }
                    }
                }
                else
                {
                    if (printSubTotals)
                    {
                        PrintProcessIfPrintOptionsDataSourceCountOnlyOne(
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printVariation);
                    }
                }

                // Designs picked in the dialog print only when printSubTotals is true. With false,
                // a closed dialog prints nothing.
                if (popup.SelectedDesignNameList.Count > 0)
                {
                    if (printSubTotals)
                    {
                        // The variation is passed on to the selected-design print.
                        PrintProcessForSelectedDesign(popup.SelectedDesignList,
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printVariation);
                    }
                }
            }
            else
            {
                // File-based layouts never show the dialog. Every design in them prints.
                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printVariation);
            }

            return true;
        }

        /// <summary>
        /// Same flow as the overload above with variation 0, except that email mode does not
        /// replace the dialog's picks.
        /// </summary>
        public bool PrintProcess(object headerDataObj,
            IEnumerable<object> bodyDataObj,
            object footerDataObj,
            bool printSubTotals)
        {


            bool isPrintXmlExist = false;
            int printFormantRecId = 0;

            ObservableCollection<PrintOptionsData> printOptionsDataSource =
                new ObservableCollection<PrintOptionsData>();

            string printXmlResult = string.Empty;

            XElement printFormatReqXEle = new XElement("PrintFormatData", new XElement("PrintFormat", new XAttribute("MenuItemId", _menuItemId), 
                       new XAttribute("UserId", LoginUserSession._userId)));

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }
            else
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }


            if (!string.IsNullOrEmpty(printXmlResult))
            {
                XElement printFormatXEle = XElement.Parse(printXmlResult);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);

                isPrintXmlExist = true;
            }
            else
            {
                XElement printFormatXEle = PrintProcessFromFileIfThereAreNoPrintDesigns();

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);
            }


            if (isPrintXmlExist)
            {
                PrintOptionsWindow popup = new PrintOptionsWindow(printOptionsDataSource);

                if (printOptionsDataSource.Count > 0)
                {
                    List<PrintOptionsData> optionData = printOptionsDataSource.Where(x =>
                    x.DoNotShowPromptWhilePrinting.Equals(1)).
                    ToList();
                    if (optionData.Count == printOptionsDataSource.Count)
                    {
                        PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId
                            );
                    }
                    else
                    {
                        if (printOptionsDataSource.Count == 1)
                        {
                            if (!LoginUserOptions.DonotPromptWhilePrintingInRetail)
                            {
                                popup.ShowDialog();
                            }
                            else
                            {
                                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                                    headerDataObj,
                                    bodyDataObj,
                                    footerDataObj,
                                    printFormantRecId);
                            }
                        }
                        else
                        {
                            popup.ShowDialog();
                        }
                    }
                }
                else
                {
                    if (printSubTotals)
                    {
                        PrintProcessIfPrintOptionsDataSourceCountOnlyOne(
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
                    }
                }

                if (popup.SelectedDesignNameList.Count > 0)
                {
                    if (printSubTotals)
                    {
                        PrintProcessForSelectedDesign(popup.SelectedDesignList,
                            printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
                    }
                }
            }
            else
            {
                PrintProcessIfPrintOptionsDataSourceCountOnlyOne(printOptionsDataSource,
                            headerDataObj,
                            bodyDataObj,
                            footerDataObj,
                            printFormantRecId);
            }

            return true;
        }

        /// <summary>
        /// Returns the stored designs for this menu and user, or an empty collection when there are
        /// none. It never falls back to a file.
        /// </summary>
        public ObservableCollection<PrintOptionsData> GetPrintOptionsDataSource()
        {


            ObservableCollection<PrintOptionsData> printOptionsDataSource =
                new ObservableCollection<PrintOptionsData>();

            string printXmlResult = string.Empty;

            XElement printFormatReqXEle = new XElement("PrintFormatData", new XElement("PrintFormat", new XAttribute("MenuItemId", _menuItemId), 
                new XAttribute("UserId", LoginUserSession._userId)));

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }
            else
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }


            if (!string.IsNullOrEmpty(printXmlResult))
            {
                XElement printFormatXEle = XElement.Parse(printXmlResult);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);

                

                // The window is created but not shown. Only the data source is returned.
                PrintOptionsWindow popup = new PrintOptionsWindow(printOptionsDataSource);

                if (printOptionsDataSource.Count > 0)
                {
                    return printOptionsDataSource;
                }
            }

            // An empty or missing result gives a new empty collection; no file or generated layout
            // is tried.
            return new ObservableCollection<PrintOptionsData>();

        }

        /// <summary>
        /// Lets the user pick designs without printing. It returns an empty list when every design
        /// skips the prompt, when there is none, or when nothing was picked.
        /// </summary>
        public List<PrintOptionsData> GetPrintDesign()
        {
            ObservableCollection<PrintOptionsData> printOptionsDataSource =
               new ObservableCollection<PrintOptionsData>();

            string printXmlResult = string.Empty;

            XElement printFormatReqXEle = new XElement("PrintFormatData", new XElement("PrintFormat", new XAttribute("MenuItemId", _menuItemId), 
                new XAttribute("UserId", LoginUserSession._userId)));

            if (NetworkInterface.GetIsNetworkAvailable())
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }
            else
            {
                printXmlResult = dch.GetResultFromDataBase(SPName.LandevelXmlReqAndResProc.ToString(), printFormatReqXEle, TransType.PrintFormats.ToString());
            }


            if (!string.IsNullOrEmpty(printXmlResult))
            {
                // A missing result is not an error here; the source just stays empty.
                XElement printFormatXEle = XElement.Parse(printXmlResult);

                GetPrintFormatsData(printFormatXEle, printOptionsDataSource);
            }


            // The window is built even for an empty source; it is shown only on the paths below.
            PrintOptionsWindow popup = new PrintOptionsWindow(printOptionsDataSource);

            if (printOptionsDataSource.Count > 0)
            {
                List<PrintOptionsData> optionData = printOptionsDataSource.Where(x =>
                x.DoNotShowPromptWhilePrinting.Equals(1)).
                ToList();
                if (optionData.Count == printOptionsDataSource.Count)
                {
                    return new List<PrintOptionsData>();
                }
                else
                {
                    if (printOptionsDataSource.Count == 1)
                    {
                        // With the retail option on and a single design, no dialog appears.
                        // SelectedDesignNameList then stays empty, so an empty list is returned.
                        if (!LoginUserOptions.DonotPromptWhilePrintingInRetail)
                        {
                            popup.ShowDialog();
                        }
                    }
                    else
                    {
                        popup.ShowDialog();
                    }

                   

                    if (popup.SelectedDesignNameList.Count > 0)
                    {
                        // The window's SelectedDesignList is returned when its name list is
                        // non-empty.
                        return popup.SelectedDesignList;
                    }
                }
            }



            return new List<PrintOptionsData>();
        }


        /// <summary>
        /// Prints the given picks with variation 0, through the same method the dialog paths use,
        /// and reports true.
        /// </summary>
        public bool PrintProcessForSelectedDesign(object headerDataObj,
         IEnumerable<object> bodyDataObj,
         object footerDataObj,
            List<PrintOptionsData> SelectedDesignList,
            ObservableCollection<PrintOptionsData> printOptionsDataSource,
            bool printSubTotals)
        {
            PrintProcessForSelectedDesign(SelectedDesignList,
                        printOptionsDataSource,
                        headerDataObj,
                        bodyDataObj,
                        footerDataObj,
                        0);

            return true;
        }

        /// <summary>
        /// Reads the menu item's layout file from DefaultPrintFormats. It returns an empty
        /// PrintFormatData, after showing a message, when the file or folder is missing or the file
        /// does not parse.
        /// </summary>
        public XElement PrintProcessFromFileIfThereAreNoPrintDesigns()
        {

            XElement printFormatFinalXElement = new XElement("PrintFormatData");

            ListHelper listHelper = new ListHelper();
            LandevelMenuItemData objData = listHelper.GetLandevelMenuItemData(_menuItemId);

            string path = System.AppDomain.CurrentDomain.BaseDirectory + "DefaultPrintFormats";

            DirectoryInfo dirInfo = new DirectoryInfo(path);
            if (dirInfo.Exists)
            {
                string filePath = path + "\\" + objData.MenuItemName + ".xml";

                if (File.Exists(filePath))
                {
                    FileInfo fileInfo = new FileInfo(filePath);

                    string printformatXElestr = fileInfo.OpenText().ReadToEnd();

                    try
                    {
                        XElement printFormatXEle = XElement.Parse(printformatXElestr);

                        // A file that parses is wrapped in the same outer shape as a server
                        // result.
                        printFormatFinalXElement = GetPrintFormatXElementAsSQL(printFormatXEle, printFormatFinalXElement);
                    }
                    catch (Exception ex)
                    {
                        msh.MessageBox(MessageType.Error, ex.Message);
                    }
                }
                else
                {
                    // No file means a message and an empty result; no layout is generated on this
                    // path.
                    msh.MessageBox(MessageType.Error, "There are No PrintDesigns to Print Transaction.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "There are No PrintDesigns to Print Transaction.");
            }
            return printFormatFinalXElement;
        }

        /// <summary>
        /// Wraps a file layout in the same shape the server returns:
        /// PrintFormatData/PrintFomat/PrintFormat/layout. GetPrintFormatsData can then read both
        /// sources alike. Every copied attribute must exist in the file, or the caller's catch
        /// shows the error.
        /// </summary>
        XElement GetPrintFormatXElementAsSQL(XElement printFormatXEle,
            XElement printFormatFinalXElement)
        {


            // The element name PrintFomat matches the name used in the server result and the
            // built-in skeleton. Renaming it here alone would break that match.
            XElement optPrintFormatXEle11 = new XElement("PrintFomat");

            // Attributes are copied from the file's root. A missing one throws before the wrapper
            // is added, so the caller gets back the element unchanged.
            optPrintFormatXEle11.Add(new XAttribute("MenuItemId", printFormatXEle.Attribute("MenuItemId").Value));

            optPrintFormatXEle11.Add(new XAttribute("MenuItemName", printFormatXEle.Attribute("MenuItemName").Value));

            optPrintFormatXEle11.Add(new XAttribute("PrintFormatName", printFormatXEle.
                Attribute("PrintFormatName").Value));

            optPrintFormatXEle11.Add(new XAttribute("PrintMode", printFormatXEle.
                Attribute("PrintMode").Value));

            optPrintFormatXEle11.Add(new XAttribute("DefaultPrinter", printFormatXEle.
                Attribute("DefaultPrinter").Value));

            optPrintFormatXEle11.Add(new XAttribute("NoOfCopies", printFormatXEle.
                Attribute("NoOfCopies").Value));

            optPrintFormatXEle11.Add(new XAttribute("IsDefault", printFormatXEle.
                Attribute("IsDefault").Value));

            optPrintFormatXEle11.Add(new XAttribute("UserId", printFormatXEle.Attribute("UserId").Value));

            // The file's root has no parent, so it is placed under the new PrintFormat element
            // itself.
            XElement tempXEle = new XElement("PrintFormat", printFormatXEle);

            optPrintFormatXEle11.Add(tempXEle);

            // The wrapper is added last, so a failure above leaves the result element empty.
            printFormatFinalXElement.Add(optPrintFormatXEle11);

            return printFormatFinalXElement;


        }

        void PrintProcessWithoutPrintDesignAndDefaultPrintFormat()
        {

        }

        void GetPrintFormatsDataWhenOffLine(XElement printFormatXele,
          ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            // Keeps only the layouts of the signed-in user. A layout without a UserId is skipped.
            foreach (XElement printFormatsXele in printFormatXele.Elements())
            {
                if (printFormatsXele.Attribute("UserId") != null &&
                    Convert.ToInt32(printFormatsXele.Attribute("UserId").Value) == LoginUserSession._userId)
                {
                    PrintOptionsData printFormatData = new PrintOptionsData();

                    // PrintFormatName and NoOfCopies must exist. PrintMode and the prompt setting
                    // are not read here.
                    printFormatData.PrintFormatName = printFormatsXele.Attribute("PrintFormatName").Value;

                    printFormatData.NoOfCopies = printFormatsXele.Attribute("NoOfCopies").Value;

                    PrintDocument print = new PrintDocument();

                    if (printFormatsXele.Attribute("DefaultPrinter") != null)
                    {
                        // An attribute's Value is never null, so an empty DefaultPrinter is kept
                        // as empty here, unlike in GetPrintFormatData.
                        if (printFormatsXele.Attribute("DefaultPrinter").Value == null)
                        {
                            string printer = print.PrinterSettings.PrinterName;

                            printFormatData.DefaultPrinter = printer;
                        }
                        else
                        {
                            printFormatData.DefaultPrinter = printFormatsXele.Attribute("DefaultPrinter").Value;
                        }
                    }

                    else
                    {
                        string printer = print.PrinterSettings.PrinterName;

                        printFormatData.DefaultPrinter = printer;
                    }

                    printFormatData.PrintFormatDataXEle = printFormatsXele;

                    printOptionsDataSource.Add(printFormatData);
                }
            }
        }

        /// <summary>
        /// Same shape as GetPrintFormatsData but filters by menu item. MenuItemId must be a whole
        /// number on every child.
        /// </summary>
        void GetPrintFormatsDataForBarcode(XElement printDataXEle,
         ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            foreach (XElement printFormatXEle in printDataXEle.Elements())
            {
                int menuItemId = Convert.ToInt32(printFormatXEle.Attribute("MenuItemId").Value);
                int userId = Convert.ToInt32(printFormatXEle.Attribute("UserId").Value);

                // Keeps only the layouts for this menu item. userId is read but not compared, so a
                // layout missing UserId still throws.
                if (menuItemId == _menuItemId)
                {
                    PrintOptionsData printFormatData = new PrintOptionsData();

                    // PrintMode and the prompt flag are not set here either.
                    printFormatData.PrintFormatName = printFormatXEle.Attribute("PrintFormatName").Value;

                    printFormatData.NoOfCopies = printFormatXEle.Attribute("NoOfCopies").Value;

                    PrintDocument print = new PrintDocument();

                    if (printFormatXEle.Attribute("DefaultPrinter") != null)
                    {
                        if (!string.IsNullOrEmpty(printFormatXEle.Attribute("DefaultPrinter").Value))
                        {
                            printFormatData.DefaultPrinter = printFormatXEle.Attribute("DefaultPrinter").Value;

                        }
                        else
                        {
                            string printer = print.PrinterSettings.PrinterName;

                            printFormatData.DefaultPrinter = printer;
                        }
                    }

                    else
                    {
                        string printer = print.PrinterSettings.PrinterName;

                        printFormatData.DefaultPrinter = printer;
                    }

                    printFormatData.PrintFormatDataXEle = printFormatXEle;

                    printOptionsDataSource.Add(printFormatData);
                }

            }
        }
        /// <summary>
        /// Adds one option per child of the result. Each keeps its own element so that printing can
        /// reach the layout later.
        /// </summary>
        public void GetPrintFormatsData(XElement printDataXEle,
            ObservableCollection<PrintOptionsData> printOptionsDataSource)
        {
            foreach (XElement printFormatXEle in printDataXEle.Elements())
            {
                // Each child must carry PrintFormatName and NoOfCopies, or the call throws and the
                // source keeps the entries added so far.
                PrintOptionsData printFormatData = GetPrintFormatData(printFormatXEle);

                // The stored element is the outer child of the result, the one printing later
                // wraps and walks.
                printFormatData.PrintFormatDataXEle = printFormatXEle;

                printOptionsDataSource.Add(printFormatData);
            }
        }

        /// <summary>
        /// PrintFormatName and NoOfCopies must be present. An empty or missing PrintMode means
        /// LaserPrint, and an empty or missing printer means the machine's default printer.
        /// </summary>
        PrintOptionsData GetPrintFormatData(XElement dataXEle)
        {
            PrintOptionsData printFormatData = new PrintOptionsData();

            // A missing attribute throws here.
            printFormatData.PrintFormatName = dataXEle.Attribute("PrintFormatName").Value;

            // NoOfCopies is kept as text; printing converts it with Convert.ToInt32, so it must be
            // a whole number.
            printFormatData.NoOfCopies = dataXEle.Attribute("NoOfCopies").Value;

            if (dataXEle.Attribute("PrintMode") != null && !string.
                IsNullOrEmpty(dataXEle.Attribute("PrintMode").Value))
            {
                printFormatData.PrintMode = dataXEle.Attribute("PrintMode").Value;
            }
            else
            {
                printFormatData.PrintMode = PrintMode.LaserPrint.ToString();
            }


            // The printer query runs for every design, even when the design names its own printer.
            PrintDocument print = new PrintDocument();

            if (dataXEle.Attribute("DefaultPrinter") != null)
            {
                if (!string.IsNullOrEmpty(dataXEle.Attribute("DefaultPrinter").Value))
                {
                    printFormatData.DefaultPrinter = dataXEle.Attribute("DefaultPrinter").Value;
                }
                else
                {
                    string printer = print.PrinterSettings.PrinterName;

                    printFormatData.DefaultPrinter = printer;
                }
            }
            else
            {
                string printer = print.PrinterSettings.PrinterName;

                printFormatData.DefaultPrinter = printer;
            }

            // DoNotShowPromptWhilePrinting is read from the first grandchild, which is the inner
            // PrintFormatData of the layout. When it is missing, the property keeps its default.
            List<XElement> printDataXElesList = dataXEle.Elements().Elements().ToList();

            if (printDataXElesList != null && printDataXElesList.Count > 0)
            {
                if (printDataXElesList[0].Attribute("DoNotShowPromptWhilePrinting") != null)
                {
                    // The value must be a whole number; 1 lets the design print without the
                    // dialog.
                    printFormatData.DoNotShowPromptWhilePrinting =
                        Convert.ToInt32(printDataXElesList[0].Attribute("DoNotShowPromptWhilePrinting").Value);
                }

            }

            return printFormatData;
        }

        /// <summary>
        /// Prints picked designs through the worker only; there is no advanced preview here. There
        /// is no catch around the run, so errors go to the caller, and a design prints only when
        /// its layout has a Body1 at the expected depth.
        /// </summary>
        public void PrintProcessForSelectedDesign(List<PrintOptionsData> selectedDesignList,
            ObservableCollection<PrintOptionsData> printOptionsDataSource, object headerDataObj,
           IEnumerable<object> bodyDataObj,
           object footerDataObj, int printVariation)
        {

            XElement companyInfoXEle = new XElement("CompanyInfo");

            // Company data is fetched without the mode or network check.
            companyInfoXEle = GetCompanyInfoDataXEle();

            PrintWorkerNewForSyraTo print = new PrintWorkerNewForSyraTo();

            // Same product-type split as the automatic path, but it goes over the designs the user
            // picked. The SelectForPrinter flag of each design is passed on as _printSelect.
            int productVariationWiseXls = 0;
            // Both flags live outside the design loop, so a 1 set by one design stays for the next
            // unless its Body1 sets the attribute again.
            int isMultiplePrinters = 0;

            // bodyDataObjEle points to bodyDataObj only when it has at least one item. Otherwise
            // it stays an empty list, and the split finds no product types.
            IEnumerable<object> bodyDataObjEle = new List<PrintingDataObjects>();

            // bodyDataObj must not be null here; there is no null check before this loop.
            foreach (object obj in bodyDataObj)
            {
                bodyDataObjEle = bodyDataObj;
            }

            foreach (PrintOptionsData design in selectedDesignList)
            {
                XElement printDesignXEle = new XElement("Trans");

                // The layout comes from printOptionsDataSource by name. A selected design whose
                // name is not in the source makes ToList()[0] throw.
                XElement deseginXele = new XElement("Trans", printOptionsDataSource.
                  Where(x => x.PrintFormatName.Equals(design.PrintFormatName)).ToList()[0].PrintFormatDataXEle);

                foreach (XElement transX in deseginXele.Elements())
                {
                    printDesignXEle = transX;
                }

                #region GroupSimilarProducts

                if (printDesignXEle.HasElements)
                {
                    foreach (XElement printFormatDataXEle in printDesignXEle.Elements())
                    {
                        if (printFormatDataXEle.Name.ToString().Equals("PrintFormat"))
                        {

                            if (printFormatDataXEle.HasElements)
                            {
                                foreach (XElement transXEle in printFormatDataXEle.Elements())
                                {
                                    if (transXEle.HasElements)
                                    {
                                        foreach (XElement trans1XEle in transXEle.Elements())
                                        {
                                            // Only Body1 decides whether the rows are split by
                                            // product type. Other bodies in the layout do not.
                                            if (trans1XEle.Name.LocalName == "Body1")
                                            {
                                                if (trans1XEle.Attribute("ProductTypeWisePrinting") != null)
                                                {
                                                    productVariationWiseXls = Convert.
                                                        ToInt32(trans1XEle.Attribute("ProductTypeWisePrinting").Value);

                                                }

                                                if (productVariationWiseXls == 1)
                                                {

                                                    try
                                                    {
                                                        if (trans1XEle.Attribute("MultiplePrinters") != null)
                                                        {
                                                            isMultiplePrinters = Convert.ToInt32(trans1XEle.Attribute("MultiplePrinters").Value);

                                                        }
                                                        List<string> productTypes = new List<string>();

                                                        IEnumerable<object> bodyDataObjEle1 = new List<PrintingDataObjects>();

                                                        try
                                                        {
                                                            // As in the automatic method, reading ProductType
                                                            // from wrapper objects throws, and the catch unwraps
                                                            // Body1 instead.
                                                            productTypes = bodyDataObjEle.Select(x => x.GetType().GetProperty("ProductType").
                    GetValue(x, null).ToString()).Distinct().ToList();

                                                            bodyDataObjEle1 = bodyDataObjEle;
                                                        }
                                                        catch
                                                        {
                                                            foreach (object obj in bodyDataObjEle)
                                                            {
                                                                PrintingDataObjects objList = obj as PrintingDataObjects;
                                                                if (objList != null && objList.Name == "Body1")
                                                                {
                                                                    bodyDataObjEle1 = objList.ObjList;
                                                                    break;
                                                                }
                                                            }

                                                            productTypes = bodyDataObjEle1.Select(x => x.GetType().GetProperty("ProductType").
                                                                GetValue(x, null).ToString()).Distinct().ToList();

                                                        }

                                                        if (productTypes != null && productTypes.Count > 0)
                                                        {


                                                            // One run per distinct ProductType, with that type's
                                                            // rows.
                                                            foreach (string str in productTypes)
                                                            {
                                                                IEnumerable<object> bDataObj = bodyDataObjEle1.Where(x => x.GetType().
                                                    GetProperty("ProductType").GetValue(x, null).ToString().Equals(str)).ToList();

                                                                if (bDataObj != null)
                                                                {

                                                                    object onj = new object();

                                                                    foreach (object obj in bDataObj)
                                                                    {
                                                                        onj = obj;
                                                                        break;
                                                                    }

                                                                    object config = new object();

                                                                    // footerDataObj must not be null; GetType on null
                                                                    // throws, and the outer catch prints the full body
                                                                    // instead.
                                                                    Type type = footerDataObj.GetType();

                                                                    if (type != null)
                                                                    {
                                                                        try
                                                                        {
                                                                            config = Activator.CreateInstance(type, new object[] { null });
                                                                        }
                                                                        catch
                                                                        {
                                                                            config = Activator.CreateInstance(type);
                                                                        }
                                                                    }


                                                                    #region NewFooterDataObj

                                                                    PropertyInfo[] onjProperites = onj.GetType().GetProperties();
                                                                    foreach (PropertyInfo pInfo in onjProperites)
                                                                    {
                                                                        string columnDataType = pInfo.PropertyType.Name.ToString();
                                                                        string columnName = pInfo.Name.ToString();

                                                                        if (columnDataType == "Decimal")
                                                                        {



                                                                            // Same footer rules as the automatic method: decimal
                                                                            // properties not ending in rate, summed over this
                                                                            // type's rows, with BillValue taken from Net.
                                                                            if (!columnName.ToLower().EndsWith("rate"))
                                                                            {

                                                                                PropertyInfo col = footerDataObj.GetType().GetProperty(columnName);

                                                                                if (col != null)
                                                                                {
                                                                                    decimal value = 0;

                                                                                    if (columnName.ToLower().Equals("billvalue"))
                                                                                    {
                                                                                        PropertyInfo col1 = onj.GetType().GetProperty("Net");
                                                                                        if (pInfo != null)
                                                                                            value =
                                                                                                bDataObj.Sum(x => Convert.ToDecimal(x.GetType().GetProperty("Net").GetValue(x, null)));
                                                                                    }
                                                                                    else
                                                                                        value =
                                                                                            bDataObj.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(columnName).GetValue(x, null)));


                                                                                    decimal val = Convert.ToDecimal(footerDataObj.GetType().GetProperty(columnName).GetValue(footerDataObj, null));

                                                                                    config.GetType().GetProperty(columnName).SetValue(config, value, null);
                                                                                }

                                                                            }
                                                                        }
                                                                    }
                                                                    #endregion



                                                                    for (int j = 0; j < Convert.ToInt32(design.NoOfCopies); j++)
                                                                    {
                                                                        int noOfCopies = Convert.ToInt32(design.NoOfCopies);

                                                                        string printer = string.Empty;

                                                                        // The ProductType value is used as the printer name
                                                                        // when MultiplePrinters is 1.
                                                                        if (!string.IsNullOrEmpty(str) && isMultiplePrinters == 1)
                                                                            printer = str;
                                                                        else
                                                                            printer = design.DefaultPrinter;

                                                                        string printMode = design.PrintMode;

                                                                        // The layout is looked up again for each copy; the
                                                                        // wrapper adds a copy of it each time.
                                                                        XElement deseginXele1 = new XElement("Trans", printOptionsDataSource.
                                                          Where(x => x.PrintFormatName.Equals(design.PrintFormatName)).ToList()[0].PrintFormatDataXEle);



                                                                        foreach (XElement transX in deseginXele1.Elements())
                                                                        {
                                                                            printDesignXEle = transX;
                                                                        }

                                                                        var count1 = 0;
                                                                        // Rows of one type are wrapped into Body1 before the
                                                                        // first copy; later copies see the wrapped list.
                                                                        foreach (object objItem in bDataObj)
                                                                        {
                                                                            PrintingDataObjects printingDataObject = objItem as PrintingDataObjects;
                                                                            if (printingDataObject == null && count1 == 0)
                                                                            {
                                                                                count1 = count1 + 1;

                                                                                List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
                                                                                printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = bDataObj });

                                                                                bDataObj = printingDataList;
                                                                            }

                                                                        }
                                                                        if (_emailPrintHelper)
                                                                        {
                                                                            print._emailPrintHelper = _emailPrintHelper;
                                                                            print._emailVoucherNo = _emailVoucherNo;
                                                                            print._enableDateExt = _enableDateExt;
                                                                            print._ownerPwd = _ownerPwd;
                                                                            print._userPwd = _userPwd;
                                                                        }
                                                                        if (design.SelectForPrinter)
                                                                        {
                                                                            print._printSelect = true;
                                                                        }
                                                                        else
                                                                        {
                                                                            print._printSelect = false;
                                                                        }

                                                                        // The per-type footer goes to the worker in place of
                                                                        // the original.
                                                                        XElement outputXEle = print.UpdatePrintXML(headerDataObj, bDataObj,
                                                                                config, printDesignXEle, noOfCopies, printer, companyInfoXEle, j, printVariation);

                                                                        GetNoOfCopiesIsPrintedData(noOfCopies, printDesignXEle, selectedDesignList.Count);



                                                                    }
                                                                }
                                                            }
                                                        }

                                                    }
                                                    catch
                                                    {
                                                        // Any failure in the split lands here, and the full
                                                        // body prints with the original footer.
                                                        for (int j = 0; j < Convert.ToInt32(design.NoOfCopies); j++)
                                                        {
                                                            int noOfCopies = Convert.ToInt32(design.NoOfCopies);

                                                            string printer = design.DefaultPrinter;

                                                            string printMode = design.PrintMode;

                                                            XElement deseginXele1 = new XElement("Trans", printOptionsDataSource.
                                                          Where(x => x.PrintFormatName.Equals(design.PrintFormatName)).ToList()[0].PrintFormatDataXEle);



                                                            foreach (XElement transX in deseginXele1.Elements())
                                                            {
                                                                printDesignXEle = transX;
                                                            }

                                                            var count1 = 0;
                                                            foreach (object objItem in bodyDataObj)
                                                            {
                                                                PrintingDataObjects printingDataObject = objItem as PrintingDataObjects;
                                                                if (printingDataObject == null && count1 == 0)
                                                                {
                                                                    count1 = count1 + 1;

                                                                    List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
                                                                    printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = bodyDataObj });

                                                                    bodyDataObj = printingDataList;
                                                                }

                                                            }
                                                            if (_emailPrintHelper)
                                                            {
                                                                print._emailPrintHelper = _emailPrintHelper;
                                                                print._emailVoucherNo = _emailVoucherNo;
                                                                print._enableDateExt = _enableDateExt;
                                                                print._ownerPwd = _ownerPwd;
                                                                print._userPwd = _userPwd;
                                                            }
                                                            if (design.SelectForPrinter)
                                                            {
                                                                print._printSelect = true;
                                                            }
                                                            else
                                                            {
                                                                print._printSelect = false;
                                                            }

                                                            XElement outputXEle = print.UpdatePrintXML(headerDataObj, bodyDataObj,
                                                                    footerDataObj, printDesignXEle, noOfCopies, printer, companyInfoXEle, j, printVariation);

                                                            GetNoOfCopiesIsPrintedData(noOfCopies, printDesignXEle, selectedDesignList.Count);

                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Without product-type printing, each copy prints
                                                    // the full body with the original footer.
                                                    for (int j = 0; j < Convert.ToInt32(design.NoOfCopies); j++)
                                                    {
                                                        int noOfCopies = Convert.ToInt32(design.NoOfCopies);

                                                        string printer = design.DefaultPrinter;

                                                        string printMode = design.PrintMode;

                                                        XElement deseginXele1 = new XElement("Trans", printOptionsDataSource.
                                                      Where(x => x.PrintFormatName.Equals(design.PrintFormatName)).ToList()[0].PrintFormatDataXEle);



                                                        foreach (XElement transX in deseginXele1.Elements())
                                                        {
                                                            printDesignXEle = transX;
                                                        }

                                                        var count1 = 0;
                                                        foreach (object objItem in bodyDataObj)
                                                        {
                                                            PrintingDataObjects printingDataObject = objItem as PrintingDataObjects;
                                                            if (printingDataObject == null && count1 == 0)
                                                            {
                                                                count1 = count1 + 1;

                                                                List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
                                                                printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = bodyDataObj });

                                                                bodyDataObj = printingDataList;
                                                            }

                                                        }
                                                        if (_emailPrintHelper)
                                                        {
                                                            print._emailPrintHelper = _emailPrintHelper;
                                                            print._emailVoucherNo = _emailVoucherNo;
                                                            print._enableDateExt = _enableDateExt;
                                                            print._ownerPwd = _ownerPwd;
                                                            print._userPwd = _userPwd;
                                                        }
                                                        if (design.SelectForPrinter)
                                                        {
                                                            print._printSelect = true;
                                                        }
                                                        else
                                                        {
                                                            print._printSelect = false;
                                                        }

                                                        XElement outputXEle = print.UpdatePrintXML(headerDataObj, bodyDataObj,
                                                                footerDataObj, printDesignXEle, noOfCopies, printer, companyInfoXEle, j, printVariation);

                                                        GetNoOfCopiesIsPrintedData(noOfCopies, printDesignXEle, selectedDesignList.Count);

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
            }

            // All files produced by this run are mailed in one message after every design and copy
            // has printed.
            if (_emailPrintHelper)
                ch.SendingMailForTransactions(print._emailFilePathsList, _toMailId, _menuItemId,
                    headerDataObj,
                    footerDataObj);
        }



        /// <summary>
        /// Automatic print through the worker for every design in the source. Everything runs
        /// inside one try, so any exception becomes a message and the rest of the run stops. A
        /// design prints only when its layout has a Body1 under PrintFormat and the inner
        /// PrintFormatData.
        /// </summary>
        void PrintProcessIfPrintOptionsDataSourceCountOnlyOne(
            ObservableCollection<PrintOptionsData> printOptionsDataSource,
           object headerDataObj,
           IEnumerable<object> bodyDataObj,
           object footerDataObj, int printVariation)
        {
            try
            {
                XElement companyInfoXEle = new XElement("CompanyInfo");

                // Company data follows the same mode or network rule as the grid version.
                if (mh.ModeValidation() || NetworkInterface.GetIsNetworkAvailable())
                {
                    companyInfoXEle = GetCompanyInfoDataXEle();
                }

                // One worker for the whole run, so its mail file list covers every design and
                // copy.
                PrintWorkerNewForSyraTo print = new PrintWorkerNewForSyraTo();
                int productVariationWiseXls = 0;
                int isMultiplePrinters = 0;
                // i runs in step with the foreach over printOptionsDataSource. It picks the layout
                // that is actually copied into printDesignXEle for each copy.
                int i = 0;

                // bodyDataObjEle stays an empty list when bodyDataObj is null or empty. The loop
                // below only replaces it when there is at least one item.
                IEnumerable<object> bodyDataObjEle = new List<PrintingDataObjects>();

                if (bodyDataObj != null)
                {
                    foreach (object obj in bodyDataObj)
                    {
                        bodyDataObjEle = bodyDataObj;
                    }
                }

                // Designs are printed in source order.
                foreach (PrintOptionsData designNew in printOptionsDataSource)
                {

                    // Each design is looked up again by its PrintFormatName, and the first match
                    // wins. If two designs share a name, the layout of the first one is read,
                    // while the copies and printer come from designNew. The walk below looks for a
                    // Body1 whose ProductTypeWisePrinting attribute is 1.
                    XElement deseginXele = printOptionsDataSource.
                  Where(x => x.PrintFormatName.Equals(designNew.PrintFormatName)).ToList()[0].PrintFormatDataXEle;


                    #region GroupSimilarProducts
                    // The walk goes PrintFormat, then the inner PrintFormatData, then its
                    // sections; only Body1 triggers printing.
                    foreach (XElement printFormatDataXEle in deseginXele.Elements())
                    {
                        if (printFormatDataXEle.Name.ToString().Equals("PrintFormat"))
                        {

                            foreach (XElement transXEle in printFormatDataXEle.Elements())
                            {
                                foreach (XElement trans1XEle in transXEle.Elements())
                                {
                                    if (trans1XEle.Name.LocalName == "Body1")
                                    {
                                        if (trans1XEle.Attribute("ProductTypeWisePrinting") != null)
                                        {
                                            productVariationWiseXls = Convert.
                                                ToInt32(trans1XEle.Attribute("ProductTypeWisePrinting").Value);

                                        }

                                        // productVariationWiseXls and isMultiplePrinters are
                                        // declared outside the design loop. A value of 1 from one
                                        // design carries over to the following designs unless
                                        // their Body1 sets the attribute again.
                                        if (productVariationWiseXls == 1)
                                        {

                                            try
                                            {
                                                // MultiplePrinters is read only when product-type
                                                // printing is on.
                                                if (trans1XEle.Attribute("MultiplePrinters") != null)
                                                {
                                                    isMultiplePrinters = Convert.ToInt32(trans1XEle.Attribute("MultiplePrinters").Value);

                                                }
                                                List<string> productTypes = new List<string>();

                                                IEnumerable<object> bodyDataObjEle1 = new List<PrintingDataObjects>();

                                                // The first try reads ProductType straight from the
                                                // body items. If the items are already
                                                // PrintingDataObjects wrappers, the property lookup
                                                // returns null and the call throws. The catch then
                                                // unwraps the list named Body1 and reads ProductType
                                                // from its items.
                                                try
                                                {
                                                    productTypes = bodyDataObjEle.Select(x => x.GetType().GetProperty("ProductType").
            GetValue(x, null).ToString()).Distinct().ToList();

                                                    bodyDataObjEle1 = bodyDataObjEle;
                                                }
                                                catch
                                                {
                                                    foreach (object obj in bodyDataObjEle)
                                                    {
                                                        PrintingDataObjects objList = obj as PrintingDataObjects;
                                                        if (objList != null && objList.Name == "Body1")
                                                        {
                                                            bodyDataObjEle1 = objList.ObjList;
                                                            break;
                                                        }
                                                    }

                                                    productTypes = bodyDataObjEle1.Select(x => x.GetType().GetProperty("ProductType").
                                                        GetValue(x, null).ToString()).Distinct().ToList();

                                                }

                                                if (productTypes != null && productTypes.Count > 0)
                                                {


                                                    // One print run per distinct ProductType. For
                                                    // example, rows of types A, B, A give two runs: one
                                                    // with the two A rows and one with the B row.
                                                    foreach (string str in productTypes)
                                                    {
                                                        IEnumerable<object> bDataObj = bodyDataObjEle1.Where(x => x.GetType().
                                            GetProperty("ProductType").GetValue(x, null).ToString().Equals(str)).ToList();

                                                        if (bDataObj != null)
                                                        {

                                                            // The first row of the group supplies the property
                                                            // list used to build the footer.
                                                            object onj = new object();

                                                            foreach (object obj in bDataObj)
                                                            {
                                                                onj = obj;
                                                                break;
                                                            }

                                                            // If creating the footer fails both ways, the
                                                            // exception reaches the outer catch below.
                                                            object config = new object();

                                                            // footerDataObj must not be null here. GetType on
                                                            // null throws, and the outer catch then prints the
                                                            // unsplit body instead.
                                                            Type type = footerDataObj.GetType();

                                                            if (type != null)
                                                            {
                                                                // The footer type is built first with a single null
                                                                // argument, then with its parameterless constructor.
                                                                // The per-type footer starts from default values
                                                                // rather than from a copy of the real footer.
                                                                try
                                                                {
                                                                    config = Activator.CreateInstance(type, new object[] { null });
                                                                }
                                                                catch
                                                                {
                                                                    config = Activator.CreateInstance(type);
                                                                }
                                                            }


                                                            #region NewFooterDataObj

                                                            // The per-type footer is filled only with decimal
                                                            // properties that the row type and the footer type
                                                            // both have. Properties whose names end in "rate"
                                                            // are skipped, because rates are not summed. For
                                                            // example, rows with Qty 2 and 3 give a footer Qty
                                                            // of 5.
                                                            PropertyInfo[] onjProperites = onj.GetType().GetProperties();
                                                            foreach (PropertyInfo pInfo in onjProperites)
                                                            {
                                                                string columnDataType = pInfo.PropertyType.Name.ToString();
                                                                string columnName = pInfo.Name.ToString();

                                                                if (columnDataType == "Decimal")
                                                                {



                                                                    if (!columnName.ToLower().EndsWith("rate"))
                                                                    {

                                                                        // Only properties that the footer type also has are
                                                                        // summed.
                                                                        PropertyInfo col = footerDataObj.GetType().GetProperty(columnName);

                                                                        if (col != null)
                                                                        {
                                                                            decimal value = 0;

                                                                            // The footer BillValue is the sum of the rows' Net
                                                                            // values, not a BillValue column. Every row in the
                                                                            // group must have a Net property, or the sum throws.
                                                                            if (columnName.ToLower().Equals("billvalue"))
                                                                            {
                                                                                PropertyInfo col1 = onj.GetType().GetProperty("Net");
                                                                                if (pInfo != null)
                                                                                    value =
                                                                                        bDataObj.Sum(x => Convert.ToDecimal(x.GetType().GetProperty("Net").GetValue(x, null)));
                                                                            }
                                                                            else
                                                                                value =
                                                                                    bDataObj.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(columnName).GetValue(x, null)));


                                                                            decimal val = Convert.ToDecimal(footerDataObj.GetType().GetProperty(columnName).GetValue(footerDataObj, null));

                                                                            // The footer type must have a public setter for
                                                                            // every summed property. If one is missing, the
                                                                            // exception ends the split and the catch below
                                                                            // prints the whole body once per copy.
                                                                            config.GetType().GetProperty(columnName).SetValue(config, value, null);
                                                                        }

                                                                    }
                                                                }
                                                            }
                                                            #endregion

                                                            // Each product type prints the design's full copy
                                                            // count. Example: two types and NoOfCopies 2 give
                                                            // four print calls.
                                                            for (int j = 0; j < Convert.ToInt32(designNew.NoOfCopies); j++)
                                                            {
                                                                int noOfCopies = Convert.ToInt32(designNew.NoOfCopies);

                                                                string printer = string.Empty;

                                                                // With MultiplePrinters set to 1, the ProductType
                                                                // text itself is used as the printer name. Each type
                                                                // then goes to the printer named after it, and an
                                                                // empty type falls back to the design's printer.
                                                                if (!string.IsNullOrEmpty(str) && isMultiplePrinters == 1)
                                                                    printer = str;
                                                                else
                                                                    printer = designNew.DefaultPrinter;

                                                                XElement printDesignXEle = new XElement("Trans");

                                                                // The layout printed comes from position i, the
                                                                // current design, copied fresh for each copy.
                                                                XElement deseginXele1 = new XElement("Trans", printOptionsDataSource[i].PrintFormatDataXEle);



                                                                foreach (XElement transX in deseginXele1.Elements())
                                                                {
                                                                    printDesignXEle = transX;
                                                                }

                                                                // Plain row objects are wrapped once into a single
                                                                // PrintingDataObjects named Body1, which is the
                                                                // shape UpdatePrintXML receives. count1 stops a
                                                                // second wrap. Later copies see the already wrapped
                                                                // list, so they do not wrap it again.
                                                                var count1 = 0;
                                                                foreach (object objItem in bDataObj)
                                                                {
                                                                    PrintingDataObjects printingDataObject = objItem as PrintingDataObjects;
                                                                    if (printingDataObject == null && count1 == 0)
                                                                    {
                                                                        count1 = count1 + 1;

                                                                        List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
                                                                        printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = bDataObj });

                                                                        bDataObj = printingDataList;
                                                                    }

                                                                }

                                                                if (_emailPrintHelper)
                                                                {
                                                                    print._emailPrintHelper = _emailPrintHelper;
                                                                    print._emailVoucherNo = _emailVoucherNo;
                                                                    print._enableDateExt = _enableDateExt;
                                                                    print._ownerPwd = _ownerPwd;
                                                                    print._userPwd = _userPwd;
                                                                }
                                                                print._printSelect = true;

                                                                // config, the per-type footer, is passed where the
                                                                // original footer would go.
                                                                XElement outputXEle = print.UpdatePrintXML(headerDataObj, bDataObj,
                                                                        config, printDesignXEle, noOfCopies, printer, companyInfoXEle, j, printVariation);

                                                                // The IsPrinted flags are cleared after every copy,
                                                                // so the next copy or design prints all sections
                                                                // again.
                                                                GetNoOfCopiesIsPrintedData(noOfCopies, printDesignXEle, printOptionsDataSource.Count);
                                                            }
                                                        }
                                                    }
                                                }

                                            }
                                            catch
                                            {
                                                // Any failure in the product-type split ends up
                                                // here. The whole body is then printed with the
                                                // original footer, so a partly split run may be
                                                // followed by a full one.
                                                for (int j = 0; j < Convert.ToInt32(designNew.NoOfCopies); j++)
                                                {
                                                    int noOfCopies = Convert.ToInt32(designNew.NoOfCopies);

                                                    string printer = designNew.DefaultPrinter;

                                                    XElement printDesignXEle = new XElement("Trans");

                                                    XElement deseginXele1 = new XElement("Trans", printOptionsDataSource[i].PrintFormatDataXEle);



                                                    foreach (XElement transX in deseginXele1.Elements())
                                                    {
                                                        printDesignXEle = transX;
                                                    }

                                                    var count1 = 0;
                                                    foreach (object objItem in bodyDataObj)
                                                    {
                                                        PrintingDataObjects printingDataObject = objItem as PrintingDataObjects;
                                                        if (printingDataObject == null && count1 == 0)
                                                        {
                                                            count1 = count1 + 1;

                                                            List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
                                                            printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = bodyDataObj });

                                                            bodyDataObj = printingDataList;
                                                        }

                                                    }

                                                    if (_emailPrintHelper)
                                                    {
                                                        print._emailPrintHelper = _emailPrintHelper;
                                                        print._emailVoucherNo = _emailVoucherNo;
                                                        print._enableDateExt = _enableDateExt;
                                                        print._ownerPwd = _ownerPwd;
                                                        print._userPwd = _userPwd;
                                                    }
                                                    print._printSelect = true;

                                                    XElement outputXEle = print.UpdatePrintXML(headerDataObj, bodyDataObj,
                                                            footerDataObj, printDesignXEle, noOfCopies, printer, companyInfoXEle, j, printVariation);

                                                    GetNoOfCopiesIsPrintedData(noOfCopies, printDesignXEle, printOptionsDataSource.Count);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Without product-type printing, each copy prints the
                                            // full body with the original footer.
                                            for (int j = 0; j < Convert.ToInt32(designNew.NoOfCopies); j++)
                                            {
                                                int noOfCopies = Convert.ToInt32(designNew.NoOfCopies);

                                                string printer = designNew.DefaultPrinter;

                                                XElement printDesignXEle = new XElement("Trans");

                                                XElement deseginXele1 = new XElement("Trans", printOptionsDataSource[i].PrintFormatDataXEle);



                                                foreach (XElement transX in deseginXele1.Elements())
                                                {
                                                    printDesignXEle = transX;
                                                }

                                                var count1 = 0;
                                                foreach (object objItem in bodyDataObj)
                                                {
                                                    PrintingDataObjects printingDataObject = objItem as PrintingDataObjects;
                                                    if (printingDataObject == null && count1 == 0)
                                                    {
                                                        count1 = count1 + 1;

                                                        List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
                                                        printingDataList.Add(new PrintingDataObjects() { Name = "Body1", ObjList = bodyDataObj });

                                                        bodyDataObj = printingDataList;
                                                    }

                                                }

                                                if (_emailPrintHelper)
                                                {
                                                    print._emailPrintHelper = _emailPrintHelper;
                                                    print._emailVoucherNo = _emailVoucherNo;
                                                    print._enableDateExt = _enableDateExt;
                                                    print._ownerPwd = _ownerPwd;
                                                    print._userPwd = _userPwd;
                                                }
                                                print._printSelect = true;

                                                XElement outputXEle = print.UpdatePrintXML(headerDataObj, bodyDataObj,
                                                        footerDataObj, printDesignXEle, noOfCopies, printer, companyInfoXEle, j, printVariation);

                                                GetNoOfCopiesIsPrintedData(noOfCopies, printDesignXEle, printOptionsDataSource.Count);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    i = i + 1;

                    #endregion
                }

                // Mail goes out once, after every design, and only if the run did not throw.
                if (_emailPrintHelper)
                    ch.SendingMailForTransactions(print._emailFilePathsList, _toMailId, _menuItemId,
                    headerDataObj,
                    footerDataObj);
            }
            catch (Exception ex)
            {
                // Any exception from the print run is shown to the user rather than thrown. The
                // caller's return value stays true.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Resets IsPrinted flags in the header, body rows and footer of one layout element. Only
        /// flags whose text is exactly 1 are set to 0; any other value is left as it is.
        /// </summary>
        public void GetNoOfCopiesIsPrintedData(int noOfCopies, XElement designXEle, int printDesignsCount)
        {

            // With a single copy of a single design, the flags are left as they are. Resetting is
            // needed only when the same layout element is printed again.
            if (noOfCopies > 1 || printDesignsCount > 1)
            {
                // Path: design/PrintFormat/PrintFormatData/Header. Header fields and their
                // children are both reset.
                foreach (XElement ele in designXEle.Elements().Elements().Elements("Header").Elements())
                {
                    if (ele.Attribute("IsPrinted") != null)
                    {

                        if (ele.Attribute("IsPrinted").Value == "1")
                        {
                            ele.Attribute("IsPrinted").Value = "0";
                        }
                    }



                    foreach (XElement ele1 in ele.Elements())
                    {
                        if (ele1.Attribute("IsPrinted") != null)
                        {
                            if (ele1.Attribute("IsPrinted").Value == "1")
                            {
                                ele1.Attribute("IsPrinted").Value = "0";
                            }
                        }
                    }
                }

                // A plain Body element keeps its rows under Rows. Numbered bodies are handled in
                // the next block.
                foreach (XElement ele in designXEle.Elements().Elements().Elements("Body").Elements("Rows").Elements())
                {
                    if (ele.Attribute("IsPrinted") != null)
                    {
                        if (ele.Attribute("IsPrinted").Value == "1")
                        {
                            ele.Attribute("IsPrinted").Value = "0";
                        }
                    }
                }

                // Every section of the layout is listed, and those whose name contains Body are
                // reset by name.
                var childCount = designXEle.Elements().Elements().Elements().ToList();

                if (childCount != null && childCount.Count > 0)
                {
                    foreach (var parentXEle in childCount)
                    {
                        // Names are matched with Contains, so Body, Body1, Body2 and so on all
                        // have their Rows reset. A name that appears twice has its rows reset
                        // twice, which has no further effect.
                        if (parentXEle.Name.ToString().Contains("Body"))
                        {
                            string xmlElePath = parentXEle.Name.ToString();

                            // All sections with that name are visited, so same-named sections
                            // under one parent are reset together.
                            foreach (XElement parentXele1 in designXEle.Elements().Elements().Elements(xmlElePath))
                            {
                                List<XElement> childRowsXEle = parentXele1.Elements("Rows").Elements().ToList();

                                foreach (XElement ele in childRowsXEle)
                                {
                                    if (ele.Attribute("IsPrinted") != null)
                                    {
                                        if (ele.Attribute("IsPrinted").Value == "1")
                                        {
                                            ele.Attribute("IsPrinted").Value = "0";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Footer fields and their children get the same reset as the header.
                foreach (XElement ele in designXEle.Elements().Elements().Elements("Footer").Elements())
                {
                    if (ele.Attribute("IsPrinted") != null)
                    {
                        if (ele.Attribute("IsPrinted").Value == "1")
                        {
                            ele.Attribute("IsPrinted").Value = "0";
                        }
                    }

                    foreach (XElement ele1 in ele.Elements())
                    {
                        if (ele1.Attribute("IsPrinted") != null)
                        {
                            if (ele1.Attribute("IsPrinted").Value == "1")
                            {
                                ele1.Attribute("IsPrinted").Value = "0";
                            }
                        }
                    }
                }
            }
        }

        #region DevExpress

        /// <summary>
        /// Returns false without previewing when advanced printing is off, so the caller can print
        /// another way.
        /// </summary>
        public bool DevexpressPrint(DevExpDynamicReportGridControl dynamicReport, UserControl uc)
        {
            // The value stays true whenever the option is on, even if the view is not a
            // DevExpTableView and nothing is previewed.
            bool isReportWS = true;
            if (LoginUserOptions.EnableAdvancePrintingInReports)
            {
                // Only a DevExpTableView can be previewed this way.
                DevExpTableView dtv = dynamicReport.tableView1 as DevExpTableView;

                if (dtv != null)
                {
                    // A first failed preview is retried once. A second failure is thrown to the
                    // caller.
                    try
                    {
                        dtv.ShowPrintPreview(uc);
                    }
                    catch
                    {
                        dtv.ShowPrintPreview(uc);
                    }


                }
            }
            else
            {
                return false;
            }
            return isReportWS;
        }

        /// <summary>
        /// Always previews when the grid view is a DevExpTableView, whatever the advanced printing
        /// option. It returns true even when nothing was shown.
        /// </summary>
        public bool AdvancedDevexpressPrint(DevExpDynamicReportGridControl dynamicReport, UserControl uc)
        {
            bool isReportWS = true;

            DevExpTableView dtv = dynamicReport.tableView1 as DevExpTableView;

            if (dtv != null)
            {
                try
                {
                    dtv.ShowPrintPreview(uc);
                }
                catch
                {
                    dtv.ShowPrintPreview(uc);
                }


            }


            return isReportWS;
        }

        /// <summary>
        /// Replaces the caption of each Body1 column whose caption equals a grid field name with
        /// that column's displayed header. The caption is removed and added again, so it moves to
        /// the end of the attributes.
        /// </summary>
        void AssiningDynamicNamesOfReportColumnsToPrintHeader(DevExpDynamicReportGridControl dynamicReport,  XElement designXEle)
        {

            // i is never incremented, so only Body1 is matched.
            int i = 1;

            // Every grid column must be a DevExpGridTextColumn, or the foreach cast throws.
            foreach (DevExpGridTextColumn gridColumn in dynamicReport.dgReport.Columns)
            {
                // Columns with an empty field name are skipped.
                string editValue = gridColumn.FieldName.ToString();
                if (!string.IsNullOrEmpty(editValue))
                {
                    // designXEle is the outer layout element; the walk goes PrintFormat, then the
                    // inner PrintFormatData, then Body1.
                    foreach (XElement xele in designXEle.Elements())
                    {
                        if (xele.Name.LocalName == "PrintFormat")
                        {

                            foreach (XElement xele1 in xele.Elements())
                            {

                                foreach (XElement bodyXEles in xele1.Elements())
                                {
                                    if (bodyXEles.Name.LocalName.Equals("Body" + i.ToString()))
                                    {
                                        // Only the first Columns child of Body1 is walked.
                                        if (bodyXEles.Elements("Columns") != null && bodyXEles.Elements("Columns").Count() > 0 &&
                                            bodyXEles.Elements("Columns").Elements() != null && bodyXEles.Elements("Columns").Elements().Count() > 0)
                                        {
                                            foreach (XElement colXEle in bodyXEles.Element("Columns").Elements())
                                            {
                                                if (colXEle.Attribute("Caption") != null)
                                                {
                                                    // Only captions equal to the field name are renamed.
                                                    // Example: a Body1 column captioned Qty, a grid
                                                    // field Qty and a grid header Quantity give the
                                                    // caption Quantity.
                                                    if (editValue == colXEle.Attribute("Caption").Value)
                                                    {
                                                        // The header as the column chooser shows it is used,
                                                        // so a renamed grid column carries its new name to
                                                        // the print.
                                                        string dyName = gridColumn.ActualColumnChooserHeaderCaption.ToString();

                                                        if (!string.IsNullOrEmpty(dyName))
                                                        {
                                                            if (dyName != colXEle.Attribute("Caption").Value)
                                                            {
                                                                colXEle.Attribute("Caption").Remove();

                                                                colXEle.Add(new XAttribute("Caption", dyName));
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

        #endregion

        /// <summary>The print with the sub totals, as the purchase return prints, for the screens that pass no sub-totals flag.</summary>
        public bool PrintProcess(object headerDataObj, IEnumerable<object> bodyDataObj, object footerDataObj, int printVariation = 0)
        {
            // A call with three arguments, or with an int fourth, picks this overload; a bool
            // fourth argument picks the four-parameter overload instead.
            return PrintProcess(headerDataObj, bodyDataObj, footerDataObj, true, printVariation);
        }
    }
}
