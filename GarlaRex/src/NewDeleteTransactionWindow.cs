/*
 * Builds a delete-transaction dialog, hosted in a CustomWindow, that asks for a voucher series and
 * a voucher number and exposes them through VoucherSeries and VoucherNo. The three constructors
 * differ only in how the series box is pre-filled: it is left empty, taken from the menu item's
 * last or default series, or passed in by the caller. Confirming with the Delete button, or
 * pressing Enter in the number box, copies both boxes into the backing fields. The "Delete
 * Multiple" path instead fills a grid, which has a Check All/Uncheck All context menu, with
 * vouchers that the database returns from headerDate to today. If GetTransactionsList set a
 * positive id first, each voucher is checked one by one and only those with status 0 are kept.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace GarlaRex
{
    public class NewDeleteTransactionWindow:Window
    {
        ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Database gateway shared by GetVsVnList and CheckPendingsExecuted, the only two places
        /// that call stored procedures.
        /// </summary>
        DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// Recreated by whichever grid builder the constructor calls; every key handler and confirm
        /// path reads this box.
        /// </summary>
        public CustomTextBox txtVoucherNo;
        /// <summary>
        /// Set only when the dialog is confirmed; int.TryParse leaves 0 when the text does not fit
        /// an int, for example "99999999999".
        /// </summary>
        private int voucherNo;
        private int _menuItemId;
        /// <summary>
        /// Sent unchanged as the FromDate attribute, so it must already be in a form the stored
        /// procedure accepts.
        /// </summary>
        private string headerDate = string.Empty;
        public CustomTextBox txtVoucherSeries;
        private string voucherSeries;
        public CustomWindow cwin;
        EntryDataGrid dg;
        private Grid mainGrid;
        private StackPanel mainSP;
        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Replaced by a new column on each "Delete Multiple" click; the context-menu header is
        /// attached to that newer instance.
        /// </summary>
        EntryDataGridCheckBoxColumn selectCol = new EntryDataGridCheckBoxColumn();
        /// <summary>
        /// Rows shown in the multi-delete grid; GetVsVnList either replaces this list or appends
        /// the vouchers that pass the status check.
        /// </summary>
        public List<DeleteTransactionsData> _bodyDataSource = new List<DeleteTransactionsData>();
        public int VoucherNo
        {
            get { return voucherNo; }
        }
        public string VoucherSeries
        {
            get{return voucherSeries;}
        }
        /// <summary>
        /// Zero means no per-voucher status check; GetTransactionsList sets it to a positive id to
        /// turn the check on.
        /// </summary>
        private int newMId = 0;
        /// <summary>
        /// The series box starts empty, so the user must type both the series and the number.
        /// </summary>
        public NewDeleteTransactionWindow(string date,int menuItemId)
        {
            headerDate = date;
            _menuItemId = menuItemId;
            mainGrid = MainGrid();
            cwin = new CustomWindow(mainGrid, "Delete", "Cancel", "Delete Transaction");
            cwin.Height = 150;
            cwin.Width = 400;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }

        /// <summary>
        /// The series box is pre-filled from the menu item: its last used series, or else the
        /// default series for its MenuItemId.
        /// </summary>
        public NewDeleteTransactionWindow(string date, LandevelMenuItemData fmData)
        {
            headerDate = date;
            _menuItemId = fmData.MenuItemId;
            voucherSeries = GetVoucherSeriesForEdit(fmData);
            mainGrid = MainGridForSuperMarket(voucherSeries);
            cwin = new CustomWindow(mainGrid, "Delete", "Cancel", "Delete Transaction");
            cwin.Height = 150;
            cwin.Width = 400;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }
        /// <summary>
        /// The given series only pre-fills the box; the voucherSeries field stays unset until the
        /// dialog is confirmed.
        /// </summary>
        public NewDeleteTransactionWindow(string voucherSeries, string date, int menuItemId)
        {
            headerDate = date;
            _menuItemId = menuItemId;
            mainGrid = MainGridForSuperMarket(voucherSeries);
            cwin = new CustomWindow(mainGrid, "Delete", "Cancel", "Delete Transaction");
            cwin.Height = 150;
            cwin.Width = 400;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }
        /// <summary>
        /// A non-empty LastVoucherSeries wins; for example, "B" returns "B" without a lookup, while
        /// an empty or null value falls back to DefaultVoucherSeries.
        /// </summary>
        private string GetVoucherSeriesForEdit(LandevelMenuItemData fmData)
        {
            string resVS = string.Empty;
            if (!string.IsNullOrEmpty(fmData.LastVoucherSeries))
            {
                resVS = fmData.LastVoucherSeries;
            }
            else
            {
                DefaultVoucherSeries dvs = new DefaultVoucherSeries();
                resVS = dvs.GetDefaultVoucherSeries(fmData.MenuItemId);
            }
            return resVS;
        }
        /// <summary>
        /// Builds the same layout as MainGrid, except that the series box starts with the given
        /// text, so focus can move straight on to the number.
        /// </summary>
        public Grid MainGridForSuperMarket(string voucherSeries)
        {
            StackPanel sp1 = new StackPanel();
            sp1.Margin = new Thickness(20, 25, 10, 10);
            sp1.Orientation = Orientation.Horizontal;
            CustomLabel lblVoucherSeries = new CustomLabel();
            lblVoucherSeries.Height = 25;
            lblVoucherSeries.Width = 100;
            lblVoucherSeries.Text = "Voucher Series";
            txtVoucherSeries = new CustomTextBox();
            txtVoucherSeries.Height = 25;
            txtVoucherSeries.Width = 80;
            txtVoucherSeries.Text = voucherSeries;
            // Enter in the series box moves focus to the number box only when the series is not
            // empty.
            txtVoucherSeries.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(txtVoucherSeries_PreviewKeyDown);
            sp1.Children.Add(lblVoucherSeries);
            sp1.Children.Add(txtVoucherSeries);

            StackPanel sp2 = new StackPanel();
            sp2.Margin = new Thickness(20, 10, 10, 10);
            sp2.Orientation = Orientation.Horizontal;
            CustomLabel lblVoucherNo = new CustomLabel();
            lblVoucherNo.Height = 25;
            lblVoucherNo.Width = 100;
            lblVoucherNo.Text = "Voucher No";
            txtVoucherNo = new CustomTextBox();
            txtVoucherNo.Height = 25;
            txtVoucherNo.Width = 80;
            // The text filter and the key filter together keep the number box to digits only.
            txtVoucherNo.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(txtVoucherNo_PreviewTextInput);
            txtVoucherNo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(txtVoucherNo_PreviewKeyDown);
            sp2.Children.Add(lblVoucherNo);
            sp2.Children.Add(txtVoucherNo);

            mainSP = new StackPanel();
            mainSP.Children.Add(sp1);
            mainSP.Children.Add(sp2);

            CustomButton btnMulti = new CustomButton();
            btnMulti.Margin = new Thickness(10);
            btnMulti.Content = "Delete Multiple";
            btnMulti.Height = 25;
            btnMulti.Width = 120;
            btnMulti.Click += new RoutedEventHandler(btnDeleteMultiple_Click);
            Grid gr = new Grid();
            gr.Children.Add(mainSP);
            return gr;
        }
        /// <summary>
        /// Same layout as MainGridForSuperMarket, but the series box starts empty.
        /// </summary>
        public Grid MainGrid()
        {
            StackPanel sp1 = new StackPanel();
            sp1.Margin = new Thickness(20, 25, 10, 10);
            sp1.Orientation = Orientation.Horizontal;
            CustomLabel lblVoucherSeries = new CustomLabel();
            lblVoucherSeries.Height = 25;
            lblVoucherSeries.Width = 100;
            lblVoucherSeries.Text = "Voucher Series";
            txtVoucherSeries = new CustomTextBox();
            txtVoucherSeries.Height = 25;
            txtVoucherSeries.Width = 80;
            txtVoucherSeries.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(txtVoucherSeries_PreviewKeyDown);
            sp1.Children.Add(lblVoucherSeries);
            sp1.Children.Add(txtVoucherSeries);

            StackPanel sp2 = new StackPanel();
            sp2.Margin = new Thickness(20, 10, 10, 10);
            sp2.Orientation = Orientation.Horizontal;
            CustomLabel lblVoucherNo = new CustomLabel();
            lblVoucherNo.Height = 25;
            lblVoucherNo.Width = 100;
            lblVoucherNo.Text = "Voucher No";
            txtVoucherNo = new CustomTextBox();
            txtVoucherNo.Height = 25;
            txtVoucherNo.Width = 80;
            txtVoucherNo.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(txtVoucherNo_PreviewTextInput);
            txtVoucherNo.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(txtVoucherNo_PreviewKeyDown);
            sp2.Children.Add(lblVoucherNo);
            sp2.Children.Add(txtVoucherNo);

            mainSP = new StackPanel();
            mainSP.Children.Add(sp1);
            mainSP.Children.Add(sp2);

            CustomButton btnMulti = new CustomButton();
            btnMulti.Margin = new Thickness(10);
            btnMulti.Content = "Delete Multiple";
            btnMulti.Height = 25;
            btnMulti.Width = 120;
            btnMulti.Click += new RoutedEventHandler(btnDeleteMultiple_Click);
            Grid gr = new Grid();
            gr.Children.Add(mainSP);
            return gr;
        }

        private void txtVoucherSeries_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Any other key is left to the text box, and an empty series keeps the focus where it
            // is.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (!string.IsNullOrEmpty(txtVoucherSeries.Text))
                {
                    txtVoucherNo.Focus();
                }

            }
        }

        /// <summary>
        /// Builds a fresh grid on each click and adds it to mainGrid. The order matters: selectCol
        /// must be recreated before its header menu is attached, and dg must exist before
        /// GetVsVnList sets its ItemsSource.
        /// </summary>
        private void btnDeleteMultiple_Click(object sender, RoutedEventArgs e)
        {
            dg = new EntryDataGrid();
            dg.AutoGenerateColumns = false;
            dg.CanUserAddRows = false;
            dg.CanUserDeleteRows = false;
            dg.CanUserReorderColumns = false;
            dg.CanUserResizeColumns = false;
            dg.CanUserResizeRows = false;
            dg.CanUserSortColumns = false;
            // Numbers each row as it loads; see dg_LoadingRow.
            dg.LoadingRow += new EventHandler<DataGridRowEventArgs>(dg_LoadingRow);
            #region Columns
            EntryDataGridTextColumn dgTxtVoucherSeries = new EntryDataGridTextColumn();
            dgTxtVoucherSeries.Header = "VS";
            dgTxtVoucherSeries.Width = 100;
            dgTxtVoucherSeries.IsReadOnly = true;
            // The three columns bind to the VS, VN and Select properties of
            // DeleteTransactionsData; Select is the only editable one.
            Binding dgTxtVoucherSeriesBinding = new Binding("VS");
            dgTxtVoucherSeriesBinding.Mode = BindingMode.TwoWay;
            dgTxtVoucherSeriesBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dgTxtVoucherSeries.Binding = dgTxtVoucherSeriesBinding;

            EntryDataGridTextColumn dgTxtVoucherNo = new EntryDataGridTextColumn();
            dgTxtVoucherNo.Header = "VN";
            dgTxtVoucherNo.Width = 100;
            dgTxtVoucherNo.IsReadOnly = true;
            Binding dgTxtVoucherNoBinding = new Binding("VN");
            dgTxtVoucherNoBinding.Mode = BindingMode.TwoWay;
            dgTxtVoucherNoBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            dgTxtVoucherNo.Binding = dgTxtVoucherNoBinding;

            selectCol = new EntryDataGridCheckBoxColumn();
            selectCol.Header = "Select";
            selectCol.Width = 100;
            Binding selectBinding = new Binding("Select");
            selectBinding.Mode = BindingMode.TwoWay;
            selectBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            selectCol.Binding = selectBinding;
            #endregion
            dg.Columns.Add(dgTxtVoucherSeries);
            dg.Columns.Add(dgTxtVoucherNo);
            dg.Columns.Add(selectCol);
            mainGrid.Children.Add(dg);
            dg.SetValue(Grid.RowProperty, 1);
            DataGridCheckBoxColumnsContextMenuMechanismForSelect();
            GetVsVnList();
        }

        public void GetVsVnList()
        {
            #region GetDatafrmDB
            // Produces <Header><HeaderData FromDate="…" ToDate="today as yyyy-MM-dd"
            // MenuItemId="…"/></Header>, so the range always ends on the current date.
            XElement headerXEle = new XElement("Header",
                new XElement("HeaderData",
                    new XAttribute("FromDate", headerDate),
                    new XAttribute("ToDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("MenuItemId", _menuItemId)
            ));

            string resVoucherLists = dch.GetResultFromDataBase(SPName.LandevelPendingCashInfo.ToString(), headerXEle, TransType.Report.ToString());

            // A null or empty result leaves the grid and _bodyDataSource unchanged.
            if (!string.IsNullOrEmpty(resVoucherLists))
            {
                XElement xel = XElement.Parse(resVoucherLists);
                List<DeleteTransactionsData> voucherLists = GetAllTransactionsDataList(xel);
                // With a positive newMId each voucher costs one extra database call; only those
                // whose status comes back 0 are added.
                if (newMId > 0)
                {
                    foreach (DeleteTransactionsData dtd in voucherLists)
                    {
                        int status = CheckPendingsExecuted(dtd.VS, dtd.VN);
                        if (status == 0)
                        {
                            _bodyDataSource.Add(dtd);
                        }
                    }
                }
                else
                {
                    // Without filtering, the parsed list replaces the current data source
                    // outright.
                    _bodyDataSource = voucherLists;
                }
                // Setting null first makes the grid rebind, because a plain List raises no change
                // notifications.
                dg.ItemsSource = null;
                dg.ItemsSource = _bodyDataSource;
            }
            #endregion
        }

        /// <summary>
        /// Stores mId as the filter switch read by GetVsVnList and returns it; it must run before
        /// "Delete Multiple" is clicked to have any effect.
        /// </summary>
        public int GetTransactionsList(int mId)
        {
            return newMId = mId;
        }

        /// <summary>
        /// Asks the database for one voucher's status by menu item, series and number;
        /// Convert.ToInt32 gives 0 for a null result and throws FormatException for non-numeric
        /// text.
        /// </summary>
        private int CheckPendingsExecuted(string vs,int vn)
        {
            int status = 0;
            XElement headerXEle = new XElement("Voucher",
                            new XElement("VoucherData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("VS", vs),
                                new XAttribute("VN",vn)
                                ));
            string returnValue = dch.GetResultFromDataBase(SPName.LandevelIsCashTransPayment.ToString(), headerXEle, TransType.SelectData.ToString());
            status = Convert.ToInt32(returnValue);
            return status;
        }

        #region TransactionsDataMapping
        /// <summary>
        /// Each child element of the result becomes one row, in document order; an empty result
        /// element gives an empty list.
        /// </summary>
        public List<DeleteTransactionsData> GetAllTransactionsDataList(XElement dataXEle)
        {
            List<DeleteTransactionsData> _ldtd = new List<DeleteTransactionsData>();
            foreach (XElement xel in dataXEle.Elements())
            {
                DeleteTransactionsData dtd = GetCashReceiptsReportsData(xel);
                _ldtd.Add(dtd);
            }
            return _ldtd;
        }

        private DeleteTransactionsData GetCashReceiptsReportsData(XElement reportDataXEle)
        {
            DeleteTransactionsData dtd = new DeleteTransactionsData();
            // A missing VS or VN attribute throws NullReferenceException, and a non-integer VN
            // throws FormatException, so the whole list fails to load.
            dtd.VS = reportDataXEle.Attribute("VS").Value;
            dtd.VN = Convert.ToInt32(reportDataXEle.Attribute("VN").Value);

            return dtd;
        }
        #endregion

        #region Helpers For Bodywise Delete

        /// <summary>
        /// Swaps the plain "Select" header for a TextBlock whose right-click menu checks or
        /// unchecks every row.
        /// </summary>
        private void DataGridCheckBoxColumnsContextMenuMechanismForSelect()
        {
            MenuItem miSelectCheckAll = new MenuItem() { Header = "Check All" };
            miSelectCheckAll.Click += new RoutedEventHandler(miSelectCheckAll_Click);

            MenuItem miSelectUncheckAll = new MenuItem() { Header = "Uncheck All" };
            miSelectUncheckAll.Click += new RoutedEventHandler(miSelectUncheckAll_Click);

            ContextMenu cmSelect = new ContextMenu();
            cmSelect.Items.Add(miSelectCheckAll);
            cmSelect.Items.Add(miSelectUncheckAll);

            TextBlock tbSelect = new TextBlock() { Text = "Select" };
            tbSelect.Margin = new Thickness(20, 0, 0, 0);
            tbSelect.ContextMenu = cmSelect;

            // Must run after selectCol is recreated in btnDeleteMultiple_Click, otherwise the menu
            // would sit on a column that is not in the grid.
            selectCol.Header = tbSelect;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        private void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1" and the row at index 4 shows
            // "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Both boxes must be non-empty; otherwise a message is shown and nothing is stored.
            if (!string.IsNullOrEmpty(txtVoucherNo.Text) && !string.IsNullOrEmpty(txtVoucherSeries.Text))
            {
                voucherSeries = txtVoucherSeries.Text;
                int.TryParse(txtVoucherNo.Text, out voucherNo);
                this.Close();
            }
            else
            {
                msh.MessageBox(MessageType.EMessage, "Please enter the Voucher Series and Voucher No.");
            }
        }

        private void txtVoucherNo_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Space is swallowed here so that it cannot slip past the digit-only text filter.
            if (e.Key == System.Windows.Input.Key.Space)
            {
                e.Handled = true;
            }

            else if (e.Key == System.Windows.Input.Key.Return)
            {
                // Only a successful validation marks OKClicked and closes cwin, so the caller can
                // tell a confirmed delete from a cancel.
                if (DeleteTransactionProcess())
                {
                    cwin.OKClicked = true;
                    cwin.Close();
                }
            }
        }

        private void txtVoucherNo_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Marking the event handled rejects the input: typing "7" goes through, while "a" or
            // "-" is dropped.
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        /// <summary>
        /// Returns true for an empty string. Char.IsNumber accepts any Unicode numeric character,
        /// not only 0–9, and int.TryParse later turns text it cannot parse into voucherNo 0.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                if (!Char.IsNumber(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets Select to 1 on every row, keeps the same row objects in a new list, then rebinds
        /// the grid so the check boxes update; an empty source does nothing.
        /// </summary>
        private void miSelectCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_bodyDataSource.Count > 0)
            {
                List<DeleteTransactionsData> _ldtd = new List<DeleteTransactionsData>();
                foreach (DeleteTransactionsData ldtd in _bodyDataSource)
                {
                    if (ldtd.Select == 0)
                    {
                        ldtd.Select = 1;
                    }
                    _ldtd.Add(ldtd);
                }
                _bodyDataSource = _ldtd;
                dg.ItemsSource = null;
                dg.ItemsSource = _bodyDataSource;
            }
        }

        /// <summary>
        /// The mirror of Check All: every row with Select 1 is reset to 0, and then the grid is
        /// rebound.
        /// </summary>
        private void miSelectUncheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_bodyDataSource.Count > 0)
            {
                List<DeleteTransactionsData> _ldtd = new List<DeleteTransactionsData>();
                foreach (DeleteTransactionsData ldtd in _bodyDataSource)
                {
                    if (ldtd.Select == 1)
                    {
                        ldtd.Select = 0;
                    }
                    _ldtd.Add(ldtd);
                }
                _bodyDataSource = _ldtd;
                dg.ItemsSource = null;
                dg.ItemsSource = _bodyDataSource;
            }
        }

        /// <summary>
        /// Applies the same validation and copying as btnOk_Click, but returns whether it succeeded
        /// so the Enter-key handler knows whether to close cwin.
        /// </summary>
        private bool DeleteTransactionProcess()
        {
            bool isDel = false;
            if(!string.IsNullOrEmpty(txtVoucherNo.Text) && !string.IsNullOrEmpty(txtVoucherSeries.Text))
            {
                isDel = true;
                voucherSeries = txtVoucherSeries.Text;
                int.TryParse(txtVoucherNo.Text,out voucherNo);
                this.Close();
            }
            else
            {
                msh.MessageBox(MessageType.EMessage, "Please enter the Voucher Series and Voucher No.");
            }
            return isDel;
        }

        /// <summary>
        /// Result of ConfigurationHelper.TransactionsDeletionProcessForAccounting that asks for the
        /// delete dialog again (3: no valid voucher was given).
        /// </summary>
        public enum DeletionFlag
        {
            Yes = 3
        }
    }
}
