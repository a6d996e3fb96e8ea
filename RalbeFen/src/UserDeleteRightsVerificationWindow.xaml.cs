namespace RalbeFen
{
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;
    using TalleTor.LandevelEnums;
    using DataConnHelper = TalleTor.Helpers.DataConnHelper;
    using TransType = TalleTor.LandevelEnums.TransType;

    /// <summary>
    /// Asks an administrator's user name and password before a point-of-sale screen takes a
    /// changed rate or bill discount rate (typed here, in _headerData.BillDiscRate). The window
    /// opens from the constructor; isDeleteValid is true when OK was clicked with the name and
    /// password of a super admin or admin (role ids 1 and 2, as the login reads them through
    /// spGetModuleIdByUserId).
    /// </summary>
    public partial class UserDeleteRightsVerificationWindow : UserControl
    {
        public CustomWindow _cwin;
        public bool isDeleteValid = false;
        public VerificationData _headerData = new VerificationData();
        MSGHelper msh = new MSGHelper();

        public UserDeleteRightsVerificationWindow(bool withValue)
            : this(withValue, "Bill Disc Rate")
        {
        }

        public UserDeleteRightsVerificationWindow(bool withValue, string valueCaption)
        {
            InitializeComponent();
            lblValue.Content = valueCaption;
            spValue.Visibility = withValue ? Visibility.Visible : Visibility.Collapsed;
            spValue.DataContext = _headerData;
            _cwin = new CustomWindow(this, "OK", "Cancel", "User Verification", true);
            _cwin.Width = 350;
            _cwin.Height = 300;
            _cwin.btnOk.Click += btnOk_Click;
            this.Loaded += (s, e) => txtUserName.Focus();
            _cwin.ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            XElement login = new XElement("LoginData", new XAttribute("UserName", txtUserName.Text), new XAttribute("UserPassword", pbPassword.Password));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.spGetModuleIdByUserId.ToString(), login, TransType.Load.ToString());
            isDeleteValid = false;
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement row in XElement.Parse(result).Elements("LoginData"))
                {
                    if (row.Attribute("UserRoleId") != null)
                    {
                        long roleId = Convert.ToInt64(row.Attribute("UserRoleId").Value);
                        isDeleteValid = roleId == 1 || roleId == 2;
                    }
                }
            }
            if (!isDeleteValid)
            {
                msh.MessageBox(MessageType.Warning, "Invalid user name or password, or the user has no rights.");
                return;
            }
            _cwin.OKClicked = true;
            _cwin.Close();
        }

        /// <summary>The value typed in the window.</summary>
        public class VerificationData
        {
            public decimal BillDiscRate { get; set; }
        }
    }
}
