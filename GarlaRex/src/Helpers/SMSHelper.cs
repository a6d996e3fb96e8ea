/*
 * Sends SMS messages by filling the mobile-number and message placeholders of a gateway URL
 * template and requesting that URL over HTTP. The main path starts from a menu item:
 * SMSProcessForDB or AdvSMSProcessForDB asks a stored procedure for that item's configuration, and
 * each matching entry names a URI id and an SMSMobileData element holding the number, message
 * template and optional condition. Templates contain tokens of the form marker, property name,
 * optional ";decimals", then "$$". These are resolved against header and footer objects, or
 * against the header of a TransFeaturesData in the Adv path. Conditions compare two resolved
 * values as decimals, and every request goes through SendSMSUsingUrl, which writes a log line
 * first.
 */
#region Namespace
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PivotGrid;
using TalleTor.DataModel;
using DevExpress.Xpf.Printing;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using System.IO.IsolatedStorage;
using System.IO;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Charts;
using System.IO.Compression;
using Ionic.Zip;
using Microsoft.Win32;
using BrivaVio;
using System.Windows;
using DevExpress.XtraPrinting;
using System.Windows.Media.Animation;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Net;
using Microsoft.SqlServer.Dac;
using System.Text.RegularExpressions;
using MessageType = TalleTor.LandevelEnums.MessageType;

