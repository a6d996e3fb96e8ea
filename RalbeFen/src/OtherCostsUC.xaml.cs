/*
 * Edits the other-cost rows of a purchase voucher in a grid shown inside a CustomWindow dialog.
 * The constructor copies the exchange rate and the by-value/by-qty settings from the voucher view
 * model into a header object. It copies the existing cost rows into a new collection, or seeds the
 * collection with the header object itself, and binds the grid to it. Grid events number the rows,
 * append a blank row while the last row has an account, and delete rows after confirmation, never
 * the only remaining one. The account combo cells fill their lists through helpers that share
 * AccountList.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for OtherCostsUC.xaml
    /// </summary>
    public partial class OtherCostsUC : UserControl
    {
        /// <summary>
        /// Holds new OtherCostsData objects, but their Account, Executive and LineInfo are assigned
        /// from the view model's rows, not cloned.
        /// </summary>
        public ObservableCollection<OtherCostsData> _otherCostsDataSource;
        /// <summary>
        /// Created empty in ComboBoxesItemsSources, then handed to the helpers by both account
        /// combo handlers, so they work on the same list.
        /// </summary>
        private List<CommonMstData> AccountList;

        /// <summary>
        /// When the view model has no cost rows, this same object is also the grid's first row.
        /// </summary>
        public OtherCostsData _headerData;

        #region Helpers

        private ListHelper lh;
        private ConfigurationHelper ch;
        private MSGHelper msh;

        #endregion

        public CustomWindow cwin;

        #region WholeUserControlEvents

        /// <summary>
        /// ExchangeRate must be set before ApplyBodyDataSource, because every copied row takes the
        /// header's rate. The grid handlers are attached only after ItemsSource is set.
        /// </summary>
        public OtherCostsUC(PurchaseVouchersViewModel pvViewModel)
        {
            this.InitializeComponent();
            cwin = new CustomWindow(this, "Ok", "Close", "Other Costs");
            cwin.Width = 900;
            cwin.Height = 400;
            _headerData = new OtherCostsData();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            _headerData.ExchangeRate = pvViewModel._headerData.ExchangeRate;
            ComboBoxesItemsSources();
            ApplyDataContextToHeader(pvViewModel._otherCostsHeaderData);
            ApplyBodyDataSource(pvViewModel);
            dgOtherCosts.LoadingRow += dgChargesDeductions_LoadingRow;
            dgOtherCosts.RowEditEnding += dgChargesDeductions_RowEditEnding;
            dgOtherCosts.PreviewKeyDown += dgChargesDeductions_PreviewKeyDown;
        }

        private void ComboBoxesItemsSources()
        {
            AccountList = new List<CommonMstData>();
            dgComboExecutive.ItemsSource = lh.GetCommonMstDataList(MstTypeId.CATEGORY_NAMES);
        }

        private void ApplyDataContextToHeader(OtherCostsData pvocHeaderData)
        {
            _headerData.ByValue = pvocHeaderData.ByValue;
            _headerData.ByQty = pvocHeaderData.ByQty;
            this.spHeader.DataContext = _headerData;
        }

        private void ApplyBodyDataSource(PurchaseVouchersViewModel pvViewModel)
        {
            // The copies take the header's exchange rate instead of the rate stored on the view
            // model's rows.
            if (pvViewModel._otherCostsDataSource.Count > 0)
            {
                _otherCostsDataSource = new ObservableCollection<OtherCostsData>();
                foreach (OtherCostsData ctemp in pvViewModel._otherCostsDataSource)
                {
                    OtherCostsData cTemp = new OtherCostsData();
                    cTemp.Account = ctemp.Account;
                    cTemp.ExchangeRate = _headerData.ExchangeRate;
                    cTemp.Amount = ctemp.Amount;
                    cTemp.Executive = ctemp.Executive;
                    cTemp.LineInfo = ctemp.LineInfo;
                    _otherCostsDataSource.Add(cTemp);
                }
            }
            else
            {
                _otherCostsDataSource = new ObservableCollection<OtherCostsData>();
                _otherCostsDataSource.Add(_headerData);
            }

            dgOtherCosts.ItemsSource = _otherCostsDataSource;
        }

        /// <summary>
        /// Full-row mode is set by clicking a row number (DataGridRNo_MouseLeftButtonUp). In that
        /// mode Delete removes the current row after a Yes answer, but only while more than one row
        /// exists. The last line resets the selection unit after any key, so full-row mode lasts
        /// for one key press.
        /// </summary>
        private void dgChargesDeductions_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgOtherCosts.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DataGridCellInfo currentCellInfo = dgOtherCosts.CurrentCell;
                    if (_otherCostsDataSource.Count > 1)
                    {
                        OtherCostsData DeletingRecord = dgOtherCosts.CurrentCell.Item as OtherCostsData;
                        if (msh.MessageBox(MessageType.OK, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _otherCostsDataSource.Remove(DeletingRecord);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgOtherCosts, _otherCostsDataSource.Count);
                            msh.MessageBox(MessageType.OK, "Row deleted successfully.");
                        }
                    }
                    dgOtherCosts.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgOtherCosts.Focus();
                }
                else
                {
                    // In cell mode the key is handed to the shared grid helper instead of deleting
                    // a row.
                    OtherCostsData currentItem = dgOtherCosts.CurrentCell.Item as OtherCostsData;
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgOtherCosts, e);
                    dgOtherCosts.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            dgOtherCosts.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Runs when any row's edit ends, not only the last one. The check looks only at the final
        /// row, so a new blank row appears once that row has an account with Id above zero.
        /// </summary>
        private void dgChargesDeductions_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                OtherCostsData cvoi = new OtherCostsData();
                cvoi.ExchangeRate = _headerData.ExchangeRate;
                _otherCostsDataSource.Add(cvoi);
            }
        }

        /// <summary>
        /// Returns false for an empty collection. For example, if the last row has Account.Id 0, no
        /// row is added.
        /// </summary>
        private bool CanAddNewRow()
        {
            if (_otherCostsDataSource.Count > 0)
            {
                OtherCostsData cvoi = _otherCostsDataSource[_otherCostsDataSource.Count - 1];
                if (cvoi.Account.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void dgChargesDeductions_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Makes the header 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Returns from its first pass: with three rows, the result is true exactly when row 1 has
        /// Account.Id above zero, whatever the other rows hold. With one row, 1 &lt; 1 fails, so it
        /// falls through and returns false. With no rows it also returns false.
        /// </summary>
        public bool Validation()
        {
            int i = 0;
            foreach (OtherCostsData cvoi in _otherCostsDataSource)
            {
                i++;
                if (i < _otherCostsDataSource.Count)
                {
                    if (cvoi.Account.Id > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        #endregion

        #region ContextMenuEvents

        /// <summary>
        /// Switches to full-row selection and selects the current cell's item, so that a following
        /// Delete key or menu delete acts on that whole row.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgOtherCosts.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgOtherCosts.SelectedItem = dgOtherCosts.CurrentCell.Item as OtherCostsData;
        }

        /// <summary>
        /// Same confirmation and at-least-one-row rule as the Delete key path, but it does not
        /// refocus the grid.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentCellInfo = dgOtherCosts.CurrentCell;
            if (_otherCostsDataSource.Count > 1)
            {
                OtherCostsData DeletingRecord = dgOtherCosts.CurrentCell.Item as OtherCostsData;
                if (msh.MessageBox(MessageType.OK, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _otherCostsDataSource.Remove(DeletingRecord);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgOtherCosts, _otherCostsDataSource.Count);
                    msh.MessageBox(MessageType.OK, "Row deleted successfully.");
                }
            }
            dgOtherCosts.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        #endregion

        #region ControlEvents

        /// <summary>
        /// Focuses the combo when the cell editor loads. The top-50 account list is read from the
        /// database only when the row has no account yet (Id 0). Otherwise the helper gets an empty
        /// list together with the row's current account.
        /// </summary>
        private void dgComboAccount_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox dgComboAccount = sender as ComboBox;
            if (dgComboAccount != null)
            {
                dgComboAccount.Focus();
                OtherCostsData currentRow = dgComboAccount.DataContext as OtherCostsData;
                if (currentRow != null)
                {
                    List<CommonMstData> GetTop50MastersList = new List<CommonMstData>();
                    if (currentRow.Account.Id == 0)
                    {
                        GetTop50MastersList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashBankODAccountsGroup, MasterType.ACCOUNT_MASTERS);
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(dgComboAccount, currentRow.Account, AccountList, GetTop50MastersList);
                }
            }
        }

        /// <summary>
        /// Passes each typed character to the helper with the same account group and the shared
        /// AccountList that the Loaded handler uses.
        /// </summary>
        private void dgComboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().CashBankODAccountsGroup, sender as ComboBox, e, AccountList, MasterType.ACCOUNT_MASTERS);
        }

        #endregion
    }
}
