using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.Masters
{
    /// <summary>
    /// Quick customer account creation, opened from the transaction screens inside a CustomWindow.
    /// OK saves the account (name, mobile, address, GSTIN) as a Customer master; on success the new
    /// master id is left in Tag and the window closes, so the caller can put the account into its
    /// Party combo. A failed save keeps the window open.
    /// </summary>
    public class AccountsCreationUC : UserControl
    {
        private readonly PrivoLia.CustomerAccountsViewModel _viewModel = new PrivoLia.CustomerAccountsViewModel();
        private readonly TextBox txtName = new TextBox();
        private readonly TextBox txtMobileNo = new TextBox();
        private readonly TextBox txtAddress1 = new TextBox();
        private readonly TextBox txtGSTIN = new TextBox();
        private CustomWindow _cwin;

        public AccountsCreationUC(LandevelMenuItemData fmData)
        {
            Grid grid = new Grid { Margin = new Thickness(10) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(300) });
            AddRow(grid, "Name *", txtName);
            AddRow(grid, "Mobile No", txtMobileNo);
            AddRow(grid, "Address", txtAddress1);
            AddRow(grid, "GSTIN", txtGSTIN);
            Content = grid;
            Loaded += AccountsCreationUC_Loaded;
        }

        private static void AddRow(Grid grid, string caption, TextBox textBox)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Label label = new Label { Content = caption };
            textBox.Margin = new Thickness(2);
            Grid.SetRow(label, grid.RowDefinitions.Count - 1);
            Grid.SetRow(textBox, grid.RowDefinitions.Count - 1);
            Grid.SetColumn(textBox, 1);
            grid.Children.Add(label);
            grid.Children.Add(textBox);
        }

        /// <summary>
        /// The hosting window's OK is taken over: it saves first and closes only on success.
        /// </summary>
        private void AccountsCreationUC_Loaded(object sender, RoutedEventArgs e)
        {
            if (_cwin != null)
                return;
            _cwin = Window.GetWindow(this) as CustomWindow;
            if (_cwin != null)
            {
                _cwin.isOkClickEventDisabled = true;
                _cwin.btnOk.Click += btnOk_Click;
            }
            txtName.Focus();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            long mstId = SaveProcess();
            if (mstId > 0)
            {
                Tag = mstId;
                _cwin.OKClicked = true;
                _cwin.Close();
            }
        }

        /// <summary>
        /// Saves the account as InsupCustomerAccountMstDetails does for the customer accounts
        /// master; returns the new master id, or 0 when nothing was saved.
        /// </summary>
        public long SaveProcess()
        {
            if (string.IsNullOrEmpty(txtName.Text.Trim()))
            {
                new MSGHelper().MessageBox(MessageType.Error, "Please enter the Name.");
                txtName.Focus();
                return 0;
            }
            PrivoLia.PartyMstData party = _viewModel._partyMstData;
            party.BaseData.Name = txtName.Text.Trim();
            party.BaseData.Id = new ConfigurationHelper().GetMasterId();
            party.BaseData.TypeId = Convert.ToInt32(MstTypeId.Customer);
            party.BaseData.ParentId = 0;
            party.AddressData.MobileNo = txtMobileNo.Text.Trim();
            party.AddressData.Address1 = txtAddress1.Text.Trim();
            party.RegistrationInfoData.GST = txtGSTIN.Text.Trim();

            string result = new DataConnHelper().GetResultFromDataBase(SPName.InsupCustomerAccountMstDetails.ToString(),
                _viewModel.PrepareCustomerAccountMstDataXElement(false, _viewModel.EnteredAddressDataIsValid(party.AddressData),
                    _viewModel.EnteredRegistrationInfoDataIsValid(), false, false),
                TransType.CustomerAccountsNew.ToString());
            long number;
            if (long.TryParse(result, out number) && number > 0)
                return number;
            txtName.Focus();
            return 0;
        }
    }
}
