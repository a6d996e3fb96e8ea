/*
 * Lets a user define a new transaction menu entry based on an existing transaction, and edit
 * entries that already exist. The user picks a module, then a sub-module, then a base transaction;
 * each choice fills the next combo box. Save and Update both run field validation and
 * duplicate-name checks, then send a SQL insert or update against the LandevelUserTransactions
 * table. The Get button opens a report dialog, copies the chosen row into _headerData and switches
 * the buttons to update mode. Later updates use the MenuItemId it stores.
 */
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ZendaVan.BriroRen.Tool.FTool
{
    /// <summary>
    /// Interaction logic for LandevelNewTransactionGenerationUC.xaml
    /// </summary>
    public partial class LandevelNewTransactionGenerationUC : UserControl
    {
        /// <summary>
        /// Shared form state, bound to the header panel; every handler reads and writes the
        /// selections and fields through it.
        /// </summary>
        private LandevelUserTransData _headerData;
        private List<MstType> modulesList;
        private List<MstType> subModuleslist;
        private UserTransHelper _th;
        private List<LandevelMenuItemData> MenuItemNameList;
        /// <summary>
        /// MenuItemId of the row loaded through Get, used as the update target and excluded from
        /// the duplicate-name check. It stays 0 until a row is loaded, and ClearProcess does not
        /// reset it.
        /// </summary>
        private int editMenuItemId = 0;

        public LandevelNewTransactionGenerationUC()
        {
            this.InitializeComponent();

            _headerData = new LandevelUserTransData();
            _th = new UserTransHelper();

            // Binding the panel to _headerData lets the code clear or fill fields by setting its
            // properties instead of touching controls.
            this.wpheader.DataContext = _headerData;

            modulesList = _th.GetModulesList();

            this.comboModule.ItemsSource = modulesList;
            this.comboModule.Focus();
        }

        /// <summary>
        /// Runs three checks in order: required fields, then a name match against any row, then a
        /// name match that ignores editMenuItemId. A failed second check shows no message of its
        /// own.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (Validation())
            {
                if (MenuItemNameValidation())
                {
                    if (MenuItemNameValidationInUpdate())
                    {
                        SavingProcess();
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Information, "MenuItem Name Already Exists. Please Enter Another Name").ShowDialog();
                        this.txtMenuItemName.Focus(); this.txtMenuItemName.SelectAll();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the next MenuItemId as the highest stored id plus one; ISNULL makes an empty
        /// table yield 60000, so the first new id is 60001.
        /// </summary>
        private int GetMaxId()
        {
            int MaxId = 0;

            string MenuitemidQuery = " select ISNULL(Max(MenuItemId),60000) from dbo." + FTables.LandevelUserTransactions.ToString();

            string result = new GetDataBaseResultHelper().GetResultFromDB(MenuitemidQuery);

            if (!string.IsNullOrEmpty(result))
            {
                // If the result is not numeric, TryParse leaves MaxId at 0 and the method returns
                // 1. An empty result returns 0 without adding one.
                int.TryParse(result, out MaxId); return MaxId + 1;
            }
            else
                return MaxId;
        }

        /// <summary>
        /// An empty string from ExecuteQueryFromDB is treated as success; any other text is treated
        /// as an error.
        /// </summary>
        private void SavingProcess()
        {
            string transGenQuery = NewTransGenerationQueryProcess();

            var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(transGenQuery);

            if (string.IsNullOrEmpty(result))
            {
                new CustomMessageBox(MessageType.Information, "New Transaction Generation Saved Successfully.").ShowDialog();

                ClearProcess();
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please Check Details.").ShowDialog();
            }
        }

        /// <summary>
        /// Resets only the typed fields and the buttons; the module, sub-module and transaction
        /// selections stay so the next entry can reuse them.
        /// </summary>
        private void ClearProcess()
        {
            _headerData.Position = 0; _headerData.MenuItemName = string.Empty; _headerData.DefaultVoucherSeries = string.Empty;
            btnUpdate.Visibility = Visibility.Hidden;
            btnSave.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Checks transaction, sub-module, name and voucher series in that order, shows a message
        /// for the first missing one and focuses its control.
        /// </summary>
        private bool Validation()
        {
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                // Id 0 is allowed here because it marks the "Other Tabs" entry. A null sub-module
                // fails with no message.
                if (_headerData.SubModule != null && _headerData.SubModule.Id >= 0)
                {
                    if (!string.IsNullOrEmpty(_headerData.MenuItemName))
                    {
                        if (!string.IsNullOrEmpty(_headerData.DefaultVoucherSeries))
                        { 
                            return true; 
                        }
                        else
                        {
                            new CustomMessageBox(MessageType.Information, "Please Enter Default Vocuher Series.").ShowDialog();
                            this.txtDefaultVoucherSeries.Focus();
                        }
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Information, "Please Enter MenuItem Name.").ShowDialog();
                        this.txtMenuItemName.Focus();
                    }
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please Select Transaction.").ShowDialog();
                this.comboTransactions.Focus();
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the name exists in no row. Single quotes are doubled so a name
        /// like O'Brien stays inside the SQL string literal.
        /// </summary>
        private bool MenuItemNameValidation()
        {
            string query = "if exists (Select * from dbo." + FTables.LandevelUserTransactions.ToString() + " Where MenuItemName='" + _headerData.MenuItemName.Replace("'", "''") + "' ) select 1 else select 0";

            string result = new GetDataBaseResultHelper().GetResultFromDB(query);

            // An empty result counts as "not found", so the name passes.
            if (!string.IsNullOrEmpty(result))
            {
                if (result.Equals("0"))
                    return true;
            }
            else
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same name check, but it skips the row whose MenuItemId equals editMenuItemId so an
        /// edited row can keep its own name. It shows its own message when it fails, including on
        /// an empty result.
        /// </summary>
        private bool MenuItemNameValidationInUpdate()
        {
            string query = "  If exists(select * from dbo.LandevelUserTransactions Where MenuItemName = '" + _headerData.MenuItemName.Replace("'", "''") + "' and MenuItemId NOT IN(" + editMenuItemId.ToString() + ")) select 1 else select 0";

            string result = new GetDataBaseResultHelper().GetResultFromDB(query);

            if (!string.IsNullOrEmpty(result) && result.Equals("0"))
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Transaction Name Already Exist.").ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Builds the insert statement from the form values, with the string fields passed through
        /// GetStringValueForPosting.
        /// </summary>
        private string NewTransGenerationQueryProcess()
        {
            var _pr = new PrepareQueryHelper();

            Dictionary<string, object> dictionary = new Dictionary<string, object>();

            // The new id comes from a separate query run just before the insert.
            int menuitemid = GetMaxId();

            dictionary.Add("MenuItemId", menuitemid);
            dictionary.Add("BaseMenuItemId", _headerData.Transaction.MenuItemId);
            dictionary.Add("MenuItemParentId", _headerData.SubModule.Id);
            dictionary.Add("MenuitemName", _pr.GetStringValueForPosting(_headerData.MenuItemName));
            dictionary.Add("DefaultVoucherSeries", _pr.GetStringValueForPosting(_headerData.DefaultVoucherSeries));
            dictionary.Add("Position", _headerData.Position);
            dictionary.Add("WithoutPostings", _headerData.WithoutPostings);

            return _pr.PrepareInsertQuery(FTables.LandevelUserTransactions.ToString(), dictionary);
        }

        /// <summary>
        /// Update runs only the name check that excludes editMenuItemId, because the loaded row
        /// would always match the plain check.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)      
        {
            if (Validation())
            {
                if (MenuItemNameValidationInUpdate())
                {
                    UpdateProcess();
                }
            }
        }

        /// <summary>
        /// Updates the row whose MenuItemId equals editMenuItemId with the current form values.
        /// </summary>
        private void UpdateProcess()
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();

            // Here the values are quoted and escaped in place, so the update helper receives
            // finished SQL literals.
            dictionary.Add("BaseMenuItemId", "'" + _headerData.Transaction.MenuItemId.ToString() + "'");
            dictionary.Add("MenuItemParentId", "'" + _headerData.SubModule.Id.ToString() + "'");
            dictionary.Add("MenuitemName", "'" + _headerData.MenuItemName.Replace("'", "''") + "'");
            dictionary.Add("DefaultVoucherSeries", "'" + _headerData.DefaultVoucherSeries.Replace("'", "''") + "'");
            dictionary.Add("Position", "'" + _headerData.Position.ToString() + "'");
            // WithoutPostings is the only value passed without quotes.
            dictionary.Add("WithoutPostings", _headerData.WithoutPostings);

            var _pr = new PrepareQueryHelper();

            string updte = _pr.PrepareUpdateQuery(FTables.LandevelUserTransactions.ToString(), dictionary, " Where MenuItemId = " + editMenuItemId.ToString());

            var result = new GetDataBaseResultHelper().ExecuteQueryFromDB(updte);

            if (string.IsNullOrEmpty(result))
            {
                new CustomMessageBox(MessageType.Information, "New Transaction Generation Updated Successfully.").ShowDialog();

                ClearProcess();
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please Check Details.").ShowDialog();
            }
        }

        /// <summary>
        /// Clears the selections and the WithoutPostings flag as well as the fields ClearProcess
        /// resets.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            _headerData.Module = null;
            _headerData.SubModule = null;
            _headerData.Transaction = null;
            _headerData.WithoutPostings = 0;
            ClearProcess();
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            if (_headerData.Transaction != null && _headerData.Transaction.MenuItemId > 0)
            {
                GetNewTransGenerationViewData();
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please Enter Transaction.").ShowDialog();
                this.comboTransactions.Focus();
            }
        }

        /// <summary>
        /// Opens the report for the selected base transaction as a modal window and hands it the
        /// window through cwin.
        /// </summary>
        private void GetNewTransGenerationViewData()
        {
            LandevelNewTransactionGenerationReportUC _tempUc = new LandevelNewTransactionGenerationReportUC(_headerData.Transaction.MenuItemId);

            CustomWindow window = new CustomWindow(_tempUc, "", "Close", "New Transaction Generation Report");
            window.Width = 600; window.Height = 400;
            _tempUc.cwin = window;
            window.ShowDialog();

            // A null rowData after the dialog closes means nothing was picked, and the form stays
            // as it was.
            if (_tempUc.rowData != null)
            {
                if (_tempUc.rowData["Position"] != null)
                    _headerData.Position = Convert.ToInt32(_tempUc.rowData["Position"]);

                if (_tempUc.rowData["MenuItemId"] != null)
                    editMenuItemId = Convert.ToInt32(_tempUc.rowData["MenuItemId"]);

                _headerData.MenuItemName = _tempUc.rowData["MenuItemName"].ToString();
                _headerData.DefaultVoucherSeries = _tempUc.rowData["DefaultVoucherSeries"].ToString();
                _headerData.WithoutPostings =Convert.ToInt32(_tempUc.rowData["WithoutPostings"]);

                // From here Save is hidden, so the next action updates the loaded row;
                // ClearProcess switches back.
                btnSave.Visibility = Visibility.Hidden;
                btnUpdate.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// A module with Id 0 or less, or none, clears the sub-module choice and its list.
        /// </summary>
        private void comboModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.Module != null && _headerData.Module.Id > 0)
            {
                subModuleslist = _th.GetSubModulesList(_headerData.Module);
                // Adds a pseudo sub-module with Id 0; selecting it makes
                // comboSubModule_SelectionChanged list the FOtherTabs values.
                MstType _sub = new MstType(0, "Other Tabs");
                subModuleslist.Add(_sub);
                this.comboSubModule.ItemsSource = subModuleslist;
            }
            else
            {
                _headerData.SubModule = null;
                this.comboSubModule.ItemsSource = null;
            }
        }

        /// <summary>
        /// Fills the transaction list from the database for a real sub-module, or from the
        /// FOtherTabs enum for the Id 0 entry; otherwise it clears it.
        /// </summary>
        private void comboSubModule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_headerData.SubModule != null && _headerData.SubModule.Id > 0)
            {
                MenuItemNameList = _th.GetMenuItemNameList(_headerData.SubModule.Id);
                this.comboTransactions.ItemsSource = MenuItemNameList;
            }
            else if (_headerData.SubModule != null && _headerData.SubModule.Id == 0)
            {
                // Each enum member becomes an item whose MenuItemId is its numeric value and whose
                // name is its description text.
                MenuItemNameList = new List<LandevelMenuItemData>();
                foreach (FOtherTabs item in Enum.GetValues(typeof(FOtherTabs)))
                {
                    LandevelMenuItemData _mit = new LandevelMenuItemData();

                    _mit.MenuItemId = Convert.ToInt32(item);
                    _mit.MenuItemName = LoginUserSession.GetEnumDescription(item);

                    MenuItemNameList.Add(_mit);
                }
                this.comboTransactions.ItemsSource = MenuItemNameList;
            }
            else
            {
                // With no usable sub-module, the chosen transaction is cleared too, so Validation
                // will ask for one again.
                _headerData.Transaction = null;
                this.comboTransactions.ItemsSource = null;
            }
        }
    }
}
