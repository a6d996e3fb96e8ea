/*
 * A WPF user control for entering payment rows (an account and an amount each) in a data grid, for
 * use inside a CustomWindow. The constructor seeds the bound collection with one row carrying the
 * exchange rate, loads the account and executive lists, wires the grid events and applies any
 * stored "Payments" layout. Finishing an edit on a complete last row appends a new blank row.
 * Deleting a row, by the Delete key in full-row mode or by the context menu, removes it, restores
 * a blank row if none is left and renumbers the row headers. Callers use Validation to check the
 * rows before accepting them.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PaymentsUC.xaml
    /// </summary>
    public partial class PaymentsUC : UserControl
    {
        #region Properties...
        /// <summary>
        /// Passed to the constructor and copied into each PaymentsData created here, so new rows
        /// carry the same rate as the first.
        /// </summary>
        decimal _exchangeRate = 0;

        public ObservableCollection<PaymentsData> _paymentsDataSource;
        /// <summary>
        /// Loaded once by ComboBoxesLists and shared by the account combo's Loaded and
        /// PreviewTextInput handlers.
        /// </summary>
        List<CommonMstData> AccountList;
        PaymentsData _data;
        MSGHelper msh;
        ConfigurationHelper ch;
        public CustomWindow cwin;
        /// <summary>
        /// Passed by ref to ch.ApplyingAdvancedBodyConfiguration, which may fill it while applying
        /// the Body configuration.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        #endregion

        #region Constructor...
        /// <summary>
        /// Order matters: the first row gets the rate before it is added, and the collection is
        /// seeded before it is bound to dgBody, so the grid opens with one editable row.
        /// </summary>
        public PaymentsUC(decimal exchangeRate)
        {
            InitializeComponent();
            _exchangeRate = exchangeRate;
            _data = new PaymentsData();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            cwin = new CustomWindow(this, "Ok", "Close", "Payments");
            cwin.Width = 1210;
            cwin.Height = 400;

            _data.ExchangeRate = _exchangeRate;
            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            _paymentsDataSource.Add(_data);
            ComboBoxesLists();
            userRequiredBodyDict = new Dictionary<string, string>();

            // Executives only, excluding rows whose Inactive is 1 and rows in group 1.
            this.dgComboExecutive.ItemsSource = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executive)) && x.Inactive != 1 && x.GroupId != 1).ToList();

            this.dgBody.ItemsSource = _paymentsDataSource;

            this.dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgPayments_LoadingRow);
            this.dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgPayments_RowEditEnding);
            this.dgBody.PreviewKeyDown += new KeyEventHandler(dgPayments_PreviewKeyDown);
            ApplyingConfiguration();
        }
        /// <summary>
        /// Sets only the executive combo source; _data, _paymentsDataSource, ch, msh and cwin stay
        /// null on an instance built this way.
        /// </summary>
        public PaymentsUC(bool forConfiguration)
        {
            InitializeComponent();
            this.dgComboExecutive.ItemsSource = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executive)) && x.Inactive != 1 && x.GroupId != 1).ToList();
        }
        #endregion
        /// <summary>
        /// If no "Payments" element is found nothing is applied; only child elements named "Body"
        /// are passed on, and they apply to dgBody.
        /// </summary>
        private void ApplyingConfiguration()
        {

            XElement dn = ch.GetApplyingConfiguraionXElementForCustomWindows("Payments");

            if (dn != null)
            {
                foreach (XElement element in dn.Elements())
                {
                    if (element.Name.ToString().Equals("Body"))
                    {
                        ch.ApplyingAdvancedBodyConfiguration(this.dgBody, null, null, element, ref userRequiredBodyDict);
                    }

                }
            }
        }

        private void ComboBoxesLists()
        {
            ListHelper lhelper = new ListHelper();
            MstTypeGroup mstTypes = new MstTypeGroup();

            AccountList = lhelper.GetTop50MastersFromDataBase(mstTypes.CashBankODAccountsGroup, MasterType.Account);
        }
        #region Payments...

        private void dgPayments_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Runs after every row edit, not only edits to the last row; whether a row is added
        /// depends only on the last row's state.
        /// </summary>
        private void dgPayments_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                PaymentsData data = new PaymentsData();
                data.ExchangeRate = _exchangeRate;
                _paymentsDataSource.Add(data);
            }
        }
        /// <summary>
        /// Only the last row is checked. Account id 5 with amount 100 gives true; amount 0 or
        /// account id 0 gives false, so no second blank row is added. An empty collection also
        /// gives false.
        /// </summary>
        private bool CanAddNewRow()
        {
            if (_paymentsDataSource.Count > 0)
            {
                PaymentsData data = _paymentsDataSource[_paymentsDataSource.Count - 1];
                if (data.Account.Id > 0 && data.Amount > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Full-row mode is switched on by clicking a row header. The final line resets the
        /// selection unit on every key press, so full-row mode lasts for at most one key.
        /// </summary>
        private void dgPayments_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    if (dgBody.CurrentCell != null)
                    {
                        // The last remaining row is never deleted, so the grid keeps at least one
                        // row.
                        if (_paymentsDataSource.Count > 1)
                        {
                            PaymentsData paymentData = dgBody.CurrentCell.Item as PaymentsData;
                            if (msh.MessageBox(MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No") == true)
                            {
                                _paymentsDataSource.Remove(paymentData);
                                RowAddingProcess();
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _paymentsDataSource.Count);
                                msh.MessageBox(MessageType.Question, "Row deleted successfully.");
                            }
                        }
                        dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                        dgBody.Focus();
                    }
                }
                else
                {
                    // Outside full-row mode the Delete key event is handed to this helper instead
                    // of removing a row.
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e );
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        /// <summary>
        /// Selects the current cell's row so the next Delete key press removes that row.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as PaymentsData;
        }
        /// <summary>
        /// Context-menu delete; works whatever the selection unit and follows the same confirm,
        /// remove, re-add blank and renumber steps as the Delete key.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dgBody.CurrentCell != null)
            {
                if (_paymentsDataSource.Count > 1)
                {
                    PaymentsData paymentData = dgBody.CurrentCell.Item as PaymentsData;
                    if (msh.MessageBox(MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No") == true)
                    {
                        _paymentsDataSource.Remove(paymentData);
                        RowAddingProcess();
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _paymentsDataSource.Count);
                        msh.MessageBox(MessageType.Question, "Row deleted successfully.");
                    }
                }
                dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }
        #endregion
        /// <summary>
        /// Rows with both account id and amount zero are skipped as blank. A row with both positive
        /// counts as complete. Any other mix fails at once. Example: (5, 100) and (0, 0) give true;
        /// (5, 0) gives false; a grid holding only (0, 0) gives false.
        /// </summary>
        public Boolean Validation()
        {
            int count = 0;
            foreach (PaymentsData data in _paymentsDataSource)
            {
                if (data.Account.Id == 0 && data.Amount == 0)
                {
                    continue;
                }
                if (data.Account.Id > 0 && data.Amount > 0)
                {
                    count++;
                }
                else
                {
                    return false;
                }
            }
            return count > 0;
        }
        /// <summary>
        /// Appends a row only when no row has both account id and amount zero. Deleting the only
        /// blank row therefore brings a fresh one back, and if a blank row still exists nothing
        /// changes.
        /// </summary>
        public void RowAddingProcess()
        {
            if (_paymentsDataSource != null)
            {
                List<PaymentsData> data = _paymentsDataSource.Where(x => x.Account.Id.Equals(0) && x.Amount.Equals(0)).ToList();
                if (data != null)
                {
                    if (data.Count == 0)
                    {
                        PaymentsData _data = new PaymentsData();
                        _data.ExchangeRate = _exchangeRate;
                        _paymentsDataSource.Add(_data);
                    }
                }
            }
        }

        /// <summary>
        /// Focuses the combo when its cell loads. For a row with no account yet a fresh top-50 list
        /// is read from the database; a row that already has an account passes an empty list. The
        /// helper then fills the combo from these lists and AccountList.
        /// </summary>
        private void dgComboAccount_Loaded(object sender, RoutedEventArgs e)
        {
            CustomComboBox comboBox = sender as CustomComboBox;
            if (comboBox != null)
            {
                comboBox.Focus();
                PaymentsData paymentData = comboBox.DataContext as PaymentsData;
                if (paymentData != null)
                {
                    List<CommonMstData> _top50List = new List<CommonMstData>();
                    if (paymentData.Account.Id == 0)
                    {
                        ListHelper lhelper = new ListHelper();
                        MstTypeGroup mstTypes = new MstTypeGroup();
                        _top50List = lhelper.GetTop50MastersFromDataBase(mstTypes.CashBankODAccountsGroup, MasterType.Account);
                    }

                    ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, paymentData.Account, AccountList, _top50List);
                }
            }
        }

        private void dgComboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            MstTypeGroup mstTypes = new MstTypeGroup();

            // Typed text is matched against AccountList within the CashBankODAccountsGroup types.
            ch.comboCommonMstPreviewTextInput(mstTypes.CashBankODAccountsGroup, sender as CustomComboBox, e, AccountList, MasterType.Account);


        }

        /// <summary>
        /// Focuses the date picker as soon as its cell loads, so typing goes straight into the
        /// date.
        /// </summary>
        private void dgtcInstrumentDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TransDatePicker).Focus();
        }
    }
}
