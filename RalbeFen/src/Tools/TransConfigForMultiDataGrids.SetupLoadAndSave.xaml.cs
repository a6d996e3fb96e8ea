using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Tools
{
    /// <summary>
    /// The transaction configuration of a screen with several body grids (header, Body and
    /// Body1 to Body4), which those screens open from their configuration button. This piece
    /// holds its state, its set-up, its load and its save; the other pieces bind and edit the
    /// rows.
    /// </summary>
    public partial class TransConfigForMultiDataGrids : UserControl
    {
        public TransactionConfigurationHeaderData hData;
        public List<LandevelMenuItemData> headerTransactionsList;
        public List<CommonMstData> headerUserslist;
        public bool saveClicked = false;

        ObservableCollection<TransactionConfigurationBodyData> screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>();
        ObservableCollection<TransactionConfigurationBodyData> screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>();
        ObservableCollection<TransactionConfigurationBodyData> screenConfigBodyDataSource1 = new ObservableCollection<TransactionConfigurationBodyData>();
        ObservableCollection<TransactionConfigurationBodyData> screenConfigBodyDataSource2 = new ObservableCollection<TransactionConfigurationBodyData>();
        ObservableCollection<TransactionConfigurationBodyData> screenConfigBodyDataSource3 = new ObservableCollection<TransactionConfigurationBodyData>();
        ObservableCollection<TransactionConfigurationBodyData> screenConfigBodyDataSource4 = new ObservableCollection<TransactionConfigurationBodyData>();
        TransactionConfigurationBodyData headerData, bodyData;
        EmailDataNew newEmailData = new EmailDataNew();
        ConfigurationHelper ch = new ConfigurationHelper();
        ListHelper lh = new ListHelper();
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();
        List<CommonMstData> allMastersList, locationsList, storageBinsList, toLocationList, toStorageBinsList, transitBinsList;
        List<long> checkedGroupList = new List<long>();
        MyAutocompleteBox autoBox;
        TextBox txtbox;
        XElement devTraColumns;
        DevExpress.Xpf.Grid.GridControl devexdg;
        List<XElement> FormulaXElementList = new List<XElement>(), ColumnTypeXElementList = new List<XElement>();
        int index;
        string defaultString;

        public TransConfigForMultiDataGrids()
        {
            InitializeComponent();
            hData = new TransactionConfigurationHeaderData();
            headerTransactionsList = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals((int)MenuItemType.Transactions)).ToList();
            headerUserslist = ch.GetUserRolesList();
            comboTransaction.ItemsSource = headerTransactionsList;
            comboUserRole.ItemsSource = headerUserslist;
            DataContext = hData;
        }

        /// <summary>
        /// The screen of a transaction is the one open in the main window under that menu item
        /// (its configuration button opens this window); an empty UserControl when it is not open.
        /// </summary>
        private UserControl GetSelectedTransIdUserControlName(int selectedTransId)
        {
            MainWindowPanel mw = new MainWindowPanelHelper().GetMainWindow();
            if (mw != null)
            {
                foreach (TransactionWindow window in mw.LayoutRoot.Children.OfType<TransactionWindow>())
                {
                    LandevelMenuItemData menu = window.Tag as LandevelMenuItemData;
                    UserControl screen = window.ContentPanel.Children.OfType<UserControl>().FirstOrDefault();
                    if (menu != null && screen != null && (menu.MenuItemId == selectedTransId || menu.BaseMenuItemId == selectedTransId))
                        return screen;
                }
            }
            return new UserControl();
        }

        /// <summary>
        /// Loads the saved configuration of the transaction and role: the header, Body, Body3 and
        /// Body4 rows and the e-mail settings as saved; Body2, and Body3 and Body4 when nothing of
        /// theirs is saved, from the screen's grids.
        /// </summary>
        public void GettingConfigurationValuesOfSelectedTransaction(int transactionId, long userRoleId)
        {
            foreach (ObservableCollection<TransactionConfigurationBodyData> source in new[] { screenConfigHeaderDataSource, screenConfigBodyDataSource, screenConfigBodyDataSource1, screenConfigBodyDataSource2, screenConfigBodyDataSource3, screenConfigBodyDataSource4 })
                source.Clear();
            int baseMenuItem = hData.Transaction.BaseMenuItemId > 0 ? hData.Transaction.BaseMenuItemId : transactionId;
            XElement xEleSend = new XElement("TransactionConfiguration",
                new XElement("TransactionConfigurationData",
                    new XAttribute("MenuItemId", transactionId),
                    new XAttribute("UserRoleId", userRoleId)));
            string res = dch.GetResultFromDataBase(SPName.TransactionConfiguration_GetData.ToString(), xEleSend, TransType.GetTransactionConfigurationDeails.ToString());
            XElement xEleResult = string.IsNullOrEmpty(res) ? new XElement("TransactionConfiguration") : XElement.Parse(res);
            if (xEleResult.Attribute("SendSMS") != null)
                hData.SendSMS = Convert.ToInt32(xEleResult.Attribute("SendSMS").Value);
            if (xEleResult.Attribute("SendEmail") != null)
                hData.SendEmail = Convert.ToInt32(xEleResult.Attribute("SendEmail").Value);
            BindingDataGridWithHeaderConfigValues(xEleResult);
            BindingDataGridWithBodyConfigValues(xEleResult);
            ThirdDataGridBindingDataGridWithBodyDefaultValues();
            if (xEleResult.Element("Body3") != null)
                FourthDataGridBindingWithXEleUnmatchedDefaultValues(xEleResult, FourthGetBodyDataGridHeaderList(baseMenuItem));
            else
                FourthDataGridBindingDataGridWithBodyDefaultValues();
            if (xEleResult.Element("Body4") != null)
                FifthDataGridBindingWithXEleUnmatchedDefaultValues(xEleResult, FifthGetBodyDataGridHeaderList(baseMenuItem));
            else
                FifthDataGridBindingDataGridWithBodyDefaultValues();
            if (xEleResult.Element("EmailConfiguration") != null)
                FillingEmailConfigurationValuesNew(xEleResult);
        }

        /// <summary>
        /// Saves the settings of the selected transaction and role; an empty result from the
        /// insert means success.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (hData.Transaction == null || hData.UserRole == null)
                return;
            string res = dch.GetResultFromDataBase(SPName.TransactionConfiguration_TransData.ToString(), GetXElementForScreenConfiguration(), TransType.TransactionConfiguration_Insert.ToString());
            if (string.IsNullOrEmpty(res))
            {
                msh.MessageBox(MessageType.INFORMATION, "Configuration saved successfully.");
                saveClicked = true;
            }
        }
    }
}
