/*
 * Opens a full-screen print-format designer for one menu item and stores the result through the
 * PrintFormatBlock stored procedure. Each PrintDesignProcess overload records the print mode and
 * loads the saved format names and XML for the menu item. It then hosts a new designer panel in a
 * popup and wires the popup's OK button to OkButton_Click. On OK, the handler turns the panel's
 * design into XML and sends it with the Insert or Update transaction type. The popup reference is
 * shared state: it is set when the designer opens, and the save and update methods close it after
 * success, so a PrintDesignProcess overload must run before either of them.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Xml.XPath;
using NewPrintDesignPanel = IxneTor.PrintDesignPanel;
using NewPrintDesignXMLHelper = IxneTor.NewPrintDesignXMLHelper;
using PrintMode = TalleTor.LandevelEnums.LandevelPrintMode;

namespace GarlaRex.Helpers
{
    public class NewPrintDesignHelper
    {
        /// <summary>
        /// Numeric menu item id that scopes the format lookup, is placed on the panel's Tag, and is
        /// passed to the XML builder for save and update.
        /// </summary>
        int _menuItemId = 0;
        string selectedPrintMode = string.Empty;
        TrailVersionHelper tvh = new TrailVersionHelper();
        /// <summary>
        /// Assigned by each PrintDesignProcess overload and used by the save and update methods to
        /// close the popup, so calling those methods before a designer is opened would dereference
        /// null.
        /// </summary>
        MyModelPopupWindow mpw;
        bool _saveAsMode;
        DataConnHelper dch;
        MSGHelper msh;

        /// <summary>
        /// The enum constructors convert the menu item id to its integer value; the constructors
        /// taking printMode preset selectedPrintMode, which every PrintDesignProcess overload
        /// overwrites.
        /// </summary>
        public NewPrintDesignHelper(TalleTor.LandevelEnums.MenuItemId menuItemId)
        {
            _menuItemId = Convert.ToInt32(menuItemId);
            dch = new DataConnHelper();
        }

        public NewPrintDesignHelper(TalleTor.LandevelEnums.MenuItemId menuItemId, string printMode)
        {
            _menuItemId = Convert.ToInt32(menuItemId);
            selectedPrintMode = printMode;
            dch = new DataConnHelper();
        }

        public NewPrintDesignHelper(int menuItemId)
        {
            _menuItemId = menuItemId;
            dch = new DataConnHelper();
        }

        public NewPrintDesignHelper(int menuItemId, string printMode)
        {
            _menuItemId = menuItemId;
            selectedPrintMode = printMode;
            dch = new DataConnHelper();
        }

        public void PrintDesignProcess(object headerDataObj, object bodyDataObj, object footerDataObj)
        {
            // This overload ignores any mode given to the constructor and always uses Print.
            selectedPrintMode = ValdaVio.PrintMode.Print.ToString();
            List<string> names = new List<string>();
            XElement formatsElement;
            // The returned list starts with an empty entry, and formatsElement receives the full
            // stored-format XML for the panel.
            names = GetExistingDesigns(_menuItemId, out formatsElement);

            NewPrintDesignPanel panel = new NewPrintDesignPanel(headerDataObj, bodyDataObj, footerDataObj,
                names, formatsElement, selectedPrintMode);
            panel.Tag = _menuItemId;
            _saveAsMode = panel.SaveAsMode;
            mpw = new MyModelPopupWindow("Invoice Designer", panel, true, PopupWindowSize.FullScreen, "9");
            // The panel travels on the OK button's Tag so the shared click handler can retrieve
            // it. A new popup is built on each call, so each popup gets its own single
            // subscription.
            mpw.OkButton.Tag = panel;
            mpw.OkButton.Click += OkButton_Click;

        }

        public void PrintDesignProcess(object headerDataObj, object bodyDataObj, object footerDataObj, string printMode)
        {
            selectedPrintMode = printMode;
            List<string> names = new List<string>();
            XElement formatsElement;
            names = GetExistingDesigns(_menuItemId, out formatsElement);

            NewPrintDesignPanel panel = new NewPrintDesignPanel(headerDataObj, bodyDataObj, footerDataObj
                , names, formatsElement, printMode);
            panel.Tag = _menuItemId;
            _saveAsMode = panel.SaveAsMode;
            mpw = new MyModelPopupWindow("Invoice Designer", panel, true, PopupWindowSize.FullScreen, "9");
            mpw.OkButton.Tag = panel;
            mpw.OkButton.Click += OkButton_Click;
        }
        public void PrintDesignProcess(object headerDataObj, IEnumerable<object> bodyDataObj, object footerDataObj, string printMode)
        {
            selectedPrintMode = printMode;
            List<string> names = new List<string>();
            XElement formatsElement;
            names = GetExistingDesigns(_menuItemId, out formatsElement);

            NewPrintDesignPanel panel = new NewPrintDesignPanel(headerDataObj, bodyDataObj, footerDataObj
                , names, formatsElement, printMode);
            panel.Tag = _menuItemId;
            _saveAsMode = panel.SaveAsMode;
            mpw = new MyModelPopupWindow("Invoice Designer", panel, true, PopupWindowSize.FullScreen, "9");
            mpw.OkButton.Tag = panel;
            mpw.OkButton.Click += OkButton_Click;

        }

        /// <summary>
        /// Resolves the file path through the trial-version helper and returns every
        /// PrintFormatData descendant whose given attribute equals attValue by exact,
        /// case-sensitive comparison. It returns an empty list when the file does not exist.
        /// </summary>
        private List<XElement> GetXElementListDataByGivenTableNameandAttribute(string fileName, string attribute, string attValue)
        {
            string _filePath = tvh.GetFilePath(fileName);
            List<XElement> xelementList = new List<XElement>();

            if (File.Exists(_filePath))
            {
                XElement xelement = XElement.Load(_filePath);
                xelementList = xelement.Descendants("PrintFormatData")
                                        .Where(x => x.Attribute(attribute).Value.Equals(attValue))
                                        .ToList();
            }
            return xelementList;
        }

        /// <summary>
        /// Uses the panel constructor that takes the print mode first plus a list of binding member
        /// names.
        /// </summary>
        public void PrintDesignProcess(object headerDataObj, object bodyDataObj, object footerDataObj, List<string> bindingMembersList, string printMode)
        {
            selectedPrintMode = printMode;
            XElement formatsElement;
            List<string> names = GetExistingDesigns(_menuItemId, out formatsElement);

            NewPrintDesignPanel panel = new NewPrintDesignPanel(printMode, headerDataObj, bodyDataObj, footerDataObj
                , names, formatsElement, bindingMembersList);
            panel.Tag = _menuItemId;
            _saveAsMode = panel.SaveAsMode;
            mpw = new MyModelPopupWindow("Invoice Designer", panel, true, PopupWindowSize.FullScreen, "9");
            mpw.OkButton.Tag = panel;
            mpw.OkButton.Click += OkButton_Click;
        }

        /// <summary>
        /// Sends &lt;PrintFormatData&gt;&lt;PrintFormat MenuItemId="n"/&gt;&lt;/PrintFormatData&gt;
        /// as a Select and collects the PrintFormatName of each returned child element whose
        /// PrintMode attribute is present and non-empty. For example, a reply with one child having
        /// PrintMode="Print" and PrintFormatName="A" and another child lacking PrintMode yields
        /// ["", "A"].
        /// </summary>
        private List<string> GetExistingDesigns(int menuItemId, out XElement designsXElementData)
        {
            XElement data = new XElement("PrintFormatData");
            List<string> names = new List<string>();
            // Seeding an empty string means the list has at least one entry even when nothing is
            // stored.
            names.Add(string.Empty);
            XElement xEle = new XElement("PrintFormatData",
                                        new XElement("PrintFormat",
                                        new XAttribute("MenuItemId", menuItemId)));

            string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpPrintFormatBlock.ToString(), xEle, TalleTor.LandevelEnums.TransType.Select.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                data = XElement.Parse(result);
                foreach (var ele in data.Elements())
                {
                    if (ele.Attribute("PrintMode") != null && !string.IsNullOrEmpty(ele.Attribute("PrintMode").Value))
                    {
                        var name = ele.Attribute("PrintFormatName").Value;
                        names.Add(name);
                    }
                }
            }

            // On an empty result this is the bare PrintFormatData element created above, not null.
            designsXElementData = data;
            return names;
        }

        /// <summary>
        /// In save-as mode, if the logged-in user owns the selected existing design, the user is
        /// asked whether to overwrite it. Yes updates that design by name; No, a different owner,
        /// or not being in save-as mode all lead to saving a new format.
        /// </summary>
        void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Button bt = sender as Button;
            NewPrintDesignPanel panel = bt.Tag as NewPrintDesignPanel;
            if (panel.SaveAsMode)
            {
                if (LoginUserSession._userId == panel.GetUserForTheSelectedExistingDesign())
                {
                    if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Do you want to update the existing Format?", "Yes", "No"))
                    {
                        string designFormatName = panel.GetFormatNameForUpdate();
                        XElement acsUserLogin = GetUpdateXElement(panel, designFormatName);
                        PrintFormatUpdateProcess(acsUserLogin);
                    }
                    else
                    {
                        XElement acsUserLogin = GetSaveXElement(panel);
                        // A built element whose value is "-1" is not sent, so no insert happens
                        // and the popup stays open.
                        if (acsUserLogin.Value != "-1")
                        {
                            PrintFormatSaveProcess(acsUserLogin);
                        }
                    }
                }
                else
                {
                    XElement acsUserLogin = GetSaveXElement(panel);
                    if (acsUserLogin.Value != "-1")
                    {
                        PrintFormatSaveProcess(acsUserLogin);
                    }
                }
            }
            else
            {
                XElement acsUserLogin = GetSaveXElement(panel);
                if (acsUserLogin.Value != "-1")
                {
                    PrintFormatSaveProcess(acsUserLogin);
                }
            }
        }

        private XElement GetSaveXElement(NewPrintDesignPanel panel)
        {
            // Save and update XML are both built with the Print mode, regardless of
            // selectedPrintMode.
            NewPrintDesignXMLHelper help = new NewPrintDesignXMLHelper(panel, _menuItemId, PrintMode.Print);
            return help.GetXElementForSave();
        }

        private XElement GetUpdateXElement(NewPrintDesignPanel panel, string formatName)
        {

            NewPrintDesignXMLHelper help = new NewPrintDesignXMLHelper(panel, _menuItemId, PrintMode.Print);
            return help.GetXElementForUpdate(formatName);
        }

        /// <summary>
        /// An empty reply from the Insert call counts as success and closes the popup. A reply
        /// containing the primary-key-violation text means the name is taken, and the popup stays
        /// open so the user can rename. Any other non-empty reply shows nothing and leaves the
        /// popup open.
        /// </summary>
        public void PrintFormatSaveProcess(XElement formatXEle)
        {
            string resultData = string.Empty;
            resultData = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpPrintFormatBlock.ToString(), formatXEle, TalleTor.LandevelEnums.TransType.Insert.ToString());

            if (string.IsNullOrEmpty(resultData))
            {
                mpw.ClosePopup();
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Print Design saved successfully.");

            }
            else if (resultData.Contains("Violation of PRIMARY KEY constraint"))
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Given Name already exists. Please change the Name.");
            }
        }

        public void PrintFormatUpdateProcess(XElement formatXEle)
        {
            // Only an empty reply is treated as success; any other reply leaves the popup open
            // with no message.
            string resultData = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SpPrintFormatBlock.ToString(), formatXEle, TalleTor.LandevelEnums.TransType.Update.ToString());

            if (string.IsNullOrEmpty(resultData))
            {
                mpw.ClosePopup();
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Print Design updated successfully.");
            }
        }

        /// <summary>
        /// Writes the format into the local PrintSettings.xml instead of the database, replacing
        /// any entries that share its PrintFormatName. Nothing happens, and the popup is not
        /// closed, when that file yields no element or one without children.
        /// </summary>
        private void SavingProcessIntoPrintFormatXElement(XElement formatXEle)
        {
            string _fileName = "PrintSettings.xml";
            XElement xelement = tvh.GetXElementDataByGivenTableName(_fileName);
            if (xelement != null && xelement.HasElements)
            {
                List<XElement> xeleList = tvh.GetXElementListByGivenXElement(xelement, "PrintFormatName",
                                                    formatXEle.Attribute("PrintFormatName").Value);

                if (xeleList != null && xeleList.Count > 0)
                {
                    // The LINQ to XML Remove extension detaches each matched element from its
                    // parent, so the new format replaces same-named entries rather than adding a
                    // duplicate.
                    xeleList.Remove();
                }
                xelement.Add(formatXEle);
                // Saves the whole modified document back to the resolved file path before the
                // popup closes.
                xelement.Save(tvh.GetFilePath(_fileName));
                mpw.ClosePopup();
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Print Design updated successfully.");
            }
        }
    }
}
