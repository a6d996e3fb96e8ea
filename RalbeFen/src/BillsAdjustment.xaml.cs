namespace RalbeFen
{
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using PrivoLia;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;
    using TalleTor.LandevelEnums;
    using DataConnHelper = TalleTor.Helpers.DataConnHelper;

    /// <summary>
    /// The transaction screens' bills adjustment window: the party's pending bills (the
    /// "Pendings" request of VoucherDataHelper.BillsAdjustmentInputsXElement, read with
    /// PGetBillsAdjustments as the medicines sales reads them) with the amount to set off against
    /// each. Auto Adjust spreads the voucher's amount over the bills from the top; OK keeps the
    /// bills with an adjustment in _viewModel._billsAdjustmentsDataSource, which the callers take.
    /// </summary>
    public partial class BillsAdjustment : UserControl
    {
        public BillsAdjustmentsViewModel _viewModel = new BillsAdjustmentsViewModel();
        public CustomWindow cwin;
        MSGHelper msh = new MSGHelper();
        internal decimal _billValue;
        bool _limitToBillValue;

        /// <summary>
        /// billValue is the voucher's amount open for adjustment; with limitToBillValue the
        /// adjustments may not exceed it. In edit mode the bills keep the voucher's own saved
        /// adjustments (existing) and their balance counts them back.
        /// </summary>
        /// <summary>
        /// The bills of a loyalty card's customer: the card number is already in the inputs
        /// (BillsAdjustmentInputsXElementForLCardNo), so the window is the same.
        /// </summary>
        public BillsAdjustment(XElement inputsXElement, decimal billValue, bool editMode, bool atEditMode, ObservableCollection<BillsAdjustmentsData> existing, bool shouldPopulate, int menuItemId, string cardNo)
            : this(inputsXElement, billValue, editMode, atEditMode, existing, shouldPopulate, menuItemId)
        {
        }

        public BillsAdjustment(XElement inputsXElement, decimal billValue, bool editMode, bool atEditMode, ObservableCollection<BillsAdjustmentsData> existing, bool shouldPopulate, int menuItemId)
        {
            InitializeComponent();
            _billValue = billValue;
            _limitToBillValue = shouldPopulate;
            string result = new DataConnHelper().GetResultFromDataBase(SPName.PGetBillsAdjustments.ToString(), inputsXElement, PrivoLia.TransType.AccBillAdjustments.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement xe in XElement.Parse(result).Elements())
                {
                    _viewModel._billsAdjustmentsDataSource = GetBillsAdjustmentsDataWithBalance(_viewModel._billsAdjustmentsDataSource, existing, GetBillsAdjustmentsData(xe), editMode);
                }
            }
            _viewModel.UpdateSummaryData();
            dgBody.ItemsSource = _viewModel._billsAdjustmentsDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            cwin = new CustomWindow(this, "OK", "Cancel", "Bills Adjustment", true);
            cwin.Width = 700;
            cwin.Height = 450;
            cwin.btnOk.Click += btnOk_Click;
            this.Loaded += (s, e) => chbxAutoAdjust.IsChecked = _viewModel._headerData.AutoAdjust == 1;
        }

        /// <summary>One pending bill as the pendings request returns it.</summary>
        public BillsAdjustmentsData GetBillsAdjustmentsData(XElement xe)
        {
            BillsAdjustmentsData data = new BillsAdjustmentsData(_viewModel);
            data.PendingId = Convert.ToInt64(Value(xe, "PendingId", "0"));
            data.Date = Value(xe, "Date", string.Empty);
            data.VoucherNo = Value(xe, "VoucherNo", string.Empty);
            data.RefBillNo = Value(xe, "RefBillNo", string.Empty);
            data.RefBillDate = Value(xe, "RefBillDate", string.Empty);
            data.AgainstTransId = Convert.ToInt64(Value(xe, "AgainstTransId", "0"));
            data.PendingRaised = Convert.ToDecimal(Value(xe, "PendingRaised", "0"));
            data.Balance = Convert.ToDecimal(Value(xe, "PendingBalance", "0"));
            return data;
        }

        /// <summary>
        /// Adds the bill to bills when it has a balance left: it keeps the voucher's saved
        /// adjustment of it (existing), whose amount counts back into the balance in edit mode.
        /// </summary>
        public ObservableCollection<BillsAdjustmentsData> GetBillsAdjustmentsDataWithBalance(ObservableCollection<BillsAdjustmentsData> bills, ObservableCollection<BillsAdjustmentsData> existing, BillsAdjustmentsData data, bool editMode)
        {
            BillsAdjustmentsData old = existing == null ? null : existing.FirstOrDefault(x => x.PendingId == data.PendingId);
            if (old != null)
            {
                data.Adjustments = old.Adjustments;
                if (editMode)
                {
                    data.Balance += old.Adjustments;
                }
            }
            if (data.Balance != decimal.Zero)
            {
                bills.Add(data);
            }
            return bills;
        }

        private static string Value(XElement xe, string name, string empty)
        {
            return xe.Attribute(name) != null ? xe.Attribute(name).Value : empty;
        }

        private void chbxAutoAdjust_Changed(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.AutoAdjust = chbxAutoAdjust.IsChecked == true ? 1 : 0;
            // From the top down each bill takes its balance while the amount lasts, e.g. 150
            // against balances 100, 80 and 40 gives 100, 50 and 0; unticked, every adjustment is 0.
            decimal remaining = _viewModel._headerData.AutoAdjust == 1 ? _billValue : 0;
            foreach (BillsAdjustmentsData data in _viewModel._billsAdjustmentsDataSource)
            {
                data.Adjustments = Math.Min(remaining, data.Balance);
                remaining -= data.Adjustments;
            }
            _viewModel.UpdateSummaryData();
        }

        private void dgBody_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => _viewModel.UpdateSummaryData()));
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.UpdateSummaryData();
            if (_viewModel._billsAdjustmentsDataSource.Any(x => x.Adjustments < 0 || x.Adjustments > x.Balance))
            {
                msh.MessageBox(MessageType.Warning, "Adjustment should not exceed the balance.");
                return;
            }
            if (_limitToBillValue && _viewModel._footerData.Adjustments > _billValue)
            {
                msh.MessageBox(MessageType.Warning, "Adjustments should not exceed the bill value " + _billValue + ".");
                return;
            }
            _viewModel._billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>(_viewModel._billsAdjustmentsDataSource.Where(x => x.Adjustments > 0));
            cwin.OKClicked = true;
            cwin.Close();
        }
    }
}
