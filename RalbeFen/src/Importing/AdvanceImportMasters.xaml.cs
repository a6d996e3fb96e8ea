/*
 * Loads master records from the "Masters" sheet of an Excel workbook into an editable grid, checks
 * them against the database and against each other, and saves them in one stored-procedure call.
 * The expected order is Browse, which fills the grid, then ValidateMaster, which marks rows and
 * sets the verified flag, then SaveMaster. Errors are kept on each row as an ErrorLabel of "*"
 * with a ToolTip, and are also counted in hasErrorsCount, which decides whether saving is allowed.
 * The grid's own edit, insert and delete events run a second check, VerifytheMaster, and keep an
 * empty entry row at the bottom of the grid.
 */
namespace RalbeFen.Importing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Linq;

    using PrivoLia;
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

    using Application = Microsoft.Office.Interop.Excel.Application;
    using DataGrid = System.Windows.Controls.DataGrid;
    using DataGridCell = System.Windows.Controls.DataGridCell;

    using Label = System.Windows.Controls.Label;
    using Range = Microsoft.Office.Interop.Excel.Range;
    using UserControl = System.Windows.Controls.UserControl;
    using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

    /// <summary>
    /// Interaction logic for AdvanceImportMasters.xaml
    /// </summary>
    public partial class AdvanceImportMasters : UserControl, IImport
    {
        #region Private Variables
        /// <summary>
        /// Common Variables 
        /// </summary>
        public AdvanceImportMasterViewModel _viewModel;

        /// <summary>
        /// Rows read by the last Excel import, held apart from the grid source so
        /// VerifytheImportingMaster can find names repeated within the file; ClearAllControls
        /// replaces it with a new list.
        /// </summary>
        private List<AdvanceImportMasterData> _importMastersDataList;

        /// <summary>
        /// Number of rows flagged with "*". SaveMaster refuses to save while it is above zero.
        /// VerifytheMaster and ClearAllControls reset it; VerifytheImportingMaster only adds to it.
        /// </summary>
        int hasErrorsCount;

        GenerateSampleFile gsf;

        ConfigurationHelper ch;

        DataConnHelper dch;

        MSGHelper msh;

        /// <summary>
        /// Set by ValidateMaster and cleared by GetMasterData, so SavingDataProcess writes nothing
        /// until the data loaded most recently has been validated.
        /// </summary>
        private bool isVerified;

        private MstHelper mh;

        private ImportHelper ih;
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the helpers and binds the grid to the view model's collection before loading
        /// TypeList, because GetMasterData looks up each row's type in that list.
        /// </summary>
        public AdvanceImportMasters()
        {
            hasErrorsCount = 0;
            gsf = new GenerateSampleFile();
            this.isVerified = false;
            this.InitializeComponent();
            ch = new ConfigurationHelper();
            this._viewModel = new AdvanceImportMasterViewModel();
            this._importMastersDataList = new List<AdvanceImportMasterData>();
            ih = new ImportHelper();
            dch = new DataConnHelper();
            mh = new MstHelper();
            msh = new MSGHelper();
            this.dgMaster.PreviewKeyDown += dgMaster_PreviewKeyDown;

            this.dgMaster.LoadingRow += dgMaster_LoadingRow;
            dgMaster.ItemsSource = this._viewModel._advanceimportMasterDataSource;
            this._viewModel.TypeList = GetTypeDataWithGroupList();
            dgMaster.CanUserResizeColumns = true;

        }


        /// <summary>
        /// Reads every master type with its groups from the database, using an empty "Mst" element
        /// as the request. Each child element of the reply gives TypeId and TypeName, and its own
        /// children give MstId and Name for the groups. An empty reply gives an empty list; an
        /// element without one of these attributes throws when its Value is read.
        /// </summary>
        public List<MstTypeWithGroupListData> GetTypeDataWithGroupList()
        {
            List<MstTypeWithGroupListData> tList = new List<MstTypeWithGroupListData>();
            var tXmlEl = new XElement("Mst");
            var result = dch.GetResultFromDataBase(SPName.MasterDetailsIUD.ToString(), tXmlEl, TransType.GetTypeDataWithGroupList.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                var ele = XElement.Parse(result);
                foreach (var od in ele.Elements())
                {
                    MstTypeWithGroupListData o = new MstTypeWithGroupListData();
                    o.Id = Convert.ToInt32(od.Attribute("TypeId").Value);
                    o.Name = od.Attribute("TypeName").Value;
                    if (od.HasElements)
                    {
                        foreach (var oi in od.Elements())
                        {
                            CommonMstData com = new CommonMstData();
                            com.Id = Convert.ToInt64(oi.Attribute("MstId").Value);
                            com.Name = oi.Attribute("Name").Value;
                            o.GroupList.Add(com);
                        }
                    }
                    tList.Add(o);
                }
            }

            return tList;
        }

        public int MasterTypeId { get; set; }

        public string MasterTypeName { get; set; }

        #endregion

        #region VerifyImporting

        /// <summary>
        /// Marks each grid row with the first rule it breaks. For a named row: the name already
        /// exists in the database, the name appears more than once in the imported list (trimmed,
        /// any case), or the row's Group is not a name in its Type's GroupList. Every row but the
        /// last is then checked for empty fields, and that result overwrites the earlier message.
        /// Flagged rows are added to hasErrorsCount.
        /// </summary>
        public void VerifytheImportingMaster()
        {
            // Counting starts at 1, so with 3 rows only rows 1 and 2 pass the index < Count test;
            // the third is the empty entry row and gets no empty-field check.
            var index = 1;
            foreach (AdvanceImportMasterData data in this._viewModel._advanceimportMasterDataSource)
             {


                if (!String.IsNullOrEmpty(data.Name))
                {
                    var isDuplicate = mh.DuplicateMasterExistsForImporting(data.Name.Trim(), data.Type.Id, false, 0);
                    // Matches on trimmed, lower-case names, so "Cash" and " cash" count as the
                    // same. The list includes the row itself, which is why a count above 1 is
                    // needed to flag it.
                    var duplicate = this._importMastersDataList.Where(x => x.Name.ToLower().Trim().Equals(data.Name.ToLower().Trim())).ToList();
                    if (isDuplicate) {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Already master Exists With this Name";
                    }
                    else if (duplicate.Count > 1)
                    {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Duplicate master Exists With this Name";
                    }
                    else if (data.Type != null && data.Type.GroupList.Where(x => x.Name.Equals(data.Group)).Count() == 0)
                    {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Type & Group should be equal";
                    }

                    else
                    {
                        data.ErrorLabel = "";
                        data.ToolTip = "";
                    }
                }
                // These empty-field checks run after the ones above, so a row with a name but no
                // group ends up with "Group should not be Empty" in place of the group message.
                if (index < this._viewModel._advanceimportMasterDataSource.Count) {
                    if ((String.IsNullOrEmpty(data.Type.Name)) && (String.IsNullOrEmpty(data.Name)))
                    {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Name and Type should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(data.Name))
                    {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Name should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(data.Type.Name))
                    {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Type should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(data.Group))
                    {
                        data.ErrorLabel = "*";
                        data.ToolTip = "Group should not be Empty";
                    }
                }
                if (data.ErrorLabel == "*")
                {
                    hasErrorsCount = hasErrorsCount + 1;
                }
                index = index + 1;
            }
        }

        #endregion


        #region Importing Masters

        /// <summary>
        /// Asks for a file, clears the grid and error state, and opens the workbook through Excel
        /// interop. Only the first sheet named "Masters" is read. Excel is closed and quit after
        /// that sheet is loaded, and any exception is shown to the user as an error message.
        /// </summary>
        private void ImportFromExcelProcess()
        {

            try
            {
                string filename = ih.OpenDialogBox();

                if (!string.IsNullOrEmpty(filename))
                {
                    this.ClearAllControls();
                    Application xlApp = new Application();

                    Workbook xlWorkbook = xlApp.Workbooks.Open(filename);

                    foreach (Worksheet xlWorkSheet in xlWorkbook.Worksheets)
                    {

                        if (xlWorkSheet.Name == "Masters")
                        {



                            // The sheet is looked up again by name rather than through the loop
                            // variable; UsedRange limits reading to cells that hold data.
                            Worksheet masters = (Worksheet)xlWorkbook.Sheets["Masters"];
                            Range MastersRange = masters.UsedRange;

                            this.GetMasterData(MastersRange);

                            // Passing true makes Close save the workbook before Excel quits.
                            xlWorkbook.Close(true, Missing.Value, Missing.Value);
                            xlApp.Quit();
                            break;
                        }

                    }
                }
            }
            catch (Exception exp)
            {
                msh.MessageBox(MessageType.Error, exp.Message);
            }
        }

        /// <summary>
        /// Turns each data row of the range into a grid row. Columns are found by their header
        /// text, so their order in the sheet does not matter. Name, Type and Group must be present
        /// or nothing is loaded; Code and Description are read through a helper that checks their
        /// column index.
        /// </summary>
        public void GetMasterData(Range range)
        {
            this._viewModel.ClearingValues();
            var nameIndex = ih.GetColumnIndex(range, "Name");
            var typeIndex = ih.GetColumnIndex(range, "Type");
            var groupIndex = ih.GetColumnIndex(range, "Group");
            var codeIndex = ih.GetColumnIndex(range, "Code");
            var descriptionIndex = ih.GetColumnIndex(range, "Description");

            if (ih.validColumn(nameIndex, "Name") && ih.validColumn(typeIndex, "Type")
                && ih.validColumn(groupIndex, "Group"))
            {

                // Row 1 holds the headers, so data starts at row 2; interop ranges count from 1,
                // which is why the loop runs up to and including Rows.Count.
                for (int k = 2; k <= range.Rows.Count; k++)
                {
                    AdvanceImportMasterData data = new AdvanceImportMasterData();
                    data.Name = ih.GetEmptyStringDataFromExcellByColumnIndex(range, k, nameIndex);



                    var typeName = ih.GetEmptyStringDataFromExcellByColumnIndex(range, k, typeIndex);
                    // Type names are compared exactly, with case counted. A row gets a Type only
                    // when exactly one entry in TypeList has that name; otherwise it keeps the
                    // Type that AdvanceImportMasterData starts with.
                    var MastersTypeInformation = this._viewModel.TypeList.Where(x => x.Name.Equals(typeName)).ToList();

                    if (!(string.IsNullOrEmpty(typeName)))
                    {
                        if (MastersTypeInformation.Count == 1)
                        {
                            data.Type = MastersTypeInformation[0];
                        }
                    }

                    data.Group = ih.GetStringValuesWithColumnIndexChecking(range, k, groupIndex);
                    data.Code = ih.GetStringValuesWithColumnIndexChecking(range, k, codeIndex);
                    data.Description = ih.GetStringValuesWithColumnIndexChecking(range, k, descriptionIndex);




                    // Each row is added to both the grid source and the duplicate-check list, so
                    // both hold the same objects.
                    this._viewModel._advanceimportMasterDataSource.Add(data);
                    this._importMastersDataList.Add(data);

                }
                // New data must be validated again before SavingDataProcess will write it.
                this.isVerified = false;
            }
        }
        #endregion

        #region Saving Master Process

        /// <summary>
        /// Saves only when the last validation left no flagged rows, and otherwise tells the user
        /// there are errors. It returns 1 in both cases, so callers cannot tell from the result
        /// whether anything was saved.
        /// </summary>
        public int SaveMaster()
        {
            if (hasErrorsCount > 0)
            {

                msh.MessageBox(MessageType.Information, "Errors are there, We could not Save the Masters");

            }
            else
            {
                this.SavingDataProcess();
            }
            return 1;

        }
        #endregion

        #region Saving Data Process
        /// <summary>
        /// Does nothing until ValidateMaster has run. It gets a MstId, builds the XML for the grid
        /// rows from it, and sends it with the AddMasterDetails transaction type. An empty reply
        /// counts as success.
        /// </summary>
        public void SavingDataProcess()
        {

            if (this.isVerified)
            {
                this._viewModel._advanceImportMasterData.MstId = new ConfigurationHelper().GetMasterId();
                // A count of 1 is taken to mean only the empty entry row is present, so there is
                // nothing to save.
                if (this._viewModel._advanceimportMasterDataSource.Count > 1)
                {
                    var xXmlEle = this._viewModel.GetMstXElement_ImportingDataGrid(this._viewModel._advanceImportMasterData.MstId);

                    var sp = SPName.MasterDetailsIUD;
                    var flag = TransType.AddMasterDetails.ToString();
                    var result = dch.GetResultFromDataBase(sp.ToString(), xXmlEle, flag);
                    if (string.IsNullOrEmpty(result))
                    {
                        msh.MessageBox(MessageType.Information, "Masters Created successfully.");
                        // On success, each master that was sent is added to
                        // LoginUserSession._LoginMstDataList, so the session's list of masters
                        // includes the new ones without reading them back from the database. The
                        // values come from the XML that was sent, not from the database reply.
                        foreach (var od in xXmlEle.Elements())
                        {
                            CommonMstData com = new CommonMstData();

                            com.Id = Convert.ToInt64(od.Attribute("MstId").Value);

                            com.Name = od.Attribute("Name").Value;
                            com.TypeId = Convert.ToInt32(od.Attribute("TypeId").Value);

                            com.Code = od.Attribute("Code").Value;
                            com.Description = od.Attribute("Description").Value;

                         
                            LoginUserSession._LoginMstDataList.Add(com);
                        }
                        this.ClearAllControls();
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
        }
        #endregion

        #region Saving Configuration
        /// <summary>
        /// Shows a "Work In Progress" message and always returns false.
        /// </summary>
        public bool SaveConfiguration()
        {

            msh.MessageBox(MessageType.Information, "Work In Progress.");
            return false;

        }
        #endregion

        #region Clearing All Controls

        /// <summary>
        /// Resets the error count, the view model's values and the imported-row list together, so a
        /// later validation does not compare against rows from an earlier import.
        /// </summary>
        public void ClearAllControls()
        {
            this.hasErrorsCount = 0;
            this._viewModel.ClearingValues();
            this._importMastersDataList = new List<AdvanceImportMasterData>();
        }


        #endregion



        #region DataGrid Events

        /// <summary>
        /// Row headers show 1-based positions; the index is read each time a row loads, so headers
        /// follow the row's current place.
        /// </summary>
        private void dgMaster_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Switches the grid to full-row selection so that a following Delete key press is handled
        /// as a row delete by dgMaster_PreviewKeyDown.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            this.dgMaster.SelectedItem = this.dgMaster.CurrentCell.Item as ImportMastersData;
        }

        private void dgMaster_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            // Delete removes a row only in full-row selection mode, which is set by clicking a row
            // header; in cell mode the key press goes on to the grid.
            if (e.Key == Key.Delete)
            {
                if (this.dgMaster.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    this.DeleteRatesDataGridRowData();
                }
            }

            else
            {
                // Any other key goes to the shared tab handling for the last cell, and the grid
                // returns to cell selection.
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(this.dgMaster, e);
                this.dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        /// <summary>
        /// After each row edit the whole grid is checked again, and a new empty row is added and
        /// focused when VerifytheMaster returns false.
        /// </summary>
        private void dgMaster_RowEditEnding(object sender, System.Windows.Controls.DataGridRowEditEndingEventArgs e)
        {
            if (!this.VerifytheMaster())
            {
                this._viewModel._advanceimportMasterDataSource.Add(new AdvanceImportMasterData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }

        }
        #endregion

        /// <summary>
        /// Checks every grid row again for editing and sets hasErrorsCount from zero. errorFound is
        /// set for each row in turn, and a later named row that passes sets it back to false, so
        /// the return value follows the order of the rows and is not a count. The trailing row is
        /// left unmarked when all of its fields are empty.
        /// </summary>
        public Boolean VerifytheMaster()
        {
            var errorFound = false;
            hasErrorsCount = 0;
            var index = 0;
            foreach (AdvanceImportMasterData data in this._viewModel._advanceimportMasterDataSource)
            {

                if (!String.IsNullOrEmpty(data.Name))
                {
                    var isDuplicate = mh.DuplicateMasterExistsForImporting(data.Name.Trim(), data.Type.Id, false, 0);

                    // Both sides are lower-cased but only the current name is trimmed, so "Cash "
                    // and "cash" do not match here, though they do in VerifytheImportingMaster.
                    var duplicate = this._viewModel._advanceimportMasterDataSource.Where(x => x.Name.ToLower().Equals(data.Name.ToLower().Trim())).ToList();

                    if (isDuplicate)
                    {
                        errorFound = true;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Already master Exists With this Name";
                    }
                    else if (duplicate.Count > 1)
                    {
                        // Finds the row's position among its duplicates, counting from 1. Only
                        // later copies are flagged. For rows "Cash" and "cash" the first is at
                        // position 1 and stays as it is; the second is at position 2 and is
                        // flagged.
                        var previusDuplicateIndex = 0;
                        var duplicateIndex = 0;
                        foreach (AdvanceImportMasterData dd in duplicate)
                        {
                            duplicateIndex = duplicateIndex + 1;
                            if (dd == data)
                            {
                                previusDuplicateIndex = duplicateIndex;
                            }
                        }
                        if (previusDuplicateIndex > 1)
                        {
                            errorFound = true;
                            data.ErrorLabel = "*";
                            data.ToolTip = "Duplicate master Exists With this Name";
                        }
                    }

                    else if ((String.IsNullOrEmpty(data.Type.Name)))
                    {
                        errorFound = true;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Type should not be Empty";
                    }

                    else if (string.IsNullOrEmpty(data.Group))
                    {
                        errorFound = true;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Group should not be Empty";
                    }
                    else
                    {
                        errorFound = false;
                        data.ErrorLabel = "";
                        data.ToolTip = "";
                    }
                }
                else
                {
                    if ((String.IsNullOrEmpty(data.Name)) && (String.IsNullOrEmpty(data.Type.Name)))
                    {
                        errorFound = true;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Name & Type should not be Empty";
                    }

                    else if (string.IsNullOrEmpty(data.Name))
                    {
                        errorFound = true;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Name should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(data.Group))
                    {
                        errorFound = true;
                        data.ErrorLabel = "*";
                        data.ToolTip = "Group should not be Empty";
                    }

                }


               
                index = index + 1;
                // This is true only on the last pass, so the clearing below happens before the
                // last row's flag is counted, and an empty entry row at the end never adds to
                // hasErrorsCount.
                if (index == (this._viewModel._advanceimportMasterDataSource.Count))
                {
                    var lastdata = this._viewModel._advanceimportMasterDataSource[this._viewModel._advanceimportMasterDataSource.Count - 1];
                    if ((String.IsNullOrEmpty(lastdata.Name)) && (String.IsNullOrEmpty(lastdata.Type.Name)) && (String.IsNullOrEmpty(lastdata.Group)) && (String.IsNullOrEmpty(lastdata.Code)) && (String.IsNullOrEmpty(lastdata.Description)))
                    {
                        lastdata.ErrorLabel = "";
                        lastdata.ToolTip = "";
                    }
                }
                if (data.ErrorLabel == "*")
                {
                    this.hasErrorsCount = this.hasErrorsCount + 1;
                }
            }
            return errorFound;
        }

        #region Deleting DataGrid Row Data and Related Functions
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteRatesDataGridRowData();
        }

        /// <summary>
        /// Asks for confirmation, then removes the row under the current cell. Removing the last
        /// row also appends a new empty one, so the grid always ends with an entry row; any other
        /// removal renumbers the row headers. The grid goes back to cell selection and gets focus
        /// either way.
        /// </summary>
        private void DeleteRatesDataGridRowData()
        {
            var selectedCell = this.dgMaster.CurrentCell;

            this.dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (this._viewModel._advanceimportMasterDataSource.Count > 0)
            {
                AdvanceImportMasterData selectedRow = this.dgMaster.CurrentCell.Item as AdvanceImportMasterData;

                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    var row = this._viewModel._advanceimportMasterDataSource[this._viewModel._advanceimportMasterDataSource.Count - 1];

                    if (selectedRow == row)
                    {
                        this._viewModel._advanceimportMasterDataSource.Remove(selectedRow);
                        this._viewModel._advanceimportMasterDataSource.Add(new AdvanceImportMasterData());
                    }
                    else
                    {
                        this._viewModel._advanceimportMasterDataSource.Remove(selectedRow);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgMaster, this._viewModel._advanceimportMasterDataSource.Count);

                    }
                    msh.MessageBox(MessageType.Information, "Row deleted successfully");
                }
            }
            this.dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgMaster.Focus();

        }
        #endregion



        #region Insert New Row and Related Functions
        /// <summary>
        /// Inserts an empty row above the current row's index and renumbers the headers, so later
        /// rows move down by one.
        /// </summary>
        private void InsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var selectedCell = this.dgMaster.CurrentCell;

            this.dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;

            this.dgMaster.SelectedItem = this.dgMaster.CurrentCell.Item as AdvanceImportMasterData;
            if (this._viewModel._advanceimportMasterDataSource.Count > 0)
            {
                var selectedIndex = this.dgMaster.SelectedIndex;
                if (selectedIndex >= 0)
                {
                    this._viewModel._advanceimportMasterDataSource.Insert(selectedIndex, new AdvanceImportMasterData());
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgMaster, this._viewModel._advanceimportMasterDataSource.Count);
                }
            }
        }
        #endregion

        #region Deleting Invalid Rows and Related Functions
        private void DeleteInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteandGenerateMasterInvalidRows();
        }

        /// <summary>
        /// Optionally writes the rows flagged "*" to an errors file built from mastersTabItem
        /// before removing them, so the invalid data can be corrected and imported again.
        /// </summary>
        private void DeleteandGenerateMasterInvalidRows()
        {
            if (msh.MessageBox(MessageType.Information, "Doyou Want to Generate Errors File?", "Yes", "No"))
            {
                var errorRows = this._viewModel._advanceimportMasterDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                this.gsf.GenerateErrorsSampleFile(this.mastersTabItem, errorRows);
            }
            this.DeleteMastersInvalidRows();
        }

        /// <summary>
        /// After confirmation, removes every row whose ErrorLabel is "*" and sets hasErrorsCount to
        /// zero. An empty row is appended when the grid is now empty or its last row has both a
        /// name and a type, so an entry row stays available.
        /// </summary>
        private void DeleteMastersInvalidRows()
        {
            var selectedCell = this.dgMaster.CurrentCell;

            this.dgMaster.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (this._viewModel._advanceimportMasterDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // The flagged rows are copied into a separate list first, because removing
                    // items from the collection while enumerating it would throw.
                    var rows = this._viewModel._advanceimportMasterDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                    if (rows.Count > 0)
                    {
                        foreach (AdvanceImportMasterData data in rows)
                        {
                            if (data.ErrorLabel == "*")
                            {
                                this._viewModel._advanceimportMasterDataSource.Remove(data);
                            }
                        }

                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgMaster, this._viewModel._advanceimportMasterDataSource.Count);
                        this.hasErrorsCount = 0;
                        var data1 = this._viewModel._advanceimportMasterDataSource.Count > 0
                            ? this._viewModel._advanceimportMasterDataSource[this._viewModel._advanceimportMasterDataSource.Count - 1]
                            : null;
                        if (data1 == null || ((!string.IsNullOrEmpty(data1.Name)) && (!string.IsNullOrEmpty(data1.Type.Name))))
                        {
                            this._viewModel._advanceimportMasterDataSource.Add(new AdvanceImportMasterData());
                        }
                        msh.MessageBox(MessageType.Information, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "There is no Invalid Rows.");
                    }
                }

            }
            this.dgMaster.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgMaster.Focus();

        }
        #endregion

        #region IImport Members

        /// <summary>
        /// Fills the grid from an Excel file chosen by the user; this is the first step of the
        /// import.
        /// </summary>
        public void Browse()
        {
            this.ImportFromExcelProcess();
        }

        /// <summary>
        /// Runs the import checks and marks the data as verified. It always returns true, even when
        /// rows were flagged; those rows block saving through hasErrorsCount.
        /// </summary>
        public Boolean ValidateMaster()
        {
            this.VerifytheImportingMaster();
            this.isVerified = true;
            return true;
        }

        /// <summary>
        /// Builds a sample "Masters" file from mastersTabControl and always returns true.
        /// </summary>
        public bool GenerateSampleFile()
        {

            gsf.GenerateMastersSampleFile(mastersTabControl, "Masters");
            return true;
        }

        /// <summary>
        /// Nothing needs to be configured for this import, so it always returns true.
        /// </summary>
        public Boolean ConfigureImport()
        {
            return true;
        }
        #endregion
    }
}
