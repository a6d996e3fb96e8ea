using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The one-time password that the customer's mobile receives before loyalty points are redeemed
    /// (or, with forCreditVouchers, before credit vouchers are consumed): Generate sends a new
    /// five-digit code by SMS to the bill's mobile number through the company's SMS address; OK
    /// sets isValidOTP when the code typed matches.
    /// </summary>
    public partial class GenerateOTPForLoyalityRedumptionUC : UserControl
    {
        public CustomWindow cwin;
        public bool isValidOTP = false;
        string _mobileNo;
        string _purpose;
        int _otp;
        MSGHelper msh = new MSGHelper();

        public GenerateOTPForLoyalityRedumptionUC(LandevelMenuItemData fmData, object headerData, object summaryData, bool forCreditVouchers = false)
        {
            InitializeComponent();
            _mobileNo = Text(headerData, "MobileNo");
            if (string.IsNullOrEmpty(_mobileNo))
                _mobileNo = Text(headerData, "PartyMobileNo");
            _purpose = forCreditVouchers ? "consuming credit vouchers" : "redeeming loyalty points";
            cwin = new CustomWindow(this, "OK", "Cancel", "OTP", true);
            cwin.btnOk.Click += btnOk_Click;
        }

        static string Text(object data, string property)
        {
            PropertyInfo info = data == null ? null : data.GetType().GetProperty(property);
            object value = info == null ? null : info.GetValue(data, null);
            return value == null ? string.Empty : value.ToString();
        }

        private void btnGenerate_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_mobileNo))
            {
                msh.MessageBox(MessageType.Information, "Mobile No should not be empty.");
                return;
            }
            string smsUri = string.Empty;
            string result = new DataConnHelper().GetResultFromDataBase(SPName.GetSMSData.ToString(), new XElement("Data"), TransType.GetSMSUri.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement row in XElement.Parse(result).Elements())
                    if (row.Attribute("SMSURI") != null) { smsUri = row.Attribute("SMSURI").Value; break; }
            }
            if (string.IsNullOrEmpty(smsUri))
            {
                msh.MessageBox(MessageType.Information, "SMS Uri should Not be Empty.");
                return;
            }
            byte[] bytes = new byte[4];
            using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
                random.GetBytes(bytes);
            _otp = 10000 + (int)(BitConverter.ToUInt32(bytes, 0) % 90000);
            if (new SMSHelper().SendSMSByGivenURIMobileNoandMessage(smsUri, _mobileNo, "The OTP for " + _purpose + " is '" + _otp + "'."))
            {
                msh.MessageBox(MessageType.Information, "OTP sent successfully to the given mobile No '" + _mobileNo + "'.");
                txtOTP.Focus();
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            isValidOTP = _otp > 0 && txtOTP.Text.Trim() == _otp.ToString();
            if (!isValidOTP)
            {
                msh.MessageBox(MessageType.Information, "Invalid OTP.");
                return;
            }
            cwin.OKClicked = true;
            cwin.Close();
        }
    }
}
