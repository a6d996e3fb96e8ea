/*
 * Loads master records from the worksheet named "Masters" of an Excel workbook into an editable
 * WPF grid, checks each row, and sends the rows to the database as XML. At construction it fetches
 * the list of types with their groups from the database, leaving out a fixed set of type ids; that
 * list is used to match Excel text, to fill the type combo box and to fill the group autocomplete.
 * Browse reads the workbook and then runs VerifytheImportingMaster, while row edits and deletions
 * run VerifytheMaster. Both validators mark a bad row with ErrorLabel "*" and a tooltip, and add
 * to hasErrorsCount, which SaveMaster checks before SavingDataProcess posts the rows. The grid
 * source normally ends with a blank row used for typing a new entry.
 */
using PrivoLia.ImportModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen.Importing
{
    /// <summary>
    /// Interaction logic for ImportMasters.xaml
    /// </summary>
    public partial class ImportMasters : UserControl, IImport
    {
        /// <summary>
        /// Holds the collection bound to the grid, the type list and the record whose MstId is set
        /// before saving.
        /// </summary>
        public ImportMastersViewModel _viewModel;
        /// <summary>
        /// Rows read from Excel only; rows typed into the grid are not added here.
        /// VerifytheImportingMaster uses it to find names repeated within the sheet, and
        /// ClearAllControls replaces it with an empty list.
        /// </summary>
        List<ImportMastersData> _importMastersDataList;

        /// <summary>
        /// Number of rows marked "*" by validation. SaveMaster refuses to save while it is above
        /// zero; ClearAllControls, VerifytheMaster and DeleteMastersInvalidRows set it back to
        /// zero.
        /// </summary>
        int hasErrorsCount;

        GenerateSampleFile gsf;

        ConfigurationHelper ch;
        DataConnHelper dch;
        MstHelper mh;
        MSGHelper msh;

        public ImportMasters()
        {
            hasErrorsCount = 0;
            gsf = new GenerateSampleFile();
            // Must run before any use of dgMaster, which the XAML creates.
            InitializeComponent();

            ch = new ConfigurationHelper();
            _viewModel = new ImportMastersViewModel();
            _importMastersDataList = new List<ImportMastersData>();
            ih = new ImportHelper();
            dch = new DataConnHelper();
            mh = new MstHelper();
            msh = new MSGHelper();

            dgMaster.PreviewKeyDown += dgMaster_PreviewKeyDown;
            dgMaster.LoadingRow += dgMaster_LoadingRow;

            // The grid shows the view model collection directly, so adding, inserting or removing
            // items in it changes the visible rows.
            dgMaster.ItemsSource = _viewModel._importMasterDataSource;
            dgMaster.RowEditEnding += dgMaster_RowEditEnding;

            // Needs dch, which is assigned above, and makes a database call while the control is
            // being built, so the combo and Excel matching have types before any row is loaded.
            _viewModel.TypeList = GetTypeDataWithGroupList();

            dgMaster.CanUserResizeColumns = true;
        }
        /// <summary>
        /// Sends an empty Mst element with the GetGroupWiseMaster transaction type and reads the
        /// reply as XML. Each child of the root is a type with TypeId and TypeName attributes; each
        /// child of a type is a group with MstId and Name. A null or empty reply gives an empty
        /// list. A missing attribute throws NullReferenceException, and a non-numeric id throws
        /// FormatException.
        /// </summary>
        public List<MstTypeWithGroupListData> GetTypeDataWithGroupList()
        {
            List<MstTypeWithGroupListData> TypeList = new List<MstTypeWithGroupListData>();
            XElement MstTypeWithGroupListInputXml = new XElement("Mst");
            string outputResult = dch.GetResultFromDataBase(SPName.USP_GetSingleDetails.ToString(), MstTypeWithGroupListInputXml
                , TransType.GetGroupWiseMaster.ToString());
            if (string.IsNullOrEmpty(outputResult) == false)
            {
                XElement TypeData = XElement.Parse(outputResult);
                foreach (XElement xelmTypeList in TypeData.Elements())
                {
                    MstTypeWithGroupListData _MstTypeWithGroupListData = new MstTypeWithGroupListData();
                    _MstTypeWithGroupListData.Id = Convert.ToInt32(xelmTypeList.Attribute("TypeId").Value);
                    _MstTypeWithGroupListData.Name = xelmTypeList.Attribute("TypeName").Value;
                    // Types with these ids are skipped. They never reach TypeList, so they are not
                    // offered in the combo, and an Excel row naming one of them gets no Type.
                    if (!(_MstTypeWithGroupListData.Id == Convert.ToInt32(MstTypeId.AccountingRule)
                        || _MstTypeWithGroupListData.Id == Convert.ToInt32(MstTypeId.PaymentMode)
                        || _MstTypeWithGroupListData.Id == Convert.ToInt32(MstTypeId.MaterialCenter)
                        || _MstTypeWithGroupListData.Id == Convert.ToInt32(MstTypeId.AgentType)
                        || _MstTypeWithGroupListData.Id == Convert.ToInt32(MstTypeId.ContentsType)
                        || _MstTypeWithGroupListData.Id == Convert.ToInt32(MstTypeId.Module)
                        || _MstTypeWithGroupListData.Id == Convert.ToInt32(MstTypeId.OldBillType)
                        || _MstTypeWithGroupListData.Id == Convert.ToInt32(MstTypeId.CodeGeneration)
                        || _MstTypeWithGroupListData.Id == Convert.ToInt32(MstTypeId.OpenInNewCompanyType)
                        || _MstTypeWithGroupListData.Id == Convert.ToInt32(MstTypeId.EntryType)
                        || _MstTypeWithGroupListData.Id == Convert.ToInt32(MstTypeId.MainGroup)
                        )
                    )
                    {
                        // A type with no child elements is still added below, only without groups
                        // added here.
                        if (xelmTypeList.HasElements)
                        {
                            foreach (XElement xelmGroup in xelmTypeList.Elements())
                            {
                                CommonMstData _GroupMstData = new CommonMstData();
                                _GroupMstData.Id = Convert.ToInt64(xelmGroup.Attribute("MstId").Value);
                                _GroupMstData.Name = xelmGroup.Attribute("Name").Value;
                                // Each group carries its owning type's id.
                                // dgComboType_SelectionChanged compares it with the row's type to
                                // find a group that no longer fits.
                                _GroupMstData.TypeId = _MstTypeWithGroupListData.Id;
                                _MstTypeWithGroupListData.GroupList.Add(_GroupMstData);
                            }
                        }
                        TypeList.Add(_MstTypeWithGroupListData);
                    }
                }
            }
            return TypeList;
        }
        //Properties
        int _MasterTypeId;
        public int MasterTypeId { get { return _MasterTypeId; } set { _MasterTypeId = value; } }

        string _MasterTypeName;
        public string MasterTypeName { get { return _MasterTypeName; } set { _MasterTypeName = value; } }

        //Methods
        public void VerifytheImportingMaster()
        {
            // Position of the row being checked, starting at 1, so the emptiness checks can skip
            // the last row. Example: with two Excel rows plus the trailing blank row, i takes the
            // values 1, 2 and 3, and only rows 1 and 2 get the emptiness checks.
            int i = 1;
            foreach (ImportMastersData _objImportMasterDataRow in _viewModel._importMasterDataSource)
            {
                // Name checks run only when a name is present. A match from the helper lookup wins
                // over a name repeated in the sheet; with neither, earlier marks are cleared.
                if (!string.IsNullOrEmpty(_objImportMasterDataRow.Name))
                {
                    bool isMstExistsLocaly = mh.DuplicateMasterExistsForImporting(_objImportMasterDataRow.Name.Trim(),
                        _objImportMasterDataRow.Type.Id, false,0);
                    // Names are compared trimmed and lower-cased, and the list includes the row
                    // itself, so Count > 1 means a repeat. With "Cash" and " cash " in the sheet,
                    // both rows get a count of 2 and are both flagged.
                    List<ImportMastersData> listOfRepeatedNames = _importMastersDataList.Where(x => x.Name.ToLower().Trim()
                   .Equals(_objImportMasterDataRow.Name.ToLower().Trim())).ToList();
                    if (isMstExistsLocaly)
                    {
                        _objImportMasterDataRow.ErrorLabel = "*";
                        _objImportMasterDataRow.ToolTip = "Already master Exists With this Name";
                    }
                    else if (listOfRepeatedNames.Count > 1)//checking whether the Name repeats in the Excel sheet
                    {
                        _objImportMasterDataRow.ErrorLabel = "*";
                        _objImportMasterDataRow.ToolTip = "Duplicate master Exists With this Name";
                    }
                    else
                    {
                        _objImportMasterDataRow.ErrorLabel = "";
                        _objImportMasterDataRow.ToolTip = "";
                    }
                }
                // These checks come after the name checks, so their tooltip replaces any set
                // above. They read Type.Name and Group.Name, so every row needs non-null Type and
                // Group objects.
                if (i < _viewModel._importMasterDataSource.Count)
                {
                    if (string.IsNullOrEmpty(_objImportMasterDataRow.Type.Name) && string.IsNullOrEmpty(_objImportMasterDataRow.Name))
                    {
                        _objImportMasterDataRow.ErrorLabel = "*";
                        _objImportMasterDataRow.ToolTip = "Name and Type should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(_objImportMasterDataRow.Name))
                    {
                        _objImportMasterDataRow.ErrorLabel = "*";
                        _objImportMasterDataRow.ToolTip = "Name should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(_objImportMasterDataRow.Type.Name))
                    {
                        _objImportMasterDataRow.ErrorLabel = "*";
                        _objImportMasterDataRow.ToolTip = "Type should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(_objImportMasterDataRow.Group.Name))
                    {
                        _objImportMasterDataRow.ErrorLabel = "*";
                        _objImportMasterDataRow.ToolTip = "Group should not be Empty";
                    }
                }
                // Adds to the count without resetting it; the reset to zero comes from
                // ClearAllControls at the start of an import.
                if (_objImportMasterDataRow.ErrorLabel == "*")
                {
                    hasErrorsCount++;
                }
                i++;
            }
        }
        /// <summary>
        /// Used to pick the file and read cells; it is assigned in the constructor.
        /// </summary>
        ImportHelper ih;

        /// <summary>
        /// An empty path from the dialog leaves the grid as it was. Otherwise the grid is cleared
        /// before Excel is started through COM interop. Any exception, including a failure to open
        /// the file, is shown in an error message box and not thrown further.
        /// </summary>
        void ImportFromExcelProcess()
        {
            try
            {
                string excelFilePath = ih.OpenDialogBox();

                if (!string.IsNullOrEmpty(excelFilePath))
                {
                    ClearAllControls();
                    Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Workbook wb = null;
                    try
                    {
                        wb = excelApp.Workbooks.Open(excelFilePath);
                        foreach (Worksheet _Worksheet in wb.Worksheets)
                        {
                            // Only the first worksheet named exactly "Masters" is read. The workbook
                            // is closed and Excel is quit once reading is over.
                            if (_Worksheet.Name == "Masters")
                            {
                                Worksheet ws = wb.Sheets["Masters"] as Worksheet;
                                Microsoft.Office.Interop.Excel.Range range = ws.UsedRange;
                                GetMasterData(range);
                                break;
                            }
                        }
                    }
                    finally
                    {
                        if (wb != null)
                        {
                            // Passing true asks Excel to save changes while closing the workbook.
                            wb.Close(true);
                        }
                        // Runs in finally, so Excel quits even when reading throws; the exception
                        // then reaches the outer catch.
                        excelApp.Quit();
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Row 1 of the used range is taken as the header row, and data rows run from 2 to
        /// Rows.Count inclusive, because Excel ranges are 1-based. Example: a used range of 4 rows
        /// gives data rows 2, 3 and 4. Name, Type and Group columns must pass validColumn, while
        /// Code and Description are read with index checking. When a required column fails, no data
        /// rows are added, but the blank row at the end is still appended.
        /// </summary>
        public void GetMasterData(Microsoft.Office.Interop.Excel.Range range)
        {
            _viewModel.ClearingValues();

            int NameColIndex = ih.GetColumnIndex(range, "Name");
            int TypeColIndex = ih.GetColumnIndex(range, "Type");
            int GroupColIndex = ih.GetColumnIndex(range, "Group");
            int CodeColIndex = ih.GetColumnIndex(range, "Code");
            int DescriptionColIndex = ih.GetColumnIndex(range, "Description");

            if (ih.validColumn(NameColIndex, "Name") && ih.validColumn(TypeColIndex, "Type")
                && ih.validColumn(GroupColIndex, "Group"))
            {
                for (int rowIndex = 2; rowIndex <= range.Rows.Count; rowIndex++)
                {
                    ImportMastersData _objMasterData = new ImportMastersData();

                    #region Name
                    _objMasterData.Name = ih.GetEmptyStringDataFromExcellByColumnIndex(range, rowIndex, NameColIndex);
                    #endregion

                    #region Type
                    string typeName = ih.GetEmptyStringDataFromExcellByColumnIndex(range, rowIndex, TypeColIndex);
                    // The type is matched by exact, case-sensitive name and must match exactly one
                    // entry. "ledger" does not match "Ledger", and zero or several matches leave
                    // Type as the row was constructed.
                    List<MstTypeWithGroupListData> selectedtype = _viewModel.TypeList.Where(x => x.Name.Equals(typeName)).ToList();
                    if (!string.IsNullOrEmpty(typeName))
                    {
                        if (selectedtype.Count == 1)
                        {
                            _objMasterData.Type = selectedtype[0];
                        }
                    }
                    #endregion

                    #region Group
                    string groupName = ih.GetEmptyStringDataFromExcellByColumnIndex(range, rowIndex, GroupColIndex);
                    if (!string.IsNullOrEmpty(groupName))
                    {
                        // The group is looked up only within the matched type's groups, again by
                        // exact, case-sensitive name, and exactly one match is needed.
                        if (selectedtype.Count == 1)//selected type should be present as a single object
                        {
                            List<CommonMstData> selectedGroup = selectedtype[0].GroupList.Where(x => x.Name.Equals(groupName)).ToList();
                            if (selectedGroup.Count == 1)
                            {
                                _objMasterData.Group = selectedGroup[0];
                                // selectedGroup[0] is the same object held in the type's
                                // GroupList, so this writes to that shared instance. It already
                                // carries this type's id from GetTypeDataWithGroupList.
                                _objMasterData.Group.TypeId = _objMasterData.Type.Id;
                            }
                        }
                    }
                    #endregion

                    _objMasterData.Code = ih.GetStringValuesWithColumnIndexChecking(range, rowIndex, CodeColIndex);
                    _objMasterData.Description = ih.GetStringValuesWithColumnIndexChecking(range, rowIndex, DescriptionColIndex);
                    _viewModel._importMasterDataSource.Add(_objMasterData);
                    // The second list is kept only for the check on names repeated within the
                    // sheet.
                    _importMastersDataList.Add(_objMasterData);

                }

            }
            // Blank row for typing new entries. VerifytheImportingMaster does not run the
            // emptiness checks on the last row, so this row is not flagged.
            _viewModel._importMasterDataSource.Add(new ImportMastersData());
        }
        /// <summary>
        /// Relies on hasErrorsCount from the last validation pass. Returns 1 whether the save ran
        /// or was refused.
        /// </summary>
        public int SaveMaster()
        {
            if (hasErrorsCount > 0)
            {
                msh.MessageBox(MessageType.Warning, "Errors are there, We could not Save the Masters");
            }
            else
            {
                SavingDataProcess();
            }
            return 1;
        }
        public void SavingDataProcess()
        {
            // A new master id is taken before the XML is built.
            _viewModel._importMasterData.MstId = new ConfigurationHelper().GetMasterId();
            // If only one row is present, normally the trailing blank row, nothing is sent.
            if (_viewModel._importMasterDataSource.Count > 1)
            {
                XElement ImportMasterInputXml = _viewModel.GetMstXElement_ImportingDataGrid();
                string outputResult = dch.GetResultFromDataBase(SPName.USP_GetSingleDetails.ToString(), ImportMasterInputXml
                    , TransType.SaveImportMst.ToString());

                // An empty reply from the save call counts as success. Any other text is treated
                // as an error, and a UNIQUE KEY violation gets its own message.
                if (string.IsNullOrEmpty(outputResult))
                {
                    msh.MessageBox(MessageType.Warning, "Masters Created successfully.");
                    // Rebuilds each saved master from the XML that was sent, not from the database
                    // reply. So every child element must carry MstId, Name, TypeId, ParentId, Code
                    // and Description, or a NullReferenceException or FormatException occurs. The
                    // masters are added to the in-memory session list.
                    foreach (XElement xelm in ImportMasterInputXml.Elements())
                    {
                        CommonMstData _CommonMstData = new CommonMstData();
                        _CommonMstData.Id = Convert.ToInt64(xelm.Attribute("MstId").Value);
                        _CommonMstData.Name = xelm.Attribute("Name").Value;
                        _CommonMstData.TypeId = Convert.ToInt32(xelm.Attribute("TypeId").Value);
                        _CommonMstData.ParentId = Convert.ToInt64(xelm.Attribute("ParentId").Value);
                        _CommonMstData.Code = xelm.Attribute("Code").Value;
                        _CommonMstData.Description = xelm.Attribute("Description").Value;
                        LoginUserSession._LoginMstDataList.Add(_CommonMstData);
                    }
                    ClearAllControls();
                }
                else if (outputResult.Contains("Violation of UNIQUE KEY constraint"))
                {
                    msh.MessageBox(MessageType.Warning, "Given Name already exists. Please change the Name.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Import Valid Data.");
                }
            }
        }
        /// <summary>
        /// Only shows a message and reports false.
        /// </summary>
        public bool SaveConfiguration()
        {
            msh.MessageBox(MessageType.Warning, "Work In Progress.");
            return false;
        }
        public void ClearAllControls()
        {
            // The order is: reset the error count, clear the view model, add the blank entry row,
            // and start a new list of Excel rows.
            hasErrorsCount = 0;

            _viewModel.ClearingValues();
            _viewModel._importMasterDataSource.Add(new ImportMastersData());
            _importMastersDataList = new List<ImportMastersData>();
        }
        #region DataGridEvents
        private void dgMaster_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking a row number switches to full-row selection, which the Delete key handler
            // requires before it removes a row.
            dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgMaster.SelectedItem = dgMaster.CurrentCell.Item as ImportMastersData;
        }
        private void dgMaster_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the row only in full-row mode. Any other key first goes to the tab
            // helper and then returns the grid to cell mode, so full-row mode lasts only until the
            // next other key.
            if (e.Key == Key.Delete)
            {
                if (dgMaster.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DeleteRatesDataGridRowData();
                }
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgMaster as DataGrid, e);
                dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }
        private void dgMaster_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // A new blank row is added only when VerifytheMaster returns false, which depends on
            // the last row that set isInvalid.
            if (VerifytheMaster() == false)
            {
                _viewModel._importMasterDataSource.Add(new ImportMastersData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }
        /// <summary>
        /// Checks every row again from the start: the error count is reset and rebuilt, and each
        /// row's label is set from scratch.
        /// </summary>
        public bool VerifytheMaster()
        {
            bool isInvalid = false;
            hasErrorsCount = 0;
            int rowCount = 0;
            foreach (ImportMastersData _objMasterData in _viewModel._importMasterDataSource)
            {
                if (!string.IsNullOrEmpty(_objMasterData.Name))
                {
                    bool isMstExistsForTypeId = mh.DuplicateMasterExistsForImporting(_objMasterData.Name.Trim(),
                        _objMasterData.Type.Id, false,0);
                    // Other rows' names are lower-cased but not trimmed, while the current name is
                    // also trimmed, so " Cash" does not match "cash" here.
                    List<ImportMastersData> listOfRepeatedMasterNames =
                        _viewModel._importMasterDataSource.Where(x => x.Name.ToLower().Equals(_objMasterData.Name.ToLower().Trim())).ToList();
                    if (isMstExistsForTypeId)
                    {
                        isInvalid = true;
                        _objMasterData.ErrorLabel = "*";
                        _objMasterData.ToolTip = "Already master Exists With this Name";
                    }
                    else if (listOfRepeatedMasterNames.Count > 1)
                    {
                        // Only the second and later occurrences of a name are flagged; the first
                        // occurrence keeps its previous label. With rows "Cash", "Bank", "cash",
                        // the list holds rows 1 and 3: row 1 gets position 1 and is left alone,
                        // and row 3 gets position 2 and is flagged.
                        int indexOfCurrentName = 0, iCount = 0;
                        foreach (ImportMastersData data in listOfRepeatedMasterNames)
                        {
                            iCount++;
                            // Reference equality finds the row itself within the list of matches.
                            if (data == _objMasterData)
                            {
                                indexOfCurrentName = iCount;
                            }
                        }
                        if (indexOfCurrentName > 1)
                        {
                            isInvalid = true;
                            _objMasterData.ErrorLabel = "*";
                            _objMasterData.ToolTip = "Duplicate master Exists With this Name";
                        }
                    }
                    else if (string.IsNullOrEmpty(_objMasterData.Type.Name))
                    {
                        isInvalid = true;
                        _objMasterData.ErrorLabel = "*";
                        _objMasterData.ToolTip = "Type should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(_objMasterData.Group.Name))
                    {
                        isInvalid = true;
                        _objMasterData.ErrorLabel = "*";
                        _objMasterData.ToolTip = "Group should not be Empty";
                    }
                    else
                    {
                        isInvalid = false;
                        _objMasterData.ErrorLabel = "";
                        _objMasterData.ToolTip = "";
                    }
                }
                else
                {
                    // In this branch Name is always empty, so the second test catches rows whose
                    // type is set and whose name is missing.
                    if (string.IsNullOrEmpty(_objMasterData.Name) && string.IsNullOrEmpty(_objMasterData.Type.Name))
                    {
                        isInvalid = true;
                        _objMasterData.ErrorLabel = "*";
                        _objMasterData.ToolTip = "Name & Type should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(_objMasterData.Name))
                    {
                        isInvalid = true;
                        _objMasterData.ErrorLabel = "*";
                        _objMasterData.ToolTip = "Name should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(_objMasterData.Group.Name))
                    {
                        isInvalid = true;
                        _objMasterData.ErrorLabel = "*";
                        _objMasterData.ToolTip = "Group should not be Empty";
                    }
                }
                rowCount++;
                //This should come before the hasErrorsCount++ so that an empty last row is not counted as an error
                if (rowCount == _viewModel._importMasterDataSource.Count)
                {
                    ImportMastersData objLastMasterRowData = _viewModel._importMasterDataSource[_viewModel._importMasterDataSource.Count - 1];
                    // All five fields must be empty for the last row to be cleared; a last row
                    // with only Code filled stays flagged and is counted.
                    if (string.IsNullOrEmpty(objLastMasterRowData.Name) && string.IsNullOrEmpty(objLastMasterRowData.Type.Name)
                        && string.IsNullOrEmpty(objLastMasterRowData.Group.Name) && string.IsNullOrEmpty(objLastMasterRowData.Code)
                        && string.IsNullOrEmpty(objLastMasterRowData.Description))
                    {
                        objLastMasterRowData.ErrorLabel = "";
                        objLastMasterRowData.ToolTip = "";
                    }
                }
                if (_objMasterData.ErrorLabel == "*")
                {
                    hasErrorsCount++;
                }
            }
            // Only some branches assign isInvalid, so the result comes from the last row that set
            // it. Example: with a valid row followed by a blank entry row, the blank row sets
            // true, so no row is added. Once the user fills that row validly, the result is false
            // and dgMaster_RowEditEnding appends a new blank row.
            return isInvalid;
        }
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesDataGridRowData();
        }

        // Get the current row and delete the row
        private void DeleteRatesDataGridRowData()
        {
            var currentRow = dgMaster.CurrentCell;
            dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importMasterDataSource.Count > 0)
            {
                // The row to delete comes from the current cell, not from the selection.
                ImportMastersData objMasterData = dgMaster.CurrentCell.Item as ImportMastersData;
                if (msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    ImportMastersData objLastMasterRowData = _viewModel._importMasterDataSource[_viewModel._importMasterDataSource.Count - 1];
                    // When the last row is removed, a blank row is added back so there is still a
                    // row for typing. Otherwise the row numbers are refreshed.
                    if (objMasterData == objLastMasterRowData)
                    {
                        _viewModel._importMasterDataSource.Remove(objMasterData);
                        //if the last row been chosen for deletion then we need to add empty row
                        _viewModel._importMasterDataSource.Add(new ImportMastersData());
                    }
                    else
                    {
                        _viewModel._importMasterDataSource.Remove(objMasterData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgMaster, _viewModel._importMasterDataSource.Count);
                    }
                    // Checks the rows again so hasErrorsCount reflects the remaining rows before
                    // any save.
                    VerifytheMaster();
                    msh.MessageBox(MessageType.Warning, "Row deleted successfully");
                }
            }
            dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgMaster.Focus();
        }

        /// <summary>
        /// Inserts a blank row above the selected row, at the same index. The refresh helper
        /// renumbers the headers, and the grid stays in full-row mode afterward.
        /// </summary>
        private void InsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var currentRow = dgMaster.CurrentCell;
            dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgMaster.SelectedItem = dgMaster.CurrentCell.Item as ImportMastersData;
            if (_viewModel._importMasterDataSource.Count > 0)
            {
                int selectedIndex = dgMaster.SelectedIndex;
                if (selectedIndex >= 0)
                {
                    _viewModel._importMasterDataSource.Insert(selectedIndex, new ImportMastersData());
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgMaster, _viewModel._importMasterDataSource.Count);
                }
            }
        }
        private void DeleteInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteandGenerateMasterInvalidRows();
        }
        /// <summary>
        /// The errors file is optional and is built from the rows marked "*". The delete prompt
        /// follows either way and can be declined on its own.
        /// </summary>
        private void DeleteandGenerateMasterInvalidRows()
        {
            if (msh.MessageBox(MessageType.Warning, "Doyou Want to Generate Errors File?", "Yes", "No"))
            {
                List<ImportMastersData> invalidData = _viewModel._importMasterDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                gsf.GenerateErrorsSampleFile(mastersTabItem, invalidData);
            }
            DeleteMastersInvalidRows();
        }
        private void DeleteMastersInvalidRows()
        {
            var currentRow = dgMaster.CurrentCell;
            dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importMasterDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // Rows are collected into a separate list first, so the grid collection is not
                    // changed while it is being enumerated.
                    List<ImportMastersData> invalidData = _viewModel._importMasterDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                    if (invalidData.Count > 0)
                    {
                        foreach (ImportMastersData importMstDataRow in invalidData)
                        {
                            if (importMstDataRow.ErrorLabel == "*")
                            {
                                _viewModel._importMasterDataSource.Remove(importMstDataRow);
                            }
                        }
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgMaster, _viewModel._importMasterDataSource.Count);
                        // Set to zero because the flagged rows are gone; the remaining rows are
                        // not checked again here.
                        hasErrorsCount = 0;
                        ImportMastersData latestDetailsData = _viewModel._importMasterDataSource[_viewModel._importMasterDataSource.Count - 1];
                        // A blank entry row is added again only when the last remaining row has
                        // both a name and a type.
                        if (!string.IsNullOrEmpty(latestDetailsData.Name) && !string.IsNullOrEmpty(latestDetailsData.Type.Name))
                        {
                            _viewModel._importMasterDataSource.Add(new ImportMastersData());
                        }
                        msh.MessageBox(MessageType.Warning, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "There is no Invalid Rows.");
                    }
                }
            }
            dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgMaster.Focus();
        }
        /// <summary>
        /// The group autocomplete offers only the groups of the row's current type, and an empty
        /// list when no type is set. The text shows the row's current group name.
        /// </summary>
        private void dgCACBGroup_Loaded(object sender, RoutedEventArgs e)
        {
            MyAutocompleteBox autocompleteBox = sender as MyAutocompleteBox;
            ImportMastersData row = autocompleteBox.DataContext as ImportMastersData;
            List<CommonMstData> FilteredGroupList = new List<CommonMstData>();
            if (row.Type != null)
            {
                FilteredGroupList = row.Type.GroupList;
                autocompleteBox.ListBoxSource = FilteredGroupList;
                autocompleteBox.txtMainTextBox.Text = row.Group.Name;
            }
            autocompleteBox.ListBoxSource = FilteredGroupList;
        }
        #endregion

        #region Menu Events
        /// <summary>
        /// Import must finish before verification, because verification reads the rows the import
        /// placed in the grid.
        /// </summary>
        public void Browse()
        {
            ImportFromExcelProcess();
            VerifytheImportingMaster();
        }

        /// <summary>
        /// Only shows a message and reports true.
        /// </summary>
        public bool ValidateMaster()
        {
            msh.MessageBox(MessageType.Warning, "Work In Progress.");
            return true;
        }

        public bool GenerateSampleFile()
        {
            // Writes a template whose worksheet name, "Masters", is the name
            // ImportFromExcelProcess looks for.
            gsf.GenerateMastersSampleFile(mastersTabControl, "Masters");
            return true;
        }
        #endregion

        #region Events
        private void dgComboType_Loaded(object sender, RoutedEventArgs e)
        {
            // Each type combo gets the shared type list when it loads and takes focus.
            ComboBox myCombo = sender as ComboBox;
            if (myCombo != null)
            {
                myCombo.Focus();
                ImportMastersData row = myCombo.DataContext as ImportMastersData;
                if (row != null)
                {
                    myCombo.ItemsSource = _viewModel.TypeList;
                }
            }
        }
        private void dgComboType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox myCombo = sender as ComboBox;
            if (myCombo != null)
            {
                ImportMastersData row = myCombo.DataContext as ImportMastersData;
                if (row != null)
                {
                    if (row.Type != null)
                    {
                        if (row.Type.Id > 0)
                        {
                            // A type change clears a group belonging to another type. Example: a
                            // group with TypeId 5 is replaced by an empty group when type 7 is
                            // chosen, but is kept when type 5 is chosen again.
                            if (row.Type.Id != row.Group.TypeId)
                            {
                                row.Group = null;
                                row.Group = new CommonMstData { };
                            }
                        }
                    }
                }
            }
        }
        #endregion
        public bool ConfigureImport()
        {
            // Does nothing and reports true.
            return true;
        }
      
    }
}
