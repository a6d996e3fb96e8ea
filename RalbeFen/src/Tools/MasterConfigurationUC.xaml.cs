using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.Tools
{
    /// <summary>
    /// The screen configuration of one master screen and user role: the header fields, body
    /// columns and tabs that AllMasterConfigurationHelperNew applies when the master opens
    /// (caption, default value, hidden, read-only, required), read and saved in the same
    /// "Header" / "Body" / "Tabs" layout that GetScreenConfigurationData returns.
    /// </summary>
    public partial class MasterConfigurationUC : UserControl
    {
        public MasterConfigurationData hData;
        public List<LandevelMenuItemData> MasterList;
        public List<CommonMstData> UserRoleList;
        public ObservableCollection<MasterConfigurationData> screenConfigHeaderDataSource = new ObservableCollection<MasterConfigurationData>();
        public ObservableCollection<MasterConfigurationData> screenConfigBodyDataSource = new ObservableCollection<MasterConfigurationData>();
        public ObservableCollection<MasterConfigurationData> screenConfigTabDataSource = new ObservableCollection<MasterConfigurationData>();
        public bool saveClicked = false;

        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();

        public MasterConfigurationUC()
        {
            InitializeComponent();
            hData = new MasterConfigurationData();
            // Masters are menu items of type 1, as the hide-menu screen lists them.
            MasterList = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals(1)).ToList();
            UserRoleList = ch.GetUserRolesList();
            comboModule.ItemsSource = ch.GetModulesList();
            comboMaster.ItemsSource = MasterList;
            comboUserRole.ItemsSource = UserRoleList;
            DataContext = hData;
        }

        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboModule.SelectedItem != null)
                comboMaster.ItemsSource = ch.GetMenuListBasedOnModuleAndMenuItemTypeId(comboModule.SelectedItem.ToString(), 1);
        }

        private bool HeaderValidation()
        {
            if (hData.Master != null && hData.Master.MenuItemId > 0)
            {
                if (hData.UserRole != null && hData.UserRole.Id > 0)
                    return true;
                msh.MessageBox(MessageType.Error, "Please Select User Role.");
                comboUserRole.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Master.");
                comboMaster.Focus();
            }
            return false;
        }

        /// <summary>
        /// Loads the saved settings of the master and role into the three grids; a master with
        /// nothing saved shows empty grids, to which rows can be added.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedTransactionNew(int masterTypeId, long userRoleId)
        {
            screenConfigHeaderDataSource.Clear();
            screenConfigBodyDataSource.Clear();
            screenConfigTabDataSource.Clear();
            if (HeaderValidation())
            {
                XElement xEleSend = new XElement("TransactionConfiguration",
                    new XElement("TransactionConfigurationData",
                        new XAttribute("MenuItemId", masterTypeId),
                        new XAttribute("UserRoleId", userRoleId)));
                string res = dch.GetResultFromDataBase(SPName.uspGetConfigurationDetails.ToString(), xEleSend, TransType.MasterInput.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    foreach (XElement section in XElement.Parse(res).Elements())
                    {
                        ObservableCollection<MasterConfigurationData> target = section.Name.LocalName == "Header" ? screenConfigHeaderDataSource
                            : section.Name.LocalName == "Body" ? screenConfigBodyDataSource
                            : section.Name.LocalName == "Tabs" ? screenConfigTabDataSource : null;
                        if (target == null)
                            continue;
                        foreach (XElement row in section.Elements())
                            target.Add(RowFromXElement(row));
                    }
                }
            }
            dgHeaderConfig.ItemsSource = screenConfigHeaderDataSource;
            dgBodyConfig.ItemsSource = screenConfigBodyDataSource;
            dgTabConfig.ItemsSource = screenConfigTabDataSource;
        }

        private static MasterConfigurationData RowFromXElement(XElement row)
        {
            Func<string, string> text = name => row.Attribute(name) == null ? string.Empty : row.Attribute(name).Value;
            Func<string, bool> flag = name => text(name) == "1";
            int width;
            int.TryParse(text("Width"), out width);
            return new MasterConfigurationData
            {
                ParentName = text("ParentName"),
                ColumnName = text("ColumnName"),
                TabName = text("TabName"),
                Caption = text("Caption"),
                DefaultValue = text("DefaultValue"),
                Width = width,
                IsHidden = flag("IsHidden"),
                IsReadOnly = flag("IsReadOnly"),
                IsRequired = flag("IsRequired")
            };
        }

        /// <summary>
        /// The settings to save, in the layout GetScreenConfigurationData returns them; rows with
        /// no field, column or tab name are left out.
        /// </summary>
        private XElement GetXElementForConfiguration()
        {
            XElement xEleHeader = new XElement("Header", screenConfigHeaderDataSource.Where(x => !string.IsNullOrEmpty(x.ParentName) || !string.IsNullOrEmpty(x.ColumnName)).Select(x =>
                new XElement("HeaderData",
                    new XAttribute("ParentName", x.ParentName ?? string.Empty),
                    new XAttribute("ColumnName", x.ColumnName ?? string.Empty),
                    new XAttribute("Caption", x.Caption ?? string.Empty),
                    new XAttribute("DefaultValue", x.DefaultValue ?? string.Empty),
                    new XAttribute("IsHidden", Convert.ToInt32(x.IsHidden)),
                    new XAttribute("IsReadOnly", Convert.ToInt32(x.IsReadOnly)),
                    new XAttribute("IsRequired", Convert.ToInt32(x.IsRequired)))));
            XElement xEleBody = new XElement("Body", screenConfigBodyDataSource.Where(x => !string.IsNullOrEmpty(x.ColumnName)).Select(x =>
                new XElement("BodyData",
                    new XAttribute("ParentName", x.ParentName ?? string.Empty),
                    new XAttribute("ColumnName", x.ColumnName),
                    new XAttribute("Caption", x.Caption ?? string.Empty),
                    new XAttribute("Width", x.Width > 0 ? x.Width.ToString() : string.Empty),
                    new XAttribute("IsHidden", Convert.ToInt32(x.IsHidden)),
                    new XAttribute("IsReadOnly", Convert.ToInt32(x.IsReadOnly)),
                    new XAttribute("IsRequired", Convert.ToInt32(x.IsRequired)))));
            XElement xEleTabs = new XElement("Tabs", screenConfigTabDataSource.Where(x => !string.IsNullOrEmpty(x.TabName)).Select(x =>
                new XElement("TabData",
                    new XAttribute("TabName", x.TabName),
                    new XAttribute("Caption", x.Caption ?? string.Empty),
                    new XAttribute("IsHidden", Convert.ToInt32(x.IsHidden)))));
            XElement xEleConfigSend = new XElement("TransactionConfiguration",
                new XAttribute("MenuItemId", hData.Master.MenuItemId),
                new XAttribute("UserRoleId", hData.UserRole.Id));
            foreach (XElement section in new[] { xEleHeader, xEleBody, xEleTabs })
                if (section.HasElements)
                    xEleConfigSend.Add(section);
            return xEleConfigSend;
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            GettingConfigurationValuesOfSelectedTransactionNew(hData.Master.MenuItemId, hData.UserRole.Id);
        }

        /// <summary>
        /// Saves the settings of the selected master and role; an empty result from the insert
        /// means success, as for the transaction configuration.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (HeaderValidation())
            {
                string res = dch.GetResultFromDataBase(SPName.TransactionConfiguration_TransData.ToString(), GetXElementForConfiguration(), TransType.TransactionConfiguration_Insert.ToString());
                if (string.IsNullOrEmpty(res))
                {
                    msh.MessageBox(MessageType.INFORMATION, "Configuration saved successfully.");
                    saveClicked = true;
                }
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            hData.Master = null;
            screenConfigHeaderDataSource.Clear();
            screenConfigBodyDataSource.Clear();
            screenConfigTabDataSource.Clear();
        }
    }
}
