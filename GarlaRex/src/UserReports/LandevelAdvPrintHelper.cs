/*
 * Prepares printing for report grids and manages saved print-format designs for one menu item. For
 * a report grid, it collects the grid's rows in visible order and picks the columns whose IsHidden
 * is 0, taken from the report configuration or else from the report itself. It then passes rows
 * and columns to AdvPrintHelper. For design work, it loads the menu item's existing formats from
 * the database and opens a full-screen designer popup. On OK, it saves the design as a new format
 * or updates an existing one through the same stored procedure. The save and update steps close
 * the popup held by PrintDesignProcess, so that method must run before them.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using IxneTor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Data;

namespace GarlaRex.UserReports
{
    public class LandevelAdvPrintHelper
    {
        /// <summary>
        /// Supplies MenuItemId, which tags the designer panel, filters the format lookup and is
        /// written into saved format XML.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Created by PrintDesignProcess and closed only after a save or update returns an empty
        /// result, which counts as success.
        /// </summary>
        MyModelPopupWindow mpw;
        bool _saveAsMode = false;
        /// <summary>
        /// Passed to the designer panel as its starting mode; the save and update XML is always
        /// built with FreeStyle.
        /// </summary>
        public string selectedPrintMode = LandevelEnums.LandevelPrintMode.FreeStyle.ToString();

        /// <summary>
        /// LandevelAdvPrintHelper: Called for Advanced Print Design Process.
        /// </summary>
        /// <param name="fmData"></param>
        public LandevelAdvPrintHelper(LandevelMenuItemData fmData)
        {
            _fmData = fmData;
        }

        /// <summary>
        /// PrintMechanismForAll: This method is for setting grids data to the printing model.
        /// </summary>
        /// <param name="headerObj"></param>
        /// <param name="bodyObj"></param>
        /// <param name="footerobj"></param>
        /// <returns></returns>
        public bool PrintMechanismForAll(object headerObj, object bodyObj, object footerobj)
        {
            return true;
        }

        /// <summary>
        /// PrintMechanismForDevExpressReports: This method is for Reports like Quantity Calc.
        /// </summary>
        /// <param name="dynamicReport">Report Grid</param>
        /// <param name="reportConfigData">Report Config Data</param>
        /// <param name="reportData">Report Data</param>
        public bool PrintMechanismForDevExpressReports(DevExpReportGridControl dynamicReport, ReportFeaturesData reportConfigData, LandevelUserReportData reportData)
        {
            List<object> objList = new List<object>();
            // Rows come back in the grid's visible order, so the printed body follows the grid's
            // current sort and filter.
            objList = FilteredListForPrinting(dynamicReport.dgReport);
            if (objList != null && objList.Count > 0)
            {
                AdvPrintHelper aph = new AdvPrintHelper(_fmData);
                List<LandevelReportColumnsData> list = new List<LandevelReportColumnsData>();
                // Configured columns win whenever there is at least one. For example, if the
                // configuration lists three columns and one has IsHidden 1, two columns are
                // printed and the report's own column list is ignored.
                if (reportConfigData.configColumnsList != null && reportConfigData.configColumnsList.Count() > 0)
                {
                    list = reportConfigData.configColumnsList.Where(x => x.IsHidden.Equals(0)).ToList();
                }
                else
                {
                    list = reportData.reportColumnsList.Where(x => x.IsHidden.Equals(0)).ToList();
                }
                // The same row list fills both list arguments.
                return aph.PrintProcessForReports(dynamicReport, reportData._reportOptData._MyDict, objList, objList, true, list, reportData);
            }
            else
            {
                // With no visible rows, nothing is printed and the caller gets false.
                new CustomMessageBox(LandevelEnums.MessageType.Info, "There is no data in the body.").ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Walks visible indices from 0 to VisibleRowCount - 1 and maps each to a row handle. It
        /// adds the row object for each handle and skips any null row. An empty grid gives an empty
        /// list, never null.
        /// </summary>
        public List<object> FilteredListForPrinting(DevExpGridControl dxgrid)
        {
            List<object> newList = new List<object>();
            for (int i = 0; i < dxgrid.VisibleRowCount; i++)
            {
                int rowHandle = dxgrid.GetRowHandleByVisibleIndex(i);
                object obj = dxgrid.GetRow(rowHandle);
                if (obj != null)
                {
                    newList.Add(obj);
                }
            }
            return newList;
        }

        public void PrintDesignProcess(object headerDataObj, object bodyDataObj, object footerDataObj)
        {
            List<string> FormatStrList = new List<string>();
            XElement xFormats;
            // Returns the format names for the dropdown and, through the out parameter, the raw
            // format XML passed to the panel.
            FormatStrList = GetExistingDesigns(out xFormats);

            PrintDesignPanel pDesignPanel = new PrintDesignPanel(headerDataObj, bodyDataObj, footerDataObj, FormatStrList, xFormats, selectedPrintMode);
            pDesignPanel.Tag = _fmData.MenuItemId;
            _saveAsMode = pDesignPanel.SaveAsMode;
            mpw = new MyModelPopupWindow("Invoice Designer", pDesignPanel, true, PopupWindowSize.FullScreen, "9");
            // The OK button carries the panel in its Tag, so the click handler can recover it from
            // the sender.
            mpw.OkButton.Tag = pDesignPanel;
            mpw.OkButton.Click += OkButton_Click;
        }

        /// <summary>
        /// In save-as mode, a user who owns the selected design is asked whether to update it. Yes
        /// overwrites that format by name. No saves a new format instead. Save-as by a user who
        /// does not own the design, or any click outside save-as mode, also saves a new format.
        /// </summary>
        void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Button bt = sender as Button;

            PrintDesignPanel pDesignPanel = (bt.Tag as PrintDesignPanel);
            if (pDesignPanel.SaveAsMode)
            {
                if (LoginUserSession._userId == pDesignPanel.GetUserForTheSelectedExistingDesign())
                {
                    CustomMessageBox cm = new CustomMessageBox(LandevelEnums.MessageType.Info, "Do you want to update the existing Format?", "Yes", "No");
                    cm.ShowDialog();
                    if (cm.OKClicked)
                    {
                        string strPrintFormatName = pDesignPanel.GetFormatNameForUpdate();
                        XElement formatXEle = GetUpdateXElement(pDesignPanel, strPrintFormatName);
                        PrintFormatUpdateProcess(formatXEle);
                    }
                    else
                    {
                        XElement formatXEle = GetSaveXElement(pDesignPanel);
                        // When the XML helper's value is "-1", the save is skipped, nothing is
                        // written and the popup stays open.
                        if (formatXEle.Value != "-1")
                        {
                            PrintFormatSaveProcess(formatXEle);
                        }
                    }
                }
                else
                {
                    XElement formatXEle = GetSaveXElement(pDesignPanel);
                    if (formatXEle.Value != "-1")
                    {
                        PrintFormatSaveProcess(formatXEle);
                    }
                }
            }
            else
            {
                XElement formatXEle = GetSaveXElement(pDesignPanel);
                if (formatXEle.Value != "-1")
                {
                    PrintFormatSaveProcess(formatXEle);
                }
            }
        }

        public void PrintFormatSaveProcess(XElement formatXEle)
        {
            string resultStr = string.Empty;
            // Sends the format XML with the UpdatePrintFormat transaction type. An empty result
            // means success, so the popup closes before the confirmation shows.
            resultStr = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.SpUpdateAllCommonData.ToString(), formatXEle, LandevelEnums.TransType.UpdatePrintFormat.ToString());
            if (string.IsNullOrEmpty(resultStr))
            {
                mpw.ClosePopup();
                new CustomMessageBox(LandevelEnums.MessageType.Info, "Print Design saved successfully.").ShowDialog();
            }
            else if (resultStr.Contains("Violation of PRIMARY KEY constraint"))
            {
                new CustomMessageBox(LandevelEnums.MessageType.Info, "Given Name already exists. Please change the Name.").ShowDialog();
            }
        }

        private XElement GetUpdateXElement(PrintDesignPanel panel, string formatName)
        {
            // Both XML builders use the FreeStyle mode and the menu item id, whatever
            // selectedPrintMode holds.
            NewPrintDesignXMLHelper nPDXML = new NewPrintDesignXMLHelper(panel, _fmData.MenuItemId, LandevelEnums.LandevelPrintMode.FreeStyle);
            return nPDXML.GetXElementForUpdate(formatName);
        }

        private XElement GetSaveXElement(PrintDesignPanel panel)
        {
            NewPrintDesignXMLHelper nPDXML = new NewPrintDesignXMLHelper(panel, _fmData.MenuItemId, LandevelEnums.LandevelPrintMode.FreeStyle);
            return nPDXML.GetXElementForSave();
        }

        public void PrintFormatUpdateProcess(XElement formatXEle)
        {
            // Sent with the DeletePrintFormat transaction type. Only an empty result closes the
            // popup and confirms the update; any other result shows no message.
            string resultStr = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.SpUpdateAllCommonData.ToString(), formatXEle, LandevelEnums.TransType.DeletePrintFormat.ToString());
            if (string.IsNullOrEmpty(resultStr))
            {
                mpw.ClosePopup();
                new CustomMessageBox(LandevelEnums.MessageType.Info, "Print Design updated successfully.").ShowDialog();
            }
        }

        /// <summary>
        /// Queries GetPrintFormat for this menu item and lists the PrintFormatName of each child
        /// element whose PrintMode attribute is present and non-empty. For example, if the result
        /// holds three formats and one has no PrintMode, the list becomes a blank entry followed by
        /// two names.
        /// </summary>
        private List<string> GetExistingDesigns(out XElement designsXElementData)
        {
            XElement formatXEleData = new XElement("PrintFormatData");
            List<string> formatList = new List<string>();
            // The blank first entry is always present, so an empty result still gives a one-item
            // list.
            formatList.Add(string.Empty);
            XElement XEle = new XElement("PrintFormatData", new XElement("PrintFormat", new XAttribute("MenuItemId", _fmData.MenuItemId)));
            string resultStr = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.SpUpdateAllCommonData.ToString(), XEle, LandevelEnums.TransType.GetPrintFormat.ToString());
            if (!string.IsNullOrEmpty(resultStr))
            {
                formatXEleData = XElement.Parse(resultStr);
                foreach (XElement id in formatXEleData.Elements())
                {
                    if (id.Attribute("PrintMode") != null && !string.IsNullOrEmpty(id.Attribute("PrintMode").Value))
                    {
                        string formatstr = id.Attribute("PrintFormatName").Value;
                        formatList.Add(formatstr);
                    }
                }
            }
            // The out XML is the full parsed result, including formats left out of the name list.
            // With an empty result it is an empty PrintFormatData element.
            designsXElementData = formatXEleData;
            return formatList;
        }
    }

    /// <summary>
    /// Only stores the menu item data it is given.
    /// </summary>
    public struct LandevelReportConfigurationHelper
    {
        LandevelMenuItemData fmData;
        public LandevelReportConfigurationHelper(LandevelMenuItemData _fmData)
        {
            fmData = _fmData;
        }
    }
}
