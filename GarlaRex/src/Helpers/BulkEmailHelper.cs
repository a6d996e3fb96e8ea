/*
 * Sends report rows by email. It filters the grid rows chosen for printing, asks the database for
 * mail settings and templates through a stored procedure, and then sends each row using those
 * templates, with values filled in from the row and the header. SendBulkEmailsForReports drives
 * the flow, SendingBulkMailsData walks the template elements, and SendingMail builds and sends one
 * message. SendBulkEmailsForReports must run first, because it creates the message helper that
 * SendingMail's error handler uses.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DevExpress.Xpf.Grid;
using System.Xml.Linq;
using System.Windows.Controls;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using DevExpress.Xpf.Printing;
using System.Security.Principal;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xaml;
using System.Net.Mail;
using System.Net.NetworkInformation;

using TalleTor.LandevelEnums;
using IxneTor;

namespace GarlaRex.Helpers
{
    public class BulkEmailHelper
    {
        TalleTor.Helpers.DataConnHelper dch;
       SMSHelper sh;
        ConfigurationHelper ch;
        MSGHelper msh;
        public BulkEmailHelper()
        {
            dch = new TalleTor.Helpers.DataConnHelper();
            sh = new SMSHelper();
            ch = new ConfigurationHelper();
        }
        public bool SendBulkEmailsForReports(int _menuItemId, DevExpGridControl dgReport, IEnumerable<object> footerDataCollection,
            IEnumerable<object> classList, XElement bodyXEle, XElement formukaXEle, string reportName,
            object headerData, StackPanel spOptions)
        {
            // A new message helper is made on each call, and SendingMail reports caught exceptions
            // through it.
            msh = new MSGHelper();
            List<object> filteredList=new List<object>();
            filteredList= ch.FilteredListForPrinting(dgReport, headerData, bodyXEle, formukaXEle);
            // If the filtered list is null or empty, nothing is sent, yet the method still returns
            // true.
            if(filteredList!=null && filteredList.Count > 0)
            {
                    // The request holds a Mail element with this menu item and user 0, plus a
                    // CompanyInfo element for the company menu item, and is sent as a Select.
                    XElement root = new XElement("MailData");
                    XElement xelPrintEdit = new XElement("Mail",
                                    new XAttribute("MenuItemId",  _menuItemId),
                                    new XAttribute("UserId", 0));
                    
                    XElement xelCInfo = new XElement("CompanyInfo", new XAttribute("MenuItemId",Convert.ToInt32(MenuItemId.COMP)));
                    root.Add(xelPrintEdit);
                    root.Add(xelCInfo);
                string resultXml = dch.GetResultFromDataBase(SPName.SP_CCT.ToString(), root, TransType.Select.ToString());
                if (!string.IsNullOrEmpty(resultXml))
                {
                    // isMsgSent is overwritten for each row, so the success box depends only on
                    // the last non-null row. For example, with rows sent, sent, failed, no box
                    // appears.
                    bool isMsgSent = false;
                    foreach (var item in filteredList)
                    {
                        if (item != null)
                            isMsgSent=SendingBulkMailsData(resultXml, item, headerData);
                    }
                    if(isMsgSent)
                    {
                            msh.MessageBox(MessageType.Info, "Mail Sent successfully.");
                    }
                }
            }
            
            // Returns true whether or not any mail went out.
            return true;
        }

        /// <summary>
        /// Tries the template elements in document order and stops at the first that sends, so each
        /// row gets at most one mail.
        /// </summary>
        public bool SendingBulkMailsData(string result, object bodyObj, object headerObj)
        {
            XElement xmlTemplate = XElement.Parse(result);
            foreach (XElement xEle in xmlTemplate.Elements())
            {
                
                if (SendingMail(xEle, bodyObj, headerObj))
                {
                    return true;
                }
                
            }
            return false;
        }

        public bool SendingMail(XElement xEle,object bodyObj, object headerObj)
        {
            try
            {
                string emailId=string.Empty;
                string cc = string.Empty;
                string bcc = string.Empty;
                string subject = string.Empty;
                string body = string.Empty;
                // SMTP, PortNo, FromMail and Password must be present; a missing one or a
                // non-numeric port throws, and the catch below handles it.
                string smptAddr = xEle.Attribute("SMTP").Value;
                int portNo = Convert.ToInt32(xEle.Attribute("PortNo").Value);
                string fromMail = xEle.Attribute("FromMail").Value;
                string pwd = xEle.Attribute("Password").Value;
                // The optional attributes are resolved against the row and header objects, and any
                // that are absent stay empty.
                if (xEle.Attribute("ToMail") != null)
                    emailId = sh.GetTheVariablevalue(xEle.Attribute("ToMail").Value,bodyObj,headerObj);
                if (xEle.Attribute("Cc") != null)
                    cc = sh.GetTheVariablevalue(xEle.Attribute("Cc").Value, bodyObj, headerObj);
                if (xEle.Attribute("Bcc") != null)
                    bcc = sh.GetTheVariablevalue(xEle.Attribute("Bcc").Value, bodyObj, headerObj);
                if (xEle.Attribute("Subject") != null)
                    subject = sh.GetTheVariablevalue(xEle.Attribute("Subject").Value, bodyObj, headerObj);
                if (xEle.Attribute("Body") != null)
                    body = sh.GetTheVariablevalue(xEle.Attribute("Body").Value, bodyObj, headerObj);
                // Without a recipient, server, sender, password and positive port, this returns
                // false so the next template is tried.
                if (!string.IsNullOrEmpty(emailId) && !string.IsNullOrEmpty(smptAddr) && !string.IsNullOrEmpty(fromMail) && !string.IsNullOrEmpty(pwd) && portNo > 0)
                    return new EmailHelper().SendingMail(smptAddr, portNo, fromMail, pwd, emailId, cc, bcc, subject, body,new List<string>());
            }
            catch (Exception ex)
            {
                // The error text is shown and the method returns false.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }
    }
}
