/*
 * Builds a small dialog that asks for a voucher series and voucher number and records them for a
 * later delete, with an optional grid for choosing several vouchers at once. Each constructor
 * builds the input panel and wraps it in a CustomWindow whose Delete button, or Enter in the
 * number box, copies the typed values into VoucherSeries and VoucherNo. The grid exists only after
 * btnDeleteMultiple_Click has run, and GetVsVnList needs it because it fills the grid with series
 * and number pairs that a stored procedure returns for the date range. If GetTransactionsList has
 * set a nonzero menu id first, each pair is checked one call at a time against the pending-status
 * procedure, and only pairs that return 0 are kept.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace GarlaRex
{
    /// <summary>
    /// The class is a Window, but the UI the user works with is cwin; Close() in the handlers below
    /// closes this instance, while the Enter path closes cwin.
    /// </summary>
    public class V2DeleteTransWindow : Window
    {
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = default(MSGHelper);
        public CustomTextBox txtVoucherNo;
        /// <summary>
        /// Set only after the input is validated; it stays 0 when the text can't be parsed as an
        /// Int32.
        /// </summary>
        int voucherNo; 
        string headerDate = string.Empty;
        /// <summary>
        /// Sent as MenuItemId in both stored-procedure requests, so it scopes every query this
        /// dialog makes.
        /// </summary>
        int _menuItemId=0;
        public CustomTextBox txtVoucherSeries;
        string voucherSeries;
        public CustomWindow cwin;

        EntryDataGrid dg;
        Grid mainGrid;
        StackPanel mainSP;
        EntryDataGridCheckBoxColumn selectCol = new EntryDataGridCheckBoxColumn();
        /// <summary>
        /// Backs the grid. The check-all handlers replace it with a new list holding the same
        /// items, so a reference to the old list does not see later additions.
        /// </summary>
        public List<DeleteTransactionsData> _bodyDataSource = new List<DeleteTransactionsData>();
        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; }
        }

        /// <summary>
        /// Zero means no pending-status filtering in GetVsVnList; any positive value turns the
        /// filter on.
        /// </summary>
        int newMId = 0;

        /// <summary>
        /// Leaves the series box empty, so the user must type both values before Delete is
        /// accepted.
        /// </summary>
        public V2DeleteTransWindow(string date, int menuItemId)
        {
            headerDate = string.Empty;
            headerDate = date;
            _menuItemId = menuItemId;
            mainGrid = MainGrid();
            cwin = new CustomWindow(mainGrid, "Delete", "Cancel", "Delete Transaction");
            cwin.Height = 150;
            cwin.Width = 400;
            cwin.btnOk.Click += btnOk_Click;
        }


        /// <summary>
        /// Prefills the series box from the menu item's last-used series, falling back to its
        /// default, and stores that series in the field before any input.
        /// </summary>
        public V2DeleteTransWindow(string date, LandevelMenuItemData fmData)
        {
            headerDate = string.Empty;
            headerDate = date;
            _menuItemId = fmData.MenuItemId;
            voucherSeries = GetVoucherSeriesForEdit(fmData);
            mainGrid = MainGridForSuperMarket(voucherSeries);
            cwin = new CustomWindow(mainGrid, "Delete", "Cancel", "Delete Transaction");
            cwin.Height = 150;
            cwin.Width = 400;
            cwin.btnOk.Click += btnOk_Click;
        }

        /// <summary>
        /// Prefills the series box with the given series but does not assign the voucherSeries
        /// field; that happens only when the input is confirmed.
        /// </summary>
        public V2DeleteTransWindow(string voucherSeries, string date, int menuItemId)
        {
            headerDate = string.Empty;
            headerDate = date;
            _menuItemId = menuItemId;
            mainGrid = MainGridForSuperMarket(voucherSeries);
            cwin = new CustomWindow(mainGrid, "Delete", "Cancel", "Delete Transaction");
            cwin.Height = 150;
            cwin.Width = 400;
            cwin.btnOk.Click += btnOk_Click;
        }


        /// <summary>
        /// A non-empty LastVoucherSeries wins; a null or empty one falls back to
        /// DefaultVoucherSeries for the same menu item id.
        /// </summary>
        private string GetVoucherSeriesForEdit(LandevelMenuItemData fmData)
        {
            string vS = string.Empty;
            if (!string.IsNullOrEmpty(fmData.LastVoucherSeries))
            {
                vS = fmData.LastVoucherSeries;
            }
            else
            {
                vS = new TalleTor.Helpers.DefaultVoucherSeries().GetDefaultVoucherSeries(fmData.MenuItemId);
            }
            return vS;
        }

        /// <summary>
        /// Builds the same layout as MainGrid, except that the series box starts with the given
        /// text. It rebinds txtVoucherSeries and txtVoucherNo, so the handlers always read the
        /// boxes of the most recent build.
        /// </summary>
        public Grid MainGridForSuperMarket(string voucherSeries)
        {
            StackPanel vsSp = new StackPanel();
            vsSp.Margin = new Thickness(20, 25, 10, 10);
            vsSp.Orientation = Orientation.Horizontal;
            CustomLabel lblVSno = new CustomLabel();
            lblVSno.Height = 25;
            lblVSno.Width = 100;
            lblVSno.Text = "Voucher Series";
            txtVoucherSeries = new CustomTextBox();
            txtVoucherSeries.Height = 25;
            txtVoucherSeries.Width = 80;
            txtVoucherSeries.Text = voucherSeries;
            // Enter in the series box only moves focus on; it never confirms the dialog.
            txtVoucherSeries.PreviewKeyDown += txtVoucherSeries_PreviewKeyDown;
            vsSp.Children.Add(lblVSno);
            vsSp.Children.Add(txtVoucherSeries);

            StackPanel vnSp = new StackPanel();
            vnSp.Margin = new Thickness(20, 10, 10, 10);
            vnSp.Orientation = Orientation.Horizontal;
            CustomLabel lblVno = new CustomLabel();
            lblVno.Height = 25;
            lblVno.Width = 100;
            lblVno.Text = "Voucher No";
            txtVoucherNo = new CustomTextBox();
            txtVoucherNo.Height = 25;
            txtVoucherNo.Width = 80;
            // Both handlers are needed: the text filter rejects non-numeric characters, and the
            // key handler blocks space and treats Enter as confirm.
            txtVoucherNo.PreviewTextInput += txtVoucherNo_PreviewTextInput;
            txtVoucherNo.PreviewKeyDown += txtVoucherNo_PreviewKeyDown;
            vnSp.Children.Add(lblVno);
            vnSp.Children.Add(txtVoucherNo);

            // Only the two input rows go into the returned grid; the button built below is not
            // placed in it.
            mainSP = new StackPanel();
            mainSP.Children.Add(vsSp);
            mainSP.Children.Add(vnSp);

            CustomButton btnDeleteMultiple = new CustomButton();
            btnDeleteMultiple.Margin = new Thickness(10);
            btnDeleteMultiple.Content = "Delete Multiple";
            btnDeleteMultiple.Height = 25;
            btnDeleteMultiple.Width = 120;
            btnDeleteMultiple.Click += btnDeleteMultiple_Click;

            Grid mainGrid = new Grid();
            mainGrid.Children.Add(mainSP);

            return mainGrid;
        }





        /// <summary>
        /// Same layout as MainGridForSuperMarket, but the series box starts empty.
        /// </summary>
        public Grid MainGrid()
        {
            StackPanel vsSp = new StackPanel();
            vsSp.Margin = new Thickness(20, 25, 10, 10);
            vsSp.Orientation = Orientation.Horizontal;
            CustomLabel lblVSno = new CustomLabel();
            lblVSno.Height = 25;
            lblVSno.Width = 100;
            lblVSno.Text = "Voucher Series";
            txtVoucherSeries = new CustomTextBox();
            txtVoucherSeries.Height = 25;
            txtVoucherSeries.Width = 80;
            txtVoucherSeries.PreviewKeyDown += txtVoucherSeries_PreviewKeyDown;
            vsSp.Children.Add(lblVSno);
            vsSp.Children.Add(txtVoucherSeries);

            StackPanel vnSp = new StackPanel();
            vnSp.Margin = new Thickness(20, 10, 10, 10);
            vnSp.Orientation = Orientation.Horizontal;
            CustomLabel lblVno = new CustomLabel();
            lblVno.Height = 25;
            lblVno.Width = 100;
            lblVno.Text = "Voucher No";
            txtVoucherNo = new CustomTextBox();
            txtVoucherNo.Height = 25;
            txtVoucherNo.Width = 80;
            txtVoucherNo.PreviewTextInput += txtVoucherNo_PreviewTextInput;
            txtVoucherNo.PreviewKeyDown += txtVoucherNo_PreviewKeyDown;

            vnSp.Children.Add(lblVno);
            vnSp.Children.Add(txtVoucherNo);

            mainSP = new StackPanel();
            mainSP.Children.Add(vsSp);
            mainSP.Children.Add(vnSp);


            CustomButton btnDeleteMultiple = new CustomButton();
            btnDeleteMultiple.Margin = new Thickness(10);
            btnDeleteMultiple.Content = "Delete Multiple";
            btnDeleteMultiple.Height = 25;
            btnDeleteMultiple.Width = 120;
            btnDeleteMultiple.Click += btnDeleteMultiple_Click;

            Grid mainGrid = new Grid();
            mainGrid.Children.Add(mainSP);

            return mainGrid;
        }

        private void txtVoucherSeries_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // With an empty series, Enter does nothing, so focus stays until a series is typed.
            if (e.Key == Key.Return)
            {
                if (!string.IsNullOrEmpty(txtVoucherSeries.Text))
                {
                    txtVoucherNo.Focus();
                }
            }
        }


        /// <summary>
        /// Creates a new grid on every call and adds it to mainGrid, so each click adds one more
        /// grid and repoints dg at the newest. GetVsVnList must run after this, because it writes
        /// to dg.ItemsSource.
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
            // Every column in this grid is defined by hand, so only the VS, VN and Select
            // properties of DeleteTransactionsData are shown.
            dg.LoadingRow += dg_LoadingRow;

            EntryDataGridTextColumn vsCol = new EntryDataGridTextColumn();
            vsCol.Header = "VS";
            vsCol.Width = 100;
            vsCol.IsReadOnly = true;
            Binding ttBinding7 = new Binding("VS");
            ttBinding7.Mode = System.Windows.Data.BindingMode.TwoWay;
            ttBinding7.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            vsCol.Binding = ttBinding7;

            EntryDataGridTextColumn vnCol = new EntryDataGridTextColumn();
            vnCol.Header = "VN";
            vnCol.Width = 100;
            vnCol.IsReadOnly = true;
            Binding ttBinding8 = new Binding("VN");
            ttBinding8.Mode = System.Windows.Data.BindingMode.TwoWay;
            ttBinding8.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            vnCol.Binding = ttBinding8;

            // Selection is the only editable column; VS and VN are read-only, so TwoWay on them
            // has no visible effect.
            selectCol = new EntryDataGridCheckBoxColumn();
            selectCol.Header = "Select";
            selectCol.Width = 100;
            Binding selectBinding = new Binding("Select");
            selectBinding.Mode = System.Windows.Data.BindingMode.TwoWay;
            selectBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            selectCol.Binding = selectBinding;

            dg.Columns.Add(vsCol);
            dg.Columns.Add(vnCol);
            dg.Columns.Add(selectCol);

            mainGrid.Children.Add(dg);
            Grid.SetRow(dg, 1);
            // Replaces the plain "Select" header with a TextBlock, so the check-all menu opens on
            // a right-click of the header.
            DataGridCheckBoxColumnsContextMenuMechanismForSelect();
        }

        /// <summary>
        /// FromDate is the date string passed to the constructor, sent as it stands; ToDate is
        /// today in yyyy-MM-dd. An empty result leaves the grid and the list unchanged.
        /// </summary>
        public void GetVsVnList()
        {

            XElement xEleForAllRecNo = new XElement("Header",
                                  new XElement("HeaderData",
                                      new XAttribute("FromDate", headerDate.ToString()),
                                      new XAttribute("ToDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                      new XAttribute("MenuItemId", _menuItemId)));
            string result = dch.GetResultFromDataBase(SPName.SP_DeleteTrans_GetTransactions.ToString(),
                                                      xEleForAllRecNo, TransType.Reports.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement repXEle = XElement.Parse(result);
                List<DeleteTransactionsData> transactionsDataList = GetAllTransactionsDataList(repXEle);
                // With filtering on, rows are added to the list already held, and one database
                // call is made per row. With filtering off, the list is replaced outright.
                if (newMId > 0)
                {
                    foreach (DeleteTransactionsData item in transactionsDataList)
                    {
                        int ex = CheckPendingsExecuted(item.VS, item.VN);
                        // Only a status of exactly 0 keeps the row; any other number drops it.
                        if (ex == 0)
                        {
                            _bodyDataSource.Add(item);
                        }
                    }
                }
                else
                {
                    _bodyDataSource = transactionsDataList;
                }
                               
                // Setting null first makes the grid reread the source even when the same list
                // instance is assigned again.
                dg.ItemsSource = null;
                dg.ItemsSource = _bodyDataSource;

            }

        }

        /// <summary>
        /// Stores the id and returns it. Calling it before GetVsVnList is what turns on the pending
        /// filter.
        /// </summary>
        public int GetTransactionsList(int mId)
        {
            return newMId = mId;
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for a null result, so a null reply counts the same as 0. A
        /// non-numeric reply throws a FormatException.
        /// </summary>
        private int CheckPendingsExecuted(string vs, int vn)
        {

            int status = 0;
            XElement xEleForAllRecNo = new XElement("Voucher",
                                    new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("VS", vs),
                                        new XAttribute("VN", vn)));
            string result = dch.GetResultFromDataBase(SPName.SP_Trans_Sel_PendingStatus.ToString(),
                                                          xEleForAllRecNo,
                                                          TransType.VoucherEntry.ToString());
            status = Convert.ToInt32(result);
            return status;

        }

        /// <summary>
        /// Each child element of the result root becomes one row, in document order; a root with no
        /// children yields an empty list.
        /// </summary>
        public List<DeleteTransactionsData> GetAllTransactionsDataList(XElement dataXEle)
        {
            List<DeleteTransactionsData> cashReceiptDataList = new List<DeleteTransactionsData>();
            foreach (XElement item in dataXEle.Elements())
            {
                DeleteTransactionsData reportData = GetCashReceiptsReportsData(item);
                cashReceiptDataList.Add(reportData);
            }
            return cashReceiptDataList;
        }

        /// <summary>
        /// Each element must carry VS and VN attributes. A missing attribute throws a
        /// NullReferenceException, and a non-numeric VN throws a FormatException.
        /// </summary>
        private DeleteTransactionsData GetCashReceiptsReportsData(XElement reportDataXEle)
        {
            DeleteTransactionsData processingRecsData = new DeleteTransactionsData();
            processingRecsData.VS = Convert.ToString(reportDataXEle.Attribute("VS").Value);
            processingRecsData.VN = Convert.ToInt32(reportDataXEle.Attribute("VN").Value);
            return processingRecsData;
        }

        /// <summary>
        /// Both menu items act on _bodyDataSource as a whole, not only on the visible rows.
        /// </summary>
        private void DataGridCheckBoxColumnsContextMenuMechanismForSelect()
        {
            MenuItem miCheckAll = new MenuItem { Header = "Check All" };
            miCheckAll.Click += miSelectCheckAll_Click;
            MenuItem miUncheckAll = new MenuItem { Header = "Uncheck All" };
            miUncheckAll.Click += miSelectUncheckAll_Click;
            ContextMenu cmiCheckAll = new ContextMenu();
            cmiCheckAll.Items.Add(miCheckAll);
            cmiCheckAll.Items.Add(miUncheckAll);
            TextBlock tbSelect = new TextBlock { Text = "Select" };
            tbSelect.Margin = new Thickness(20, 0, 0, 0);
            tbSelect.ContextMenu = cmiCheckAll;
            selectCol.Header = tbSelect;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {


        }

        private void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets the header "1". LoadingRow also fires
            // when a row container is reused, which keeps the numbers current after scrolling.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }




        /// <summary>
        /// Checks only that both boxes are non-empty. The number's text can still overflow Int32,
        /// for example "99999999999", and then voucherNo becomes 0 while the dialog still closes.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtVoucherNo.Text) && !string.IsNullOrEmpty(txtVoucherSeries.Text))
            {
                voucherSeries = txtVoucherSeries.Text;
                Int32.TryParse(txtVoucherNo.Text, out voucherNo);
                Close();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter the Voucher Series and Voucher No.");
            }
        }

        private void txtVoucherNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is swallowed here, so the number box never takes a space character.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Return)
            {
                // Enter confirms through DeleteTransactionProcess, and only a valid input sets
                // OKClicked and closes cwin. Invalid input leaves both windows open.
                if (DeleteTransactionProcess())
                {
                    cwin.OKClicked = true;
                    cwin.Close();
                }
            }
        }

        private void txtVoucherNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the input as handled drops the typed text, so a single non-numeric character
            // in a pasted or composed string rejects all of it.
            e.Handled = !AreAllValidNumericChars(e.Text);
        }

        private bool AreAllValidNumericChars(string str)
        {
            foreach (Char ch in str)
            {
                // Char.IsNumber also accepts non-ASCII numerals such as '½'. Int32.TryParse then
                // fails on them, which leaves voucherNo at 0.
                if (!Char.IsNumber(ch)) return false;
            }

            return true;
        }

        private void miSelectCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_bodyDataSource.Count > 0)
            {
                List<DeleteTransactionsData> ptdList = new List<DeleteTransactionsData>();
                foreach (DeleteTransactionsData item in _bodyDataSource)
                {
                    // Select is treated as an int flag, 1 for checked and 0 for unchecked. Any
                    // other value is kept as it is but still added to the new list.
                    if (item.Select == 0)
                    {
                        item.Select = 1;
                    }
                    ptdList.Add(item);
                }
                _bodyDataSource = ptdList;
                dg.ItemsSource = null;
                dg.ItemsSource = _bodyDataSource;
            }
        }

        private void miSelectUncheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_bodyDataSource.Count > 0)
            {
                List<DeleteTransactionsData> ptdList = new List<DeleteTransactionsData>();
                foreach (DeleteTransactionsData item in _bodyDataSource)
                {
                    // Mirrors check-all: only rows at exactly 1 are cleared, and every row is
                    // carried over into the new list.
                    if (item.Select == 1)
                    {
                        item.Select = 0;
                    }
                    ptdList.Add(item);
                }
                _bodyDataSource = ptdList;
                dg.ItemsSource = null;
                dg.ItemsSource = _bodyDataSource;
            }
        }

        /// <summary>
        /// Applies the same checks as btnOk_Click and also reports success, so the key handler
        /// knows when to close cwin. Both boxes must be non-empty; the parsed number may still be
        /// 0, as noted at btnOk_Click.
        /// </summary>
        private bool DeleteTransactionProcess()
        {
            bool isValid = false;
            if (!string.IsNullOrEmpty(txtVoucherNo.Text) && !string.IsNullOrEmpty(txtVoucherSeries.Text))
            {
                isValid = true;
                voucherSeries = txtVoucherSeries.Text;
                Int32.TryParse(txtVoucherNo.Text, out voucherNo);
                Close();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter the Voucher Series and Voucher No.");
            }
            return isValid;
        }
    }
}
