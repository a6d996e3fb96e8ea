/*
 * A confirmation dialog shown when a sale rate is lowered: it asks for a one-time password (OTP)
 * before the lower rate is accepted. One of three constructors sets the mode in isPos and which
 * header and summary objects the dialog works on, then reads the store's mobile number from the
 * database and hosts itself in a CustomWindow. Generate creates a five-digit OTP and sends it by
 * SMS, building the URL from SMSUri.txt and RateUpdationSMSConfiguration.xml. Regenerate resends
 * the same OTP. The Verify button compares the typed text with the stored OTP and sets isValidOTP.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SalesRateUpdationUC.xaml
    /// </summary>
    public partial class SalesRateUpdationUC : UserControl
    {
        /// <summary>
        /// Window that hosts this control; its Verify and Cancel buttons are wired to btnOk_Click
        /// and btnCancel_Click in every constructor.
        /// </summary>
        public ControlFactory.CustomWindow cwin;
        private MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Menu item passed in by the caller; its MenuItemId selects which message templates in the
        /// SMS configuration file apply.
        /// </summary>
        private LandevelMenuItemData _fmData = null;
        /// <summary>
        /// Header and summary objects for mode 0 (isPos == 0); they stay null in the other two
        /// modes, so every access is guarded by the isPos branch.
        /// </summary>
        public AccountingSalesHeaderData _headerData = null;
        public AccountingSalesSummaryData _footerData = null;
        /// <summary>
        /// Header and summary objects for mode 1 (isPos == 1), set only by the constructor taking
        /// AccountingPOSHeaderData.
        /// </summary>
        public AccountingPOSHeaderData _posHeaderData = null;
        public AccountingPOSSummaryData _posFooterData = null;
        /// <summary>
        /// Header and summary objects for mode 2 (isPos == 2), set only by the constructor taking
        /// AccountingPOSHeaderDataNew.
        /// </summary>
        public AccountingPOSHeaderDataNew _smposHeaderData = null;
        public AccountingPOSSummaryDataNew _smposFooterData = null;
        /// <summary>
        /// SMS gateway URL template read by GetSMSURI; it is reloaded on every send rather than
        /// cached.
        /// </summary>
        private string smsUri = string.Empty;
        /// <summary>
        /// Store mobile number from GetMobileNo; it stays empty when the database returns nothing,
        /// and that blocks OTP generation and verification.
        /// </summary>
        private string mobile = string.Empty;
        /// <summary>
        /// Public result flag, set true by VerifyOTP when the OTP matches or when no OTP is needed
        /// because the rate was not lowered.
        /// </summary>
        public bool isValidOTP = false;
        /// <summary>
        /// Mode selector: 0 for the sales header, 1 for POS data, 2 for the New POS data; each
        /// handler branches on it to choose the matching header object.
        /// </summary>
        private int isPos = 0;

        /// <summary>
        /// Mode 0 constructor; isPos keeps its default 0, so the sales header and summary are used.
        /// </summary>
        public SalesRateUpdationUC(LandevelMenuItemData fmData, AccountingSalesHeaderData headerObj, AccountingSalesSummaryData footerObj)
        {
            InitializeComponent();
            _fmData = fmData;
            _headerData = headerObj;
            _footerData = footerObj;
            // The header becomes the DataContext of wpHeader; the rate checks later read
            // NewSaleRate from this object, not from a text box.
            wpHeader.DataContext = _headerData;
            // OTP 0 means "not generated yet"; btnGenerate_Click only creates an OTP while it is
            // 0, so resetting here allows one new OTP for each dialog.
            _headerData.OTP = 0;
            _headerData.NewSaleRate = 0.00M;

            // Runs before the window is built, so the mobile number is known before any button can
            // be clicked.
            GetMobileNo();

            cwin = new ControlFactory.CustomWindow(this,
                    "Verify",
                    "Cancel", "Rate Updation Window");
            cwin.Height = 300;
            cwin.Width = 400;
            // The handlers are attached to the host window's buttons, not to buttons inside this
            // control.
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            cwin.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
        }

        /// <summary>
        /// Mode 1 constructor; choosing this overload is what sets isPos to 1.
        /// </summary>
        public SalesRateUpdationUC(LandevelMenuItemData fmData, AccountingPOSHeaderData headerObj, AccountingPOSSummaryData footerObj, int _pos)
        {
            InitializeComponent();
            _fmData = fmData;
            isPos = 1;
            _posHeaderData = headerObj;
            _posFooterData = footerObj;
            wpHeader.DataContext = _posHeaderData;
            _posHeaderData.OTP = 0;
            _posHeaderData.NewSaleRate = 0.00M;

            GetMobileNo();

            cwin = new ControlFactory.CustomWindow(this,
                    "Verify",
                    "Cancel", "Rate Updation Window");
            cwin.Height = 300;
            cwin.Width = 400;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            cwin.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
        }

        /// <summary>
        /// Mode 2 constructor; same steps as the others, with isPos set to 2 and the New header and
        /// summary types.
        /// </summary>
        public SalesRateUpdationUC(LandevelMenuItemData fmData, AccountingPOSHeaderDataNew headerObj, AccountingPOSSummaryDataNew footerObj, int _pos)
        {
            InitializeComponent();
            _fmData = fmData;
            isPos = 2;
            _smposHeaderData = headerObj;
            _smposFooterData = footerObj;
            wpHeader.DataContext = _smposHeaderData;
            _smposHeaderData.OTP = 0;
            _smposHeaderData.NewSaleRate = 0.00M;

            GetMobileNo();

            cwin = new ControlFactory.CustomWindow(this,
                    "Verify",
                    "Cancel", "Rate Updation Window");
            cwin.Height = 300;
            cwin.Width = 400;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            cwin.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
        }

        /// <summary>
        /// This function takes the store's Mobile No from the database
        /// </summary>
        private void GetMobileNo()
        {
            XElement xeleReqData = new XElement("Data");
            // Calls the store-number procedure as a Select with an empty Data element as its
            // request; the result is an XML string or empty.
            string result = new TalleTor.Helpers.DataConnHelper().GetResultFromDataBase(SPName.Sec_T_GETSTORENO.ToString(), xeleReqData, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement xele = XElement.Parse(result);
                // Takes the MobileNo attribute of the first child element that has one; later
                // elements are ignored, and if none has it, mobile stays empty.
                foreach (XElement xeleMobile in xele.Elements())
                {
                    if (xeleMobile.Attribute("MobileNo") != null)
                    {
                        mobile = xeleMobile.Attribute("MobileNo").Value;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// This function gets call on click of btnGenerate
        /// This function generates the OTP and sends it by SMS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGenerate_Click(object sender, RoutedEventArgs e)
        {
            decimal oldSaleRate;
            decimal newSaleRate;

            // Reads the old and new rate from the header that matches the mode; any value other
            // than 1 or 2 falls back to the mode 0 header.
            if (isPos == 1)
            {
                oldSaleRate = _posHeaderData.OldSaleRate;
                newSaleRate = _posHeaderData.NewSaleRate;
            }
            else if (isPos == 2)
            {
                oldSaleRate = _smposHeaderData.OldSaleRate;
                newSaleRate = _smposHeaderData.NewSaleRate;
            }
            else
            {
                oldSaleRate = _headerData.OldSaleRate;
                newSaleRate = _headerData.NewSaleRate;
            }

            // An OTP is needed only when the rate is lowered; for example, old 120.00 and new
            // 110.00 continue, while an equal or higher new rate shows "OTP is not Required."
            if (newSaleRate < oldSaleRate)
            {
                // Locks the new rate text box once an OTP is requested, so the rate can't be
                // changed after the OTP is sent.
                txtNewRate.IsEnabled = false;

                if (!string.IsNullOrEmpty(mobile))
                {
                    // Only a mobile number of exactly 10 characters is accepted; the characters
                    // themselves are not checked to be digits.
                    if (mobile.Length == 10)
                    {
                        if (isPos == 0)
                        {
                            // Generates only while OTP is still 0; a second click reports that an
                            // OTP already exists instead of making a new one.
                            if (_headerData.OTP == 0)
                            {
                                // The bounds 10000 and 99999 give a value from 10000 to 99998 (see
                                // GenerateRandomNumber), so the result is always five digits and
                                // positive.
                                _headerData.OTP = GenerateRandomNumber(10000, 99999);
                                if (_headerData.OTP > 0)
                                {
                                    SendSMSProcess(_headerData, _footerData);
                                    // This message is shown after SendSMSProcess returns, whether
                                    // or not the URI file and configuration file were found.
                                    msh.MessageBox(MessageType.Message, "OTP send successfully to the given mobile no '" + mobile + "'.");
                                    txtOTP.Focus();
                                    txtOTP.SelectAll();
                                }
                            }
                            else if (_headerData.OTP > 0)
                            {
                                msh.MessageBox(MessageType.Message, "Alredy OTP generated.");
                            }
                        }
                        else if (isPos == 1)
                        {
                            if (_posHeaderData.OTP == 0)
                            {
                                _posHeaderData.OTP = GenerateRandomNumber(10000, 99999);
                                if (_posHeaderData.OTP > 0)
                                {
                                    SendSMSProcess(_posHeaderData, _posFooterData);
                                    msh.MessageBox(MessageType.Message, "OTP send successfully to the given mobile no '" + mobile + "'.");
                                    txtOTP.Focus();
                                    txtOTP.SelectAll();
                                }
                            }
                            else if (_posHeaderData.OTP > 0)
                            {
                                msh.MessageBox(MessageType.Message, "Alredy OTP generated.");
                            }
                        }
                        else if (isPos == 2)
                        {
                            if (_smposHeaderData.OTP == 0)
                            {
                                _smposHeaderData.OTP = GenerateRandomNumber(10000, 99999);
                                if (_smposHeaderData.OTP > 0)
                                {
                                    SendSMSProcess(_smposHeaderData, _smposFooterData);
                                    msh.MessageBox(MessageType.Message, "OTP send successfully to the given mobile no '" + mobile + "'.");
                                    txtOTP.Focus();
                                    txtOTP.SelectAll();
                                }
                            }
                            else if (_smposHeaderData.OTP > 0)
                            {
                                msh.MessageBox(MessageType.Message, "Alredy OTP generated.");
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please Check the Mobile Number.");
                    }
                }
                else if (string.IsNullOrEmpty(mobile))
                {
                    msh.MessageBox(MessageType.Message, "Please Enter the Mobile Number.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "OTP is not Required.");
            }
        }

        /// <summary>
        /// This function call processes to genrate OTP
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public int GenerateRandomNumber(int min, int max)
        {
            // Returns min when the range is empty or reversed, for example (5, 5) gives 5.
            if (max <= min)
                return min;
            // Fills four bytes from the cryptographic random generator and uses them as one
            // unsigned 32-bit number.
            byte[] bytes = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            // The range is computed in long so that max - min can't overflow int; max itself is
            // excluded from the result.
            uint range = (uint)((long)max - min);
            // Worked example: for (10000, 99999) the range is 89999; a random value of 4000000000
            // gives 4000000000 % 89999 = 44492, so the result is 54492.
            return (int)(min + (long)(BitConverter.ToUInt32(bytes, 0) % range));
        }

        /// <summary>
        /// This function sends SMS
        /// </summary>
        /// <param name="headerData"></param>
        /// <param name="footerData"></param>
        private void SendSMSProcess(object headerData, object footerData)
        {
            // The URI file is read again on every send, so edits to SMSUri.txt take effect without
            // reopening the dialog.
            smsUri = GetSMSURI();

            // Sending stops quietly when there is no URI or no configuration file; the caller is
            // not told.
            if (!string.IsNullOrEmpty(smsUri))
            {
                // The configuration file is looked up in the application's base directory; see
                // GetSMSConfigurationXElement.
                XElement xeleSMSConfiguration = GetSMSConfigurationXElement("RateUpdationSMSConfiguration.xml");
                if (xeleSMSConfiguration != null)
                {
                    SendSMS(smsUri, xeleSMSConfiguration, _fmData, headerData, footerData);
                }
            }

        }

        /// <summary>
        /// This function is used to get SMS config xml element
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private XElement GetSMSConfigurationXElement(string fileName)
        {
            // The file name is joined to the base directory by plain string concatenation.
            string xmlPath = AppDomain.CurrentDomain.BaseDirectory;
            string xmlFlName = xmlPath + fileName;
            if (File.Exists(xmlFlName))
            {
                return XElement.Load(xmlFlName);
            }
            return null;
        }

        /// <summary>
        /// This function is used to Get SMS URI from Text File
        /// </summary>
        /// <returns></returns>
        private string GetSMSURI()
        {
            string uri = string.Empty;
            string xmlPath = AppDomain.CurrentDomain.BaseDirectory;
            string txtFlName = xmlPath + "SMSUri.txt";

            // If the file is missing, an empty string is returned, and SendSMSProcess then sends
            // nothing.
            if (File.Exists(txtFlName))
            {
                StreamReader reader = new StreamReader(txtFlName);
                // Only the first line is used; an empty file makes ReadLine return null, which the
                // IsNullOrEmpty check in SendSMSProcess also treats as no URI.
                uri = reader.ReadLine();
            }
            return uri;
        }

        /// <summary>
        /// This functio will send SMS using configuration file with headerobj and footerobj
        /// </summary>
        /// <param name="smsUri"></param>
        /// <param name="smsConfigurationXEle"></param>
        /// <param name="fmData"></param>
        /// <param name="headerObj"></param>
        /// <param name="footerObj"></param>
        private void SendSMS(string smsUri, XElement smsConfigurationXEle, LandevelMenuItemData fmData, object headerObj, object footerObj)
        {
            // Each child of the configuration root is one message template; every template whose
            // MenuItemId matches builds and sends its own SMS, so two matches send two messages.
            foreach (XElement xmlMsg in smsConfigurationXEle.Elements())
            {
                // Every template element must have a numeric MenuItemId attribute; Convert.ToInt32
                // throws on text that is not a number.
                if (Convert.ToInt32(xmlMsg.Attribute("MenuItemId").Value).Equals(fmData.MenuItemId))
                {
                    ReportConfigGroupByHelper grpHelper = new ReportConfigGroupByHelper();

                    string message = string.Empty;
                    // The message is built from the template's child elements in document order,
                    // with a space before each piece.
                    foreach (XElement meggageXele in xmlMsg.Elements())
                    {
                        // A Constant piece adds its Value attribute as literal text; a Variable
                        // piece reads a property from the header or summary object.
                        if (meggageXele.Attribute("Type").Value == "Constant")
                        {
                            message = message + " " + meggageXele.Attribute("Value").Value;
                        }
                        else if (meggageXele.Attribute("Type").Value == "Variable")
                        {
                            string bindValue = meggageXele.Attribute("Value").Value;
                            string propName = string.Empty;
                            int decValue = 0;
                            if (!string.IsNullOrEmpty(bindValue))
                            {
                                // A Variable value has the form "PropertyName;decimals", for
                                // example "NewSaleRate;3" gives the property NewSaleRate formatted
                                // with 3 decimals.
                                string[] bindValueArr = bindValue.Split(';');
                                if (bindValueArr != null && bindValueArr.Count() > 1)
                                {
                                    propName = bindValueArr[0];
                                    // If the decimals part is not a number, TryParse leaves
                                    // decValue at 0 and the text is still used as-is.
                                    bool isParsed = int.TryParse(bindValueArr[1], out decValue);
                                }
                                else
                                {
                                    // Without a ";" the whole value is the property name and the
                                    // decimals default to 2.
                                    propName = bindValue;
                                    decValue = 2;
                                }
                            }


                            // Tab picks the source object: Header reads headerObj, Summary reads
                            // footerObj; any other Tab value, or a null object, adds nothing.
                            if (meggageXele.Attribute("Tab").Value == "Header")
                            {
                                if (headerObj != null)
                                {
                                    string strData = grpHelper.GetPropertyValue(headerObj, propName, decValue);
                                    message = message + " " + strData;
                                }
                            }
                            else if (meggageXele.Attribute("Tab").Value == "Summary")
                            {
                                if (footerObj != null)
                                {
                                    string strData = grpHelper.GetPropertyValue(footerObj, propName, decValue);
                                    message = message + " " + strData;
                                }
                            }
                        }
                    }

                    // Removes the leading space that the first piece added.
                    message = message.Trim();

                    string uri = smsUri;

                    // The message is URL-escaped before it replaces its placeholder, so spaces and
                    // symbols in it can't break the query string.
                    uri = uri.Replace("xxxfusilmsgxxx", Uri.EscapeDataString(message));
                    // The mobile placeholder is filled with the escaped number, then the text "
                    // OTP is " and the current OTP of the active mode's header are appended to the
                    // end of the URL string.
                    if (isPos == 0)
                        uri = uri.Replace("xxxfusilmobilexxx", Uri.EscapeDataString(mobile)) + " OTP is " + _headerData.OTP.ToString();
                    else if (isPos == 1)
                        uri = uri.Replace("xxxfusilmobilexxx", Uri.EscapeDataString(mobile)) + " OTP is " + _posHeaderData.OTP.ToString();
                    else if (isPos == 2)
                        uri = uri.Replace("xxxfusilmobilexxx", Uri.EscapeDataString(mobile)) + " OTP is " + _smposHeaderData.OTP.ToString();

                    // Sends only when a mobile number exists; otherwise the user sees a message
                    // box.
                    if (!string.IsNullOrEmpty(mobile))
                    {
                        new SMSHelper().SendSMSUsingUrl(uri);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Message not sent, because mobile no is empty.");
                    }
                }
            }
        }

        /// <summary>
        /// We are not using this function now
        /// </summary>
        /// <param name="mobileXele"></param>
        /// <param name="headerObj"></param>
        /// <param name="footerObj"></param>
        /// <returns></returns>
        private bool IsCondtionalMsg(XElement mobileXele, object headerObj, object footerObj)
        {
            // Works out a condition from one element's attributes: the value to test, a comparison
            // operator and a constant to compare with.
            string conValue = string.Empty;
            string conOperator = string.Empty;
            string conConstValue = string.Empty;

            ReportConfigGroupByHelper grpHelper = new ReportConfigGroupByHelper();

            // ConditionType "Constant" uses ConditionValue as a literal; any other or missing type
            // reads a property named by ConditionValue, using the same "name;decimals" format as
            // SendSMS.
            if (mobileXele.Attribute("ConditionType") != null && mobileXele.Attribute("ConditionType").Value.Equals("Constant"))
            {
                if (mobileXele.Attribute("ConditionValue") != null)
                    conValue = mobileXele.Attribute("ConditionValue").Value;
            }
            else
            {
                // Without a ConditionTab attribute, the property branch leaves conValue empty,
                // which makes the result false.
                if (mobileXele.Attribute("ConditionTab") != null)
                {
                    string bindValue = mobileXele.Attribute("ConditionValue").Value;
                    string propName = string.Empty;
                    int decValue = 0;
                    if (!string.IsNullOrEmpty(bindValue))
                    {
                        string[] bindValueArr = bindValue.Split(';');
                        if (bindValueArr != null && bindValueArr.Count() > 1)
                        {
                            propName = bindValueArr[0];
                            bool isParsed = int.TryParse(bindValueArr[1], out decValue);
                        }
                        else
                        {
                            propName = bindValue;
                            decValue = 2;
                        }
                    }

                    if (mobileXele.Attribute("ConditionTab").Value == "Header")
                    {
                        if (headerObj != null)
                            conValue = grpHelper.GetPropertyValue(headerObj, propName, decValue);
                    }
                    else if (mobileXele.Attribute("ConditionTab").Value == "Summary")
                    {
                        if (footerObj != null)
                            conValue = grpHelper.GetPropertyValue(footerObj, propName, decValue);
                    }
                }
            }

            if (mobileXele.Attribute("ConditionOperator") != null)
                conOperator = mobileXele.Attribute("ConditionOperator").Value;

            if (mobileXele.Attribute("ConditionConstantValue") != null)
                conConstValue = mobileXele.Attribute("ConditionConstantValue").Value;

            // All three parts must be non-empty; if any is missing the condition counts as not
            // met.
            if (!string.IsNullOrEmpty(conValue) && !string.IsNullOrEmpty(conOperator) && !string.IsNullOrEmpty(conConstValue))
            {
                return IsValidCondition(conValue, conOperator, conConstValue);
            }
            else { return false; }
        }

        /// <summary>
        /// We are not using this function now
        /// </summary>
        /// <param name="conditionValue"></param>
        /// <param name="conditionOperator"></param>
        /// <param name="conditionConstantValue"></param>
        /// <returns></returns>
        private bool IsValidCondition(string conditionValue, string conditionOperator, string conditionConstantValue)
        {
            // Both sides are parsed as decimal; if either fails to parse, the result is false.
            decimal cValue;
            bool isValue = decimal.TryParse(conditionValue, out cValue);

            decimal cConstValue;
            bool isConstValue = decimal.TryParse(conditionConstantValue, out cConstValue);

            if (isValue && isConstValue)
            {
                // Only >, >=, <, <= and == are recognised; example: "150.00" with "<" and "200"
                // returns true, while an operator such as "!=" falls through to false.
                switch (conditionOperator)
                {
                    case ">":
                        if (cValue > cConstValue)
                            return true;
                        break;
                    case ">=":
                        if (cValue >= cConstValue)
                            return true;
                        break;
                    case "<":
                        if (cValue < cConstValue)
                            return true;
                        break;
                    case "<=":
                        if (cValue <= cConstValue)
                            return true;
                        break;
                    case "==":
                        if (cValue == cConstValue)
                            return true;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// This function re genrate SMS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRegenerate_Click(object sender, RoutedEventArgs e)
        {
            // Same rate lookup by mode as btnGenerate_Click; an OTP is resent only while the rate
            // is lowered.
            decimal oldSaleRate;
            decimal newSaleRate;

            if (isPos == 1)
            {
                oldSaleRate = _posHeaderData.OldSaleRate;
                newSaleRate = _posHeaderData.NewSaleRate;
            }
            else if (isPos == 2)
            {
                oldSaleRate = _smposHeaderData.OldSaleRate;
                newSaleRate = _smposHeaderData.NewSaleRate;
            }
            else
            {
                oldSaleRate = _headerData.OldSaleRate;
                newSaleRate = _headerData.NewSaleRate;
            }

            if (newSaleRate < oldSaleRate)
            {
                if (!string.IsNullOrEmpty(mobile))
                {
                    // Resends the OTP that already exists; no new number is generated, and nothing
                    // happens while OTP is still 0.
                    if (isPos == 0)
                    {
                        if (_headerData.OTP > 0)
                        {
                            SendSMSProcess(_headerData, _footerData);
                        }
                    }
                    else if (isPos == 1)
                    {
                        if (_posHeaderData.OTP > 0)
                        {
                            SendSMSProcess(_posHeaderData, _posFooterData);
                        }
                    }
                    else if (isPos == 2)
                    {
                        if (_smposHeaderData.OTP > 0)
                        {
                            SendSMSProcess(_smposHeaderData, _smposFooterData);
                        }
                    }
                }
                else if (string.IsNullOrEmpty(mobile))
                {
                    // Unlike btnGenerate_Click, an empty mobile number here also closes the
                    // dialog; the 10-character length is not checked again.
                    msh.MessageBox(MessageType.Message, "Please Check MobileNo.");
                    cwin.Close();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "OTP is not Required.");
            }

        }

        /// <summary>
        /// We are not using this function now, inted of this we are using VerifyOTP() function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVerify_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// This function verify OTP entered by user with orignal OTP and allows to save transation
        /// </summary>
        private void VerifyOTP()
        {
            // Runs when Verify is clicked; it sets isValidOTP and the window's OKClicked flag only
            // on success, so a wrong entry leaves the dialog for another try.
            decimal oldSaleRate;
            decimal newSaleRate;

            if (isPos == 1)
            {
                oldSaleRate = _posHeaderData.OldSaleRate;
                newSaleRate = _posHeaderData.NewSaleRate;
            }
            else if (isPos == 2)
            {
                oldSaleRate = _smposHeaderData.OldSaleRate;
                newSaleRate = _smposHeaderData.NewSaleRate;
            }
            else
            {
                oldSaleRate = _headerData.OldSaleRate;
                newSaleRate = _headerData.NewSaleRate;
            }

            // When the rate is not lowered, the else branch accepts without any OTP.
            if (newSaleRate < oldSaleRate)
            {
                // Requires both a mobile number and typed OTP text; the later branches report
                // which one is missing.
                if (!string.IsNullOrEmpty(mobile) && !string.IsNullOrEmpty(txtOTP.Text))
                {
                    if (isPos == 0)
                    {
                        // Compares as strings: for OTP 54492, "54492" matches, but " 54492" or
                        // "054492" does not, because the text is not trimmed or parsed.
                        if (_headerData.OTP.ToString() == txtOTP.Text)
                        {
                            isValidOTP = true;
                            cwin.OKClicked = true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Invalid OTP.");
                            txtOTP.Focus();
                            txtOTP.SelectAll();
                        }
                    }
                    else if (isPos == 1)
                    {
                        if (_posHeaderData.OTP.ToString() == txtOTP.Text)
                        {
                            isValidOTP = true;
                            cwin.OKClicked = true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Invalid OTP.");
                            txtOTP.Focus();
                            txtOTP.SelectAll();
                        }
                    }
                    else if (isPos == 2)
                    {
                        if (_smposHeaderData.OTP.ToString() == txtOTP.Text)
                        {
                            isValidOTP = true;
                            cwin.OKClicked = true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Invalid OTP.");
                            txtOTP.Focus();
                            txtOTP.SelectAll();
                        } 
                    }
                }
                else if (string.IsNullOrEmpty(mobile))
                {
                    msh.MessageBox(MessageType.Message, "Mobile no should not be empty.");
                }
                else if (string.IsNullOrEmpty(txtOTP.Text))
                {
                    msh.MessageBox(MessageType.Message, "Please enter OTP.");
                    txtOTP.Focus();
                    txtOTP.SelectAll();
                }
            }
            else
            {
                // A new rate equal to or above the old one needs no OTP, so the dialog is accepted
                // directly.
                isValidOTP = true;
                cwin.OKClicked = true;
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The Verify button goes through VerifyOTP, not through btnVerify_Click.
            VerifyOTP();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel closes the window without setting isValidOTP, so it stays false unless an
            // earlier verification had succeeded.
            cwin.Close();
        }
        
    }
}
