using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The supermarket screens' configuration window: the defaults of the menu item's header fields
    /// for the login's user role, kept as the transaction configuration keeps them (one HeaderData
    /// row per field, ColumnName the field's caption, DefaultValue the master's Id or the value;
    /// SendSMS and SendEmail on the root), read with GetScreenConfigurationData and saved through
    /// TransactionConfiguration_TransData. The window is shown by the constructor; _configSaved
    /// tells the caller that a configuration was saved.
    /// </summary>
    public partial class SMPOSAndPOSReturnConfigurationWindow : UserControl
    {
        public bool _configSaved = false;
        CustomWindow _cwin;
        int _menuItemId;
        SMPOSAndPOSReturnConfigurationWindowData _configData = new SMPOSAndPOSReturnConfigurationWindowData();
        XElement _storedConfig;
        ListHelper lh = new ListHelper();

        public SMPOSAndPOSReturnConfigurationWindow(int menuItemId)
        {
            InitializeComponent();
            _menuItemId = menuItemId;
            DataContext = _configData;
            AssignComboBoxesItemsSource();
            FillConfiguration();
            _cwin = new CustomWindow(this, "Save", "Cancel", "Configuration", true);
            _cwin.btnOk.Click += btnSave_Click;
            _cwin.ShowDialog();
        }

        void AssignComboBoxesItemsSource()
        {
            comboBranch.ItemsSource = comboToBranch.ItemsSource = lh.GetTop50MastersFromDataBase(MstTypeId.branch, MasterType.master);
            comboLocation.ItemsSource = comboToLocation.ItemsSource = lh.GetCommonMstDataList(MstTypeId.location);
            comboStorageBin.ItemsSource = comboTransitBin.ItemsSource = comboToStorageBin.ItemsSource = lh.GetCommonMstDataList(MstTypeId.storage);
            MstTypeGroup groups = new MstTypeGroup();
            comboParty.ItemsSource = lh.GetTop50MastersFromDataBase(groups.PartiesGroupWithCashBankODAccounts, MasterType.account);
            comboSalesAccount.ItemsSource = lh.GetTop50MastersFromDataBase(groups.SalesAccountsGroup, MasterType.account);
            comboVATAccount.ItemsSource = comboCSTAccount.ItemsSource = lh.GetTop50MastersFromDataBase(groups.TaxAccountsGroup, MasterType.account);
            comboRoundoffAccount.ItemsSource = comboCouponAccount.ItemsSource = comboLoyalityAccount.ItemsSource = lh.GetTop50MastersFromDataBase(groups.NonPartiesAccountsGroup, MasterType.account);
            comboCashAccount.ItemsSource = lh.GetTop50MastersFromDataBase(groups.CashAccountsGroup, MasterType.account);
            comboCardAccount.ItemsSource = lh.GetTop50MastersFromDataBase(groups.BankODAssetsAccountsGroup, MasterType.account);
            comboTaxClass.ItemsSource = lh.GetCommonMstDataList(MstTypeId.taxClass);
            comboPriceList.ItemsSource = lh.GetCommonMstDataList(MstTypeId.priceList);
            comboExecutive.ItemsSource = lh.GetCommonMstDataList(MstTypeId.executive);
            comboCurrency.ItemsSource = lh.GetCommonMstDataList(MstTypeId.currency);
            comboExchangeRateType.ItemsSource = lh.GetCommonMstDataList(MstTypeId.exchange_rate_type);
            comboVoucherType.ItemsSource = lh.GetCommonMstDataList(MstTypeId.voucherType);
            comboDivision.ItemsSource = lh.GetCommonMstDataList(MstTypeId.division);
            comboAgent.ItemsSource = lh.GetCommonMstDataList(MstTypeId.agent);
            comboTransporter.ItemsSource = lh.GetCommonMstDataList(MstTypeId.transporter);
        }

        /// <summary>The captions of the header fields, each the name of its property without spaces.</summary>
        IEnumerable<string> Captions
        {
            get { return wpFields.Children.OfType<StackPanel>().Select(x => Convert.ToString(x.Children.OfType<CustomLabel>().First().Content)); }
        }

        PropertyInfo Property(string caption)
        {
            return typeof(SMPOSAndPOSReturnConfigurationWindowData).GetProperty(caption.Replace(" ", string.Empty));
        }

        void FillConfiguration()
        {
            LandevelMenuItemData menu = LoginUserSession._LandevelMenuItemDataList.FirstOrDefault(x => x.MenuItemId == _menuItemId);
            if (menu != null)
            {
                _configData.Transaction = menu.MenuItemName;
                LandevelMenuItemData parent = LoginUserSession._LandevelMenuItemDataList.FirstOrDefault(x => x.MenuItemId == menu.MenuItemParentId);
                if (parent != null)
                    _configData.Module = parent.MenuItemName;
            }
            _configData.UserRole = LoginUserSession._userRoleId.ToString();

            _storedConfig = new ConfigurationHelper().GetScreenConfigurationData(_menuItemId, LoginUserSession._userRoleId);
            if (_storedConfig == null)
                return;
            if (_storedConfig.Attribute("SendSMS") != null)
                _configData.SendSMS = Convert.ToInt32(_storedConfig.Attribute("SendSMS").Value);
            if (_storedConfig.Attribute("SendEmail") != null)
                _configData.SendEmail = Convert.ToInt32(_storedConfig.Attribute("SendEmail").Value);
            if (_storedConfig.Element("Header") == null)
                return;
            foreach (XElement row in _storedConfig.Element("Header").Elements())
            {
                string caption = (string)row.Attribute("ColumnName");
                string value = (string)row.Attribute("DefaultValue");
                if (string.IsNullOrEmpty(value) || !Captions.Contains(caption))
                    continue;
                PropertyInfo property = Property(caption);
                if (property.PropertyType == typeof(CommonMstData))
                    property.SetValue(_configData, lh.GetCommonMstDataByGivenList(value, (FindName("combo" + property.Name) as ComboBox).ItemsSource as List<CommonMstData>));
                else
                    property.SetValue(_configData, Convert.ChangeType(value, property.PropertyType));
            }
        }

        /// <summary>
        /// The stored configuration with each field's DefaultValue set (a row added for a field that
        /// has none); the other rows and the body configuration stay as they were.
        /// </summary>
        XElement GetXElementForConfiguration()
        {
            XElement header = _storedConfig == null || _storedConfig.Element("Header") == null ? new XElement("Header") : new XElement(_storedConfig.Element("Header"));
            foreach (string caption in Captions)
            {
                object value = Property(caption).GetValue(_configData);
                CommonMstData mst = value as CommonMstData;
                string defaultValue = mst != null ? (mst.Id > 0 ? mst.Id.ToString() : string.Empty) : Convert.ToString(value);
                XElement row = header.Elements().FirstOrDefault(x => (string)x.Attribute("ColumnName") == caption);
                if (row == null)
                {
                    row = new XElement("HeaderData", new XAttribute("ColumnName", caption), new XAttribute("TypeId", 0), new XAttribute("Caption", string.Empty),
                        new XAttribute("DesignHeight", 0), new XAttribute("Height", 0), new XAttribute("IsHidden", 0), new XAttribute("IsReadOnly", 0),
                        new XAttribute("IsRequired", 0), new XAttribute("RNoPosition", 0), new XAttribute("ConfigTypeId", 0), new XAttribute("IsLable", 0));
                    header.Add(row);
                }
                row.SetAttributeValue("DefaultValue", defaultValue);
            }
            int idx = 0;
            foreach (XElement row in header.Elements())
                row.SetAttributeValue("RNo", ++idx);

            XElement config = new XElement("TransactionConfiguration",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("UserRoleId", LoginUserSession._userRoleId),
                new XAttribute("SendSMS", _configData.SendSMS),
                new XAttribute("SendEmail", _configData.SendEmail),
                header);
            if (_storedConfig != null)
                config.Add(_storedConfig.Elements().Where(x => x.Name != "Header"));
            return config;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            string res = new DataConnHelper().GetResultFromDataBase(SPName.TransactionConfiguration_TransData.ToString(), GetXElementForConfiguration(), TransType.TransactionConfiguration_Insert.ToString());
            if (string.IsNullOrEmpty(res))
            {
                new MSGHelper().MessageBox(MessageType.Information, "Configuration saved successfully.");
                _configSaved = true;
                _cwin.Close();
            }
        }
    }
}
