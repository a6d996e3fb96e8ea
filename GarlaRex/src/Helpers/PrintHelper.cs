/*
 * Looks up the print designs stored for a menu item, lets the user choose among them, and passes
 * header, body and footer data to a print worker once per chosen design. The first two
 * PrintProcess overloads fetch the design list from the database through a stored procedure, while
 * the third receives it as XML and keeps only the current user's designs. Each design is held as a
 * PrintOptionsData object carrying its XML element, copy count and printer. Multi-copy printing
 * with PrintWorkerNew calls GetNoOfCopiesIsPrintedData after each pass, which resets the IsPrinted
 * flags on that same element before the next pass. The barcode methods delegate to
 * BarcodePrintHelper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalleTor.DataModel;
using System.Windows.Documents;
using System.Linq;
using System.Windows;
using ValdaVio;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Data;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Net.NetworkInformation;
using IxneTor;
using BribeVo.BarcodePrinting;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// One instance is tied to a single menu item, whose id becomes the MenuItemId attribute in the
    /// design lookup request.
    /// </summary>
    public class PrintHelper
    {
        /// <summary>
        /// Numeric menu item id used in the request XML of the first two PrintProcess overloads; it
        /// stays 0 when the parameterless constructor is used.
        /// </summary>
        int _menuItemId;
        ConfigurationHelper ch;
        /// <summary>
        /// Database access used by the first two PrintProcess overloads; only the two id-taking
        /// constructors create it.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// Used to show the information message when no print design is found.
        /// </summary>
        MSGHelper msh;
        /// <summary>
        /// Takes the menu item as an enum value rather than a raw id.
        /// </summary>
        public PrintHelper(MenuItemId menuItemId)
        {
            // Convert.ToInt32 on an enum gives its underlying numeric value, so this stores the
            // same kind of id as the int constructor.
            _menuItemId = Convert.ToInt32(menuItemId);
            this.ch = new ConfigurationHelper();
            this.dch = new DataConnHelper();
            this.msh = default(MSGHelper);
        }

        /// <summary>
        /// Takes the menu item id directly as an int.
        /// </summary>
        public PrintHelper(int menuItemId)
        {
            _menuItemId = menuItemId;
            this.ch = new ConfigurationHelper();
            this.dch = new DataConnHelper();
        }

        /// <summary>
        /// Leaves every field unset, so only code paths that use none of the fields can run on such
        /// an instance.
        /// </summary>
        public PrintHelper()
        {
            
        }

        /// <summary>
        /// Fetches this menu item's designs for the logged-in user and prints directly when there
        /// is at most one design. With more than one it shows the options window and prints each
        /// design the user selects. Returns true whenever it reaches the end.
        /// </summary>
        public bool PrintProcess(object headerDataObj, IEnumerable<object> bodyDataObj, object footerDataObj, bool printSubTotals)
        {
            //Getting Print Design Options List
            ObservableCollection<PrintOptionsData> poList = new ObservableCollection<PrintOptionsData>();

            // The request looks like PrintFormatData/PrintFormat with MenuItemId and UserId
            // attributes; the user id limits the result to the current user's designs.
            XElement printFormatInputXEle = new XElement("PrintFormatData", new XElement("PrintFormat",
                        new XAttribute("MenuItemId", _menuItemId),new XAttribute("UserId",LoginUserSession._userId)));
            string resultValue = string.Empty;
            // Both branches make the same stored procedure call with a Select transaction type, so
            // the result does not depend on network state.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                resultValue = dch.GetResultFromDataBase(SPName.USP_FFS_GETTRANSPRINTFORMATBYMENUITEMID.ToString(),
                   printFormatInputXEle, TransType.Select.ToString());
            }
            else
                resultValue = dch.GetResultFromDataBase(SPName.USP_FFS_GETTRANSPRINTFORMATBYMENUITEMID.ToString(),
                    printFormatInputXEle, TransType.Select.ToString());

               //Showing Print Options Window
                if (!string.IsNullOrEmpty(resultValue))
                {
                    // Every child of the result root is read as one design. Its PrintFormatName
                    // and NoOfCopies attributes are read without a null check.
                    XElement printOptionsDataXele = XElement.Parse(resultValue);
                    foreach (XElement item in printOptionsDataXele.Elements())
                    {
                        PrintOptionsData poData = new PrintOptionsData();
                        poData.PrintFormatName = item.Attribute("PrintFormatName").Value;
                        poData.NoOfCopies = item.Attribute("NoOfCopies").Value;
                        var myDoc = new System.Drawing.Printing.PrintDocument();

                        // The design's own printer is used when the DefaultPrinter attribute is
                        // present and non-empty. Otherwise a new PrintDocument supplies the system
                        // default printer name.
                        if (item.Attribute("DefaultPrinter") != null)
                        {
                            if (!string.IsNullOrEmpty(item.Attribute("DefaultPrinter").Value))
                            {
                                poData.DefaultPrinter = item.Attribute("DefaultPrinter").Value;
                            }
                            else
                            {
                                var defaultPrinter = myDoc.PrinterSettings.PrinterName;
                                poData.DefaultPrinter = defaultPrinter;
                            }
                        }
                        else
                        {
                            var defaultPrinter = myDoc.PrinterSettings.PrinterName;
                            poData.DefaultPrinter = defaultPrinter;
                        }

                        // The design's XML element itself is kept, so later flag resets change
                        // this same object.
                        poData.PrintFormatDataXEle = item;
                        poList.Add(poData);
                    }
                }
                else
                {
                    // poList stays empty here, so the printing steps that follow find no design to
                    // print.
                    msh.MessageBox(MessageType.Information, "There are No PrintDesigns to Print Transaction.");
                }
                //------Showing Print Options Window-----//

                PrintOptionsWindow pow = new PrintOptionsWindow(poList);

                // The selection dialog is shown only when there are two or more designs; with zero
                // or one, printing happens without asking.
                if (poList.Count > 1)
                {
                    pow.ShowDialog();
                }
                else
                {
                    // printSubTotals chooses between PrintWorkerNew, which is called once per copy
                    // with the copy count and printer, and PrintWorker, which is called once per
                    // design.
                    if (printSubTotals)
                    {
                        PrintWorkerNew printWorkerNew = new PrintWorkerNew();
                        foreach (var item in poList)
                        {
                            // NoOfCopies is a string, converted on each check. For example, "3"
                            // runs this body three times, and each call passes noOfCopies 3.
                            for (int i = 0; i < Convert.ToInt32(item.NoOfCopies); i++)
                            {
                                int noOfCopies = Convert.ToInt32(item.NoOfCopies);
                                string defaultPrinter = item.DefaultPrinter;
                                // The format always comes from the first design, which is the only
                                // one on this branch.
                                XElement printFormXEle = (poList[0].PrintFormatDataXEle);
                                var headerXEle = printWorkerNew.UpdatePrintXML(headerDataObj, bodyDataObj, footerDataObj, printFormXEle, noOfCopies, defaultPrinter);
                                // After each pass the element's IsPrinted flags go back to "0", so
                                // the next copy prints the same sections again; this happens only
                                // when the count is above 1.
                                GetNoOfCopiesIsPrintedData(noOfCopies, printFormXEle);
                            }
                        }
                    }
                    else
                    {
                        PrintWorker pw = new PrintWorker();
                        foreach (var item in poList)
                        {
                            string defaultPrinter = item.DefaultPrinter;
                            XElement printFormXEle = (poList[0].PrintFormatDataXEle);
                            var headerXEle = pw.UpdatePrintXML(headerDataObj, bodyDataObj, footerDataObj, printFormXEle, defaultPrinter);
                        }
                        
                    }
                    
                }


                // Reads the window's selection whether or not the dialog was shown, and prints
                // only when at least one design name is selected.
                if (pow.SelectedDesignNameList.Count > 0)
                {
                    if (printSubTotals)
                    {
                        PrintWorkerNew printWorkerNew = new PrintWorkerNew();
                        foreach (PrintOptionsData design in pow.SelectedDesignList)
                        {
                            for (int i = 0; i < Convert.ToInt32(design.NoOfCopies); i++)
                            {
                                int noOfCopies = Convert.ToInt32(design.NoOfCopies);
                                string defaultPrinter = design.DefaultPrinter;
                                // Finds the stored XML element by matching the design name against
                                // poList. The first match is used, and indexing [0] throws if no
                                // design has that name.
                                XElement printFormXEle = poList.ToList().Where(x => x.PrintFormatName.Equals(design.PrintFormatName)).ToList()[0].PrintFormatDataXEle;
                                var headerXEle = printWorkerNew.UpdatePrintXML(headerDataObj, bodyDataObj, footerDataObj, printFormXEle,noOfCopies,defaultPrinter);
                                GetNoOfCopiesIsPrintedData(noOfCopies, printFormXEle);
                            }
                        }
                    }
                    else
                    {
                        PrintWorker pw = new PrintWorker();
                        foreach (PrintOptionsData designName in pow.SelectedDesignList)
                        {
                            string defaultPrinter = designName.DefaultPrinter;
                            XElement printFormXEle = poList.ToList().Where(x => x.PrintFormatName.Equals(designName.PrintFormatName)).ToList()[0].PrintFormatDataXEle;
                            var headerXEle = pw.UpdatePrintXML(headerDataObj, bodyDataObj, footerDataObj, printFormXEle, defaultPrinter);
                        }
                    }
                }

                //------Getting Print Design Options List-----//
                return true;
        }

        /// <summary>
        /// Works only when noOfCopies is above 1, and edits designXEle in place. It resets every
        /// IsPrinted attribute equal to "1" back to "0" in the header, body rows and footer
        /// sections three levels below the design element. Other values and missing attributes are
        /// left as they are.
        /// </summary>
        public void GetNoOfCopiesIsPrintedData(int noOfCopies,XElement designXEle)
        {
            if (noOfCopies > 1)
            {
                // The path is design, then child, then grandchild, then Header, then each element
                // inside Header.
                foreach (XElement headerEle in designXEle.Elements().Elements().Elements("Header").Elements())
                {
                    if (headerEle.Attribute("IsPrinted") != null)
                    {
                        if (headerEle.Attribute("IsPrinted").Value == "1")
                        {
                            headerEle.Attribute("IsPrinted").Value = "0";
                        }
                    }
                }

                // Body rows sit one level deeper, under Body/Rows.
                foreach (XElement bodyEle in designXEle.Elements().Elements().Elements("Body").Elements("Rows").Elements())
                {
                    if (bodyEle.Attribute("IsPrinted") != null)
                    {
                        if (bodyEle.Attribute("IsPrinted").Value == "1")
                        {
                            bodyEle.Attribute("IsPrinted").Value = "0";
                        }
                    }
                }

                // Collects the grandchild-level section elements so that every section whose name
                // contains "Body", such as "Body" or "Body2", has its rows reset as well.
                List<XElement> bodyXEleList = designXEle.Elements().Elements().Elements().ToList();

                if (bodyXEleList != null && bodyXEleList.Count > 0)
                {
                    foreach (XElement item in bodyXEleList)
                    {
                        if (item.Name.ToString().Contains("Body"))
                        {
                            string s = item.Name.ToString();
                            // Looks sections up again by the exact matched name. A section named
                            // Body is therefore reset twice, which leaves the same result because
                            // the reset only turns "1" into "0".
                            foreach (XElement bodyEle in designXEle.Elements().Elements().Elements(s))
                            {
                                List<XElement> bodyRowEleList = bodyEle.Elements("Rows").Elements().ToList(); 
                                foreach (XElement rowEle in bodyRowEleList)
                                {
                                    if (rowEle.Attribute("IsPrinted") != null)
                                    {
                                        if (rowEle.Attribute("IsPrinted").Value == "1")
                                        {
                                            rowEle.Attribute("IsPrinted").Value = "0";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Footer elements are handled like header elements, one level under Footer.
                foreach (XElement footerEle in designXEle.Elements().Elements().Elements("Footer").Elements())
                {
                    if (footerEle.Attribute("IsPrinted") != null)
                    {
                        if (footerEle.Attribute("IsPrinted").Value == "1")
                        {
                            footerEle.Attribute("IsPrinted").Value = "0";
                        }
                    }
                }

               
            }
        }

        /// <summary>
        /// Returns the names of the printers installed on this machine, in the order
        /// PrinterSettings.InstalledPrinters gives them. The list is empty when none are installed.
        /// </summary>
        public List<string> GetAvailablePrintersList()
        {
            List<string> printerNamesList = new List<string>();
            foreach (String printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                printerNamesList.Add(printer);
            }
            return printerNamesList;
        }

        /// <summary>
        /// Variant that always shows the options window and prints the selected design names. Its
        /// request carries no UserId and uses the Update transaction type.
        /// </summary>
        public bool PrintProcess(object headerDataObj, IEnumerable<object> bodyDataObj, IEnumerable<object> bodyDataObj2,object footerDataObj, bool printSubTotals)
        {
            //Getting Print Design Options List
            ObservableCollection<PrintOptionsData> poList = new ObservableCollection<PrintOptionsData>();

            // Only MenuItemId is sent here, unlike the first overload.
            XElement printFormatInputXEle = new XElement("PrintFormatData", new XElement("PrintFormat",
                        new XAttribute("MenuItemId", _menuItemId)));
            string resultValue = string.Empty;
            if (NetworkInterface.GetIsNetworkAvailable())
            {
               
                    resultValue = dch.GetResultFromDataBase(SPName.USP_FFS_GETTRANSPRINTFORMATBYMENUITEMID.ToString(),
                        printFormatInputXEle, TransType.Update.ToString());
            }
            else
                resultValue = dch.GetResultFromDataBase(SPName.USP_FFS_GETTRANSPRINTFORMATBYMENUITEMID.ToString(),
                    printFormatInputXEle, TransType.Update.ToString());

            //Showing Print Options Window
            if (!string.IsNullOrEmpty(resultValue))
            {
                XElement printOptionsDataXele = XElement.Parse(resultValue);
                foreach (XElement item in printOptionsDataXele.Elements())
                {
                    PrintOptionsData poData = new PrintOptionsData();
                    poData.PrintFormatName = item.Attribute("PrintFormatName").Value;
                    poData.NoOfCopies = item.Attribute("NoOfCopies").Value;
                    var myDoc = new System.Drawing.Printing.PrintDocument();
                    // Every design here gets the system default printer; any DefaultPrinter
                    // attribute is ignored.
                    poData.DefaultPrinter = myDoc.PrinterSettings.PrinterName;
                    poData.PrintFormatDataXEle = item;
                    poList.Add(poData);
                }
            }
            //------Showing Print Options Window-----//

            PrintOptionsWindow pow = new PrintOptionsWindow(poList);
            // The dialog is shown even when there are zero or one designs.
            pow.ShowDialog();

            if (pow.SelectedDesignNameList.Count > 0)
            {
                if (printSubTotals)
                {
                    PrintWorkerNew printWorkerNew = new PrintWorkerNew();
                    // Iterates the selected names, not PrintOptionsData objects. PrintWorkerNew is
                    // called without a copy count or printer, and no flag reset follows.
                    foreach (string designName in pow.SelectedDesignNameList)
                    {
                        XElement printFormXEle = poList.ToList().Where(x => x.PrintFormatName.Equals(designName)).ToList()[0].PrintFormatDataXEle;
                        var headerXEle = printWorkerNew.UpdatePrintXML(headerDataObj, bodyDataObj, footerDataObj, printFormXEle);
                    }
                }
                else
                {
                    PrintWorker pw = new PrintWorker();
                    foreach (string designName in pow.SelectedDesignNameList)
                    {
                        XElement printFormXEle = poList.ToList().Where(x => x.PrintFormatName.Equals(designName)).ToList()[0].PrintFormatDataXEle;
                        // The printer is taken from the first design in poList whose name matches;
                        // First throws if none matches.
                        var headerXEle = pw.UpdatePrintXML(headerDataObj, bodyDataObj, footerDataObj, printFormXEle, poList.First(x => x.PrintFormatName.Equals(designName)).DefaultPrinter);
                    }
                }
            }

            //------Getting Print Design Options List-----//
            return true;
        }

        /// <summary>
        /// Works on design XML passed in by the caller instead of querying the database, so it uses
        /// neither dch nor _menuItemId. It always prints through PrintWorkerNew and returns true
        /// whenever it reaches the end.
        /// </summary>
        public bool PrintProcess(XElement printFormatXele,object headerDataObj, IEnumerable<object> bodyDataObj , object footerDataObj)
        {
            ObservableCollection<PrintOptionsData> poList = new ObservableCollection<PrintOptionsData>();

            // A null printFormatXele leaves poList empty, which leads to the no-designs message.
            if (printFormatXele != null)
            {
                foreach (XElement item in printFormatXele.Elements())
                {
                    // Only designs whose UserId attribute equals the logged-in user id are kept,
                    // and designs without a UserId are skipped. A non-numeric UserId makes
                    // Convert.ToInt32 throw.
                    if (item.Attribute("UserId") != null && Convert.ToInt32(item.Attribute("UserId").Value) == LoginUserSession._userId)
                    {
                        PrintOptionsData poData = new PrintOptionsData();
                        poData.PrintFormatName = item.Attribute("PrintFormatName").Value;
                        poData.NoOfCopies = item.Attribute("NoOfCopies").Value;
                        var myDoc = new System.Drawing.Printing.PrintDocument();
                        if (item.Attribute("DefaultPrinter") != null)
                        {
                            // When the attribute exists, its text is used as the printer name.
                            if (item.Attribute("DefaultPrinter").Value != null)
                            {
                                poData.DefaultPrinter = item.Attribute("DefaultPrinter").Value;
                            }
                            else
                            {
                                var defaultPrinter = myDoc.PrinterSettings.PrinterName;
                                poData.DefaultPrinter = defaultPrinter;
                            }
                        }
                        else
                        {
                            var defaultPrinter = myDoc.PrinterSettings.PrinterName;
                            poData.DefaultPrinter = defaultPrinter;
                        }
                        poData.PrintFormatDataXEle = item;
                        poList.Add(poData);
                    }
                }
            } 
            //-----Getting Options From XML-----//
            if (poList.Count > 0)
            {
                PrintOptionsWindow pow = new PrintOptionsWindow(poList);

                
                PrintWorkerNew printWorkerNew = new PrintWorkerNew();

                // With exactly one matching design it prints every copy straight away. With
                // several it asks the user first.
                if (poList.Count == 1)
                {
                    foreach (PrintOptionsData design in poList)
                    {
                        for (int i = 0; i < Convert.ToInt32(design.NoOfCopies); i++)
                        {
                            int noOfCopies = Convert.ToInt32(design.NoOfCopies);
                            string defaultPrinter = design.DefaultPrinter;
                            XElement printFormXEle = (poList[0].PrintFormatDataXEle);
                            var headerXEle = printWorkerNew.UpdatePrintXML(headerDataObj, bodyDataObj, footerDataObj, printFormXEle, noOfCopies, defaultPrinter);
                            GetNoOfCopiesIsPrintedData(noOfCopies, printFormXEle);
                        }
                    }
                }
                else
                {
                    // The window was built earlier from the same poList, so its selection refers
                    // to these designs.
                    pow.ShowDialog();
                    if (pow.SelectedDesignNameList.Count > 0)
                    {
                        foreach (PrintOptionsData design in pow.SelectedDesignList)
                        {
                            for (int i = 0; i < Convert.ToInt32(design.NoOfCopies); i++)
                            {
                                int noOfCopies = Convert.ToInt32(design.NoOfCopies);
                                string defaultPrinter = design.DefaultPrinter;
                                // Each selected design prints NoOfCopies passes. For example, with
                                // two designs at 2 copies each, there are four UpdatePrintXML
                                // calls, each followed by a flag reset on that design's element.
                                XElement printFormXEle = poList.ToList().Where(x => x.PrintFormatName.Equals(design.PrintFormatName)).ToList()[0].PrintFormatDataXEle;
                                var headerXEle = printWorkerNew.UpdatePrintXML(headerDataObj, bodyDataObj, footerDataObj, printFormXEle,noOfCopies,defaultPrinter);
                                GetNoOfCopiesIsPrintedData(noOfCopies, printFormXEle);
                            }
                        }
                    }
                }

            }
            else
            {
                // Shown both when no XML was passed and when no design belongs to the current
                // user.
                msh.MessageBox(MessageType.Information, "There are No PrintDesigns to Print Transaction.");
            }
            //------Showing Print Options Window-----//
            return true;
        }

        /// <summary>
        /// Passes the header and body to BarcodePrintHelper's transaction routine and returns its
        /// result.
        /// </summary>
        public bool BarcodeFileGenerationAndPrintProcessForRMA(object headerObj, IEnumerable<object> bodyObj, bool isDoublePanel)
        {

            BarcodePrintHelper barcodePrintHelper = new BarcodePrintHelper();
            return barcodePrintHelper.BarcodeFileGenerationAndPrintProcessForTransactions(headerObj, bodyObj);
        }

        /// <summary>
        /// Makes the same delegation as the method above, with isDoublePanel optional and
        /// defaulting to false.
        /// </summary>
        public bool BarcodeFileGenerationAndPrintProcessForRMAReports(object headerObj, IEnumerable<object> bodyObj, bool isDoublePanel = false)
        {

            BarcodePrintHelper barcodePrintHelper = new BarcodePrintHelper();
            return barcodePrintHelper.BarcodeFileGenerationAndPrintProcessForTransactions(headerObj, bodyObj);
        }

        public bool BarcodeFileGenerationAndPrintProcessForProductionFENTAZA(object headerObj, IEnumerable<object> bodyObj, bool isDoublePanel)
        {

            return true;
        }

    }
}
