/*
 * A dialog that either puts the current voucher on hold or lists held vouchers for taking one
 * back. The mode depends only on the title string passed in. In "Hold Voucher" mode it proposes
 * the given series plus "HOLD" and the number after the last one recorded for the menu item. On OK
 * it checks that the pair is filled in and not already stored, then sets saveClicked and closes.
 * In "Un Hold Voucher" mode it hides the header and fills a grid with held transactions for the
 * view model's branch, currency and date. The user picks one row to load back into the shared view
 * model, or deletes one or all held entries. The caller reads the outcome from the saveClicked and
 * okClicked flags on _data once the CustomWindow closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using System.Collections.ObjectModel;

using GarlaRex.Helpers;
using GarlaRex.ControlFactory;

using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.FusilEnums;

using GarlaRex;

using PrivoLia;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMHoldedVouchersUC.xaml
    /// </summary>
    public partial class SMHoldedVouchersUC : UserControl
    {
        /// <summary>
        /// Window that hosts this control, created in the constructor. Its Ok and Cancel buttons
        /// are wired to this control's handlers, and every path that ends the dialog calls its
        /// Close.
        /// </summary>
        public ControlFactory.CustomWindow cwin;
        /// <summary>
        /// Header data bound to wpHeader for series and number. It also carries the result flags
        /// that the caller reads after the window closes.
        /// </summary>
        public SMHoldedTransactionsData _data;
        /// <summary>
        /// Grid rows. DoPendingsProcess replaces this field with a new collection, so it also has
        /// to rebind dgBody.ItemsSource.
        /// </summary>
        public ObservableCollection<SMHoldedTransactionsData> _voucherDataSource;
        ConfigurationHelper ch;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Menu item used for the last-number lookup and for the duplicate check on hold.
        /// </summary>
        int _menuItemId;

        /// <summary>
        /// Shared POS view model. It supplies branch, currency and date for the pending query and
        /// receives the voucher that is taken off hold.
        /// </summary>
        AccountingPOSAdvancedViewModel _viewModel;
        /// <summary>
        /// The order of steps matters here. _data must exist before it becomes wpHeader's
        /// DataContext, and cwin must exist before un-hold mode resizes it and hides its OK button.
        /// DoPendingsProcess may already close cwin during construction.
        /// </summary>
        public SMHoldedVouchersUC(string title, int menuItemId,string vs, int vno, AccountingPOSAdvancedViewModel viewModel)
        {
            InitializeComponent();
         
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            _viewModel = viewModel;
            _data = new SMHoldedTransactionsData();
           
            _voucherDataSource = new  ObservableCollection<SMHoldedTransactionsData>();
            dgBody.ItemsSource = _voucherDataSource;
            _menuItemId = menuItemId;

            // Example: vs "SI" gives series "SIHOLD"; if the last number stored for SIHOLD under
            // this menu item is 7, VoucherNo becomes 8.
            if (title == "Hold Voucher")
            {
                _data.VoucherSeries = vs + "HOLD";
              FusilMenuItemData fmenuItemData = new FusilMenuItemData();
              fmenuItemData.MenuItemId = _menuItemId;
              fmenuItemData.LastVoucherSeries = _data.VoucherSeries;
              VoucherHelper vhelper = new VoucherHelper();
              // The helper writes LastVoucherNo into the passed object rather than returning it,
              // so the next line reads it from fmenuItemData.
              vhelper.GetLastVNoByGivenVoucherSeriesNoAndMenuItemId(fmenuItemData);
              _data.VoucherNo = fmenuItemData.LastVoucherNo + 1;
            }
            wpHeader.DataContext = _data;
            cwin = new CustomWindow(this, "Ok", "Cancel",title, true);
            cwin.Height =210;
            cwin.Width = 425;

            txtVoucherNo.PreviewTextInput += new TextCompositionEventHandler(txtVoucherNo_PreviewTextInput);
            txtVoucherNo.PreviewKeyDown += new KeyEventHandler(txtVoucherNo_PreviewKeyDown);
            txtVoucherSeries.KeyDown += new KeyEventHandler(txtVoucherSeries_KeyDown);
            txtVoucherNo.KeyDown += new KeyEventHandler(txtVoucherNo_KeyDown);
            txtVoucherNo.Focus();
            txtVoucherNo.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(txtVoucherNo_GotKeyboardFocus);
            txtVoucherSeries.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(txtVoucherSeries_GotKeyboardFocus);
            txtVoucherSeries.PreviewKeyDown += new KeyEventHandler(txtVoucherSeries_PreviewKeyDown);
            txtVoucherSeries.TextChanged += new TextChangedEventHandler(txtVoucherSeries_TextChanged);
            // Un-hold mode sets Hold to 0, so btnOk_Click takes the loading branch. It makes the
            // window taller for the grid and hides the OK button, so a row is confirmed with Enter
            // in the grid instead.
            if (title == "Un Hold Voucher")
            {
                _data.Hold = 0;
                dgBody.Visibility = Visibility.Hidden;
                wpHeader.Visibility = Visibility.Visible;
                cwin.Height = 460;
                wpHeader.Visibility = Visibility.Hidden;
                cwin.btnOk.Visibility = Visibility.Hidden;

                // Loads the held list right away. If branch or currency is missing, or nothing is
                // held, this shows a message and closes the window.
                DoPendingsProcess(PendingType.SalesInvoice, Convert.ToInt32(MenuItemId.AccountingPos_Advanced));
                // The spButton panel is shown only when the login option allows unholding.
                if (LoginUserOptions.EnableUnHoldingInPos == true)
                {
                    spButton.Visibility = System.Windows.Visibility.Visible;
                }
            }
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            cwin.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);
            this.Loaded += new RoutedEventHandler(SMHoldedVouchersUC_Loaded);
        }

        /// <summary>
        /// Assigning Text inside the handler raises TextChanged again. The second pass finds no
        /// spaces and assigns the same text, which ends the cycle.
        /// </summary>
        private void txtVoucherSeries_TextChanged(object sender, TextChangedEventArgs e)
        {
            AssignVoucherSeriesWithoutSpace(txtVoucherSeries.Text);
        }

        /// <summary>
        /// Rebuilds the text without spaces, for example "S I 1" becomes "SI1". The caret is moved
        /// to the end because replacing Text resets it. Empty input stays empty, and any exception
        /// is swallowed.
        /// </summary>
        public void AssignVoucherSeriesWithoutSpace(string voucherseries)
        {
            try
            {
                string str = string.Empty;
                foreach (char ch in voucherseries)
                {
                    if (ch != ' ')
                    {
                        str += ch;
                    }
                }
                this.txtVoucherSeries.Text = str;
                this.txtVoucherSeries.CaretIndex = this.txtVoucherSeries.Text.Length;
            }
            catch { }
        }

        /// <summary>
        /// Typing Space is blocked and selects all text instead. Spaces that arrive another way are
        /// removed by the TextChanged handler.
        /// </summary>
        void txtVoucherSeries_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
                txtVoucherSeries.SelectAll();
            }
        }

        /// <summary>
        /// Enter in the number box acts as OK. The key event arguments are passed where the click
        /// handler expects routed event arguments.
        /// </summary>
        void txtVoucherNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (cwin != null)
                    btnOk_Click(sender, e);

            }
        }

        /// <summary>
        /// Enter in the series box moves on to the number box, which gives the order series, then
        /// number, then OK.
        /// </summary>
        void txtVoucherSeries_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                txtVoucherNo.Focus();
            }
        }

        /// <summary>
        /// Grid cells and rows exist only after layout. This repeats the first-row focus and
        /// selection once the control has loaded, because the same attempt in the constructor may
        /// find them null.
        /// </summary>
        void SMHoldedVouchersUC_Loaded(object sender, RoutedEventArgs e)
        {
            if (_voucherDataSource != null && _voucherDataSource.Count > 0)
            {
                DataGridCell cell = DataGridHelper.GetCell(dgBody, 0, 1);
                if (cell != null)
                {
                    cell.Focus();
                }

                DataGridRow row = DataGridHelper.GetRow(dgBody, 0);
                if (row != null)
                {
                    row.IsSelected = true;
                }
               
            }
        }

        void txtVoucherSeries_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            txtVoucherSeries.SelectAll();
        }



        /// <summary>
        /// Rejects typed text unless every character is numeric. Char.IsNumber accepts any Unicode
        /// numeric character, not only 0-9.
        /// </summary>
        void txtVoucherNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
        }
        /// <summary>
        /// An empty string returns true, because the loop never runs.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                if (!Char.IsNumber(c)) return false;
            }
            return true;
        }
        /// <summary>
        /// Space is blocked at key level because it does not reliably reach PreviewTextInput.
        /// </summary>
        void txtVoucherNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        void txtVoucherNo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            txtVoucherNo.SelectAll();
        }
        /// <summary>
        /// Row headers are numbered from 1, so row index 0 shows "1".
        /// </summary>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Enter on a grid row makes that row the only selected one and marks the window as OK.
        /// Because Hold is 0 in this mode, btnOk_Click then goes to GetPendingVoucherProcess.
        /// </summary>
        void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (dgBody != null && dgBody.CurrentItem != null)
                {
                    SMHoldedTransactionsData data = dgBody.CurrentItem as SMHoldedTransactionsData;
                    if (data != null)
                    {
                        DeSelectRows();
                        data.Select = 1;
                        cwin.OKClicked = true;
                        btnOk_Click(sender, e);
                    }
                }
            }

        }
        /// <summary>
        /// Clears Select on every row. It does nothing on a null or empty source.
        /// </summary>
        private void DeSelectRows()
        {
            if (_voucherDataSource != null && _voucherDataSource.Count > 0)
            {
                foreach (SMHoldedTransactionsData data1 in _voucherDataSource)
                {
                    data1.Select = 0;

                }
            }
        }

        void radiobtnHold_Checked(object sender, RoutedEventArgs e)
        {
        }

        void radiobtnUnHold_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Hold 1 means validate and save the hold; any other value means take the single selected
        /// held voucher back.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_data.Hold == 1)
            {
                if (WindowValidation())
                {
                    if (VNoAndSeriesValidation() == true)
                    {
                        _data.saveClicked = true;
                        cwin.Close();
                    }
                }

            }
            else
            {
                GetPendingVoucherProcess();
            }

        }
        /// <summary>
        /// Checks the series before the number and focuses the box in error. A VoucherNo of zero or
        /// below is rejected.
        /// </summary>
        private bool WindowValidation()
        {
            if (!string.IsNullOrEmpty(_data.VoucherSeries))
            {
                if (_data.VoucherNo > 0)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter Valid Voucher No.");
                    txtVoucherNo.Focus();
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter Voucher Series.");
                txtVoucherSeries.Focus();
                return false;
            }
        }
        /// <summary>
        /// This method is used to 
        /// Check weather the VoucherNo and VoucherSeries provided
        /// is already exists or not 
        /// if exists , method will return false , Else    
        /// It will return true
        /// </summary>
        /// <returns></returns>
        private bool VNoAndSeriesValidation()
        {
            // Sends <Voucher VN VS MenuItemId/>. Any non-empty reply counts as a duplicate; its
            // content is not read.
            XElement xelemVoucher = new XElement("Voucher",
              new XAttribute("VN", _data.VoucherNo),
              new XAttribute("VS", _data.VoucherSeries),
              new XAttribute("MenuItemId", _menuItemId));
            string result = dch.GetResultFromDataBase(SPName.FC_GetBillNoBySeriesNo.ToString(), xelemVoucher, TransType.FC_GetBillNoByVSeriesVNo.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Error, "This Voucher No already Exists.");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Acts only when exactly one row has Select 1. With none or several it does nothing and
        /// the window stays open. The window closes before the voucher is loaded, so the view model
        /// is filled after the dialog ends.
        /// </summary>
        private void GetPendingVoucherProcess()
        {
            List<string> allselectedSeries = _voucherDataSource.Where(x => x.Select.Equals(1)).Select(x => x.Voucher.ToString()).ToList();

            if (allselectedSeries != null && allselectedSeries.Count == 1)
            {
                _data.okClicked = true;
                cwin.Close();

                foreach (string selectedSeries in allselectedSeries)
                {
                    if (!string.IsNullOrEmpty(selectedSeries.Trim()))
                    {
                        // The grid holds series and number as one string. Example: "SIHOLD 8"
                        // gives vs "SIHOLD" and vno 8. With no space, vsvNo[1] throws, and a
                        // non-numeric number fails conversion; both land in the catch below.
                        String[] vsvNo = selectedSeries.Trim().Split(' ');
                        string vs = vsvNo[0];
                        if (!string.IsNullOrEmpty(vs.ToLower()))
                        {
                            try
                            {
                                String vnu = vsvNo[1];
                                if (!string.IsNullOrEmpty(vnu))
                                {
                                    int vno = Convert.ToInt32(vsvNo[1]);
                                    DoCopyVNoFillMechanismForHoldedVouchers(vs,vno);

                                }
                            }
                            catch
                            {
                                msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Fetches the stored transaction for the POS menu item as XML. It clears the view model's
        /// body rows and records the hold series and number on its header before refilling it from
        /// that XML. An empty reply shows an error, and any parse or fill exception is shown as a
        /// warning.
        /// </summary>
        private void DoCopyVNoFillMechanismForHoldedVouchers(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string result = ch.GetCopyVNoData(Convert.ToInt32(MenuItemId.AccountingPos_Advanced), voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(result))
                {
                    XElement element = XElement.Parse(result);
                    this._viewModel._bodyDataSource.Clear();

                    _viewModel._headerData.HoldVoucherNo = voucherNo_Copy;
                    _viewModel._headerData.HoldVoucherSeries = voucherSeries_Copy;


                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(element, true, false);
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ee)
            {
                msh.MessageBox(MessageType.Warning, ee.Message);
            }
        }

        /// <summary>
        /// Cancel only resets saveClicked and leaves okClicked as it is.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _data.saveClicked = false;
            cwin.Close();
        }

        /// <summary>
        /// Runs the pending-list query again.
        /// </summary>
        private void btnGetPendings_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.SalesInvoice, Convert.ToInt32(MenuItemId.AccountingPos_Advanced));
        }
        /// <summary>
        /// Needs branch first and then currency on the view model. When either is missing, or the
        /// query returns no rows, it shows a message, sets okClicked and closes the window. Rows
        /// found are rebound and the first row is focused and selected; both lookups may return
        /// null before layout.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Currency.Id > 0)
                {
                    //dataGrid data
                    _voucherDataSource = GetSMHoldingTransactionsDataCollection(_viewModel._headerData.Branch.Id, menuItemId,
                        _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd, _viewModel._menuItemId);

                    if (_voucherDataSource != null && _voucherDataSource.Count > 0)
                    {
                        dgBody.Visibility = Visibility.Visible;
                        dgBody.ItemsSource = _voucherDataSource;


                        DataGridCell cell = DataGridHelper.GetCell(dgBody, 0, 1);
                        if (cell != null)
                        {
                            cell.Focus();
                        }

                        DataGridRow row = DataGridHelper.GetRow(dgBody, 0);
                        if (row != null)
                        {
                            row.IsSelected = true;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "There are no Transactions in Hold.");

                        _data.okClicked = true;
                        cwin.Close();
                    }

                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select the Currency.");
                    _data.okClicked = true;
                    cwin.Close();
                }

            }

            else
            {
                msh.MessageBox(MessageType.Error, "Please select the Branch.");
                _data.okClicked = true;
                cwin.Close();
            }
        }
        /// <summary>
        /// Sends &lt;PendingsData BranchId CurrencyId Date POSMenuItemId UserId&gt;&lt;Data
        /// MenuItemId/&gt;&lt;/PendingsData&gt;. Each child of the reply's root becomes one row:
        /// Voucher comes from its VoucherNo attribute and VoucherDate from its Date attribute, and
        /// a missing attribute leaves that property unset. An empty reply gives an empty
        /// collection, never null.
        /// </summary>
        public ObservableCollection<SMHoldedTransactionsData> GetSMHoldingTransactionsDataCollection(long branchId, int menuItemId,
            long currencyId, string dateAsString, int posMenuItemId)
        {
            ObservableCollection<SMHoldedTransactionsData> dataCollection = new ObservableCollection<SMHoldedTransactionsData>();

            XElement sall = new XElement("PendingsData",
               new XAttribute("BranchId", branchId),
               new XAttribute("CurrencyId", currencyId),
               new XAttribute("Date", dateAsString),
                 new XAttribute("POSMenuItemId", posMenuItemId),
               new XAttribute("UserId", LoginUserSession._userId));


            XElement data = new XElement("Data",
               new XAttribute("MenuItemId", menuItemId));

            sall.Add(data);

            string result = dch.GetResultFromDataBase(SPName.FC_GetPendingReceipts.ToString(), sall, TransType.FC_GetPendingReceipts.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement element = XElement.Parse(result);
                foreach (XElement ele in element.Elements())
                {
                    SMHoldedTransactionsData objData = new SMHoldedTransactionsData();
                    if (ele.Attribute("VoucherNo") != null)
                        objData.Voucher = ele.Attribute("VoucherNo").Value;


                    if (ele.Attribute("Date") != null)
                        objData.VoucherDate = ele.Attribute("Date").Value;




                    dataCollection.Add(objData);
                }
            }

            return dataCollection;
        }

        /// <summary>
        /// Keeps at most one row ticked. When the clicked row's Select reads 1 after the click,
        /// every other row is cleared; unticking changes nothing else.
        /// </summary>
        private void chbxSelect_Click(object sender, RoutedEventArgs e)
        {
            CheckBox senderCtrl = sender as CheckBox;
            if (senderCtrl != null)
            {
                SMHoldedTransactionsData data = senderCtrl.DataContext as SMHoldedTransactionsData;
                if (data != null)
                {
                    if (data.Select == 1)
                    {
                        List<SMHoldedTransactionsData> datas = _voucherDataSource.Where(x => !x.Equals(data)).ToList();
                        if (datas != null && datas.Count > 0)
                        {
                            foreach (SMHoldedTransactionsData otherData in datas)
                            {
                                otherData.Select = 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the highlighted grid row. The first highlighted row found becomes the only one
        /// with Select 1. If none is found, the rows already ticked are what
        /// RemoveHoldedTransactions deletes, and only the first of them leaves the grid. If the
        /// grid ends up empty the window closes; otherwise the first row gets focus and selection
        /// again.
        /// </summary>
        private void btnunhold_Click(object sender, RoutedEventArgs e)
        {
            bool isYes = msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Holded transaction?", "Yes", "No");
            if (isYes)
            {
                for (int i = 0; i < _voucherDataSource.Count(); i++)
                {

                    DataGridRow row = DataGridHelper.GetRow(dgBody, i);
                    if (row != null)
                    {
                        if (row.IsSelected)
                        {
                            SMHoldedTransactionsData data = _voucherDataSource[i];
                            if (data != null)
                            {
                                DeSelectRows();
                                data.Select = 1;
                                break;
                            }
                        }

                    }
                }

                RemoveHoldedTransactions();
                List<SMHoldedTransactionsData> dataCollection = _voucherDataSource.Where(x => x.Select.Equals(1)).ToList();
                if (dataCollection != null && dataCollection.Count() > 0)
                    _voucherDataSource.Remove(dataCollection[0]);

                if (_voucherDataSource.Count() == 0)
                {
                    cwin.Close();
                }
                else
                {
                    DataGridCell cell = DataGridHelper.GetCell(dgBody, 0, 1);
                    if (cell != null)
                    {
                        cell.Focus();
                    }

                    DataGridRow row = DataGridHelper.GetRow(dgBody, 0);
                    if (row != null)
                    {
                        row.IsSelected = true;
                    }
                }
                _data.okClicked = true;

                msh.MessageBox(MessageType.Error, "Holded transaction is deleted sucessfully.");

            }
        }

        private void btnunholdAll_Click(object sender, RoutedEventArgs e)
        {
            bool isYes = msh.MessageBox(MessageType.Error, "Are you sure, want to delete the all Holded transactions?", "Yes", "No");
            if (isYes)
            {
                // The projection is used only for its side effect of setting Select to 1 on every
                // row. ToList forces it to run, because a lazy Select alone would never execute
                // the assignment.
                List<int> list = _voucherDataSource.Select(x => x.Select = 1).ToList();
                RemoveHoldedTransactions();

                _voucherDataSource.Clear();

                msh.MessageBox(MessageType.Error, "All Holded transactions are deleted sucessfully.");
                _data.okClicked = true;
                cwin.Close();
            }
        }

        /// <summary>
        /// Builds &lt;Hold MenuItemId&gt;&lt;HoldData VS VN/&gt;...&lt;/Hold&gt; from every row
        /// with Select 1. An entry whose number cannot be parsed shows a message and is left out.
        /// Any other exception is swallowed, so the calling handlers carry on with their grid
        /// updates and messages.
        /// </summary>
        private void RemoveHoldedTransactions()
        {
            try
            {
                List<string> allselectedSeries = _voucherDataSource.Where(x => x.Select.Equals(1)).Select(x => x.Voucher.ToString()).ToList();
                if (allselectedSeries != null && allselectedSeries.Count > 0)
                {
                    XElement sall = new XElement("Hold",
                       new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingPos_Advanced)));

                    foreach (string selectedSeries in allselectedSeries)
                    {
                        if (!string.IsNullOrEmpty(selectedSeries.Trim()))
                        {
                            String[] vsvNo = selectedSeries.Trim().Split(' ');
                            string vs = vsvNo[0];
                            if (!string.IsNullOrEmpty(vs.ToLower()))
                            {
                                try
                                {
                                    String vnu = vsvNo[1];
                                    if (!string.IsNullOrEmpty(vnu))
                                    {
                                        int vno = Convert.ToInt32(vsvNo[1]);
                                        XElement data = new XElement("HoldData",
                                          new XAttribute("VS", vs),
                                          new XAttribute("VN", vno));
                                        sall.Add(data);
                                    }
                                }
                                catch
                                {
                                    msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                                }
                            }
                        }
                    }
                    // Uses the same stored procedure name as the pending query; the TransType
                    // value is what selects removal. The reply is not used.
                    string result = dch.GetResultFromDataBase(SPName.FC_GetPendingReceipts.ToString(), sall, TransType.FC_RemoveHoldedTransactions.ToString());
                }
            }
            catch
            {

            }
        }
    }
}
