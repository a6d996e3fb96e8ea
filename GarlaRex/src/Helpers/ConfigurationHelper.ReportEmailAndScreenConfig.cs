/*
 * Exports report grids to files, emails those files using mail settings read from the database,
 * and applies per-screen configuration XML to labels, panels and grid columns. The export methods
 * turn each text column's binding into a column description, pass it with the rows to
 * ReportHelper, and return the written path or an empty string. The email wrappers export first,
 * check that the file exists, and then hand the path to SendingtheExportedFile. That method
 * fetches the mail settings for the menu item, falling back to menu item 0, and
 * SendingExportingData tries each returned setting until one send succeeds. Transaction mail
 * combines the company SMTP settings with per-screen templates resolved against header and footer
 * objects. The configuration methods read attributes from configuration elements and set captions,
 * widths, visibility, enabled state and display order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System.IO;
using TalleTor.LandevelEnums;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;

namespace GarlaRex.Helpers
{
    public partial class ConfigurationHelper
    {
        /// <summary>
        /// Exports the grid's rows through ReportHelper.ExportReportProcessNew, writing to the path
        /// the caller supplies. It returns the exported path, or string.Empty when there is no data
        /// or the export yields no path. The column list is built in the order of dgReport.Columns,
        /// not in display order.
        /// </summary>
        public string ExportReportWithHeaderandSummaryForListingReportNew(DevExpGridControl dgReport, IEnumerable<object> dataCollection, IEnumerable<object> footerDataCollection, string reportName, object headerData, StackPanel spOptions, List<string> headerOptionsList, string exportedFilePath)
        {
            // Count() enumerates the whole sequence once here. When the sequence is null or empty,
            // the only outcome is the "No Data Found" message and an empty return, and
            // ReportHelper is never called.
            if ((dataCollection != null) && (dataCollection.Count() > 0))
            {
                List<ExportColumnsData> _exportColumnsListData = new List<ExportColumnsData>();
                // For these five report names an RNo column of type Int is added first, so it
                // precedes every grid column in the export. The match uses Contains, so any report
                // name that includes one of these phrases also gets the column.
                if ((reportName.Contains("Personal Ledger Account Report") == true) || (reportName.Contains("FORM ER1 Report") == true) || (reportName.Contains("FORM ER6 Report") == true) || (reportName.Contains("Jobwork Annexure IV Report") == true) || (reportName.Contains("Jobwork Annexure V Report") == true))
                {
                    ExportColumnsData _exportlistdata = new ExportColumnsData();
                    _exportlistdata.DesignName = "RNo";
                    _exportlistdata.BindingPath = "RNo";
                    _exportlistdata.DataType = "Int";
                    _exportColumnsListData.Add(_exportlistdata);
                }
                // The foreach variable is typed, so every column is cast to DevExpGridTextColumn.
                // A column of any other type in dgReport.Columns throws InvalidCastException
                // rather than being skipped.
                foreach (DevExpGridTextColumn dgColumn in dgReport.Columns)
                {
                    if (dgColumn != null)
                    {
                        DevExpGridTextColumn col = dgColumn as DevExpGridTextColumn;
                        if (col != null)
                        {
                            // Columns whose Binding is not a plain Binding, or that have no
                            // binding at all, are left out of the export entirely.
                            Binding bindingExpr = col.Binding as Binding;
                            if (bindingExpr != null)
                            {
                                ExportColumnsData _exportlistdata = new ExportColumnsData();
                                // The header text becomes the exported column caption. A column
                                // with a null Header throws NullReferenceException here.
                                _exportlistdata.DesignName = col.Header.ToString();
                                string str = bindingExpr.Path.Path;
                                str = str.Replace("RowData.Row.",string.Empty);
                                // BindingPath is the column binding's path exactly as written on
                                // the column.
                                _exportlistdata.BindingPath = bindingExpr.Path.Path;
                                _exportlistdata.DataType = col.DataType;
                                _exportColumnsListData.Add(_exportlistdata);
                            }
                        }
                    }
                }
                // Column descriptions, rows, footer rows, header object and option panel all go to
                // ReportHelper together. A null or empty result is treated as a failed export.
                string exportedFilePath1 = new ReportHelper().ExportReportProcessNew(_exportColumnsListData, reportName, dataCollection, footerDataCollection, headerData, spOptions, headerOptionsList, exportedFilePath);
                if (!string.IsNullOrEmpty(exportedFilePath1) == true)
                {
                    // No success message is shown when the returned file path contains ER6, ER1 or
                    // "Daily Sales Report", but the path is still returned. The test is on the
                    // file path, not on reportName.
                    if ((exportedFilePath1.Contains("ER6") == true) || (exportedFilePath1.Contains("ER1") == true) || (exportedFilePath1.Contains("Daily Sales Report") == true))
                    {
                    }
                    else
                    {
                        this.msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                    }
                    return exportedFilePath1;
                }
            }
            else
            {
                this.msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            // Reached when there was no data, or when the export returned no path. In the second
            // case this method shows no message.
            return string.Empty;
        }
        /// <summary>
        /// Works like the method above but never adds the RNo column and shows the success message
        /// for every non-empty result. It passes string.Empty as the target path to
        /// ExportReportProcessNew.
        /// </summary>
        public string ExportReportWithHeaderandSummaryForListingReportPredefinedExport(DevExpGridControl dgReport, IEnumerable<object> dataCollection, IEnumerable<object> footerDataCollection, string reportName, object headerData, StackPanel spOptions, List<string> headerOptionsList)
        {
            if ((dataCollection != null) && (dataCollection.Count() > 0))
            {
                List<ExportColumnsData> _exportColumnsListData = new List<ExportColumnsData>();
                foreach (DevExpGridTextColumn dgColumn in dgReport.Columns)
                {
                    if (dgColumn != null)
                    {
                        DevExpGridTextColumn col = dgColumn as DevExpGridTextColumn;
                        if (col != null)
                        {
                            Binding bindingExpr = col.Binding as Binding;
                            if (bindingExpr != null)
                            {
                                ExportColumnsData _exportlistdata = new ExportColumnsData();
                                _exportlistdata.DesignName = col.Header.ToString();
                                string str = bindingExpr.Path.Path;
                                str = str.Replace("RowData.Row.",string.Empty);
                                _exportlistdata.BindingPath = bindingExpr.Path.Path;
                                _exportlistdata.DataType = col.DataType;
                                _exportColumnsListData.Add(_exportlistdata);
                            }
                        }
                    }
                }
                string exportedFilePath1 = new ReportHelper().ExportReportProcessNew(_exportColumnsListData, reportName, dataCollection, footerDataCollection, headerData, spOptions, headerOptionsList, string.Empty);
                if (!string.IsNullOrEmpty(exportedFilePath1) == true)
                {
                    this.msh.MessageBox(MessageType.Information, "Report Exported Successfully.");
                    return exportedFilePath1;
                }
            }
            else
            {
                this.msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return string.Empty;
        }
        /// <summary>
        /// Exports with ExportReport and emails the file only when a non-empty path comes back and
        /// the file exists on disk. Otherwise it returns false without a message, so any empty-data
        /// handling is left to ExportReport.
        /// </summary>
        public bool OldReportsExportedEmailFile(int _menuItemId, System.Windows.Controls.DataGrid dgReport, IEnumerable<object> classList, int count, string reportName)
        {
            string exportedFilePath = ExportReport(dgReport, classList, count, reportName);
            if (!string.IsNullOrEmpty(exportedFilePath))
            {
                if (File.Exists(exportedFilePath))
                {
                    return SendingtheExportedFile(exportedFilePath, _menuItemId);
                }
            }
            return false;
        }
        /// <summary>
        /// Same export-then-mail sequence as OldReportsExportedEmailFile, but it uses
        /// NewExportReport to produce the file.
        /// </summary>
        public bool ExportedEmailFile(int _menuItemId, System.Windows.Controls.DataGrid dgReport, IEnumerable<object> classList, int count, string reportName)
        {
            string exportedFilePath = NewExportReport(dgReport, classList, count, reportName);
            if (!string.IsNullOrEmpty(exportedFilePath))
            {
                if (File.Exists(exportedFilePath))
                {
                    return SendingtheExportedFile(exportedFilePath, _menuItemId);
                }
            }
            return false;
        }
        /// <summary>
        /// Same export-then-mail sequence, but it uses NewExportReportForNewStructure to produce
        /// the file.
        /// </summary>
        public bool ExportedEmailFileForNewStructure(int _menuItemId, System.Windows.Controls.DataGrid dgReport, IEnumerable<object> classList, int count, string reportName)
        {
            string exportedFilePath = NewExportReportForNewStructure(dgReport, classList, count, reportName);
            if (!string.IsNullOrEmpty(exportedFilePath))
            {
                if (File.Exists(exportedFilePath))
                {
                    return SendingtheExportedFile(exportedFilePath, _menuItemId);
                }
            }
            return false;
        }
        /// <summary>
        /// Checks for rows before exporting and shows "No Data Found to Export." when there are
        /// none. It then exports with the summary footer and mails the file only if it exists.
        /// </summary>
        public bool ExportedFileSendToEmailForListingReports(int _menuItemId, System.Windows.Controls.DataGrid dgReport, IEnumerable<object> classList, IEnumerable<object> footerDataCollection, string reportName)
        {
            if ((classList != null) && (classList.Count() > 0))
            {
                string exportedFilePath = ExportReportWithSummaryForListingReport(dgReport, classList, footerDataCollection, reportName);
                if (!string.IsNullOrEmpty(exportedFilePath))
                {
                    if (File.Exists(exportedFilePath))
                    {
                        return SendingtheExportedFile(exportedFilePath, _menuItemId);
                    }
                }
            }
            else
            {
                this.msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return false;
        }
        /// <summary>
        /// Same as the listing version, but header data and the options panel are also passed on,
        /// so they are included in the exported file.
        /// </summary>
        public bool ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReports(int _menuItemId, System.Windows.Controls.DataGrid dgReport, IEnumerable<object> classList, IEnumerable<object> footerDataCollection, string reportName, object headerData, StackPanel spOptions)
        {
            if ((classList != null) && (classList.Count() > 0))
            {
                string exportedFilePath = ExportReportWithHeaderandSummaryForListingReport(dgReport, classList, footerDataCollection, reportName, headerData, spOptions);
                if (!string.IsNullOrEmpty(exportedFilePath))
                {
                    if (File.Exists(exportedFilePath))
                    {
                        return SendingtheExportedFile(exportedFilePath, _menuItemId);
                    }
                }
            }
            else
            {
                this.msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return false;
        }
        /// <summary>
        /// isProtect is passed through unchanged to ExportDayWiseReportWithSummaryForListingReport,
        /// and the file is mailed only if it exists.
        /// </summary>
        public bool ExportedFileSendToEmailForDayWiseListingReport(int _menuItemId, System.Windows.Controls.DataGrid dgReport, IEnumerable<object> classList, IEnumerable<object> footerDataCollection, string reportName, bool isProtect)
        {
            if ((classList != null) && (classList.Count() > 0))
            {
                string exportedFilePath = ExportDayWiseReportWithSummaryForListingReport(dgReport, classList, footerDataCollection, reportName, isProtect);
                if (!string.IsNullOrEmpty(exportedFilePath))
                {
                    if (File.Exists(exportedFilePath))
                    {
                        return SendingtheExportedFile(exportedFilePath, _menuItemId);
                    }
                }
            }
            else
            {
                this.msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return false;
        }
        /// <summary>
        /// Same data check and mail sequence as the listing version, but the export uses
        /// ExportReportWithSummaryForStaticReports.
        /// </summary>
        public bool ExportedFileSendToEmailForStaticReports(int _menuItemId, System.Windows.Controls.DataGrid dgReport, IEnumerable<object> classList, IEnumerable<object> footerDataCollection, string reportName)
        {
            if ((classList != null) && (classList.Count() > 0))
            {
                string exportedFilePath = ExportReportWithSummaryForStaticReports(dgReport, classList, footerDataCollection, reportName);
                if (!string.IsNullOrEmpty(exportedFilePath))
                {
                    if (File.Exists(exportedFilePath))
                    {
                        return SendingtheExportedFile(exportedFilePath, _menuItemId);
                    }
                }
            }
            else
            {
                this.msh.MessageBox(MessageType.Information, "No Data Found to Export.");
            }
            return false;
        }
        /// <summary>
        /// Looks up mail settings for this menu item and the logged-in user. When that lookup
        /// returns nothing, it repeats the lookup with MenuItemId 0 as a default. For example, if
        /// menu 42 has no mail row, the second query runs with 0. If both lookups are empty, the
        /// user is told to check the email configuration.
        /// </summary>
        public bool SendingtheExportedFile(string filePath, int _menuItemId)
        {
            XElement xEle = new XElement("MailData",
                                                    new XElement("Mail",
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("UserId", LoginUserSession._userId)
                                                        ));
            // The result is expected to be an XML string whose child elements each carry a full
            // set of mail attributes, as read by SendingMail.
            string results = dch.GetResultFromDataBase(SPName.ConfigurationSPNameGetData.ToString(), xEle, TransType.TransType49.ToString());
            if (!string.IsNullOrEmpty(results))
            {
                SendingExportingData(filePath, results);
            }
            else
            {
                XElement xEle1 = new XElement("MailData",
                                           new XElement("Mail",
                                               new XAttribute("MenuItemId", 0),
                                               new XAttribute("UserId", LoginUserSession._userId)
                                               ));
                string results1 = dch.GetResultFromDataBase(SPName.ConfigurationSPNameGetData.ToString(), xEle1, TransType.TransType49.ToString());
                if (!string.IsNullOrEmpty(results1))
                {
                    SendingExportingData(filePath, results1);
                }
                else
                {
                    this.msh.MessageBox(MessageType.Information, "Please Check the EMAIL Configuration.");
                }
            }
            return false;
        }
        /// <summary>
        /// Parses the settings XML and tries each child element in order. The file path is attached
        /// as a Path attribute before sending. The first successful send shows "Mail Sent
        /// successfully." and stops the loop, so later settings are only used when earlier ones
        /// fail. Malformed XML throws XmlException here, since nothing in this method catches it.
        /// </summary>
        public bool SendingExportingData(string filePath, string result)
        {
            XElement xElement = XElement.Parse(result);
            foreach (XElement xele in xElement.Elements())
            {
                // XElement.Add throws InvalidOperationException when an element already has an
                // attribute named Path. The stored settings must therefore not carry one.
                xele.Add(new XAttribute("Path", filePath));
                if (EmailReportData(xele))
                {
                    this.msh.MessageBox(MessageType.Information, "Mail Sent successfully.");
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Forwards to SendingMail and adds nothing of its own.
        /// </summary>
        private bool EmailReportData(XElement xele)
        {
            return SendingMail(xele);
        }
        private bool EmailReport(XElement xele)
        {
            return SendingMail(xele);
        }
        /// <summary>
        /// Reads every mail setting from the element's attributes. A missing attribute makes .Value
        /// throw NullReferenceException, and a non-numeric PortNo throws FormatException. Both are
        /// caught below, shown as a warning, and end with false. Only the single Path file is
        /// attached.
        /// </summary>
        public bool SendingMail(XElement xEle)
        {
            try
            {
                string SMTP = xEle.Attribute("SMTP").Value;
                int PORTNO = Convert.ToInt32(xEle.Attribute("PortNo").Value);
                string FROMMAIL = xEle.Attribute("FromMail").Value;
                string PASSWORD = xEle.Attribute("Password").Value;
                string TOMAIL = xEle.Attribute("ToMail").Value;
                string CC = xEle.Attribute("Cc").Value;
                string BCC = xEle.Attribute("Bcc").Value;
                string SUBJECT = xEle.Attribute("Subject").Value;
                string BODY = xEle.Attribute("Body").Value;
                string PATH = xEle.Attribute("Path").Value;
                List<string> filePathList = new List<string>();
                filePathList.Add(PATH);
                // An empty ToMail stops the send and shows a warning. Cc, Bcc, Subject and Body
                // may be empty.
                if (!string.IsNullOrEmpty(TOMAIL))
                {
                    return new EmailHelper().SendingMail(SMTP, PORTNO, FROMMAIL, PASSWORD, TOMAIL, CC, BCC, SUBJECT, BODY, filePathList);
                }
                else
                {
                    this.msh.MessageBox(MessageType.Warning, "Please Enter ToMailId");
                }
            }
            catch (Exception ex)
            {
                this.msh.MessageBox(MessageType.Warning, ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Sends transaction files using the company SMTP credentials plus the EmailConfiguration
        /// section of this screen's configuration for the current user role. Recipients from the
        /// configuration are appended to toMailId. Nothing is sent, and no message is shown, when
        /// the company info lookup returns nothing.
        /// </summary>
        public bool SendingMailForTransactions(List<string> filePathList, string toMailId, int menuItemId, object headerObj, object footerObj)
        {
            try
            {
                // These defaults stay in effect when the matching XML holds no elements, for
                // example port 0 or an empty subject.
                string SMTP = string.Empty;
                int PORTNO = 0;
                string FROMMAIL = string.Empty;
                string PASSWORD = string.Empty;
                string TOMAIL = string.Empty;
                string CC = string.Empty;
                string BCC = string.Empty;
                string SUBJECT = string.Empty;
                string BODY = string.Empty;
                TOMAIL = toMailId;
                XElement xCompanyInfoEle = new XElement("CompanyInfoData",
                                                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CompanyInfoConfiguration)));
                string companyInfoResult = dch.GetResultFromDataBase(SPName.ConfigurationSPNameGetData.ToString(), xCompanyInfoEle, TransType.ConfigurationTransType.ToString());
                if (!string.IsNullOrEmpty(companyInfoResult))
                {
                    XElement result = XElement.Parse(companyInfoResult);
                    // Every child element overwrites the credentials, so the last element in the
                    // company info result supplies the SMTP host, port, sender and password.
                    foreach (XElement xele in result.Elements())
                    {
                        SMTP = xele.Attribute("SMTP").Value;
                        PORTNO = Convert.ToInt32(xele.Attribute("PortNo").Value);
                        FROMMAIL = xele.Attribute("FromMail").Value;
                        PASSWORD = xele.Attribute("Password").Value;
                    }
                    XElement xEle = new XElement("TransactionConfiguration",
                                        new XElement("TransactionConfigurationData",
                                            new XAttribute("MenuItemId", menuItemId), new XAttribute("UserRoleId", LoginUserSession._userRoleId)
                                            ));
                    string result1 = dch.GetResultFromDataBase(SPName.TransactionConfigurationSPNameGetData.ToString(), xEle, TransType.ConfigTransType.ToString());
                    if (!string.IsNullOrEmpty(result1))
                    {
                        XElement xElement1 = XElement.Parse(result1);
                        foreach (XElement _xmlEle in xElement1.Elements())
                        {
                            // Only the section whose element name is exactly EmailConfiguration is
                            // read, and every other section is ignored.
                            string _sectionTypeCode = _xmlEle.Name.ToString();
                            if (_sectionTypeCode == "EmailConfiguration")
                            {
                                if (_xmlEle != null && _xmlEle.HasElements)
                                {
                                    foreach (XElement _eleList in _xmlEle.Elements())
                                    {
                                        SMSHelper sh = new SMSHelper();
                                        string todata = string.Empty;
                                        // Each entry's ToEmail template is resolved against the
                                        // header and footer objects, and the results are joined
                                        // with commas. For example, toMailId "A" with entries that
                                        // resolve to "B" and "" gives "A,B", because empty results
                                        // are skipped.
                                        if (_eleList.Attribute("ToEmail") != null)
                                            todata = sh.GetTheVariablevalue(_eleList.Attribute("ToEmail").Value, headerObj, footerObj);
                                        if (string.IsNullOrEmpty(TOMAIL))
                                            TOMAIL = todata;
                                        else
                                            if (!string.IsNullOrEmpty(todata))
                                            TOMAIL = TOMAIL + "," + todata;
                                        // Cc, Bcc, Subject and Body are assigned rather than
                                        // appended, so with several entries the last entry that
                                        // has each attribute wins.
                                        if (_eleList.Attribute("Cc") != null)
                                            CC = sh.GetTheVariablevalue(_eleList.Attribute("Cc").Value, headerObj, footerObj);
                                        if (_eleList.Attribute("Bcc") != null)
                                            BCC = sh.GetTheVariablevalue(_eleList.Attribute("Bcc").Value, headerObj, footerObj);
                                        if (_eleList.Attribute("Subject") != null)
                                            SUBJECT = sh.ReadTheTextFilestring(_eleList.Attribute("Subject").Value, headerObj, footerObj).Trim();
                                        if (_eleList.Attribute("Body") != null)
                                            BODY = sh.ReadTheTextFilestring(_eleList.Attribute("Body").Value, headerObj, footerObj);
                                    }
                                }
                            }
                        }
                    }
                    // The send happens only when at least one recipient was collected, either from
                    // toMailId or from a template.
                    if (!string.IsNullOrEmpty(TOMAIL))
                    {
                        new EmailHelper().SendingMail(SMTP, PORTNO, FROMMAIL, PASSWORD, TOMAIL, CC, BCC, SUBJECT, BODY, filePathList);
                    }
                    else
                    {
                        this.msh.MessageBox(MessageType.Warning, "Please Enter ToMailId");
                    }
                }
            }
            catch (Exception ex)
            {
                this.msh.MessageBox(MessageType.Warning, ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Starts from the logged-in session's master list, keeping UserRole entries that are
        /// active and do not have GroupId 1. Two fixed roles are then placed at the top according
        /// to the current user.
        /// </summary>
        public List<CommonMstData> GetUserRolesList()
        {
            List<CommonMstData> _roles = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.UserRole)) && x.GroupId != 1 && x.Inactive != 1).ToList();
            // The admin validation is checked first, so a user who passes it, or whose role id is
            // 2, gets Administrators at index 0 and Super Users at index 1.
            if (TalleTor.Helpers.UserValidationHelper.ValidationForAdminUser() || LoginUserSession._userRoleId == 2)
            {
                CommonMstData _roleData = new CommonMstData(1, "Administrators");
                _roles.Insert(0, _roleData);
                CommonMstData _roleData1 = new CommonMstData(2, "Super Users");
                _roles.Insert(1, _roleData1);
            }
            else if (LoginUserSession._userRoleId == 1)
            {
                CommonMstData _roleData = new CommonMstData(1, "Administrators");
                _roles.Insert(0, _roleData);
            }
            return _roles;
        }
        /// <summary>
        /// Returns the first entry whose Id equals the logged-in user's role id. When none matches
        /// it returns a new default CommonMstData, never null.
        /// </summary>
        public CommonMstData GetUserRoleData(List<CommonMstData> list, CustomComboBox combox)
        {
            List<CommonMstData> _roles = list.Where(x => x.Id.Equals(LoginUserSession._userRoleId)).ToList();
            if (_roles != null && _roles.Count > 0)
            {
                return _roles[0];
            }
            else
                return new CommonMstData();
        }
        /// <summary>
        /// Applies one header setting to a label and its panel. Caption, IsHidden, IsReadOnly and
        /// IsRequired must be present, or .Value throws NullReferenceException, while ConfigTypeId
        /// is optional. The checks run in order and later ones override earlier ones. For example,
        /// ConfigTypeId 6 with IsHidden 0 and IsReadOnly 1 first makes the panel visible and
        /// enabled, then disables it.
        /// </summary>
        public void ApplyHeaderFieldConfiguration(XElement headerElement, CustomLabel lbl, StackPanel sp)
        {
            if (!string.IsNullOrEmpty(headerElement.Attribute("Caption").Value))
            {
                lbl.Text = headerElement.Attribute("Caption").Value;
                // Labels with ConfigTypeId 1 or 2 get a CustomRun appended after the caption text.
                if ((lbl.ConfigTypeId == 1) || (lbl.ConfigTypeId == 2))
                {
                    CustomRun cr = new CustomRun();
                    lbl.Inlines.Add(cr);
                }
            }
            // Type 6 makes the panel both visible and enabled, while type 7 only makes it visible.
            // Both require IsHidden 0.
            if (headerElement.Attribute("ConfigTypeId") != null)
                if (Convert.ToInt32(headerElement.Attribute("ConfigTypeId").Value) == 6 && Convert.ToInt32(headerElement.Attribute("IsHidden").Value) == 0)
                {
                    sp.Visibility = Visibility.Visible;
                    sp.IsEnabled = true;
                }
            if (headerElement.Attribute("ConfigTypeId") != null)
                if (Convert.ToInt32(headerElement.Attribute("ConfigTypeId").Value) == 7 && Convert.ToInt32(headerElement.Attribute("IsHidden").Value) == 0)
                {
                    sp.Visibility = Visibility.Visible;
                }
            if (Convert.ToInt32(headerElement.Attribute("IsHidden").Value) == 1)
            {
                sp.Visibility = Visibility.Collapsed;
            }
            if (Convert.ToInt32(headerElement.Attribute("IsReadOnly").Value) == 1)
            {
                sp.IsEnabled = false;
            }
            // A required field gets a CustomRun appended, and the label is marked as not
            // configurable.
            if (Convert.ToInt32(headerElement.Attribute("IsRequired").Value) == 1)
            {
                CustomRun cr = new CustomRun();
                lbl.Inlines.Add(cr);
                lbl.IsConfigurable = false;
            }
        }
        /// <summary>
        /// Applies a body setting to a grid column and, when footerCol is given, mirrors width and
        /// visibility onto the footer column. A footer passed as null is simply skipped. Width is
        /// optional, but Caption and IsHidden must be present.
        /// </summary>
        public void ApplyCustomWindowBodyFieldConfiguration(XElement bodyElement, string columnName, DataGridColumn col, DataGridColumn footerCol)
        {
            if (!string.IsNullOrEmpty(bodyElement.Attribute("Caption").Value))
            {
                col.Header = bodyElement.Attribute("Caption").Value;
            }
            if (bodyElement.Attribute("Width") != null)
            {
                if (!string.IsNullOrEmpty(bodyElement.Attribute("Width").Value))
                {
                    col.Width = Convert.ToDouble(bodyElement.Attribute("Width").Value);
                    if (footerCol != null)
                    {
                        footerCol.Width = Convert.ToDouble(bodyElement.Attribute("Width").Value);
                    }
                }
            }
            // Visibility is always set in one direction or the other, so a column hidden earlier
            // becomes visible again when IsHidden is 0.
            if (Convert.ToInt32(bodyElement.Attribute("IsHidden").Value) == 1)
            {
                col.Visibility = Visibility.Collapsed;
                if (footerCol != null)
                {
                    footerCol.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                col.Visibility = Visibility.Visible;
                if (footerCol != null)
                {
                    footerCol.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Queries the screen configuration for a menu item and user role. It returns the parsed
        /// XML, or null when the result is empty or when any exception occurs, including parse
        /// errors. Callers must check for null.
        /// </summary>
        public XElement GetScreenConfigurationData(int menuItemId, long userRoleId)
        {
            XElement xResults = null;
            try
            {
                XElement xEle = new XElement("TransactionConfiguration",
                                                        new XElement("TransactionConfigurationData",
                                                            new XAttribute("MenuItemId", menuItemId), new XAttribute("UserRoleId", userRoleId)
                                                            ));
                string results = dch.GetResultFromDataBase(SPName.TransactionConfigurationSPNameGetData.ToString(), xEle, TransType.ConfigTransType.ToString());
                if (!string.IsNullOrEmpty(results))
                {
                    xResults = XElement.Parse(results);
                    return xResults;
                }
            }
            catch
            {
            }
            return xResults;
        }
        /// <summary>
        /// Applies a report column setting to the header, body and footer columns together, so all
        /// three must be non-null. ConfigTypeId 0 with IsHidden 1 hides all three and stops. Any
        /// other hidden column is also hidden and returns early. Visible columns go on to receive
        /// caption, width, the Formula override and display position.
        /// </summary>
        public void ApplyReportConfiguration(XElement element, System.Windows.Controls.DataGridColumn col, EntryDataGridTextColumn headercol, System.Windows.Controls.DataGridColumn ftrCol)
        {
            if (element.Attribute("ConfigTypeId") != null && Convert.ToInt32(element.Attribute("ConfigTypeId").Value) == 0 && Convert.ToInt32(element.Attribute("IsHidden").Value) == 1)
            {
                headercol.Visibility = Visibility.Collapsed;
                col.Visibility = Visibility.Collapsed;
                ftrCol.Visibility = Visibility.Collapsed;
            }
            else
            {
                // ConfigTypeId 1 with IsHidden 0 forces all three visible. ConfigTypeId 0 with
                // IsHidden 0 leaves visibility as it was and continues to the caption and width
                // steps.
                if (element.Attribute("ConfigTypeId") != null && Convert.ToInt32(element.Attribute("ConfigTypeId").Value) == 1 && Convert.ToInt32(element.Attribute("IsHidden").Value) == 0)
                {
                    headercol.Visibility = Visibility.Visible;
                    col.Visibility = Visibility.Visible;
                    ftrCol.Visibility = Visibility.Visible;
                }
                else if (Convert.ToInt32(element.Attribute("IsHidden").Value) == 1)
                {
                    headercol.Visibility = Visibility.Collapsed;
                    col.Visibility = Visibility.Collapsed;
                    ftrCol.Visibility = Visibility.Collapsed;
                    return;
                }
                if (!string.IsNullOrEmpty(element.Attribute("Caption").Value))
                {
                    headercol.Header = element.Attribute("Caption").Value;
                    // The body column takes the header column's header, so both show the same
                    // caption.
                    col.Header = headercol.Header;
                }
                // Only widths above 99 and below 301 are applied; any other width leaves the
                // current width unchanged. For example, Width 150 sets the header width to 150 and
                // its text box to 125, while Width 50 changes neither.
                if (Convert.ToDouble(element.Attribute("Width").Value) > 99 && Convert.ToDouble(element.Attribute("Width").Value) < 301)
                {
                    headercol.Width = Convert.ToDouble(element.Attribute("Width").Value);
                    headercol.TextBoxWidth = Convert.ToDouble(element.Attribute("Width").Value) - 25;
                }
                // Columns named Formula1, Formula2 or Formula3 are forced visible once they get
                // past the hidden checks above.
                if (element.Attribute("ColumnName").Value == "Formula1" || element.Attribute("ColumnName").Value == "Formula2" || element.Attribute("ColumnName").Value == "Formula3")
                {
                    headercol.Visibility = Visibility.Visible;
                    col.Visibility = Visibility.Visible;
                    ftrCol.Visibility = Visibility.Visible;
                }
                // An RNoPosition of -1 or below leaves the order unchanged. Otherwise the same
                // display index is set on all three columns, and it must be within each grid's
                // column count, because DataGrid rejects out-of-range indices.
                if (element.Attribute("RNoPosition") != null)
                    if (Convert.ToInt32(element.Attribute("RNoPosition").Value) > -1)
                    {
                        headercol.DisplayIndex = Convert.ToInt32(element.Attribute("RNoPosition").Value);
                        col.DisplayIndex = Convert.ToInt32(element.Attribute("RNoPosition").Value);
                        ftrCol.DisplayIndex = Convert.ToInt32(element.Attribute("RNoPosition").Value);
                    }
            }
        }

        /// <summary>
        /// The header settings applied to the fields shown at the top of the screen (the voucher
        /// display panel): each panel's label is matched with the setting of its column name, as in
        /// the header.
        /// </summary>
        public void GetTopFieldsConfiguraion(List<XElement> configElements, WrapPanel wpTopFields)
        {
            // Panels with no CustomLabel are skipped.
            foreach (StackPanel sp in wpTopFields.Children.OfType<StackPanel>())
            {
                CustomLabel lbl = sp.Children.OfType<CustomLabel>().FirstOrDefault();
                // Matching compares the label's current text with ColumnName using ordinal,
                // case-sensitive Equals, and takes the first match. ApplyHeaderFieldConfiguration
                // then replaces the label text with the caption, so calling this again on the same
                // panel matches on the caption instead.
                XElement element = lbl == null ? null : configElements.FirstOrDefault(x => x.Attribute("ColumnName") != null && x.Attribute("ColumnName").Value.Equals(lbl.Text));
                if (element != null)
                    ApplyHeaderFieldConfiguration(element, lbl, sp);
            }
        }
    }
}
