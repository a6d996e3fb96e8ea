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
    /// Asked when a bill passes over a free-product scheme: an administrator's user name and
    /// password and the reason, which the point of sale keeps. isValid is true when the name and
    /// password are a super admin's or admin's (role ids 1 and 2, read as the login reads them
    /// through spGetModuleIdByUserId), as in UserDeleteRightsVerificationWindow.
    /// </summary>
    public partial class SchemesAndAuthenticationUC : UserControl
    {
        public CustomWindow win;
        public bool isValid = false;
        public AuthenticationData _data = new AuthenticationData();
        MSGHelper msh = new MSGHelper();

        public SchemesAndAuthenticationUC()
        {
            InitializeComponent();
            spMain.DataContext = _data;
            win = new CustomWindow(this, "OK", "Cancel", "Scheme Authentication", true);
            win.Width = 350;
            win.Height = 300;
            win.btnOk.Click += btnOk_Click;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            XElement login = new XElement("LoginData", new XAttribute("UserName", tbUserName.Text), new XAttribute("UserPassword", pbPassword.Password));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.spGetModuleIdByUserId.ToString(), login, TransType.Load.ToString());
            isValid = false;
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement row in XElement.Parse(result).Elements("LoginData"))
                {
                    if (row.Attribute("UserRoleId") != null)
                    {
                        long roleId = Convert.ToInt64(row.Attribute("UserRoleId").Value);
                        isValid = roleId == 1 || roleId == 2;
                    }
                }
            }
            if (!isValid)
            {
                msh.MessageBox(MessageType.Warning, "Invalid user name or password, or the user has no rights.");
                return;
            }
            win.OKClicked = true;
            win.Close();
        }

        /// <summary>The reason typed in the window.</summary>
        public class AuthenticationData
        {
            public string Reason { get; set; }
        }
    }
}
