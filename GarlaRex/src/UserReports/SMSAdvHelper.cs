/*
 * Sends SMS messages through an HTTP gateway URL, filling the message text and the mobile number
 * from header and footer value dictionaries. Both public SMSProcess overloads turn their input
 * into string-keyed dictionaries and call SMSProcessForDB. That method loads the menu item's SMS
 * rules from the database and hands them to SendSMSForDB, which resolves the number, checks an
 * optional numeric condition, expands the message template, fetches the URI template by id and
 * calls it through SendSMSUsingUrl. A template variable is written as a marker ("@##@" for header,
 * "@#@#" for footer), a name, an optional ";places" suffix and "$$", and AdvGetPropertyValue
 * resolves it. A file-based path (SMSUri.txt, SMSConfiguration.xml, SendSMS, IsCondtionalMsg)
 * reads similar rules from XML attributes.
 */
namespace GarlaRex.UserReports
{
    using GarlaRex.Rules;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Xml.Linq;

    /// <summary>
    /// SMSAdvHelper class having helper methods for the advance sms data.
    /// </summary>
    public class SMSAdvHelper
    {
        /// <summary>
        /// To declare the d ch class.
        /// </summary>
        private DataConnHelper dch;

        /// <summary>
        /// To declare the MSG h class.
        /// </summary>
        private MSGHelper msh;

        /// <summary>
        /// Initializes a new instance of the <see cref="SMSAdvHelper"/> class.
        /// </summary>
        public SMSAdvHelper()
        {
            // The database helper serves the two GetResultFromDataBase lookups (menu SMS rules and
            // URI templates), and the message helper shows every error and information message
            // this class reports.
            this.dch = new DataConnHelper();
            this.msh = new MSGHelper();
        }

