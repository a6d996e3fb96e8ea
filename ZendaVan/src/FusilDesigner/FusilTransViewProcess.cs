/*
 * Loads a saved transaction's stored values back into a transaction screen's configuration so it
 * can be viewed, or re-opened with edit rules applied. ViewTransactionProcess finds the
 * transaction id, either from a voucher prompt or from an FReportToTransData tag on the menu item,
 * and hands it to TransViewMechanism, which calls ViewMechanism. ViewMechanism fills the header
 * from each header table, then each sub-window opened from a header column, then every body grid
 * row by row, then extra configured queries, and finally runs the body, header and bill
 * calculations on the base transaction. The filling methods share _typeOfInterface and
 * _editPosibilities, which ViewMechanism sets first; in Edit mode each written value is also
 * marked as an edit value and passed to the read-only rules. Every value lands in an
 * FTransDynamicData under the screen column name when a column definition maps the table column,
 * and under the raw table column name otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Data;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using GarlaRex.UserReports;


using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;

using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.FusilDesigner
{
    public class FusilTransViewProcess : IDisposable
    {
        private TransViewHelper _tvh;
        private FusilDesignerHelper _fdh;
        private FusilFormulaAndFunctionProcess _ff;
        /// <summary>
        /// Interface type from the last ViewMechanism call. Filling methods compare it with
        /// TypeOfInterface.Edit to decide whether to mark edit values. Before it is handed to
        /// BodyValuesFilling or AllBodyFunctionsCalculations, null is replaced with an empty
        /// string.
        /// </summary>
        private string _typeOfInterface;
        /// <summary>
        /// Base transaction that supplies sub-window configurations and the calculation hooks.
        /// Every hook call in this class is guarded, so with a null base transaction the data is
        /// still filled but nothing is calculated.
        /// </summary>
        private FusilBaseTrans _baseTrans;
        /// <summary>
        /// Edit possibilities passed unchanged to MakeReadOnlyInventoryAndFinancialColumns in Edit
        /// mode; TransViewMechanism sets it to an empty string.
        /// </summary>
        private string _editPosibilities;
        private FIDevExpHelper _devexpHep;
        /// <summary>
        /// Sub-window configuration last set by ButtonsFillingProcess. BodyFilling and
        /// AppendBodyValuesToList pass it to BodyValuesFilling. Nothing here resets it, so
        /// main-body rows filled after ButtonsFillingProcess receive the configuration of the last
        /// sub-window grid that was processed.
        /// </summary>
        private FTransFeaturesData _buttonConfigData;

        /// <summary>
        /// Only the base transaction is stored here; the other fields are read by the filling
        /// methods as they stand.
        /// </summary>
        public FusilTransViewProcess(FusilBaseTrans baseTrans)
        {
            _baseTrans = baseTrans;
        }

        /// <summary>
        /// Returns the transaction id when it was chosen through the voucher dialog and found. It
        /// returns 0 when the dialog is cancelled and on the tag path, even when that path filled
        /// the screen.
        /// </summary>
        public long ViewTransactionProcess(FusilMenuItemData fmData, FTransFeaturesData configData, FusilBaseTrans baseTrans, bool showWindow)
        {
            // With showWindow the user types a voucher series and number. Without it the id must
            // already travel in fmData.Tag.
            if (showWindow)
            {
                V2ViewTransWindow viewWindow = new V2ViewTransWindow(fmData, "View Transaction");
                // Focus is set before ShowDialog so the voucher number box is active when the
                // modal dialog opens.
                viewWindow.txtVoucherNo.Focus();
                viewWindow.cwin.ShowDialog();
                if (viewWindow.cwin.OKClicked)
                {
                    long transId;
                    TransHelpers th = new TransHelpers();
                    // The id is looked up by voucher series, voucher number and menu item; a
                    // result of zero or less is treated as not found.
                    transId = th.VoucherTransIdGetting(viewWindow.VoucherSeries, viewWindow.VoucherNo, fmData.MenuItemId);
                    if (transId > 0)
                    {
                        TransViewMechanism(transId, fmData, configData, viewWindow.VoucherSeries, viewWindow.VoucherNo);
                        return transId;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Info, "Please enter valid Voucher No.").ShowDialog();
                        // An invalid voucher shows a message and re-opens the dialog by calling
                        // this method again. The inner call's result is returned, so the loop ends
                        // only on a valid voucher or a cancel, and each retry adds one stack
                        // frame.
                        return ViewTransactionProcess(fmData, configData, baseTrans, showWindow);
                    }
                }
            }
            else
            {
                // Tag path: the screen is filled only when the tag is an FReportToTransData with a
                // positive TransId; any other tag leaves the screen untouched.
                if (fmData.Tag != null)
                {
                    if (fmData.Tag is FReportToTransData)
                    {
                        FReportToTransData fpd = (FReportToTransData)fmData.Tag;
                        if (fpd.TransId > 0)
                        {
                            TransViewMechanism(fpd.TransId, fmData, configData, fpd.VS, fpd.VNo);
                            // Button visibility is adjusted only on this path, and only after
                            // TransViewMechanism has set the view flag.
                            TransactionWindowIconsVisibilityProcess(fmData);
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Finds the transaction window as the first child of the main window's LayoutRoot and sets
        /// its action buttons. When the session's view flag is set, which TransViewMechanism always
        /// does just before the tag path calls this, save, edit, print, view and manual voucher are
        /// collapsed. Otherwise each button is shown when its permission flag equals 1. That branch
        /// only shows buttons and never hides them. The manual voucher button follows CanEmail.
        /// </summary>
        private void TransactionWindowIconsVisibilityProcess(FusilMenuItemData fmData)
        {
            if (fmData != null)
            {
                var mainWin = new MainWindowPanelHelper().GetMainWindow();
                if (mainWin != null)
                {
                    if (mainWin.LayoutRoot.Children.Count > 0)
                    {
                        // Only an FTransWindow in the first slot is handled; any other first
                        // child, or an empty LayoutRoot, leaves all buttons as they are.
                        FTransWindow transWin = mainWin.LayoutRoot.Children[0] as FTransWindow;
                        if (transWin != null)
                        {
                            if (LoginUserSession._viewTransactionClicked)
                            {
                                if (transWin.btnSave.Visibility == Visibility.Visible)
                                    transWin.btnSave.Visibility = Visibility.Collapsed;
                                if (transWin.btnEdit.Visibility == Visibility.Visible)
                                    transWin.btnEdit.Visibility = Visibility.Collapsed;
                                if (transWin.btnPrint.Visibility == Visibility.Visible)
                                    transWin.btnPrint.Visibility = Visibility.Collapsed;
                                if (transWin.btnView.Visibility == Visibility.Visible)
                                    transWin.btnView.Visibility = Visibility.Collapsed;
                                if (transWin.btnManualVoucher.Visibility == Visibility.Visible)
                                    transWin.btnManualVoucher.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                if (fmData.CanSave == 1)
                                    transWin.btnSave.Visibility = Visibility.Visible;
                                if (fmData.CanEdit == 1)
                                    transWin.btnEdit.Visibility = Visibility.Visible;
                                if (fmData.CanPrint == 1)
                                    transWin.btnPrint.Visibility = Visibility.Visible;
                                if (fmData.CanEmail == 1)
                                    transWin.btnManualVoucher.Visibility = Visibility.Visible;
                                if (fmData.CanView == 1)
                                    transWin.btnView.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the screen in View mode with empty edit possibilities, then writes the voucher
        /// fields that the stored tables may not hold. Finally it raises the session view flag,
        /// which later collapses the action buttons.
        /// </summary>
        private void TransViewMechanism(long transId, FusilMenuItemData fmData, FTransFeaturesData configData, string vs, int vno)
        {
            ViewMechanism(transId, fmData.MenuItemId, configData, TypeOfInterface.View.ToString(), string.Empty);
            // The time is fetched separately and written only when the header dictionary already
            // has a Time key, so screens without that column get no new key.
            if (configData._headerData._MyDict.ContainsKey(FColumnNames.Time.ToString()))
            {
                string time;
                TransHelpers th = new TransHelpers();
                time = th.VoucherTimeGetting(transId);
                configData._headerData.AssignKeyValue(FColumnNames.Time.ToString(), time);
            }
            VSDisplayHelper vhelper = new VSDisplayHelper(fmData);
            // The series and number are combined into one display string, which is shown through
            // VoucherSeriesDisplay and also stored as VoucherSeriesNo.
            string vsNoNew = vhelper.GetVoucherSeriesNoWithCharacter(vs, vno);
            vhelper.VoucherSeriesDisplay(vsNoNew, 2);
            // These three keys are written after ViewMechanism, so they are the last values
            // assigned for them, after anything the header tables loaded.
            configData._headerData.AssignKeyValue("VoucherNo", vno);
            configData._headerData.AssignKeyValue("VoucherSeries", vs);
            configData._headerData.AssignKeyValue("VoucherSeriesNo", vsNoNew);
            LoginUserSession._viewTransactionClicked = true;
        }

        /// <summary>
        /// The order of steps matters. Header values are loaded first because sub-window filling,
        /// extra query placeholders and the calculations read them. Sub-windows come next, then the
        /// bodies, then extra queries for the main screen, and the calculations run only once all
        /// data is in place. A non-positive transId does nothing except set the two mode fields,
        /// and it is returned unchanged.
        /// </summary>
        internal long ViewMechanism(long transId, int menuItemId, FTransFeaturesData configData, string typeOfInterface, string editPosibilities)
        {
            _typeOfInterface = typeOfInterface;
            _editPosibilities = editPosibilities;
            if (transId > 0)
            {
                // Extra view definitions for this menu item. Those with OtherTabId 0 are run for
                // the main screen below; the rest are run per sub-window inside
                // ButtonsFillingProcess.
                FusilTransExtViewData[] fext = _tvh.GetLandevelTransExtViewData(menuItemId);
                string[] headerTableList = _tvh.GetTablesList(null, configData.HeaderColsList);
                GetHeaderDataAndFillValues(transId, headerTableList, configData);
                // Visible header columns of the Columns data type with a positive OtherTabId are
                // the ones that open sub-windows; ButtonsFillingProcess fills one configuration
                // for each.
                TransColumnPropertiesData[] propLookUp = configData.HeaderColsList.Where(y => (y.DataType.Equals(FDataTypes.Columns.ToString()) && y.OtherTabId > 0 && y.IsHidden == false)).ToArray();
                ButtonsFillingProcess(transId, configData, fext, propLookUp);
                for (int i = 0; i < configData.BfdList.Count(); i++)
                {
                    string[] bodyList = _tvh.GetTablesList(null, configData.BfdList[i].bodyColsList);
                    // The grid is cleared before filling so that viewing again does not append to
                    // rows from an earlier load.
                    _devexpHep.ClearBodyDataSource(configData.BfdList[i]);
                    BodyValuesFillingProcess(bodyList, transId, configData.BfdList[i], configData._headerData, 0, configData.screenFunctionalityList);
                    // When CheckBodyData reports true and the grid does not opt out through
                    // DontRequiredDefaultRow, a row built from the grid's default dictionary is
                    // appended after the loaded rows.
                    if (_devexpHep.CheckBodyData(configData.BfdList[i]))
                    {
                        if (configData.BfdList[i].DontRequiredDefaultRow == 0)
                            _devexpHep.AddItemsToSource(configData.BfdList[i], new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_devexpHep.GetBodyDict(configData.BfdList[i]))));
                    }

                    // Summary values are recomputed once the grid holds every loaded row.
                    _devexpHep.UpdateBodySummaryData(configData.BfdList[i]);
                }
                if (fext != null)
                {
                    // Only definitions with OtherTabId 0 apply to the main screen here.
                    FusilTransExtViewData[] fextArray = fext.Where(x => x.OtherTabId.Equals(0)).ToArray();
                    if (fextArray != null && fextArray.Count() > 0)
                    {
                        FusilTransExtViewProcess(configData, menuItemId, transId, fextArray);
                    }
                }
                // Body functions run before the header's after-body formulas, and bill values
                // last, so each step sees the results of the one before it.
                CalculateBodyFunctions(configData);
                if (_baseTrans != null)
                    _baseTrans.FormulaAndFunctionCalculationAfterBody(configData);
                for (int i = 0; i < configData.BfdList.Count(); i++)
                {
                    if (_baseTrans != null)
                        _baseTrans.BillValueCalculation(configData.BfdList[i], typeOfInterface);
                }
            }
            return transId;
        }

        /// <summary>
        /// Runs AllBodyFunctionsCalculations on every row of every body grid, in grid order and
        /// then row order. Nothing happens when there is no base transaction, and a grid whose data
        /// source is null is skipped. A null interface type is normalised to an empty string and
        /// kept in the field.
        /// </summary>
        public void CalculateBodyFunctions(FTransFeaturesData configData)
        {
            if (_baseTrans != null)
            {
                if (_typeOfInterface == null)
                {
                    _typeOfInterface = string.Empty;
                }
                for (int i = 0; i < configData.BfdList.Count(); i++)
                {
                    ObservableCollection<FTransDynamicData> rowsList = _devexpHep.GetBodyDataSource(configData.BfdList[i]);
                    if (rowsList != null)
                    {
                        for (int k = 0; k < rowsList.Count; k++)
                        {
                            _baseTrans.AllBodyFunctionsCalculations(rowsList[k], configData.BfdList[i].bodyColsList, _typeOfInterface);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the order in which header tables are read: FHeader first, DALDEFENHeader second,
        /// then the remaining names in their given order, each only once. For example, {"X",
        /// "DALDEFENHeader", "FHeader", "X"} becomes {"FHeader", "DALDEFENHeader", "X"}. Each table
        /// is filled through HeaderFillingProcess in that order, so a key supplied by two tables
        /// gets its last assignment from the later one. Other-table postings are filled after all
        /// header tables.
        /// </summary>
        private void GetHeaderDataAndFillValues(long transId, string[] headerTablesList, FTransFeaturesData configData)
        {
            if (headerTablesList != null)
            {
                string[] tableNames = null;
                if (headerTablesList.Contains(FTables.FHeader.ToString()))
                {
                    if (tableNames != null)
                        tableNames = tableNames.Concat(new string[] { FTables.FHeader.ToString() }).ToArray();
                    else
                        tableNames = new string[] { FTables.FHeader.ToString() };
                }
                if (headerTablesList.Contains(FTables.DALDEFENHeader.ToString()))
                {
                    if (tableNames != null)
                        tableNames = tableNames.Concat(new string[] { FTables.DALDEFENHeader.ToString() }).ToArray();
                    else
                        tableNames = new string[] { FTables.DALDEFENHeader.ToString() };
                }
                // Names already added, including the two preferred tables, are skipped, so no
                // table is loaded twice.
                for (int i = 0; i < headerTablesList.Count(); i++)
                {
                    if (tableNames == null)
                        tableNames = new string[] { headerTablesList[i] };
                    else
                    {
                        if (!tableNames.Contains(headerTablesList[i]))
                        {
                            tableNames = tableNames.Concat(new string[] { headerTablesList[i] }).ToArray();
                        }
                    }
                }
                for (int i = 0; i < tableNames.Count(); i++)
                {
                    System.Data.DataTable dt = _tvh.GetDataTableByTableName(tableNames[i], transId);
                    HeaderFillingProcess(dt, configData);
                }
                // Postings from other tables run last, so their mapped values are the final
                // assignments to those header keys.
                OtherTablePostingsFillingProcess(configData, transId);
            }
        }

        /// <summary>
        /// Fills header values from tables named in screen-level other-table postings whose address
        /// starts with "H". For each distinct non-empty table name, the table is loaded for the
        /// transaction and only its first row is read. The first posting entry for that table
        /// supplies the mapping: a table column whose name matches an entry's ColumnName is written
        /// under that entry's Value when Value names a header column, and under the table column's
        /// own name otherwise. Table columns missing from the mapping are ignored, and nothing is
        /// written when the header column list is empty.
        /// </summary>
        private void OtherTablePostingsFillingProcess(FTransFeaturesData configData, long transId)
        {
            if (configData.screenFunctionalityList != null && configData.screenFunctionalityList.Count > 0)
            {
                List<ScreenLevelFunctionalityData> otherTablePostingList = configData.screenFunctionalityList.Where(x => x.address.StartsWith("H") &&
                    x._screenLevelOtherTablesPostingsList.Count() > 0).ToList();
                if (otherTablePostingList != null && otherTablePostingList.Count() > 0)
                {
                    for (int j = 0; j < otherTablePostingList.Count(); j++)
                    {
                        if (otherTablePostingList[j]._screenLevelOtherTablesPostingsList.Count() > 0)
                        {
                            // Empty or null table names are dropped and duplicates collapsed, so
                            // each posted table is queried once per functionality entry.
                            List<string> otherTablesList = otherTablePostingList[j]._screenLevelOtherTablesPostingsList.Where(x => !string.
                                            IsNullOrEmpty(x.TableName)).Select(y => y.TableName).Distinct().ToList();
                            if (otherTablesList != null && otherTablesList.Count() > 0)
                            {
                                for (int i = 0; i < otherTablesList.Count(); i++)
                                {
                                    List<FOtherTablesPostingsData> otherTablesDataList = otherTablePostingList[j]._screenLevelOtherTablesPostingsList.
                                                        Where(x => x.TableName.Equals(otherTablesList[i])).ToList();
                                    if (otherTablesDataList != null && otherTablesDataList.Count() > 0)
                                    {
                                        DataTable otherData = _tvh.GetDataTableByTableName(otherTablesList[i], transId);
                                        if (otherData != null && otherData.Rows.Count > 0)
                                        {
                                            for (int k = 0; k < otherData.Columns.Count; k++)
                                            {
                                                DataColumn dc = otherData.Columns[k];
                                                List<FOtherTablesColsList> otColsList = otherTablesDataList[0].TableColumnsList.Where(x => x.
                                                                ColumnName.Equals(dc.ColumnName)).ToList();
                                                if (otColsList != null && otColsList.Count() > 0)
                                                {
                                                    if (configData.HeaderColsList.Count() > 0)
                                                    {
                                                        TransColumnPropertiesData[] colsData = configData.HeaderColsList.Where(x => x.ColumnName.Equals(otColsList[0].Value)).ToArray();
                                                        if (colsData != null && colsData.Count() > 0)
                                                        {
                                                            // Only row 0 is read: a posting table contributes a
                                                            // single set of header values for each transaction.
                                                            configData._headerData.AssignKeyValue(colsData[0].ColumnName, otherData.Rows[0][dc].ToString());
                                                            if (_typeOfInterface != null && _typeOfInterface.Equals(TypeOfInterface.Edit.ToString()))
                                                            {
                                                                configData._headerData.AssignEditTValue(colsData[0].ColumnName);
                                                                FV2DesignerHelper fv = new FV2DesignerHelper();
                                                                fv.MakeReadOnlyInventoryAndFinancialColumns(colsData[0], configData._headerData, _editPosibilities);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            configData._headerData.AssignKeyValue(dc.ColumnName, otherData.Rows[0][dc].ToString());
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the first row of a header table into the header data. Each column goes to the
        /// first header column whose TableColumnName matches, or under its own name if none does.
        /// The same value is also copied to every linked column with that TableColumnName, so one
        /// stored column can feed several screen columns. For example, stored column Amt, mapped to
        /// header column NetAmt and linked to column ShowAmt, writes both keys. After all columns
        /// the record is flagged as edit, view or reprint and header functions are recalculated,
        /// once per table passed in.
        /// </summary>
        public void HeaderFillingProcess(DataTable dt, FTransFeaturesData configData)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    DataColumn dc = dt.Columns[i];
                    // With an empty header column list the direct mapping is skipped for every
                    // column, and only linked columns can receive values.
                    if (configData.HeaderColsList.Count() > 0)
                    {
                        TransColumnPropertiesData[] colsData = configData.HeaderColsList.Where(x => x.TableColumnName.Equals(dc.ColumnName)).ToArray();
                        if (colsData != null && colsData.Count() > 0)
                        {
                            configData._headerData.AssignKeyValue(colsData[0].ColumnName, dt.Rows[0][dc].ToString());
                            if (_typeOfInterface != null && _typeOfInterface.Equals(TypeOfInterface.Edit.ToString()))
                            {
                                configData._headerData.AssignEditTValue(colsData[0].ColumnName);
                                FV2DesignerHelper fv = new FV2DesignerHelper();
                                fv.MakeReadOnlyInventoryAndFinancialColumns(colsData[0], configData._headerData, _editPosibilities);
                            }
                        }
                        else
                        {
                            configData._headerData.AssignKeyValue(dc.ColumnName, dt.Rows[0][dc].ToString());
                        }
                    }
                    List<TransColumnPropertiesData> hidenLinkedList = configData.HeaderColsList.Where(x => x.LinkedColumnsList != null &&
                        x.LinkedColumnsList.Count() > 0).ToList();
                    if (hidenLinkedList != null && hidenLinkedList.Count() > 0)
                    {
                        List<TransColumnPropertiesData> hidenLinkedListMatched = new List<TransColumnPropertiesData>();
                        for (int k = 0; k < hidenLinkedList.Count(); k++)
                        {
                            // Only the first linked column that matches is written for each parent
                            // column. Several parent columns can still each write their own match
                            // for the same stored column.
                            hidenLinkedListMatched = hidenLinkedList[k].LinkedColumnsList.Where(x => x.TableColumnName.Equals(dc.ColumnName)).ToList();
                            if (hidenLinkedListMatched != null && hidenLinkedListMatched.Count() > 0)
                            {
                                configData._headerData.AssignKeyValue(hidenLinkedListMatched[0].ColumnName, dt.Rows[0][dc].ToString());
                                if (_typeOfInterface != null && _typeOfInterface.Equals(TypeOfInterface.Edit.ToString()))
                                {
                                    configData._headerData.AssignEditTValue(hidenLinkedListMatched[0].ColumnName);
                                    FV2DesignerHelper fv = new FV2DesignerHelper();
                                    fv.MakeReadOnlyInventoryAndFinancialColumns(hidenLinkedListMatched[0], configData._headerData, _editPosibilities);
                                }
                            }
                        }
                    }
                }
                // Header functions run once per call, so filling three header tables triggers
                // three recalculations, the last one seeing every table's values.
                if (_baseTrans != null)
                {
                    configData.IsEdit_View_Reprint = true;
                    _baseTrans.AllHeaderFunctionsCalculations(configData);
                }
            }
        }

        /// <summary>
        /// Fills one body grid from its tables in order. The first table creates the rows, and each
        /// later table merges into those rows by position: row 0 with row 0, and so on. Sorting
        /// every table by RNo, when it has that column, keeps those positions aligned across
        /// tables. Postings from other tables and sub-window bodies are filled only after all
        /// tables. An empty or null table list leaves the grid untouched.
        /// </summary>
        public void BodyValuesFillingProcess(string[] bodyTablesList, long transId, BFD bfd, FTransDynamicData headerData, int tabId, List<ScreenLevelFunctionalityData> screenFunctionalityList)
        {
            if (bodyTablesList != null && bodyTablesList.Count() > 0)
            {
                for (int i = 0; i < bodyTablesList.Count(); i++)
                {
                    DataTable dt = _tvh.GetDataTableByTableName(bodyTablesList[i], transId);
                    DataView dv;
                    if (dt != null && dt.Columns.Contains("RNo"))
                    {
                        dv = dt.DefaultView;
                        // DataView sorting on RNo makes a table returned as RNo 3, 1, 2 produce
                        // rows in the order 1, 2, 3 before it reaches the grid.
                        dv.Sort = "RNo";
                        dt = dv.ToTable();
                    }
                    // Only index 0 creates rows. If the first table is null or empty, no rows
                    // exist, and the later tables have nothing to merge into.
                    if (i == 0)
                    {
                        BodyFilling(dt, bfd, tabId, transId);
                    }
                    else
                    {
                        AppendBodyValuesToList(dt, bfd, transId, tabId);
                    }
                }
                OtherTrablesPostingsBodyFillingProcess(bfd, screenFunctionalityList, transId);
                SubBodyValuesFillingProcess(bfd, transId);
            }
        }

        /// <summary>
        /// Fills the sub-window data held inside each body row. It works on visible Columns-type
        /// body columns with a positive OtherTabId. For each grid of that sub-window and each of
        /// its tables, the parent grid rows are walked. The sub-table rows whose RNo equals the
        /// parent row's RNo are loaded into a sub-configuration, which is then stored in the parent
        /// row's cell. Table 0 starts a fresh configuration; later tables reuse the one already in
        /// the cell and merge into it by position. Each parent row then gets carried-forward totals
        /// and a BodyValuesFilling call that includes the sub-configuration.
        /// </summary>
        private void SubBodyValuesFillingProcess(BFD bfd, long transId)
        {
            // Empty configuration used when there is no base transaction, so the loops below see
            // no grids.
            FTransFeaturesData config = new FTransFeaturesData(0);
            TransColumnPropertiesData[] propLookUp = bfd.bodyColsList.Where(y => (y.DataType.Equals(FDataTypes.Columns.ToString()) && y.OtherTabId > 0 &&
                                                        y.IsHidden == false)).ToArray();
            if (propLookUp != null && propLookUp.Count() > 0)
            {
                for (int i = 0; i < propLookUp.Count(); i++)
                {
                    // This first fetch only supplies the sub-window's grids and table lists. Each
                    // parent row gets its own configuration further down.
                    if (_baseTrans != null) config = _baseTrans.GetSubWindowsConfigData(_baseTrans, propLookUp[i].OtherTabId);
                    for (int j = 0; j < config.BfdList.Count(); j++)
                    {
                        new FIDevExpHelper().RecreateDevExpBodyForButtons(config.BfdList[j], this as IFControls);
                        string[] newTransTablesList = _tvh.GetTablesList(null, config.BfdList[j].bodyColsList);
                        new FIDevExpHelper().ClearBodyDataSource(config.BfdList[j]);
                        Dictionary<string, FTransValuesData> dict = new FIDevExpHelper().GetBodyDict(config.BfdList[j]);
                        // A dictionary with fewer than two entries is completed from the grid's
                        // column list with default values, so rows built from it have every
                        // column.
                        if (dict.Count < 2)
                            AddColumnsToDictionary(config.BfdList[j], dict);
                        if (newTransTablesList != null && newTransTablesList.Count() > 0)
                        {
                            for (int k = 0; k < newTransTablesList.Count(); k++)
                            {
                                ObservableCollection<FTransDynamicData> rowsList = new FIDevExpHelper().GetBodyDataSource(bfd);
                                if (rowsList != null && rowsList.Count > 0)
                                {
                                    System.Data.DataTable dt = _tvh.GetDataTableByTableName(newTransTablesList[k], transId);
                                    for (int m = 0; m < rowsList.Count; m++)
                                    {
                                        if (dt != null && dt.Rows.Count > 0)
                                        {
                                            // A parent row's RNo selects its sub-table rows;
                                            // parent rows with no match are left without a
                                            // sub-configuration from this table.
                                            System.Data.DataTable dtMatched = GetMatchedRowsOfDatatable(dt, rowsList[m].GetIntTValue(FCols.RNo.ToString()));
                                            if (dtMatched != null && dtMatched.Rows.Count > 0)
                                            {
                                                config = new FTransFeaturesData(0);
                                                // For tables after the first, the configuration
                                                // already stored in this row's cell is reused so the
                                                // rows merge into it. If the cell holds none, a
                                                // fresh one is fetched.
                                                FTransValuesData existingConfig = k > 0 ? rowsList[m].GetValue(propLookUp[i].ColumnName) : null;
                                                if (existingConfig != null && existingConfig.TValue is FTransFeaturesData)
                                                    config = (FTransFeaturesData)existingConfig.TValue;
                                                else
                                                {
                                                    if (_baseTrans != null) config = _baseTrans.GetSubWindowsConfigData(_baseTrans, propLookUp[i].OtherTabId);
                                                    new FIDevExpHelper().RecreateDevExpBodyForButtons(config.BfdList[j], this as IFControls);
                                                    new FIDevExpHelper().ClearBodyDataSource(config.BfdList[j]);
                                                    Dictionary<string, FTransValuesData> dict2 = new FIDevExpHelper().GetBodyDict(config.BfdList[j]);
                                                    if (dict2.Count < 2)
                                                        AddColumnsToDictionary(config.BfdList[j], dict2);
                                                }
                                                if (k == 0)
                                                {
                                                    BodyFilling(dtMatched, config.BfdList[j], 0, transId);
                                                }
                                                else
                                                {
                                                    AppendBodyValuesToList(dtMatched, config.BfdList[j], transId, 0);
                                                }
                                                // Storing the configuration in the parent row's
                                                // column cell is what links each row to its own
                                                // sub-window data.
                                                rowsList[m].AssignKeyValue(propLookUp[i].ColumnName, config);
                                                new FusilFormulaAndFunctionProcess().CarryForwordTotals(config.BfdList.ToArray(), rowsList[m]);
                                                if (_baseTrans != null)
                                                {
                                                    if (_typeOfInterface == null)
                                                    {
                                                        _typeOfInterface = string.Empty;
                                                    }
                                                    _baseTrans.BodyValuesFilling(bfd, rowsList[m], transId, 0, _typeOfInterface, config);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a copy of the rows whose RNo equals rno, with the source table's schema, or null
        /// when none match. The match count is checked first because CopyToDataTable throws on an
        /// empty sequence. Field&lt;int&gt; expects RNo to be a non-null int column.
        /// </summary>
        private DataTable GetMatchedRowsOfDatatable(DataTable dt, int rno)
        {
            List<DataRow> dr = dt.AsEnumerable().Where(x => x.Field<int>("RNo") == rno).ToList();
            if (dr != null && dr.Count > 0)
            {
                DataTable newdt = dt.Clone();
                newdt = dt.AsEnumerable().Where(x => x.Field<int>("RNo") == rno).CopyToDataTable();
                return newdt;
            }
            else
                return null;
        }

        /// <summary>
        /// Fills body rows from other-table postings whose address equals this grid's address.
        /// Tables named FStockLedger and FLedger are skipped. Row k of each posting table goes into
        /// grid row k, so table rows beyond the grid's row count are ignored. Mapped columns are
        /// written under the Value named in the first posting entry for that table, as strings.
        /// Unmapped columns that are listed in the mapping keep their raw cell value under the
        /// table column's name. Nothing is written when the grid has no column definitions.
        /// </summary>
        private void OtherTrablesPostingsBodyFillingProcess(BFD bfd, List<ScreenLevelFunctionalityData> screenFunctionalityList, long transId)
        {
            List<ScreenLevelFunctionalityData> otherTablePostingList = screenFunctionalityList.Where(x => x.address.Equals(bfd.address) &&
                    x._screenLevelOtherTablesPostingsList.Count() > 0).ToList();
            if (otherTablePostingList != null && otherTablePostingList.Count() > 0)
            {
                for (int j = 0; j < otherTablePostingList.Count(); j++)
                {
                    if (otherTablePostingList[j]._screenLevelOtherTablesPostingsList.Count() > 0)
                    {
                        List<string> otherTablesList = otherTablePostingList[j]._screenLevelOtherTablesPostingsList.Where(x => !string.
                                            IsNullOrEmpty(x.TableName)).Select(y => y.TableName).Distinct().ToList();
                        if (otherTablesList != null && otherTablesList.Count() > 0)
                        {
                            for (int i = 0; i < otherTablesList.Count(); i++)
                            {
                                // The two ledger tables are excluded by name before any query is
                                // made, so they never reach the grid through this path.
                                if (!otherTablesList[i].ToString().Equals(FTables.FStockLedger.ToString()) && !otherTablesList[i].ToString().Equals(FTables.FLedger.ToString()))
                                {
                                    List<FOtherTablesPostingsData> otherTablesDataList = otherTablePostingList[j]._screenLevelOtherTablesPostingsList.
                                                    Where(x => x.TableName.Equals(otherTablesList[i])).ToList();
                                    if (otherTablesDataList != null && otherTablesDataList.Count() > 0)
                                    {
                                        DataTable otherData = _tvh.GetDataTableByTableName(otherTablesList[i], transId);
                                        if (otherData != null && otherData.Rows.Count > 0)
                                        {
                                            ObservableCollection<FTransDynamicData> rowsList = new FIDevExpHelper().GetBodyDataSource(bfd);
                                            if (rowsList != null && rowsList.Count > 0)
                                            {
                                                for (int k = 0; k < otherData.Rows.Count; k++)
                                                {
                                                    if (rowsList.Count() > k)
                                                    {
                                                        for (int l = 0; l < otherData.Columns.Count; l++)
                                                        {
                                                            DataColumn dc = otherData.Columns[l];
                                                            List<FOtherTablesColsList> otColsList = otherTablesDataList[0].TableColumnsList.Where(x => x.ColumnName.Equals(dc.ColumnName)).ToList();
                                                            if (otColsList != null && otColsList.Count() > 0)
                                                            {
                                                                if (bfd.bodyColsList.Count() > 0)
                                                                {
                                                                    TransColumnPropertiesData[] colsData = bfd.bodyColsList.Where(x => x.ColumnName.Equals(otColsList[0].Value)).ToArray();
                                                                    if (colsData != null && colsData.Count() > 0)
                                                                    {
                                                                        // Mapped values are stored as strings, while the
                                                                        // unmapped branch below stores the original cell
                                                                        // object, so DBNull and typed values survive only
                                                                        // there.
                                                                        rowsList[k].AssignKeyValue(colsData[0].ColumnName, otherData.Rows[k][dc].ToString());
                                                                        if (_typeOfInterface != null && _typeOfInterface.Equals(TypeOfInterface.Edit.ToString()))
                                                                        {
                                                                            rowsList[k].AssignEditTValue(colsData[0].ColumnName);
                                                                            FV2DesignerHelper fv = new FV2DesignerHelper();
                                                                            fv.MakeReadOnlyInventoryAndFinancialColumns(colsData[0], rowsList[k], _editPosibilities);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        rowsList[k].AssignKeyValue(dc.ColumnName, otherData.Rows[k][dc]);
                                                                        if (_typeOfInterface != null && _typeOfInterface.Equals(TypeOfInterface.Edit.ToString()))
                                                                            rowsList[k].AssignEditTValue(dc.ColumnName);
                                                                    }
                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges a later body table into rows that already exist, matching by position: table row
        /// i updates grid row i. With three grid rows and five table rows, table rows 4 and 5 are
        /// ignored. Mapped columns are written as strings, and unmapped ones as raw values. When
        /// the table has a TransId column, its value becomes the id passed to BodyValuesFilling; a
        /// value that cannot be parsed gives 0. The hook runs once per row after all its columns
        /// are written.
        /// </summary>
        public void AppendBodyValuesToList(DataTable dt, BFD bfd, long transId, int tabId)
        {
            // Starts as the caller's id. Without a TransId column it is never changed, and with
            // one it is updated for each row.
            long newTransId = transId;
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The data source is fetched again for every table row, so rows are always
                    // read from the grid's current collection.
                    ObservableCollection<FTransDynamicData> rowsList = new FIDevExpHelper().GetBodyDataSource(bfd);
                    if (rowsList != null && rowsList.Count > 0)
                    {
                        if (rowsList.Count() > i)
                        {
                            for (int j = 0; j < dt.Columns.Count; j++)
                            {
                                DataColumn dc = dt.Columns[j];
                                if (dt.Columns.Contains("TransId"))
                                {
                                    long transval = 0;
                                    long.TryParse(dt.Rows[i]["TransId"].ToString(), out transval);
                                    newTransId = transval;
                                }
                                if (bfd.bodyColsList.Count() > 0)
                                {
                                    TransColumnPropertiesData[] colsData = bfd.bodyColsList.Where(x => x.TableColumnName.Equals(dc.ColumnName)).ToArray();
                                    if (colsData != null && colsData.Count() > 0)
                                    {
                                        rowsList[i].AssignKeyValue(colsData[0].ColumnName, dt.Rows[i][dc].ToString());
                                        if (_typeOfInterface != null && _typeOfInterface.Equals(TypeOfInterface.Edit.ToString()))
                                        {
                                            rowsList[i].AssignEditTValue(colsData[0].ColumnName);
                                            FV2DesignerHelper fv = new FV2DesignerHelper();
                                            fv.MakeReadOnlyInventoryAndFinancialColumns(colsData[0], rowsList[i], _editPosibilities);
                                        }
                                    }
                                    else
                                    {
                                        rowsList[i].AssignKeyValue(dc.ColumnName, dt.Rows[i][dc]);
                                        if (_typeOfInterface != null && _typeOfInterface.Equals(TypeOfInterface.Edit.ToString()))
                                            rowsList[i].AssignEditTValue(dc.ColumnName);
                                    }
                                }
                            }
                            if (_baseTrans != null)
                            {
                                if (_typeOfInterface == null)
                                {
                                    _typeOfInterface = string.Empty;
                                }
                                // The last sub-window configuration set by ButtonsFillingProcess
                                // goes along with each row.
                                _baseTrans.BodyValuesFilling(bfd, rowsList[i], newTransId, tabId, _typeOfInterface, _buttonConfigData);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates one new grid row for each table row, starting from the grid's default
        /// dictionary. RefRNo and RNo members are added as int 0, so they exist even when the table
        /// lacks them. Mapped columns are written as strings and unmapped columns as raw values. A
        /// TransId column, when present, supplies the id passed on for that row. BodyValuesFilling
        /// runs before the row is added, so the grid only ever receives rows the hook has already
        /// processed.
        /// </summary>
        public void BodyFilling(DataTable dt, BFD bfd, int tabId, long transId)
        {
            long newTransId = transId;
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    FTransDynamicData rowData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_devexpHep.GetBodyDict(bfd)));
                    rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), FDataTypes.Int.ToString(), 0);
                    rowData.AddMemberToDict(FColumnNames.RNo.ToString(), FDataTypes.Int.ToString(), 0);
                    if (dt.Columns.Contains("TransId"))
                        newTransId = Convert.ToInt64(dt.Rows[i]["TransId"]);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        DataColumn dc = dt.Columns[j];
                        if (bfd.bodyColsList.Count() > 0)
                        {
                            TransColumnPropertiesData[] colsData = bfd.bodyColsList.Where(x => x.TableColumnName.Equals(dc.ColumnName)).ToArray();
                            if (colsData != null && colsData.Count() > 0)
                            {
                                string val = dt.Rows[i][dc].ToString();
                                rowData.AssignKeyValue(colsData[0].ColumnName, val);
                                if (_typeOfInterface != null && _typeOfInterface.Equals(TypeOfInterface.Edit.ToString()))
                                {
                                    rowData.AssignEditTValue(colsData[0].ColumnName);
                                    FV2DesignerHelper fv = new FV2DesignerHelper();
                                    fv.MakeReadOnlyInventoryAndFinancialColumns(colsData[0], rowData, _editPosibilities);
                                }
                            }
                            else
                            {
                                rowData.AssignKeyValue(dc.ColumnName, dt.Rows[i][dc]);
                                if (_typeOfInterface != null && _typeOfInterface.Equals(TypeOfInterface.Edit.ToString()))
                                    rowData.AssignEditTValue(dc.ColumnName);
                            }
                        }
                    }
                    if (_baseTrans != null)
                    {
                        if (_typeOfInterface == null)
                        {
                            _typeOfInterface = string.Empty;
                        }
                        _baseTrans.BodyValuesFilling(bfd, rowData, newTransId, tabId, _typeOfInterface, _buttonConfigData);
                    }
                    _devexpHep.AddItemsToSource(bfd, rowData);
                }
            }
        }

        /// <summary>
        /// Uses only the first comma-separated part of the barcode text. It looks up that barcode's
        /// id and loads its attribute rows, then writes every attribute column into the row under
        /// the column's own name. When several attribute rows come back, each row's columns are
        /// written in turn, so a repeated column ends with the last row's value. Single quotes in
        /// the barcode are doubled before being placed in the query literal. String.Split always
        /// returns at least one element, so index 0 exists; an empty first part skips the lookup.
        /// </summary>
        public void FillingBarcodeAttributes(FTransDynamicData rowData, string barcode)
        {
            string[] bAttrs = barcode.Split(',');
            if (bAttrs != null && bAttrs.Count() > 0)
            {
                if (!string.IsNullOrEmpty(bAttrs[0]))
                {
                    string query = " Declare @barcodeId bigint set @barcodeId = (select BarcodeId from dbo.FBarcodeMst where Barcode in ('" + bAttrs[0].Replace("'", "''") + "'))  " + Environment.NewLine +
                                   " select * from dbo.FBAttributes where  BarcodeId = @barcodeId ";
                    DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            DataColumn dc = dt.Columns[j];
                            rowData.AssignKeyValue(dc.ColumnName, dt.Rows[i][dc]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs comma-separated barcode ids with names by position. Whitespace is stripped from
        /// each id, and ids left empty are skipped without shifting the names. For example, ids "5,
        /// ,7" with names "A,B,C" give (5, "A") and (7, "C"). Names are not trimmed, and an id
        /// without a name at its position gets an empty name. Each id must convert to a long. Empty
        /// or null id text returns an empty list.
        /// </summary>
        public List<CommonMstData> GetBarcodeListByIds(string productBarcodeIds, string barcodeNames)
        {
            List<CommonMstData> CommonMstData = new List<CommonMstData>();
            if (!string.IsNullOrEmpty(productBarcodeIds))
            {
                string[] barcodeIds = productBarcodeIds.Split(',');
                for (int i = 0; i < barcodeIds.Count(); i++)
                {
                    string newBarcodeId = new string(barcodeIds[i].Where(x => !char.IsWhiteSpace(x)).ToArray());
                    if (!string.IsNullOrEmpty(newBarcodeId))
                    {
                        string barcodeName = string.Empty;
                        if (!string.IsNullOrEmpty(barcodeNames))
                        {
                            string[] barcodeNamesList = barcodeNames.Split(',');
                            if (barcodeNamesList.Count() > 0)
                            {
                                if (barcodeNamesList.Count() > i)
                                {
                                    barcodeName = barcodeNamesList[i];
                                }
                            }
                        }
                        CommonMstData.Add(new CommonMstData(Convert.ToInt64(newBarcodeId), barcodeName));
                    }
                }
            }
            return CommonMstData;
        }

        /// <summary>
        /// Fills every sub-window opened from a header column. Each column's configuration is
        /// fetched from the base transaction and skipped when it has neither header columns nor
        /// grids. Its header is filled from the same transaction, and each grid is rebuilt, cleared
        /// and filled with the tab id for that sub-window. Extra queries with a matching OtherTabId
        /// are run next. The configuration is then stored in the main header under the column's
        /// name, and its grid summaries are calculated into the main header.
        /// </summary>
        public void ButtonsFillingProcess(long transId, FTransFeaturesData configData, FusilTransExtViewData[] extViewList, TransColumnPropertiesData[] array)
        {
            if (array != null && array.Count() > 0)
            {
                for (int i = 0; i < array.Count(); i++)
                {
                    FTransFeaturesData buttonsConfigData = new FTransFeaturesData(0);
                    if (_baseTrans != null) buttonsConfigData = _baseTrans.GetSubWindowsConfigData(_baseTrans, array[i].OtherTabId);
                    if (buttonsConfigData.HeaderColsList.Count > 0 || buttonsConfigData.BfdList.Count > 0)
                    {
                        string[] buttonHeaderTablesList = _tvh.GetTablesList(null, buttonsConfigData.HeaderColsList);
                        GetHeaderDataAndFillValues(transId, buttonHeaderTablesList, buttonsConfigData);
                        for (int j = 0; j < buttonsConfigData.BfdList.Count(); j++)
                        {
                            // The grid is rebuilt and cleared before filling so a configuration
                            // fetched again does not keep rows from an earlier load.
                            _devexpHep.RecreateDevExpBodyForButtons(buttonsConfigData.BfdList[j], (IFControls)_baseTrans);
                            string[] buttonBodyTablesList = _tvh.GetTablesList(null, buttonsConfigData.BfdList[j].bodyColsList);
                            _devexpHep.ClearBodyDataSource(buttonsConfigData.BfdList[j]);
                            Dictionary<string, FTransValuesData> dict = _devexpHep.GetBodyDict(buttonsConfigData.BfdList[j]);
                            // A dictionary with fewer than three entries is completed from the
                            // grid's column list before rows are built from it.
                            if (dict.Count < 3)
                                AddColumnsToDictionary(buttonsConfigData.BfdList[j], dict);
                            int tabId = GetTabId(array[i]);
                            // Set before body filling because BodyFilling and
                            // AppendBodyValuesToList read the field and pass it on to
                            // BodyValuesFilling.
                            _buttonConfigData = buttonsConfigData;
                            BodyValuesFillingProcess(buttonBodyTablesList, transId, buttonsConfigData.BfdList[j], configData._headerData, tabId, buttonsConfigData.screenFunctionalityList);
                            // An extra entry row is added only when the grid already has loaded
                            // rows and does not opt out. The row DataGridRowEditEnding returns is
                            // preferred, with a default-dictionary row as the fallback; without a
                            // base transaction none is added.
                            if (_devexpHep.GetBodyDataSource(buttonsConfigData.BfdList[j]).Count() > 0)
                            {
                                if (buttonsConfigData.BfdList[j].DontRequiredDefaultRow == 0)
                                {
                                    if (_baseTrans != null)
                                    {
                                        FTransDynamicData newRow = _baseTrans.DataGridRowEditEnding(buttonsConfigData.BfdList[j].dgBody, null, buttonsConfigData.BfdList[j]);
                                        if (newRow != null)
                                            _devexpHep.AddItemsToSource(buttonsConfigData.BfdList[j], newRow);
                                        else
                                            _devexpHep.AddItemsToSource(buttonsConfigData.BfdList[j], new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(dict)));
                                    }

                                }
                            }
                            _devexpHep.UpdateBodySummaryData(buttonsConfigData.BfdList[j]);
                        }
                        if (extViewList != null)
                        {
                            FusilTransExtViewData[] newViewData = extViewList.Where(x => x.OtherTabId.Equals(array[i].OtherTabId)).ToArray();
                            if (newViewData != null && newViewData.Count() > 0)
                                FusilTransExtViewProcess(buttonsConfigData, array[i].OtherTabId, transId, newViewData);
                        }
                        // The main header cell stores the whole sub-window configuration; summary
                        // values are calculated into the main header only after that.
                        configData._headerData.AssignKeyValue(array[i].ColumnName, buttonsConfigData);
                        for (int j = 0; j < buttonsConfigData.BfdList.Count(); j++)
                        {
                            new FusilFormulaAndFunctionProcess().CalculateSummaryValues(buttonsConfigData.BfdList[j], configData._headerData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts a sub-window's OtherTabId into the tab id passed to BodyValuesFilling.
        /// OtherTabId 4, 2 and 1 map to the listed enum values, 7 maps to 3, and every other id
        /// maps to 0.
        /// </summary>
        private int GetTabId(TransColumnPropertiesData colData)
        {
            switch (colData.OtherTabId)
            {
                case 7:
                    return 3;
                case 4:
                    return Convert.ToInt32(FOtherTabs.FTaxDetail);
                case 2:
                    return Convert.ToInt32(LedgerTabIds.TRANSLEDGERSID);
                case 1:
                    return Convert.ToInt32(LedgerTabIds.TRANSLEDGERBID);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Adds an entry, with the default value for that column's CommonMst and data type, for
        /// each grid column not yet in the dictionary. Entries already present are left as they
        /// are, so calling it again adds nothing.
        /// </summary>
        public void AddColumnsToDictionary(BFD bfd, Dictionary<string, FTransValuesData> bodyDict)
        {
            if (bfd.bodyColsList.Count() > 0)
            {
                for (int i = 0; i < bfd.bodyColsList.Count(); i++)
                {
                    if (!bodyDict.ContainsKey(bfd.bodyColsList[i].ColumnName))
                    {
                        _fdh.AddMemberToDict(bfd.bodyColsList[i].ColumnName, bfd.bodyColsList[i].DataType,
                                new FV2DesignerHelper().GetDefaultValue(bfd.bodyColsList[i].CommonMst, bfd.bodyColsList[i].DataType), bodyDict);
                    }
                }
            }
        }

        /// <summary>
        /// Runs each extra view query and feeds its result to FillingOfGivenValues. Placeholders
        /// are written as @@#Name@@#. TransId becomes the transaction id, and any other name
        /// becomes that header value, formatted by GetValueForFilling with single quotes doubled. A
        /// missing or null header value becomes an empty string. For example, "Id=@@#TransId@@# and
        /// C='@@#Code@@#'" with id 42 and Code A'B becomes "Id=42 and C='A''B'". Definitions with
        /// no query are skipped.
        /// </summary>
        public void FusilTransExtViewProcess(FTransFeaturesData configData, int menuItemId, long transId, FusilTransExtViewData[] extViewList)
        {
            if (extViewList != null && extViewList.Count() > 0)
            {
                for (int j = 0; j < extViewList.Count(); j++)
                {
                    if (!string.IsNullOrEmpty(extViewList[j].Query))
                    {
                        string query = extViewList[j].Query;
                        // Splitting on the marker yields both the literal text and the names. Only
                        // parts that still occur wrapped in markers in the current query are
                        // replaced, so literal text is left alone.
                        string[] vars = Regex.Split(query, "@@#");
                        if (vars != null && vars.Count() > 0)
                        {
                            foreach (string varName in vars)
                            {
                                if (query.Contains("@@#" + varName + "@@#"))
                                {
                                    string resValue = string.Empty;
                                    if(varName.Equals("TransId"))
                                    {
                                        resValue = transId.ToString();
                                    }
                                    else
                                    {
                                        FTransValuesData td = configData._headerData.GetValue(varName);
                                        if (td != null && td.TValue != null)
                                            resValue = new FV2DesignerHelper().GetValueForFilling(td.DataType, td.TValue).ToString().Replace("'", "''");
                                    }
                                    // Every occurrence of that placeholder is replaced at once,
                                    // and the query is trimmed each time.
                                    query = query.Replace("@@#" + varName + "@@#", resValue).Trim();
                                }
                            }
                        }
                        DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                        if (dt != null)
                        {
                            FillingOfGivenValues(extViewList[j].TabName, configData, dt, transId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes a result table by tab name. An empty name or one starting with "H" fills the
        /// header. A name starting with "B" fills the first grid whose address equals the name:
        /// with new rows when the grid is empty, or by positional merge when it has rows, followed
        /// by a summary update. Any other prefix, or a "B" name matching no grid, is ignored.
        /// </summary>
        public void FillingOfGivenValues(string tabName, FTransFeaturesData configData, DataTable dt, long transId)
        {
            if (!string.IsNullOrEmpty(tabName))
            {
                if (tabName.StartsWith("H"))
                {
                    HeaderFillingProcess(dt, configData);
                }
                else if (tabName.StartsWith("B"))
                {
                    List<BFD> bfdlist = configData.BfdList.Where(x => x.address.Equals(tabName)).ToList();
                    if (bfdlist != null && bfdlist.Count() > 0)
                    {
                        int rcount = _devexpHep.GetRowsCountOfBody(bfdlist[0]);
                        if (rcount == 0)
                        {
                            BodyFilling(dt, bfdlist[0], 0, transId);
                        }
                        else
                        {
                            AppendBodyValuesToList(dt, bfdlist[0], transId, 0);
                        }
                        _devexpHep.UpdateBodySummaryData(bfdlist[0]);
                    }
                }
            }
            else
            {
                HeaderFillingProcess(dt, configData);
            }
        }

        /// <summary>
        /// The class holds no resources of its own to release, so Dispose does nothing.
        /// </summary>
        public void Dispose() { }
    }
}
