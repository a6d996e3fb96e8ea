/*
 * Backs a WPF user control holding a grid of charge and deduction rows; every row is built from
 * the exchange rate, date, tax class and transaction type given to the main constructor. The grid
 * opens with one blank row. Whenever a row edit ends and the last row has an account plus a
 * positive charge or deduction, another blank row is appended, so typing can carry on at the
 * bottom. Rows are removed through the Delete key in full-row mode or the context menu, after a
 * confirmation, and only while more than one row exists. Account combos draw on a list loaded at
 * construction, and stored settings for "Charges Deductions" can reshape the body columns.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMChargesAndDeductionsUC.xaml
    /// </summary>
    public partial class SMChargesAndDeductionsUC : UserControl
    {
        /// <summary>
        /// Rows bound to dgBody; kept public so the owner can read the entered charges and
        /// deductions.
        /// </summary>
        public ObservableCollection<SMChargesAndDeductionsData> _SMChargesAndDeductionsDataSource;

        // ComboBoxes Lists
        List<CommonMstData> AccountList;

        /// <summary>
        /// These four values are kept so that every appended row is built with the same settings as
        /// the first row.
        /// </summary>
        decimal _exchangeRate;
        DateTime _date;
        CommonMstData _taxClass;
        string _transactionType;

        ConfigurationHelper ch; ListHelper lh;
        MSGHelper msh;

        /// <summary>
        /// The order matters: the row source and account list must exist before the grid is bound
        /// and its events are wired, and the configuration is applied last.
        /// </summary>
        public SMChargesAndDeductionsUC(decimal exchangeRate, DateTime date, CommonMstData taxClass, string transactionType)
        {
            InitializeComponent();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();

            _exchangeRate = exchangeRate;
            _date = date;
            _taxClass = taxClass;
            _transactionType = transactionType;

            //Required Body Headers
            userRequiredBodyDict = new Dictionary<string, string>();

            _SMChargesAndDeductionsDataSource = new ObservableCollection<SMChargesAndDeductionsData>();
            _SMChargesAndDeductionsDataSource.Add(new SMChargesAndDeductionsData(date, exchangeRate, taxClass, transactionType));

            ComboBoxesLists();
            // Executive picker: employee masters that are not marked inactive and whose GroupId is
            // not 1.
            dgComboExecutive.ItemsSource = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Employees)) && x.Inactive != 1 && x.GroupId != 1).ToList();

            dgBody.ItemsSource = _SMChargesAndDeductionsDataSource;

            dgBody.LoadingRow += dgChargesDeductions_LoadingRow;
            dgBody.RowEditEnding += dgChargesDeductions_RowEditEnding;
            dgBody.PreviewKeyDown += dgChargesDeductions_PreviewKeyDown;
            dgBody.Loaded += dgBody_Loaded;

            //For applying configuration            
            ApplyingConfiguration();
        }
        /// <summary>
        /// Puts the current cell on column 0 of the last row and opens it for editing, so input
        /// starts in the trailing blank row.
        /// </summary>
        private void dgBody_Loaded(object sender, RoutedEventArgs e)
        {
            if (_SMChargesAndDeductionsDataSource != null && _SMChargesAndDeductionsDataSource.Count > 0)
            {
                DataGridCell cell = DataGridHelper.GetCell(dgBody, _SMChargesAndDeductionsDataSource.Count - 1, 0);
                DataGridCellInfo dataGridCellInfo = new DataGridCellInfo(cell);
                dgBody.CurrentCell = dataGridCellInfo;
                dgBody.BeginEdit();
            }
        }


        /// <summary>
        /// Lighter constructor that only fills the executive combo; no row source, helpers or grid
        /// events are set up, so the other methods here are not usable on this instance.
        /// </summary>
        public SMChargesAndDeductionsUC(bool forConfiguration)
        {
            InitializeComponent();
            dgComboExecutive.ItemsSource = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Employees)) && x.Inactive != 1 && x.GroupId != 1).ToList();
        }



        #region Variables
        /// <summary>
        /// Filled by reference by the configuration helper while it applies the body settings.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        #endregion

        /// <summary>
        /// Only a "Body" child of the stored configuration is acted on; any other child element is
        /// ignored, and nothing happens if no configuration is found.
        /// </summary>
        private void ApplyingConfiguration()
        {
            #region Reading Configuration Values
            XElement CConfigureGrids = ch.GetApplyingConfiguraionXElementForCustomWindows("Charges Deductions");

            if (CConfigureGrids != null)
            {
                foreach (var item in CConfigureGrids.Elements())
                {
                    switch (item.Name.ToString())
                    {
                        case "Body":
                            ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, item, ref userRequiredBodyDict);
                            break;
                    }
                }
            }
            #endregion
        }
        private void dgChargesDeductions_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DataGridCellInfo currentCell = dgBody.CurrentCell;
                    // The last remaining row is never removed, so the grid keeps at least one row
                    // to type into.
                    if (_SMChargesAndDeductionsDataSource.Count > 1)
                    {
                        SMChargesAndDeductionsData header = dgBody.CurrentCell.Item as SMChargesAndDeductionsData;
                        var result = msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No");
                        if (result)
                        {
                            _SMChargesAndDeductionsDataSource.Remove(header);
                            // Row headers must be renumbered by hand, because LoadingRow only
                            // numbers rows as they are loaded.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _SMChargesAndDeductionsDataSource.Count);
                            msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                        }
                    }
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    var chargesdeductionsData = dgBody.CurrentCell.Item as SMChargesAndDeductionsData;

                    // In cell mode, Delete is passed to the shared grid helper instead of removing
                    // anything.
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Appends a blank row only when the last row is complete. Focus is moved to the new row
        /// only when event arguments and a DataGrid sender are present.
        /// </summary>
        private void dgChargesDeductions_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (CanAddNewRow())
            {
                var chargesDeductionsDataRow = new SMChargesAndDeductionsData(_date, _exchangeRate, _taxClass, _transactionType);
                _SMChargesAndDeductionsDataSource.Add(chargesDeductionsDataRow);

                if (e != null)
                {
                    DataGrid dg = sender as DataGrid;
                    if (dg != null) DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
                }
            }
        }

        /// <summary>
        /// Example: last row with Account.Id 5, Charges 0, Deductions 12.5 gives true; Account.Id 0
        /// or both amounts at 0 gives false; an empty collection gives false.
        /// </summary>
        private bool CanAddNewRow()
        {
            if (_SMChargesAndDeductionsDataSource.Count > 0)
            {
                SMChargesAndDeductionsData chargesDeductionsDataRow = _SMChargesAndDeductionsDataSource[_SMChargesAndDeductionsDataSource.Count - 1];
                if (chargesDeductionsDataRow.Account.Id > 0 && (chargesDeductionsDataRow.Charges > 0M || chargesDeductionsDataRow.Deductions > 0M))
                {
                    return true;
                }
            }
            return false;
        }

        // combo boxes lists method
        void ComboBoxesLists()
        {
            MstTypeGroup mstGroup = new MstTypeGroup();
            // Account choices for the combos, loaded once, up to the top 50 masters of the
            // accounts group.
            AccountList = lh.GetTop50MastersFromDataBase(mstGroup.AccountsGroup, MasterType.Obsolute);
        }

        #region LoadingRow - For Auto Column Numbering
        private void dgChargesDeductions_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        /// <summary>
        /// Only the first row is ever examined, and only when at least two rows exist, since the
        /// last row is skipped as the blank entry row. Example: rows [Account 3, Charges 10] and
        /// [blank] give true; a single row gives false.
        /// </summary>
        public bool Validation()
        {         
            int count = 0;
            foreach (var row in _SMChargesAndDeductionsDataSource)
            {
                count++;
                if (count < _SMChargesAndDeductionsDataSource.Count)
                {
                    if (row.Account.Id > 0 && (row.Charges > 0 || row.Deductions > 0))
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

        /// <summary>
        /// Switches to full-row selection and selects the current cell's row, which arms the Delete
        /// key path in PreviewKeyDown.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as SMChargesAndDeductionsData;
        }

        /// <summary>
        /// Same deletion rule as the Delete key: confirmation is required and the last remaining
        /// row is kept.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentCell = dgBody.CurrentCell;

            if (_SMChargesAndDeductionsDataSource.Count > 1)
            {
                SMChargesAndDeductionsData header = dgBody.CurrentCell.Item as SMChargesAndDeductionsData;
                var result = msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No");
                if (result)
                {
                    _SMChargesAndDeductionsDataSource.Remove(header);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _SMChargesAndDeductionsDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        #region Combo Boxes

        /// <summary>
        /// When the row has no account yet (Id 0), a fresh top-50 account list is fetched;
        /// otherwise an empty list is passed. The helper then fills the combo from the row's
        /// current account and the cached list.
        /// </summary>
        private void dgComboAccount_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox dgCombo = sender as ComboBox;
            if (dgCombo != null)
            {
                dgCombo.Focus();
                SMChargesAndDeductionsData smCDData = dgCombo.DataContext as SMChargesAndDeductionsData;
                if (smCDData != null)
                {
                    List<CommonMstData> lResultsSP = new List<CommonMstData>();
                    if (smCDData.Account.Id == 0)
                    {
                        lResultsSP = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Obsolute);
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(dgCombo, smCDData.Account, AccountList, lResultsSP);
                }
            }
        }

        private void dgComboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text filters the accounts group through the configuration helper, using the
            // cached AccountList.
            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, AccountList, MasterType.Obsolute);
        }
        /// <summary>
        /// With the keyboard option on, focusing the combo opens a modal account picker. Its choice
        /// is written to the row only when OK is clicked and the chosen account has an Id above 0.
        /// </summary>
        private void dgComboAccount_GotFocus(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableKeyboardInSM)
            {
                GetSMSStatusUC smWin = new GetSMSStatusUC(false, true, false, "Account", AccountList,null);
                smWin.cwin.ShowDialog();
                if (smWin.cwin.OKClicked)
                {
                    if (smWin._headerData.ShortDesc != null && smWin._headerData.ShortDesc.Id > 0)
                    {
                        ComboBox cb = sender as ComboBox;
                        SMChargesAndDeductionsData smCDData = cb.DataContext as SMChargesAndDeductionsData;
                        smCDData.Account = smWin._headerData.ShortDesc;
                    }
                }
            }
        }

        #endregion
    }
}
