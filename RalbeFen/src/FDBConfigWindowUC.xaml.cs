/*
 * Code-behind for a WPF control with two editable grids: POS payments, where each row picks a
 * customer account, and pitty expenses, where each row picks a cash account. The constructor binds
 * each grid to an observable collection that starts with one blank row, caches a list of accounts
 * for each grid, wires the row events and then loads the saved configuration as XML, which
 * rebuilds both collections. When a row edit ends, the rows are checked for missing or repeated
 * accounts; if the check passes, another blank row is appended. Rows can be deleted from a context
 * menu, but the last remaining row cannot.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Controls;
using PrivoLia;
using ZendaVan;
using TalleTor;
using System.Windows.Input;
using System.Collections.Generic;
using GarlaRex;
using System.Collections.ObjectModel;
using TalleTor.Constants;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    public partial class FDBConfigWindowUC : UserControl
    {
        ListHelper lh;
        ConfigurationHelper ch;
        DataConnHelper dch;

        MSGHelper msh;

        /// <summary>
        /// Public collections bound to the two grids. Each one keeps a blank trailing row that the
        /// user types into. The Fill methods and the row-edit handlers add rows to them, and the
        /// delete handlers remove rows.
        /// </summary>
        public ObservableCollection<FDBConfigWindowData> _posPaymentsDataSource;
        public ObservableCollection<FDBConfigWindowData> _pittyExpensesDataSource;

        /// <summary>
        /// Account lists fetched once in the constructor. The combo Loaded handlers pass them on to
        /// ch so they need not be fetched again for each row.
        /// </summary>
        List<CommonMstData> CustomerAccountsList = new List<CommonMstData>();
        List<CommonMstData> CashAccountsList = new List<CommonMstData>();

        public FDBConfigWindowUC()
        {
            InitializeComponent();

            lh = new ListHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();

            // Each collection starts with one empty row, so the grid shows an entry row even when
            // no saved configuration is found.
            this._posPaymentsDataSource = new ObservableCollection<FDBConfigWindowData>();
            _posPaymentsDataSource.Add(new FDBConfigWindowData());
            this._pittyExpensesDataSource = new ObservableCollection<FDBConfigWindowData>();
            _pittyExpensesDataSource.Add(new FDBConfigWindowData());

            this.dgPOSPayment.ItemsSource = _posPaymentsDataSource;
            this.dgPittyExpenses.ItemsSource = _pittyExpensesDataSource;

            // Both lists are fetched before ApplyConfiguration runs and before any combo in the
            // grids loads, because the combo handlers read them.
            this.CustomerAccountsList = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().CustomerAccountsGroup, TalleTor.LandevelEnums.MasterType.SingleMaster);
            this.CashAccountsList = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, TalleTor.LandevelEnums.MasterType.SingleMaster);

            this.dgPOSPayment.LoadingRow += dgPOSPayment_LoadingRow;
            this.dgPOSPayment.RowEditEnding += dgPOSPayment_RowEditEnding;
            this.dgPittyExpenses.LoadingRow += dgPittyExpenses_LoadingRow;
            this.dgPittyExpenses.RowEditEnding += dgPittyExpenses_RowEditEnding;

            // Runs last, after the grids are bound and their handlers are attached, because the
            // Fill methods clear and rebind the same collections.
            this.ApplyConfiguration();
        }

        /// <summary>
        /// Reads the saved configuration as one XML string and sends each top-level child element
        /// to the matching Fill method. Elements named POSPayments or PittyExpenses are used and
        /// any other name is ignored. If the result is null or empty, or has no child elements,
        /// both grids keep their single blank row. Malformed text makes XElement.Parse throw, and
        /// nothing here catches it.
        /// </summary>
        void ApplyConfiguration()
        {
            // The stored procedure call is given this placeholder element as its parameter, and
            // the transaction type string selects which data comes back.
            XElement xele = new XElement("Empty");
            var data = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.sproc_SingleColumnForAll.ToString(), xele, TalleTor.LandevelEnums.TransType._FDBCONFIG_ROW0_.ToString());

            if (!string.IsNullOrEmpty(data))
            {
                XElement xEle = XElement.Parse(data);
                if (xEle != null && xEle.HasElements)
                {
                    foreach (var branchEle in xEle.Elements())
                    {
                        if (branchEle.Name == "POSPayments")
                        {
                            this.FillPOSPayments(branchEle);
                        }
                        else if (branchEle.Name == "PittyExpenses")
                        {
                            this.FillPittyExpenses(branchEle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the POS payment rows from the element's children, making one row per child. A
        /// child with an MstId attribute has its account loaded through lh and stored as
        /// CustomerAccount. A child without one becomes a default row.
        /// </summary>
        private void FillPOSPayments(XElement xele)
        {
            _posPaymentsDataSource.Clear();
            foreach (var branchData in xele.Elements())
            {
                FDBConfigWindowData data = new FDBConfigWindowData();

                if (branchData.Attribute("MstId") != null)
                {
                    data.CustomerAccount = lh.GetMasterDataFromDataBaseUsingMstId(branchData.Attribute("MstId").Value);
                }
                _posPaymentsDataSource.Add(data);
            }
            // A blank row is added after the saved rows so the user can keep entering accounts,
            // just as when the control starts.
            _posPaymentsDataSource.Add(new FDBConfigWindowData());

            // ItemsSource is set to null before the same collection is assigned again, because
            // assigning the same instance again would not make the grid rebuild its rows.
            this.dgPOSPayment.ItemsSource = null;
            this.dgPOSPayment.ItemsSource = _posPaymentsDataSource;
        }

        /// <summary>
        /// Same steps as FillPOSPayments, but the loaded account is stored as CashAccount in the
        /// pitty expenses collection.
        /// </summary>
        private void FillPittyExpenses(XElement xele)
        {
            _pittyExpensesDataSource.Clear();
            foreach (var branchData in xele.Elements())
            {
                FDBConfigWindowData data = new FDBConfigWindowData();

                if (branchData.Attribute("MstId") != null)
                {
                    data.CashAccount = lh.GetMasterDataFromDataBaseUsingMstId(branchData.Attribute("MstId").Value);
                }
                _pittyExpensesDataSource.Add(data);
            }
            _pittyExpensesDataSource.Add(new FDBConfigWindowData());

            this.dgPittyExpenses.ItemsSource = null;
            this.dgPittyExpenses.ItemsSource = _pittyExpensesDataSource;
        }

        #region Can Add New Rows For Payments

        //For POS Payments

        private bool CanAddNewRowForPOSPayments()
        {
            bool isRowEmpty = true;

            int branchDataCounter = 0;
            int errorLabelCounter = 0;

            foreach (var branchData in _posPaymentsDataSource)
            {
                branchDataCounter++;

                // All rows whose CustomerAccount Id equals this row's Id, including the row
                // itself. Its count tells whether the account appears more than once.
                List<FDBConfigWindowData> test = _posPaymentsDataSource.Where(x => x.CustomerAccount.Id.Equals(branchData.CustomerAccount.Id)).ToList();
                //Here checking the Cust Account Id is greater than 0 and how many Id is available. If greater than 1, it will display show error label else save
                if ((branchData.CustomerAccount.Id > 0 && test.Count <= 1))
                {
                    isRowEmpty = false;
                    branchData.ErrorLabel = "";
                    branchData.ToolTip = "";
                }
                else if (branchData.CustomerAccount.Id < 0)
                {
                    isRowEmpty = true;
                    branchData.ErrorLabel = "*";
                    branchData.ToolTip = "Please Enter Account";
                }
                else if (test.Count > 1)
                {
                    // Finds this row's 1-based position among the rows that share its Id. Example:
                    // with Ids 5, 7, 5, the first row with 5 gets index 1 and stays clear, while
                    // the third gets index 2 and is marked "There is same Account".
                    int index = 0;
                    int index2 = 0;
                    foreach (var item in test)
                    {
                        index2++;
                        if (item == branchData)
                        {
                            index = index2;
                        }
                    }
                    if (index > 1)
                    {
                        isRowEmpty = true;
                        branchData.ErrorLabel = "*";
                        branchData.ToolTip = "There is same Account";

                    }
                    else
                    {
                        isRowEmpty = false;
                        branchData.ErrorLabel = "";
                        branchData.ToolTip = "";
                    }
                }
                else
                {
                    // Reached when the Id is zero and no other row has that Id, such as a single
                    // untouched row. The row counts as empty and its labels are not changed.
                    isRowEmpty = true;
                }


                // On the final row, an empty account name clears the error marks so the blank
                // trailing row shows no error. This happens before that row's ErrorLabel is
                // checked below.
                if (branchDataCounter == _posPaymentsDataSource.Count)
                {
                    FDBConfigWindowData recentBranchData = _posPaymentsDataSource[_posPaymentsDataSource.Count - 1];
                    if (string.IsNullOrEmpty(recentBranchData.CustomerAccount.Name))
                    {
                        recentBranchData.ErrorLabel = "";
                        recentBranchData.ToolTip = "";
                    }
                }
                if (branchData.ErrorLabel == "*")
                {
                    errorLabelCounter++;
                }
            }
            return isRowEmpty;
        }

        /// <summary>
        /// Same rules as CanAddNewRowForPOSPayments, applied to the CashAccount of each pitty
        /// expenses row.
        /// </summary>
        private bool CanAddNewRowForPittyExpenses()
        {
            bool isRowEmpty = true;

            int branchDataCounter = 0;
            int errorLabelCounter = 0;

            foreach (var branchData in _pittyExpensesDataSource)
            {
                branchDataCounter++;

                List<FDBConfigWindowData> test = _pittyExpensesDataSource.Where(x => x.CashAccount.Id.Equals(branchData.CashAccount.Id)).ToList();
                //Here checking the Cash Account Id is greater than 0 and how many Id is available. If greater than 1, it will display show error label else save
                if ((branchData.CashAccount.Id > 0 && test.Count <= 1))
                {
                    isRowEmpty = false;
                    branchData.ErrorLabel = "";
                    branchData.ToolTip = "";
                }
                else if (branchData.CashAccount.Id < 0)
                {
                    isRowEmpty = true;
                    branchData.ErrorLabel = "*";
                    branchData.ToolTip = "Please Enter Account";
                }
                else if (test.Count > 1)
                {
                    int index = 0;
                    int index2 = 0;
                    foreach (var item in test)
                    {
                        index2++;
                        if (item == branchData)
                        {
                            index = index2;
                        }
                    }
                    if (index > 1)
                    {
                        isRowEmpty = true;
                        branchData.ErrorLabel = "*";
                        branchData.ToolTip = "There is same Account";

                    }
                    else
                    {
                        isRowEmpty = false;
                        branchData.ErrorLabel = "";
                        branchData.ToolTip = "";
                    }
                }
                else
                {
                    isRowEmpty = true;
                }


                if (branchDataCounter == _pittyExpensesDataSource.Count)
                {
                    FDBConfigWindowData recentBranchData = _pittyExpensesDataSource[_pittyExpensesDataSource.Count - 1];
                    if (string.IsNullOrEmpty(recentBranchData.CashAccount.Name))
                    {
                        recentBranchData.ErrorLabel = "";
                        recentBranchData.ToolTip = "";
                    }
                }
                if (branchData.ErrorLabel == "*")
                {
                    errorLabelCounter++;
                }
            }
            return isRowEmpty;
        }
        #endregion

        #region ON ROW EDIT ENDING


        void dgPOSPayment_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            this.dgPOSPaymentRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Called when a row edit ends. If the check returns false, a blank row is appended and
        /// DataGridHelper is called with the grid and the event args. If the check returns true, no
        /// row is added, so marked rows must be corrected before another row appears.
        /// </summary>
        private void dgPOSPaymentRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (!this.CanAddNewRowForPOSPayments())
            {
                this._posPaymentsDataSource.Add(new FDBConfigWindowData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }
        void dgPOSPayment_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are numbered from 1: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }


        void dgPittyExpenses_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgPittyExpensesRowEditEndingProcess(sender as DataGrid, e);
        }
        private void dgPittyExpensesRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            if (!CanAddNewRowForPittyExpenses())
            {
                _pittyExpensesDataSource.Add(new FDBConfigWindowData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }

        }

        void dgPittyExpenses_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region POS PAYMENTS

        /// <summary>
        /// To scroll the DG properly 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgPittyExpenses_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Scrolls the surrounding ScrollViewer by the wheel delta. A delta of 120 moves the
            // offset up by 120, which scrolls up. The grid then takes focus back.
            this.svdgPittyExpenses.ScrollToVerticalOffset(this.svdgPittyExpenses.VerticalOffset - e.Delta);
            this.dgPittyExpenses.Focus();
        }

        /// <summary>
        /// To Updated the delete option for particular row selection in Branch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgclPittyExpensesRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switches to full-row selection and selects the row of the current cell, so the whole
            // row is highlighted before a delete from the menu.
            this.dgPittyExpenses.SelectionUnit = DataGridSelectionUnit.FullRow;
            this.dgPittyExpenses.SelectedItem = dgPittyExpenses.CurrentCell.Item as FDBConfigWindowData;
        }

        /// <summary>
        /// To Show Delete PittyExpenses Menu Item click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeletePittyExpensesMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var cur = this.dgPittyExpenses.CurrentCell;
            // Deletion happens only while more than one row exists, so the grid always keeps at
            // least one row. The row removed is the item of the current cell, after the user
            // confirms.
            if (this._pittyExpensesDataSource.Count > 1)
            {
                FDBConfigWindowData fDBCWD = this.dgPittyExpenses.CurrentCell.Item as FDBConfigWindowData;

                if (this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Show, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    this._pittyExpensesDataSource.Remove(fDBCWD);
                    // Row headers are renumbered after the removal because LoadingRow numbers only
                    // rows as they load.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgPittyExpenses, this._pittyExpensesDataSource.Count);
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Show, "Row deleted successfully.");

                }

            }
            // The selection mode goes back to cell or row header whether or not anything was
            // deleted, undoing the switch made by the row-number click.
            this.dgPittyExpenses.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }


        /// <summary>
        /// To scroll the DG properly 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgPOSPayment_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Same scrolling as the pitty expenses grid, applied to the POS payment ScrollViewer.
            this.svdgPOSPayment.ScrollToVerticalOffset(this.svdgPOSPayment.VerticalOffset - e.Delta);
            this.dgPOSPayment.Focus();
        }

        /// <summary>
        /// To Updated the delete option for particular row selection in Branch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgclPOSPaymentRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.dgPOSPayment.SelectionUnit = DataGridSelectionUnit.FullRow;
            this.dgPOSPayment.SelectedItem = dgPOSPayment.CurrentCell.Item as FDBConfigWindowData;
        }

        /// <summary>
        /// To Show Delete POSPayment Menu Item click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeletePOSPaymentMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var cur = this.dgPOSPayment.CurrentCell;
            // Works like DeletePittyExpensesMenuItem_Click. With only one row left, nothing is
            // deleted and no confirmation is asked.
            if (this._posPaymentsDataSource.Count > 1)
            {
                FDBConfigWindowData fDBCWD = this.dgPOSPayment.CurrentCell.Item as FDBConfigWindowData;

                if (this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Show, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    this._posPaymentsDataSource.Remove(fDBCWD);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgPOSPayment, this._posPaymentsDataSource.Count);
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Show, "Row deleted successfully.");

                }

            }
            this.dgPOSPayment.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        #endregion

        #region DataGrid Master ComboBox Customer Account Name InitializeControl Event

        /// <summary>
        /// When a customer account combo loads inside a grid row, it takes focus and its row is
        /// read from DataContext. If that row has no account yet (Id 0), another list is fetched
        /// from the database. Otherwise an empty list is passed. The combo, the row's account, the
        /// cached list and this list are then handed to ch.
        /// </summary>
        private void dgComboCustomerAccount_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ComboBox cbo = sender as ComboBox;
            if (cbo != null)
            {
                cbo.Focus();
                FDBConfigWindowData fDBCWD = cbo.DataContext as FDBConfigWindowData;

                if (fDBCWD != null)
                {
                    List<CommonMstData> _singleMastersList = new List<CommonMstData>();
                    if (fDBCWD.CustomerAccount.Id == 0)
                    {
                        _singleMastersList = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().CustomerAccountsGroup, TalleTor.LandevelEnums.MasterType.SingleMaster);
                    }
                    this.ch.GetMastersListInMasterLoadedEventForAllTypes(cbo, fDBCWD.CustomerAccount, this.CustomerAccountsList, _singleMastersList);
                }
            }
        }

        #endregion

        #region DataGrid Master ComboBox Cash Account Name InitializeControl Event

        /// <summary>
        /// Same steps as dgComboCustomerAccount_Loaded, using the row's CashAccount and the cached
        /// cash account list.
        /// </summary>
        private void dgComboCashAccount_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ComboBox cbo = sender as ComboBox;
            if (cbo != null)
            {
                cbo.Focus();
                FDBConfigWindowData fDBCWD = cbo.DataContext as FDBConfigWindowData;

                if (fDBCWD != null)
                {
                    List<CommonMstData> _singleMastersList = new List<CommonMstData>();
                    if (fDBCWD.CashAccount.Id == 0)
                    {
                        _singleMastersList = this.lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, TalleTor.LandevelEnums.MasterType.SingleMaster);
                    }
                    this.ch.GetMastersListInMasterLoadedEventForAllTypes(cbo, fDBCWD.CashAccount, this.CashAccountsList, _singleMastersList);
                }
            }
        }

        #endregion
    }
}
