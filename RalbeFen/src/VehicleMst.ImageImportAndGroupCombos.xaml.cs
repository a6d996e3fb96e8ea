/*
 * Handles parts of a vehicle master screen: creating and editing groups in a tree, choosing a
 * vehicle photo, importing vehicle data from an Excel workbook, and filling group pickers from the
 * database. The flat list _vehicleMstTreeViewItemList mirrors the tree nodes, so parent lookups
 * search it by Id rather than walking the visual tree. Group changes are written to the node,
 * _viewModel.GroupList and comboGroup together so they stay in step. Import mode
 * (chbxImport_Checked) must run before an Excel import, because it sets the grid names that
 * ImportFromExcelProcess compares against worksheet names; each matching sheet then goes to a
 * filler that replaces a view-model collection and rebinds its grid.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using FenlaTra;
using GarlaRex.ControlFactory.MstTreeViewItems;
using RalbeFen.Helpers;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleMst.xaml
    /// </summary>
    public partial class VehicleMst : UserControl,IMaster
    {
       /// <summary>
       /// Expands every ancestor of item, working upward one level per call. For C under B under A:
       /// the call on C expands B and, since B's parent A is in the list, recurses on B, which
       /// expands A and stops because A has no parent in the list.
       /// </summary>
       public void SelectedItemParent(VehicleMstTreeViewItem item)
       {
           #region SelectedItemParent

           // Finds the parent by matching the item's ParentId against node Ids; when several nodes
           // match, only the first is used.
           var parentList = _vehicleMstTreeViewItemList.Where(x => x.VehicleMstData.BaseData.Id.Equals(item.VehicleMstData.BaseData.ParentId)).ToList();
           if (parentList.Count > 0)
           {
               // The grandparent is looked up only to decide whether to recurse; an empty result
               // means the parent is a top-level node.
               var groupList = _vehicleMstTreeViewItemList.Where(x => x.VehicleMstData.BaseData.Id.Equals(parentList[0].VehicleMstData.BaseData.ParentId)).ToList();
               // Only a node that has children is expanded, so a childless parent is left
               // collapsed.
               if (parentList[0].HasItems)
               {
                   parentList[0].IsExpanded = true;
               }
               if (groupList.Count > 0)
               {
                   SelectedItemParent(parentList[0]);
               }

           }
           
           #endregion
        }

        private void txtSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            #region txtSearch_PreviewKeyDown

            // Only Enter starts a search; other keys fall through to the text box unchanged.
            if (e.Key == Key.Return)
            {
                SearchTheMaster();
            }
            
            #endregion
        }

        /// <summary>
        /// Edits the selected group when editMode is set, or otherwise creates a new group. The
        /// dialog result is read through uc.win.OKClicked and uc.isSaveOrUpdate right after the
        /// dialog object is constructed, and nothing changes unless both are true.
        /// </summary>
        public void GroupCreationORUpdationProcess()
        {
            #region GroupCreationORUpdationProcess
            if (editMode)
            {
                VehicleMstTreeViewItem item;
                item = masterTreeView.SelectedItem as VehicleMstTreeViewItem;
                // With no group selected in edit mode, no dialog is shown, but editMode is still
                // reset below.
                if (item != null)
                {
                    CommonGroupMasterUC uc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, new MstType(), item.VehicleMstData.BaseData);
                    if (uc.win.OKClicked)
                    {
                        if (uc.isSaveOrUpdate)
                        {
                            // Trimmed values are copied into both the tree header and the node's
                            // data, so the tree display and the stored values agree.
                            item.Header = uc._commonMstData.Name.Trim();
                            item.VehicleMstData.BaseData.Name = uc._commonMstData.Name.Trim();
                            item.VehicleMstData.BaseData.Code = uc._commonMstData.Code.Trim();
                            item.VehicleMstData.BaseData.Description = uc._commonMstData.Description.Trim();
                            item.VehicleMstData.BaseData.TypeId = uc._commonMstData.TypeId;
                            item.VehicleMstData.BaseData.RoleId = uc._commonMstData.RoleId;

                            // When the node's current GroupId equals the DPG value, its Group
                            // object is kept and only GroupId is overwritten.
                            if (item.VehicleMstData.BaseData.GroupId != (int)LandevelEnums.ANC.DPG)
                            {
                                item.VehicleMstData.BaseData.Group = uc._commonMstData.Group;
                            }
                            item.VehicleMstData.BaseData.GroupId = uc._commonMstData.GroupId;
                            // This expects GroupList to hold an entry with the matching Id;
                            // indexing [0] throws if none matches, and only the first match gets
                            // the new name.
                            _viewModel.GroupList.Where(x => x.Id.Equals(item.VehicleModelMstData.BaseData.Id)).ToList()[0].Name = item.VehicleModelMstData.BaseData.Name;
                            // Clearing ItemsSource before assigning the same list makes the combo
                            // pick up the changed name, because setting the property to the list
                            // it already holds would not refresh it.
                            comboGroup.ItemsSource = null;
                            comboGroup.ItemsSource = _viewModel.GroupList;
                        }

                    }
                }
                 // Reset even when the dialog was cancelled, so the next call always starts in
                 // create mode.
                 editMode = false;
            }
            else
            {
                CommonMstData customerMstData = new CommonMstData();
                if (masterTreeView.SelectedItem != null)
                {
                    VehicleMstTreeViewItem item = (VehicleMstTreeViewItem)masterTreeView.SelectedItem;
                    // The selected node's Id and the group list are used to pick the default group
                    // passed to the dialog below.
                    customerMstData.Group = lh.GetMstTypeDataByGivenList(item.VehicleModelMstData.BaseData.Id, _viewModel.GroupList);
                }
                CommonGroupMasterUC uc = new CommonGroupMasterUC(masterTypeId, _viewModel.GroupList, editMode, customerMstData.Group, new CommonMstData());
                if (uc.win.OKClicked)
                {
                    if (uc.isSaveOrUpdate)
                    {
                        // The new node takes its Id and name from the dialog data, and the
                        // remaining fields are copied in trimmed.
                        VehicleMstTreeViewItem item = new VehicleMstTreeViewItem(uc._commonMstData.Id, uc._commonMstData.Name.Trim());
                        item.VehicleMstData.BaseData.TypeId = MasterTypeId;
                        item.VehicleMstData.BaseData.ParentId = uc._commonMstData.ParentId;
                        item.VehicleMstData.BaseData.Code = uc._commonMstData.Code.Trim();
                        item.VehicleMstData.BaseData.Description = uc._commonMstData.Description.Trim();
                        item.VehicleMstData.BaseData.GroupId = uc._commonMstData.GroupId;
                        item.VehicleMstData.BaseData.RoleId = uc._commonMstData.RoleId;
                        // Added to the flat list first, so later parent lookups (including
                        // SelectedItemParent) can find this node.
                        _vehicleMstTreeViewItemList.Add(item);
                        
                        item.FontWeight = FontWeights.Bold;

                        // A positive Group.Id nests the node under that group; if no such node
                        // exists in the flat list, the new node is kept in the list but is not
                        // placed anywhere in the visible tree.
                        if (uc._commonMstData.Group.Id > 0)
                        {
                            var groupList = _vehicleMstTreeViewItemList.Where(x => x.VehicleMstData.BaseData.Id.Equals(uc._commonMstData.Group.Id)).ToList();
                            if (groupList != null && groupList.Count > 0)
                            {
                                VehicleMstTreeViewItem group = _vehicleMstTreeViewItemList.Where(x => x.VehicleMstData.BaseData.Id.Equals(uc._commonMstData.Group.Id)).ToList()[0];
                                group.Items.Add(item);
                            }

                        }
                        else
                        {
                            // Group Id zero or less makes the node a top-level entry.
                            masterTreeView.Items.Add(item);
                        }
                        // The new group is appended to GroupList so it can be picked as a parent
                        // in the combo at once.
                        MstType mstType = new MstType();
                        mstType.Id = uc._commonMstData.Id;
                        mstType.Name = uc._commonMstData.Name;
                        _viewModel.GroupList.Add(mstType);
                        comboGroup.ItemsSource = null;
                        comboGroup.ItemsSource = _viewModel.GroupList;

                    }
                }
            }
            #endregion


        }

        private void btnImage_Click(object sender, RoutedEventArgs e)
        {
            #region btnImage_Click

            // Images must lie under the application's base directory, which is created if absent
            // and used as the dialog's starting folder.
            string fileName = AppDomain.CurrentDomain.BaseDirectory;

            DirectoryInfo dirInfo = new DirectoryInfo(fileName);
            if (!dirInfo.Exists) dirInfo.Create();
            OpenFileDialog open = new OpenFileDialog();
            open.InitialDirectory = fileName;
            open.ShowDialog();
            // FileName stays empty when the dialog is cancelled, so a cancel leaves the current
            // image untouched.
            if (!string.IsNullOrEmpty(open.FileName))
            {
                // Cleared before validation, so a rejected choice also removes the previously
                // shown image and its path.
                ClearImage();
                // A plain prefix test: with base "C:\App\", "C:\App\img\car.png" is accepted and
                // "D:\car.png" is rejected.
                if (open.FileName.StartsWith(fileName))
                {
                    if (File.Exists(open.FileName))
                    {
                        // The full absolute path is stored in the vehicle data and the same file
                        // is then shown in the preview.
                        _viewModel._vehicleMstData.VehicleData.ImagePath = open.FileName;
                        BitmapImage myBitmapImage = new BitmapImage(new Uri(open.FileName));
                        imgPhoto.Source = myBitmapImage;
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Image not Exists");
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Proper Image.");
                }

            }

            #endregion
        }

        private void btnClearImage_Click(object sender, RoutedEventArgs e)
        {
            #region btnClearImage_Click

            ClearImage();
            
            #endregion
        }

        public void ClearImage()
        {
            #region ClearImage

            // An empty BitmapImage blanks the preview, and the stored path becomes an empty string
            // rather than null.
            imgPhoto.Source = new BitmapImage();
              _viewModel._vehicleMstData.VehicleData.ImagePath = string.Empty;
            
            #endregion
        }

        private void comboCustomer_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.Customers, sender as ComboBox, e, _viewModel.CustomerList, LandevelEnums.MasterType.MasterForm);
        }

        private void comboMake_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.Manufacturers, sender as ComboBox, e, _viewModel.ManufacturerList, LandevelEnums.MasterType.MasterForm);
        }

        public bool SaveConfiguration()
        {
            #region SaveConfiguration

            // Passes this master's type id to MasterConfigurationHelper.ConfigurationInMaster.
            MasterConfigurationHelper mch = new MasterConfigurationHelper();
            mch.ConfigurationInMaster(masterTypeId);
             return false;
            
            #endregion
        }
        /// <summary>
        /// Switches the form to import mode: clears the controls, hides the normal grid panel,
        /// shows the tabbed grids and shows the sample-file and browse buttons.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            ClearAllControls();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
            editMode = false;
            dataGridPanel.Visibility = Visibility.Collapsed;
            tabGrid.Visibility = Visibility.Visible;
            // Grid names are set to the enum names because ImportFromExcelProcess matches
            // worksheet names against dgGeneral.Name, so an import only works after this runs.
            dgGeneral.Name = LandevelEnums.VehicleFoldersFilesTypes.General.ToString();
            // Unbinds General so no rows from an earlier import stay visible.
            dgGeneral.ItemsSource = null;
            GeneralData();
            dgVehicleInfo.Name = LandevelEnums.VehicleFoldersFilesTypes.VehicleInfo.ToString();
            spVehicleName.Visibility = Visibility.Visible;
            VehicleInfoData();
            ch.AddHeaderFieldsToBodyWhenImportingNew(wpVehicleInfo, dgVehicleInfo, null, null);

            dgCRM.Name = LandevelEnums.VehicleFoldersFilesTypes.CRM.ToString();
            spCRMName.Visibility = Visibility.Visible;
            CRMData();
            ch.AddHeaderFieldsToBodyWhenImportingNew(wpCRM, dgCRM, null, null);

            btnGSF.Visibility = Visibility.Visible;
            btnBrowse.Visibility = Visibility.Visible;
            vehiclesInfoTabItem.Focus();

        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Looks up the menu entry for the Vehicles master; if none is found, nothing further
            // happens here.
            LandevelMenuItemData _selectedItem = lh.GetLandevelMenuItemData(Convert.ToInt32(LandevelEnums.MstTypeId.Vehicles));
            if (_selectedItem != null) ch.NewMenuCallingWhenRefreshTransaction(_selectedItem);

        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            #region btnGSF_Click

            GenerateSampleFile gsf = new GenerateSampleFile();
            // The sample workbook is built from the tabs in propertiesTabControl under the given
            // title.
            gsf.GenerateMastersSampleFile(propertiesTabControl, "Vehicle Sample File");

            #endregion
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            #region btnBrowse_Click
            // The CRM tab is focused before the import and the General tab afterwards, so the
            // screen ends on the General tab.
            CRMsTabItem.Focus();
            ImportFromExcelProcess();
            GeneralsTabItem.Focus();
            #endregion
        }


        private void ImportFromExcelProcess()
        {
            try
            {
                #region ImportFromExcelProcess

                // An empty path means no file was chosen, and nothing else happens.
                string excelFilePath = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(excelFilePath))
                {
                    // Starts an Excel instance through Office interop; the finally block below
                    // closes it whether or not reading succeeds.
                    Microsoft.Office.Interop.Excel.Application excelApplication = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook workBook = null;
                    try
                    {
                    workBook = excelApplication.Workbooks.Open(excelFilePath);
                    // Each sheet is routed by name, and sheets whose names match none of the
                    // branches are skipped. A matched sheet is fetched again by that name and its
                    // UsedRange goes to the matching filler.
                    foreach (Microsoft.Office.Interop.Excel.Worksheet workSheet in workBook.Worksheets)
                    {
                        if (workSheet.Name == dgGeneral.Name.ToString())
                        {
                            Microsoft.Office.Interop.Excel.Worksheet excelWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)workBook.Sheets[dgGeneral.Name.ToString()];
                            Microsoft.Office.Interop.Excel.Range excelRange = excelWorkSheet.UsedRange;
                            FillingValuesToGeneralBody(excelRange, excelFilePath, workSheet.Name);
                        }
                        else if (workSheet.Name == "Vehicle Info")
                        {
                            Microsoft.Office.Interop.Excel.Worksheet excelWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)workBook.Sheets["Vehicle Info"];
                            Microsoft.Office.Interop.Excel.Range excelRange = excelWorkSheet.UsedRange;
                            FillingValuesToVehicleInfoBody(excelRange, excelFilePath, workSheet.Name);
                        }

                        else if (workSheet.Name == LandevelEnums.VehicleFoldersFilesTypes.CRM.ToString())
                        {
                            Microsoft.Office.Interop.Excel.Worksheet excelWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)workBook.Sheets[LandevelEnums.VehicleFoldersFilesTypes.CRM.ToString()];
                            Microsoft.Office.Interop.Excel.Range excelRange = excelWorkSheet.UsedRange;
                            FillingValuesToCRMBody(excelRange, excelFilePath, workSheet.Name);
                        }
                        else if (workSheet.Name == LandevelEnums.VehicleFoldersFilesTypes.Photo.ToString())
                        {
                            Microsoft.Office.Interop.Excel.Worksheet excelWorkSheet = (Microsoft.Office.Interop.Excel.Worksheet)workBook.Sheets[LandevelEnums.VehicleFoldersFilesTypes.Photo.ToString()];
                            Microsoft.Office.Interop.Excel.Range excelRange = excelWorkSheet.UsedRange;
                            FillingValuesToImageBody(excelRange, excelFilePath, workSheet.Name);
                        }

                    }
                    }
                    finally
                    {
                        // Closes the workbook without saving (false) and quits Excel, including
                        // when a filler throws.
                        if (workBook != null) workBook.Close(false, Missing.Value, Missing.Value);
                        if (excelApplication != null) excelApplication.Quit();
                    }
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Any failure, from opening the file to filling a grid, is reported as an
                // information message instead of propagating.
                msh.MessageBox(LandevelEnums.MessageType.Information, ex.Message);
            }
        }

        public void FillingValuesToGeneralBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            #region FillingValuesToGeneralBody
            // Existing General rows are cleared first, so an empty sheet leaves the grid empty
            // rather than showing old data.
            _viewModel._vehicleMstData.VehicleMstDataSource.Clear();
            List<VehicleMstData> dgValues = new List<VehicleMstData>();
            var array = ih.GetDataFromExcelBranchWise(fileName, range, dgGeneral, new VehicleMstData(), null, sheetName, null, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, (int)LandevelEnums.MstTypeId.Base);
            // Every element returned must be a VehicleMstData; Cast throws on any other type, and
            // the outer catch in ImportFromExcelProcess reports it.
            dgValues = array.Cast<VehicleMstData>().ToList();
            if (dgValues != null && dgValues.Count > 0)
            {
                // Only a non-empty result replaces the collection with a new instance holding the
                // imported rows.
                _viewModel._vehicleMstData.VehicleMstDataSource = new ObservableCollection<VehicleMstData>(dgValues.ToList());

            }
            // Rebinding is needed because the grid still references the old collection when a new
            // one was assigned.
            dgGeneral.ItemsSource = null;
            dgGeneral.ItemsSource = _viewModel._vehicleMstData.VehicleMstDataSource;
           
            #endregion
        }

        public void FillingValuesToVehicleInfoBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            #region FillingValuesToVehicleInfoBody
            // Same pattern as the General filler: clear the old rows, replace the collection only
            // when rows came back, then rebind dgVehicleInfo.
            _viewModel._vehicleMstData.VehicleDataSource.Clear();
            List<VehicleData> dgValues = new List<VehicleData>();
            var array = ih.GetDataFromExcelBranchWise(fileName, range, dgVehicleInfo, new VehicleData(), null, sheetName, null, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, (int)LandevelEnums.MstTypeId.Base);
            dgValues = array.Cast<VehicleData>().ToList();
            if (dgValues != null && dgValues.Count > 0)
            {
                _viewModel._vehicleMstData.VehicleDataSource = new ObservableCollection<VehicleData>(dgValues.ToList());

            }
            dgVehicleInfo.ItemsSource = null;
            dgVehicleInfo.ItemsSource = _viewModel._vehicleMstData.VehicleDataSource;
            #endregion
        }

        public void FillingValuesToCRMBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            #region FillingValuesToCRMBody
            // Same pattern for CRM rows: clear, replace only when rows were read, then rebind
            // dgCRM so it sees the new collection.
            _viewModel._vehicleMstData.CRMDataSource.Clear();
            List<CRMData> dgValues = new List<CRMData>();
            var array = ih.GetDataFromExcelBranchWise(fileName, range, dgCRM, new CRMData(), null, sheetName, null, new MstTypeGroup().PartiesGroupWithCashBankODAccounts, (int)LandevelEnums.MstTypeId.Base);
            dgValues = array.Cast<CRMData>().ToList();
            if (dgValues != null && dgValues.Count > 0)
            {
                _viewModel._vehicleMstData.CRMDataSource = new ObservableCollection<CRMData>(dgValues.ToList());

            }
            dgCRM.ItemsSource = null;
            dgCRM.ItemsSource = _viewModel._vehicleMstData.CRMDataSource;
            #endregion
        }

        public void FillingValuesToImageBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
        {
            #region FillingValuesToImageBody

            #endregion
        }

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {

            #region DeleteMenuItem_Click

            #endregion

        }

        private void DeleteColorMenuItem_Click(object sender, RoutedEventArgs e)
        {

            #region DeleteColorMenuItem_Click

            #endregion
        }

        private void DeleteMenuItem_Click_1(object sender, RoutedEventArgs e)
        {

            #region DeleteMenuItem_Click_1

            #endregion
        }

        private void DeleteTaxesMenuItem_Click(object sender, RoutedEventArgs e)
        {

            #region DeleteTaxesMenuItem_Click

            #endregion

        }

        private void dgCustomerGroup_Loaded(object sender, RoutedEventArgs e)
        {
            #region dgCustomerGroup_Loaded

            // Runs for each combo as it loads; anything that is not a ComboBox, or a row that is
            // not a VehicleMstData, is ignored.
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                comboBox.Focus();

                VehicleMstData objRow = comboBox.DataContext as VehicleMstData;

                if (objRow != null)
                {
                    List<CommonMstData> commonList = new List<CommonMstData>();
                    // Customer groups are fetched from the database again for each combo that
                    // loads, so a grid with many rows makes one call per row.
                    commonList = GetMasterGroupList(Convert.ToInt32(LandevelEnums.MstTypeId.Customers));
                    ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, objRow.CustomerGroup, commonList, commonList);
                }
            }
            #endregion
        }

        private void dgMasterGroup_Loaded(object sender, RoutedEventArgs e)
        {
            #region dgMasterGroup_Loaded

            MyAutocompleteBox myAutoCompleteBox = sender as MyAutocompleteBox;
            List<CommonMstData> commonList = new List<CommonMstData>();
            // Vehicle groups are loaded for the autocomplete box; an empty result leaves its
            // current ListBoxSource unchanged.
            commonList = GetMasterGroupList(Convert.ToInt32(LandevelEnums.MstTypeId.Vehicles));
            if (commonList != null && commonList.Count > 0)
            {
                myAutoCompleteBox.ListBoxSource = commonList;

            }

            #endregion
        }
        /// <summary>
        /// Queries the groups of one master type. The request is &lt;Mst&gt;&lt;MstData
        /// TypeId="n"/&gt;&lt;/Mst&gt;, sent with the GetMasterGroupList procedure name and the
        /// List transaction type. For a reply of &lt;R&gt;&lt;G MstId="12"
        /// Name="Cars"/&gt;&lt;/R&gt;, it returns one entry with Id 12 and Name "Cars". An empty
        /// reply yields an empty list, never null.
        /// </summary>
        public List<CommonMstData> GetMasterGroupList(int typeId)
        {
            List<CommonMstData> commonList = new List<CommonMstData>();
            XElement mstXml = new XElement(LandevelEnums.XMLFieldNames.Mst.ToString(),
                new XElement(LandevelEnums.XMLFieldNames.MstData.ToString(),
                    new XAttribute(LandevelEnums.XMLFieldNames.TypeId.ToString(), typeId)));

            string result = dch.GetResultFromDataBase(LandevelEnums.SPName.GetMasterGroupList.ToString(), mstXml,
                LandevelEnums.TransType.List.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement rootElement = XElement.Parse(result);
                foreach (var element in rootElement.Elements())
                {
                    CommonMstData commonData = new CommonMstData();
                    // Each child element must carry a numeric MstId and a Name attribute; a
                    // missing attribute throws NullReferenceException, and a non-numeric Id throws
                    // FormatException.
                    commonData.Id = (Convert.ToInt64(element.Attribute(LandevelEnums.XMLFieldNames.MstId.ToString()).Value));
                    commonData.Name =
                        element.Attribute(LandevelEnums.XMLFieldNames.Name.ToString()).Value;
                    commonList.Add(commonData);
                }
            }
            return commonList;
        }

        private void comboGroup_Loaded(object sender, RoutedEventArgs e)
        {
            #region comboGroup_Loaded

            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                comboBox.Focus();

                VehicleMstData objRow = comboBox.DataContext as VehicleMstData;

                if (objRow != null)
                {
                    List<CommonMstData> commonList = new List<CommonMstData>();
                    // Same as the customer group combo, but loads Vehicles groups and passes the
                    // row's Group as the current value.
                    commonList = GetMasterGroupList(Convert.ToInt32(LandevelEnums.MstTypeId.Vehicles));
                    ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, objRow.Group, commonList, commonList);
                }
            }
            #endregion
        }

        private void comboGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void comboCustomerGroup_Loaded(object sender, RoutedEventArgs e)
        {
            #region comboCustomerGroup_Loaded

            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                comboBox.Focus();

                VehicleMstData objRow = comboBox.DataContext as VehicleMstData;

                if (objRow != null)
                {
                    
                    List<CommonMstData> commonList = new List<CommonMstData>();
                    // Customer groups are reloaded from the database each time this combo loads,
                    // and the row's CustomerGroup is passed as the current value.
                    commonList = GetMasterGroupList(Convert.ToInt32(LandevelEnums.MstTypeId.Customers));
                    ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, objRow.CustomerGroup, commonList, commonList);

                }
            }
            #endregion
        }

        private void comboCustomerGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }
    }
}
