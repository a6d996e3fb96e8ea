/*
 * Shows a fixed-size modal About dialog with the program version, the licensed company's name and
 * address, the license key, the licensed modules and the total user count. The constructor does
 * all of the work and blocks in ShowDialog until the dialog closes. Company details come from one
 * database call. Only when that call returns text are the license, module and user fields filled
 * from app settings, a second query and the login session. The window is then enlarged and the
 * license group shown when the session approval value is 1 or 2.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.DataModel;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TransType = TalleTor.LandevelEnums.TransType;

namespace ZendaVan.Others
{
    /// <summary>
    /// Interaction logic for aboutusuc.xaml
    /// </summary>
    public partial class AboutUsUC : UserControl
    {
        CustomWindow cwin;
        public CompanyInfoViewModel _viewModel;
        DataConnHelper dch;
        public AboutUsUC()
        {
            this.InitializeComponent();
            dch = new DataConnHelper();
            cwin = new CustomWindow(this, "", "", "About Us");
            cwin.Height = 315;
            cwin.Width = 450;
            MainWindowPanel win = new MainWindowPanelHelper().GetMainWindow();
            // If the main window's layout root has no children, the dashboard panel is made
            // visible before the dialog opens; the same check runs again after a close without OK.
            if (win.LayoutRoot.Children.Count == 0) win.DashBoardPanel.Visibility = Visibility.Visible;

            Version appVer = Assembly.GetExecutingAssembly().GetName().Version;
            var assembly = this.GetType().Assembly;
            var assemblyDescriptionAttributes = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            string version = string.Empty;
            // The description is used only when exactly one AssemblyDescriptionAttribute is found;
            // otherwise the empty string is appended.
            if (assemblyDescriptionAttributes.Length == 1)
            {
                version = ((AssemblyDescriptionAttribute)assemblyDescriptionAttributes[0]).Description;
            }
            // Appends Major.Minor and then the description after ten spaces, so version 3.2 with
            // description "Build X" gives "... 3.2          Build X".
            lblRelease.Text = lblRelease.Text + " " + appVer.Major.ToString() + "." + appVer.Minor.ToString() + "          " + version;
            GetDataOfCompanyInfo();
            // Must come after GetDataOfCompanyInfo, because lblModuleText is filled there. The
            // 52-character threshold matches the wrap rule in SetAppConfigValues, giving a height
            // of 530 for a wrapped module list and 500 otherwise.
            if (LoginUserSession._approval == 1 || LoginUserSession._approval == 2)
            {
                if (lblModuleText.Text.Length > 52)
                {
                    cwin.Height = 530;
                }
                else
                {
                    cwin.Height = 500;
                }
                cwin.Width = 600;
                gbLicenseInfo.Visibility = Visibility.Visible;
            }
            // Blocks here until the dialog closes; OKClicked is read only afterwards.
            cwin.ShowDialog();
            if (!cwin.OKClicked)
            {
                if (win.LayoutRoot.Children.Count == 0) win.DashBoardPanel.Visibility = Visibility.Visible;
            }
        }
        public void GetDataOfCompanyInfo()
        {
            XElement _ele = new XElement("CompanyInfo");
            string res = dch.GetResultFromDataBase(SPName.SP_ADMIN.ToString(), _ele, TransType.CompanyInfo.ToString());
            if (!string.IsNullOrEmpty(res))
            {
                XElement _eleResult = XElement.Parse(res);
                // Each child element overwrites the same four labels, so with several rows the
                // last row's values remain. Every row must carry all four attributes, since
                // Attribute returns null for a missing one.
                foreach (XElement _xitem in _eleResult.Elements())
                {
                    lblGivenToText.Text = _xitem.Attribute("CompanyName").Value;
                    lblAddress1Text.Text = _xitem.Attribute("Address1").Value;
                    lblAddress2Text.Text = _xitem.Attribute("Address2").Value;
                    lblCityText.Text = _xitem.Attribute("City").Value;
                }
                // Only reached when the company query returned text, so an empty result leaves the
                // license, module and user labels as designed.
                SetAppConfigValues();
            }
        }
        private void SetAppConfigValues()
        {
            string dbname = string.Empty;
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["LK"]))
            {
                dbname = ConfigurationManager.AppSettings["LK"];
            }
            lblLicenseKeyText.Text = RemoveSpecialChar();

            string Modulesname = string.Empty;
            if (ConfigurationManager.AppSettings["Modules"] != null && !string.IsNullOrEmpty(ConfigurationManager.AppSettings["Modules"]))
            {
                Modulesname = ConfigurationManager.AppSettings["Modules"];
            }
            // A module list longer than 52 characters wraps onto a label at least 50 high.
            if (Modulesname.Length > 52)
            {
                lblModuleText.MinHeight = 50;
                lblModuleText.TextWrapping = TextWrapping.Wrap;
            }
            lblModuleText.Text = Modulesname;
            // The total is the sum of three session counters, e.g. 2 LAN + 1 online + 3 mobile
            // shows 6.
            int NoOfUsers = LoginUserSession._lanUsers + LoginUserSession._onLineUsers + LoginUserSession._mobileUsers;
            lblNoOfUsersText.Text = NoOfUsers.ToString();
        }
        private string RemoveSpecialChar()
        {
            string UserNamewithoutSpecial = string.Empty;
            try
            {
                XElement _ele = new XElement("LicenseInfo");
                string UserName = dch.GetResultFromDataBase(SPName.SP_ADMIN.ToString(), _ele, TransType.LKSend.ToString());

                // Keeps only ASCII letters and digits, so "AB-12 cd" becomes "AB12cd".
                UserNamewithoutSpecial = Regex.Replace(UserName, @"[^0-9a-zA-Z]", "");
            }
            catch
            {
                // Any failure, including a null query result that Regex.Replace rejects, shows an
                // empty key.
                UserNamewithoutSpecial = string.Empty;
            }
            return UserNamewithoutSpecial;
        }
    }
}
