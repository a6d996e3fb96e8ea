/*
 * Shows a dialog for one of two jobs: putting the current sale on hold under a new voucher series
 * and number, or listing held vouchers and loading one back into a sale. A constructor takes one
 * of two view model types, builds the shared _data object bound to the header and button panels,
 * and wraps the control in a CustomWindow with Ok and Cancel. When the title is "Hold Voucher" it
 * proposes the series (given series plus "Hold") and the next free number. On Ok, hold mode checks
 * the series and number on screen, then against the database, and sets saveClicked. Otherwise it
 * takes the single checked grid row, splits its Voucher text into series and number, and fills the
 * matching view model. The caller reads the flags on _data after the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System.Xml.Linq;
using GarlaRex;
using TalleTor.DataModel;
using GarlaRex.Helpers;
using PrivoLia;
using System.Collections.ObjectModel;
using TalleTor.Constants;
using PrivoLia.HospitalManagementModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for HSPMedSaleHoldedVouchersUC.xaml
    /// </summary>
    public partial class HSPMedSaleHoldedVouchersUC : UserControl
    {
        /// <summary>
        /// Hosting window created in each constructor; both button handlers close it, and the
        /// caller reads _data afterwards.
        /// </summary>
        public ControlFactory.CustomWindow cwin;
        /// <summary>
        /// Shared state between dialog and caller: series, number, the Hold/UnHold mode flags and
        /// the saveClicked/okClicked results.
        /// </summary>
        public HoldedTransactionsData _data;
        HSPPatientsCommonWindowUC patientsSearchWin;

        /// <summary>
        /// Grid rows of held vouchers; the pending-fetch methods replace this collection outright,
        /// so they must also rebind the grid's ItemsSource.
        /// </summary>
        public ObservableCollection<HoldedTransactionsData> _voucherDataSource;
        ConfigurationHelper ch;

        DataConnHelper dch;
        int _menuItemId;

        /// <summary>
        /// Set by the medicines-sale constructor and read by the two-argument pending and fill
        /// methods.
        /// </summary>
        HSPMedicinesSalesViewModel _viewModel;
        /// <summary>
        /// Read only by the overloads that take a bool flag.
        /// </summary>
        HSPMedicinesSalesViewModel _SMviewModel;
        /// <summary>
        /// Set by the POS constructor and read by the ForNewPOS methods.
        /// </summary>
        AccPOSNewViewModel _viewModelNewPOS;

        /// <summary>
        /// Checked before isPos in both dispatchers (Ok and Get Pendings), so it wins when both are
        /// set.
        /// </summary>
        bool IsNewPOS = false;
        /// <summary>
        /// True only from the POS constructor; routes dispatch to the ForNewPOS methods.
        /// </summary>
        bool isPos = false;

        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Builds the dialog for a medicines-sale view model; the vno argument is not read here.
        /// </summary>
        public HSPMedSaleHoldedVouchersUC(string title, int menuItemId, string vs, int vno, HSPMedicinesSalesViewModel viewModel)
        {
            InitializeComponent();

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();

            patientsSearchWin = new HSPPatientsCommonWindowUC();

            _viewModel = viewModel;
            IsNewPOS = false;
            _data = new HoldedTransactionsData();

            // Starts with an empty collection so the grid shows nothing until pendings are
            // fetched.
            _voucherDataSource = new ObservableCollection<HoldedTransactionsData>();
            dgBody.ItemsSource = _voucherDataSource;

            _menuItemId = menuItemId;

            // Only the exact title "Hold Voucher" proposes a number; any other title leaves series
            // and number at the data object's defaults.
            if (title == "Hold Voucher")
            {
                // Held vouchers get their own series, e.g. vs "MS" gives "MSHold", so their
                // numbering is apart from the regular series.
                _data.VoucherSeries = vs + "Hold";

                FusilMenuItemData ci = new FusilMenuItemData();
                ci.MenuItemId = _menuItemId;
                ci.LastVoucherSeries = _data.VoucherSeries;

                VoucherHelper vh = new VoucherHelper();
                // The helper fills ci.LastVoucherNo in place; if the last held number is 41, the
                // proposal becomes 42.
                vh.GetLastVNoByGivenVoucherSeriesNoAndMenuItemId(ci);

                _data.VoucherNo = ci.LastVoucherNo + 1;
            }

            // Both panels share one object, so edits in the series and number boxes land directly
            // in _data for the validators.
            wpHoldedButtons.DataContext = _data;
            wpHeader.DataContext = _data;

            // 210 pixels fits the header-only hold layout; the UnHold handler grows the window to
            // 420 for the grid.
            cwin = new ControlFactory.CustomWindow(this, "Ok", "Cancel", title, true);
            cwin.Height = 210;
            cwin.Width = 415;

            // Restricts the number box to digits and blocks the space key.
            txtVoucherNo.PreviewTextInput += txtVoucherNo_PreviewTextInput;
            txtVoucherNo.PreviewKeyDown += txtVoucherNo_PreviewKeyDown;

            txtVoucherNo.Focus();
            txtVoucherNo.GotKeyboardFocus += txtVoucherNo_GotKeyboardFocus;


            txtVoucherSeries.GotKeyboardFocus += txtVoucherSeries_GotKeyboardFocus;

            txtVoucherSeries.PreviewKeyDown += txtVoucherSeries_PreviewKeyDown;

            txtVoucherSeries.TextChanged += txtVoucherSeries_TextChanged;

            // When the data object starts in hold mode, only the header panel shows; the grid and
            // the pending button stay hidden.
            if (_data.Hold == 1)
            {
                dgBody.Visibility = Visibility.Collapsed;

                wpPendingButton.Visibility = Visibility.Collapsed;

                wpHeader.Visibility = Visibility.Visible;
            }

            // Numbers rows in their headers as each row loads.
            dgBody.LoadingRow += dgBody_LoadingRow;

            cwin.btnOk.Click += btnOk_Click;
            cwin.btnCancel.Click += btnCancel_Click;
        }      
        
        /// <summary>
        /// Same setup as the other constructor, but it stores the POS view model and sets isPos so
        /// Ok and Get Pendings route to the ForNewPOS methods.
        /// </summary>
        public HSPMedSaleHoldedVouchersUC(string title, int menuItemId, string vs, int vno, AccPOSNewViewModel viewModel)
        {
            InitializeComponent();

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();

            _viewModelNewPOS = viewModel; 
            
            isPos = true;
            _data = new HoldedTransactionsData();

            patientsSearchWin = new HSPPatientsCommonWindowUC();

            _voucherDataSource = new ObservableCollection<HoldedTransactionsData>();
            dgBody.ItemsSource = _voucherDataSource;

            _menuItemId = menuItemId;

            if (title == "Hold Voucher")
            {
                _data.VoucherSeries = vs + "Hold";

                FusilMenuItemData ci = new FusilMenuItemData();
                ci.MenuItemId = _menuItemId;
                ci.LastVoucherSeries = _data.VoucherSeries;

                VoucherHelper vh = new VoucherHelper();
                vh.GetLastVNoByGivenVoucherSeriesNoAndMenuItemId(ci);

                _data.VoucherNo = ci.LastVoucherNo + 1;
            }

            wpHoldedButtons.DataContext = _data;
            wpHeader.DataContext = _data;


            cwin = new ControlFactory.CustomWindow(this, "Ok", "Cancel", title, true);
            cwin.Height = 210;
            cwin.Width = 415;

            txtVoucherNo.PreviewTextInput += txtVoucherNo_PreviewTextInput;
            txtVoucherNo.PreviewKeyDown += txtVoucherNo_PreviewKeyDown;

            txtVoucherNo.Focus();
            txtVoucherNo.GotKeyboardFocus += txtVoucherNo_GotKeyboardFocus;


            txtVoucherSeries.GotKeyboardFocus += txtVoucherSeries_GotKeyboardFocus;

            txtVoucherSeries.PreviewKeyDown += txtVoucherSeries_PreviewKeyDown;

            txtVoucherSeries.TextChanged += txtVoucherSeries_TextChanged;


            if (_data.Hold == 1)
            {
                dgBody.Visibility = Visibility.Collapsed;

                wpPendingButton.Visibility = Visibility.Collapsed;

                wpHeader.Visibility = Visibility.Visible;
            }

            dgBody.LoadingRow += dgBody_LoadingRow;

            cwin.btnOk.Click += btnOk_Click;
            cwin.btnCancel.Click += btnCancel_Click;
        }

        /// <summary>
        /// Every edit, typed or pasted, is passed through the space stripper, so a pasted "MS 01"
        /// becomes "MS01".
        /// </summary>
        void txtVoucherSeries_TextChanged(object sender, TextChangedEventArgs e)
        {
            AssignVoucherSeriesWithoutSpace(txtVoucherSeries.Text);
        }

        /// <summary>
        /// Rebuilds the text char by char, skipping only the ' ' character (tabs and other
        /// whitespace stay), then writes it back; any exception is swallowed.
        /// </summary>
        public void AssignVoucherSeriesWithoutSpace(string voucherseries)
        {
            try
            {
                string newvoucher = string.Empty;

                foreach (char c in voucherseries)
                {
                    if (c != ' ')
                    {
                        newvoucher += c;
                    }
                }

                // Writing Text resets the caret, so the next line moves it to the end to keep
                // typing continuous.
                txtVoucherSeries.Text = newvoucher;
                txtVoucherSeries.CaretIndex = txtVoucherSeries.Text.Length;
            }
            catch
            {
            }
        }

        void txtVoucherSeries_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Spaces are refused at key level, and the whole text is selected instead.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
                txtVoucherSeries.SelectAll();
            }
        }

        void txtVoucherSeries_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            txtVoucherSeries.SelectAll();
        }

        /// <summary>
        /// Clearing saveClicked tells the caller nothing was confirmed, even if Ok was tried before
        /// and failed validation.
        /// </summary>
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _data.saveClicked = false;
            cwin.Close();
        }

        /// <summary>
        /// In hold mode the local checks run first, so the database check runs only for a non-empty
        /// series and a positive number; other modes load the checked pending voucher.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (_data.Hold == 1)
            {
                if (WindowValidation())
                {
                    if (VNoAndSeriesValidation())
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
        /// Acts only when exactly one row is checked; with none or several, nothing happens and no
        /// message is shown. Each row's Voucher text is expected as series and number split by one
        /// space, e.g. "MSHold 42" gives series "MSHold" and number 42.
        /// </summary>
        private void GetPendingVoucherProcess()
        {
            List<string> pendingdocumentids = _voucherDataSource.Where(x => x.Select.Equals(1)).Select(x => x.Voucher.ToString()).ToList();

            if (pendingdocumentids != null && pendingdocumentids.Count == 1)
            {
                // The window is closed before loading, so any clear-data prompt or error message
                // appears after the dialog is gone.
                _data.okClicked = true;
                cwin.Close();

                foreach (string pendingdocumentid in pendingdocumentids)
                {
                    if (!string.IsNullOrEmpty(pendingdocumentid.Trim()))
                    {
                        // Splitting on single spaces means "MSHold  42" (two spaces) gives an
                        // empty arr[1], which the check below skips without a message.
                        string[] arr = pendingdocumentid.Trim().Split(new char[] { ' ' });
                        string voucherSeries_Copy = arr[0];

                        if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                        {
                            try
                            {
                                // A missing second part throws IndexOutOfRangeException and a
                                // non-numeric one throws from Convert.ToInt32; both land in the
                                // catch and show "Invalid Voucher Number."
                                string a = arr[1];
                                if (!string.IsNullOrEmpty(a))
                                {
                                    int voucherNo_Copy = Convert.ToInt32(arr[1]);

                                    // Same priority as Get Pendings: IsNewPOS, then isPos, then
                                    // the medicines-sale view model.
                                    if (IsNewPOS)
                                    {
                                        DoCopyVNoFillMechanismForHoldedVouchers(voucherSeries_Copy, voucherNo_Copy, IsNewPOS);
                                    }                                  
                                    else if(isPos)
                                    {
                                        DoCopyVNoFillMechanismForHoldedVouchersForNewPOS(voucherSeries_Copy, voucherNo_Copy);
                                    }
                                    else
                                    {
                                        DoCopyVNoFillMechanismForHoldedVouchers(voucherSeries_Copy, voucherNo_Copy);
                                    }
                                    
                                }
                            }
                            catch
                            {
                                msh.MessageBox(MessageType.Stop, "Invalid Voucher Number.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches to full-row selection and selects the row that owns the current cell.
        /// </summary>
        void dgRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as HoldedTransactionsData;
        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void txtVoucherNo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            txtVoucherNo.SelectAll();
        }

        void txtVoucherNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        void txtVoucherNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects the whole input if any character is not numeric; Char.IsNumber accepts any
            // Unicode numeric character, not only 0-9.
            e.Handled = !(AreAllValidNumericChars(e.Text));
        }

        /// <summary>
        /// An empty string has no characters to fail, so it returns true.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            foreach (Char c in str)
            {
                if (!Char.IsNumber(c))
                    return false;
            }
            return true;
        }

        private void radiobtnHold_Checked(object sender, RoutedEventArgs e)
        {
            // Restores the compact hold layout only when the bound Hold flag is 1 at the time the
            // handler runs.
            if (_data.Hold == 1)
            {
                cwin.Height = 210;

                dgBody.Visibility = Visibility.Collapsed;

                wpPendingButton.Visibility = Visibility.Collapsed;

                wpHeader.Visibility = Visibility.Visible;
            }
        }

        private void radiobtnUnHold_Checked(object sender, RoutedEventArgs e)
        {
            // Grows the window and shows the pending button; the grid itself is made visible only
            // once the fetch returns rows.
            if (_data.UnHold == 1)
            {
                cwin.Height = 420;

                wpHeader.Visibility = Visibility.Collapsed;

                wpPendingButton.Visibility = Visibility.Visible;
            }
        }

        bool VNoAndSeriesValidation()
        {
            // Sends one element such as <Voucher VN="42" VS="MSHold" MenuItemId="..."/> to the
            // validation procedure.
            XElement xElem = new XElement("Voucher",
                  new XAttribute("VN", _data.VoucherNo),
                  new XAttribute("VS", _data.VoucherSeries),
                  new XAttribute("MenuItemId", _menuItemId)

                  );

            string a = dch.GetResultFromDataBase(SPName.USP_VoucherNoAndSeriesValidationCheckXML.ToString(), xElem, TransType.dcTOCC.ToString());

            // Any non-empty result counts as a duplicate, and the hold is refused.
            if (!string.IsNullOrEmpty(a))
            {
                msh.MessageBox(MessageType.Stop, "This Voucher No already Exists.");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Checks series first, then number, and shows one message at a time; series "MSHold" with
        /// number 0 shows "Please enter Valid Voucher No."
        /// </summary>
        bool WindowValidation()
        {
            if (!string.IsNullOrEmpty(_data.VoucherSeries))
            {
                if (_data.VoucherNo > 0)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Stop, "Please enter Valid Voucher No.");
                    return false;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Stop, "Please enter Voucher Series.");
                return false;
            }
        }

        /// <summary>
        /// Always fetches with the ACC_POSSaleTrans menu item id, not the _menuItemId given to the
        /// constructor.
        /// </summary>
        private void btnGetPendings_Click(object sender, RoutedEventArgs e)
        {
            if (IsNewPOS)
            {
                DoPendingsProcess(PendingType.SalesInvoice, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACC_POSSaleTrans), IsNewPOS);
            }
            else if (isPos)
            {
                DoPendingsProcessForNewPOS(PendingType.SalesInvoice, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACC_POSSaleTrans));
            }
            else
            {
                DoPendingsProcess(PendingType.SalesInvoice, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACC_POSSaleTrans));
            }
        }

        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            // Branch and currency must both be selected (Id above zero) before fetching; otherwise
            // a message names the missing one.
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Currency.Id > 0)
                {
                    PendingsHelper ph = new PendingsHelper();
                    // The helper gets the header date as a yyyyMMdd string along with branch, menu
                    // item and currency ids.
                    _voucherDataSource = ph.GetHoldingTransactionsDataCollectionForHSMGNT(_viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);

                    if (_voucherDataSource.Count > 0)
                    {
                        dgBody.Visibility = Visibility.Visible;
                        // Rebinding is required because the grid still points at the collection
                        // that was replaced.
                        dgBody.ItemsSource = _voucherDataSource;
                    }
                    else
                    {
                        // With no results the grid keeps its previous state and the message names
                        // the header's party.
                        msh.MessageBox(MessageType.Stop, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Stop, "Please select the Currency.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Stop, "Please select the Branch.");
            }
        }

        /// <summary>
        /// Same flow as DoPendingsProcess, but it reads the POS view model's header and calls
        /// GetHoldingTransactionsDataCollection instead of the HSMGNT variant.
        /// </summary>
        private void DoPendingsProcessForNewPOS(PendingType pendingType, int menuItemId)
        {
            if (_viewModelNewPOS._headerData.Branch.Id > 0)
            {
                if (_viewModelNewPOS._headerData.Currency.Id > 0)
                {
                    PendingsHelper ph = new PendingsHelper();
                    _voucherDataSource = ph.GetHoldingTransactionsDataCollection(_viewModelNewPOS._headerData.Branch.Id, menuItemId, _viewModelNewPOS._headerData.Currency.Id, _viewModelNewPOS._headerData.DateAsyyyyMMdd);

                    if (_voucherDataSource.Count > 0)
                    {
                        dgBody.Visibility = Visibility.Visible;
                        dgBody.ItemsSource = _voucherDataSource;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Stop, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModelNewPOS._headerData.Party.Name + "'");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Stop, "Please select the Currency.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Stop, "Please select the Branch.");
            }
        }

       /// <summary>
       /// Fetches the held voucher's data as XML; an empty result shows "Please enter valid Voucher
       /// No." and a parse or fill error is shown as its message.
       /// </summary>
       private void DoCopyVNoFillMechanismForHoldedVouchers(string voucherSeries_Copy,int voucherNo_Copy)
        {
            try
            {
                string v1 = ch.GetHoldCopyVNoData(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACC_POSSaleTrans), voucherSeries_Copy, voucherNo_Copy);

                if (!string.IsNullOrEmpty(v1))
                {
                    XElement xMasterTableElem = XElement.Parse(v1);

                    bool result = true;
                    // Only a body with more than one row prompts; answering No keeps the existing
                    // rows.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!msh.MessageBox(MessageType.Stop, "Do you want to clear the data?", "Yes", "No"))
                        {
                            result = false;
                        }
                    }
                    if (result)
                    {
                        _viewModel._bodyDataSource.Clear(); ;
                    }
                    // The fill runs whether or not the rows were cleared.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoforhold(xMasterTableElem, false);


                    // The null check skips re-raising when no storage bin is set.
                    if ((object)(_viewModel._headerData.StorageBin) != null)
                        _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin; // to call header property changed for security deposit as it is in TB    
                }
                else
                {
                    msh.MessageBox(MessageType.Stop, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// POS variant: it confirms data exists for the series and number, then applies the same
        /// clear prompt, clearing and StorageBin re-assignment to the POS view model.
        /// </summary>
        private void DoCopyVNoFillMechanismForHoldedVouchersForNewPOS(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                string v1 = ch.GetHoldCopyVNoData(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACC_POSSaleTrans), voucherSeries_Copy, voucherNo_Copy);

                if (!string.IsNullOrEmpty(v1))
                {
                    bool result = true;
                    if (_viewModelNewPOS._bodyDataSource.Count > 1)
                    {
                        if (!msh.MessageBox(MessageType.Stop, "Do you want to clear the data?", "Yes", "No"))
                        {
                            result = false;
                        }
                    }
                    if (result)
                    {
                        _viewModelNewPOS._bodyDataSource.Clear(); ;
                    }


                    if ((object)(_viewModelNewPOS._headerData.StorageBin) != null)
                        _viewModelNewPOS._headerData.StorageBin = _viewModelNewPOS._headerData.StorageBin; // to call header property changed for security deposit as it is in TB    
                }
                else
                {
                    msh.MessageBox(MessageType.Stop, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Keeps at most one row checked: checking a row unchecks every other row, which matches
        /// the exactly-one rule in GetPendingVoucherProcess; unchecking changes nothing else.
        /// </summary>
        private void chbxSelect_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkbox = sender as CheckBox;
            if (checkbox != null)
            {
                HoldedTransactionsData data = checkbox.DataContext as HoldedTransactionsData;
                if (data != null)
                {
                    if (data.Select == 1)
                    {
                        List<HoldedTransactionsData> chckedlsit = _voucherDataSource.Where(x => !x.Equals(data)).ToList();

                        if (chckedlsit != null && chckedlsit.Count > 0)
                        {
                            foreach (HoldedTransactionsData d in chckedlsit)
                            {
                                d.Select = 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overload used when the IsNewPOS flag is set; it acts only when isnewpos is true and
        /// otherwise does nothing.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId, bool isnewpos)
        {
            if (isnewpos)
            {
                if (_SMviewModel._headerData.Branch.Id > 0)
                {
                    if (_SMviewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper ph = new PendingsHelper();
                        // Same fetch and rebinding as the POS variant, but driven by
                        // _SMviewModel's header.
                        _voucherDataSource = ph.GetHoldingTransactionsDataCollection(_SMviewModel._headerData.Branch.Id, menuItemId, _SMviewModel._headerData.Currency.Id, _SMviewModel._headerData.DateAsyyyyMMdd);

                        if (_voucherDataSource.Count > 0)
                        {
                            dgBody.Visibility = Visibility.Visible;
                            dgBody.ItemsSource = _voucherDataSource;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Stop, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _SMviewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Stop, "Please select the Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Stop, "Please select the Branch.");
                }
            }
        }

        /// <summary>
        /// Overload for the IsNewPOS path; with isnewpos false it returns without any action or
        /// message.
        /// </summary>
        private void DoCopyVNoFillMechanismForHoldedVouchers(string voucherSeries_Copy, int voucherNo_Copy, bool isnewpos)
        {
            try
            {
                if (isnewpos)
                {
                    string v1 = ch.GetHoldCopyVNoData(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ACC_POSSaleTrans), voucherSeries_Copy, voucherNo_Copy);

                    if (!string.IsNullOrEmpty(v1))
                    {
                        bool result = true;
                        // Same rule as the other fill methods: only more than one body row
                        // triggers the clear prompt.
                        if (_SMviewModel._bodyDataSource.Count > 1)
                        {
                            if (!msh.MessageBox(MessageType.Stop, "Do you want to clear the data?", "Yes", "No"))
                            {
                                result = false;
                            }
                        }
                        if (result)
                        {
                            _SMviewModel._bodyDataSource.Clear(); ;
                        }


                        if ((object)(_SMviewModel._headerData.StorageBin) != null)
                            _SMviewModel._headerData.StorageBin = _SMviewModel._headerData.StorageBin; // to call header property changed for security deposit as it is in TB    
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Stop, "Please enter valid Voucher No.");
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
    }
}