        /// <summary>
        /// sms process.
        /// </summary>
        /// <param name="fmData">fm data.</param>
        /// <param name="reportDataSource">report data source.</param>
        /// <param name="footerDict">foot dict</param>
        public void SMSProcess(LandevelMenuItemData fmData, List<DynamicReportDataObject> reportDataSource, Dictionary<string, object> footerDict)
        {
            try
            {
                // A null or empty list sends nothing. Each row is handled independently, with its
                // own dictionary as header data and the same footerDict shared by all rows.
                if (reportDataSource != null && reportDataSource.Count > 0)
                {
                    foreach (DynamicReportDataObject dRow in reportDataSource)
                    {                        
                        // SMSProcessForDB catches its own exceptions, so a failing row shows a
                        // message and the loop still goes on to the next row.
                        this.SMSProcessForDB(fmData, dRow._MyDict, footerDict);
                    }
                }
            }
            catch (Exception ex)
            {
                this.msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// sms process.
        /// </summary>
        /// <param name="fmData">fm data.</param>
        /// <param name="configData">config data.</param>
        public void SMSProcess(LandevelMenuItemData fmData, FTransFeaturesData configData)
        {
            try
            {
                // Without header data nothing is sent and no message is shown.
                if (configData._headerData != null)
                {
                    Dictionary<string, object> mydict = this.GettingTransctionsSMSProcessDict(fmData, configData);

                    if (mydict != null && mydict.Count > 0)
                    {
                        // The one flattened dictionary is passed as both header and footer, so
                        // "@##@" and "@#@#" variables in the templates both resolve against the
                        // header fields.
                        this.SMSProcessForDB(fmData, mydict, mydict);
                    }
                }
            }
            catch (Exception ex)
            {
                this.msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Gen`etiing the Transctions SMS process dictionary.
        /// </summary>
        /// <param name="fmData">fm data.</param>
        /// <param name="configData">config data.</param>
        /// <returns>returning the Transctions SMS process dictionary.</returns>
        private Dictionary<string, object> GettingTransctionsSMSProcessDict(LandevelMenuItemData fmData, FTransFeaturesData configData)
        {
            // Returns null when there is no header data; the only caller checks for null and for
            // an empty result before sending.
            if (configData._headerData != null)
            {
                var testDict = configData._headerData._MyDict;

                Dictionary<string, object> newDict = new Dictionary<string, object>();
                // Each header entry becomes exactly one string value under the same key. Because
                // the source is a dictionary, the keys are unique and Add cannot meet a duplicate.
                for (int i = 0; i < testDict.Count; i++)
                {
                    // A null column or a null TValue still produces an entry, holding the empty
                    // string, so a template lookup of that key yields empty text rather than a
                    // missing key.
                    object testValue = string.Empty;
                    var keyValuePair = testDict.ElementAt(i);
                    var columnDetails = keyValuePair.Value;
                    if (columnDetails != null && columnDetails.TValue != null)
                    {
                        // Master-data values are shown by their Name rather than by the object
                        // itself.
                        if (columnDetails.TValue is CommonMstData)
                        {
                            var mstData = columnDetails.TValue as CommonMstData;
                            testValue = mstData.Name;
                        }
                        else if (columnDetails.DataType == LandevelEnums.FDataTypes.Date.ToString())
                        {
                            // Date columns are reparsed from their text and written as two-digit
                            // day, two-digit month and four-digit year, separated by hyphens.
                            // Because every value here ends up a string, AdvGetPropertyValue never
                            // applies decimal formatting to values from this path.
                            testValue = Convert.ToDateTime(columnDetails.TValue.ToString()).ToString("dd-MM-yyyy");
                        }
                        else
                        {
                            testValue = columnDetails.TValue.ToString();
                        }
                    }

                    newDict.Add(keyValuePair.Key, testValue);
                }

                return newDict;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the sms file wise configuration
        /// </summary>
        /// <param name="smsUri">OUT, returns back to the sender, sms UURI</param>
        /// <returns>Returns the SMS configuration file Xelemant</returns>
        private XElement GetSMSFileWiseConfiguration(out string smsUri)
        {
            // The URI comes from the first line of SMSUri.txt. When it is missing or empty, the
            // XML file is not read, no message is shown and null is returned.
            smsUri = this.GetSMSUri();
            if (!string.IsNullOrEmpty(smsUri))
            {
                XElement rootElement = this.GetSMSConfigurationXElement("SMSConfiguration.xml");

                if (rootElement != null)
                {
                    return rootElement;
                }

                // This message appears only when a URI was found but SMSConfiguration.xml is
                // missing from the application folder.
                this.msh.MessageBox(LandevelEnums.MessageType.Information, "There is no SMS Configuration file.");
            }

            return null;
        }

        /// <summary>
        /// Gets the SMS configuration X element.
        /// </summary>
        /// <param name="fileName">File Name</param>
        /// <returns>Returns the SMS configuration xelement data.</returns>
        private XElement GetSMSConfigurationXElement(string fileName)
        {
            string startupPathString = AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory ends with a directory separator, so plain concatenation gives a path
            // inside the application folder.
            string xmlFile = startupPathString + fileName;
            if (File.Exists(xmlFile))
            {
                // A malformed XML file makes Load throw, and the exception goes to the caller.
                return XElement.Load(xmlFile);
            }

            return null;
        }

        /// <summary>
        /// Gets the Url from the SMSUri.txt file
        /// </summary>
        /// <returns>Returns the Sms Url.</returns>
        private string GetSMSUri()
        {
            string smsUri = string.Empty;
            string startupPathString = AppDomain.CurrentDomain.BaseDirectory;
            string uriFile = startupPathString + "SMSUri.txt";
            if (File.Exists(uriFile))
            {
                StreamReader sr = new StreamReader(uriFile);
                // Only the first line is used. ReadLine gives null for an empty file, and the
                // caller's IsNullOrEmpty check treats that the same as a missing file.
                smsUri = sr.ReadLine();
            }

            return smsUri;
        }

        /// <summary>
        /// Sends the sms based upon the configuration.
        /// </summary>
        /// <param name="smsUri">Sms Uri</param>
        /// <param name="smsConfigurationXEle">SMS configuration Xelemant</param>
        /// <param name="fmData">LandevelMenuItemData</param>
        /// <param name="headerDict">header dict.</param>
        /// <param name="footerDict">foot dict.</param>
        private void SendSMS(string smsUri, XElement smsConfigurationXEle, LandevelMenuItemData fmData, Dictionary<string, object> headerDict, Dictionary<string, object> footerDict)
        {
            // Each root child must carry a numeric MenuItemId attribute. Only children matching
            // the current menu item are processed, and every recipient element under a matching
            // child may send its own message.
            foreach (XElement menuItemIdXEle in smsConfigurationXEle.Elements())
            {
                if (Convert.ToInt32(menuItemIdXEle.Attribute("MenuItemId").Value).Equals(fmData.MenuItemId))
                {
                    foreach (XElement smsNoXEle in menuItemIdXEle.Elements())
                    {
                        // A recipient sends by default; only Condition="1" makes the numeric rule
                        // in IsCondtionalMsg decide.
                        bool isAdvMsgSMS = true;
                        if (smsNoXEle.Attribute("Condition") != null && smsNoXEle.Attribute("Condition").Value.Equals("1"))
                        {
                            isAdvMsgSMS = this.IsCondtionalMsg(smsNoXEle, headerDict, footerDict);
                        }

                        if (isAdvMsgSMS)
                        {
                            string mobileNo = string.Empty;
                            // Type "Constant" uses Value as the number itself. Any other type
                            // looks Value up in the header dictionary with 0 decimal places, so
                            // the number is taken as the raw ToString of the stored value.
                            if (smsNoXEle.Attribute("Type").Value == "Constant")
                            {
                                mobileNo = smsNoXEle.Attribute("Value").Value;
                            }
                            else
                            {
                                mobileNo = this.AdvGetPropertyValue(headerDict, smsNoXEle.Attribute("Value").Value, 0);
                            }

                            string msg = string.Empty;
                            // Message parts are joined in document order, each preceded by a
                            // space. Parts whose Type is neither Constant nor Variable add
                            // nothing.
                            foreach (XElement msgXEle in smsNoXEle.Elements())
                            {
                                if (msgXEle.Attribute("Type").Value == "Constant")
                                {
                                    msg = msg + " " + msgXEle.Attribute("Value").Value;
                                }
                                else if (msgXEle.Attribute("Type").Value == "Variable")
                                {
                                    string value = msgXEle.Attribute("Value").Value;
                                    string newValue = string.Empty;
                                    int noofDecimalpl = 0;
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        // For example, "Amount;3" gives name Amount with 3 places,
                                        // and plain "Amount" gives 2 places. "Amount;x" fails
                                        // TryParse and leaves 0 places, so the value is printed
                                        // unformatted.
                                        var splitArray = value.Split(';');
                                        if (splitArray != null && splitArray.Count() > 1)
                                        {
                                            newValue = splitArray[0];
                                            bool returnResult = int.TryParse(splitArray[1], out noofDecimalpl);
                                        }
                                        else
                                        {
                                            newValue = value;
                                            noofDecimalpl = 2;
                                        }
                                    }

                                    // Tab picks the dictionary: Header or Summary (footer). If the
                                    // chosen dictionary is null, or the Tab is any other value,
                                    // the part adds nothing, not even a space.
                                    if (msgXEle.Attribute("Tab").Value == "Header")
                                    {
                                        if (headerDict != null)
                                        {
                                            string msgVariable = this.AdvGetPropertyValue(headerDict, newValue, noofDecimalpl);
                                            msg = msg + " " + msgVariable;
                                        }
                                    }
                                    else if (msgXEle.Attribute("Tab").Value == "Summary")
                                    {
                                        if (footerDict != null)
                                        {
                                            string msgVariable = this.AdvGetPropertyValue(footerDict, newValue, noofDecimalpl);
                                            msg = msg + " " + msgVariable;
                                        }
                                    }
                                }
                            }

                            // Trimming removes the leading space added before the first part.
                            msg = msg.Trim();

                            string newUri = smsUri;
                            // Placeholder tokens in the URI template are replaced with
                            // percent-escaped values. For example, the message "Bill 250" is
                            // inserted as "Bill%20250".
                            newUri = newUri.Replace("xxxfusilmsgxxx", Uri.EscapeDataString(msg));
                            newUri = newUri.Replace("xxxfusilmobilexxx", Uri.EscapeDataString(mobileNo));

                            // The empty-number check comes after the message is built, so a rule
                            // whose number resolves to empty only shows an information message.
                            if (!string.IsNullOrEmpty(mobileNo))
                            {
                                this.SendSMSUsingUrl(newUri);
                            }
                            else
                            {
                                this.msh.MessageBox(LandevelEnums.MessageType.Information, "Message not sent, because mobile no is empty.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// method to check what adv message should be sent conditionally
        /// </summary>
        /// <param name="mobileXele">mobile xml element</param>
        /// <param name="headerDict">header dictionary</param>
        /// <param name="footerDict">foot dictionary</param>
        /// <returns>returning the boolean response if we need to send.</returns>
        private bool IsCondtionalMsg(XElement mobileXele, Dictionary<string, object> headerDict, Dictionary<string, object> footerDict)
        {
            string conditionValue = string.Empty;
            string conditionOperator = string.Empty;
            string conditionConstantValue = string.Empty;

            // The left operand is either the literal ConditionValue (for ConditionType "Constant")
            // or a dictionary lookup chosen by ConditionTab, using the same "name;places"
            // convention as message variables.
            if (mobileXele.Attribute("ConditionType") != null && mobileXele.Attribute("ConditionType").Value.Equals("Constant"))
            {
                if (mobileXele.Attribute("ConditionValue") != null)
                    conditionValue = mobileXele.Attribute("ConditionValue").Value;
            }
            else
            {
                // When ConditionType is not Constant and ConditionTab is absent, the left operand
                // stays empty and the method returns false.
                if (mobileXele.Attribute("ConditionTab") != null)
                {
                    // ConditionValue is read here without a null check, so it has to be present
                    // whenever ConditionTab is given.
                    var value = mobileXele.Attribute("ConditionValue").Value;
                    string newValue = string.Empty;
                    int noofDecimalpl = 0;
                    if (!string.IsNullOrEmpty(value))
                    {
                        var splitArray = value.Split(';');
                        if (splitArray != null && splitArray.Count() > 1)
                        {
                            newValue = splitArray[0];
                            bool returnResult = int.TryParse(splitArray[1], out noofDecimalpl);
                        }
                        else
                        {
                            newValue = value;
                            noofDecimalpl = 2;
                        }
                    }

                    if (mobileXele.Attribute("ConditionTab").Value == "Header")
                    {
                        if (headerDict != null)
                            conditionValue = this.AdvGetPropertyValue(headerDict, newValue, noofDecimalpl);
                    }
                    else if (mobileXele.Attribute("ConditionTab").Value == "Summary")
                    {
                        if (footerDict != null)
                            conditionValue = this.AdvGetPropertyValue(footerDict, newValue, noofDecimalpl);
                    }
                }
            }

            if (mobileXele.Attribute("ConditionOperator") != null)
                conditionOperator = mobileXele.Attribute("ConditionOperator").Value;

            if (mobileXele.Attribute("ConditionConstantValue") != null)
                conditionConstantValue = mobileXele.Attribute("ConditionConstantValue").Value;

            // If any of the three parts is empty, the method returns false, so an incomplete
            // condition suppresses the message instead of sending it.
            if (!string.IsNullOrEmpty(conditionValue) &&
                !string.IsNullOrEmpty(conditionOperator) &&
                !string.IsNullOrEmpty(conditionConstantValue))
            {
                return this.IsValidCondition(conditionValue, conditionOperator, conditionConstantValue);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// public method to Send the Sms process for DB
        /// </summary>
        /// <param name="fmData">LandevelMenuItemData </param>
        /// <param name="headerDict">header dictionary</param>
        /// <param name="footerDict">Dictionary</param>
        public void SMSProcessForDB(LandevelMenuItemData fmData, Dictionary<string, object> headerDict, Dictionary<string, object> footerDict)
        {
            try
            {
                // The request sent to the stored procedure has the form <smsData MenuItemId="n"/>,
                // with TransType SMS.
                XElement smsXaElement = new XElement("smsData", new XAttribute("MenuItemId", fmData.MenuItemId));

                string smsResult = this.dch.GetResultFromDataBase(LandevelEnums.SPName.GetMenuItemData.ToString(), smsXaElement, LandevelEnums.TransType.SMS.ToString());

                if (!string.IsNullOrEmpty(smsResult))
                {
                    XElement smsResutelement = XElement.Parse(smsResult);

                    // The result's menu entries sit two levels below the root, so grandchildren
                    // are scanned. Every entry matching the menu item may send a message.
                    foreach (XElement menuData in smsResutelement.Elements().Elements())
                    {
                        if (menuData.Attribute("MenuItemId") != null)
                        {
                            if (Convert.ToInt32(menuData.Attribute("MenuItemId").Value).Equals(fmData.MenuItemId))
                            {
                                if (menuData.Attribute("SMSURI") != null)
                                {
                                    // The SMSURI attribute holds an id, not the URI itself.
                                    // SendSMSForDB passes it to SMSURI() to fetch the actual
                                    // template.
                                    string smsUri = menuData.Attribute("SMSURI").Value;
                                    // SMSMobileData carries the MobileNo, Message,
                                    // IsConditionBase, Condition1, Condition2 and Operator
                                    // attributes that SendSMSForDB reads.
                                    XElement smsConfigurationXEle = menuData.Element("SMSMobileData");
                                    if (smsConfigurationXEle != null)
                                    {
                                        this.SendSMSForDB(smsUri, smsConfigurationXEle, fmData, headerDict, footerDict);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception smsException)
            {
                // Database, XML parsing and condition failures all end up here as an error
                // message, so callers never see the exception.
                this.msh.MessageBox(LandevelEnums.MessageType.Error, smsException.Message);
            }
        }

        /// <summary>
        /// Public method to get the SMS URI.
        /// </summary>
        /// <param name="smsuriId">SMS uri id.</param>
        /// <returns>Returning the string of sms data.</returns>
        public string SMSURI(string smsuriId)
        {
            string smsData = string.Empty;
            // The request sent to the stored procedure has the form <smsData SMSURI="id"/>, with
            // TransType GetSMSURI.
            XElement smsXaElement = new XElement(
                                        "smsData",
                                        new XAttribute("SMSURI", smsuriId));

            string smsResult = this.dch.GetResultFromDataBase(LandevelEnums.SPName.GetMenuItemData.ToString(), smsXaElement, LandevelEnums.TransType.GetSMSURI.ToString());

            if (!string.IsNullOrEmpty(smsResult))
            {
                XElement smsResutelement = XElement.Parse(smsResult);

                // Every child of the result root must have an SMSURI attribute. When several are
                // returned, the last one wins, and with no rows the result stays the empty string.
                foreach (XElement menuData in smsResutelement.Elements())
                {
                    smsData = menuData.Attribute("SMSURI").Value;
                }
            }

            return smsData;
        }

        /// <summary>
        /// Public method to Send sms For data base.
        /// </summary>
        /// <param name="smsUriId">sms URI id</param>
        /// <param name="smsConfigurationXEle">sms Configuration XElement</param>
        /// <param name="fmData">fm data</param>
        /// <param name="headerDict">header dictionary</param>
        /// <param name="footerDict">foot dictionary</param>
        public void SendSMSForDB(string smsUriId, XElement smsConfigurationXEle, LandevelMenuItemData fmData, Dictionary<string, object> headerDict, Dictionary<string, object> footerDict)
        {
            string mobileNo = string.Empty;
            // MobileNo may be a literal number or a template. For example, "@##@Phone$$" resolves
            // to the header value stored under Phone.
            if (smsConfigurationXEle.Attribute("MobileNo") != null)
            {
                mobileNo = this.GetTheVariablevalue(smsConfigurationXEle.Attribute("MobileNo").Value, headerDict, footerDict);
            }

            // With no resolvable number, the user is asked to enter one. No condition is checked
            // and no URI is fetched.
            if (!string.IsNullOrEmpty(mobileNo))
            {
                bool isAdvMsgsms = true;
                // Only IsConditionBase="1" makes the condition decide; otherwise the message is
                // always sent.
                if (smsConfigurationXEle.Attribute("IsConditionBase") != null && smsConfigurationXEle.Attribute("IsConditionBase").Value.Equals("1"))
                {
                    isAdvMsgsms = this.IsCondtionalMsgForDB(smsConfigurationXEle, headerDict, footerDict);
                }

                if (isAdvMsgsms)
                {
                    string landevelMsg = string.Empty;
                    if (smsConfigurationXEle.Attribute("Message") != null)
                    {
                        // The Message attribute is a possibly multi-line template. Each line is
                        // expanded and ended with CRLF.
                        landevelMsg = this.ReadTheTextFilestring(smsConfigurationXEle.Attribute("Message").Value, headerDict, footerDict);
                    }

                    // Trimming removes the trailing CRLF that ReadTheTextFilestring adds after the
                    // last line.
                    landevelMsg = landevelMsg.Trim();

                    // The URI template is fetched from the database again for every message sent.
                    string newUri = this.SMSURI(smsUriId);
                    newUri = newUri.Replace("xxxfusilmsgxxx", Uri.EscapeDataString(landevelMsg));
                    newUri = newUri.Replace("xxxfusilmobilexxx", Uri.EscapeDataString(mobileNo));

                    if (!string.IsNullOrEmpty(mobileNo))
                    {
                        this.SendSMSUsingUrl(newUri);
                    }
                    else
                    {
                        this.msh.MessageBox(LandevelEnums.MessageType.Information, "Message not sent, because mobile no is empty.");
                    }
                }
            }
            else
            {
                this.msh.MessageBox(LandevelEnums.MessageType.Information, "Please Enter the Mobile.");
            }
        }

        /// <summary>
        /// Public method to read the text file string
        /// </summary>
        /// <param name="str">string variable.</param>
        /// <param name="headerDict">header dictionary</param>
        /// <param name="footerDict">footer dictionary</param>
        /// <returns>Returning string from read tyhe text file.</returns>
        public string ReadTheTextFilestring(string str, Dictionary<string, object> headerDict, Dictionary<string, object> footerDict)
        {
            // Despite its name, this expands the template text passed in, not a file. It handles
            // the input one line at a time.
            StringReader reader = new StringReader(str);
            string msgconstant = string.Empty;
            using (reader)
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Header markers are handled before footer markers.
                    // ReplaceTheGivenVaraibleData recurses until no marker of either kind is left,
                    // so the second check mostly matters for lines with footer markers only.
                    if (line.Contains("@##@"))
                    {
                        line = this.ReplaceTheGivenVaraibleData("@##@", line, headerDict, footerDict);
                    }

                    if (line.Contains("@#@#"))
                    {
                        line = this.ReplaceTheGivenVaraibleData("@#@#", line, headerDict, footerDict);
                    }

                    // Every line, the last included, ends with CRLF. For example, "Bill
                    // @##@BillNo$$" with BillNo "B17" becomes "Bill B17\r\n".
                    msgconstant = msgconstant + line + "\r\n";
                }
            }

            reader.Close();

            return msgconstant;
        }

        /// <summary>
        /// Gets the thevariable value in the string
        /// </summary>
        /// <param name="str">string variable.</param>
        /// <param name="headerDict">header data dictionary</param>
        /// <param name="footerDict">footer data dictionary</param>
        /// <returns>returning the string variable data</returns>
        public string GetTheVariablevalue(string str, Dictionary<string, object> headerDict, Dictionary<string, object> footerDict)
        {
            // Works like the template expansion but on a single value and without adding a line
            // ending. A value with no marker, such as a literal number, comes back unchanged.
            if (str.Contains("@##@"))
            {
                str = this.ReplaceTheGivenVaraibleData("@##@", str, headerDict, footerDict);
            }

            if (str.Contains("@#@#"))
            {
                str = this.ReplaceTheGivenVaraibleData("@#@#", str, headerDict, footerDict);
            }

            return str;
        }

        /// <summary>
        /// Condition method for verifiying it sms message.
        /// </summary>
        /// <param name="smsConfigurationXEle">sms Configuration XElement</param>
        /// <param name="headerDict">header dictionary</param>
        /// <param name="footerDict">footer dictionary</param>
        /// <returns>Returning true or false if the sms message is sent.</returns>
        public bool IsCondtionalMsgForDB(XElement smsConfigurationXEle, Dictionary<string, object> headerDict, Dictionary<string, object> footerDict)
        {
            string conditionValue = string.Empty;
            string conditionOperator = string.Empty;
            string conditionConstantValue = string.Empty;

            // Condition1 and Condition2 may be literals or templates. For example, Condition1
            // "@#@#NetAmount;0$$", Operator ">" and Condition2 "1000" send only when the footer
            // NetAmount parses above 1000.
            if (smsConfigurationXEle.Attribute("Condition1") != null)
            {
                conditionValue = this.GetTheVariablevalue(smsConfigurationXEle.Attribute("Condition1").Value, headerDict, footerDict);
            }

            if (smsConfigurationXEle.Attribute("Condition2") != null)
            {
                conditionConstantValue = this.GetTheVariablevalue(smsConfigurationXEle.Attribute("Condition2").Value, headerDict, footerDict);
            }

            if (smsConfigurationXEle.Attribute("Operator") != null)
            {
                conditionOperator = smsConfigurationXEle.Attribute("Operator").Value;
            }

            if (!string.IsNullOrEmpty(conditionValue) &&
                !string.IsNullOrEmpty(conditionOperator) &&
                !string.IsNullOrEmpty(conditionConstantValue))
            {
                return this.IsValidCondition(conditionValue, conditionOperator, conditionConstantValue);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the variable marked by the given indicator in the line with its value.
        /// </summary>
        /// <param name="str">Variable indicator</param>
        /// <param name="line">Line of text</param>
        /// <param name="headerDict">header dictionary</param>
        /// <param name="footerDict">footer dictionary</param>
        /// <returns>Returns the line with the variables replaced</returns>
        public string ReplaceTheGivenVaraibleData(string str, string line, Dictionary<string, object> headerDict, Dictionary<string, object> footerDict)
        {
            string textLine = string.Empty;
            try
            {
                // The name is the text after the first occurrence of the marker, up to the next
                // "$$". For example, "Amt @#@#Total;3$$ due" gives "Total;3". With no "$$" after
                // the marker, Remove gets -1 and throws, so the catch shows the error and an empty
                // string is returned.
                string vname = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));

                string newValue = string.Empty;
                int noofDecimalpl = 0;
                if (!string.IsNullOrEmpty(vname))
                {
                    // The name is split the same way as in SendSMS: a ";n" suffix sets n places,
                    // no suffix gives 2 places, and a suffix that does not parse gives 0 places.
                    var splitArray = vname.Split(';');
                    if (splitArray != null && splitArray.Count() > 1)
                    {
                        newValue = splitArray[0];
                        bool returnResult = int.TryParse(splitArray[1], out noofDecimalpl);
                    }
                    else
                    {
                        newValue = vname;
                        noofDecimalpl = 2;
                    }
                }

                string finalVariable = string.Empty;
                // The marker chooses the dictionary: "@##@" reads header values and "@#@#" reads
                // footer values.
                if (str.Contains("@##@"))
                {
                    finalVariable = this.AdvGetPropertyValue(headerDict, newValue, noofDecimalpl);
                }

                if (str.Contains("@#@#"))
                {
                    finalVariable = this.AdvGetPropertyValue(footerDict, newValue, noofDecimalpl);
                }

                // Replace substitutes every occurrence of the same full token in the line, not
                // just the first one.
                textLine = line.Replace(str + vname + "$$", finalVariable);

                // Each recursive call resolves the next remaining token, whichever kind it is,
                // until the line has no markers left.
                if (textLine.Contains("@##@"))
                {
                    textLine = this.ReplaceTheGivenVaraibleData("@##@", textLine, headerDict, footerDict);
                }

                if (textLine.Contains("@#@#"))
                {
                    textLine = this.ReplaceTheGivenVaraibleData("@#@#", textLine, headerDict, footerDict);
                }
            }
            catch (Exception e)
            {
                this.msh.MessageBox(LandevelEnums.MessageType.Error, e.Message);
            }

            // On any exception, the empty string is returned instead of the partly expanded line.
            return textLine;
        }

        /// <summary>
        /// Check for valid condion.
        /// </summary>
        /// <param name="conditionValue">condition Value</param>
        /// <param name="conditionOperator">condition Operator</param>
        /// <param name="conditionConstantValue">condition constant value</param>
        /// <returns>Returning true or false for valid Condition</returns>
        private bool IsValidCondition(string conditionValue, string conditionOperator, string conditionConstantValue)
        {
            decimal value1;
            // Both operands must parse as decimals under the current culture; otherwise the
            // condition is false.
            bool firstDecimalResult = decimal.TryParse(conditionValue, out value1);
            decimal value2;
            bool secondDecimalResult = decimal.TryParse(conditionConstantValue, out value2);

            if (firstDecimalResult && secondDecimalResult)
            {
                // Only the five listed operators are recognised. Any other operator, such as "!=",
                // yields false. For example, "1500.00" ">" "1000" parses as 1500 > 1000 and
                // returns true.
                switch (conditionOperator)
                {
                    case ">": if (value1 > value2)
                            return true;
                        break;
                    case ">=": if (value1 >= value2)
                            return true;
                        break;
                    case "<": if (value1 < value2)
                            return true;
                        break;
                    case "<=": if (value1 <= value2)
                            return true;
                        break;
                    case "==": if (value1 == value2)
                            return true;
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the property value
        /// </summary>
        /// <param name="_Dict">dictionary</param>
        /// <param name="pname">property name</param>        
        /// <param name="noofDecimalPlaces">no of decimal places</param>
        /// <returns>Returns the value</returns>
        private string AdvGetPropertyValue(Dictionary<string, object> _Dict, string pname, int noofDecimalPlaces)
        {
            string pValue = string.Empty;

            // A missing key leaves tValue null after TryGetValue, so the method returns the empty
            // string. A null dictionary, by contrast, throws to the caller.
            object tValue = "";
            _Dict.TryGetValue(pname, out tValue);
            if (tValue != null)
            {
                string typeString = string.Empty;
                Type type = tValue.GetType();
                if (type != null)
                    typeString = type.Name;

                // Only boxed decimal values with a positive number of places are reformatted.
                // Strings, integers, doubles and other types fall through to ToString unchanged.
                if (noofDecimalPlaces > 0 && typeString.ToLower().Equals("decimal"))
                {
                    decimal convValue = Convert.ToDecimal(tValue.ToString());
                    // The format string comes from the user's numeric preference for the given
                    // number of places, so the separators and grouping follow that setting.
                    string numberFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(noofDecimalPlaces);
                    pValue = convValue.ToString(numberFormat);
                }
                else
                {
                    pValue = tValue.ToString();
                }
            }

            return pValue;
        }

        /// <summary>
        /// Sends the sms using web request
        /// </summary>
        /// <param name="smsUri">Sms Uri</param>
        /// <returns>Returns true if message is sent</returns>
        public bool SendSMSUsingUrl(string smsUri)
        {
            try
            {
                var result = string.Empty;

                HttpWebRequest req = null;

                // The expanded URI is requested with the default GET method, and the response body
                // is read and then discarded.
                req = (HttpWebRequest)WebRequest.Create(smsUri);

                HttpWebResponse resp = null;
                resp = (HttpWebResponse)req.GetResponse();
                StreamReader sr = new StreamReader(resp.GetResponseStream());
                result = sr.ReadToEnd();
                sr.Close();
                resp.Close();
                // True means only that the request completed without an exception. The response
                // text is not examined.
                return true;
            }
            catch (Exception smsException)
            {
                // Network failures and HTTP error statuses (GetResponse throws WebException for
                // those) are shown to the user, and the method returns false.
                this.msh.MessageBox(LandevelEnums.MessageType.Error, smsException.Message);
            }

            return false;
        }
    }
}
