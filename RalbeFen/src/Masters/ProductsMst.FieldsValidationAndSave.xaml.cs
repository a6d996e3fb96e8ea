using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using RalbeFen.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// The product master's fields, constructor and the members its other pieces call, as the
    /// product window (ProductCreationUC) and the account master (CustomerAccounts) do them.
    /// </summary>
    public partial class ProductsMst
    {
        #region Declarations
        private ItemMstViewModel _viewModel;
        private GarlaRex.MSGHelper msh = new GarlaRex.MSGHelper();
        private TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();
        private TalleTor.Helpers.DataConnHelper dch = new TalleTor.Helpers.DataConnHelper();
        private PrivoLia.Helpers.ModeHelper tvh = new PrivoLia.Helpers.ModeHelper();
        private AllMasterConfigurationHelperNew mch = new AllMasterConfigurationHelperNew();
        private MasterPropertiesHelper mph = new MasterPropertiesHelper();
        private List<FusilMastersTreeViewItem> productMstTreeViewItemList = new List<FusilMastersTreeViewItem>();
        private List<FusilMastersTreeViewItem> _treeList = new List<FusilMastersTreeViewItem>();
        private List<FusilMastersTreeViewItem> searchTreeViewList = new List<FusilMastersTreeViewItem>();
        private Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        private List<long> gorupconfigList;
        private XElement ConfigureDataXEle;
        private int masterTypeId = Convert.ToInt32(MstTypeId.PRODUCT);
        private int codeInstNo = 0;
        private int searchCount = 0;
        private string searchText = string.Empty;
        private bool fromSearchBtn = false;
        private int ratesErrorCount = 0;
        private int taxesErrorCount = 0;
        private int alternativeUnitsErrorCount = 0;
        private int reorderErrorCount = 0;
        private bool editMode = false;
        private bool isMaster = true;
        private string isSWR = string.Empty;
        // A non-zero value keeps the field hidden when HideMembers shows the product fields.
        private int weightForConfiguration = 0;
        private int isNonInventoryForConfiguration = 0;
        private int isSerialNoProductForConfiguration = 0;
        private int hSNForConfiguration = 0;
        private int eANForConfiguration = 0;
        #endregion

        public ProductsMst()
        {
            InitializeComponent();
            _viewModel = new ItemMstViewModel();
            ConfigureDataXEle = mch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);
            productMstTreeViewItemList = GetMstTreeViewItemList();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, true);
            DataContext = _viewModel._itemMstData;
            dgRates.ItemsSource = _viewModel._itemMstData.RatesDataSource;
            dgTaxes.ItemsSource = _viewModel._itemMstData.TaxesDataSource;
            AlternativeUnitsData();
            ReorderData();
            IngradientsData();
            AdhocCostData();
            StagesData();
            comboGroup.ItemsSource = _viewModel.GroupList;
            comboBaseUnit.ItemsSource = _viewModel.BaseUnitList;
            comboIsSerialNoProduct.ItemsSource = _viewModel.IsSerialNoProductList;
            ApplyCreateNewMasterData();
        }

        #region IMaster
        /// <summary>
        /// Opens the master's configuration; always returns false, as the account master does.
        /// </summary>
        public bool SaveConfiguration()
        {
            mch.ConfigurationInMaster(masterTypeId);
            return false;
        }

        public void Refresh()
        {
            RefreshProcess();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, false);
        }

        private void refreshMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        private void RefreshProcess()
        {
            ClearAndFocus();
            _viewModel._itemMstData.GroupData = null;
            editMode = false;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        public void ClearAllControls()
        {
            ClearAndFocus();
            _viewModel._itemMstData.GroupData = null;
            ApplyCreateNewMasterData();
            txtSearch.Text = string.Empty;
        }

        public void ClearAndFocus()
        {
            _viewModel.ClearingValues();
            comboGroup.IsEnabled = true;
            comboBaseUnit.IsEnabled = true;
            cbIsNonInventory.IsEnabled = true;
            comboIsSerialNoProduct.IsEnabled = true;
            txtName.Focus();
            ClearImage();
            ClearImage2();
            ClearImage3();
            ClearImage4();
        }

        public void ApplyCreateNewMasterData()
        {
            lblMessage.Text = isMaster ? "Create New Master" : "Create New Group";
            _viewModel._itemMstData.BaseData.GroupId = 0;
        }
        #endregion

        #region Edit
        private void editMenuItem_Click(object sender, RoutedEventArgs e)
        {
            EditMasterProcess();
        }

        private void masterTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMasterProcess();
        }
        #endregion

        #region Validation
        private bool MasterExists()
        {
            return new MstHelper().DuplicateMasterExists(_viewModel._itemMstData.BaseData.Name,
                masterTypeId, editMode, _viewModel._itemMstData.BaseData.Id);
        }

        private bool MasterAliasExists()
        {
            return new MstHelper().DuplicateMasterCodeExists(_viewModel._itemMstData.Alias,
                masterTypeId, editMode, _viewModel._itemMstData.BaseData.Id);
        }

        /// <summary>
        /// The rates, taxes, alternative units and reorder grids hold no row marked invalid.
        /// </summary>
        private bool CheckInvalidPropertiesData()
        {
            if (ratesErrorCount > 0 || taxesErrorCount > 0 || alternativeUnitsErrorCount > 0 || reorderErrorCount > 0)
            {
                msh.MessageBox(MessageType.Information, "Please correct the invalid rows.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The sales unit, when chosen, is the base unit or one of the alternative units.
        /// </summary>
        private bool ValidateSalesUnitData()
        {
            if (_viewModel._itemMstData.PreferencesData.SalesUnit.Id > 0
                && _viewModel._itemMstData.BaseUnit.Id != _viewModel._itemMstData.PreferencesData.SalesUnit.Id
                && !_viewModel._itemMstData.AlternativeUnitsDataSource.Any(x => x.AlternativeUnit.Id == _viewModel._itemMstData.PreferencesData.SalesUnit.Id))
            {
                msh.MessageBox(MessageType.Message, "Invalid SalesUnit");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The purchase unit, when chosen, is the base unit or one of the alternative units.
        /// </summary>
        private bool ValidatePurchaseUnitData()
        {
            if (_viewModel._itemMstData.PreferencesData.PurchaseUnit.Id > 0
                && _viewModel._itemMstData.BaseUnit.Id != _viewModel._itemMstData.PreferencesData.PurchaseUnit.Id
                && !_viewModel._itemMstData.AlternativeUnitsDataSource.Any(x => x.AlternativeUnit.Id == _viewModel._itemMstData.PreferencesData.PurchaseUnit.Id))
            {
                msh.MessageBox(MessageType.Message, "Invalid PurchaseUnit");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every rate row but the blank last one is in the base unit or an alternative unit.
        /// </summary>
        private bool ValidateRatesData()
        {
            var rows = _viewModel._itemMstData.RatesDataSource.Take(_viewModel._itemMstData.RatesDataSource.Count - 1);
            foreach (var rate in rows)
            {
                if (rate.Unit.Id != _viewModel._itemMstData.BaseUnit.Id
                    && !_viewModel._itemMstData.AlternativeUnitsDataSource.Any(x => x.AlternativeUnit.Id == rate.Unit.Id))
                {
                    msh.MessageBox(MessageType.Message, "Invalid Unit in Rates");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Marks the ingredient rows lacking an ingredient or a quantity; true when one does.
        /// </summary>
        public bool VerifytheProductIngradients()
        {
            bool hasError = false;
            foreach (ItemIngradientsData row in _viewModel._itemMstData.IngradientDataSource)
            {
                bool blank = (row.Ingradient == null || row.Ingradient.Id <= 0) && row.Qty == decimal.Zero && row.Percentage == decimal.Zero;
                if (!blank && (row.Ingradient == null || row.Ingradient.Id <= 0 || (row.Qty == decimal.Zero && row.Percentage == decimal.Zero)))
                {
                    hasError = true;
                    row.ErrorLabel = "*";
                    row.ToolTip = "Ingredient and Qty should not be Empty";
                }
                else
                {
                    row.ErrorLabel = string.Empty;
                    row.ToolTip = string.Empty;
                }
            }
            return hasError;
        }

        /// <summary>
        /// The code and the EAN differ and no other product holds them.
        /// </summary>
        public bool ValidationForCodeandPLU()
        {
            if (!string.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Code) && _viewModel._itemMstData.BaseData.Code == _viewModel._itemMstData.EAN)
            {
                msh.MessageBox(MessageType.Information, "Code and EAN code should not be the same.");
                return false;
            }
            XElement mst = new XElement("Mst", new XAttribute("MstId", _viewModel._itemMstData.BaseData.Id), new XAttribute("EditMode", Convert.ToInt32(editMode)));
            foreach (string barcode in new[] { _viewModel._itemMstData.BaseData.Code, _viewModel._itemMstData.EAN }.Where(x => !string.IsNullOrEmpty(x)))
            {
                mst.Add(new XElement("MstData", new XAttribute("Barcode", barcode)));
            }
            string result = dch.GetResultFromDataBase(SPName.CheckEANorCODE.ToString(), mst, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(result) && result != "0")
            {
                msh.MessageBox(MessageType.Information, "Already Code or EAN code exist.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// An empty code gets the next free product code when auto generation is on.
        /// </summary>
        private void CodeAutoGeneration()
        {
            if (LoginUserOptions.EnableAutoGenerationOfProductCode && string.IsNullOrEmpty(_viewModel._itemMstData.BaseData.Code))
            {
                codeInstNo = mph.GetProductMaxCode(masterTypeId, codeInstNo);
                while (true)
                {
                    XElement mst = new XElement("Mst", new XAttribute("MstId", _viewModel._itemMstData.BaseData.Id), new XAttribute("EditMode", Convert.ToInt32(editMode)),
                                                new XElement("MstData", new XAttribute("Barcode", codeInstNo)));
                    string result = dch.GetResultFromDataBase(SPName.CheckEANorCODEProcess.ToString(), mst, TransType.Select.ToString());
                    if (string.IsNullOrEmpty(result)) return;
                    if (result == "0" && codeInstNo.ToString() != _viewModel._itemMstData.EAN)
                    {
                        _viewModel._itemMstData.BaseData.Code = codeInstNo.ToString();
                        return;
                    }
                    codeInstNo++;
                }
            }
        }
        #endregion

        #region Save
        private int SaveProcessForTheNewlyCreatedMst()
        {
            long parentId = _viewModel._itemMstData.GroupData != null && _viewModel._itemMstData.GroupData.Id > 0 ? _viewModel._itemMstData.GroupData.Id : 0;
            _viewModel._itemMstData.BaseData.Id = new ConfigurationHelper().GetMasterId();
            _viewModel._itemMstData.BaseData.TypeId = MasterTypeId;
            _viewModel._itemMstData.BaseData.ParentId = parentId;
            XElement xele = _viewModel.PrepareProductMstDataXElement(_viewModel.EnteredPreferencesDataIsValid(), _viewModel.EnteredAttributesDataIsValid());
            string result = dch.GetResultFromDataBase(SPName.SP_PRODUCT_CREATION.ToString(), xele, TransType.SaveProductmst.ToString());
            long id;
            if (long.TryParse(result, out id) && id > 0)
            {
                msh.MessageBox(MessageType.Message, isMaster ? "Product Created Successfully." : "Group Created Successfully.");
                ReloadTree();
                return 1;
            }
            txtName.Focus();
            return 0;
        }

        private int UpdateProcessForTheEditedMst()
        {
            if (_viewModel._itemMstData.BaseData.GroupId != 1 && _viewModel._itemMstData.GroupData != null)
            {
                _viewModel._itemMstData.BaseData.ParentId = _viewModel._itemMstData.GroupData.Id;
            }
            XElement xele = _viewModel.PrepareProductMstDataXElement(_viewModel.EnteredPreferencesDataIsValid(), _viewModel.EnteredAttributesDataIsValid());
            string errorMessage = dch.GetResultFromDataBase(SPName.ProductMstProc.ToString(), xele, TransType.Update.ToString());
            if (string.IsNullOrEmpty(errorMessage))
            {
                msh.MessageBox(MessageType.Information, "Master Updated Successfully.");
                _viewModel._itemMstData.BaseData.Id = 0;
                ReloadTree();
                return 1;
            }
            txtName.Focus();
            return 0;
        }

        private void ReloadTree()
        {
            RefreshProcess();
            productMstTreeViewItemList = GetMstTreeViewItemList();
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, false);
        }
        #endregion

        #region Images and grids
        public void ClearImage2()
        {
            imgPhoto2.Source = new System.Windows.Media.Imaging.BitmapImage();
            _viewModel._itemMstData.ImagePath2 = string.Empty;
        }

        public void ClearImage3()
        {
            imgPhoto3.Source = new System.Windows.Media.Imaging.BitmapImage();
            _viewModel._itemMstData.ImagePath3 = string.Empty;
        }

        public void ClearImage4()
        {
            imgPhoto4.Source = new System.Windows.Media.Imaging.BitmapImage();
            _viewModel._itemMstData.ImagePath4 = string.Empty;
        }

        private void DeleteStagesDataGridRowData()
        {
            ItemStagesData row = dgStages.CurrentCell.Item as ItemStagesData;
            if (row != null && msh.MessageBox(MessageType.Confirmation, "Are you sure, want to delete the Row?", "Yes", "No"))
            {
                _viewModel._itemMstData.StagesDataSource.Remove(row);
                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgStages, _viewModel._itemMstData.StagesDataSource.Count);
            }
            dgStages.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgStages.Focus();
        }

        private void dgIngradients_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgIngradients_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgIngradients.SelectionUnit == DataGridSelectionUnit.FullRow) DeleteIngradientsDataGridRowData();
            }
            else
            {
                DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgIngradients, e);
                dgIngradients.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            }
        }

        private void dgIngradients_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            var rows = _viewModel._itemMstData.IngradientDataSource;
            // One blank entry row stays at the end.
            if (!VerifytheProductIngradients() && (rows.Count == 0 || (rows[rows.Count - 1].Ingradient != null && rows[rows.Count - 1].Ingradient.Id > 0)))
            {
                _viewModel._itemMstData.IngradientDataSource.Add(new ItemIngradientsData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }

        private void dgAdhocCost_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgAdhocCost_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgAdhocCost, e);
        }

        private void dgAdhocCost_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            var rows = _viewModel._itemMstData.AdhocCostDataSource;
            if (rows.Count == 0 || (rows[rows.Count - 1].Component != null && rows[rows.Count - 1].Component.Id > 0))
            {
                rows.Add(new ItemAdhocCostData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(sender as DataGrid, e);
            }
        }
        #endregion
    }
}
