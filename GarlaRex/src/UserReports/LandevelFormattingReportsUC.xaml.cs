/*
 * Hosts the dialog where a user defines a formatted report and saves or updates it as a row of
 * dbo.UserReports. The report is made of a source file path, a grid of sheet details and a grid of
 * report columns, all held in the shared FormattedReportViewModel. When a row edit ends and every
 * row in that grid passes its check, a new blank entry row is appended. Saving first assigns the
 * next MenuItemId and checks that the menu item name is unused, then validates the file path and
 * both grids, and serializes everything to one XElement that a T-SQL batch reads by XML path.
 * Updating reuses the same XML against the existing MenuItemId and checks only the file path,
 * while context-menu handlers delete rows or edit a row's Query in a popup.
 */
using DevExpress.Xpf.Printing;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Linq;

namespace GarlaRex.UserReports
{
    public partial class LandevelFormattingReportsUC : UserControl
    {
        /// <summary>
        /// Its headerData backs the header panel and FilePath, and its two lists are used directly
        /// as the ItemsSource of the two grids, so grid edits land in these lists.
        /// </summary>
        FormattedReportViewModel _viewModel;
        /// <summary>
        /// Supplies MenuItem, SubModule and Position for the XML Header; GetMaxMenuItemId writes
        /// MenuItem.Id into it before a save.
        /// </summary>
        UserReportDetailsData _userReportHeaderData;

        /// <summary>
        /// Public; OKClicked on it is set to true only after a save or update whose database call
        /// returned an empty result.
        /// </summary>
        public CustomWindow win;

        public LandevelFormattingReportsUC(UserReportDetailsData userReportHeaderData, FormattedReportViewModel viewModel)
        {
            InitializeComponent();
            // Wraps this control in a CustomWindow, and the caps that follow keep the dialog at
            // most 750 wide and 600 high.
            win = new CustomWindow(this, "", "Close ", "Formatting Reports");
            win.MaxHeight = 600d;
            win.MaxWidth = 750d;
            _userReportHeaderData = userReportHeaderData;
            _viewModel = viewModel;
            // The header panel binds to headerData, so the browsed FilePath shows up there without
            // further code.
            wpheader1.DataContext = _viewModel.headerData;
            ComboItemSources();

            // Each grid always starts with one blank row, for editing; the validations treat the
            // last row as that entry row, and the XML builder skips it while it is blank.
            if (_viewModel.dgSheetDetailsList.Count == 0)
            {
                _viewModel.dgSheetDetailsList.Add(new LandevelFormattingReportsData());
            }

            dgSheetDetails.ItemsSource = _viewModel.dgSheetDetailsList;

            if (_viewModel.dgReportColumnslist.Count == 0)
            {
                _viewModel.dgReportColumnslist.Add(new LandevelFormattingReportsData());
            }

            dgReportColumns.ItemsSource = _viewModel.dgReportColumnslist;

            // Row numbering and the append-a-blank-row logic are wired in code for both grids.
            dgReportColumns.LoadingRow += dgReportColumns_LoadingRow;
            dgReportColumns.RowEditEnding += dgReportColumns_RowEditEnding;

            dgSheetDetails.LoadingRow += dgSheetDetails_LoadingRow;
            dgSheetDetails.RowEditEnding += dgSheetDetails_RowEditEnding;
        }

        /// <summary>
        /// Fills the DataType column's choices with every LandevelDataTypes name except Table and
        /// TextWithoutEnter.
        /// </summary>
        private void ComboItemSources()
        {
            List<string> names = new List<string>();

            foreach (LandevelDataTypes value in Enum.GetValues(typeof(LandevelDataTypes)))
            {
                if (!(value.ToString().Equals(LandevelDataTypes.Table.ToString()) || value.ToString().Equals(LandevelDataTypes.TextWithoutEnter.ToString())))
                    names.Add(value.ToString());
            }

            // The chosen name is stored on the row as the DataType string and written into the XML
            // as-is.
            dgtcRepColDataType.ItemsSource = names;
        }

