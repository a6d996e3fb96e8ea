/*
 * Drives an employee master screen: header panels and detail grids bind to a shared view model,
 * _viewModel, and their layout comes from a per-role screen configuration. Validators for the pay
 * location, education and shift grids, and for a grid of imported employees, mark each bad row
 * with an ErrorLabel of "*" and a ToolTip. They tally the starred rows in per-grid counters and
 * return true when they find an error. The row-edit handlers use that result to decide whether to
 * append a fresh blank row. Import variants also require each detail row's Name to match an
 * imported employee. A tree of masters is built from rows fetched through a stored procedure,
 * nesting entries by ParentId and leaving inactive ones out.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using Constants = TalleTor.Constants;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EmployeesUC.xaml
    /// </summary>
    public partial class EmployeesUC : UserControl, IMaster
    {
        private bool editMode = false;
        private bool isMaster = true;
        /// <summary>
        /// Counts of rows left starred by the latest run of the matching validator; each validator
        /// resets its own counter to zero before recounting, so a counter only reflects that
        /// validator's last run.
        /// </summary>
        private int payLocErrorCount = 0;
        private int shiftsErrorCount = 0;
        private int importEmployeeErrorCount = 0;
        private int empEduErrorCount = 0;
        int masterTypeId;
        EmployeeMstViewModel _viewModel;
        /// <summary>
        /// Flat list of tree items; the tree view is built from it by ParentId, and GetGroupList
        /// draws its group entries from it, so both depend on it being filled first.
        /// </summary>
        List<PayRollYearMstTreeViewItem> mstTreeViewItemList = new List<PayRollYearMstTreeViewItem>();
        /// <summary>
        /// Supplies the per-role screen configuration XML and lays out the top display fields in
        /// ApplyingScreenConfiguration.
        /// </summary>
        ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Applies Header configuration to each wrap panel and Body configuration to each grid.
        /// </summary>
        RalbeFen.Helpers.AllMasterConfigurationHelperNew mch = new RalbeFen.Helpers.AllMasterConfigurationHelperNew();
        /// <summary>
        /// Runs the stored procedure that returns the master rows as an XML string.
        /// </summary>
        TalleTor.Helpers.DataConnHelper dch = new TalleTor.Helpers.DataConnHelper();
        MSGHelper msh = new MSGHelper();
        PrivoLia.ListHelper lh = new PrivoLia.ListHelper();
        ImportHelper ih = new ImportHelper();

        public EmployeesUC(bool forConfiguration)
        {
            InitializeComponent();

            // Tag carries two lists in a fixed order: the wrap panels at index 0 and the data
            // grids at index 1. Code that reads Tag back depends on that order and on the order of
            // panels and grids within each list.
            List<object> widgetControl = new List<object>();
            List<WrapPanel> wrapPanelList = new List<WrapPanel>();
            wrapPanelList.Add(wpMaster);
            wrapPanelList.Add(wpPermanentAddress);
            wrapPanelList.Add(wpPersonalInformation);
            wrapPanelList.Add(wpRegistrationInfo);

            List<DataGrid> dataGridList = new List<DataGrid>();
            dataGridList.Add(dgShifts);
            dataGridList.Add(dgEducationalInformation);

            widgetControl.Add(wrapPanelList);
            widgetControl.Add(dataGridList);
            this.Tag = widgetControl;
        }

        #region Private Methods

        /// <summary>
        /// Checks every pay location row. A row passes when its pay location Id is above zero and
        /// no other row shares its EffectiveFrom date; a later row that repeats an earlier date is
        /// starred. The returned flag is reassigned row by row, so it gives the verdict of the last
        /// row that set it, while payLocErrorCount counts every starred row. Indexing at Count - 1
        /// needs at least one row in the source.
        /// </summary>
        private bool VerifyPayLocationsData()
        {
            payLocErrorCount = 0;
            bool isError = false;
            int rowChecker = 0;
            // Earlier rows ignore this final row when looking for date clashes, while the final
            // row itself is compared against every row.
            EmployeePayLocationData lastRowData = _viewModel._employeeMstData.EmpPayLocationDataSource[_viewModel._employeeMstData.EmpPayLocationDataSource.Count - 1];
            List<EmployeePayLocationData> effectiveDateValidationList;
            foreach (var payLocData in _viewModel._employeeMstData.EmpPayLocationDataSource)
            {
                effectiveDateValidationList = new List<EmployeePayLocationData>();
                if (lastRowData == payLocData)
                {
                    // For the final row the list keeps all rows with its date, itself included, so
                    // a final row repeating an earlier date lands at a position above one.
                    effectiveDateValidationList = _viewModel._employeeMstData.EmpPayLocationDataSource.Where(x => x.EffectiveFrom.Date.Equals((payLocData).EffectiveFrom.Date)).ToList();
                }
                else
                    effectiveDateValidationList = _viewModel._employeeMstData.EmpPayLocationDataSource.Where(x => x.EffectiveFrom.Date.Equals((payLocData).EffectiveFrom.Date) && x != lastRowData).ToList();



                // A passing row loses any mark left by an earlier run.
                if ((payLocData).PayLocation.Id > 0 && effectiveDateValidationList.Count <= 1)
                {
                    isError = false;
                    payLocData.ErrorLabel = "";
                    payLocData.ToolTip = "";
                }
               
                else if(effectiveDateValidationList.Count > 1)
                {
                    // cnt ends as the 1-based position of this row among the rows sharing its
                    // date. With rows A and B on the same day the list is [A, B]: A gets cnt 1 and
                    // is left as it was, B gets cnt 2 and is starred, so only the repeat is
                    // marked. When cnt is 1, neither the flag nor the row's mark changes.
                    int cnt = 0;
                    int c = 0;
                    foreach (var effD in effectiveDateValidationList)
                    {
                        c++;
                        if (effD == payLocData)
                        {
                            cnt = c;
                        }
                    }
                    if (cnt > 1)
                    {
                        isError = true;
                        (payLocData).ErrorLabel = "*";
                        (payLocData).ToolTip = "Effective From is repeated";
                    }
                }
                else
                {
                    // A row with no pay location and no date clash sets the flag but gets no star,
                    // so payLocErrorCount does not count it.
                    isError = true;
                }

                rowChecker = rowChecker + 1;
                // On the last pass the row at Count - 1 has its mark cleared when its pay location
                // has no name, so a trailing blank row is not reported.
                if (rowChecker == (_viewModel._employeeMstData.EmpPayLocationDataSource.Count))
                {
                    EmployeePayLocationData secondlastRowData = _viewModel._employeeMstData.EmpPayLocationDataSource[_viewModel._employeeMstData.EmpPayLocationDataSource.Count - 1];
                    if (string.IsNullOrEmpty(secondlastRowData.PayLocation.Name))
                    {
                        secondlastRowData.ErrorLabel = "";
                        secondlastRowData.ToolTip = "";
                    }
                }

                // The count is taken after the clearing above, which keeps a blank trailing row
                // out of the tally.
                if (payLocData.ErrorLabel == "*")
                {
                    payLocErrorCount++;
                }
            }
            return isError;
        }

        /// <summary>
        /// Import form of the pay location check. Each row also carries the Name of an imported
        /// employee, which must match an entry of _employeeMstDataSource ignoring case. Date
        /// clashes are only looked for among rows with the same Name. The flag, star and counter
        /// follow the same rules as VerifyPayLocationsData.
        /// </summary>
        private bool VerifyPayLocationsDataForImport()
        {
            payLocErrorCount = 0;
            bool isError = false;
            int rowChecker = 0;
            EmployeePayLocationData lastRowData = _viewModel._employeeMstData.EmpPayLocationDataSource[
                _viewModel._employeeMstData.EmpPayLocationDataSource.Count - 1];
            List<EmployeePayLocationData> effectiveDateValidationList;
            List<EmployeeMstData> nameValidationList;
            foreach (var payLocData in _viewModel._employeeMstData.EmpPayLocationDataSource)
            {
                effectiveDateValidationList = new List<EmployeePayLocationData>();
                if (lastRowData == payLocData)
                {
                    // Rows clash only when both date and Name match, ignoring case, so two
                    // employees may share an effective date without either being starred.
                    effectiveDateValidationList = _viewModel._employeeMstData.EmpPayLocationDataSource.Where
                         (x => (x.EffectiveFrom.Date.Equals((payLocData).EffectiveFrom.Date) &&
                         (x.Name.ToLower().Equals(payLocData.Name.ToLower())))).ToList();
                }
                else
                    effectiveDateValidationList = _viewModel._employeeMstData.EmpPayLocationDataSource.Where
                        (x => x.EffectiveFrom.Date.Equals((payLocData).EffectiveFrom.Date) &&
                        x != lastRowData && (x.Name.ToLower().Equals(payLocData.Name.ToLower()))).ToList();

                // An empty result means the row's Name points at no imported employee.
                nameValidationList = _viewModel._employeeMstDataSource.Where(x => x.Name.ToLower().Equals(payLocData.Name.ToLower())).ToList();

                // Passing needs a Name, a pay location Id above zero, no earlier row with the same
                // date and name, and a matching imported employee.
                if (!string.IsNullOrEmpty(payLocData.Name) && payLocData.PayLocation.Id > 0 && effectiveDateValidationList.Count <= 1 && nameValidationList != null && nameValidationList.Count > 0)
                {
                    isError = false;
                    payLocData.ErrorLabel = "";
                    payLocData.ToolTip = "";
                }
                else if ((nameValidationList == null || nameValidationList.Count == 0) || string.IsNullOrEmpty(payLocData.Name))
                {
                    // A missing or unmatched Name is reported before any date clash is looked at,
                    // so such a row shows only the name message.
                    isError = true;
                    payLocData.ErrorLabel = "*";
                    payLocData.ToolTip = "Invalid Master Name";
                }
                else if (effectiveDateValidationList.Count > 1)
                {
                    // As in VerifyPayLocationsData, only a row at position two or later among its
                    // same-date, same-name rows is starred.
                    int cnt = 0;
                    int c = 0;
                    foreach (var effD in effectiveDateValidationList)
                    {
                        c++;
                        if (effD == payLocData)
                        {
                            cnt = c;
                        }
                    }
                    if (cnt > 1)
                    {
                        isError = true;
                        (payLocData).ErrorLabel = "*";
                        (payLocData).ToolTip = "Effective From is repeated";
                    }

                }
                else
                {
                    // Reached when the Name matches and no clash exists but the pay location Id is
                    // zero or below: the flag is set and no star is given.
                    isError = true;
                }
                rowChecker = rowChecker + 1;
                if (rowChecker == (_viewModel._employeeMstData.EmpPayLocationDataSource.Count))
                {
                    EmployeePayLocationData secondlastRowData = _viewModel._employeeMstData.EmpPayLocationDataSource[_viewModel._employeeMstData.EmpPayLocationDataSource.Count - 1];
                    // A trailing row is cleared only when both its pay location name and its
                    // employee Name are empty.
                    if (string.IsNullOrEmpty(secondlastRowData.PayLocation.Name) && string.IsNullOrEmpty(secondlastRowData.Name))
                    {
                        secondlastRowData.ErrorLabel = "";
                        secondlastRowData.ToolTip = "";
                    }
                }

                if (payLocData.ErrorLabel == "*")
                {
                    payLocErrorCount++;
                }
            }

            return isError;
        }

        /// <summary>
        /// To check whether current editing Employee Education is valid
        /// </summary>
        private void dgEducationalInformation_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgEmployeeEducationRowEditEndingProcess(sender as DataGrid, e);
        }

        private void dgEmployeeEducationRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // Import mode uses the validator that also checks each row's Name against the imported
            // employees; both validators return true on error, hence the negation.
            bool shouldContinue = false;
            if (!_viewModel._employeeMstData.ImportChecked)
            {
                shouldContinue = !VerifyEmployeeEducationData();
            }
            else
            {
                shouldContinue = !VerifyEmployeeEducationDataForImport();
            }

            //If valid, add a new row item to the source
            if (shouldContinue)
            {
                // The added row becomes the trailing blank row that the validators leave unmarked
                // while it stays empty; e may be null when this runs without an event, and then
                // focus is left alone.
                _viewModel._employeeMstData.EmpEducationalInfoDataSource.Add(new EmployeeEducationalInfoData());

                //Then set the focus to the first cell of the new row
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Checks whether the education rows entered in the DataGrid are valid
        /// </summary>
        /// <returns></returns>
        private bool VerifyEmployeeEducationData()
        {
            // A row is complete when qualification, university and specialisation are filled and
            // passing year and percentage are above zero. shouldContinue is reassigned per row, so
            // the result follows the last row, while empEduErrorCount covers every starred row.
            empEduErrorCount = 0;
            //Will become True if the Control is Invalid
            bool shouldContinue = false;
            int rowCount = 0;
            foreach (var empEduData in _viewModel._employeeMstData.EmpEducationalInfoDataSource)
            {
                //If All the values of the education row are valid, It's valid
                if (!string.IsNullOrEmpty(empEduData.Qualification) &&
                    !string.IsNullOrEmpty(empEduData.University) &&
                    !string.IsNullOrEmpty(empEduData.Specialisation) &&
                    empEduData.PassingYear > 0 && empEduData.Percentage > 0)
                {
                    shouldContinue = false;
                    empEduData.ErrorLabel = "";
                    empEduData.ToolTip = "";
                }
                else
                {
                    // Only the Qualification message is assigned with =; the rest are appended
                    // after a line break. A row lacking only university and percentage therefore
                    // gets a tooltip that starts with a line break, then "University is empty",
                    // then the percentage line.
                    shouldContinue = true;
                    empEduData.ErrorLabel = "*";
                    empEduData.ToolTip = string.Empty;


                    //Assigns Tooltip with message according to the invalid Data
                    if (string.IsNullOrEmpty(empEduData.Qualification))
                        empEduData.ToolTip = "Qualification is empty";
                    if (string.IsNullOrEmpty(empEduData.University))
                        empEduData.ToolTip += "\n University is empty";
                    if (string.IsNullOrEmpty(empEduData.Specialisation))
                        empEduData.ToolTip += "\n Specialisation is empty";
                    // Messages are added only for zero values, so a negative year or percentage
                    // fails the check above but adds no text for that field.
                    if (empEduData.PassingYear == 0)
                        empEduData.ToolTip += "\n Passing Year should be greater than zero.";
                    if (empEduData.Percentage == 0)
                        empEduData.ToolTip += "\n Percentage  should be greater than zero.";


                }
                rowCount = rowCount + 1;
                // When the last row is entirely empty its star is removed, but the true result it
                // set stays. The edit handler therefore adds no further blank row while one is
                // already waiting at the end.
                if (rowCount == _viewModel._employeeMstData.EmpEducationalInfoDataSource.Count)
                {
                    EmployeeEducationalInfoData lastRow = _viewModel._employeeMstData.EmpEducationalInfoDataSource[_viewModel._employeeMstData.EmpEducationalInfoDataSource.Count - 1];
                    if (string.IsNullOrEmpty(empEduData.Qualification) &&
                    string.IsNullOrEmpty(empEduData.University) &&
                    string.IsNullOrEmpty(empEduData.Specialisation) &&
                    empEduData.PassingYear == 0 && empEduData.Percentage == 0)
                    {
                        lastRow.ErrorLabel = "";
                        lastRow.ToolTip = "";
                    }

                }
                if (empEduData.ErrorLabel == "*")
                {
                    empEduErrorCount++;
                }
            }
            return shouldContinue;
        }

        private bool VerifyEmployeeEducationDataForImport()
        {
            // Import form of the education check: a row's Name must first match an imported
            // employee ignoring case. A missing or unmatched name gets "Invalid Master Name" and
            // skips the field checks.
            empEduErrorCount = 0;
            //Will become True if the Control is Invalid
            bool shouldContinue = false;
            int rowCount = 0;
            List<EmployeeMstData> nameValidationList;

            foreach (var empEduData in _viewModel._employeeMstData.EmpEducationalInfoDataSource)
            {
                // The name match is case-insensitive on both sides.
                nameValidationList = _viewModel._employeeMstDataSource.Where(x => x.Name.ToLower().Equals(empEduData.Name.ToLower())).ToList();
                if (nameValidationList == null || nameValidationList.Count == 0 || string.IsNullOrEmpty(empEduData.Name))
                {
                    shouldContinue = true;
                    empEduData.ErrorLabel = "*";
                    empEduData.ToolTip = "Invalid Master Name";
                }
                //If All the values of the education row are valid, It's valid
                else if (!string.IsNullOrEmpty(empEduData.Qualification) &&
                    !string.IsNullOrEmpty(empEduData.University) &&
                    !string.IsNullOrEmpty(empEduData.Specialisation) &&
                    empEduData.PassingYear > 0 && empEduData.Percentage > 0)
                {
                    shouldContinue = false;
                    empEduData.ErrorLabel = "";
                    empEduData.ToolTip = "";
                }
                else
                {
                    shouldContinue = true;
                    empEduData.ErrorLabel = "*";
                    empEduData.ToolTip = string.Empty;


                    //Assigns Tooltip with message according to the invalid Data
                    if (string.IsNullOrEmpty(empEduData.Qualification))
                        empEduData.ToolTip = "Qualification is empty";
                    if (string.IsNullOrEmpty(empEduData.University))
                        empEduData.ToolTip += "\n University is empty";
                    if (string.IsNullOrEmpty(empEduData.Specialisation))
                        empEduData.ToolTip += "\n Specialisation is empty";
                    if (empEduData.PassingYear == 0)
                        empEduData.ToolTip += "\n Passing Year should be greater than zero.";
                    if (empEduData.Percentage == 0)
                        empEduData.ToolTip += "\n Percentage  should be greater than zero.";


                }
                rowCount = rowCount + 1;
                if (rowCount == _viewModel._employeeMstData.EmpEducationalInfoDataSource.Count)
                {
                    // The same trailing-row rule applies here. An empty last row is first starred
                    // as an invalid name above and then cleared here, so it stays out of
                    // empEduErrorCount.
                    EmployeeEducationalInfoData lastRow = _viewModel._employeeMstData.EmpEducationalInfoDataSource[_viewModel._employeeMstData.EmpEducationalInfoDataSource.Count - 1];
                    if (string.IsNullOrEmpty(empEduData.Qualification) &&
                    string.IsNullOrEmpty(empEduData.University) &&
                    string.IsNullOrEmpty(empEduData.Specialisation) &&
                    empEduData.PassingYear == 0 && empEduData.Percentage == 0)
                    {
                        lastRow.ErrorLabel = "";
                        lastRow.ToolTip = "";
                    }

                }
                if (empEduData.ErrorLabel == "*")
                {
                    empEduErrorCount++;
                }
            }
            return shouldContinue;
        }

        /// <summary>
        /// Displays the row number when loading
        /// </summary>

        private void dgPayLocation_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows the header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Event handler to implement SelectAll behaviou of TextBase
        /// when GotFocus
        /// </summary>
        private void GotFocusForTextFields()
        {
            // Wires sixteen text fields so that each one selects its whole text on focus, letting
            // typing replace the old value. Calling this more than once attaches the handlers
            // again.
            txtName.GotFocus += txtName_GotFocus;
            txtCode.GotFocus += txtCode_GotFocus;
            txtDescription.GotFocus += txtDescription_GotFocus;
            txtCity.GotFocus += txtCity_GotFocus;
            txtCountry.GotFocus += txtCountry_GotFocus;
            txtAddress1.GotFocus += txtAddress1_GotFocus;
            txtAddress2.GotFocus += txtAddress2_GotFocus;
            txtBloodGroup.GotFocus += txtBloodGroup_GotFocus;
            txtFatherName.GotFocus += txtFatherName_GotFocus;
            txtFirstName.GotFocus += txtFirstName_GotFocus;
            txtLastName.GotFocus += txtLastName_GotFocus;
            txtMobile.GotFocus += txtMobile_GotFocus;
            txtPhone.GotFocus += txtPhone_GotFocus;
            txtPostCode.GotFocus += txtPostCode_GotFocus;
            txtState.GotFocus += txtState_GotFocus;
            txtEmail.GotFocus += txtEmail_GotFocus;
        }

        /// <summary>
        /// Each handler below selects all the text of the single field it is wired to.
        /// </summary>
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
            txtPostCode.SelectAll();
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
        /// Reads the configuration for this master type and the logged-in user's role, then applies
        /// each top-level element. Header children set up the four wrap panels and the top display
        /// panel, and Body sets up the two grids. Other element names are ignored, and a null or
        /// childless result leaves the layout as designed.
        /// </summary>
        private void ApplyingScreenConfiguration(int masterTypeId)
        {
            XElement screenData = ch.GetScreenConfigurationData(masterTypeId, Constants.LoginUserSession._userRoleId);
            if (screenData != null && screenData.HasElements)
            {
                foreach (var element in screenData.Elements())
                {
                    //Configration For Master WrapPanel
                    if (element.Name.ToString() == "Header")
                    {
                        // The same Header list is applied to each panel against the employee
                        // record.
                        List<XElement> configList = element.Elements().ToList();
                        //Assigning values to Top Master WrapPanel fields
                        mch.GetMasterConfiguration(configList, _viewModel._employeeMstData, wpMaster);
                        mch.GetMasterConfiguration(configList, _viewModel._employeeMstData, wpPermanentAddress);
                        mch.GetMasterConfiguration(configList, _viewModel._employeeMstData, wpPersonalInformation);
                        mch.GetMasterConfiguration(configList, _viewModel._employeeMstData, wpRegistrationInfo);

                        //Assigning Values to Top Header fields
                        ch.GetTopFieldsConfiguraion(configList, wpVoucherDisplay);


                        int visibleCount = 0;
                        foreach (StackPanel stkPanel in wpMaster.Children)
                        {
                            if (stkPanel.Visibility == Visibility.Visible)
                            {
                                visibleCount++;
                            }

                        }

                    }
                    //Configration For Bottom DataGrids---only non-mandatory fields
                    else if (element.Name.ToString() == "Body")
                    {
                        // One alias dictionary is passed by ref to both calls, so whatever the
                        // education grid call adds is still there when the shifts grid is
                        // configured.
                        Dictionary<string, string> aliasValues = new Dictionary<string, string>();
                        mch.ApplyingMasterBodyConfiguration(dgEducationalInformation, null, null, element, ref aliasValues);
                        mch.ApplyingMasterBodyConfiguration(dgShifts, null, null, element, ref aliasValues);
                    }

                }


            }
        }

        /// <summary>
        /// Displays the row number when loading
        /// </summary>
        private void dgShifts_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Same 1-based row numbering as the pay location grid.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgShifts_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }


        #endregion

        private void EmployeesUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts the cursor in the name field once the control has loaded.
            txtName.Focus();
        }

        private void dgEducationalInformation_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Same 1-based row numbering as the other grids.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #region "Data Context Binding"

        private void ApplyDataContext()
        {
            //-----------------------Master WrapPanels-----------------
            //--Apply separate DataContext for Top: Header--
            wpMaster.DataContext = _viewModel._employeeMstData;

            wpPersonalInformation.DataContext = _viewModel._employeeMstData.EmpPersonalInfoData;
            wpPermanentAddress.DataContext = _viewModel._employeeMstData.EmpPermanentAddressData;
            wpRegistrationInfo.DataContext = _viewModel._employeeMstData.EmpRegistrationInfoData;


        }

        private void ApplyComboBoxesItemSources()
        {
            // Fills the shift and pay location combo columns of the grids and the employee type
            // combo from the view model lists.
            dgComboShifts.ItemsSource = _viewModel.ShiftsList;
            dgComboPayLocation.ItemsSource = _viewModel.PayLocationList;
            comboEmployeeType.ItemsSource = _viewModel.EmployeeTypeList;
        }

        #endregion

        #region "Loading TreeView With Mst List"


        /// <summary>
        /// Does nothing when the given list is null or empty; otherwise it builds the tree from the
        /// mstTreeViewItemList field.
        /// </summary>
        private void LoadingMstTreeViewByMstTreeViewItemListMechanism(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            if (mstTreeViewList != null && mstTreeViewList.Count > 0)
            {
                AddingMstTreeViewItemsToTreeView(treeView, mstTreeViewItemList);
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch. Roots are entries with ParentId 0, and inactive entries
        /// (Inactive not 0) are left out together with everything below them. Children are attached
        /// recursively, and entries with a GroupId other than 0 are shown bold.
        /// </summary>
        private void AddingMstTreeViewItemsToTreeView(TreeView treeView, List<PayRollYearMstTreeViewItem> mstTreeViewList)
        {
            try
            {

                // Clearing first lets a rebuild replace the earlier tree instead of adding to it.
                treeView.Items.Clear();
                List<PayRollYearMstTreeViewItem> parentMstTreeViewLists = mstTreeViewList.Where(x => x.EmployeeMstData.BaseData.ParentId.Equals(0L)).ToList();
                foreach (PayRollYearMstTreeViewItem parentItem in parentMstTreeViewLists)
                {
                    if (parentItem.EmployeeMstData.BaseData.Inactive == 0)
                    {
                        treeView.Items.Add(parentItem);

                        List<PayRollYearMstTreeViewItem> childList = mstTreeViewList.Where(x => x.EmployeeMstData.BaseData.ParentId.Equals(parentItem.EmployeeMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(parentItem, childList, mstTreeViewList);
                        }
                        if (parentItem.EmployeeMstData.BaseData.GroupId == 0)
                        {
                            parentItem.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            parentItem.FontWeight = FontWeights.Bold;
                        }
                    }
                }

            }
            catch (Exception excep)
            {
                throw excep;
            }
        }

        /// <summary>
        /// Recursively attaches the active items of childList under parentItem, each followed by
        /// its own children looked up in the full list. The recursion stops at items whose lookup
        /// finds no children. Clearing parentItem.Items first makes a rebuild replace its children
        /// rather than duplicate them.
        /// </summary>
        private void AddingChildItemsToParentTreeViewItem(PayRollYearMstTreeViewItem parentItem, List<PayRollYearMstTreeViewItem> childList, List<PayRollYearMstTreeViewItem> list)
        {
            try
            {
                parentItem.Items.Clear();
                foreach (PayRollYearMstTreeViewItem item in childList)
                {
                    if (item.EmployeeMstData.BaseData.Inactive == 0)
                    {
                        parentItem.Items.Add(item);

                        List<PayRollYearMstTreeViewItem> childLists = list.Where(x => x.EmployeeMstData.BaseData.ParentId.Equals(item.EmployeeMstData.BaseData.Id)).ToList();
                        if (childList != null && childList.Count > 0)
                        {
                            AddingChildItemsToParentTreeViewItem(item, childLists, list);
                        }
                        if (item.EmployeeMstData.BaseData.GroupId == 0)
                        {
                            item.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            item.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                throw excep;
            }
        }

        /// <summary>
        /// Returns the active entries whose GroupId is exactly 1 as id and name pairs. It reads
        /// mstTreeViewItemList, so the result is empty until that field is filled.
        /// </summary>
        private List<PrivoLia.MstType> GetGroupList()
        {
            List<PrivoLia.MstType> items = new List<PrivoLia.MstType>();
            List<PayRollYearMstTreeViewItem> groupItemList = mstTreeViewItemList.Where(x => x.EmployeeMstData.BaseData.GroupId == 1 && x.EmployeeMstData.BaseData.Inactive == 0).ToList();
            foreach (PayRollYearMstTreeViewItem item in groupItemList)
            {
                PrivoLia.MstType obj = new PrivoLia.MstType();
                obj.Id = item.EmployeeMstData.BaseData.Id;
                obj.Name = item.EmployeeMstData.BaseData.Name;
                items.Add(obj);
            }
            return items;
        }

        #endregion

        #region "Get MstTreeViewItem List"

        /// <summary>
        /// GetMstTreeViewItemList
        /// </summary>
        /// <returns>retValue</returns>
        private List<PayRollYearMstTreeViewItem> GetMstTreeViewItemList()
        {
            try
            {
                // Fetches all masters of MasterTypeId through the sp_empmst_SELECT procedure. An
                // empty reply gives an empty list; otherwise each child element of the XML reply
                // becomes one tree item, in reply order.
                List<PayRollYearMstTreeViewItem> retValue = new List<PayRollYearMstTreeViewItem>();
                // The request has the shape <Mst><MstData TypeId="..."/></Mst>.
                XElement inputData = new XElement("Mst", 
                new XElement("MstData",
                    new XAttribute("TypeId", MasterTypeId)
                ));

                string result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.sp_empmst_SELECT.ToString(), inputData, TalleTor.LandevelEnums.TransType.TT_SELECT.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    // XElement.Parse throws on a reply that is not well-formed XML; the catch
                    // below passes the exception on to the caller.
                    XElement resultXElement = XElement.Parse(result);
                    foreach (XElement element in resultXElement.Elements())
                    {
                        PayRollYearMstTreeViewItem item = GetPayStructureMstTreeViewItem(element, MasterTypeId);
                        retValue.Add(item);
                    }
                }
                return retValue;
            }
            catch (Exception excep)
            {
                throw excep;
            }

        }

        #endregion


        #region Import Verification

        /// <summary>
        /// An imported employee row that is finished gets the next blank row, as the education
        /// grid does.
        /// </summary>
        private void dgImportEmployee_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // VerifytheEmployeeDataSource returns true when any row is bad, so a blank row is
            // appended only when every imported row checks out.
            if (!VerifytheEmployeeDataSource())
            {
                _viewModel._employeeMstDataSource.Add(new EmployeeMstData());
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        /// <summary>
        /// Marks each imported employee row (the trailing blank row aside) that lacks a name, a
        /// group or an employee type, or whose name is already a master; true when any row is
        /// marked.
        /// </summary>
        private bool VerifytheEmployeeDataSource()
        {
            // Unlike the pay location and education checks, isError is only ever set to true here,
            // so one bad row makes the result true.
            bool isError = false;
            importEmployeeErrorCount = 0;
            int index = 0;
            foreach (EmployeeMstData data in _viewModel._employeeMstDataSource)
            {
                index++;
                // Marks are cleared before checking, so a corrected row loses its old star.
                data.ErrorLabel = "";
                data.ToolTip = "";
                // A last row with no name is the waiting blank row and is skipped, which keeps it
                // out of the count.
                if (index == _viewModel._employeeMstDataSource.Count && string.IsNullOrEmpty(data.Name))
                    continue;
                // Only the first failing check is reported for a row, and a name made only of
                // spaces counts as empty. MasterExists is consulted only after name, group and
                // type have passed.
                if (string.IsNullOrEmpty(data.Name) || string.IsNullOrEmpty(data.Name.Trim()))
                    data.ToolTip = "Name should not be Empty";
                else if (data.GroupData == null || data.GroupData.Id <= 0)
                    data.ToolTip = "Select Group";
                else if (data.EmployeeType == null || data.EmployeeType.Id <= 0)
                    data.ToolTip = "Please select Employee Type";
                else if (MasterExists(data.Name))
                    data.ToolTip = "Already Master Exists With Name " + data.Name;
                if (!string.IsNullOrEmpty(data.ToolTip))
                {
                    data.ErrorLabel = "*";
                    isError = true;
                    importEmployeeErrorCount++;
                }
            }
            return isError;
        }

        /// <summary>
        /// Marks each imported shift row whose name is no imported employee or that has no shift;
        /// the trailing blank row is left clear. True when any row is marked.
        /// </summary>
        private bool VerifytheShiftsDataForImport()
        {
            // As in the employee check, isError only ever turns true, so any bad row makes the
            // result true; shiftsErrorCount counts the starred rows.
            bool isError = false;
            shiftsErrorCount = 0;
            int index = 0;
            foreach (EmployeeEducationalInfoData shiftData in _viewModel._employeeMstData.EmpShiftsInfoDataSource)
            {
                index++;
                shiftData.ErrorLabel = "";
                shiftData.ToolTip = "";
                // A row is blank when it has neither a name nor a shift with an Id above zero;
                // only a blank last row is skipped.
                bool blank = string.IsNullOrEmpty(shiftData.Name) && (shiftData.Shifts == null || shiftData.Shifts.Id <= 0);
                if (index == _viewModel._employeeMstData.EmpShiftsInfoDataSource.Count && blank)
                    continue;
                // The name must equal some imported employee's name, ignoring case, and employees
                // with a null name never match. A name error hides any missing shift, since only
                // one message is set.
                if (string.IsNullOrEmpty(shiftData.Name) || !_viewModel._employeeMstDataSource.Any(x => x.Name != null && x.Name.ToLower().Equals(shiftData.Name.ToLower())))
                    shiftData.ToolTip = "Invalid Master Name";
                else if (shiftData.Shifts == null || shiftData.Shifts.Id <= 0)
                    shiftData.ToolTip = "Shift is empty";
                if (!string.IsNullOrEmpty(shiftData.ToolTip))
                {
                    shiftData.ErrorLabel = "*";
                    isError = true;
                    shiftsErrorCount++;
                }
            }
            return isError;
        }

        #endregion
    }
}
