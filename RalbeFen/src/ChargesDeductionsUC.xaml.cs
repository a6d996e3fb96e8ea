/*
 * Lets the user enter charge and deduction rows against accounts in a grid, and builds each row
 * from the exchange rate, date, tax class, transaction type, total quantity and _cotq given to the
 * constructor. The constructors seed the bound collection with one blank row, load the account
 * list and the executive list, and hook the grid's row, edit and key handlers. The two fullest
 * constructors then apply any saved body configuration, and every constructor except the
 * configuration one renames the tax columns. When an edit ends on a last row that has an account
 * and a positive charge or deduction, a blank row is appended, so the grid keeps a trailing row
 * for input. Rows are deleted by selecting a row header and pressing Delete or using the menu
 * item, and at least one row is always kept.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ChargesDeductionsUC.xaml
    /// </summary>
    public partial class ChargesDeductionsUC : UserControl
    {
        /// <summary>
        /// Bound to dgBody, and it starts with one blank row. Every row added later is built from
        /// the same six context fields, so those fields must be set before the first row is
        /// created.
        /// </summary>
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        /// <summary>
        /// Filled once by ComboBoxesLists and then passed to the account combo handlers on every
        /// load and keystroke.
        /// </summary>
        List<CommonMstData> AccountList;
        MSGHelper msh = new MSGHelper();
        decimal _exchangeRate;
        DateTime _date;
        CommonMstData _taxClass;
        string _transactionType;
        /// <summary>
        /// Filled by reference while the saved body configuration is applied.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        decimal _totalQty;
        int _cotq;
        #region ctor
        ConfigurationHelper ch;
        public ChargesDeductionsUC(decimal exchangeRate, DateTime date, CommonMstData taxClass, string transactionType)
        {
            InitializeComponent();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            _exchangeRate = exchangeRate;
            _date = date;
            _taxClass = taxClass;
            _transactionType = transactionType;
            _totalQty = 0;
            _cotq = 0;
            userRequiredBodyDict = new Dictionary<string, string>();
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            // Seeds the grid with one blank row so there is always a row to type into.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(date, exchangeRate, taxClass, transactionType,_totalQty,_cotq));
            ComboBoxesLists();
            ColumnsForKOTBills();
            // Offers only executives whose Inactive is not 1 and whose GroupId is not 1.
            dgComboExecutive.ItemsSource = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executive)) && x.Inactive != 1 && x.GroupId != 1).ToList();
            dgBody.ItemsSource = _chargesDeductionDataSource;
            dgBody.LoadingRow += dgChargesDeductions_LoadingRow;
            dgBody.RowEditEnding += dgChargesDeductions_RowEditEnding;
            dgBody.PreviewKeyDown += dgChargesDeductions_PreviewKeyDown;
            // Runs after the grid is bound so that the saved settings act on the columns that
            // already exist.
            ApplyingConfiguration();
            DisableGSTName();
        }

        public ChargesDeductionsUC(decimal exchangeRate, DateTime date, CommonMstData taxClass, string transactionType,decimal totalQty,int cotq)
        {
            InitializeComponent();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            _exchangeRate = exchangeRate;
            _date = date;
            _taxClass = taxClass;
            _transactionType = transactionType;
            _totalQty = totalQty;
            _cotq = cotq;
            userRequiredBodyDict = new Dictionary<string, string>();
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _chargesDeductionDataSource.Add(new ChargesDeductionData(date, exchangeRate, taxClass, transactionType,_totalQty,_cotq));
            ComboBoxesLists();
            ColumnsForKOTBills();
            dgComboExecutive.ItemsSource = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executive)) && x.Inactive != 1 && x.GroupId != 1).ToList();
            dgBody.ItemsSource = _chargesDeductionDataSource;
            dgBody.LoadingRow += dgChargesDeductions_LoadingRow;
            dgBody.RowEditEnding += dgChargesDeductions_RowEditEnding;
            dgBody.PreviewKeyDown += dgChargesDeductions_PreviewKeyDown;
            ApplyingConfiguration();
            DisableGSTName();
        }

        /// <summary>
        /// Only initializes the component and the executive list. It creates no helpers, data
        /// source or grid handlers.
        /// </summary>
        public ChargesDeductionsUC(bool forConfiguration)
        {
            InitializeComponent();
            dgComboExecutive.ItemsSource = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executive)) && x.Inactive != 1 && x.GroupId != 1).ToList(); 
        }

        private void ApplyingConfiguration()
        {
            // Looks for the saved settings stored under "Charges Deductions". If there are none,
            // the grid keeps its layout from the XAML.
            var applyingDataXML = ch.GetApplyingConfiguraionXElementForCustomWindows("Charges Deductions");
            if (applyingDataXML != null)
            {
                foreach (var ele in applyingDataXML.Elements())
                {
                    // Only children named "Body" are applied. Any other child is ignored.
                    if (ele.Name.ToString().Equals("Body"))
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, ele, ref userRequiredBodyDict);
                    }
                }
            }
        }


        private void ColumnsForKOTBills()
        {
            // The exchange-rate value is rounded to an integer and compared with the
            // KOTTransactions menu id. When they match, both CC columns are removed from the grid.
            if (Convert.ToInt32(_exchangeRate) == Convert.ToInt32(MenuItemId.KOTTransactions))
            {
                dgBody.Columns.Remove(dgtcChargesInCC);
                dgBody.Columns.Remove(dgtcDeductionsInCC);
            }
        }

        /// <summary>
        /// Uses default context: the current time, a rate of 1, an empty tax class and an empty
        /// transaction type. Unlike the other full constructors, it does not remove the KOT columns
        /// or apply saved configuration.
        /// </summary>
        public ChargesDeductionsUC()
        {
            InitializeComponent();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _date = DateTime.Now;
            _exchangeRate = 1;
            _taxClass = new CommonMstData();
            _transactionType = string.Empty;
            _totalQty = 0;
            _cotq = 0;
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_date, _exchangeRate, _taxClass, _transactionType,_totalQty,_cotq));
            ComboBoxesLists();
            dgComboExecutive.ItemsSource = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executive)) && x.Inactive != 1 && x.GroupId != 1).ToList();
            dgBody.ItemsSource = _chargesDeductionDataSource;
            dgBody.LoadingRow += dgChargesDeductions_LoadingRow;
            dgBody.RowEditEnding += dgChargesDeductions_RowEditEnding;
            dgBody.PreviewKeyDown += dgChargesDeductions_PreviewKeyDown;
            DisableGSTName();

        }
        #endregion

        #region Events
        private void dgChargesDeductions_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes a row only in FullRow mode, which clicking a row header turns on. In
            // any other mode the key goes to the shared tab/last-cell helper.
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    // Nothing is deleted when only one row is left, so the grid never becomes
                    // empty.
                    if (_chargesDeductionDataSource.Count > 1)
                    {
                        ChargesDeductionData obj = (dgBody.CurrentCell.Item as ChargesDeductionData);
                        if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?","Yes","No"))
                        {
                            _chargesDeductionDataSource.Remove(obj);
                            // Renumbers the row headers, because LoadingRow only numbers rows as
                            // they are loaded.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _chargesDeductionDataSource.Count);
                            msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                        }
                    }
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // Whatever branch ran, the grid goes back to cell selection, so the next Delete
            // keypress needs a new row-header click.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void dgChargesDeductions_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // Appends a blank row only when the last row is complete. For example, if the last row
            // has Account.Id 7 and Charges 100, a new empty row is added. If its charges and
            // deductions are both 0, nothing is added.
            if (CanAddNewRow())
            {
                ChargesDeductionData newrow = new ChargesDeductionData(_date, _exchangeRate, _taxClass, _transactionType,_totalQty,_cotq);
                _chargesDeductionDataSource.Add(newrow);
            }
        }

        private bool CanAddNewRow()
        {
            // An empty collection gives false, so no row is appended to it here.
            if (_chargesDeductionDataSource.Count > 0)
            {
                ChargesDeductionData lastrow = (_chargesDeductionDataSource[_chargesDeductionDataSource.Count-1]);
                if (lastrow.Account.Id > 0 && (lastrow.Charges > 0 || lastrow.Deductions>0))
                {
                    return true;
                }
            }
            return false;
        }

        private void ComboBoxesLists()
        {
            AccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.DebitAccounts);
        }

        private void dgChargesDeductions_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Headers are 1-based, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Only the first row is checked, and only when there is more than one row. With two rows
        /// and a first row of Account.Id 3 and Deductions 50, the result is true. With a single
        /// row, i becomes 1, which is not less than Count, so the result is false.
        /// </summary>
        public bool Validation()
        {
            int i = 0;

            foreach (ChargesDeductionData row in _chargesDeductionDataSource)
            {
                i++;

                if (i < _chargesDeductionDataSource.Count)
                {
                    if (row.Account.Id > 0 &&(row.Charges>0 || row.Deductions>0))
                        return true;
                    else
                        return false;
                }
            }
            return false;
        }

        #region Delete
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switches to whole-row selection so that Delete or the menu item acts on this row.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = (dgBody.CurrentCell.Item as ChargesDeductionData);
        }

        private void miDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Follows the same keep-one-row rule and confirmation as the Delete key path.
            if (_chargesDeductionDataSource.Count > 1)
            {
                ChargesDeductionData obj = (dgBody.CurrentCell.Item as ChargesDeductionData);
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes","No"))
                {
                    _chargesDeductionDataSource.Remove(obj);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _chargesDeductionDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        #endregion
        ListHelper lh;
        private void dgComboAccount_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb != null)
            {
                cmb.Focus();
                ChargesDeductionData obj = cmb.DataContext as ChargesDeductionData;
                if (obj != null)
                {
                    List<CommonMstData> dataSource = new List<CommonMstData>();
                    // A new fetch is made only when the row has no account yet. Otherwise an empty
                    // list is passed along with the cached AccountList and the row's current
                    // account.
                    if (obj.Account.Id == 0)
                    {
                        dataSource = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.DebitAccounts);

                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, obj.Account, AccountList, dataSource);
                }
            }
        }

        private void dgComboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Each keystroke is passed to the shared combo helper with the account group, the
            // cached list and the debit-account type.
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, AccountList, TalleTor.LandevelEnums.MasterType.DebitAccounts);
        }
        #endregion

        private void DisableGSTName()
        {
            // When the option is set, the two tax columns are headed "VAT Rate" and "VAT" instead
            // of their XAML headers.
            if (LoginUserOptions.DisableGSTName)
            {
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
            }
        }
    }
}
