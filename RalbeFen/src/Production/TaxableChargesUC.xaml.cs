/*
 * A WPF control for editing a grid of taxable charge and deduction lines, shown in a CustomWindow
 * with Ok and Close buttons. The main constructor stores the exchange rate, date, tax class and
 * transaction type, builds a header item and a one-row collection from them, loads the account
 * list, binds the grid, wires its events and then applies XML column configuration. A new blank
 * row is appended when a row edit ends and the last row has an account plus a positive charge or
 * deduction. Rows are deleted through the Delete key or a menu item, but never below one row.
 * Validation uses the same completeness rule, skipping the trailing entry row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

using TalleTor.Constants;
using TalleTor.DataModel;

using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

using TalleTor.LandevelEnums;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Production
{
    /// <summary>
    /// Interaction logic for TaxableChargesUC.xaml
    /// </summary>
    public partial class TaxableChargesUC : UserControl
    {
        #region Global Variables
        /// <summary>
        /// Replaced by the constructor argument; every row created later is stamped with this date.
        /// </summary>
        private DateTime _date = DateTime.Now;
        private  CommonMstData _taxClass = new CommonMstData();
        /// <summary>
        /// Bound to dgBody. It starts with one row, and its last row is normally the blank entry
        /// row.
        /// </summary>
        public ObservableCollection<TaxableChargesData> _taxableChargesDataSource;
        /// <summary>
        /// Filled once in ComboBoxesLists and shared by all the account combo handlers.
        /// </summary>
        private List<CommonMstData> AccountList;
        /// <summary>
        /// Set only by the main constructor, so dgComboAccount_Loaded does nothing in a control
        /// built with the configuration constructor.
        /// </summary>
        bool constructorOpen = false;

        private decimal _exchangeRate;
        /// <summary>
        /// A separate instance from any row, bound to spHeader; its PreVAT value is copied to rows.
        /// </summary>
        public TaxableChargesData _headerData;

        ConfigurationHelper ch;
        MSGHelper msh;
        public CustomWindow cwin;

        private string _transactionType = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters here: the fields must be set before the header and first row are built,
        /// and ch must exist before ComboBoxesLists and ApplyingConfiguration use it.
        /// </summary>
        public TaxableChargesUC(decimal exchangeRate, DateTime date, CommonMstData taxClass, string transactionType)
        {
            InitializeComponent();
            _transactionType = transactionType;

            ch = new ConfigurationHelper();
            msh = new MSGHelper();

            cwin = new CustomWindow(this, "Ok", "Close", "Taxable Charges");
            // The window size is fixed here, not taken from configuration.
            cwin.Width = 900;
            cwin.Height = 400;
            
            _exchangeRate = exchangeRate;
            _date = date;
            _taxClass = taxClass;
            // Built from the same arguments as the rows, but never added to the grid.
            _headerData = new TaxableChargesData(date, exchangeRate, taxClass, transactionType);
            // Set before the grid is bound, so account combos in loading rows are populated.
            constructorOpen = true;

            _taxableChargesDataSource = new ObservableCollection<TaxableChargesData>();
            // Seed entry row. Validation skips it as long as it stays last.
            _taxableChargesDataSource.Add(new TaxableChargesData(date, exchangeRate, taxClass, transactionType));

            ComboBoxesLists();

            spHeader.DataContext = _headerData;
            // Executive choices are the Section-type masters that are not marked Inactive = 1 and
            // whose GroupId is not 1.
            dgComboExecutive.ItemsSource = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Section)) && x.Inactive != 1 && x.GroupId != 1).ToList(); ;
            dgBody.ItemsSource = _taxableChargesDataSource;
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgChargesDeductions_LoadingRow);
            dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgChargesDeductions_RowEditEnding);
            dgBody.PreviewKeyDown += new KeyEventHandler(dgChargesDeductions_PreviewKeyDown);
            // Runs last, once ch exists and the XAML columns are created.
            ApplyingConfiguration();
        }

        /// <summary>
        /// Only builds the visual tree. ch, msh and the collection stay null, no handlers are
        /// wired, and constructorOpen stays false.
        /// </summary>
        public TaxableChargesUC(bool forConfiguration)
        {
            InitializeComponent();
        }
        #endregion

        #region Configuration
        private void ApplyingConfiguration()
        {
            // When no configuration exists under "Charges Deductions", the columns keep their XAML
            // settings.
            XElement xmlElement = ch.GetApplyingConfiguraionXElementForCustomWindows("Charges Deductions");

            if (xmlElement != null)
            {
                foreach (var element in xmlElement.Elements())
                {
                    // Header elements are accepted but change nothing; only the children of Body
                    // are applied.
                    if (element.Name.ToString().Equals("Header"))
                    {
                    }
                    else if (element.Name.ToString().Equals("Body"))
                    {
                        // Body Configuration
                        foreach (var node in element.Elements())
                        {
                            BodyConfiguration(node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each body node is expected to carry a ColumnName attribute, since Attribute returns null
        /// when it is absent.
        /// </summary>
        private void BodyConfiguration(XElement bodyElement)
        {
            string columnName = bodyElement.Attribute("ColumnName").Value;

            // Names are matched exactly and case-sensitively, so a node whose name differs, such
            // as "VAT Rate" instead of "VATRate", falls to default and is ignored.
            switch (columnName)
            {
                case "Account":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtmpAccount, null);
                    break;
                case "Charges":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcCharges, null);
                    break;
                case "Charges In CC":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcChargesInCC, null);
                    break;
                case "Abeitment":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcAbeitment, null);
                    break;
                case "Ass Val":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcAssVal, null);
                    break;
                case "ST Rate":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcSTRate, null);
                    break;
                case "ST":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcST, null);
                    break;
                case "Ed Cess Rate":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcEdCessRate, null);
                    break;
                case "Ed Cess":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcEdCess, null);
                    break;
                case "SH Ed Cess Rate":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcSHEdCessRate, null);
                    break;
                case "SH Ed Cess":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcSHEdCess, null);
                    break;
                case "VATRate":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcVATRate, null);
                    break;
                case "VAT":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcVAT, null);
                    break;
                case "VAT In CC":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcVATInCC, null);
                    break;
                case "Total Charges":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcTotalCharges, null);
                    break;
                case "Deductions":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcDeductions, null);
                    break;
                case "Deductions In CC":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcDeductionsInCC, null);
                    break;
                case "Executive":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgComboExecutive, null);
                    break;
                case "Line Info":
                    ch.ApplyCustomWindowBodyFieldConfiguration(bodyElement, string.Empty, dgtcLineInfo, null);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region DataGrid Events
        /// <summary>
        /// A Delete press in FullRow mode, which a row-number click sets, removes the current row.
        /// Any other Delete press goes to DataGridHelper. The selection unit always ends as
        /// CellOrRowHeader.
        /// </summary>
        private void dgChargesDeductions_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    // With only one row, nothing is deleted and the grid just leaves full-row
                    // mode.
                    if (_taxableChargesDataSource.Count > 1)
                    {
                        // The row is taken from the current cell, not from SelectedItem.
                        var currentRow = dgBody.CurrentCell.Item as TaxableChargesData;
                        if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _taxableChargesDataSource.Remove(currentRow);
                            // Headers are set only in LoadingRow, so the rows after the deleted
                            // one are renumbered here.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _taxableChargesDataSource.Count);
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
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Fires whenever a row edit ends, on any row. For example, if the last row has Account.Id
        /// 5, Charges 0 and Deductions 100, a blank row is appended. If the last row is still
        /// blank, nothing is added, which keeps only one trailing entry row.
        /// </summary>
        void dgChargesDeductions_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                var drp = new TaxableChargesData(_date, _exchangeRate, _taxClass, _transactionType);
                // New rows inherit the current header PreVAT, matching what chbxPreVAT_Click
                // applied to the existing rows.
                drp.PreVAT = _headerData.PreVAT;
                _taxableChargesDataSource.Add(drp);
            }
        }

        /// <summary>
        /// Completeness rule, also used in Validation: Account.Id above zero and either Charges or
        /// Deductions above zero. An empty collection gives false.
        /// </summary>
        private bool CanAddNewRow()
        {
            if (_taxableChargesDataSource.Count > 0)
            {
                var last = _taxableChargesDataSource[_taxableChargesDataSource.Count - 1];
                if (last.Account.Id > 0 && (last.Charges > 0 || last.Deductions > 0))
                    return true;
            }
            return false;
        }

        void dgChargesDeductions_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row numbers are 1-based: index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region ComboBox
        private void ComboBoxesLists()
        {
            MstTypeGroup mstTypeGroup = new MstTypeGroup();
            AccountList = new List<CommonMstData>();
            // Accounts come from the AccountsGroup for the branch, under MasterType.OtherEntry.
            AccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(mstTypeGroup.AccountsGroup, MasterType.OtherEntry);
        }
        #endregion

        #region DataGrid Helper

        /// <summary>
        /// Clicking a row number switches to full-row selection, which tells the Delete key handler
        /// to remove the whole row.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as TaxableChargesData;
        }

        /// <summary>
        /// Menu deletion follows the same rules as the Delete key: confirmation is asked, at least
        /// one row is kept, and headers are renumbered.
        /// </summary>
        private void miDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_taxableChargesDataSource.Count > 1)
            {
                var currentRow = dgBody.CurrentCell.Item as TaxableChargesData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _taxableChargesDataSource.Remove(currentRow);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _taxableChargesDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        #endregion

        #region Clicks
        /// <summary>
        /// Pushes the header's PreVAT to every existing row, overwriting any per-row value.
        /// </summary>
        private void chbxPreVAT_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (var item in _taxableChargesDataSource)
            {
                item.PreVAT = _headerData.PreVAT;
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Trace for three rows (complete, complete, blank): rows 1 and 2 pass, row 3 is skipped,
        /// and the result is 3 &gt; 1, true. If row 2 were incomplete, the result would be false at
        /// once.
        /// </summary>
        public bool Validation()
        {
            int cnt = 0;
            foreach (var item in _taxableChargesDataSource)
            {
                cnt = cnt + 1;
                // The last row is skipped, since it is the trailing entry row added after each
                // completed edit. Every earlier row must be complete for the result to be
                // true. With one row, or none, this returns false.
                if (cnt < _taxableChargesDataSource.Count)
                {
                    if (item.Account.Id > 0 && (item.Charges > 0 || item.Deductions > 0))
                        continue;
                    else
                        return false;
                }
            }
            // cnt now equals the row count, so true needs at least one checked row in front of the
            // entry row.
            return cnt > 1;
        }

        /// <summary>
        /// Runs for each account combo as it loads. It skips work before the main constructor
        /// finishes and while CustomComboBox.accoountWindowOpened is set.
        /// </summary>
        private void dgComboAccount_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (constructorOpen)
            {
                if (!CustomComboBox.accoountWindowOpened)
                {
                    var combo = sender as ComboBox;
                    if (combo != null)
                    {
                        var data = combo.DataContext as TaxableChargesData;
                        if (data != null)
                        {
                            List<CommonMstData> CashAndBankAccountList = new List<CommonMstData>();
                            // Only a row with no account yet gets a fresh cash-and-bank list. Rows
                            // that already have an account pass an empty list together with the
                            // shared AccountList.
                            if (data.Account.Id == 0)
                            {
                                MstTypeGroup mstTypeGroup = new MstTypeGroup();
                                CashAndBankAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(mstTypeGroup.AccountsGroup, MasterType.OtherEntry);
                            }

                            ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.Account, AccountList, CashAndBankAccountList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Account PreviewTextInput Event.
        /// </summary>
        /// <param name="sender">Combobox which PreviewTextInput event has been Raised.</param>
        /// <param name="e">TextCompositionEventArgs Argument.</param>
        private void dgComboAccount_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Typed text is handled by the helper against the shared AccountList within the
            // AccountsGroup.
            MstTypeGroup mstTypeGroup = new MstTypeGroup();
            ch.comboCommonMstPreviewTextInput(mstTypeGroup.AccountsGroup, sender as ComboBox, e, AccountList, MasterType.OtherEntry);
        }

        /// <summary>
        /// Account PreviewKeyDown Event.
        /// </summary>
        /// <param name="sender">Combobox which PreviewKeyDown event has been Raised.</param>
        /// <param name="e">KeyEventArgs Argument.</param>
        private void dgComboAccount_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Key handling uses the same group, list and master type as the text input handler, so
            // both behave alike.
            MstTypeGroup mstTypeGroup = new MstTypeGroup();
            ch.comboCommonMstPreviewKeyDown(mstTypeGroup.AccountsGroup, sender as ComboBox, e, AccountList, MasterType.OtherEntry);
        }
        #endregion
    }
}
