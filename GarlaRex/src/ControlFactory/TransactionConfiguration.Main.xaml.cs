using GarlaRex.Helpers;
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
using TalleTor.LandevelEnums;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// The transaction configuration screen: the header and body field settings of one
    /// transaction and user role, which the transaction screens open through
    /// TransConfigHelper and ConfigurationHelper. This piece holds its state, its set-up and
    /// its save; the other pieces load and edit the settings.
    /// </summary>
    public partial class TransactionConfiguration : UserControl
    {
        public TransactionConfigurationHeaderData hData;
        public List<LandevelMenuItemData> headerTransactionsList;
        public List<CommonMstData> headerUserslist;
        public List<HorizontalStackPanel> udcSPList = new List<HorizontalStackPanel>();
        public bool saveClicked = false;
        public int UMenuItemId;

        ObservableCollection<TransactionConfigurationBodyData> screenConfigBodyDataSource;
        TransactionConfigurationBodyData bodyData;
        EmailDataNew newEmailData = new EmailDataNew();
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();
        MyAutocompleteBox autoBox;
        TextBox txtbox;
        List<CommonMstData> locationsList, toLocationsList, storageBinsList, toStorageBinsList, transitBinsList;
        int index;
        string defaultString;

        public TransactionConfiguration(UserControl uc)
        {
            InitializeComponent();
            _uc = uc;
            hData = new TransactionConfigurationHeaderData();
            screenConfigHeaderDataSource = new ObservableCollection<TransactionConfigurationBodyData>();
            screenConfigBodyDataSource = new ObservableCollection<TransactionConfigurationBodyData>();
            headerTransactionsList = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemTypeId.Equals((int)MenuItemType.Transactions)).ToList();
            headerUserslist = ch.GetUserRolesList();
            comboTransaction.ItemsSource = headerTransactionsList;
            comboUserRole.ItemsSource = headerUserslist;
            DataContext = hData;
        }

        /// <summary>
        /// The transaction is checked before the user role; only the first one missing is
        /// reported, and its combo gets focus.
        /// </summary>
        private bool HeaderValidation()
        {
            if (hData.Transaction != null && hData.Transaction.MenuItemId > 0)
            {
                if (hData.UserRole != null && hData.UserRole.Id > 0)
                    return true;
                msh.MessageBox(MessageType.Error, "Please Select User Role.");
                comboUserRole.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Transaction.");
                comboTransaction.Focus();
            }
            return false;
        }

        /// <summary>
        /// The header labels of the screen's layout (headerGrid and headerGrid2).
        /// </summary>
        private List<CustomLabel> GetHeaderCustomLabelList(int selectedTransId)
        {
            return GetHeaderCustomLabelListForHeader(selectedTransId);
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            GettingConfigurationValuesOfSelectedTransactionNew(hData.Transaction.MenuItemId, hData.UserRole.Id);
        }

        /// <summary>
        /// Saves the settings of the selected transaction and role; an empty result from the
        /// insert means success, as for Save As.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (HeaderValidation())
            {
                XElement xeleSend = GetXElementForConfiguration(hData.Transaction.MenuItemId);
                if (xeleSend != null)
                {
                    string res = dch.GetResultFromDataBase(SPName.TransactionConfiguration_TransData.ToString(), xeleSend, TransType.TransactionConfiguration_Insert.ToString());
                    if (string.IsNullOrEmpty(res))
                    {
                        msh.MessageBox(MessageType.INFORMATION, "Configuration saved successfully.");
                        saveClicked = true;
                    }
                }
            }
        }
    }
}
