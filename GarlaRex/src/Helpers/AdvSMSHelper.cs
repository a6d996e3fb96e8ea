/*
 * Sends SMS messages through an HTTP gateway for a menu item, using data from the current
 * transaction header. AdvSMSProcess asks the database for SMS configuration rows matching the menu
 * item id. For each matching row it resolves the mobile number and message template, replacing
 * "@##@Field$$" markers with header values formatted by column data type. An optional numeric
 * condition can block the send. The gateway URL template, looked up by id, gets the URL-encoded
 * message and number placed in fixed placeholders before the request is made. A file-driven
 * variant (GetSMSConfigurationXElement, GetSMSUri, SendSMS) performs the same substitution from an
 * XML configuration instead.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using GarlaRex.Rules;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;

namespace GarlaRex.Helpers
{
    public class AdvSMSHelper
    {
        /// <summary>
        /// Runs the stored-procedure lookups for SMS configuration and gateway URL templates.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// Reports errors and information to the user as message boxes.
        /// </summary>
        MSGHelper msh;
        public AdvSMSHelper()
        {
            dch = new DataConnHelper();
            msh = new MSGHelper();
        }

        /// <summary>
        /// Joins the name directly to the application base directory, so the name must not start
        /// with a separator. Returns null when the file is missing, so callers must check for null.
        /// Malformed XML makes XElement.Load throw.
        /// </summary>
        private XElement GetSMSConfigurationXElement(string fileName)
        {
            string sPath = AppDomain.CurrentDomain.BaseDirectory;
            string strFilePath = sPath + fileName;

            if (System.IO.File.Exists(strFilePath))
            {
                return XElement.Load(strFilePath);
            }
            else
                return null;
        }

        /// <summary>
        /// Public entry point. Any exception from the database path is shown as an error box, so
        /// the caller never receives one from here.
        /// </summary>
        public void AdvSMSProcess(LandevelMenuItemData fmData, FTransFeaturesData configData)
        {
            try
            {
                AdvSMSProcessForDB(fmData, configData);
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Takes only the first line of SMSUri.txt as the gateway template. The result is empty
        /// when the file is absent, and null when the file exists but is empty.
        /// </summary>
        private string GetSMSUri()
        {
            string smsUri = string.Empty;
            string sPath = AppDomain.CurrentDomain.BaseDirectory;
            string strFilePath = sPath + "SMSUri.txt";
            if (File.Exists(strFilePath))
            {
                System.IO.StreamReader objReader = new System.IO.StreamReader(strFilePath);
                smsUri = objReader.ReadLine();


            }
            return smsUri;
        }

        /// <summary>
        /// Expects menu elements under the root, each with a numeric MenuItemId. Each child of a
        /// matching menu element is one recipient. Its Type and Value attributes give the mobile
        /// number, and its child elements are the message parts.
        /// </summary>
        private void SendSMS(string smsUri, XElement smsConfigurationXEle, LandevelMenuItemData fmData, FTransFeaturesData configData)
        {
            foreach (XElement menuItem in smsConfigurationXEle.Elements())
            {
                if (Convert.ToInt32(menuItem.Attribute("MenuItemId").Value).Equals(fmData.MenuItemId))
                {
                    foreach (XElement mobileXele in menuItem.Elements())
                    {
                        bool IsSend = true;
                        // Only Condition="1" makes the send depend on IsCondtionalMsg. Without it,
                        // the recipient always gets the message.
                        if (mobileXele.Attribute("Condition") != null && mobileXele.Attribute("Condition").Value.Equals("1"))
                        {
                            IsSend = IsCondtionalMsg(mobileXele, configData);
                        }
                        if (IsSend)
                        {
                            //Getting mobileno for configData Header
                            string mobileno = string.Empty;
                            // "Constant" uses Value as the literal number. Any other type treats
                            // Value as a header field name, read with 0 decimal places.
                            if (mobileXele.Attribute("Type").Value == "Constant")
                            {
                                mobileno = mobileXele.Attribute("Value").Value;
                            }
                            else
                            {
                                mobileno = AdvGetPropertyValue(mobileXele.Attribute("Value").Value, 0, configData);
                            }


                            //Building the message
                            string msgForConfigData = string.Empty;
                            // Each part is appended with a leading space, and the result is
                            // trimmed at the end. For example, parts "Bill" and a field value v
                            // give " Bill v", which becomes "Bill v".
                            foreach (XElement msgPart in mobileXele.Elements())
                            {
                                if (msgPart.Attribute("Type").Value == "Constant")
                                {
                                    msgForConfigData = msgForConfigData + " " + msgPart.Attribute("Value").Value;
                                }
                                else if (msgPart.Attribute("Type").Value == "Variable")
                                {
                                    //for Configuratio Header
                                    string strPName = msgPart.Attribute("Value").Value;
                                    string pName = string.Empty;
                                    int pNoofDecimalPlaces = 0;
                                    if (!string.IsNullOrEmpty(strPName))
                                    {
                                        // "Name;N" gives the field name and N decimal places. A
                                        // bare "Name" defaults to 2 places. "Total;x" gives 0,
                                        // because a failed TryParse sets the out value to 0. An
                                        // empty value leaves the name empty.
                                        string[] arrPname = strPName.Split(';');
                                        if (arrPname != null && arrPname.Count() > 1)
                                        {
                                            pName = arrPname[0];
                                            bool b = int.TryParse(arrPname[1], out pNoofDecimalPlaces);
                                        }
                                        else
                                        {
                                            pName = strPName;
                                            pNoofDecimalPlaces = 2;
                                        }
                                    }
                                    // Header and Summary parts both read from the transaction
                                    // header. Parts with any other Tab add nothing.
                                    if (msgPart.Attribute("Tab").Value == "Header")
                                    {
                                        string fieldValue = AdvGetPropertyValue(pName, pNoofDecimalPlaces, configData);
                                        msgForConfigData = msgForConfigData + " " + fieldValue;

                                    }
                                    else if (msgPart.Attribute("Tab").Value == "Summary")
                                    {
                                        string fieldValue = AdvGetPropertyValue(pName, pNoofDecimalPlaces, configData);
                                        msgForConfigData = msgForConfigData + " " + fieldValue;
                                    }

                                }
                            }
                            msgForConfigData = msgForConfigData.Trim();
                            //replacing the smsGateway URL message and mobile
                            string smsUriString = smsUri;

                            // Each recipient starts from the untouched template, because smsUri
                            // itself is never reassigned. Replace substitutes every occurrence of
                            // the placeholder.
                            smsUriString = smsUriString.Replace("xxxfusilmsgxxx", Uri.EscapeDataString(msgForConfigData));
                            // Uri.EscapeDataString throws on null, hence the fallback to an empty
                            // string.
                            smsUriString = smsUriString.Replace("xxxfusilmobilexxx", Uri.EscapeDataString(mobileno ?? string.Empty));

                            //sending the message
                            if (!string.IsNullOrEmpty(mobileno))
                            {
                                SendSMSUsingUrl(smsUriString);
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Message not sent, because mobile no is empty.");
                            }

                        }


                    }

                }
            }
        }

        /// <summary>
        /// The left operand comes from ConditionValue. It is used literally when ConditionType is
        /// "Constant", and otherwise read as a "Name;N" header field when ConditionTab is present.
        /// Any empty operand or operator returns false, so a misconfigured condition suppresses the
        /// message.
        /// </summary>
        private bool IsCondtionalMsg(XElement mobileXele, FTransFeaturesData configData)
        {
            string conditionValue = string.Empty;
            string conditionOperator = string.Empty;
            string conditionConstantValue = string.Empty;
            if (mobileXele.Attribute("ConditionType") != null && mobileXele.Attribute("ConditionType").Value.Equals("Constant"))
            {
                if (mobileXele.Attribute("ConditionValue") != null)
                    conditionValue = mobileXele.Attribute("ConditionValue").Value;
            }
            else
            {
                if (mobileXele.Attribute("ConditionTab") != null)
                {
                    string strPName = mobileXele.Attribute("ConditionValue").Value;
                    string pName = string.Empty;
                    int pNoofDecimalPlaces = 0;
                    if (!string.IsNullOrEmpty(strPName))
                    {
                        // Same "Name;N" split as for message parts: 2 places by default, and 0
                        // when N does not parse.
                        string[] arrPname = strPName.Split(';');
                        if (arrPname != null && arrPname.Count() > 1)
                        {
                            pName = arrPname[0];
                            bool b = int.TryParse(arrPname[1], out pNoofDecimalPlaces);
                        }
                        else
                        {
                            pName = strPName;
                            pNoofDecimalPlaces = 2;
                        }
                    }

                    // With a Tab other than Header or Summary, the value stays empty and the
                    // condition is false.
                    if (mobileXele.Attribute("ConditionTab").Value == "Header")
                    {
                        conditionValue = AdvGetPropertyValue(pName, pNoofDecimalPlaces, configData);
                    }
                    else if (mobileXele.Attribute("ConditionTab").Value == "Summary")
                    {
                        conditionValue = AdvGetPropertyValue(pName, pNoofDecimalPlaces, configData);
                    }
                }
            }

            if (mobileXele.Attribute("ConditionOperator") != null)
                conditionOperator = mobileXele.Attribute("ConditionOperator").Value;
            if (mobileXele.Attribute("ConditionConstantValue") != null)
                conditionConstantValue = mobileXele.Attribute("ConditionConstantValue").Value;

            if (!string.IsNullOrEmpty(conditionValue) && !string.IsNullOrEmpty(conditionOperator)
                && !string.IsNullOrEmpty(conditionConstantValue))
            {

                return IsValidCondition(conditionValue, conditionOperator, conditionConstantValue);
            }
            else
            {
                return false;
            }


        }

        /// <summary>
        /// Sends &lt;smsData MenuItemId=".."/&gt; to the stored procedure, using the transaction
        /// type that selects SMS configuration. Every matching row that has an SMSURI attribute and
        /// an SMSMobileData child triggers one send. Errors are shown here, so the outer catch in
        /// AdvSMSProcess is rarely reached.
        /// </summary>
        private void AdvSMSProcessForDB(LandevelMenuItemData fmData, FTransFeaturesData configData)
        {
            try
            {
                XElement tempxEle = new XElement("smsData", new XAttribute("MenuItemId", fmData.MenuItemId));
                string result = dch.GetResultFromDataBase(SPName.SP_FILL_LANDEVEL_GIVENMASTERS.ToString(), tempxEle,
                        TransType.GetSMSConfigDataforMenuItemIdUusingSPLandevel.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xResult = XElement.Parse(result);

                    // Rows are read two levels below the result root, not as its direct children.
                    foreach (XElement xEle in xResult.Elements().Elements())

                    {

                        if (xEle.Attribute("MenuItemId") != null)
                        {
                            // Rows returned for other menu items are skipped.
                            if (Convert.ToInt32(xEle.Attribute("MenuItemId").Value).Equals(fmData.MenuItemId))
                            {
                                if (xEle.Attribute("SMSURI") != null)
                                {
                                    string smsUriId = xEle.Attribute("SMSURI").Value;
                                    XElement rVallst1 = xEle.Element("SMSMobileData");
                                    if (rVallst1 != null)
                                    {
                                        AdvSendSMSForDB(smsUriId, rVallst1, fmData, configData);
                                    }
                                }

                            }
                        }

                    }
                }

            }
            catch (Exception ex1)
            {
                msh.MessageBox(MessageType.Error, ex1.Message);
            }
        }

        /// <summary>
        /// Looks up the gateway URL template by id. If several elements come back, the last one's
        /// SMSURI wins. An empty result gives an empty template, and a child without SMSURI throws.
        /// </summary>
        public string SMSURI(string smsuriId)
        {
            string smsUri = string.Empty;
            XElement xEle = new XElement("smsData", new XAttribute("SMSURI", smsuriId));
            string result = dch.GetResultFromDataBase(SPName.SP_FILL_LANDEVEL_GIVENMASTERS.ToString(), xEle,
                    TransType.SMSURIIDUusingSPLandevel.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xResult = XElement.Parse(result);

                foreach (XElement xEle1 in xResult.Elements())
                {
                    smsUri = xEle1.Attribute("SMSURI").Value;
                }
            }
            return smsUri;
        }

        /// <summary>
        /// The number is resolved first. When it resolves to empty, the else branch names the field
        /// the user must fill. Otherwise the condition is checked, the message is built from the
        /// Message attribute, and the URL template is fetched fresh for each call.
        /// </summary>
        private void AdvSendSMSForDB(string smsUriId, XElement smsConfigurationXEle, LandevelMenuItemData fmData, FTransFeaturesData configData)
        {
            string mobileedit = string.Empty;
            if (smsConfigurationXEle.Attribute("MobileNo") != null)
            {
                // MobileNo can be a literal or contain markers. For example, "@##@Mobile$$"
                // becomes the header's Mobile value, and an empty value routes to the prompt
                // below.
                mobileedit = AdvGetTheVariablevalue(smsConfigurationXEle.Attribute("MobileNo").Value, configData);
            }
            if (!string.IsNullOrEmpty(mobileedit))
            {
                bool IsSend = true;
                // IsConditionBase="1" opts into the Condition1/Operator/Condition2 check.
                if (smsConfigurationXEle.Attribute("IsConditionBase") != null && smsConfigurationXEle.Attribute("IsConditionBase").Value.Equals("1"))
                {
                    IsSend = AdvIsCondtionalMsgForDB(smsConfigurationXEle, configData);
                }
                if (IsSend)
                {
                    string file = string.Empty;
                    // Without a Message attribute, the message is empty but is still sent.
                    if (smsConfigurationXEle.Attribute("Message") != null)
                    {
                        file = AdvReadTheTextFilestring(smsConfigurationXEle.Attribute("Message").Value, configData);
                    }
                    // Removes the trailing CRLF that AdvReadTheTextFilestring adds after every
                    // line.
                    file = file.Trim();
                    string smsUri = SMSURI(smsUriId);

                    // The template carries fixed placeholders for the message and the mobile
                    // number. The values are URL-encoded before they are substituted.
                    smsUri = smsUri.Replace("xxxfusilmsgxxx", Uri.EscapeDataString(file));
                    smsUri = smsUri.Replace("xxxfusilmobilexxx", Uri.EscapeDataString(mobileedit));

                    if (!string.IsNullOrEmpty(mobileedit))
                    {                     
                        SendSMSUsingUrl(smsUri);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Message not sent, because mobile no is empty.");
                    }
                }

            }
            else
            {
                string smsUriIdentity = string.Empty;
                string mobileFieldName = string.Empty;
                // Recovers the field name between the marker and "$$" for the prompt. For example,
                // "@##@CustMobile$$" gives "CustMobile".
                string str = smsConfigurationXEle.Attribute("MobileNo").Value;
                if (str.Contains("@##@"))
                    smsUriIdentity = "@##@";
                else if (str.Contains("@#@#"))
                    smsUriIdentity = "@#@#";

                mobileFieldName = str.Substring(str.IndexOf(smsUriIdentity) + smsUriIdentity.Length).Remove(str.Substring(str.IndexOf(smsUriIdentity) + smsUriIdentity.Length).IndexOf("$$"));
                msh.MessageBox(MessageType.Information, "Please enter the MobileNo in '" + mobileFieldName + "' for SMS.");
            }

        }

        /// <summary>
        /// "@##@" markers become header values. "@#@#" markers are removed, because
        /// AdvReplaceTheGivenVaraibleData only fills a replacement for "@##@". Text without markers
        /// is returned unchanged.
        /// </summary>
        private string AdvGetTheVariablevalue(string str, FTransFeaturesData configData)
        {

            if (str.Contains("@##@"))
            {
                str = AdvReplaceTheGivenVaraibleData("@##@", str, configData);

            }
            if (str.Contains("@#@#"))
            {
                str = AdvReplaceTheGivenVaraibleData("@#@#", str, configData);

            }
            return str;
        }

        /// <summary>
        /// str is the marker and line is the text. Takes the name between the first marker and the
        /// next "$$", replaces that token, and recurses until no marker remains. A marker without a
        /// closing "$$" makes Remove throw. The box is shown and an empty string returns up through
        /// every level, blanking the whole text.
        /// </summary>
        private string AdvReplaceTheGivenVaraibleData(string str, string line, FTransFeaturesData configData)
        {
            string returnString = string.Empty;
            try
            {

                // For "Dear @##@Party$$, due @##@Amount;2$$", the first pass extracts "Party" and
                // the recursive pass extracts "Amount;2", which is formatted with 2 places.
                string strPName = line.Substring(line.IndexOf(str) + str.Length).Remove(line.Substring(line.IndexOf(str) + str.Length).IndexOf("$$"));
                string pName = string.Empty;
                int pNoofDecimalPlaces = 0;
                if (!string.IsNullOrEmpty(strPName))
                {
                    string[] arrPname = strPName.Split(';');
                    if (arrPname != null && arrPname.Count() > 1)
                    {
                        pName = arrPname[0];
                        bool b = int.TryParse(arrPname[1], out pNoofDecimalPlaces);
                    }
                    else
                    {
                        pName = strPName;
                        pNoofDecimalPlaces = 2;
                    }
                }
                string replaceStr = string.Empty;
                if (str.Contains("@##@"))
                {
                    replaceStr = AdvGetPropertyValue(pName, pNoofDecimalPlaces, configData);

                }
                // Replace covers every repeat of the same token in one pass. The recursion then
                // handles the remaining different fields.
                returnString = line.Replace(str + strPName + "$$", replaceStr);
                if(returnString.Contains(str))
                {
                    returnString = AdvReplaceTheGivenVaraibleData(str, returnString, configData);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return returnString;
        }

        /// <summary>
        /// Starts from the raw string value of the field. If a header column with exactly that name
        /// exists, the first such column's data type decides the formatting instead.
        /// </summary>
        private string AdvGetPropertyValue(string pname, int noofDecimalPlaces, FTransFeaturesData configData)
        {
            string returnString = configData._headerData.GetStringTValue(pname);
            TransColumnPropertiesData[] items = configData.HeaderColsList.Where(x => x.ColumnName.Equals(pname)).ToArray();
            if (items != null && items.Count() > 0)
            {

                returnString = AdvValueGettingProcess(items[0], pname, configData._headerData, noofDecimalPlaces);

                return returnString;
            }
            else
                return returnString;
        }

        /// <summary>
        /// Works on the template text passed in, line by line. Each line has its "@##@" markers
        /// resolved and gets "\r\n" appended, so multi-line templates keep CRLF breaks. "@#@#"
        /// markers are not handled here.
        /// </summary>
        private string AdvReadTheTextFilestring(string str, FTransFeaturesData configData)
        {
            StringReader reader = new StringReader(str);
            string returnString = string.Empty;
            using (reader)
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Contains("@##@"))
                    {
                        line = AdvReplaceTheGivenVaraibleData("@##@", line, configData);
                    }
                    returnString = returnString + line + "\r\n";
                }
            }
            reader.Close();
            return returnString;
        }

        /// <summary>
        /// Formats one header field by its column data type. Dates use two-digit day and month with
        /// a four-digit year, joined by hyphens. Combo types give the selected item's Name. Numeric
        /// types use the user's preferred format for the requested decimal places.
        /// </summary>
        private string AdvValueGettingProcess(TransColumnPropertiesData colData, string colName, FTransDynamicData headerData, int noofDecimalPlaces)
        {
            string propValue = string.Empty;
            switch (colData.DataType)
            {
                case "Date":

                    propValue = headerData.GetDateTimeTValue(colName).ToString("dd-MM-yyyy");


                    break;
                case "String":
                    propValue = headerData.GetStringTValue(colName);
                    break;
                case "ComboString":
                    propValue = headerData.GetCMDTValue(colName).Name;
                    break;
                case "Int":
                    propValue = headerData.GetIntTValue(colName).ToString();
                    break;
                case "Amount":
                case "Qty":
                case "Rate":
                case "Decimal":
                    // A new VoucherDataHelper supplies the format string for each value.
                    string format = new VoucherDataHelper().GetUserPreferedNumericFormatString(noofDecimalPlaces);
                    propValue = headerData.GetDecimalTValue(colName).ToString(format);
                    break;
                case "Combo":
                case "CustomCombo":
                    propValue = headerData.GetCMDTValue(colName).Name;
                    break;
                // CheckBox and unknown types return an empty string, which replaces the raw value
                // AdvGetPropertyValue started with.
                case "CheckBox":

                    break;

                default:


                    break;

            }
            return propValue;


        }

        public bool AdvIsCondtionalMsgForDB(XElement smsConfigurationXEle, FTransFeaturesData configData)
        {
            string condition1Value = string.Empty;
            string conditionOperator = string.Empty;
            string condition2Value = string.Empty;

            if (smsConfigurationXEle.Attribute("Condition1") != null)
            {
                condition1Value = AdvGetTheVariablevalue(smsConfigurationXEle.Attribute("Condition1").Value, configData);
            }

            if (smsConfigurationXEle.Attribute("Condition2") != null)
            {
                condition2Value = AdvGetTheVariablevalue(smsConfigurationXEle.Attribute("Condition2").Value, configData);
            }

            if (smsConfigurationXEle.Attribute("Operator") != null)
            {
                conditionOperator = smsConfigurationXEle.Attribute("Operator").Value;
            }

            if (!string.IsNullOrEmpty(condition1Value) && !string.IsNullOrEmpty(conditionOperator) && !string.IsNullOrEmpty(condition2Value))
            {

                return IsValidCondition(condition1Value, conditionOperator, condition2Value);
            }
            else
            {
                return false;
            }


        }

        /// <summary>
        /// Both sides must parse as decimals under the current culture, or the result is false.
        /// Only &gt;, &gt;=, &lt;, &lt;= and == are recognised, and any other operator gives false.
        /// For example, "12.50" with "&gt;=" and "10" is true, and "abc" with "&gt;" and "1" is
        /// false.
        /// </summary>
        private bool IsValidCondition(string conditionValue, string conditionOperator, string conditionConstantValue)
        {
            decimal convalue;
            bool isdecimalConValue1 = decimal.TryParse(conditionValue, out convalue);

            decimal convalue2;
            bool isdecimalConValue2 = decimal.TryParse(conditionConstantValue, out convalue2);

            if (isdecimalConValue1 && isdecimalConValue2)
            {
                switch (conditionOperator)
                {

                    case ">":
                        if (convalue > convalue2)
                            return true;
                        break;

                    case ">=":
                        if (convalue >= convalue2)
                            return true;
                        break;

                    case "<":
                        if (convalue < convalue2)
                            return true;
                        break;

                    case "<=":
                        if (convalue <= convalue2)
                            return true;
                        break;


                    case "==":
                        if (convalue == convalue2)
                            return true;
                        break;

                }

            }
            return false;
        }


        /// <summary>
        /// WebRequest.Create defaults to GET. The response body is read fully and discarded. Any
        /// exception, including WebException for error status codes, shows an error box and returns
        /// false.
        /// </summary>
        private bool SendSMSUsingUrl(string smsUri)
        {
            try
            {
                var httpWReq = (HttpWebRequest)WebRequest.Create(smsUri);
                var httpWRes = (HttpWebResponse)httpWReq.GetResponse();
                var streamReader = new System.IO.StreamReader(httpWRes.GetResponseStream());
                string result = streamReader.ReadToEnd();
                streamReader.Close();

                httpWRes.Close();
                return true;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }
    }
}
