/*
 * Opens a modal dialog that lists an account's open pending bills and lets the user set an
 * adjustment amount against each one. The constructor builds the column configuration, lays out
 * the header and body, and loads pending rows from the database into body tab B1. It then restores
 * any earlier adjustment stored on the caller's row under the BA key before showing the window.
 * Checkbox events either spread the caller's BillValue across the rows in grid order (auto adjust)
 * or copy one row's balance into its adjustment. OK writes the configuration back to the caller's
 * row under BA and carries the body totals forward to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using GarlaRex.Masters;
using System.Windows;

namespace ZendaVan.BriroRen.Tool
{
    /// <summary>
    /// Implements the transaction-control callbacks used by the designer helper; of these, only
    /// CheckBoxProcess and MenuItemClickEvent act, and the rest just return 1.
    /// </summary>
    public class BillsAdjustment : IMenuItem, ITransactionControls, IDisposable
    {
        DesignerHelper _dh;
        CustomGrid mainGrid;

        /// <summary>
        /// Holds the column layout, header values and body tabs for the dialog; it is also the
        /// object OK stores on the caller's row under BA.
        /// </summary>
        public TransFeaturesData _configData;


        /// <summary>
        /// Modal host window; ShowDialog in the constructor blocks, so the constructor returns only
        /// once this window has closed.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// Row of the calling transaction: it supplies the account, branch and BillValue, and
        /// receives the result when OK is pressed.
        /// </summary>
        TransDynamicData _rowData;

        /// <summary>
        /// accountName names the member of rowData that holds the account master, pendingType
        /// selects which pending records are queried, and isMultiBranches widens the query to the
        /// user's branches.
        /// </summary>
        public BillsAdjustment(TransDynamicData rowData, bool isMultiBranches, int pendingType, string accountName)
        {
            _dh = new DesignerHelper(this);
            mainGrid = new CustomGrid();

            _rowData = rowData;
            _configData = new SystemDefinedColumns(this).GetBillsAdjustmentCols();

            // System columns are built first and then overridden by the stored configuration for
            // the BAH tab and the current user role, so Design lays out the final column set.
            _configData = new TransConfigJSONHelper(this).ApplyConfiguration(Convert.ToInt32(FOtherTabs.BAH),
                                        LoginUserSession._userRoleId, _configData);

            // fGrid is produced from mainGrid before Design runs, and it is the content handed to
            // the window.
            CustomGrid fGrid = new OtherFunHelper().MainGridProcess(mainGrid);

            Design();

            // Filling runs after Design and reads the B1 body and its row dictionary from
            // _configData.
            BillAdjustmentFilling(isMultiBranches, pendingType, accountName);

            // If the caller's row already holds a configuration under BA from an earlier session,
            // its header values and non-empty body tabs replace what was just loaded.
            if (rowData.GetObjectResultOfMember(FColumnNames.BA.ToString()) != null
                && rowData.GetObjectResultOfMember(FColumnNames.BA.ToString())
                    is TransFeaturesData)
            {
                GetExistingData((TransFeaturesData)rowData.GetObjectResultOfMember(FColumnNames.BA.ToString()));
            }

            cwin = new CustomWindow(fGrid, "OK", "Close", "Exchange", false);
            cwin.Height = 500;
            cwin.Width = 950;
            // Only OK is wired here; btnOk_Click decides whether the window closes.
            cwin.Loaded += cwin_Loaded;
            cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();

        }

        /// <summary>
        /// Walks the current header keys rather than the saved ones, so saved keys that are no
        /// longer configured are ignored.
        /// </summary>
        private void GetExistingData(TransFeaturesData existConfigData)
        {
            for (int i = 0; i < _configData._headerData._MyDict.Count(); i++)
            {
                KeyValuePair<string, object> keyValue = _configData._headerData._MyDict.ElementAt(i);

                _configData._headerData.AssignKeyValue(keyValue.Key,
                       existConfigData._headerData.GetObjectResultOfMember(keyValue.Key));

            }

            if (existConfigData.TransBodyColsList.Count() > 0)
            {
                for (int j = 0; j < existConfigData.TransBodyColsList.Count(); j++)
                {
                    // Empty saved tabs are skipped, so the rows freshly queried for them stay in
                    // place.
                    if (existConfigData.TransBodyColsList[j].dgBody._bodyDataSource.Count() > 0)
                    {
                        TransBodyFeaturesData subBodyConfigData = _dh.GetTransBodyFeaturesData(existConfigData.TransBodyColsList[j].address, _configData);

                        // The collection is new, but the row objects in it are the saved ones, so
                        // edits in this dialog change them as well; ItemsSource is re-pointed so
                        // the grid shows the new collection.
                        subBodyConfigData.dgBody._bodyDataSource = new ObservableCollection<TransDynamicData>(existConfigData.TransBodyColsList[j].dgBody._bodyDataSource);
                        subBodyConfigData.dgBody.ItemsSource = subBodyConfigData.dgBody._bodyDataSource;

                        // Recomputes the tab totals for the restored rows.
                        _dh.UpdateSummaryData(subBodyConfigData);
                    }
                }
            }
        }

        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }

        /// <summary>
        /// Only the B1 row count decides whether validation runs; if HeaderValidation fails, the
        /// window stays open and nothing is written to the caller's row.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            TransBodyFeaturesData subBodyConfigData = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            // Header validation runs whenever the grid has at least one row. With zero rows,
            // OK saves and carries the totals forward with no validation.
            if (subBodyConfigData.dgBody._bodyDataSource.Count() > 0)
            {
                if (new TransBasicValidations().HeaderValidation(_configData, _configData._headerData))


                {

                    cwin.OKClicked = true;

                    _rowData.AssignKeyValue(FColumnNames.BA.ToString(), _configData);

                    // Totals are carried forward from every body tab in _configData, not only from
                    // B1.
                    new OtherFunHelper().CarryForwordTotals(_configData.TransBodyColsList.ToArray(), _rowData);

                    cwin.Close();
                }

            }

            else
            {

                cwin.OKClicked = true;

                _rowData.AssignKeyValue(FColumnNames.BA.ToString(), _configData);

                new OtherFunHelper().CarryForwordTotals(_configData.TransBodyColsList.ToArray(), _rowData);

                cwin.Close();
            }
        }

        /// <summary>
        /// The header is laid out first and its returned data replaces _configData._headerData; the
        /// body is then added, and the grid returned replaces mainGrid.
        /// </summary>
        private void Design()
        {
            _configData._headerData = _dh.GetHeaderDesignProcess(_configData, mainGrid, _configData._headerData);

            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        /// <summary>
        /// Acts only for a CustomMenuItem whose header equals "Delete", passing it to
        /// RowDeleteProcess; null or other senders do nothing, and 0 is returned in every case.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem menuItem = sender as CustomMenuItem;
                if (menuItem != null)

                {

                    if (menuItem.Header.Equals("Delete"))
                    {

                        TransDynamicData ADLedgerID = _dh.RowDeleteProcess(menuItem, _configData);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Queries pending records of the given type for the selected account and branches and
        /// appends one B1 row per record, ordered by date and then voucher number. An account Id of
        /// 0 or less, or an empty branch string, shows an error and loads nothing.
        /// </summary>
        void BillAdjustmentFilling
            (bool isMultiBranches, int pendingType, string accountName)
        {
            long accId = _rowData.GetCommonMstDataResultOfMember(accountName).Id;
            if (accId > 0)
            {
                string bra = string.Empty;
                // In multi-branch mode the query covers every branch in the session's
                // required-branch list; otherwise it covers only the branch on the caller's row.
                if (isMultiBranches)
                {
                    List<string> branches = new List<string>();

                    for (int i = 0; i < LoginUserSession._userRequiredBranchesList.Count(); i++)
                    {
                        branches.Add(LoginUserSession._userRequiredBranchesList[i].BranchId.ToString());
                    }

                    bra = new PrepareQueryHelper().list(branches);
                }
                else
                {
                    long _branchId =
                        _rowData.GetCommonMstDataResultOfMember(FColumnNames.Branch.ToString()).Id;

                    bra = _branchId.ToString();
                }

                if (!String.IsNullOrEmpty(bra))
                {
                    // PendingBalance is the raised value minus the sum of all set-offs for that
                    // PendingId, with ISNULL giving 0 when there are none; for example, raised
                    // 1000 with set-offs 300 and 200 gives 700. Only vouchers with Status 0 are
                    // joined in, and settled records are not filtered out, so a row can show a
                    // balance of 0. Style 105 formats dates as dd-mm-yyyy.
                    string _qry = @" Select a.PendingId as PendingId, CONVERT(VARCHAR(10), b.Date, 105) AS Date, 
 dbo.VoucherSeriesNo(b.TransId) as VoucherNo, 
 b.RefBillNo as RefBillNo, CONVERT(VARCHAR(10), b.RefBillDate, 105) AS RefBillDate, 
 b.TransId as AgainstTransId, dbo.MstName(a.PendingBranchId) as Branch, dbo.MstName(a.PendingBaseId) as Party, PendingValue as PendingRaised, 
 (Select a.PendingValue - ISNULL((Select Sum(ps.PendingSetoffValue) From dbo." + FTables.PendingSetoff.ToString() + @" ps Where a.PendingId = ps.PendingId),0)) as PendingBalance 
 From dbo." + FTables.Pending.ToString() + @" a 
 Join dbo." + FTables.FHeader.ToString() + @" b ON a.TransId=b.TransId 
 join dbo." + FTables.Voucher.ToString() + @" v on v.TransId=b.TransId and v.Status=0
 Where a.PendingTypeId = " + (int)pendingType + @" And a.PendingBranchId in (" + bra + @") 
 And a.PendingBaseId =  " + accId + @" order by b.Date,VoucherNo ";

                    DataTable dtt = new GetDataBaseResultHelper().GetDataTableByQuery(_qry);

                    // A null or empty result leaves the body empty and shows no message.
                    if (dtt != null && dtt.Rows.Count > 0)
                    {
                        TransBodyFeaturesData subBodyConfigData =
                            new OtherFunHelper().GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                        for (int i = 0; i < dtt.Rows.Count; i++)
                        {
                            TransDynamicData subBodyRowData =
                                new TransDynamicData(subBodyConfigData.dgBody._bodyDict);

                            // Each column is copied only if the result has it; text columns are
                            // stored as strings, while PendingRaised and PendingBalance keep their
                            // raw database values.
                            if (dtt.Columns.Contains("PendingId")) subBodyRowData.AssignKeyValue(FColumnNames.BAPendingId.ToString(), dtt.Rows[i]["PendingId"].ToString());
                            if (dtt.Columns.Contains("Date")) subBodyRowData.AssignKeyValue(FColumnNames.BADate.ToString(), dtt.Rows[i]["Date"].ToString());
                            if (dtt.Columns.Contains("Branch")) subBodyRowData.AssignKeyValue(FColumnNames.BABranch.ToString(), dtt.Rows[i]["Branch"].ToString());
                            if (dtt.Columns.Contains("VoucherNo")) subBodyRowData.AssignKeyValue(FColumnNames.BAVoucherNo.ToString(), dtt.Rows[i]["VoucherNo"].ToString());
                            if (dtt.Columns.Contains("RefBillNo")) subBodyRowData.AssignKeyValue(FColumnNames.BARefBillNo.ToString(), dtt.Rows[i]["RefBillNo"].ToString());
                            if (dtt.Columns.Contains("RefBillDate")) subBodyRowData.AssignKeyValue(FColumnNames.BARefBillDate.ToString(), dtt.Rows[i]["RefBillDate"].ToString());

                            // AgainstTransId is added through AddMemberToDict instead of
                            // AssignKeyValue.
                            if (dtt.Columns.Contains("AgainstTransId")) subBodyRowData.AddMemberToDict(FColumnNames.BAAgainstTransId.ToString(), dtt.Rows[i]["AgainstTransId"].ToString());
                            if (dtt.Columns.Contains("PendingRaised")) subBodyRowData.AssignKeyValue(FColumnNames.BAPendingRaised.ToString(), dtt.Rows[i]["PendingRaised"]);
                            if (dtt.Columns.Contains("PendingBalance")) subBodyRowData.AssignKeyValue(FColumnNames.BABalance.ToString(), dtt.Rows[i]["PendingBalance"]);

                            subBodyConfigData.dgBody._bodyDataSource.Add(subBodyRowData);
                        }
                    }
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Please Select Branch.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Please Select Account.").ShowDialog();
            }

        }

        ///<summary>
        /// Using for Validation or change control validation .
        /// </summary>
        public int DatePickerSelectedDateChanged(Object sender, TransColumnPropertiesData columnData) { return 1; }

        ///<summary>
        ///Using for Text Box Validation .
        ///</summary>
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e) { return 1; }

        ///<summary>
        /// Using for Validation or change control validation .
        /// </summary>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData) { return 1; }

        ///<summary>
        /// Using for Validation or change control validation .
        /// </summary>
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData) { return 1; }

        ///<summary>
        ///Using for the ComboBox Item selection control validation . 
        /// </summary>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData) { return 1; }


        ///<summary>
        ///Using for the Button Control . 
        /// </summary>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData) { return 1; }

        ///<summary>
        ///Using for the CheckBox Control . 
        /// </summary>
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            // Dispatches by the column's address prefix: H for header checkboxes and B for body
            // checkboxes, where the row is resolved from the sending control. A null columnData or
            // an unmatched column does nothing, and 1 is returned in every case.
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "BAAutoAdjust":
                            AutoAdjustCheckBoxProcess();
                            break;
                    }
                }

                else if (columnData.Address.StartsWith("B"))
                {
                    TransDynamicData rowData = _dh.GetRowDataByControls(sender);

                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "BAAdjust":
                                AdjustCheckboxProcess(rowData);
                                break;
                        }
                    }
                }
            }
            return 1;
        }

        ///<summary>
        ///Using for the auto adjust Control . 
        /// </summary>
        private void AutoAdjustCheckBoxProcess()
        {
            // When checked, spends the caller's BillValue down the B1 rows in order: each row
            // takes its full balance while enough remains, the row where the amount runs out takes
            // the remainder, and all later rows get 0. For example, BillValue 1000 with balances
            // 400, 500 and 300 gives adjustments 400, 500 and 100. If BillValue is 0 or less,
            // nothing changes, not even earlier adjustments.
            if (_configData._headerData.GetBoolResultOfMember(FColumnNames.BAAutoAdjust.ToString()))
            {
                decimal billValue = _rowData.GetDecimalResultOfMember(FColumnNames.BillValue.ToString());
                if (billValue > 0)
                {
                    decimal autoAdjustBalance = new decimal();

                    autoAdjustBalance = billValue;

                    TransBodyFeaturesData subBodyConfigData =
                        new OtherFunHelper().GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                    for (int i = 0; i < subBodyConfigData.dgBody._bodyDataSource.Count(); i++)
                    {
                        if (autoAdjustBalance > 0)
                        {
                            decimal _balValue = subBodyConfigData.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.BABalance.ToString());
                            if (autoAdjustBalance > _balValue)
                            {
                                autoAdjustBalance -= _balValue;

                                subBodyConfigData.dgBody._bodyDataSource[i]
                                   .AssignKeyValue(FColumnNames.BAAdjustments.ToString(),
                                    _balValue);
                            }
                            else
                            {
                                // When the remainder equals the balance, the row takes its full
                                // balance; otherwise it takes the smaller remainder.
                                if (autoAdjustBalance == _balValue)
                                    subBodyConfigData.dgBody._bodyDataSource[i]
                                     .AssignKeyValue(FColumnNames.BAAdjustments.ToString(),
                                    _balValue);
                                else
                                    subBodyConfigData.dgBody._bodyDataSource[i]
                                      .AssignKeyValue(FColumnNames.BAAdjustments.ToString(),
                                    autoAdjustBalance);

                                // Subtracting the value just stored brings the remaining amount to
                                // 0 in both cases, so every later row falls into the zeroing
                                // branch.
                                autoAdjustBalance -= subBodyConfigData.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.BAAdjustments.ToString());
                            }
                        }
                        else
                        {
                            subBodyConfigData.dgBody._bodyDataSource[i]
                                 .AssignKeyValue(FColumnNames.BAAdjustments.ToString(),
                                0M);
                        }
                    }
                    // Recomputes the totals once, after all rows have been set.
                    subBodyConfigData.dgBody.UpdateSummaryData(subBodyConfigData);
                }
            }

            else
            {
                // Unchecking clears the adjustment on every row, whatever BillValue is.
                TransBodyFeaturesData subBodyConfigData =
                       new OtherFunHelper().GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                for (int i = 0; i < subBodyConfigData.dgBody._bodyDataSource.Count(); i++)
                {
                    subBodyConfigData.dgBody._bodyDataSource[i]
                       .AssignKeyValue(FColumnNames.BAAdjustments.ToString(),
                      0M);
                }
                subBodyConfigData.dgBody.UpdateSummaryData(subBodyConfigData);
            }
        }

        ///<summary>
        ///Using for the adjust CheckBox Control . 
        /// </summary>
        private void AdjustCheckboxProcess(TransDynamicData rowData)
        {
            // Per-row toggle: checked sets the row's adjustment to its full balance and unchecked
            // sets it to 0, regardless of BillValue or the auto-adjust result; the totals are then
            // recomputed for the whole B1 tab.
            TransBodyFeaturesData subBodyConfigData =
                      new OtherFunHelper().GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            if (rowData.GetBoolResultOfMember(FColumnNames.BAAdjust.ToString()))
            {
                rowData.AssignKeyValue(FColumnNames.BAAdjustments.ToString(), 
                                    rowData.GetDecimalResultOfMember(FColumnNames.BABalance.ToString()));
            }

            else
            {
                rowData.AssignKeyValue(FColumnNames.BAAdjustments.ToString(), 0M);
            }

            subBodyConfigData.dgBody.UpdateSummaryData(subBodyConfigData);
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd) { return 1; }

        public void Dispose()
        {

        }

    }
}