#endregion

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Handling All SMS Related Functions.
    /// </summary>
    public class SMSHelper
    {
        /// <summary>
        /// Runs the stored-procedure calls that return SMS configuration and URI templates as XML
        /// strings; used by SMSProcessForDB, AdvSMSProcessForDB and SMSURI.
        /// </summary>
        private DataConnHelper dch;
        /// <summary>
        /// Receives the error and notice texts that the entry points show instead of passing
        /// exceptions on to their callers.
        /// </summary>
        private MSGHelper msh;

        #region Constructor
        public SMSHelper()
        {
            dch = new DataConnHelper();
            msh = default(MSGHelper);
        }
        #endregion

        #region SMS Conifguration

        /// <summary>
        /// Get the Xml Data FileData and Load the Xml.
        /// </summary>
        /// <param name="fileName">xml file Data.</param>
        /// <returns>returns the Xml element.</returns>
        private XElement GetSMSConfigurationXElement(string fileName)
        {
            // The file name is appended directly to the base directory, so it is expected to be a
            // name relative to the application folder. An absent file gives null rather than an
            // exception, so a caller must check the result before reading its elements.
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string smsConfigFilePath = baseDirectory + fileName;
            if (System.IO.File.Exists(smsConfigFilePath))
            {
                return XElement.Load(smsConfigFilePath);
            }
            return null;
        }


        /// <summary>
        /// calls the Sms Method and call the send sms method.
        /// </summary>
        /// <param name="fmData">selected menu Data.</param>
        /// <param name="reportDataSource">report Data.</param>
        /// <param name="summaryData">summary Data.</param>
        public void SMSProcess(FusilMenuItemData fmData, IEnumerable<object> reportDataSource, object summaryData)
        {
            try
            {
                // Each report row becomes the header object while summaryData stays the footer, so
                // a template can mix row values and totals. SMSProcessForDB queries the
                // configuration again for every row, so N rows cost N database calls. Errors in
                // one row are handled inside SMSProcessForDB, so later rows are still processed. A
                // null source makes Count() throw, which is shown by the catch below.
                if (reportDataSource.Count() > 0)
                {
                    foreach (object item in reportDataSource)
                    {
                        SMSProcessForDB(fmData, item, summaryData);
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// calls the Sms Method and call the send sms method.
        /// </summary>
        /// <param name="fmData">selected menu Data.</param>
        /// <param name="headerObj">Header Data.</param>
        /// <param name="footerObj">Footer Data.</param>
        public void SMSProcess(FusilMenuItemData fmData, object headerObj, object footerObj)
        {
            try
            {
                // Single-record form: the header and footer objects are passed through unchanged
                // to the database-driven path.
                SMSProcessForDB(fmData, headerObj, footerObj);
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// conti  on Data check and call the sms Api. 
        /// </summary>
        /// <param name="smsUri">Sms Uri.</param>
        /// <param name="smsConfigurationXEle">sms Conf XElem.</param>
        /// <param name="fmData">menu Data.</param>
        /// <param name="headerObj">Header Data object.</param>
        /// <param name="footerObj">Footer Data object.</param>
        private void SendSMS(string smsUri, XElement smsConfigurationXEle, FusilMenuItemData fmData, object headerObj, object footerObj)
        {
            // Each child of the loaded configuration groups the SMS rules for one menu item.
            // Convert.ToInt32 throws when MenuItemId is missing or not numeric, and this method
            // has no catch, so such an error goes to the caller. Every child element of a matching
            // group is one SMS rule.
            foreach (var item in smsConfigurationXEle.Elements())
            {
                if (Convert.ToInt32((item.Attribute("MenuItemId")).Value).Equals(fmData.MenuItemId))
                {
                    ReportConfigGroupByHelper countHelper = new ReportConfigGroupByHelper();
                    foreach (var smsElement in item.Elements())
                    {
                        bool isMsgCondition = true;
                        // A rule is sent unconditionally unless its Condition attribute is exactly
                        // "1"; only then does IsCondtionalMsg decide.
                        if (smsElement.Attribute("Condition") != null && smsElement.Attribute("Condition").Value.Equals("1"))
                        {
                            isMsgCondition = IsCondtionalMsg(smsElement, headerObj, footerObj);
                        }
                        if (isMsgCondition)
                        {
                            string smsMobileColumName = string.Empty;
                            // With Type "Constant" the Value attribute is the mobile number
                            // itself. Any other type treats Value as a property name read from the
                            // header object.
                            if (smsElement.Attribute("Type").Value == "Constant")
                            {
                                smsMobileColumName = smsElement.Attribute("Value").Value;
                            }
                            else
                            {
                                smsMobileColumName = countHelper.GetPropertyValue(headerObj, smsElement.Attribute("Value").Value);
                            }
                            string smsMsg = string.Empty;
                            // The message is assembled from the rule's children in document order,
                            // each piece prefixed with a space. For example, a Constant "Total"
                            // followed by a header Variable gives " Total <value>", and the
                            // leading space is removed by the Trim below.
                            foreach (var mobileXele in smsElement.Elements())
                            {
                                if (mobileXele.Attribute("Type").Value == "Constant")
                                {
                                    smsMsg = smsMsg + " " + mobileXele.Attribute("Value").Value;
                                }
                                else if (mobileXele.Attribute("Type").Value == "Variable")
                                {
                                    string tempSMSCol = mobileXele.Attribute("Value").Value;
                                    string tempSMSColTxt = string.Empty;
                                    int tempSMSColTxtTime = 0;
                                    if (!string.IsNullOrEmpty(tempSMSCol))
                                    {
                                        // A Variable value has the form "Name;decimals", for
                                        // example "NetAmount;3" gives the property NetAmount with
                                        // 3 decimal places. Without a semicolon the whole text is
                                        // the name and 2 decimals are used. A non-numeric count
                                        // leaves 0, because TryParse writes 0 on failure.
                                        string[] tempSMSArr = tempSMSCol.Split(';');
                                        if (tempSMSArr != null && tempSMSArr.Count() > 1)
                                        {
                                            tempSMSColTxt = tempSMSArr[0];
                                            bool castRes = int.TryParse(tempSMSArr[1], out tempSMSColTxtTime);
                                        }
                                        else
                                        {
                                            tempSMSColTxt = tempSMSCol;
                                            tempSMSColTxtTime = 2;
                                        }
                                    }
                                    // Tab selects the source object. A null object, or a Tab other
                                    // than "Header" or "Summary", silently drops that piece from
                                    // the message.
                                    if (mobileXele.Attribute("Tab").Value == "Header")
                                    {
                                        if (headerObj != null)
                                        {
                                            string sstr = countHelper.GetPropertyValue(headerObj, tempSMSColTxt, tempSMSColTxtTime);
                                            smsMsg = smsMsg + " " + sstr;
                                        }
                                    }
                                    else if (mobileXele.Attribute("Tab").Value == "Summary")
                                    {
                                        if (footerObj != null)
                                        {
                                            string sstr = countHelper.GetPropertyValue(footerObj, tempSMSColTxt, tempSMSColTxtTime);
                                            smsMsg = smsMsg + " " + sstr;
                                        }
                                    }
                                }
                            }
                            // Only the outer spaces are trimmed; the single spaces between pieces
                            // stay.
                            smsMsg = smsMsg.Trim();
                            string smsUrl = smsUri;
                            // The message goes in URL-escaped, so spaces and symbols survive in
                            // the query string. The number is inserted unescaped.
                            smsUrl = smsUrl.Replace("xxxfusilmsgxxx", Uri.EscapeDataString(smsMsg));
                            smsUrl = smsUrl.Replace("xxxfusilmobilexxx", smsMobileColumName);
                            // The URL is built before this check, but it is only requested when a
                            // number was found; otherwise the user gets a notice.
                            if (!string.IsNullOrEmpty(smsMobileColumName))
                            {
                                SendSMSUsingUrl(smsUrl);
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Message, "Message not sent, because mobile no is empty.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// check the Condition.
        /// </summary>
        /// <param name="mobileXele">Sms xelemet.</param>
        /// <param name="headerObj">header obj data.</param>
        /// <param name="footerObj">footer obj data.</param>
        /// <returns>isvalid or not</returns>
        private bool IsCondtionalMsg(XElement mobileXele, object headerObj, object footerObj)
        {
            string conditionValue = string.Empty;
            string conditionOperator = string.Empty;
            string conditionConstantValue = string.Empty;
            ReportConfigGroupByHelper countHelper = new ReportConfigGroupByHelper();

            // With ConditionType "Constant", ConditionValue is used literally. Otherwise
            // ConditionTab names the source object and ConditionValue holds "Name;decimals",
            // parsed the same way as message variables (default 2 decimals).
            if (mobileXele.Attribute("ConditionType") != null && mobileXele.Attribute("ConditionType").Value.Equals("Constant"))
            {
                if (mobileXele.Attribute("ConditionValue") != null)
                    conditionValue = mobileXele.Attribute("ConditionValue").Value;
            }
            else
            {
                if (mobileXele.Attribute("ConditionTab") != null)
                {
                    string tempSMSCol = mobileXele.Attribute("ConditionValue").Value;
                    string tempSMSColTxt = string.Empty;
                    int tempSMSColTxtTime = 0;
                    if (!string.IsNullOrEmpty(tempSMSCol))
                    {
                        string[] tempSMSArr = tempSMSCol.Split(';');
                        if (tempSMSArr != null && tempSMSArr.Count() > 1)
                        {
                            tempSMSColTxt = tempSMSArr[0];
                            bool castRes = int.TryParse(tempSMSArr[1], out tempSMSColTxtTime);
                        }
                        else
                        {
                            tempSMSColTxt = tempSMSCol;
                            tempSMSColTxtTime = 2;
                        }
                    }
                    // An unknown ConditionTab or a null source object leaves conditionValue empty,
                    // which makes the check below return false.
                    if (mobileXele.Attribute("ConditionTab").Value == "Header")
                    {
                        if (headerObj != null)
                            conditionValue = countHelper.GetPropertyValue(headerObj, tempSMSColTxt, tempSMSColTxtTime);
                    }
                    else if (mobileXele.Attribute("ConditionTab").Value == "Summary")
                    {
                        if (footerObj != null)
                            conditionValue = countHelper.GetPropertyValue(footerObj, tempSMSColTxt, tempSMSColTxtTime);
                    }
                }
            }

            if (mobileXele.Attribute("ConditionOperator") != null)
                conditionOperator = mobileXele.Attribute("ConditionOperator").Value;
            if (mobileXele.Attribute("ConditionConstantValue") != null)
                conditionConstantValue = mobileXele.Attribute("ConditionConstantValue").Value;

            // All three parts must be non-empty. A conditional rule with any part missing
            // therefore returns false and is not sent, rather than being sent unchecked.
            if ((!string.IsNullOrEmpty(conditionValue) && !string.IsNullOrEmpty(conditionOperator)
                && !string.IsNullOrEmpty(conditionConstantValue)))
            {
                return IsValidCondition(conditionValue, conditionOperator, conditionConstantValue);
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// check the Db Condition.
        /// </summary>
        /// <param name="smsConfigurationXEle">Sms xelemet.</param>
        /// <param name="headerObj">header obj data.</param>
        /// <param name="footerObj">footer obj data.</param>
        /// <returns>isvalid or not</returns>
        public bool IsCondtionalMsgForDB(XElement smsConfigurationXEle, object headerObj, object footerObj)
        {
            string condition1 = string.Empty;
            string conditionOperator = string.Empty;
            string condition2 = string.Empty;

            // Condition1 and Condition2 may be literal text such as "1000" or token templates.
            // GetTheVariablevalue returns text without markers unchanged, so both forms pass
            // through the same call.
            if (smsConfigurationXEle.Attribute("Condition1") != null)
            {
                condition1 = GetTheVariablevalue(smsConfigurationXEle.Attribute("Condition1").Value, headerObj, footerObj);
            }
            if (smsConfigurationXEle.Attribute("Condition2") != null)
            {
                condition2 = GetTheVariablevalue(smsConfigurationXEle.Attribute("Condition2").Value, headerObj, footerObj);
            }

            if (smsConfigurationXEle.Attribute("Operator") != null)
            {
                conditionOperator = smsConfigurationXEle.Attribute("Operator").Value;
            }

            // An empty resolved value, for example a token whose property gave nothing, yields
            // false, so the SMS is suppressed.
            if ((!string.IsNullOrEmpty(condition1) && !string.IsNullOrEmpty(conditionOperator)
                && !string.IsNullOrEmpty(condition2)))
            {
                return IsValidCondition(condition1, conditionOperator, condition2);
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// checking the given condition operator and compare values.
        /// greater than,equal,less than,greater than or equal, less than or equal.
        /// </summary>
        /// <param name="conditionValue"></param>
        /// <param name="conditionOperator"></param>
        /// <param name="conditionConstantValue"></param>
        /// <returns>valid Condition</returns>
        private bool IsValidCondition(string conditionValue, string conditionOperator, string conditionConstantValue)
        {
            // Both sides must parse as decimals. For example, "2500" with ">=" and "1000" gives
            // true, while "abc" on either side gives false whatever the operator.
            bool isInt = false;
            bool isIntConstatntVal = false;
            decimal decConditionValue;
            isInt = decimal.TryParse(conditionValue, out decConditionValue);
            decimal decConditionConstantValue;
            isIntConstatntVal = decimal.TryParse(conditionConstantValue, out decConditionConstantValue);

            if (isInt && isIntConstatntVal)
            {
                // Only ">", ">=", "<", "<=" and "==" are recognised. Any other operator text, such
                // as "!=", falls to default and the method returns false.
                switch (conditionOperator)
                {
                    case ">":
                        if (decConditionValue > decConditionConstantValue)
                            return true;
                        break;
                    case ">=":
                        if (decConditionValue >= decConditionConstantValue)
                            return true;
                        break;
                    case "<":
                        if (decConditionValue < decConditionConstantValue)
                            return true;
                        break;
                    case "<=":
                        if (decConditionValue <= decConditionConstantValue)
                            return true;
                        break;
                    case "==":
                        if (decConditionValue == decConditionConstantValue)
                            return true;
                        break;
                    default:
                        break;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Get sms URI from text file in bin folder.
        /// </summary>
        /// <returns>uri</returns>
        private string GetSMSUri()
        {
            // Only the first line of SMSUri.txt in the application folder is read. A missing file
            // gives an empty string, and an existing but empty file gives null, because ReadLine
            // returns null at end of stream.
            string smsUri = string.Empty;
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string filePath = baseDirectory + "SMSUri.txt";
            if (File.Exists(filePath))
            {
                StreamReader sr = new StreamReader(filePath);
                smsUri = sr.ReadLine();
            }
            return smsUri;
        }

        /// <summary>
        /// api call to send sms to the specific user.
        /// </summary>
        /// <param name="smsUri">api sms uri.</param>
        /// <returns>successsfully send or not.</returns>
        public bool SendSMSUsingUrl(string smsUri)
        {
            try
            {
                // Logging comes before the request, so attempts that later fail are still recorded
                // whenever logging is enabled.
                WriteSMSLog(smsUri);
                HttpWebRequest smsReq = null;
                // WebRequest.Create picks the handler from the URL scheme, and the cast assumes an
                // http or https URL. No method is set, so a GET is sent.
                smsReq = (HttpWebRequest)WebRequest.Create(smsUri);
                HttpWebResponse smsRes = null;
                // GetResponse throws a WebException for error status codes and network failures.
                // The catch shows the message and the method returns false.
                smsRes = (HttpWebResponse)smsReq.GetResponse();
                StreamReader sr = new StreamReader(smsRes.GetResponseStream());
                // The gateway's reply body is read and discarded. A true result therefore means
                // only that the server answered with a success status, not that the SMS was
                // delivered.
                string ss = sr.ReadToEnd();
                sr.Close();
                smsRes.Close();
                return true;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        #endregion

        #region SMS OLd

        /// <summary>
        /// Write the Log for the Sms Purpose into the log File.
        /// </summary>
        /// <param name="smsUri"></param>
        private void WriteSMSLog(string smsUri)
        {
            // Nothing is logged unless LoginUserSession._approval equals 99.
            if (LoginUserSession._approval == 99)
            {
                StreamWriter sw = null;
                // Any failure while creating the folder or writing the file is swallowed, so
                // logging problems never stop the SMS request that follows.
                try
                {
                    // The parts are not zero-padded, and the file name changes every second. Calls
                    // within the same second append to the same file, because the writer below
                    // opens in append mode.
                    string FileName = "SMSLogFile" + DateTime.Now.Date.Day.ToString() + "-" +
                                      DateTime.Now.Date.Month.ToString() + "-" +
                                      DateTime.Now.Date.Year.ToString() + "(" +
                                      DateTime.Now.Hour.ToString() + "." +
                                      DateTime.Now.Minute.ToString() + "." +
                                      DateTime.Now.Second.ToString() + ")";
                    #region Log Folder not available than create the path

                    // LOG\SMSLog under the application folder is created on first use if it does
                    // not exist.
                    string FilePath = AppDomain.CurrentDomain.BaseDirectory + "LOG\\SMSLog";
                    string FullPath = FilePath + "\\" + FileName + ".txt";
                    DirectoryInfo dr = new DirectoryInfo(FilePath);
                    if (!dr.Exists)
                    {
                        dr.Create();
                    }
                    #endregion
                    sw = new StreamWriter(FullPath, true);
                    // Values of query parameters whose names contain pass, pwd, key, token or
                    // secret (any case) are replaced by "****" before writing. For example,
                    // "pwd=abc&to=1" becomes "pwd=****&to=1".
                    string loggedUri = Regex.Replace(smsUri ?? string.Empty, @"((?:pass|pwd|key|token|secret)[^=&]*=)[^&]*", "$1****", RegexOptions.IgnoreCase);
                    sw.WriteLine(DateTime.Now.ToString() + ":" + loggedUri);
                    sw.Flush();
                    sw.Close();
                }
                catch { }
            }
        }

        #endregion

        #region SMS DB

        /// <summary>
        /// SMS Data Replace the given Uri Data and calls the send sms method.
        /// </summary>
        /// <param name="smsUri">Uri</param>
        /// <param name="mobileNo">mobile No</param>
        /// <param name="message">Sms Message</param>
        public bool SendSMSByGivenURIMobileNoandMessage(string smsUri, string mobileNo, string message)
        {
            // Unlike SendSMSForDB, the number is substituted before the message here. Text in the
            // message that looks like the mobile placeholder is therefore left as written.
            string sendingSMSUri = smsUri;
            sendingSMSUri = sendingSMSUri.Replace("xxxfusilmobilexxx", mobileNo);
            sendingSMSUri = sendingSMSUri.Replace("xxxfusilmsgxxx", Uri.EscapeDataString(message));
            return SendSMSUsingUrl(sendingSMSUri);
        }

        /// <summary>
        /// sendsms method to pull data from db.
        /// </summary>
        /// <param name="fmData"> menu item selected data.</param>
        /// <param name="headerObj"> Header Data Data.</param>
        /// <param name="footerObj"> Footer Data.</param>
        public void SMSProcessForDB(FusilMenuItemData fmData, object headerObj, object footerObj)
        {
            try
            {
                // The request sent to the stored procedure is <smsData MenuItemId="..."/> with the
                // Load transaction type; the reply is XML text.
                XElement smsData = new XElement("smsData", new XAttribute("MenuItemId", fmData.MenuItemId));
                string result_getsms = dch.GetResultFromDataBase(SPName.sp_FusilConfigApp.ToString(), smsData, TransType.Load.ToString());
                if (!string.IsNullOrEmpty(result_getsms))
                {
                    XElement smsConfigurationXEle = XElement.Parse(result_getsms);
                    // Configuration entries sit two levels below the root, so only grandchildren
                    // are examined. Entries without MenuItemId are skipped.
                    foreach (var item in smsConfigurationXEle.Elements().Elements())
                    {
                        if (item.Attribute("MenuItemId") != null)
                        {
                            // A non-numeric MenuItemId throws here. The catch at the end shows it,
                            // and the remaining entries are not processed.
                            if (Convert.ToInt32((item.Attribute("MenuItemId")).Value).Equals(fmData.MenuItemId))
                            {
                                if (item.Attribute("SMSURI") != null)
                                {
                                    // SMSURI holds an id that SMSURI() later resolves to the URL
                                    // template. It is not the URL itself.
                                    string smsUriId = item.Attribute("SMSURI").Value;
                                    XElement smsXElmen = item.Element("SMSMobileData");
                                    if (smsXElmen != null)
                                    {
                                        SendSMSForDB(smsUriId, smsXElmen, fmData, headerObj, footerObj);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }


        /// <summary>
        /// Replaces the variable tokens in every line of the given text.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="headerObj"></param>
        /// <param name="footerObj"></param>
        /// <returns></returns>
        public string ReadTheTextFilestring(string str, object headerObj, object footerObj)
        {
            // Tokens are resolved one line at a time, so a token must not be split across lines.
            // Detail tokens are replaced before summary tokens on each line.
            StringReader strreader = new StringReader(str);
            string instr = string.Empty;
            using (strreader)
            {
                string line;
                while ((line = strreader.ReadLine()) != null)
                {
                    if (line.Contains("@##@")) //Detailed Tab Data
                    {
                        line = ReplaceTheGivenVaraibleData("@##@", line, headerObj, footerObj);
                    }
                    if (line.Contains("@#@#"))//Summary Tab Data
                    {
                        line = ReplaceTheGivenVaraibleData("@#@#", line, headerObj, footerObj);
                    }

                    // Every line, the last one included, gets "\r\n". Callers such as SendSMSForDB
                    // trim the result to drop the final break.
                    instr = instr + line + "\r\n";

                }

            }
            strreader.Close();
            return instr;
        }

        /// <summary>
        /// Replaces the variable tokens in the given value.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="headerObj"></param>
        /// <param name="footerObj"></param>
        /// <returns></returns>
        public string GetTheVariablevalue(string str, object headerObj, object footerObj)
        {
            // Text without either marker is returned unchanged, which lets literal numbers and
            // numbers typed straight into the configuration pass through.
            if (str.Contains("@##@")) //Detailed Tab Data
            {
                str = ReplaceTheGivenVaraibleData("@##@", str, headerObj, footerObj);
            }
            if (str.Contains("@#@#"))//Summary Tab Data
            {
                str = ReplaceTheGivenVaraibleData("@#@#", str, headerObj, footerObj);
            }
            return str;
        }

        /// <summary>
        /// SMs Message Replace the given data with variable Name Value.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="line"></param>
        /// <param name="headerObj"></param>
        /// <param name="footerObj"></param>
        /// <returns></returns>
        public string ReplaceTheGivenVaraibleData(string str, string line, object headerObj, object footerObj)
        {
            ReportConfigGroupByHelper countHelper = new ReportConfigGroupByHelper();
            string newLine = string.Empty;
            try
            {
                // The token body runs from just after the first marker to the next "$$". For
                // example, in "Due @##@Amount;2$$ now" the body is "Amount;2". When "$$" is
                // missing, IndexOf gives -1 and Remove throws; the catch below then makes the
                // method return an empty string.
                string newstr = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
                string colnewstr = string.Empty;
                int intnewstr = 0;
                if (!string.IsNullOrEmpty(newstr))
                {
                    string[] tempSMSArr = newstr.Split(';');
                    // "Amount;2" gives the property Amount with 2 decimals. A body without ";"
                    // uses the whole body as the name with 2 decimals, and an unparsable count
                    // gives 0.
                    if (tempSMSArr != null && tempSMSArr.Count() > 1)
                    {
                        colnewstr = tempSMSArr[0];
                        bool castRes = int.TryParse(tempSMSArr[1], out intnewstr);
                    }
                    else
                    {
                        colnewstr = newstr;
                        intnewstr = 2;
                    }
                }
                string sstr = string.Empty;
                // "@##@" reads from the header object and "@#@#" from the footer object. Any other
                // marker leaves sstr empty, so the token is removed.
                if (str.Contains("@##@"))//Detail Data
                {
                    sstr = countHelper.GetPropertyValue(headerObj, colnewstr, intnewstr);
                }
                if (str.Contains("@#@#"))//Summary Data
                {
                    sstr = countHelper.GetPropertyValue(footerObj, colnewstr, intnewstr);
                }
                // Replace swaps every identical token in the line at once. For the example above
                // the result is "Due <value> now".
                newLine = line.Replace(str + newstr + "$$", sstr);
                // A remaining marker means a token with a different body. The recursive call
                // handles the next one and returns the fully replaced text.
                if (newLine.Contains(str))
                {
                    newLine = ReplaceTheGivenVaraibleData(str, newLine, headerObj, footerObj);
                }
            }
            catch (Exception ex)
            {
                // newLine still holds its initial empty string, so a failure blanks the whole
                // input rather than returning it unchanged.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return newLine;
        }

        /// <summary>
        /// Send sms Message Based on the MenuItemId data and configuration data.
        /// </summary>
        /// <param name="fmData"></param>
        /// <param name="configData"></param>
        public void AdvSMSProcess(FusilMenuItemData fmData, TransFeaturesData configData)
        {
            try
            {
                // Entry point for screens that hold their data in TransFeaturesData instead of
                // separate header and footer objects.
                AdvSMSProcessForDB(fmData, configData);
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Performs the same stored-procedure lookup and entry matching as SMSProcessForDB, then
        /// dispatches each matching entry to AdvSendSMSForDB.
        /// </summary>
        private void AdvSMSProcessForDB(FusilMenuItemData fmData, TransFeaturesData configData)
        {
            try
            {
                XElement smsData = new XElement("smsData", new XAttribute("MenuItemId", fmData.MenuItemId));
                string result_getsms = dch.GetResultFromDataBase(SPName.sp_FusilConfigApp.ToString(), smsData, TransType.Load.ToString());
                if (!string.IsNullOrEmpty(result_getsms))
                {
                    XElement smsConfigurationXEle = XElement.Parse(result_getsms);
                    foreach (var item in smsConfigurationXEle.Elements().Elements())
                    {
                        if (item.Attribute("MenuItemId") != null)
                        {
                            if (Convert.ToInt32((item.Attribute("MenuItemId")).Value).Equals(fmData.MenuItemId))
                            {
                                if (item.Attribute("SMSURI") != null)
                                {
                                    string smsUriId = item.Attribute("SMSURI").Value;
                                    XElement smsXElmen = item.Element("SMSMobileData");
                                    if (smsXElmen != null)
                                    {
                                        AdvSendSMSForDB(smsUriId, smsXElmen, fmData, configData);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// value from given SMS Data .And calls the Send sms method.
        /// </summary>
        /// <param name="smsUriId">SMS Uri Data.</param>
        /// <param name="smsConfigurationXEle">SMS XElement</param>
        /// <param name="fmData">Selected Data.</param>
        /// <param name="configData">Config Data.</param>
        private void AdvSendSMSForDB(string smsUriId, XElement smsConfigurationXEle, FusilMenuItemData fmData, TransFeaturesData configData)
        {
            // The mobile number is resolved first. An empty result skips the condition and the
            // message entirely and goes to the notice branch below.
            string smsMobile = string.Empty;
            if (smsConfigurationXEle.Attribute("MobileNo") != null)
            {
                smsMobile = AdvGetTheVariablevalue(smsConfigurationXEle.Attribute("MobileNo").Value, configData);
            }
            if (!string.IsNullOrEmpty(smsMobile))
            {
                bool isMsgCondition = true;
                // IsConditionBase "1" turns on the Condition1/Operator/Condition2 check. Any other
                // value, or no attribute, sends unconditionally.
                if (smsConfigurationXEle.Attribute("IsConditionBase") != null && smsConfigurationXEle.Attribute("IsConditionBase").Value.Equals("1"))
                {
                    isMsgCondition = AdvIsCondtionalMsgForDB(smsConfigurationXEle, configData);
                }
                if (isMsgCondition)
                {
                    string smsMsg = string.Empty;
                    if (smsConfigurationXEle.Attribute("Message") != null)
                    {
                        smsMsg = AdvReadTheTextFilestring(smsConfigurationXEle.Attribute("Message").Value, configData);
                    }
                    smsMsg = smsMsg.Trim();
                    // The URL template is fetched from the database for each send, using the id
                    // taken from the configuration entry.
                    string smsUrl = SMSURI(smsUriId);
                    smsUrl = smsUrl.Replace("xxxfusilmsgxxx", Uri.EscapeDataString(smsMsg));
                    smsUrl = smsUrl.Replace("xxxfusilmobilexxx", smsMobile);
                    if (!string.IsNullOrEmpty(smsMobile))
                    {
                        SendSMSUsingUrl(smsUrl);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Message not sent, because mobile no is empty.");
                    }
                }
            }
            else
            {
                // Recovers the property name from the MobileNo template so the notice can say
                // which field to fill. For example, "@##@CustMobile$$" gives "CustMobile".
                string strVaraible = string.Empty;
                string variable = string.Empty;
                string str = smsConfigurationXEle.Attribute("MobileNo").Value;
                if (str.Contains("@##@")) //Detailed Tab Data
                    strVaraible = "@##@";
                else if (str.Contains("@#@#"))//Summary Tab Data
                    strVaraible = "@#@#";
                variable = str.Substring(str.IndexOf(strVaraible) + strVaraible.Length).Remove(str.Substring(str.IndexOf(strVaraible) + strVaraible.Length).IndexOf("$$"));
                msh.MessageBox(MessageType.Message, "Please enter the MobileNo in '" + variable + "' for SMS.");
            }
        }


        /// <summary>
        /// Mirrors GetTheVariablevalue, except that every token is resolved through configData.
        /// </summary>
        private string AdvGetTheVariablevalue(string str, TransFeaturesData configData)
        {
            if (str.Contains("@##@")) //Detailed Tab Data
            {
                str = AdvReplaceTheGivenVaraibleData("@##@", str, configData);
            }
            if (str.Contains("@#@#"))//Summary Tab Data
            {
                str = AdvReplaceTheGivenVaraibleData("@#@#", str, configData);
            }
            return str;
        }

        private string AdvReplaceTheGivenVaraibleData(string str, string line, TransFeaturesData configData)
        {
            ReportConfigGroupByHelper countHelper = new ReportConfigGroupByHelper();
            string newLine = string.Empty;
            try
            {
                // Token parsing is the same as in ReplaceTheGivenVaraibleData: the body before
                // "$$", an optional ";decimals", and 2 decimals by default.
                string newstr = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
                string colnewstr = string.Empty;
                int intnewstr = 0;
                if (!string.IsNullOrEmpty(newstr))
                {
                    string[] tempSMSArr = newstr.Split(';');
                    if (tempSMSArr != null && tempSMSArr.Count() > 1)
                    {
                        colnewstr = tempSMSArr[0];
                        bool castRes = int.TryParse(tempSMSArr[1], out intnewstr);
                    }
                    else
                    {
                        colnewstr = newstr;
                        intnewstr = 2;
                    }
                }
                string sstr = string.Empty;
                // Only detail tokens are looked up here. A "@#@#" token is replaced with an empty
                // string, so summary values resolve to nothing on this path.
                if (str.Contains("@##@"))//Detail Data
                {
                    sstr = AdvGetPropertyValue(colnewstr, intnewstr, configData);
                }
                newLine = line.Replace(str + newstr + "$$", sstr);
                if (newLine.Contains(str))
                {
                    newLine = AdvReplaceTheGivenVaraibleData(str, newLine, configData);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return newLine;
        }

        /// <summary>
        /// The raw string value of the header member is the fallback. It is replaced by a typed,
        /// formatted value when the header column list has a column of that name.
        /// </summary>
        private string AdvGetPropertyValue(string pname, int noofDecimalPlaces, TransFeaturesData configData)
        {
            string pvalue = configData._headerData.GetStringResultOfMember(pname);
            // Only the first column whose name matches is used to choose the format.
            var dataArr = configData.headerConfigList.Where(x => x.ColumnName.Equals(pname)).ToArray();
            if (dataArr != null && dataArr.Count() > 0)
            {
                pvalue = AdvValueGettingProcess(dataArr[0], pname, configData._headerData, noofDecimalPlaces);
                return pvalue;
            }

            return pvalue;
        }

        /// <summary>
        /// Only "@##@" tokens are replaced on each line. "@#@#" tokens stay in the message as
        /// literal text, unlike in AdvGetTheVariablevalue.
        /// </summary>
        private string AdvReadTheTextFilestring(string str, TransFeaturesData configData)
        {
            StringReader strreader = new StringReader(str);
            string instr = string.Empty;
            using (strreader)
            {
                string line;
                while ((line = strreader.ReadLine()) != null)
                {
                    if (line.Contains("@##@")) //Detailed Tab Data
                    {
                        line = AdvReplaceTheGivenVaraibleData("@##@", line, configData);
                    }

                    instr = instr + line + "\r\n";

                }

            }
            strreader.Close();
            return instr;
        }

        private string AdvValueGettingProcess(TransColumnPropertiesData colData, string colName, TransDynamicData headerData, int noofDecimalPlaces)
        {
            string value = string.Empty;
            // The column's DataType decides which typed accessor is used and how the value is
            // formatted. "CheckBox" and unlisted types give an empty string.
            switch (colData.DataType)
            {
                case "Date":
                    // Dates are written as day, month and four-digit year with hyphens, day and
                    // month zero-padded.
                    value = headerData.GetDateTimeResultOfMember(colName).ToString("dd-MM-yyyy");
                    break;
                case "String":
                    value = headerData.GetStringResultOfMember(colName);
                    break;
                case "ComboString":
                    value = headerData.GetCommonMstDataResultOfMember(colName).Name;
                    break;
                case "Int":
                    value = headerData.GetIntResultOfMember(colName).ToString();
                    break;
                case "Amount":
                case "Qty":
                case "Rate":
                case "Decimal":
                    {
                        // Numeric columns use the user's preferred numeric format with the number
                        // of decimals taken from the token.
                        string numformat = (new VoucherDataHelper()).GetUserPreferedNumericFormatString(noofDecimalPlaces);
                        value = headerData.GetDecimalResultOfMember(colName).ToString(numformat);
                    }
                    break;
                case "Combo":
                case "CustomCombo":
                    value = headerData.GetCommonMstDataResultOfMember(colName).Name;
                    break;
                case "CheckBox":
                    break;

            }
            return value;
        }

        /// <summary>
        /// Same rule as IsCondtionalMsgForDB, with values resolved from configData. Because summary
        /// tokens resolve to empty here, a condition that uses one returns false.
        /// </summary>
        public bool AdvIsCondtionalMsgForDB(XElement smsConfigurationXEle, TransFeaturesData configData)
        {
            string condition1 = string.Empty;
            string conditionOperator = string.Empty;
            string condition2 = string.Empty;

            if (smsConfigurationXEle.Attribute("Condition1") != null)
            {
                condition1 = AdvGetTheVariablevalue(smsConfigurationXEle.Attribute("Condition1").Value, configData);
            }
            if (smsConfigurationXEle.Attribute("Condition2") != null)
            {
                condition2 = AdvGetTheVariablevalue(smsConfigurationXEle.Attribute("Condition2").Value, configData);
            }

            if (smsConfigurationXEle.Attribute("Operator") != null)
            {
                conditionOperator = smsConfigurationXEle.Attribute("Operator").Value;
            }

            if ((!string.IsNullOrEmpty(condition1) && !string.IsNullOrEmpty(conditionOperator)
                && !string.IsNullOrEmpty(condition2)))
            {
                return IsValidCondition(condition1, conditionOperator, condition2);
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region UI Related Func

        /// <summary>
        /// Getting the URI PARAMETER BY GIVEN ID;
        /// </summary>
        /// <param name="smsuriId">SMS URI PARAMTER IN uri id</param>
        public string SMSURI(string smsuriId)
        {
            // Asks the stored procedure, with the LoadRowSMSUri transaction type, for the URL
            // template stored under the given id. No result gives an empty string.
            string smsURI = string.Empty;
            XElement smsData = new XElement("smsData", new XAttribute("SMSURI", smsuriId));
            string result_getsms = dch.GetResultFromDataBase(SPName.sp_FusilConfigApp.ToString(), smsData, TransType.LoadRowSMSUri.ToString());
            if (!string.IsNullOrEmpty(result_getsms))
            {
                XElement smsConfigurationXEle = XElement.Parse(result_getsms);
                // When several elements come back, each one overwrites the previous value, so the
                // last element's SMSURI wins.
                foreach (var item in smsConfigurationXEle.Elements())
                {
                    smsURI = item.Attribute("SMSURI").Value;
                }
            }
            return smsURI;
        }

        /// <summary>
        /// Resolves the number, checks the optional condition, builds the message from the
        /// template, fills in the URL template and sends it. Steps stop early when the number is
        /// empty or the condition fails.
        /// </summary>
        public void SendSMSForDB(string smsUriId, XElement smsConfigurationXEle, FusilMenuItemData fmData, object headerObj, object footerObj)
        {
            string smsMobile = string.Empty;
            if (smsConfigurationXEle.Attribute("MobileNo") != null)
            {
                // MobileNo may be a literal number or a header/summary token. A missing attribute
                // leaves the number empty and leads to the notice at the end.
                smsMobile = GetTheVariablevalue(smsConfigurationXEle.Attribute("MobileNo").Value, headerObj, footerObj);
            }
            if (!string.IsNullOrEmpty(smsMobile))
            {
                bool isMsgCondition = true;
                // The condition is evaluated only when IsConditionBase is exactly "1". Otherwise
                // the message is sent without checking.
                if (smsConfigurationXEle.Attribute("IsConditionBase") != null && smsConfigurationXEle.Attribute("IsConditionBase").Value.Equals("1"))
                {
                    isMsgCondition = IsCondtionalMsgForDB(smsConfigurationXEle, headerObj, footerObj);
                }
                if (isMsgCondition)
                {
                    string smsMsg = string.Empty;
                    if (smsConfigurationXEle.Attribute("Message") != null)
                    {
                        // Message templates can span several lines; each line is resolved on its
                        // own.
                        smsMsg = ReadTheTextFilestring(smsConfigurationXEle.Attribute("Message").Value, headerObj, footerObj);
                    }
                    smsMsg = smsMsg.Trim();
                    string smsUrl = SMSURI(smsUriId);
                    // The message is substituted first, so mobile-placeholder text inside the
                    // message is also replaced. The message is URL-encoded and the number is
                    // inserted as it is.
                    smsUrl = smsUrl.Replace("xxxfusilmsgxxx", Uri.EscapeDataString(smsMsg));
                    smsUrl = smsUrl.Replace("xxxfusilmobilexxx", smsMobile);
                    if (!string.IsNullOrEmpty(smsMobile))
                    {
                        SendSMSUsingUrl(smsUrl);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Message not sent, because mobile no is empty.");
                    }
                }
            }
            else
            {
                // Reached when MobileNo is missing or resolved to empty text. Nothing is sent in
                // that case.
                msh.MessageBox(MessageType.Message, "Please Enter the Mobile.");
            }
        }

       
        #endregion
    }
}
