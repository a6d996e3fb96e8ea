/*
 * Shows pending chit fund rows in a grid built in code for a member closure withdrawal, with chit,
 * ticket, customer, paid and refund read-only and the cash account, charges account and charges
 * editable. The grid sits inside a CustomWindow whose Ok button validates, asks for confirmation,
 * takes the next transaction id, builds XML through the view model and saves it with a stored
 * procedure. The grid lists every row passed in, but the view model receives only the first, so
 * validation and saving work on that row alone. saveresult tells the caller whether the save
 * returned a result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Data;
using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia.FinMgmtModel;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using System.Xml.Linq;

namespace AlneVel.Helpers
{
    public class ChitFundMemberWithdrawlWindow : Window
    {
        private ChitFundAgrementsViewModel _viewModel;
        private ResourceDictionary MyStyle = new ResourceDictionary();
        public CustomWindow cwin;
        private ConfigurationHelper ch;
        private DataConnHelper dch;

        private int _menuItemId;
        private string _voucherSeries = string.Empty;

        public List<ChitFundAgrementsHeaderData> SelectedVouchersList { get; private set; }

        /// <summary>
        /// Stays false unless the save stored procedure returns a non-empty string, which also
        /// closes the window.
        /// </summary>
        public bool saveresult = false;

        private MSGHelper msh = new MSGHelper();

        /// <summary>
        /// pendingsDataSource needs at least one element, since element 0 is read at once;
        /// pendingType becomes the window title.
        /// </summary>
        public ChitFundMemberWithdrawlWindow(List<ChitFundAgrementsHeaderData> pendingsDataSource, string pendingType)
        {
            _menuItemId = Convert.ToInt32(MenuItemId.FM_Chit_75_Member_Closure);

            _viewModel = new ChitFundAgrementsViewModel(_menuItemId, 0);
            _viewModel._paymentsDataSource.Add(pendingsDataSource[0]);

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();

            SelectedVouchersList = new List<ChitFundAgrementsHeaderData>();
            // Loads the shared style dictionary from the resource assembly; if it has no entry
            // under the row header key, the as-cast leaves the row header style null.
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);

            EntryDataGrid dg = new EntryDataGrid();
            dg.RowHeaderStyle = MyStyle["RowHeaderStylePendingWindow"] as Style;
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.CanUserDeleteRows = false;
            dg.CanUserReorderColumns = false;
            dg.CanUserResizeColumns = false;
            dg.CanUserResizeRows = false;
            dg.CanUserSortColumns = false;
            dg.SelectionUnit = DataGridSelectionUnit.Cell;
            // Each row gets a 1-based number in its header as it loads.
            dg.LoadingRow += new EventHandler<DataGridRowEventArgs>(dg_LoadingRow);

            EntryDataGridTextColumn ch1 = new EntryDataGridTextColumn();
            ch1.Header = "ChitName";
            ch1.Width = 125;
            ch1.IsReadOnly = true;
            Binding b1 = new Binding("ChitName.Name");
            b1.Mode = BindingMode.TwoWay;
            b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ch1.Binding = b1;

            EntryDataGridTextColumn ch3 = new EntryDataGridTextColumn();
            ch3.Header = "Ticket No";
            ch3.Width = 90;
            ch3.IsReadOnly = true;
            Binding b3 = new Binding("Count");
            b3.Mode = BindingMode.TwoWay;
            b3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ch3.Binding = b3;

            EntryDataGridTextColumn ch4 = new EntryDataGridTextColumn();
            ch4.Header = "Customer";
            ch4.Width = 125;
            ch4.IsReadOnly = true;
            Binding b4 = new Binding("ExistedMember.Name");
            b4.Mode = BindingMode.TwoWay;
            b4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ch4.Binding = b4;

            // The two account columns take their items from the same view-model AccountList, show
            // BaseData.Name, and store the chosen account object in PaymentAccount or
            // CommissionAccount.
            EntryDataGridComboBoxColumn ch6 = new EntryDataGridComboBoxColumn();
            ch6.Header = "Cash Account";
            ch6.Width = 125;
            Binding bc6 = new Binding("PaymentAccount");
            bc6.Mode = BindingMode.TwoWay;
            bc6.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ch6.SelectedItemBinding = bc6;
            ch6.DisplayMemberPath = "BaseData.Name";
            ch6.ItemsSource = _viewModel.AccountList;

            EntryDataGridComboBoxColumn ch8 = new EntryDataGridComboBoxColumn();
            ch8.Header = "Charges Account";
            ch8.Width = 125;
            Binding b6 = new Binding("CommissionAccount");
            b6.Mode = BindingMode.TwoWay;
            b6.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ch8.SelectedItemBinding = b6;
            ch8.DisplayMemberPath = "BaseData.Name";
            ch8.ItemsSource = _viewModel.AccountList;

            EntryDataGridTextColumn ch2 = new EntryDataGridTextColumn();
            ch2.Header = "Paid Amount";
            ch2.Width = 100;
            ch2.IsReadOnly = true;
            Binding b2 = new Binding("PaidAmount");
            b2.Mode = BindingMode.TwoWay;
            b2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ch2.Binding = b2;

            // Charges is the only text column left editable.
            EntryDataGridTextColumn ch22 = new EntryDataGridTextColumn();
            ch22.Header = "Charges";
            ch22.Width = 100;
            Binding b22 = new Binding("Charges");
            b22.Mode = BindingMode.TwoWay;
            b22.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ch22.Binding = b22;

            EntryDataGridTextColumn ch23 = new EntryDataGridTextColumn();
            ch23.Header = "Refund";
            ch23.Width = 100;
            ch23.IsReadOnly = true;
            Binding b23 = new Binding("Refund");
            b23.Mode = BindingMode.TwoWay;
            b23.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ch23.Binding = b23;

            dg.Columns.Add(ch1);
            dg.Columns.Add(ch3);
            dg.Columns.Add(ch4);
            dg.Columns.Add(ch6);
            dg.Columns.Add(ch8);
            dg.Columns.Add(ch2);
            dg.Columns.Add(ch22);
            dg.Columns.Add(ch23);
            dg.DataContext = pendingsDataSource;
            dg.ItemsSource = pendingsDataSource;

            Grid grd = new Grid();
            grd.Children.Add(dg);

            // The trailing true is passed through to CustomWindow; the Ok button is wired here,
            // after the grid is in place.
            cwin = new CustomWindow(grd, "Ok", "Cancel", pendingType, true);
            cwin.Height = 350;
            cwin.Width = 1050;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }
        /// <summary>
        /// Failed validation shows a prompt to fill the accounts; declining the confirmation does
        /// nothing; an empty save result leaves the window open with saveresult false.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.Validation())
            {
                if (msh.MessageBox(MessageType.OkCancel, "Are you sure want to Withdrawl?", true))
                {
                    // The new transaction id is one more than the last id returned for the
                    // header's branch and current user, and is taken only after the user confirms.
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1;
                    XElement xResult = this.GetXElementForSaveForWithDrawl();
                    string strResult = dch.GetResultFromDataBase(SPName.FIN_TRAN_CHIT_2020_SHARE_FORM_75.ToString(), xResult, TransType.Save.ToString());
                    if (!string.IsNullOrEmpty(strResult))
                    {
                        this.saveresult = true;
                        this.cwin.Close();
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.OkCancel, "Please Fill Accounts.");
            }
        }

        /// <summary>
        /// Returns true as soon as any row has positive paid and refund amounts plus a chit,
        /// member, payment account and commission account, each with an id above zero; an empty
        /// list or no such row gives false.
        /// </summary>
        private bool Validation()
        {
            bool val = false;
            foreach (ChitFundAgrementsHeaderData _data in _viewModel._paymentsDataSource)
            {
                if (_data.PaidAmount > 0 && _data.Refund > 0 && _data.ChitName != null && _data.ChitName.Id > 0 && _data.ExistedMember != null && _data.ExistedMember.Id > 0 && _data.PaymentAccount != null && _data.PaymentAccount.BaseData.Id > 0 && _data.CommissionAccount != null && _data.CommissionAccount.BaseData.Id > 0)
                {
                    return true;
                }
            }
            return val;
        }

        /// <summary>
        /// Wraps the header built from the first payment row and the cash ledger entries under one
        /// Trans root sent to the stored procedure.
        /// </summary>
        private XElement GetXElementForSaveForWithDrawl()
        {
            XElement xHdr = new XElement("Trans");
            XElement xHeader = _viewModel.GetCommonHeaderDataXElementForWithDrawl(_viewModel._paymentsDataSource[0]);
            XElement xLedg = this._viewModel.GetLedgerDataXElementForCashWithDrawl();
            xHdr.Add(xHeader, xLedg);
            return xHdr;
        }

        private FrameworkElementFactory GetFrameWorkFactory()
        {
            FrameworkElementFactory factory = new
            FrameworkElementFactory(typeof(CheckBox));
            return factory;
        }

        #region Helpers

        void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
