/*
 * Generates a one-time code, sends it by SMS and shows a small dialog where the user types it back
 * to confirm saving, editing or deleting a transaction. The constructor builds the controls, wraps
 * them in a CustomWindow and draws the code, then picks a sending path. The short constructor uses
 * the SMS URI and company mobile number read from the database. The header/footer constructor
 * looks up per-menu SMS configurations and resolves the number and message text from those
 * objects. Every send goes through SendingMessageTotheMobileNo using the shared smsUri, mobile and
 * otpMessage fields, and the OK handler leaves the outcome in otpvalid and otp.
 */
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace GarlaRex.ControlFactory
{
    public class GenerateOTPWindow : Window
    {
        /// <summary>
        /// Holds the generated code in RandomNumber; the OK and Regenerate handlers and every
        /// message builder read it from here.
        /// </summary>
        SMSOTPData _smsData;
        SMSHelper smsHelper;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Set by GetSMSUriFromDB or, on the configuration path, by each SMS configuration element;
        /// ValidateSMSURI closes the dialog when it is empty.
        /// </summary>
        string smsUri = String.Empty;        
        /// <summary>
        /// Built by one of the preparation methods and reused unchanged by Regenerate, so a resend
        /// carries the same code.
        /// </summary>
        string otpMessage = String.Empty;
        /// <summary>
        /// otpvalid, mobile and otp are public so they can be read once cwin has closed. otpvalid
        /// turns true as soon as an SMS is sent and is set again by btnOk_Click.
        /// </summary>
        public Boolean otpvalid = false;
        public String mobile = String.Empty;
        public String otp = String.Empty;
        /// <summary>
        /// Created in PrepareScreenDesign; it must exist before any send, because a successful send
        /// focuses it.
        /// </summary>
        public CustomTextBox tboxOTP;
        /// <summary>
        /// The visible dialog: mainGrid is placed in cwin, not in this Window's Content.
        /// </summary>
        public CustomWindow cwin;
        Grid mainGrid;

        public GenerateOTPWindow(string voucherSeries, int voucherNo, LandevelMenuItemData fmdata, Boolean type)
        {
            ConstructorProcess(voucherSeries, voucherNo, fmdata, type, null, null, true);
        }

        public GenerateOTPWindow(string voucherSeries, int voucherNo, LandevelMenuItemData fmdata, Boolean type, object headerObj, object footerObj)
        {
            ConstructorProcess(voucherSeries, voucherNo, fmdata, type, headerObj, footerObj, false);
        }

        /// <summary>
        /// isOld is true for the short constructor. Order matters: ConstructorObjects builds
        /// mainGrid and tboxOTP before CustomOTPWindow wraps the grid, and the code is drawn before
        /// any message text embeds it. On the short path ValidateSMSURI must pass first. Training
        /// and Development items then get a save-request message and other items an edit or delete
        /// message. The header/footer path does not call ValidateSMSURI here.
        /// </summary>
        private void ConstructorProcess(string voucherSeries, int voucherNo, LandevelMenuItemData fmdata, Boolean type, object headerObj, object footerObj, Boolean isOld)
        {
            ConstructorObjects();
            CustomOTPWindow(mainGrid);
            if (GetRandomNumber())
            {
                GettingSMSUriProcess();
                if (isOld)
                {
                    if (ValidateSMSURI())
                    {
                        if (fmdata.MenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.TrainingAndDevelopment))
                        {
                            GeneratedOTPSMSSentProcessInTableTransferSavingForOptionBased();
                        }
                        else
                        {
                            GeneratedOTPSMSSentProcessForOptionBased(voucherSeries, voucherNo, fmdata, type);
                        }
                    }
                }
                else
                {
                    GeneratedOTPSMSSentProcessForUserRightsBased(voucherSeries, voucherNo, fmdata, type, headerObj, footerObj);
                }
            }
        }

        /// <summary>
        /// The helpers must exist before PrepareScreenDesign and before any send, since every later
        /// step uses them.
        /// </summary>
        private void ConstructorObjects()
        {
            _smsData = new SMSOTPData();
            smsHelper = new SMSHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            PrepareScreenDesign();
        }

        /// <summary>
        /// Lays out an OTP label, the entry box and a Regenerate button in one horizontal row
        /// centred in mainGrid. The grid is not shown until CustomOTPWindow passes it to a
        /// CustomWindow.
        /// </summary>
        public void PrepareScreenDesign()
        {
            mainGrid = new Grid();
            StackPanel mainPanel = new StackPanel();
            mainPanel.Orientation = Orientation.Vertical;
            mainPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            mainPanel.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            mainGrid.Children.Add(mainPanel);

            StackPanel OTPPanel = new StackPanel();
            OTPPanel.Margin = new Thickness(10, 10, 10, 10);
            OTPPanel.Orientation = Orientation.Horizontal;
            OTPPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;            
            OTPPanel.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            CustomLabel otplabel = new CustomLabel();
            otplabel.ToolTip = "One Time Password";
            otplabel.Height = 25;
            otplabel.Width = 40;
            otplabel.Text = "OTP";
            CustomRun labelotp = new CustomRun();
            otplabel.Inlines.Add(labelotp);

            tboxOTP = new CustomTextBox();
            tboxOTP.Height = 22;            
            tboxOTP.Width = 125;

            CustomButton btnRegenerate = new CustomButton();
            btnRegenerate.Width = 90;
            btnRegenerate.Height = 25;
            btnRegenerate.Content = "Regenerate";
            btnRegenerate.Margin = new Thickness(15, 10, 10, 10);
            btnRegenerate.Click += new RoutedEventHandler(btRegenerate_Click);
            OTPPanel.Children.Add(otplabel);
            OTPPanel.Children.Add(tboxOTP);            
            OTPPanel.Children.Add(btnRegenerate);
            mainPanel.Children.Add(OTPPanel);
        }

        /// <summary>
        /// Hosts mainGrid in a 400 by 150 CustomWindow titled ' OTP '. isOkClickEventDisabled is
        /// set before btnOk_Click is attached, and btnOk_Click closes cwin only on a matching code.
        /// </summary>
        private void CustomOTPWindow(Grid mainGrid)
        {
            cwin = new CustomWindow(mainGrid, "Ok", "Cancel", " OTP ");            
            cwin.Height = 150;
            cwin.Width = 400;
            cwin.isOkClickEventDisabled = true;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            cwin.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);            
        }

        /// <summary>
        /// The typed text is stored in otp even when it is wrong. The comparison is an exact string
        /// match against RandomNumber.ToString(), so ' 12345' or '012345' fail for code 12345. On
        /// failure the text is selected so the next entry replaces it, and the dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(tboxOTP.Text))
            {
                otp = tboxOTP.Text;
                if (tboxOTP.Text == _smsData.RandomNumber.ToString())
                {
                    cwin.OKClicked = true;
                    otpvalid = true;                    
                    cwin.Close();
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Invalid OTP.");
                    tboxOTP.Focus();
                    tboxOTP.SelectAll();
                    otpvalid = false;
                }
            }
            else if (String.IsNullOrEmpty(tboxOTP.Text))
            {                
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please enter OTP.");
                tboxOTP.Focus();
                tboxOTP.SelectAll();
                otpvalid = false;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {            
                cwin.Close();
        }

        /// <summary>
        /// Resends the existing otpMessage, so the same code goes out again and no new number is
        /// drawn. If mobile is set but RandomNumber is not positive, nothing happens. With no
        /// mobile the dialog closes with otpvalid false.
        /// </summary>
        private void btRegenerate_Click(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(mobile) && _smsData.RandomNumber > 0)
            {
                if (ValidateSMSURI())
                {
                    SendingMessageTotheMobileNo();
                }
            }
            else if (String.IsNullOrEmpty(mobile))
            {                
                msh.MessageBox(LandevelEnums.MessageType.Information, "Mobile No should not be empty.");
                otpvalid = false;
                cwin.Close();
            }
        }

        /// <summary>
        /// With the fixed range the result is at least 10000, so the positive check passes and the
        /// constructor goes on to the sending step.
        /// </summary>
        private Boolean GetRandomNumber()
        {
            _smsData.RandomNumber = GenerateRandomNumber(10000, 99999);
            if(_smsData.RandomNumber > 0)
            { 
                return true;
            }
            else
            return false;
        }

        /// <summary>
        /// Draws four bytes from the cryptographic generator, reads them as an unsigned 32-bit
        /// value and maps it with a modulo onto min to max - 1. The long casts keep max - min and
        /// the sum from overflowing int. Example: min 10000 and max 99999 give a modulus of 89999,
        /// so a raw value of 90000 yields 10000 + 1 = 10001. If max is not above min, min is
        /// returned.
        /// </summary>
        private int GenerateRandomNumber(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            using (var random = new RNGCryptoServiceProvider())
            {
                byte[] bytes = new byte[4];
                random.GetBytes(bytes);
                uint value = BitConverter.ToUInt32(bytes, 0);
                return (int)(min + (long)(value % (uint)((long)max - min)));
            }
        }

        private void GettingSMSUriProcess()
        {
            GetSMSUriFromDB();
        }

        /// <summary>
        /// Reads the first line of SMSUri.txt in the application base directory and returns an
        /// empty string when the file is absent.
        /// </summary>
        private String GetSMSUriFromFile()
        {
            string smsuri = string.Empty;
            string path = AppDomain.CurrentDomain.BaseDirectory;
            string fpath = path + "SMSUri.txt";
            if (File.Exists(fpath))
            {
                StreamReader stream = new StreamReader(fpath);
                smsuri = stream.ReadLine();
            }
            return smsuri;
        }

        /// <summary>
        /// Asks the GetSMSData procedure for the SMS URI with an empty Data element. It keeps the
        /// SMSURI attribute of the first child element that has one; if none is found, smsUri stays
        /// as it was.
        /// </summary>
        private void GetSMSUriFromDB()
        {            
            XElement xmlData = new XElement("Data");
            string dchRes = dch.GetResultFromDataBase(LandevelEnums.SPName.GetSMSData.ToString(), xmlData, LandevelEnums.TransType.GetSMSUri.ToString());
            if (!String.IsNullOrEmpty(dchRes))
            {
                XElement dataXEle = XElement.Parse(dchRes);
                foreach (XElement xe1 in dataXEle.Elements())
                {
                    if (xe1.Attribute("SMSURI") != null)
                    {
                        smsUri = xe1.Attribute("SMSURI").Value;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Works like GetSMSUriFromDB but for the company number. The first child with a MobileNo
        /// attribute sets mobile and returns true, even if that value is empty. It returns false
        /// when the result is empty or has no such attribute.
        /// </summary>
        private Boolean GetCompanyMobileNo()
        {
            XElement xmlData = new XElement("Data");
            string dchRes = dch.GetResultFromDataBase(LandevelEnums.SPName.GetSMSData.ToString(), xmlData, LandevelEnums.TransType.CompanyMobileNo.ToString());
            if (!String.IsNullOrEmpty(dchRes))
            {
                XElement dataXEle = XElement.Parse(dchRes);
                foreach (XElement xe1 in dataXEle.Elements())
                {
                    if (xe1.Attribute("MobileNo") != null)
                    {                        
                        mobile = xe1.Attribute("MobileNo").Value;                        
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Closes the dialog when smsUri is empty, so callers must stop on a false result.
        /// </summary>
        private Boolean ValidateSMSURI()
        {
            if (!String.IsNullOrEmpty(smsUri))
            {
                return true;
            }
            else {                
                msh.MessageBox(LandevelEnums.MessageType.Information, "SMS Uri should Not be Empty.");
                otpvalid = false;
                cwin.Close();
                return false;
            }
        }

        private void GeneratedOTPSMSSentProcessForOptionBased(string vs, int vn, LandevelMenuItemData _fmdata, Boolean _type)
        {            
                SMSPreparationForEditorDelete(vs, vn, _fmdata, _type);            
        }

        /// <summary>
        /// Uses the mobile field, not the Boolean from GetCompanyMobileNo, to choose between
        /// sending and closing. The save-request message carries only the user name and the code,
        /// with no voucher reference.
        /// </summary>
        private void GeneratedOTPSMSSentProcessInTableTransferSavingForOptionBased()
        {
            GetCompanyMobileNo();
           
			   if (!String.IsNullOrEmpty(mobile))
                {
                    otpMessage = "Transaction saving request to be raised to the attempt of user '" + LoginUserSession._userName + "'. The OTP is '" + _smsData.RandomNumber.ToString() + "'.";
                    SendingMessageTotheMobileNo();
                }
                else if (String.IsNullOrEmpty(mobile))
                {                    
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Mobile No should Not be Empty.");
                    otpvalid = false;
                    cwin.Close();
                }            
        }        

        /// <summary>
        /// type true means deletion and false means edition. The voucher reference joins the
        /// series, LoginUserSession.voucherChar and the number. When no mobile is found, the dialog
        /// closes with otpvalid false.
        /// </summary>
        private void SMSPreparationForEditorDelete(string vs, int vn, LandevelMenuItemData _fmdata, Boolean _type)
        {
            if (GetCompanyMobileNo())
            {               
                String Process = String.Empty;
                if (_type)
                {
                    Process = "deletion";
                }
                else
                    Process = "edition";

                // Example: series 'SV', number 12 and a voucherChar of '-' give 'SV-12'.
                string vNStr = vs + LoginUserSession.voucherChar + vn.ToString();                
                otpMessage = "Transaction " + Process + " request to be raised for '" + vNStr + "' to the attempt of user '" + LoginUserSession._userName + "'. The OTP is '" + _smsData.RandomNumber.ToString() + "'.";                
                SendingMessageTotheMobileNo();
            }
            else
            {                
                msh.MessageBox(LandevelEnums.MessageType.Information, "Mobile No should Not be Empty.");
                otpvalid = false;
                cwin.Close();
            }
        }

        /// <summary>
        /// Only a successful send shows the confirmation, sets otpvalid and moves focus to tboxOTP.
        /// A failed send changes none of these and shows nothing here.
        /// </summary>
        private void SendingMessageTotheMobileNo()
        {            
            if (smsHelper.SendSMSByGivenURIMobileNoandMessage(smsUri, mobile, otpMessage))
            {                
                msh.MessageBox(LandevelEnums.MessageType.Information, "OTP sent successfully to the given mobile No '" + mobile + "'.");
                otpvalid = true;
                tboxOTP.Focus();
                tboxOTP.SelectAll();
            }
        }

        private void GeneratedOTPSMSSentProcessForUserRightsBased(string voucherSeries, int voucherNo, LandevelMenuItemData fmdata, Boolean type, object headerObj, object footerObj)
        {
            GeneratedOTPSMSSentProcess(voucherSeries, voucherNo, fmdata, type, headerObj, footerObj);
        }

        /// <summary>
        /// Requests SMS configurations for this menu item, with AuthorisationId 1 for delete (type
        /// true) and 0 for edit. Each grandchild element with an SMSURI replaces smsUri through
        /// smsHelper.SMSURI. When it also has an SMSMobileData child, it sends its own message, so
        /// several configurations mean several SMS with the same code. An empty result falls back
        /// to the company-number path, using the URI read earlier by GetSMSUriFromDB. Any exception
        /// is shown as an error box.
        /// </summary>
        private void GeneratedOTPSMSSentProcess(string voucherSeries, int voucherNo, LandevelMenuItemData fmData, Boolean type, object headerObj, object footerObj)
        {
            try
            {                
                XElement xmlData = new XElement("smsData", new XAttribute("MenuItemId", fmData.MenuItemId), new XAttribute("AuthorisationId", Convert.ToInt32(type)));
                string dchRes = dch.GetResultFromDataBase(LandevelEnums.SPName.GetCommonData.ToString(), xmlData, LandevelEnums.TransType.GetSMSConfigurations.ToString());
                if (!String.IsNullOrEmpty(dchRes))
                {
                    XElement dataXEle = XElement.Parse(dchRes);
                    foreach (XElement xe1 in dataXEle.Elements().Elements())
                    {
                        if (xe1.Attribute("SMSURI") != null)
                        {
                            smsUri = String.Empty;
                            smsUri = smsHelper.SMSURI(xe1.Attribute("SMSURI").Value);
                            XElement smsConfigXEle = xe1.Element("SMSMobileData");
                            if (smsConfigXEle != null)
                            {
                                SMSPreparationConfigurationBasedForEditorDelete(voucherSeries, voucherNo, smsConfigXEle, headerObj, footerObj);
                            }
                        }
                    }
                }
                else
                {
                    SMSPreparationForEditorDelete(voucherSeries, voucherNo, fmData, type);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// mobile is cleared first so a previous configuration's number does not carry over. The
        /// number comes from resolving the MobileNo attribute against the header and footer
        /// objects. When IsConditionBase is '1', the condition check can suppress the SMS without
        /// closing the dialog.
        /// </summary>
        public void SMSPreparationConfigurationBasedForEditorDelete(string VS, int VN, XElement smsConfigurationXEle, object headerObj, object footerObj)
        {
            mobile = String.Empty;
            if (smsConfigurationXEle.Attribute("MobileNo") != null)
            {
                mobile = smsHelper.GetTheVariablevalue(smsConfigurationXEle.Attribute("MobileNo").Value, headerObj, footerObj);
            }
            if (!String.IsNullOrEmpty(mobile))
            {
                Boolean IsSMSEnable = true;
                if (smsConfigurationXEle.Attribute("IsConditionBase") != null && smsConfigurationXEle.Attribute("IsConditionBase").Value.Equals("1"))
                {
                    IsSMSEnable = smsHelper.IsCondtionalMsgForDB(smsConfigurationXEle, headerObj, footerObj);
                }
                if (IsSMSEnable)
                {
                    string str = string.Empty;
                    if (smsConfigurationXEle.Attribute("Message") != null)
                    {
                        str = ReadTheTextFilestring(smsConfigurationXEle.Attribute("Message").Value, headerObj, footerObj);
                    }
                    // VS and VN are joined with no separator, so 'SV' and 12 become 'SV12' after
                    // the template text.
                    otpMessage = str + " " + VS + VN.ToString() + " " + LoginUserSession._userName + "'. The OTP is '" + _smsData.RandomNumber.ToString() + "'.";
                    SendingMessageTotheMobileNo();
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Mobile No Should Not be Empty.");
                otpvalid = false;
                cwin.Close();
            }
        }

        /// <summary>
        /// Splits the template into lines and lets smsHelper replace the two marker strings on
        /// lines that contain them. Lines are appended with no separator, so 'Dear\nuser' becomes
        /// 'Dearuser'.
        /// </summary>
        public string ReadTheTextFilestring(string str, object headerObj, object footerObj)
        {
            StringReader reader = new StringReader(str);
            StringBuilder stringBuilder = new StringBuilder();
            using (reader)
            {
                string line = String.Empty;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Contains("@##@"))
                    {
                        line = smsHelper.ReplaceTheGivenVaraibleData("@##@", line, headerObj, footerObj);
                    }
                    if (line.Contains("@#@#"))
                    {
                        line = smsHelper.ReplaceTheGivenVaraibleData("@#@#", line, headerObj, footerObj);
                    }
                    stringBuilder.Append(line);
                }

                reader.Close();
            }
            return stringBuilder.ToString();
        }
    }
}