        /// <summary>
        /// Runs when a sheet row edit ends; a new blank row is added and focus moves to its first
        /// cell only when every row has a sheet name.
        /// </summary>
        private void dgSheetDetails_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (dgSheetDetailRowEditValidation())
            {
                _viewModel.dgSheetDetailsList.Add(new LandevelFormattingReportsData());
                if (e != null) { DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dgSheetDetails, e); }
            }
        }

        /// <summary>
        /// Returns true only if the list is non-empty and every row, the last one included, has a
        /// SheetName; the first blank one returns false at once. Example: rows "A", "B", "" give
        /// false, so no second blank row is added while the entry row is still empty.
        /// </summary>
        private Boolean dgSheetDetailRowEditValidation()
        {
            Boolean res = false;

            if (_viewModel.dgSheetDetailsList != null && _viewModel.dgSheetDetailsList.Count() > 0)
            {
                int i = 0;
                foreach (var data in _viewModel.dgSheetDetailsList)
                {
                    if (i <= _viewModel.dgSheetDetailsList.Count() - 1)
                    {
                        if (!String.IsNullOrEmpty(data.SheetName)) { res = true; }
                        else { return false; }
                    }
                    i++;
                }
            }
            return res;
        }

        /// <summary>
        /// Numbers rows from 1, so index 0 gets header "1"; rows are numbered only as they load,
        /// which is why deletion refreshes headers separately.
        /// </summary>
        void dgSheetDetails_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same as the sheet handler, but every row must have ColumnName, DataType and SheetName
        /// before a new blank row is added.
        /// </summary>
        private void dgReportColumns_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (dgReportColumnsRowEditValidation())
            {
                _viewModel.dgReportColumnslist.Add(new LandevelFormattingReportsData());
                if (e != null) { DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dgReportColumns, e); }
            }
        }

        /// <summary>
        /// Scans all rows the same way as dgSheetDetailRowEditValidation, requiring the three
        /// fields; an empty list returns false.
        /// </summary>
        private Boolean dgReportColumnsRowEditValidation()
        {
            Boolean res = false;

            if (this._viewModel.dgReportColumnslist != null && this._viewModel.dgReportColumnslist.Count() > 0)
            {
                int i = 0;
                foreach (var data in this._viewModel.dgReportColumnslist)
                {
                    if (i <= this._viewModel.dgReportColumnslist.Count() - 1)
                    {
                        if (!String.IsNullOrEmpty(data.ColumnName) && !String.IsNullOrEmpty(data.DataType) && !String.IsNullOrEmpty(data.SheetName))
                        { res = true; }
                        else { return false; }
                    }
                    i++;
                }
            }
            return res;
        }

        void dgReportColumns_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// If the dialog returns no path, for example on cancel, FilePath keeps its old value.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            string path = new ImportHelper().OpenDialogBox();
            if (!string.IsNullOrEmpty(path))
            {
                _viewModel.headerData.FilePath = path;
            }
        }

        #region Menu Item Name Validation

        /// <summary>
        /// Returns false after an error message when any row already uses this menu item name; a
        /// null name becomes an empty string, and single quotes are doubled (a'b becomes a''b) so
        /// the name stays one SQL string literal. Any non-empty result counts as a match.
        /// </summary>
        Boolean MenuItemNameValidation()
        {
            string query = "select * from dbo.UserReports where MenuItemName ='" + (_userReportHeaderData.MenuItem.Name ?? "").Replace("'", "''") + "' for xml raw('Data'),root('Root')";
            String str_results = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!String.IsNullOrEmpty(str_results))
            {
                new CustomMessageBox(MessageType.Error, "Report Name Already Exist.").ShowDialog();
                return false;
            }
            else { return true; }
        }

        #endregion Menu Item Name Validation

        #region Data Save

        /// <summary>
        /// Picks the MenuItemId for a new report: the largest existing id plus one, or 7000000 when
        /// the table is empty (ISNULL turns the null MAX into 0) or no result comes back. Example:
        /// a max of 7000004 gives 7000005. If the text does not parse as an int, Id is left
        /// unchanged.
        /// </summary>
        void GetMaxMenuItemId()
        {
            string query = "select ISNULL(MAX(MenuItemId),0) MenuItemId from dbo.UserReports";
            String str_results = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!String.IsNullOrEmpty(str_results))
            {
                int _str_results = 0;
                bool res = int.TryParse(str_results, out _str_results);
                if (res)
                {
                    if (_str_results == 0) _userReportHeaderData.MenuItem.Id = 7000000L;
                    else _userReportHeaderData.MenuItem.Id = Convert.ToInt64((_str_results + 1));
                }
            }
            else
            {
                _userReportHeaderData.MenuItem.Id = 7000000L;
            }
        }

        /// <summary>
        /// The id is assigned first so that InputXEleForSave's Header carries it. The name, the
        /// file path, the sheet grid and the column grid are then checked in that order, and each
        /// failure shows its own message and stops. An empty string from ExecuteQueryWithXML is
        /// taken as success, after which the view model is cleared and the window closes with
        /// OKClicked set.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            GetMaxMenuItemId();
            if (MenuItemNameValidation())
            {
                if (headerValidation())
                {
                    if (SheetDetialsDataValidation())
                    {
                        if (ReportColumnsDataValidation())
                        {
                            XElement element = InputXEleForSave();
                            string qry = InsertQueryForSave();

                            string str_results = new GetDataBaseResultHelper().ExecuteQueryWithXML(element, qry);
                            if (String.IsNullOrEmpty(str_results))
                            {
                                new CustomMessageBox(MessageType.Error, " Formatted Report Saved Successfully.").ShowDialog();
                                _viewModel.Clear();
                                win.OKClicked = true;
                                win.Close();
                            }
                            else
                            {
                                new CustomMessageBox(MessageType.Error, "Please Check Details.").ShowDialog();
                            }
                        }
                        else
                        {
                            new CustomMessageBox(MessageType.Error, "Please Enter Formatting Report Columns Data.").ShowDialog();
                        }
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, "Please Enter Formatting Sheet Details.").ShowDialog();
                    }
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Please Enter File Path.").ShowDialog();
                }
            }
        }

        /// <summary>
        /// Builds the XML read by both InsertQueryForSave and UpdateQuery. UserReports holds Header
        /// (attributes only), empty ReportQuery and ReportOptions, and ReportColumns, which wraps
        /// FormattedReports with FilePathData, SheetDetails and FormattedReportColumns. The element
        /// names must match the /UserReports/... paths in the SQL.
        /// </summary>
        XElement InputXEleForSave()
        {
            XElement xEle = new XElement("UserReports");

            XElement head = new XElement("Header",
                new XAttribute("MenuItemId", _userReportHeaderData.MenuItem.Id),
                new XAttribute("MenuItemName", _userReportHeaderData.MenuItem.Name),
                new XAttribute("SubModule", _userReportHeaderData.SubModule.Id),
                new XAttribute("Position", _userReportHeaderData.Position));

            XElement reportQuery = new XElement("ReportQuery");
            XElement reportOptions = new XElement("ReportOptions");
            XElement repColumns = new XElement("ReportColumns");
            XElement rep = new XElement("FormattedReports");
            XElement filePath = new XElement("FilePathData",
                new XAttribute("FilePath", _viewModel.headerData.FilePath));
            rep.Add(filePath);


            XElement SheetDetails = new XElement("SheetDetails");

            int index2 = 0;
            foreach (LandevelFormattingReportsData data in _viewModel.dgSheetDetailsList)
            {

                // The last grid row is normally the blank entry row that RowEditEnding keeps
                // appending, so it is left out of the XML unless it holds a sheet name.
                if (index2 < _viewModel.dgSheetDetailsList.Count - 1 || !String.IsNullOrEmpty(data.SheetName))
                {
                    // XAttribute throws ArgumentNullException for a null value, so SheetName,
                    // Caption, Address and Query must all be set on each row written here.
                    XElement trans = new XElement("SheetDetailsData",
                        new XAttribute("SheetName", data.SheetName),
                        new XAttribute("Caption", data.Caption),
                        new XAttribute("Address", data.Address),
                        new XAttribute("Query", data.Query));
                    SheetDetails.Add(trans);
                }
                index2++;
            }
            rep.Add(SheetDetails);

            XElement FormattedReportColumns = new XElement("FormattedReportColumns");
            int index3 = 0;
            foreach (LandevelFormattingReportsData data in _viewModel.dgReportColumnslist)
            {
                // Rows before the last are always written; the last is written only when its
                // ColumnName, DataType and SheetName are all set, the same fields the validations
                // require.
                if (index3 < _viewModel.dgReportColumnslist.Count - 1 || (!String.IsNullOrEmpty(data.ColumnName) && !String.IsNullOrEmpty(data.DataType) && !String.IsNullOrEmpty(data.SheetName)))
                {
                    XElement trans = new XElement("FormattedReportColumnsData",
                        new XAttribute("ColumnName", data.ColumnName),
                        new XAttribute("Caption", data.Caption),
                        new XAttribute("DataType", data.DataType),
                        new XAttribute("SheetName", data.SheetName),
                        new XAttribute("Address", data.Address),
                        new XAttribute("Query", data.Query));
                    FormattedReportColumns.Add(trans);
                }
                index3++;
            }

            rep.Add(FormattedReportColumns);
            // FormattedReports sits inside ReportColumns, so the whole formatting definition is
            // stored in the ReportColumns column of dbo.UserReports.
            repColumns.Add(rep);

            xEle.Add(head);
            xEle.Add(reportQuery);
            xEle.Add(reportOptions);
            xEle.Add(repColumns);

            return xEle;
        }

        /// <summary>
        /// Reads the Header attributes with value() and copies the three sections whole with
        /// query('.'). The Insert has no column list, so the selected values must stay in the
        /// table's column order: MenuItemId, MenuItemName, SubModule, Query, ReportOptions,
        /// ReportColumns, Position.
        /// </summary>
        String InsertQueryForSave()
        {
            string qry = "Begin" +
                "   Declare @xmlCount int  " + Environment.NewLine +
                " exec sp_xml_preparedocument @xmlCount output, @input  " + Environment.NewLine +
                " Insert Into dbo.UserReports" +
                "   " + Environment.NewLine +
                " Select  " + Environment.NewLine +
                " (Select C.value('@MenuItemId','int') From @input.nodes('/UserReports/Header') T(C)) as MenuItemId,  " + Environment.NewLine +
                " (Select C.value('@MenuItemName','nvarchar(250)') From @input.nodes('/UserReports/Header') T(C)) as MenuItemName,  " + Environment.NewLine +
                " (Select C.value('@SubModule','int') From @input.nodes('/UserReports/Header') T(C)) as SubModule," + Environment.NewLine +
                " (Select T.c.query('.') AS Query from @input.nodes('/UserReports/ReportQuery')T(c))," + Environment.NewLine +
                " (Select T.c.query('.') AS ReportOptions from @input.nodes('/UserReports/ReportOptions')T(c))," + Environment.NewLine +
                " (Select T.c.query('.') AS ReportColumns from @input.nodes('/UserReports/ReportColumns')T(c))," + Environment.NewLine +
                " (Select C.value('@Position', 'int') From @input.nodes('/UserReports/Header') T(C)) as Position " + Environment.NewLine +
                " End  ";
            return qry;
        }

        #endregion Data Save

        #region Header Validation

        /// <summary>
        /// True only when FilePath is non-empty; the grids are checked by their own methods.
        /// </summary>
        Boolean headerValidation()
        {
            if (!String.IsNullOrEmpty(_viewModel.headerData.FilePath))
            {
                return true;
            }
            return false;
        }

        #endregion Header Validation

        #region DataGrid Validation

        /// <summary>
        /// Unlike dgReportColumnsRowEditValidation, i is incremented before the test, so the last
        /// row, the entry row, is skipped. Example: with 3 rows only rows 1 and 2 are checked. With
        /// a single row nothing is checked and res stays false, so at least one filled row above
        /// the last is needed.
        /// </summary>
        private Boolean ReportColumnsDataValidation()
        {
            Boolean res = false;

            if (this._viewModel.dgReportColumnslist != null && this._viewModel.dgReportColumnslist.Count() > 0)
            {
                int i = 0;
                foreach (var data in this._viewModel.dgReportColumnslist)
                {
                    i++;

                    if (i <= this._viewModel.dgReportColumnslist.Count() - 1)
                    {
                        if (!String.IsNullOrEmpty(data.ColumnName) && !String.IsNullOrEmpty(data.SheetName) && !String.IsNullOrEmpty(data.DataType))
                        { res = true; }
                        else { return false; }
                    }
                }
            }
            return res;
        }


        //Sheet Details DataGrid
        private Boolean SheetDetialsDataValidation()
        {
            // Same scheme as ReportColumnsDataValidation, checking only SheetName: the last row is
            // skipped, so true needs at least two rows with every row but the last named.
            Boolean res = false;

            if (_viewModel.dgSheetDetailsList != null && _viewModel.dgSheetDetailsList.Count() > 0)
            {
                int i = 0;
                foreach (var data in _viewModel.dgSheetDetailsList)
                {
                    i++;
                    if (i <= _viewModel.dgSheetDetailsList.Count() - 1)
                    {
                        if (!String.IsNullOrEmpty(data.SheetName)) { res = true; }
                        else { return false; }
                    }
                }
            }
            return res;
        }

        #endregion DataGrid Validation

        /// <summary>
        /// Resets only the view model; the window stays open.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.Clear();
        }

        /// <summary>
        /// Deletes the row of the current cell after a Yes/No confirmation. When no data row is
        /// current, the cast gives null and nothing is removed, but the SelectionUnit reset at the
        /// end runs in every case.
        /// </summary>
        private void miDeleteRepCol_Click(object sender, RoutedEventArgs e)
        {
            /// Getting Current Cell
            DataGridCellInfo dataGridCell1 = dgReportColumns.CurrentCell;

            /// Current Row Entry Data
            LandevelFormattingReportsData data1 = (dgReportColumns.CurrentCell.Item as LandevelFormattingReportsData);
            if (data1 != null)
            {
                CustomMessageBox messageBox = new CustomMessageBox(MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No");
                messageBox.ShowDialog();
                if (messageBox.OKClicked)
                {
                    _viewModel.dgReportColumnslist.Remove(data1);

                    // Existing rows keep the headers they got when they loaded, so the remaining
                    // rows are renumbered after a removal.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgReportColumns, _viewModel.dgReportColumnslist.Count);
                    new CustomMessageBox(MessageType.Error, "Row deleted successfully.").ShowDialog();
                }
            }
            dgReportColumns.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Same as miDeleteRepCol_Click, for the sheet details grid.
        /// </summary>
        private void miDeleteSheet_Click(object sender, RoutedEventArgs e)
        {
            /// Getting Current Cell
            DataGridCellInfo dataGridCell1 = dgSheetDetails.CurrentCell;
            /// Current Row Entry Data
            LandevelFormattingReportsData data1 = (dgSheetDetails.CurrentCell.Item as LandevelFormattingReportsData);
            if (data1 != null)
            {
                CustomMessageBox messageBox = new CustomMessageBox(MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No");
                messageBox.ShowDialog();
                if (messageBox.OKClicked)
                {
                    _viewModel.dgSheetDetailsList.Remove(data1);

                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgSheetDetails, _viewModel.dgSheetDetailsList.Count);
                    new CustomMessageBox(MessageType.Error, "Row deleted successfully.").ShowDialog();
                }
            }
            dgSheetDetails.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        private void miNotepad_Click(object sender, RoutedEventArgs e)
        {
            NotepadCallingProcess();
        }

        /// <summary>
        /// Opens the Query of the current sheet row in a NarrationShortCutKeyForBodyUC popup. Its
        /// window is checked right after construction, and Query is replaced only when OKClicked is
        /// true. Any exception is shown as a warning instead of propagating.
        /// </summary>
        private void NotepadCallingProcess()
        {
            try
            {
                /// Getting Current Cell
                DataGridCellInfo dataGridCell = dgSheetDetails.CurrentCell;
                if (dgSheetDetails.CurrentCell.Item != null)
                {

                    LandevelFormattingReportsData data = (dgSheetDetails.CurrentCell.Item as LandevelFormattingReportsData);
                    if (data != null)
                    {
                        NarrationShortCutKeyForBodyUC popup = new NarrationShortCutKeyForBodyUC(data.Query, "Query");
                        if (popup.win.OKClicked == true)
                        {
                            data.Query = popup._narrationData.Narration1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(MessageType.Warning, ex.Message).ShowDialog();
            }
        }

        private void miRepColNotepad_Click(object sender, RoutedEventArgs e)
        {
            NotepadCallingProcessForRepColumn();
        }

        /// <summary>
        /// Same as NotepadCallingProcess, for the current report column row.
        /// </summary>
        private void NotepadCallingProcessForRepColumn()
        {
            try
            {
                /// Getting Current Cell
                DataGridCellInfo dataGridCell = dgReportColumns.CurrentCell;
                if (dgReportColumns.CurrentCell.Item != null)
                {

                    LandevelFormattingReportsData data = (dgReportColumns.CurrentCell.Item as LandevelFormattingReportsData);
                    if (data != null)
                    {
                        NarrationShortCutKeyForBodyUC popup = new NarrationShortCutKeyForBodyUC(data.Query, "Query");
                        if (popup.win.OKClicked == true)
                        {
                            data.Query = popup._narrationData.Narration1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(MessageType.Warning, ex.Message).ShowDialog();
            }
        }

        #region Data Update

        /// <summary>
        /// Keeps MenuItem.Id as given, since GetMaxMenuItemId is not called, so the row with that
        /// MenuItemId is the one overwritten. Only FilePath is checked here. InputXEleForSave still
        /// leaves out a last row that lacks its required fields.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (headerValidation())
            {
                XElement element = InputXEleForSave();
                string qry = UpdateQuery();

                string str_results = new GetDataBaseResultHelper().ExecuteQueryWithXML(element, qry);
                if (String.IsNullOrEmpty(str_results))
                {
                    new CustomMessageBox(MessageType.Error, " Formatted Report Updated Successfully.").ShowDialog();
                    _viewModel.Clear();
                    win.OKClicked = true;
                    win.Close();
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Please Check Details.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Error, " Check Details In Formatted Report.").ShowDialog();
            }
        }

        String UpdateQuery()
        {
            string qry =  "Begin" +
                "   Declare @xmlCount int  " + Environment.NewLine +
                " exec sp_xml_preparedocument @xmlCount output, @input  " + Environment.NewLine +
                " Update dbo.UserReports " + Environment.NewLine +
              " SET MenuItemName = (Select C.value('@MenuItemName','nvarchar(250)') From @input.nodes('/UserReports/Header') T(C)) , " + Environment.NewLine +
              " SubModule =  (Select C.value('@SubModule','int') From @input.nodes('/UserReports/Header') T(C)) , " + Environment.NewLine +
                " Query = (Select T.c.query('.') AS Query from @input.nodes('/UserReports/ReportQuery')T(c)), " + Environment.NewLine +
                " ReportOptions = (Select T.c.query('.') from @input.nodes('/UserReports/ReportOptions')T(c)), " + Environment.NewLine +
                " ReportColumns = (Select T.c.query('.') from @input.nodes('/UserReports/ReportColumns')T(c)), " + Environment.NewLine +
                " Position = (Select C.value('@Position', 'int') From @input.nodes('/UserReports/Header') T(C)) " + Environment.NewLine +
              " Where MenuItemId = (Select C.value('@MenuItemId','int') From @input.nodes('/UserReports/Header') T(C)) " + Environment.NewLine +
              " End";

            return qry;
        }

        #endregion Data Update

        /// <summary>
        /// True when every character passes Char.IsLetterOrDigit, which also accepts non-Latin
        /// letters and digits; an empty string gives true.
        /// </summary>
        private Boolean AllAreValidLettersNumericValues(string text)
        {
            string str = text;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (!Char.IsLetterOrDigit(c))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Space is stopped here at key-down, so it cannot reach the cell whatever the text-input
        /// check below does.
        /// </summary>
        private void dgtcReportColName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
                e.Handled = true;
        }

        /// <summary>
        /// e.Text may hold more than one character; the whole input is rejected if any of them is
        /// not a letter or digit.
        /// </summary>
        private void dgtcReportColName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            //Validating Only Accepting Letters and Digits.
            e.Handled = !AllAreValidLettersNumericValues(e.Text);
        }
    }
}
