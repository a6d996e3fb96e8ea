/*
 * Runs the employee master screen: select-on-focus for its text boxes, role-based screen
 * configuration, the position and salary grids, the tree view actions, and the save, clear and
 * create commands. Configuration XML for the master type and the user's role is split into Header,
 * Body and Tabs sections, and helpers use them to shape panels, grid columns and tabs. Both grids
 * keep a trailing blank row: when a row edit ends and the matching verify method returns false, a
 * new empty item is appended and focus moves to its first cell. The verify methods also write
 * error markers and tooltips onto every row and add to shared error counters. SaveMaster
 * validates, may fill in a generated employee code, then inserts or updates depending on editMode.
 */
using PrivoLia.PayRollModel;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;
using EmployeePositionData = PrivoLia.EmployeePositionData;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EmployeesUCNew.xaml
    /// </summary>
    public partial class EmployeesUCNew : UserControl, IMaster
    {
        /// <summary>
        /// Part of the IMaster contract; SaveConfiguration in this file reads the separate
        /// masterTypeId field, not this property.
        /// </summary>
        public int MasterTypeId { get; set; }

        /// <summary>
        /// Attaches a select-all-on-focus handler to each listed text box, so typing after tabbing
        /// in replaces the value instead of appending to it; each call attaches the handlers again.
        /// </summary>
        private void GotFocusForTextFields()
        {
            txtName.GotFocus += new RoutedEventHandler(txtName_GotFocus);
            txtCode.GotFocus += new RoutedEventHandler(txtCode_GotFocus);
            txtDescription.GotFocus += new RoutedEventHandler(txtDescription_GotFocus);
            txtCity.GotFocus += new RoutedEventHandler(txtCity_GotFocus);
            txtCountry.GotFocus += new RoutedEventHandler(txtCountry_GotFocus);
            txtAddress1.GotFocus += new RoutedEventHandler(txtAddress1_GotFocus);
            txtAddress2.GotFocus += new RoutedEventHandler(txtAddress2_GotFocus);
            txtBloodGroup.GotFocus += new RoutedEventHandler(txtBloodGroup_GotFocus);
            txtFatherName.GotFocus += new RoutedEventHandler(txtFatherName_GotFocus);
            txtFirstName.GotFocus += new RoutedEventHandler(txtFirstName_GotFocus);
            txtLastName.GotFocus += new RoutedEventHandler(txtLastName_GotFocus);
            txtMobile.GotFocus += new RoutedEventHandler(txtMobile_GotFocus);
            txtPhone.GotFocus += new RoutedEventHandler(txtPhone_GotFocus);
            // The pin code box is wired to the handler named txtPostCode_GotFocus, which selects
            // txtPinCode's text.
            txtPinCode.GotFocus += new RoutedEventHandler(txtPostCode_GotFocus);
            txtState.GotFocus += new RoutedEventHandler(txtState_GotFocus);
            txtEmail.GotFocus += new RoutedEventHandler(txtEmail_GotFocus);
            txtUAN.GotFocus += new RoutedEventHandler(txtUAN_GotFocus);
        }

        private void txtUAN_GotFocus(object sender, RoutedEventArgs e)
        {
            txtUAN.SelectAll();
        }

        private void txtEmail_GotFocus(object sender, RoutedEventArgs e)
        {
            txtEmail.SelectAll();
        }

        private void txtState_GotFocus(object sender, RoutedEventArgs e)
        {
            txtState.SelectAll();
        }

        private void txtPostCode_GotFocus(object sender, RoutedEventArgs e)
        {
            txtPinCode.SelectAll();
        }

        private void txtPhone_GotFocus(object sender, RoutedEventArgs e)
        {
            txtPhone.SelectAll();
        }

        private void txtMobile_GotFocus(object sender, RoutedEventArgs e)
        {
            txtMobile.SelectAll();
        }

        private void txtLastName_GotFocus(object sender, RoutedEventArgs e)
        {
            txtLastName.SelectAll();
        }

        private void txtFirstName_GotFocus(object sender, RoutedEventArgs e)
        {
            txtFirstName.SelectAll();
        }

        private void txtFatherName_GotFocus(object sender, RoutedEventArgs e)
        {
            txtFatherName.SelectAll();
        }

        private void txtBloodGroup_GotFocus(object sender, RoutedEventArgs e)
        {
            txtBloodGroup.SelectAll();
        }

        private void txtAddress2_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddress2.SelectAll();
        }

        private void txtAddress1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddress1.SelectAll();
        }

        private void txtCountry_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCountry.SelectAll();
        }

        private void txtCity_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCity.SelectAll();
        }

        private void txtDescription_GotFocus(object sender, RoutedEventArgs e)
        {
            txtDescription.SelectAll();
        }

        private void txtCode_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCode.SelectAll();
        }

        private void txtName_GotFocus(object sender, RoutedEventArgs e)
        {
            txtName.SelectAll();
        }

        /// <summary>
        /// Fetches the configuration for the given master type and the logged-in user's role; a
        /// null result or one without child elements leaves the screen as laid out in XAML.
        /// </summary>
        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            XElement configurationData = ch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);
            if (configurationData != null && configurationData.HasElements)
            {
                foreach (XElement element in configurationData.Elements())
                {
                    if (element.Name.ToString() == "Header")
                    {
                        List<XElement> configHeaderData = element.Elements().ToList();
                        // The same list of header elements is applied to every wrap panel in turn,
                        // so one configuration entry can affect a field on whichever tab holds it.
                        mch.GetMasterConfiguration(configHeaderData, _viewModel._employeeMstData, wpMaster);
                        mch.GetMasterConfiguration(configHeaderData, _viewModel._employeeMstData, wpPermanentAddress);
                        mch.GetMasterConfiguration(configHeaderData, _viewModel._employeeMstData, wpPersonalInformation);
                        mch.GetMasterConfiguration(configHeaderData, _viewModel._employeeMstData, wpImage);
                        mch.GetMasterConfiguration(configHeaderData, _viewModel._employeeMstData, wpJoiningDetails);
                        mch.GetMasterConfiguration(configHeaderData, _viewModel._employeeMstData, wpBankAccount);
                        mch.GetMasterConfiguration(configHeaderData, _viewModel._employeeMstData, wpESIAccount);
                        mch.GetMasterConfiguration(configHeaderData, _viewModel._employeeMstData, wpPFAccount);
                        mch.GetMasterConfiguration(configHeaderData, _viewModel._employeeMstData, wpLWFAccount);
                        ch.GetTopFieldsConfiguraion(configHeaderData, wpVoucherDisplay);
                        int visibleChildCount = 0;
                        foreach (StackPanel stack in wpMaster.Children)
                        {
                            if (stack.Visibility == Visibility.Visible)
                            {
                                visibleChildCount += 1;
                            }
                        }
                    }
                    else if (element.Name.ToString() == "Body")
                    {
                        // One dictionary is passed by ref to both grid calls, so whatever the
                        // position grid call writes into it is still there when the salary grid is
                        // configured.
                        Dictionary<string, string> bodyRowData = new Dictionary<string, string>();
                        mch.ApplyingMasterBodyConfiguration(dgPosition, null, null, element, ref bodyRowData);
                        mch.ApplyingMasterBodyConfiguration(dgSalary, null, null, element, ref bodyRowData);
                    }
                    else if (element.Name.ToString() == "Tabs")
                    {
                        // Tab configuration receives the tab items in the fixed order built by
                        // TabsList.
                        mch.ApplyTabsConfiguration(element, TabsList(), employeeUCTabControl);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new list on each call, in a fixed order from the general tab to the salary tab;
        /// the tab helper is given the items in this order.
        /// </summary>
        private List<TabItem> TabsList()
        {
            List<TabItem> tapsList = new List<TabItem>();
            tapsList.Add(generalTabItem);
            tapsList.Add(personalInformationTabItem);
            tapsList.Add(imageTabItem);
            tapsList.Add(permanentAddressTabItem);
            tapsList.Add(JoiningDetailsTabItem);
            tapsList.Add(PositionTabItem);
            tapsList.Add(BankAccountTabItem);
            tapsList.Add(ESIAccountTabItem);
            tapsList.Add(PFAccountTabItem);
            tapsList.Add(LWFAccountTabItem);
            tapsList.Add(SalaryTabItem);
            return tapsList;
        }

        /// <summary>
        /// Validation runs over every position row, not only the edited one; only a false result
        /// appends a blank row and moves focus to it. The verify method marks rows either way.
        /// </summary>
        private void dgPosition_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            bool posDoValidation = VerifythePositionData();
            if (!posDoValidation)
            {
                _viewModel._employeeMstData.PositionDataSource.Add(new EmployeePositionData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        /// <summary>
        /// Works like the position handler; a false result from VerifytheSalaryData means every row
        /// passed, so a fresh blank salary row is added.
        /// </summary>
        private void dgSalary_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            bool salDoValidation = VerifytheSalaryData();
            if (!salDoValidation)
            {
                _viewModel._employeeMstData.SalaryDataSource.Add(new EmpJoiningDetailsData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        /// <summary>
        /// Returns true when any salary row has an error; false means every row passed and the grid
        /// may append a fresh blank row. A valid row leaves the flag as it is, so an earlier error
        /// is kept.
        /// </summary>
        public bool VerifytheSalaryData()
        {
            bool validation = false;
            // Counts rows as they are visited so the last row can be recognised without comparing
            // against the list.
            int actualCount = 0;
            foreach (var posData in _viewModel._employeeMstData.SalaryDataSource)
            {
                // Rows whose effective date matches this row's date, times ignored, including this
                // row itself, so a count of 1 means the date is unique. Example: dates 1 Apr, 1
                // Apr, 5 May give the first two rows a count of 2.
                List<EmpJoiningDetailsData> samePosList = _viewModel._employeeMstData.SalaryDataSource.Where(x => x.SalEffectiveFrom.Date.Equals(posData.SalEffectiveFrom.Date)).ToList();

                // A row is clean only with a positive salary, an effective date on or after the
                // join date, and a unique date. Joining 10 Mar and taking effect 10 Mar passes,
                // because the comparison is <=.
                if (posData.Salary > 0 && _viewModel._employeeMstData.JoiningData.JoinedOn.Date <= posData.SalEffectiveFrom.Date && samePosList.Count <= 1)
                {
                    posData.ErrorLabel = "";
                    posData.ToolTip = "";
                }
                else if (_viewModel._employeeMstData.JoiningData.JoinedOn.Date > posData.SalEffectiveFrom.Date)
                {
                    validation = true;
                    posData.ErrorLabel = "*";
                    posData.ToolTip = "Salary Effective From Should Be greater than JoinDate";
                }
                else if (posData.Salary <= 0)
                {
                    validation = true;
                    posData.ErrorLabel = "*";
                    posData.ToolTip = "Salary Should not be Empty";
                }
                else if (samePosList.Count > 1)
                {
                    // Finds this row's 1-based place among the rows sharing its date. Only the
                    // second and later get marked: for rows A then B on the same date, A gets
                    // index 1 and keeps whatever label and tooltip it already had, while B gets
                    // index 2 and is flagged.
                    int posMstIndex = 0;
                    int samePosIndex = 0;
                    foreach (var sameValue in samePosList)
                    {
                        samePosIndex += 1;
                        if (sameValue == posData)
                        {
                            posMstIndex = samePosIndex;
                        }
                    }
                    if (posMstIndex > 1)
                    {
                        validation = true;
                        posData.ErrorLabel = "*";
                        posData.ToolTip = "There is Same Effective From Date";
                    }
                }
                else
                {
                    validation = true;
                }
                actualCount += 1;
                // On the final row, a salary of zero or less is treated as the grid's trailing
                // blank row and its markers are cleared. Such a row has already set the flag to
                // true, so a grid already ending in a blank row gets no second one appended.
                if (actualCount == _viewModel._employeeMstData.SalaryDataSource.Count)
                {
                    EmpJoiningDetailsData lastData = _viewModel._employeeMstData.SalaryDataSource[_viewModel._employeeMstData.SalaryDataSource.Count - 1];
                    if (lastData.Salary <= 0)
                    {
                        posData.ErrorLabel = "";
                        lastData.ErrorLabel = "";
                        lastData.ToolTip = "";
                    }
                }
                // salaryErrorCount is a shared field that this method only adds to; it is not
                // reset here, so repeated calls keep raising it.
                if (posData.ErrorLabel == "*")
                {
                    salaryErrorCount += 1;
                }
            }
            return validation;
        }

        private void dgSalary_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show 1-based numbers: the row at index 0 is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Returns true when a position row has an error; the flag takes the value of the last row
        /// checked. A duplicate means CategoryType, Category, EffectiveFrom and
        /// EffectiveTo all fall on the same ids and dates.
        /// </summary>
        public bool VerifythePositionData()
        {
            bool validation = false;
            int actualCount = 0;
            foreach (var posData in _viewModel._employeeMstData.PositionDataSource)
            {
                // Accesses CategoryType.Id and Category.Id on every row, so each row needs both
                // objects set. As with salary, the list includes the row itself.
                List<EmployeePositionData> samePosList = _viewModel._employeeMstData.PositionDataSource.Where(x => x.CategoryType.Id.Equals(posData.CategoryType.Id) && x.Category.Id.Equals(posData.Category.Id) && x.EffectiveFrom.Date.Equals(posData.EffectiveFrom.Date) && x.EffectiveTo.Date.Equals(posData.EffectiveTo.Date)).ToList();

                // Besides both ids being above zero and no duplicate existing, the effective-from
                // date must not fall after the effective-to date; only the date parts are compared
                // here.
                if (posData.CategoryType.Id > 0 && posData.Category.Id > 0 && posData.EffectiveFrom.Date <= posData.EffectiveTo.Date && samePosList.Count <= 1)
                {
                    // Setting false here clears any error flag raised by an earlier row in the
                    // loop.
                    validation = false;
                    posData.ErrorLabel = "";
                    posData.ToolTip = "";
                }
                else if ((posData.CategoryType.Id <= 0) && (posData.Category.Id <= 0))
                {
                    validation = true;
                    posData.ErrorLabel = "*";
                    posData.ToolTip = "CategoryType, Category Should not be Empty";
                }
                else if (posData.CategoryType.Id <= 0)
                {
                    validation = true;
                    posData.ErrorLabel = "*";
                    posData.ToolTip = "CategoryType Should not be Empty";
                }
                else if (posData.Category.Id <= 0)
                {
                    validation = true;
                    posData.ErrorLabel = "*";
                    posData.ToolTip = "Category Should not be Empty";
                }
                else if (posData.EffectiveFrom > posData.EffectiveTo)
                {
                    validation = true;
                    posData.ErrorLabel = "*";
                    posData.ToolTip = "EffectiveFrom Should be Less Than EffectiveTo Date";
                }
                else if (samePosList.Count > 1)
                {
                    // The same 1-based ranking as the salary check: the first of the identical
                    // rows stays unmarked, and each later copy is flagged.
                    int posMstIndex = 0;
                    int samePosIndex = 0;
                    foreach (var sameValue in samePosList)
                    {
                        samePosIndex += 1;
                        if (sameValue == posData)
                        {
                            posMstIndex = samePosIndex;
                        }
                    }
                    if (posMstIndex > 1)
                    {
                        validation = true;
                        posData.ErrorLabel = "*";
                        posData.ToolTip = "There is Same Effective From and Same CategoryType";
                    }
                }
                else
                {
                    validation = true;
                }
                actualCount += 1;
                // The final row counts as the trailing blank row when its category type has no
                // name and its category id is zero or less. Its markers are cleared, but it has
                // already set the flag to true through one of the empty-id branches.
                if (actualCount == _viewModel._employeeMstData.PositionDataSource.Count)
                {
                    EmployeePositionData lastData = _viewModel._employeeMstData.PositionDataSource[_viewModel._employeeMstData.PositionDataSource.Count - 1];
                    if ((string.IsNullOrEmpty(lastData.CategoryType.Name)) && (lastData.Category.Id <= 0))
                    {
                        posData.ErrorLabel = "";
                        lastData.ErrorLabel = "";
                        lastData.ToolTip = "";
                    }
                }
                if (posData.ErrorLabel == "*")
                {
                    // positionErrorCount only grows here and is not reset by this method.
                    positionErrorCount += 1;
                }
            }
            return validation;
        }

        private void dgPosition_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgPosition_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
        }

        /// <summary>
        /// Clicking the row-number column switches the grid to full-row selection and selects the
        /// item under the current cell, so the row delete works on that row.
        /// </summary>
        private void dgclPositionRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgPosition.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgPosition.SelectedItem = (dgPosition.CurrentCell.Item as EmployeePositionData);
        }

        private void DeletePositionMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DeleteEmployeePositionDataGridRowData();
        }

        /// <summary>
        /// Deletes the item under the grid's current cell after the user confirms; nothing happens
        /// when the position list is empty.
        /// </summary>
        private void DeleteEmployeePositionDataGridRowData()
        {
            dgPosition.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._employeeMstData.PositionDataSource.Count > 0)
            {
                EmployeePositionData result = dgPosition.CurrentCell.Item as EmployeePositionData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    EmployeePositionData lastRow = _viewModel._employeeMstData.PositionDataSource[_viewModel._employeeMstData.PositionDataSource.Count - 1];
                    // Removing the last row is followed by appending a fresh blank row, so the
                    // grid still ends with an empty entry to type into.
                    if (result == lastRow)
                    {
                        _viewModel._employeeMstData.PositionDataSource.Remove(result);
                        _viewModel._employeeMstData.PositionDataSource.Add(new EmployeePositionData());
                    }
                    else
                    {
                        _viewModel._employeeMstData.PositionDataSource.Remove(result);
                        // After removing a row from the middle, row headers are renumbered using
                        // the new count, because LoadingRow numbers only the rows it renders.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgPosition, _viewModel._employeeMstData.PositionDataSource.Count);
                    }
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
        }

        private void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Sends a Header/HeaderData element carrying the CategoryId attribute to the named stored
        /// procedure as a Load transaction, then turns each child of the returned XML into a
        /// CommonMstData. A null or empty result gives an empty list.
        /// </summary>
        private List<CommonMstData> GetCategoryListToARequiredCategoryType(long categoryId)
        {
            List<CommonMstData> categoryData = new List<CommonMstData>();

            XElement dataEle = new XElement("Header", new XElement("HeaderData",
                                      new XAttribute("CategoryId", categoryId)));

            string result = dch.GetResultFromDataBase(SPName.pSPgFGetCategoryforMonthlyAttData.ToString(), dataEle, TransType.Load.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement resultEle = XElement.Parse(result);

                foreach (XElement ele in resultEle.Elements())
                {
                    CommonMstData data = new CommonMstData();
                    // MstId, Name, TypeId, Code, Description, Inactive, ParentId and GroupId must
                    // all be present; a missing attribute throws on .Value, and non-numeric text
                    // makes the Convert calls throw.
                    data.Id = Convert.ToInt64(ele.Attribute("MstId").Value);
                    data.Name = ele.Attribute("Name").Value;
                    data.TypeId = Convert.ToInt32(ele.Attribute("TypeId").Value);
                    data.Code = ele.Attribute("Code").Value;
                    data.Description = ele.Attribute("Description").Value;
                    data.Inactive = Convert.ToInt32(ele.Attribute("Inactive").Value);
                    data.ParentId = Convert.ToInt64(ele.Attribute("ParentId").Value);
                    data.GroupId = Convert.ToInt32(ele.Attribute("GroupId").Value);
                    // RoleId is the one optional attribute; when it is absent, the property keeps
                    // its default.
                    if (ele.Attribute("RoleId") != null)
                        data.RoleId = Convert.ToInt32(ele.Attribute("RoleId").Value);
                    categoryData.Add(data);
                }
            }
            return categoryData;
        }

        /// <summary>
        /// The category-type list is attached only when the combo is bound to a position row; other
        /// data contexts leave its ItemsSource unset.
        /// </summary>
        private void dgComboCategoryType_Loaded(object sender, RoutedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                EmployeePositionData emp = comboBox.DataContext as EmployeePositionData;
                if (emp != null)
                {
                    comboBox.ItemsSource = _viewModel.CategoryTypeList;
                }
            }
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking a tree node opens it for editing through EditMasterProcess.
            EditMasterProcess();
        }

        /// <summary>
        /// Right-click shows the context menu and picks its items according to the selected node;
        /// with nothing selected, the menu's items are collapsed instead.
        /// </summary>
        private void masterTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                contextMenuTreeView.Visibility = Visibility.Visible;
                // Assumes every tree item is a PayRollYearMstTreeViewItem; any other item type
                // would make this cast throw.
                PayRollYearMstTreeViewItem mstTreeView = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                // GroupId 1 marks a group node, which gets the group menu; every other node gets
                // the master menu.
                if (mstTreeView.EmployeeMstData.BaseData.GroupId == 1)//Group Click
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForGroupClick(contextMenuTreeView);
                }
                else
                {
                    new ContextMenuHelper().MasterContextMenuConfigurationForMasterClick(contextMenuTreeView);
                }
            }
            else
            {
                new ContextMenuHelper().SetGivenContextMenuItemVisibilityCollapse(contextMenuTreeView);
            }
        }

        private void masterTreeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem selectedItem = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                // The group combo's selection is cleared first; when no group matches the node's
                // ParentId below, GroupData keeps its previous value.
                comboGroup.SelectedIndex = -1;
                if (selectedItem.EmployeeMstData.BaseData.GroupId == 1)//Group Click
                {
                    // Looks up the group by the selected node's ParentId and takes the first
                    // match.
                    List<MstType> fillGroupComboList = _viewModel.GroupList.Where(x => x.Id.Equals(selectedItem.EmployeeMstData.BaseData.ParentId)).ToList();
                    if (fillGroupComboList.Count > 0)
                    {
                        _viewModel._employeeMstData.GroupData = fillGroupComboList[0];
                    }
                }
                else
                {
                    long parentId = (selectedItem.EmployeeMstData.BaseData.ParentId);
                    // The master-node branch does the same ParentId lookup, so a master also
                    // selects the group it belongs to.
                    List<MstType> fillGroupComboList = _viewModel.GroupList.Where(x => x.Id.Equals(parentId)).ToList();
                    if (fillGroupComboList.Count > 0)
                    {
                        _viewModel._employeeMstData.GroupData = fillGroupComboList[0];
                    }
                }
            }
        }

        private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                // F2 on the tree starts renaming the selected node, the usual Windows shortcut.
                RenameProcess();
            }
        }

        /// <summary>
        /// Runs master validation, replaces a missing or invalid code when automatic code
        /// generation is on, then inserts when editMode is false and updates otherwise. It returns
        /// 1 whether or not validation passed.
        /// </summary>
        public int SaveMaster()
        {
            if (DoMasterValidation())
            {
                if (_viewModel._empCodeSettingsData.EmpCodeAutoGeneration)
                {
                    // With auto generation on, a code the user typed is kept only when IsValidCode
                    // accepts it; otherwise a generated code replaces it.
                    if (string.IsNullOrEmpty(_viewModel._employeeMstData.BaseData.Code))
                        _viewModel._employeeMstData.BaseData.Code = AutoGeneratationOfEmpCode();
                    else if (!IsValidCode(_viewModel._employeeMstData.BaseData.Code))
                        _viewModel._employeeMstData.BaseData.Code = AutoGeneratationOfEmpCode();
                }
                if (!editMode)
                {
                    SaveProcessForTheNewlyCreatedMst();
                }
                else
                {
                    editMode = true;
                    UpdateProcessForTheEditedMst();
                }
            }
            return 1;
        }

        /// <summary>
        /// Runs the configuration helper for the masterTypeId field and returns false in every
        /// case.
        /// </summary>
        public bool SaveConfiguration()
        {
            new MasterConfigurationHelper().ConfigurationInMaster(masterTypeId);
            return false;
        }

        public void Refresh()
        {
            // Refresh reopens the screen through the menu rather than calling RefreshProcess.
            FreshScreen();
        }

        /// <summary>
        /// Clears the form, drops the chosen group and leaves edit mode; new-master data is loaded
        /// last, so nothing in this method clears it afterwards.
        /// </summary>
        private void RefreshProcess()
        {
            ClearAndFocus();
            _viewModel._employeeMstData.GroupData = null;
            editMode = false;
            ApplyCreateNewMasterData();
        }

        private void FreshScreen()
        {
            // Looks up the menu entry for the Employee master type and has the helper open it
            // again; when no entry is found, nothing happens.
            LandevelMenuItemData landevelMenuItemData = lh.GetLandevelMenuItemData(Convert.ToInt32(MstTypeId.Employee));
            if (landevelMenuItemData != null)
                ch.NewMenuCallingWhenRefreshTransaction(landevelMenuItemData);
        }

        /// <summary>
        /// Also resets _maxCode and _empSeries before the usual clearing, then drops the group and
        /// loads new-master data.
        /// </summary>
        public void ClearAllControls()
        {
            _maxCode = 0;
            _empSeries = string.Empty;
            ClearAndFocus();
            _viewModel._employeeMstData.GroupData = null;
            ApplyCreateNewMasterData();
        }

        public void ClearAndFocus()
        {
            // View model values are cleared first; combos are then blanked through both
            // SelectedValue and Text, so an editable combo's typed text goes too.
            _viewModel.ClearingValues();
            ClearImage();
            comboEmployeeType.SelectedValue = string.Empty;
            comboEmployeeType.Text = string.Empty;
            // Re-enables the group and employee type combos, which other code may have disabled,
            // and puts focus on the name box last so typing starts there.
            comboGroup.IsEnabled = true;
            comboEmployeeType.IsEnabled = true;
            comboMaritalStatus.SelectedValue = string.Empty;
            comboMaritalStatus.Text = string.Empty;
            comboAccountType.SelectedValue = string.Empty;
            comboAccountType.Text = string.Empty;
            txtName.Focus();
        }

        public void ShowInactiveMasters()
        {
            ShowInactiveMastersProcess();
        }

        /// <summary>
        /// Leaves edit mode and, when a tree node is selected, prefills the group combo with the
        /// name of that node's group before starting group creation or update.
        /// </summary>
        public void CreateGroup()
        {
            ClearAndFocus();
            editMode = false;
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem mstTreeView = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = mstTreeView.EmployeeMstData.BaseData.Group.Name;
            }
            GroupCreationORUpdationProcess();
        }

        /// <summary>
        /// Unlike CreateGroup, this fills the group combo with the selected node's own name, so a
        /// selected group node becomes the parent of the new employee. New-master data is loaded
        /// before the combo is set.
        /// </summary>
        public void CreateMaster()
        {
            ClearAndFocus();
            editMode = false;
            ApplyCreateNewMasterData();
            if (masterTreeView.SelectedItem != null)
            {
                PayRollYearMstTreeViewItem mstTreeView = (PayRollYearMstTreeViewItem)masterTreeView.SelectedItem;
                comboGroup.Text = mstTreeView.EmployeeMstData.BaseData.Name;
            }
        }
    }
}
