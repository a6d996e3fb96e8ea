/*
 * Loads group rows from an Excel worksheet named "Groups" or from typing into a grid, flags rows
 * with missing fields or duplicate names, and saves the rows as groups through a stored procedure.
 * The constructor fetches the type list, with each type's groups, from the database. GetMasterData
 * fills the view model's grid source by matching the sheet's type and group text against that
 * list. Browse then runs VerifytheImportingMaster, and each finished row edit runs
 * VerifytheMaster; both mark bad rows with ErrorLabel "*" and add to hasErrorsCount, which
 * SaveMaster checks before SavingDataProcess sends anything. The grid source is kept ending in a
 * blank row for new entry.
 */
using PrivoLia.ImportModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Importing
{
    /// <summary>
    /// Interaction logic for ImportGroups.xaml
    /// </summary>
    public partial class ImportGroups : UserControl, IImport
    {
        /// <summary>
        /// Holds the grid's row collection and the type list, and builds the XML that
        /// SavingDataProcess sends.
        /// </summary>
        public ImportMastersViewModel _viewModel;
        /// <summary>
        /// Holds only the rows read from the sheet, as the same objects added to the grid source;
        /// VerifytheImportingMaster counts name duplicates within this list, and ClearAllControls
        /// replaces it.
        /// </summary>
        List<ImportMastersData> _importGroupsDataList;

        /// <summary>
        /// Number of rows carrying ErrorLabel "*"; SaveMaster refuses to save while it is above
        /// zero. VerifytheMaster, ClearAllControls and DeleteMastersInvalidRows set it back to
        /// zero, while VerifytheImportingMaster only adds to it.
        /// </summary>
        int hasErrorsCount = 0;

        GenerateSampleFile gsf = new GenerateSampleFile();

        ConfigurationHelper ch;

        ImportHelper ih;

        DataConnHelper dch;

        private MstHelper mh;
        private MSGHelper msh;

        /// <summary>
        /// InitializeComponent must run first because the handlers and ItemsSource below use
        /// dgGroups. Binding ItemsSource to the view model collection makes every later Add, Remove
        /// or Insert on it show in the grid. Building the type list here means a database call
        /// happens each time the control is created.
        /// </summary>
        public ImportGroups()
        {
            this.InitializeComponent();
            ch = new ConfigurationHelper();
            _viewModel = new ImportMastersViewModel();
            _importGroupsDataList = new List<ImportMastersData>();
            ih = new ImportHelper();
            dch = new DataConnHelper();
            mh = new MstHelper();
            msh = new MSGHelper();

            this.dgGroups.PreviewKeyDown += dgGroups_PreviewKeyDown;
            this.dgGroups.LoadingRow += dgGroups_LoadingRow;
            this.dgGroups.ItemsSource = _viewModel._importGroupDataSource;
            this.dgGroups.RowEditEnding += dgGroups_RowEditEnding;
            _viewModel.TypeList = GetTypeDataWithGroupList();
            this.dgGroups.CanUserResizeColumns = true;
        }

        /// <summary>
        /// Sends an empty "Mst" element with the SelectTypeWithGroupList transaction and reads the
        /// reply as XML: each child carries TypeId and TypeName, and its own children carry MstId
        /// and Name for that type's groups. An empty reply gives an empty list. A missing attribute
        /// makes .Value throw, and a non-numeric id makes Convert throw.
        /// </summary>
        public List<MstTypeWithGroupListData> GetTypeDataWithGroupList()
        {
            CommonMstData cmd = new CommonMstData();
            MstTypeWithGroupListData mtype = new MstTypeWithGroupListData();
            List<MstTypeWithGroupListData> LPT = new List<MstTypeWithGroupListData>();
            XElement Xele = new XElement("Mst");
            var resultData = dch.GetResultFromDataBase(SPName.usp_MasterTransactions.ToString(), Xele, TransType.SelectTypeWithGroupList.ToString());
            if (!string.IsNullOrEmpty(resultData))
            {
                XElement xDoc = XElement.Parse(resultData);
                foreach (XElement element in xDoc.Elements())
                {
                    mtype = new MstTypeWithGroupListData();
                    mtype.Id = Convert.ToInt32(element.Attribute("TypeId").Value);
                    mtype.Name = element.Attribute("TypeName").Value;

                    // The listed type ids are left out, so no grid row can pick them as a type and
                    // sheet text naming them finds no match in GetMasterData.
                    if (mtype.Id != (int)MstTypeId.Languages && mtype.Id != (int)MstTypeId.States
                        && mtype.Id != (int)MstTypeId.Country && mtype.Id != (int)MstTypeId.AccountCode
                        && mtype.Id != (int)MstTypeId.Role && mtype.Id != (int)MstTypeId.Cities
                        && mtype.Id != (int)MstTypeId.Offices && mtype.Id != (int)MstTypeId.Branches
                        && mtype.Id != (int)MstTypeId.Divisions
                        && mtype.Id != (int)MstTypeId.BusinessType &&  mtype.Id != (int)MstTypeId.Template)
                    {

                        // A type with no child elements is still added, just with no entries added
                        // to its GroupList.
                        if (element.HasElements)
                        {
                            foreach (XElement xtype in element.Elements())
                            {
                                cmd = new CommonMstData();
                                cmd.Id = Convert.ToInt64(xtype.Attribute("MstId").Value);
                                cmd.Name = xtype.Attribute("Name").Value;
                                // Each group records the id of its type;
                                // dgComboType_SelectionChanged compares this value to tell whether
                                // a row's group still belongs to its chosen type.
                                cmd.TypeId = mtype.Id;
                                mtype.GroupList.Add(cmd);
                            }
                        }
                        LPT.Add(mtype);
                    }
                }
            }
            return LPT;
        }

        public int MasterTypeId { get; set; }

        public string MasterTypeName { get; set; }

        /// <summary>
        /// Checks rows after a sheet import. For each named row, the trimmed name and the type id
        /// are looked up among saved masters, and the row is flagged if a match exists. If there is
        /// no match, the row is flagged when the name occurs more than once in
        /// _importGroupsDataList, compared lowercased and trimmed. For example, sheet rows "Retail"
        /// and " retail " both yield "retail", so both are flagged. A saved match takes priority
        /// over an in-sheet duplicate.
        /// </summary>
        public void VerifytheImportingMaster()
        {
            int i = 1;
            foreach (ImportMastersData data in _viewModel._importGroupDataSource)
            {
                if (!string.IsNullOrEmpty(data.Name))
                {
                    var existOrNot = mh.DuplicateMasterExistsForImporting(data.Name.Trim(), data.Type.Id, false, 0);

                    var TotalsAccount = _importGroupsDataList.Where(x => x.Name.ToLower().Trim().Equals(data.Name.ToLower().Trim())).ToList();
                    if (existOrNot)
                    {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Already master Exists With this Name";
                    }
                    else
                    {
                        if (TotalsAccount.Count > 1)
                        {
                            data.ErrorLabel = "*";
                            data.ToolTip = "Duplicate master Exists With this Name";
                        }
                        else
                        {
                            data.ErrorLabel = "";
                            data.ToolTip = "";
                        }
                    }
                }
                // The counter is 1-based, so the last row, which is the blank entry row
                // GetMasterData appends, skips the empty-field checks. With three sheet rows and
                // the blank row, Count is 4 and only i = 1 to 3 are checked.
                if (i < _viewModel._importGroupDataSource.Count)
                {
                    // These checks come after the name checks, so their message replaces any set
                    // above. A row with a unique name but no matched type ends with "Type should
                    // not be Empty".
                    if (String.IsNullOrEmpty(data.Type.Name) && String.IsNullOrEmpty(data.Name))
                    {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Name and Type should not be Empty";
                    }
                    else if (String.IsNullOrEmpty(data.Name))
                    {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Name should not be Empty";
                    }
                    else if (String.IsNullOrEmpty(data.Type.Name))
                    {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Type should not be Empty";
                    }
                }
                // Reads the label as it stands after the checks above, so a label left from an
                // earlier pass and not overwritten here is counted as well.
                if (data.ErrorLabel == "*")
                {
                    hasErrorsCount++;
                }
                i++;
            }
        }

        /// <summary>
        /// An empty path, as from a cancelled dialog, does nothing. The grid is cleared before the
        /// workbook opens, so a failed read leaves an empty grid rather than the old rows. Only a
        /// sheet named exactly "Groups" is read, through its UsedRange, and then the workbook is
        /// closed and Excel quit. Any exception is shown as an error message.
        /// </summary>
        private void ImportFromExcelProcess()
        {
            try
            {
                string filePath = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(filePath))
                {
                    ClearAllControls();
                    Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Workbook excelWorkbook = excelApp.Workbooks.Open(filePath);

                    foreach (Worksheet wSheet in excelWorkbook.Worksheets)
                    {
                        if (wSheet.Name == "Groups")
                        {
                            Worksheet worksheet = (Worksheet)excelWorkbook.Sheets["Groups"];
                            Microsoft.Office.Interop.Excel.Range range = worksheet.UsedRange;
                            GetMasterData(range);
                            excelWorkbook.Close(true, Type.Missing, Type.Missing);
                            excelApp.Quit();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Finds columns by their header names. Name, Type and Group must all pass validColumn
        /// before any row is read, while Code and Description are read with an index check so that
        /// a missing column does not stop the import. Data rows start at 2 because row 1 holds the
        /// headers.
        /// </summary>
        public void GetMasterData(Microsoft.Office.Interop.Excel.Range range)
        {
            _viewModel.ClearingValues();
            int nameIndex = ih.GetColumnIndex(range, FileImportColumnNames.Name);
            int typeIndex = ih.GetColumnIndex(range, FileImportColumnNames.Type);
            int groupIndex = ih.GetColumnIndex(range, FileImportColumnNames.Group);
            int codeIndex = ih.GetColumnIndex(range, FileImportColumnNames.Code);
            int descriptionIndex = ih.GetColumnIndex(range, FileImportColumnNames.Description);
            
            if (ih.validColumn(nameIndex, FileImportColumnNames.Name) && ih.validColumn(typeIndex, FileImportColumnNames.Type) && ih.validColumn(groupIndex, FileImportColumnNames.Group))
            {
                for (int i = 2; i <= range.Rows.Count; i++)
                {
                    ImportMastersData income = new ImportMastersData();
                    income.Name = ih.GetEmptyStringDataFromExcellByColumnIndex(range, i, nameIndex);
                    string typeName = ih.GetEmptyStringDataFromExcellByColumnIndex(range, i, typeIndex);
                    // Matching is exact and case-sensitive, so "retail" does not match a type
                    // named "Retail". A type is assigned only when exactly one name matches;
                    // otherwise Type keeps its default and the verify pass reports it as empty.
                    var taxtype = _viewModel.TypeList.Where(x => x.Name.Equals(typeName)).ToList();
                    if (!string.IsNullOrEmpty(typeName))
                    {
                        if (taxtype.Count == 1)
                        {
                            income.Type = taxtype[0];
                        }
                    }
                    string groupName = ih.GetEmptyStringDataFromExcellByColumnIndex(range, i, groupIndex);
                    if (!string.IsNullOrEmpty(groupName))
                    {
                        if (taxtype.Count == 1)
                        {
                            // The group is looked up only within the matched type's groups, so a
                            // group name that exists under another type is not picked up.
                            var groups = taxtype[0].GroupList.Where(x => x.Name.Equals(groupName)).ToList();
                            if (groups.Count == 1)
                            {
                                income.Group = groups[0];
                                // Group is the same object held in the type's GroupList, so this
                                // also writes that list entry, which already has this TypeId.
                                income.Group.TypeId = income.Type.Id;
                            }
                            
                        }
                    }
                    income.Code = ih.GetStringValuesWithColumnIndexChecking(range, i, codeIndex);
                    income.Description = ih.GetStringValuesWithColumnIndexChecking(range, i, descriptionIndex);
                    // The same object goes into both collections, so error labels set through one
                    // are seen through the other.
                    _viewModel._importGroupDataSource.Add(income);
                    _importGroupsDataList.Add(income);
                }
            }
            // The blank entry row is added even when the column check fails, so the grid always
            // offers a row for typing.
            _viewModel._importGroupDataSource.Add(new ImportMastersData());
        }

        /// <summary>
        /// Returns 1 whether or not the save ran, so the caller cannot tell the outcome from the
        /// return value; the user learns it only from the message shown.
        /// </summary>
        public int SaveMaster()
        {
            if (hasErrorsCount > 0)
            {
                msh.MessageBox(MessageType.Information, "Errors are there, We could not Save the Masters");
            }
            else
            {
                SavingDataProcess();
            }
            return 1;
        }

        /// <summary>
        /// Only runs when there are more than one row, because the trailing blank row counts as one
        /// and a count of 1 means there is no data. An empty reply from the stored procedure means
        /// success. Each saved element is then copied into LoginUserSession._LoginMstDataList so
        /// the session's master list includes the new groups without a reload. Each element must
        /// carry MstId, Name, TypeId, ParentId, Code and Description, or .Value throws.
        /// </summary>
        public void SavingDataProcess()
        {
            _viewModel._importGroupData.MstId = new ConfigurationHelper().GetMasterId();
            if (_viewModel._importGroupDataSource.Count > 1)
            {
                var XEIncome = _viewModel.GetMstXElement_ImportingGroups();
                var result = dch.GetResultFromDataBase(SPName.usp_MasterTransactions.ToString(), XEIncome, TransType.Group.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    msh.MessageBox(MessageType.Information, "Groups Created successfully.");
                    foreach (XElement element in XEIncome.Elements())
                    {
                        CommonMstData cmst = new CommonMstData();
                        cmst.Id = Convert.ToInt64(element.Attribute("MstId").Value);
                        cmst.Name = element.Attribute("Name").Value;
                        cmst.TypeId = Convert.ToInt32(element.Attribute("TypeId").Value);
                        cmst.ParentId = Convert.ToInt64(element.Attribute("ParentId").Value);
                        cmst.Code = element.Attribute("Code").Value;
                        cmst.Description = element.Attribute("Description").Value;
                        LoginUserSession._LoginMstDataList.Add(cmst);
                    }
                    ClearAllControls();
                }
                else if (result.Contains("Violation of UNIQUE KEY constraint"))
                {
                    msh.MessageBox(MessageType.Information, "Given Name already exists. Please change the Name.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Import Valid Data.");
                }
            }
        }

        /// <summary>
        /// Saves nothing; it only shows a message and returns false.
        /// </summary>
        public bool SaveConfiguration()
        {
            msh.MessageBox(MessageType.Information, "Work In Progress.");
            return false;
        }

        /// <summary>
        /// ClearingValues must run before the blank row is added, or that row would be cleared with
        /// the rest. The error count and the sheet list are reset here as well, so a new import
        /// starts from nothing.
        /// </summary>
        public void ClearAllControls()
        {
            hasErrorsCount = 0;
            _viewModel.ClearingValues();
            _viewModel._importGroupDataSource.Add(new ImportMastersData());
            _importGroupsDataList = new List<ImportMastersData>();
        }

        private void dgGroups_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based positions. Since they are only set as rows load, deletions
            // and insertions call DataGridHelper to renumber them.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Clicking a row number switches the grid to full-row selection and selects that row,
        /// which is the state in which the Delete key removes rows.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgGroups.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgGroups.SelectedItem = dgGroups.CurrentCell.Item as ImportMastersData;
        }

        /// <summary>
        /// Delete removes a row only in full-row mode, which is entered by clicking a row number;
        /// in cell mode the key gets the grid's normal handling. Any other key passes through the
        /// helper's Tab handling for the last cell and then returns the grid to cell selection.
        /// </summary>
        private void dgGroups_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgGroups.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteRatesDataGridRowData();
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgGroups, e);

                dgGroups.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        private void dgGroups_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // VerifytheMaster returns the value set by the last row that changed it, and the blank
            // trailing row sets it to true. So a new blank row is added only when the row just
            // edited was the last one and it passed, which keeps exactly one entry row at the end.
            bool isDataEntered = VerifytheMaster();
            if (!isDataEntered)
            {
                _viewModel._importGroupDataSource.Add(new ImportMastersData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        /// <summary>
        /// Revalidates every grid row and recounts errors from zero. A named row is flagged if a
        /// saved master has the same trimmed name and type. Otherwise, if its lowercased name
        /// occurs more than once in the grid, only the second and later copies are flagged. For
        /// example, for rows "Retail" then "retail", the first gets position 1 among the matches
        /// and is left as it was, and the second gets 2 and is flagged. A unique name with no type
        /// is flagged, and a unique name with a type has its flag cleared.
        /// </summary>
        public bool VerifytheMaster()
        {
            bool verify = false;
            hasErrorsCount = 0;
            int count = 0;
            foreach (ImportMastersData data in _viewModel._importGroupDataSource)
            {
                if (!string.IsNullOrEmpty(data.Name))
                {
                    var existOrNot = mh.DuplicateMasterExistsForImporting(data.Name.Trim(), data.Type.Id, false, 0);
                    var TotalsAccount = _viewModel._importGroupDataSource.Where(x => x.Name.ToLower().Equals(data.Name.ToLower().Trim())).ToList();

                    if (existOrNot)
                    {
                        verify = true;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Already group Exists With this Name";
                    }
                    else
                    {
                        if (TotalsAccount.Count > 1)
                        {
                            // ct1 counts the matches in grid order and ct records where this row
                            // falls among them, so ct > 1 means a copy of the name appears above
                            // this row.
                            int ct = 0;
                            int ct1 = 0;
                            foreach (ImportMastersData mstd in TotalsAccount)
                            {
                                ct1 = ct1 + 1;
                                if (mstd == data)
                                {
                                    ct = ct1;
                                }
                            }
                            if (ct > 1)
                            {
                                verify = true;
                                data.ErrorLabel = "*";
                                data.ToolTip = "Duplicate group Exists With this Name";
                            }
                        }
                        else if (String.IsNullOrEmpty(data.Type.Name))
                        {
                            verify = true;
                            data.ErrorLabel = "*";
                            data.ToolTip = "Type should not be Empty";
                        }
                        else
                        {
                            verify = false;
                            data.ErrorLabel = "";
                            data.ToolTip = "";
                        }
                    }
                }
                else
                {
                    // An unnamed row gets the combined message when its type is also empty, or the
                    // name-only message otherwise.
                    if (String.IsNullOrEmpty(data.Name) && String.IsNullOrEmpty(data.Type.Name))
                    {
                        verify = true;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Name & Type should not be Empty";
                    }
                    else if (String.IsNullOrEmpty(data.Name))
                    {
                        verify = true;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Name should not be Empty";
                    }
                }
                count++;
                // On the final iteration, a last row with every field empty has its flag cleared
                // before the count below, so the blank entry row is never counted as an error.
                if (count == _viewModel._importGroupDataSource.Count)
                {
                    var ls = _viewModel._importGroupDataSource[_viewModel._importGroupDataSource.Count - 1];
                    if (string.IsNullOrEmpty(ls.Name) && string.IsNullOrEmpty(ls.Type.Name) && string.IsNullOrEmpty(ls.Group.Name) && string.IsNullOrEmpty(ls.Code) && string.IsNullOrEmpty(ls.Description))
                    {
                        ls.ErrorLabel = "";
                        ls.ToolTip = "";
                    }
                }
                if (data.ErrorLabel == "*")
                {
                    hasErrorsCount++;
                }
            }
            return verify;
        }

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesDataGridRowData();
        }

        /// <summary>
        /// Deletes the row of the current cell after confirmation. If that row is the last one, a
        /// fresh blank row replaces it so an entry row remains; otherwise headers are renumbered
        /// after the removal. Either way the grid returns to cell selection and gets focus back.
        /// </summary>
        private void DeleteRatesDataGridRowData()
        {
            dgGroups.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importGroupDataSource.Count > 0)
            {
                ImportMastersData idAccount = dgGroups.CurrentCell.Item as ImportMastersData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    ImportMastersData ls = _viewModel._importGroupDataSource[_viewModel._importGroupDataSource.Count - 1];
                    if (idAccount == ls)
                    {
                        _viewModel._importGroupDataSource.Remove(idAccount);
                        _viewModel._importGroupDataSource.Add(new ImportMastersData());
                    }
                    else
                    {
                        _viewModel._importGroupDataSource.Remove(idAccount);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgGroups, _viewModel._importGroupDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Information, "Row deleted successfully");
                }
            }
            dgGroups.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgGroups.Focus();
        }

        /// <summary>
        /// Inserts a blank row at the selected index, which pushes the selected row down one place;
        /// a negative index, meaning nothing is selected, does nothing.
        /// </summary>
        private void InsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            dgGroups.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgGroups.SelectedItem = dgGroups.CurrentCell.Item as ImportMastersData;
            if (_viewModel._importGroupDataSource.Count > 0)
            {
                int selectedRowIndex = dgGroups.SelectedIndex;
                if (selectedRowIndex >= 0)
                {
                    _viewModel._importGroupDataSource.Insert(selectedRowIndex, new ImportMastersData());
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgGroups, _viewModel._importGroupDataSource.Count);
                }
            }
        }

        private void DeleteInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteandGenerateMasterInvalidRows();
        }

        /// <summary>
        /// If the user agrees, the rows flagged "*" are written to an errors file through the tab
        /// item. Deletion follows whatever the answer, and it asks its own confirmation.
        /// </summary>
        private void DeleteandGenerateMasterInvalidRows()
        {
            if (msh.MessageBox(MessageType.Information, "Doyou Want to Generate Errors File?", "Yes", "No"))
            {
                var InvalidMasters = _viewModel._importGroupDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                gsf.GenerateErrorsSampleFile(groupsTabItem, InvalidMasters);
            }
            DeleteMastersInvalidRows();
        }

        /// <summary>
        /// Removes every row flagged "*" after confirmation, and resets the error count to zero
        /// because no flagged row is left. With nothing flagged, it only reports that.
        /// </summary>
        private void DeleteMastersInvalidRows()
        {
            dgGroups.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importGroupDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    var InvalidMasters = _viewModel._importGroupDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                    if (InvalidMasters.Count > 0)
                    {
                        foreach (var invalidMaster in InvalidMasters)
                        {
                            if (invalidMaster.ErrorLabel == "*")
                            {
                                _viewModel._importGroupDataSource.Remove(invalidMaster);
                            }
                        }
                        // Rows after a removed one shift up, so headers are renumbered once after
                        // all removals.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgGroups, _viewModel._importGroupDataSource.Count);
                        hasErrorsCount = 0;
                        // If every row was invalid, no last row remains and ls is null.
                        ImportMastersData ls = _viewModel._importGroupDataSource.Count > 0 ? _viewModel._importGroupDataSource[_viewModel._importGroupDataSource.Count - 1] : null;
                        // A blank row is added only if no row remains or the new last row has both
                        // a name and a type, so an existing empty last row is not doubled.
                        if (ls == null || !(string.IsNullOrEmpty(ls.Name) || string.IsNullOrEmpty(ls.Type.Name)))
                        {
                            _viewModel._importGroupDataSource.Add(new ImportMastersData());
                        }
                        msh.MessageBox(MessageType.Information, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "There is no Invalid Rows.");
                    }
                }
            }
            dgGroups.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgGroups.Focus();
        }

        /// <summary>
        /// Fills the group autocomplete from the row's chosen type and shows the row's current
        /// group name. With no type set, the list is empty, so no group can be picked until a type
        /// is chosen.
        /// </summary>
        private void dgCACBGroup_Loaded(object sender, RoutedEventArgs e)
        {
            MyAutocompleteBox acb = sender as MyAutocompleteBox;
            ImportMastersData income = acb.DataContext as ImportMastersData;
            List<CommonMstData> groups = new List<CommonMstData>();
            if (income.Type != null)
            {
                groups = income.Type.GroupList;
                acb.ListBoxSource = groups;
                acb.txtMainTextBox.Text = income.Group.Name;
            }
            acb.ListBoxSource = groups;
        }

        /// <summary>
        /// The import must run first because the verification reads the collections it fills. When
        /// the dialog is cancelled, the verification still runs, on the rows already in the grid.
        /// </summary>
        public void Browse()
        {
            ImportFromExcelProcess();
            VerifytheImportingMaster();
        }

        /// <summary>
        /// Validates nothing; it only shows a message and returns true.
        /// </summary>
        public bool ValidateMaster()
        {
            msh.MessageBox(MessageType.Information, "Work In Progress.");

            return true;
        }

        /// <summary>
        /// Passes "Groups", the same sheet name ImportFromExcelProcess looks for when reading a
        /// workbook.
        /// </summary>
        public bool GenerateSampleFile()
        {
            gsf.GenerateMastersSampleFile(groupsTabControl,"Groups");
            return true;
        }

        /// <summary>
        /// Each type cell's combo box is given the shared type list when it loads and takes focus,
        /// so editing can begin at once.
        /// </summary>
        private void dgComboType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboType = sender as ComboBox;
            if (comboType != null)
            {
                comboType.Focus();
                ImportMastersData income = comboType.DataContext as ImportMastersData;
                if (income != null)
                {
                    comboType.ItemsSource = _viewModel.TypeList;
                }
            }
        }

        /// <summary>
        /// When the chosen type's id differs from the TypeId stored on the row's group, the group
        /// is swapped for an empty one, so a group from another type is never kept. For example, a
        /// group with TypeId 4 is cleared when type 7 is picked. A type whose id is 0 or less skips
        /// the check.
        /// </summary>
        private void dgComboType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboType = sender as ComboBox;
            if (comboType != null)
            {
                ImportMastersData income = comboType.DataContext as ImportMastersData;
                if (income != null)
                {
                    if (income.Type != null && income.Type.Id > 0)
                    {
                        if (income.Type.Id != income.Group.TypeId)
                        {
                            income.Group = null;
                            income.Group = new CommonMstData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does no work and always reports success.
        /// </summary>
        public bool ConfigureImport()
        {
            return true;
        }
    }
}
