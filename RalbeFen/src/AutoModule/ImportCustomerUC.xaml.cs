/*
 * Lets a user load customer rows from an Excel workbook into an editable grid, checks them and
 * sends them to the database as one XML batch. Browse reads the sheet named like the grid and
 * passes its used range to FillingValuesToBody. That method rebuilds the view model's row
 * collection, composes names from a helper XML file, sets groups and then runs the two verifiers.
 * The verifiers mark bad rows with an "*" label and tooltip, and they fill the two error counters
 * that SaveMaster reads before it saves. The grid always ends with one blank entry row, and most
 * loops skip it by comparing a running count with the collection size.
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
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.AutoModule
{
    public partial class ImportCustomerUC : UserControl, TalleTor.Rules.IImport
    {
        /// <summary>
        /// Declare the all necessary Variables here
        /// </summary>
        #region variable declaration
        public ImportCustomersViewModel _viewModel;
        /// <summary>
        /// Helpers are created once in the main constructor and shared by every method, so the
        /// design-time constructor leaves them all unset.
        /// </summary>
        ConfigurationHelper ch;
        ListHelper lh;
        ImportHelper ih;
        LandevelMenuItemData _fmData;
        CSVFileCreationHelper csvh;
        MSGHelper msh;
        DataConnHelper dch;
        /// <summary>
        /// Filled by reference in ApplyingConfiguration from the Body configuration element.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        /// <summary>
        /// Number of rows that VerifyCustomerMaster flagged for missing required fields; SaveMaster
        /// refuses to save while this is above zero.
        /// </summary>
        int hasErrorsCount = 0;
        /// <summary>
        /// Number of rows that VerifytheMaster flagged, counted across the whole grid; SaveMaster
        /// also needs this to be zero.
        /// </summary>
        int hasMastersErrorsCount = 0;
        #endregion

        ///<summary>
        /// Purpose: Constructor is used to initialize the controls and called all required methods while opening 
        ///          the CustomerImport Window 
        ///</summary> 
        /// <param name="fmData">LandevelMenuItemData</param>
        public ImportCustomerUC(LandevelMenuItemData fmData)
        {
            // Both counters start at zero, so a fresh control can save until a verifier runs and
            // finds errors.
            hasErrorsCount = 0;
            hasMastersErrorsCount = 0;
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            ih = new ImportHelper();
            msh = new MSGHelper();
            csvh = new CSVFileCreationHelper();
            userRequiredBodyDict = new Dictionary<string, string>();
            // The view model must exist before the combo boxes and the grid are bound to its lists
            // on the next lines.
            _viewModel = new ImportCustomersViewModel();
            AssignComboBoxesItemsSources();
            // The grid is bound to the view model's current collection instance;
            // FillingValuesToBody replaces that instance and therefore binds the grid again.
            dgBody.ItemsSource = _viewModel._importCustomersDataSource;
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgMaster_LoadingRow);
            dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgMaster_RowEditEnding);
            // Configuration runs last because it changes columns on a grid that has already been
            // built and bound.
            ApplyingConfiguration();
        }

        ///<summary>
        ///     Purpose: this method is used to restrict the User for adding new column or Delete the 
        ///     Existing columns in the DataGrid 
        ///</summary>
        private void ApplyingConfiguration()
        {
            // Takes the stored window configuration for "Import Customers"; if none exists, the
            // grid keeps its layout from the designer.
            XElement ele = ch.GetApplyingConfiguraionXElementForCustomWindows("Import Customers");
            if (ele != null)
            {
                foreach (XElement element in ele.Elements())
                {
                    // Header elements are accepted but do nothing, because this window has no
                    // header controls; only the Body element changes the grid.
                    if (element.Name.ToString().Equals("Header"))
                    {
                    }
                    else if (element.Name.ToString().Equals("Body"))
                    {
                        // The grid is the only control passed, and the helper records the required
                        // body columns it finds into userRequiredBodyDict.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, element, ref userRequiredBodyDict);
                    }
                }
            }
        }

        /// <summary>
        /// Purpose: this is design time constructor used to disable all methods and properties of this class for Window Designer purpose
        /// </summary>
        /// <param name="forConfiguration">bool</param>
        public ImportCustomerUC(bool forConfiguration)
        {
            // Only builds the visual tree; the view model, helpers and bindings stay unset in this
            // mode.
            InitializeComponent();
        }

        // Binding Lists to Combobox ItemSource
        private void AssignComboBoxesItemsSources()
        {
            #region Grid Combobox binding

            // Each grid combo column shows a list owned by the view model. AssignGroup later sets
            // row values to instances taken from these same lists, so each combo can find its
            // selected item.
            dgComboPriceList.ItemsSource = _viewModel.PriceListList;
            dgComboReferedBy.ItemsSource = _viewModel.ReferedByList;
            dgComboAgent.ItemsSource = _viewModel.AgentList;
            dgComboTransporter.ItemsSource = _viewModel.TransporterList;
            dgComboDiscStructure.ItemsSource = _viewModel.DiscStructureList;
            dgComboCurrency.ItemsSource = _viewModel.CurrencyList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
            dgComboModel.ItemsSource = _viewModel.ModelList;
            dgComboColor.ItemsSource = _viewModel.ColorList;
            dgComboVehicleType.ItemsSource = _viewModel.VehicleTypeList;
            dgComboMarialStatus.ItemsSource = _viewModel.MaritalStatusList;
            dgComboGroup.ItemsSource = _viewModel.GroupList;
            #endregion
        }

        /// <summary>
        /// Purpose: Row edit Ending for DataGrid
        /// </summary>
        private void dgMaster_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // The sender is the grid itself, because the handler is attached only to dgBody.
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Purpose: Row edit Ending method processor hear
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // Runs first and fills hasMastersErrorsCount. Both verifiers run on every row edit, so
            // labels and counters stay current with what is in the grid.
            bool hasErrors = VerifytheMaster();

            // VerifyCustomerMaster returns true when no checked row lacks a required value, and
            // false when it flagged at least one.
            bool hasCustomerErrors = VerifyCustomerMaster();


            // A blank row is appended only when the last master check reported no error, the
            // required-field check passed, and CanAddNewRow finds every row filled.
            if (!hasErrors & hasCustomerErrors)
            {
                if (CanAddNewRow())
                {
                    // The new blank row becomes the trailing entry row that the other loops skip.
                    _viewModel._importCustomersDataSource.Add(new ImportCustomersBodyData());
                }
            }
        }

        /// <summary>
        /// Purpose: To Check whether the new row can be added (or) is last added row is vaild 
        /// </summary>
        bool CanAddNewRow()
        {
            // Checks every row, the trailing one included. While the entry row has no name or
            // group, nothing is appended, so at most one blank row exists at a time.
            foreach (ImportCustomersBodyData cus in _viewModel._importCustomersDataSource)
            {
                // For example, a row named "  " trims to empty and blocks the add, as does a row
                // whose group has no name.
                if (string.IsNullOrEmpty(cus.Name.Trim()) || string.IsNullOrEmpty(cus.Group.Name))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Purpose: To check the Mappings fields, validation for required fields in the Mapping File 
        /// 
        /// Returntype: Boolean  
        /// </summary>
        bool VerifyCustomerMaster()
        {
            // The counter is reset on each run, so it reflects only the rows flagged by this call.
            hasErrorsCount = 0;
            bool hasErrors = true;
            int i;
            int cusCount = 0;
            // The mapping file is keyed by the menu item id; entries whose value is "(R)" mark the
            // properties that must have a value.
            Dictionary<string, string> ents = csvh.GetHelperDataForAutoForRequired(_fmData.MenuItemId.ToString() + "MappingFile");
            List<KeyValuePair<string, string>> DicList = ents.Where(x => (!string.IsNullOrEmpty(x.Value) && x.Value.Trim().Equals("(R)"))).ToList();
            // If the mapping marks no field as required, no row is checked and the method returns
            // true.
            if (DicList != null && DicList.Count > 0)
            {
                foreach (ImportCustomersBodyData cus in this._viewModel._importCustomersDataSource)
                {
                    cusCount++;
                    // Rows that already carry a label, such as those flagged by VerifytheMaster,
                    // are skipped, so their tooltip is not overwritten.
                    if (cus.ErrorLabel == "")
                    {
                        i = 0;
                        // Leaves out the last row, which is the blank entry row.
                        if (cusCount < this._viewModel._importCustomersDataSource.Count)
                        {
                            foreach (var ent in DicList)
                            {
                                if (ent.Value.Trim().Equals("(R)"))
                                {
                                    // GetValue reads the property by name through reflection; a
                                    // master property counts as filled when its display name is
                                    // not empty.
                                    var value = GetValue(ent.Key, cus);
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        cus.ErrorLabel = "";
                                        cus.ToolTip = "";
                                    }
                                    else
                                    {
                                        // Counts missing required fields; one missing field is
                                        // enough to flag the row.
                                        i++;
                                    }
                                }
                            }
                            if (i > 0)
                            {
                                hasErrors = false;
                                cus.ErrorLabel = "*";
                                cus.ToolTip = "Please Fill Required Fields as you Specified";
                            }
                            // The row entered this block with an empty label, so this counts only
                            // rows flagged by this call.
                            if (cus.ErrorLabel == "*")
                            {
                                this.hasErrorsCount++;
                            }
                        }
                    }
                }
            }
            return hasErrors;
        }

        /// <summary>
        /// Purpose : Verification of Duplicate and Existing Masters
        /// </summary>
        public bool VerifytheMaster()
        {
            bool hasErrors = false;
            // The counter is rebuilt from scratch each time, while hasErrors is overwritten as
            // each row is checked. The returned value therefore comes from the last row that set
            // it, and the counter covers all rows.
            hasMastersErrorsCount = 0;
            int count = 0;
            foreach (ImportCustomersBodyData cus in this._viewModel._importCustomersDataSource)
            {
                if (!string.IsNullOrEmpty(cus.Name))
                {
                    // The name is checked case-insensitively against the session's master list,
                    // then against party masters and a product search. A match in any of the three
                    // means the name is already in use.
                    List<CommonMstData> lst = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Name.ToLower().Equals(cus.Name.ToLower().Trim())).ToList();
                    PartyMstData partyMst = lh.GetPartyMstDataByName(cus.Name);
                    List<ItemMstData> masterDataList = new ListHelper().ProductsListLoadingForSearch(cus.Name);
                    // Collects all grid rows whose trimmed, lower-cased name equals this one,
                    // including the row itself.
                    List<ImportCustomersBodyData> dupCoaHeader = this._viewModel._importCustomersDataSource.Where(x => x.Name.ToLower().Trim().Equals(cus.Name.ToLower().Trim())).ToList();
                    if ((lst != null && lst.Count > 0) || (partyMst.BaseData.Id > 0) || (masterDataList != null && masterDataList.Count > 0))
                    {
                        hasErrors = true;
                        cus.ErrorLabel = "*";
                        cus.ToolTip = "Already master Exists With this Name";
                    }
                    else if (dupCoaHeader.Count > 1)
                    {
                        // Finds this row's position among its duplicates. Only the second and
                        // later copies are flagged, so the first copy can still be imported. For
                        // example, with "Alpha" in row 1 and "alpha " in row 4, only row 4 is
                        // marked. The first copy keeps whatever label it already had.
                        int recordCount = 0;
                        int recCount = 0;
                        foreach (ImportCustomersBodyData coa in dupCoaHeader)
                        {
                            recCount = recCount + 1;
                            if (coa == cus)
                            {
                                recordCount = recCount;
                            }
                        }
                        if (recordCount > 1)
                        {
                            hasErrors = true;
                            cus.ErrorLabel = "*";
                            cus.ToolTip = "Duplicate master Exists With this Name";
                        }
                    }
                    else if (string.IsNullOrEmpty(cus.Name))
                    {
                        hasErrors = true;
                        cus.ErrorLabel = "*";
                        cus.ToolTip = "Name should not be Empty";
                    }
                    else if (string.IsNullOrEmpty(cus.Group.Name))
                    {
                        hasErrors = true;
                        cus.ErrorLabel = "*";
                        cus.ToolTip = "Group should not be Empty";
                    }
                    else
                    {
                        // A row with a new, unique name and a group has its label and tooltip
                        // cleared here.
                        hasErrors = false;
                        cus.ErrorLabel = "";
                        cus.ToolTip = "";
                    }
                }
                else
                {
                    // Rows without a name are flagged here, unless they are the trailing blank
                    // row, which is unflagged below.
                    if (string.IsNullOrEmpty(cus.Name))
                    {
                        hasErrors = true;
                        cus.ErrorLabel = "*";
                        cus.ToolTip = "Name should not be Empty";
                    }

                    else if (string.IsNullOrEmpty(cus.Group.Name))
                    {
                        hasErrors = true;
                        cus.ErrorLabel = "*";
                        cus.ToolTip = "Group should not be Empty";
                    }
                }
                count++;
                // True only on the last row. That row's label is cleared when its name, group,
                // code and description are all empty, so the blank entry row is never counted as
                // an error.
                if (count == this._viewModel._importCustomersDataSource.Count)
                {
                    ImportCustomersBodyData lastRowData = this._viewModel._importCustomersDataSource[this._viewModel._importCustomersDataSource.Count - 1];
                    if (string.IsNullOrEmpty(lastRowData.Name) && string.IsNullOrEmpty(lastRowData.Group.Name) && string.IsNullOrEmpty(lastRowData.Code) && string.IsNullOrEmpty(lastRowData.Description))
                    {
                        lastRowData.ErrorLabel = "";
                        lastRowData.ToolTip = "";
                    }
                }
                // Counted after the trailing-row clear, so a blank last row adds nothing to
                // hasMastersErrorsCount.
                if (cus.ErrorLabel == "*")
                {
                    this.hasMastersErrorsCount++;
                }
            }
            return hasErrors;
        }

        /// <summary>
        /// For showing the row numbers in datagrid
        /// </summary>
        private void dgMaster_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so index 0 shows "1". Headers are set only when a row
            // loads, which is why deletions refresh them through DataGridHelper.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Saving Process 
        /// </summary>
        public int SaveMaster()
        {
            // Saving depends on the counters from the last verifier runs, not on a new check. The
            // method returns 1 on both paths.
            if (this.hasErrorsCount == 0 && this.hasMastersErrorsCount == 0)
            {
                SavingDataProcess();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please correct the Errors and Click Save Button");
            }
            return 1;
        }

        /// <summary>
        /// Purpose: To save the Datas into the DataBase ,  xml saving and from xml to Stored Procedure parameter passing using SaveMaster method
        /// </summary>
        private void SavingDataProcess()
        {
            // The master id is set on the import data before the XML batch is built.
            this._viewModel._importCustomersData.MstId = new ConfigurationHelper().GetMasterId();
            // More than one row is needed because the last row is the blank entry row. With only
            // that row there is nothing to send, and the method shows no message.
            if (this._viewModel._importCustomersDataSource.Count > 1)
            {
                // All rows go to the import stored procedure in one call as an XML document, with
                // the transaction type set to ImportExcel.
                XElement xmlRoot = _viewModel.GetImportingAccountsDataXElement();

                string insdfgsf = dch.GetResultFromDataBase(SPName.import_Customers_proc.ToString(), xmlRoot, TransType.ImportExcel.ToString());
                // An empty result string means the procedure succeeded. The grid is then reset to
                // one blank row.
                if (string.IsNullOrEmpty(insdfgsf))
                {
                    msh.MessageBox(MessageType.Information, "Customers Created successfully.");
                    ClearAllControls();
                }
                else if (insdfgsf.Contains("Violation of UNIQUE KEY constraint"))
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
        /// Purpose: Bowse for selecting the Excel File 
        /// For Getting the Data into viewmodel from Excel file
        /// </summary>
        public void Browse()
        {
            try
            {
                // An empty path means the dialog was cancelled, and nothing is read.
                string fillmbrwse = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fillmbrwse))
                {
                    // The mapping links grid properties to workbook columns and is later passed on
                    // to the row reader and the name composer.
                    Dictionary<string, string> ents = csvh.GetHelperDataForAuto(_fmData.MenuItemId.ToString() + "MappingFile");
                    Microsoft.Office.Interop.Excel.Application _excelApp = new Microsoft.Office.Interop.Excel.Application();
                    // Opens the workbook through Excel automation, so Excel must be installed;
                    // every optional argument is left as Type.Missing.
                    Workbook _x2kWorkbook = _excelApp.Workbooks.Open(fillmbrwse, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    try
                    {
                    foreach (Worksheet _x2kSheet in _x2kWorkbook.Worksheets)
                    {
                        // The sheet must be named exactly like the grid, dgBody. Sheets with any
                        // other name are skipped.
                        if (_x2kSheet.Name == this.dgBody.Name.ToString())
                        {
                            // Looks the sheet up again by name to get the _Worksheet interface;
                            // UsedRange limits reading to cells that hold data.
                            _Worksheet myworkSheet = (Worksheet)_x2kWorkbook.Sheets[this.dgBody.Name.ToString()];
                            Range rg = myworkSheet.UsedRange;
                            FillingValuesToBody(rg, fillmbrwse, _x2kSheet.Name, ents);
                        }
                    }
                    }
                    finally
                    {
                        // The workbook is closed and Excel quits on every path, including when an
                        // exception goes on to the message box.
                        _x2kWorkbook.Close(true, Missing.Value, Missing.Value);
                        // Close is called with true, so Excel saves the workbook on close before
                        // the application is shut down.
                        _excelApp.Quit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading is shown as an error message instead of
                // leaving the handler.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Purpose: To Assign the Data into View Model From Excel sheet 
        /// Parameter: Range range,string fileName,string sheetName,Dictionary dic
        /// </summary>
        public void FillingValuesToBody(Range range, string fileName, string sheetName, Dictionary<string, string> dic)
        {

            // The old rows are cleared even when the sheet yields none; in that case the grid ends
            // with only the blank row.
            this._viewModel._importCustomersDataSource.Clear();
            List<ImportCustomersBodyData> cstList = new List<ImportCustomersBodyData>();
            // The helper reads the range into objects shaped like ImportCustomersBodyData, using
            // the customer master type and the parties group. Each item is then cast to the row
            // type.
            cstList = ((List<Object>)this.ih.GetDataFromExcelBranchWiseForAuto(fileName, range, this.dgBody, new ImportCustomersBodyData(), null, sheetName, new CommonMstData(), new MstTypeGroup().PartiesGroup, Convert.ToInt32(MstTypeId.MstCustomers), dic)).Cast<ImportCustomersBodyData>().ToList();
            if (cstList != null && cstList.Count > 0)
            {
                // A new collection instance replaces the one the grid was bound to in the
                // constructor.
                this._viewModel._importCustomersDataSource = new ObservableCollection<ImportCustomersBodyData>(cstList);
            }
            this._viewModel._importCustomersDataSource.Add(new ImportCustomersBodyData());
            // Setting ItemsSource to null first makes the grid let go of the old collection before
            // it binds the new one.
            this.dgBody.ItemsSource = null;
            this.dgBody.ItemsSource = this._viewModel._importCustomersDataSource;
            // Order matters here: names are built first, groups are mapped, branch-based groups
            // override them, and then the verifiers run on the final values.
            AssignMasterNameByGivenFormaulaInHelperFile(dic);
            AssignGroup();
            this.AssignCustomerGroupBasedonBranch();
            this.VerifytheMaster();

            // The required-field check runs only when no master errors were found; otherwise
            // hasErrorsCount keeps its value from the last run.
            if (this.hasMastersErrorsCount == 0)
                this.VerifyCustomerMaster();
        }

        /// <summary>
        /// this method is called if while Import vailed masters are exists then we will assignn them into Id
        /// </summary>
        private void AssignCustomerGroupBasedonBranch()
        {
            foreach (ImportCustomersBodyData cus in this._viewModel._importCustomersDataSource)
            {
                CommonMstData branchMst = new CommonMstData();
                // The row's CST value is used as a branch name. A branch found with a positive id
                // gives the customer group tied to that branch.
                branchMst = lh.GetMasterDataFromDataBaseUsingName(cus.CST, Convert.ToInt32(MstTypeId.MstBranch));
                if (branchMst != null && branchMst.Id > 0)
                {
                    if (branchMst.Id > 0)
                    {
                        long custGrpId = lh.GetCustomerGroupIdAccordingtoBranchId(branchMst.Id);
                        if (custGrpId > 0)
                        {
                            // The group is taken from the view model's GroupList, so the row holds
                            // an instance the group combo can display. If no branch matches, the
                            // group set by AssignGroup stays.
                            MstType pmst = lh.GetMstTypeDataByGivenList(custGrpId, this._viewModel.GroupList);
                            if (pmst != null && pmst.Id > 0)
                            {
                                cus.Group = lh.ValidateWithGivenIdAndList(pmst, this._viewModel.GroupList);
                            }
                        }
                    }
                    else
                    {
                        cus.Group = null;
                        cus.Group = new MstType();
                    }
                }
            }
        }

        void AssignGroup()
        {
            // The running count skips the trailing blank row.
            int count = 0;
            foreach (ImportCustomersBodyData cus in this._viewModel._importCustomersDataSource)
            {
                count = count + 1;
                if (count < this._viewModel._importCustomersDataSource.Count)
                {
                    // Swaps each row's group for the GroupList item with the same id, so the combo
                    // box can show it. If no id matches, the first group in the list is used, and
                    // a row's group changes only when the list has at least one item.
                    List<MstType> lstgrp = this._viewModel.GroupList.Where(x => x.Id.Equals(cus.Group.Id)).ToList();
                    if (lstgrp != null && lstgrp.Count > 0)
                    {
                        cus.Group = lstgrp[0];
                    }
                    else
                    {
                        if (this._viewModel.GroupList.Count > 0)
                        {
                            cus.Group = this._viewModel.GroupList[0];
                        }
                    }
                    // The referred-by value is swapped for the list item in the same way, but with
                    // no fallback when the id is not found.
                    List<CommonMstData> rbb = this._viewModel.ReferedByList.Where(x => x.Id.Equals(cus.ReferedBy.Id)).ToList();
                    if (rbb != null && rbb.Count > 0)
                    {
                        cus.ReferedBy = rbb[0];
                    }
                }
            }
        }

        /// <summary>
        /// Purpose: this method is called if while Import the Name field is dependent on various fields we have given a configur to set to fill the name field 
        /// </summary>
        private void AssignMasterNameByGivenFormaulaInHelperFile(Dictionary<string, string> dicList)
        {
            // Entries marked "(R)" are required pieces of the name, and "(CR)" entries may take
            // part without being required. Without such entries, or without the helper file, names
            // are left as imported.
            Dictionary<string, string> ents = csvh.GetHelperDataForAutoForRequired(_fmData.MenuItemId.ToString() + "MappingFile");
            List<KeyValuePair<string, string>> DicList = ents.Where(x => (!string.IsNullOrEmpty(x.Value) && (x.Value.Trim().Equals("(R)") || x.Value.Trim().Equals("(CR)")))).ToList();
            if (DicList != null && DicList.Count > 0)
            {
                XElement xmlRoot = new XElement("Data");
                // The name recipe is a helper XML file under HelperFiles in the application's base
                // directory; each child element gives one piece of the name.
                string xDoc = AppDomain.CurrentDomain.BaseDirectory + "HelperFiles\\2477CustomerNameConcatenationHelper.xml";
                if (File.Exists(xDoc))
                {
                    xmlRoot = XElement.Load(xDoc);
                    if (xmlRoot != null && xmlRoot.HasElements)
                    {
                        int count = 0;
                        foreach (ImportCustomersBodyData cus in this._viewModel._importCustomersDataSource)
                        {
                            // haserrors stays true while all required pieces are present. Once it
                            // becomes false, the name composed for that row is thrown away.
                            bool haserrors = true;
                            count = count + 1;
                            // The trailing blank row is skipped, so it keeps an empty name.
                            if (count < this._viewModel._importCustomersDataSource.Count)
                            {
                                string result = string.Empty;
                                foreach (XElement dataXele in xmlRoot.Elements())
                                {
                                    if (dataXele.Attribute("Variable") != null)
                                    {
                                        // Finds the mapping entry whose value equals the element's
                                        // Variable attribute; its key is the row property whose
                                        // value feeds this piece.
                                        List<KeyValuePair<string, string>> ent = dicList.Where(x => x.Value.Equals(dataXele.Attribute("Variable").Value)).ToList();
                                        if (ent != null && ent.Count > 0)
                                        {
                                            var bindingMenber = ent[0].Key;
                                            var value = GetValue(bindingMenber, cus);
                                            List<KeyValuePair<string, string>> entStar = DicList.Where(x => x.Key.Trim().Equals(bindingMenber.Trim())).ToList();
                                            if (entStar != null && entStar.Count > 0)
                                            {
                                                string val = entStar[0].Value;
                                                // If a required piece is empty, composing stops for
                                                // this row, and the name is cleared below.
                                                if (val.Trim().Equals("(R)"))
                                                {
                                                    if (string.IsNullOrEmpty(value))
                                                    {
                                                        haserrors = false;
                                                        break;
                                                    }
                                                }
                                            }
                                            int length = 0;
                                            if (dataXele.Attribute("Length") != null)
                                            {
                                                // Length "max" appends the whole value; a number
                                                // truncates it. For example, Length 3 turns "Abcdef"
                                                // into "Abc", while "Ab" stays "Ab". An element with
                                                // no usable Length adds only its separator.
                                                if (dataXele.Attribute("Length").Value.ToLower() == "max")
                                                {
                                                    result = result + value;
                                                }
                                                else if (int.TryParse(dataXele.Attribute("Length").Value, out length))
                                                {
                                                    if (value.Length >= length)
                                                        result = result + value.Substring(0, length).ToString();
                                                    else
                                                        result = result + value;
                                                }
                                            }
                                            // The separator is added after every piece, the last
                                            // one included, so a trailing separator stays in the
                                            // name.
                                            if (dataXele.Attribute("Seperator") != null && !string.IsNullOrEmpty(dataXele.Attribute("Seperator").Value))
                                            {
                                                result = result + dataXele.Attribute("Seperator").Value.ToString();
                                            }
                                        }
                                    }
                                }
                                // Replaces any imported name, even with an empty result when no
                                // element matched.
                                if (haserrors)
                                    cus.Name = result;
                                else
                                    cus.Name = string.Empty;
                            }

                        }
                    }
                }
            }
        }

        //Getting the Value According to PropertyName Type
        private string GetValue(string bindingMenber, object data)
        {
            // Returns the display name for master-type properties. For plain-typed properties,
            // the value's text is returned; null values and unknown property names give an empty
            // string.
            PropertyInfo propertyDetails = data.GetType().GetProperty(bindingMenber);
            if (propertyDetails != null)
            {
                // The property type is matched by its short name, so a nullable property such as
                // int? reports "Nullable`1" and falls through to an empty string. Any other
                // unlisted type does the same.
                var name = propertyDetails.PropertyType.Name.ToString();
                if (name == "CommonMstData")
                {
                    object value = data.GetType().GetProperty(bindingMenber).GetValue(data, null);
                    if (value is CommonMstData)
                    {
                        return (value as CommonMstData).Name;
                    }
                }
                else if (name == "PartyMstData")
                {
                    object value = data.GetType().GetProperty(bindingMenber).GetValue(data, null);
                    if (value is PartyMstData)
                    {
                        return (value as PartyMstData).BaseData.Name;
                    }
                }
                else if (name == "ItemMstData")
                {
                    object value = data.GetType().GetProperty(bindingMenber).GetValue(data, null);
                    if (value is ItemMstData)
                    {
                        return (value as ItemMstData).BaseData.Name;
                    }
                }
                else if (name == "MstType")
                {
                    object value = data.GetType().GetProperty(bindingMenber).GetValue(data, null);
                    if (value is MstType)
                    {
                        return (value as MstType).Name;
                    }
                }
                else if (name == "Int32" || name == "Int64" || name == "String" || name == "Decimal" || name == "Boolean" || name == "DateTime")
                {
                    object value = data.GetType().GetProperty(bindingMenber).GetValue(data, null);
                    if (value != null)
                    {
                        return value.ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Purpose: To Validate the Master
        /// Parameter: Null
        /// ReturnType: boolean
        /// </summary>
        public bool ValidateMaster()
        {
            // Always reports the data as valid; the real checks happen in the two verifiers.
            return true;
        }

        /// <summary>
        /// Purpose: To Generate the sample Excel File
        /// Parameter: Null
        /// ReturnType: boolean
        /// </summary>
        public bool GenerateSampleFile()
        {
            // The sample workbook is built from the grid's columns under the "Import Customers"
            // title; the method returns true whatever the helper does.
            ih.GenerateSampleExcelFile(_fmData, this.dgBody, "Import Customers", false);
            return true;
        }

        /// <summary>
        /// Purpose: For Clear the  fields and Setting up the Records to default values
        /// Parameter :Null
        /// </summary>
        public void ClearAllControls()
        {
            this._viewModel._importCustomersDataSource.Clear();
            // One blank row is put back so the grid keeps its entry row.
            this._viewModel._importCustomersDataSource.Add(new ImportCustomersBodyData());
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void InsertMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// For Deleting Row in DataGrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentCell = this.dgBody.CurrentCell;
            if (_viewModel._importCustomersDataSource.Count > 0)
            {
                // The row to delete is taken from the current cell. If no cell is current, the
                // item is not a customer row and nothing happens.
                ImportCustomersBodyData customer = (this.dgBody.CurrentCell.Item as ImportCustomersBodyData);
                if (customer != null)
                {
                    if (msh.MessageBox(MessageType.Information, "are you sure want to delete message", "Yes", "No"))
                    {
                        // If the trailing entry row is deleted, a new blank row replaces it so the
                        // grid still ends with one.
                        if (customer == this._viewModel._importCustomersDataSource[this._viewModel._importCustomersDataSource.Count - 1])
                        {
                            this._viewModel._importCustomersDataSource.Remove(customer);
                            this._viewModel._importCustomersDataSource.Add(new ImportCustomersBodyData());
                        }
                        else
                            this._viewModel._importCustomersDataSource.Remove(customer);
                        // Row headers are renumbered because LoadingRow runs only for rows that
                        // reload.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._importCustomersDataSource.Count);
                        msh.MessageBox(MessageType.Information, "Row Deleted Successfully");
                    }
                }
            }
        }

        /// <summary>
        /// Purpose: To Delete invalid Rows in Datagrid
        /// Paramater: Sender ,e
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteInvalidRowsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentCell = this.dgBody.CurrentCell;
            // Full-row selection is used while rows are removed and restored afterwards, with
            // focus given back to the grid.
            this.dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._importCustomersDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    // The flagged rows are copied into a separate list first, so the collection
                    // can be changed while that list is walked.
                    List<ImportCustomersBodyData> lstErrors = this._viewModel._importCustomersDataSource.Where(x => x.ErrorLabel.Equals("*")).ToList();
                    if (lstErrors.Count > 0)
                    {
                        foreach (ImportCustomersBodyData op in lstErrors)
                        {
                            if (op.ErrorLabel == "*")
                            {
                                this._viewModel._importCustomersDataSource.Remove(op);
                            }
                        }
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._importCustomersDataSource.Count);
                        // Both counters are reset without running the verifiers again, so
                        // SaveMaster no longer blocks after the flagged rows are removed.
                        this.hasErrorsCount = 0;
                        this.hasMastersErrorsCount = 0;
                        msh.MessageBox(MessageType.Information, "Invalid rows deleted successfully.");
                        // If every row was removed, a blank row is added back so the grid still
                        // has an entry row.
                        if (this._viewModel._importCustomersDataSource.Count == 0)
                        {
                            this._viewModel._importCustomersDataSource.Add(new ImportCustomersBodyData());
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "There is no Invalid Rows.");
                    }
                }
            }
            this.dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgBody.Focus();
        }

        /// <summary>
        /// Purpose: To Configur the Import Window
        /// Parameter: Null
        /// ReturnType: boolean
        /// </summary>
        public bool ConfigureImport()
        {
            // Has no import configuration steps of its own and always returns true.
            return true;
        }
    }
}
