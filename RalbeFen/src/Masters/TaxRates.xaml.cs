/*
 * Drives a tax class master screen. The main constructor creates its helpers and loads the screen
 * configuration for the current role. When server validation is on, it fills the tax type, tree
 * and group lists. It then binds the combo boxes and master panel, wires the GST rates grid and,
 * last, applies the XML configuration, which replaces the view model combo lists. The other
 * constructor only packs the header panel and rates grid into Tag. Each ended grid edit
 * revalidates every row, marks invalid ones with an asterisk and tooltip, and appends a blank row
 * when the last row is valid.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.MastersModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using FenlaTra;
using ZendaVan;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TaxType = TalleTor.LandevelEnums.TaxType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for TaxRates.xaml
    /// </summary>
    public partial class TaxRates : UserControl, IMaster
    {
        #region Data Members
        Boolean editMode = false;
        /// <summary>
        /// Numeric value of MstTypeId.TaxClass, set in the main constructor and used to fetch this
        /// master's screen configuration.
        /// </summary>
        int masterTypeId;
        public TaxClassesViewModel _viewModel;
        ListHelper lh = new ListHelper();
        /// <summary>
        /// Every tax class tree item; it feeds the master tree view and is what GetGroupList
        /// filters, so it must be filled before the group list is built. It starts empty, so the
        /// tree loads with no items when server validation is off.
        /// </summary>
        List<ControlFactory.MstTreeViewItems.TaxClassMstTreeViewItem> mstTreeViewItemList;
        List<ControlFactory.MstTreeViewItems.TaxClassMstTreeViewItem> _treeList;
        GarlaRex.Helpers.ConfigurationHelper ch;
        GarlaRex.MSGHelper msh;
        AllMasterConfigurationHelperNew mch;
        TransCommonHelper tch;
        DataConnHelper dch;
        /// <summary>
        /// Filled by reference when the Body section of the screen configuration is applied to the
        /// rates grid.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        /// <summary>
        /// Screen configuration for this master and the login role; when null or without child
        /// elements, the whole configuration step is skipped, including the combo list
        /// reassignment.
        /// </summary>
        XElement dataXEle;
        List<long> gorupconfigList;
        /// <summary>
        /// Pairs each combo box with its item list; it is built once after the lists are prepared,
        /// so it holds the list objects present at that moment.
        /// </summary>
        Dictionary<ComboBox, IEnumerable<object>> comboBoxeslist;
        String searchText = string.Empty;
        int searchCount = 0;
        /// <summary>
        /// Number of GST rows left marked with an asterisk after the last CanAddRowForGST call; a
        /// blank trailing row is not counted.
        /// </summary>
        int gstRatesErrorCount = 0;
        int igstRatesErrorCount = 0;
        #endregion

        #region Constructor
        public TaxRates()
        {
            InitializeComponent();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            masterTypeId = Convert.ToInt32(MstTypeId.TaxClass);
            // Create new instance which is used to Transfer Data between Nodes
            _viewModel = new TaxClassesViewModel();
            mstTreeViewItemList = new List<ControlFactory.MstTreeViewItems.TaxClassMstTreeViewItem>();
            mch = new AllMasterConfigurationHelperNew();
            dch = new DataConnHelper();
            msh = new GarlaRex.MSGHelper();
            tch = new TransCommonHelper();
            userRequiredBodyDict = new Dictionary<string, string>();
            // Loaded before any binding so that ApplyingScreenConfiguration, at the end of the
            // constructor, can use it; the current login role selects the configuration.
            dataXEle = mch.GetScreenConfigurationData(masterTypeId, LoginUserSession._userRoleId);


            #region Connect Data and Bind To screen Controls
            ModeHelper _modeHelper = new ModeHelper();
            // Lists load only when server validation is on; otherwise the view model lists stay as
            // created and the tree is loaded from the empty list.
            if (_modeHelper.GetServerValidation())
            {

                ListPreparation();
            }
            // Built after ListPreparation so the dictionary holds the filled tax type and group
            // lists rather than the earlier ones.
            comboBoxeslist = GetMasterComboBoxAndRelativeLists();
            // Loading Master TreeView
            LoadingMstTreeViewByMstTreeViewItemListMechanism(masterTreeView, mstTreeViewItemList);
            // Assigning Properties DataContext
            AssigningPropertiesDataContext();
            // For Display Purpose
            GSTData();
            ApplyCreateNewMasterData();

            comboGroup.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            #endregion Connect Data and Bind To screen Controls

            // Runs after the controls are bound and the grid is wired, since it configures
            // wpMaster and dgGstRates and then reassigns the combo lists.
            ApplyingScreenConfiguration(masterTypeId);
            GotFocusForTextFields();
        }

        /// <summary>
        /// Configuration-only constructor: no view model, helpers or data are created. Tag receives
        /// a list whose first item is the list of header panels (wpMaster) and whose second is the
        /// list of body grids (dgGstRates).
        /// </summary>
        public TaxRates(Boolean forConfiguration)
        {
            InitializeComponent();
            List<object> allControlList = new List<object>();
            List<WrapPanel> headerControlsList = new List<WrapPanel>();
            lblGroup.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            headerControlsList.Add(wpMaster);
            List<DataGrid> bodyControlList = new List<DataGrid>();
            bodyControlList.Add(dgGstRates);
            allControlList.Add(headerControlsList);
            allControlList.Add(bodyControlList);
            this.Tag = allControlList;
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Method Retrieving List For Binding purpose
        /// </summary>
        public void ListPreparation()
        {
            _viewModel.TaxTypeList = GetTaxTypeList();
            // The tree items must be loaded before GetGroupList runs on the next line, because it
            // reads them.
            mstTreeViewItemList = GetMstTreeViewItemList();
            _viewModel.GroupList = GetGroupList();
        }

        /// <summary>
        /// Walks the top-level elements of the configuration: a Header element's children configure
        /// the master panel against the bound tax class data, a Body element configures the rates
        /// grid and fills userRequiredBodyDict, and elements with other names are ignored.
        /// </summary>
        private void ApplyingScreenConfiguration(Int32 masterTypeId)
        {
            if (dataXEle != null && dataXEle.HasElements)
            {
                foreach (XElement s in dataXEle.Elements())
                {
                    if (s.Name.ToString() == "Header")
                    {
                        List<XElement> attributexeles = s.Elements().ToList();
                        // Applying Master Configuration
                        mch.GetMasterConfiguration(attributexeles, _viewModel._taxClassMstData, wpMaster);
                    }
                    else if (s.Name.ToString() == "Body")
                    {
                        // Applying Master Configuration
                        mch.ApplyingMasterBodyConfiguration(dgGstRates,null, wpCustomRunBinding, s, ref userRequiredBodyDict);
                        
                    }
                }

                // Runs once after all sections are applied, and only when configuration exists.
                ReassignComboBoxItemsSource();
            }
        }

        private void ReassignComboBoxItemsSource()
        {
            // Each helper call takes the current list and returns the list to use for that combo.
            // For accounts the result is stored back into AccountList, so each account combo call
            // receives the output of the previous one.
            _viewModel.GroupList = tch.GetItemsSourceByGivenComboMstType(comboGroup, _viewModel.GroupList);
            _viewModel.TaxTypeList = tch.GetItemsSourceByGivenComboMstType(comboTaxType, _viewModel.TaxTypeList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboCustomsDutyAccountForPurchase, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboBEDAccountForPurchase, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboServiceTaxAccountForPurchase, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboEdCessAccountForPurchase, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboSHEdCessAccountForPurchase, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboVATAccountForPurchase, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboCSTAccountForPurchase, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboAddlDutyAccountForPurchase, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboCustomsDutyAccountForSales, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboBEDAccountForSales, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboServiceTaxAccountForSales, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboEdCessAccountForSales, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboSHEdCessAccountForSales, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboAddlDutyAccountForSales, _viewModel.AccountList);
            _viewModel.AccountList = tch.GetItemsSourceByGivenComboPartyMst(comboCSTAccountForSales, _viewModel.AccountList);
        }

        /// <summary>
        /// Retrieves Treeview items which are groups (GroupId = 1)
        /// </summary>
        /// <returns></returns>
        private List<MstType> GetGroupList()
        {
            List<MstType> mstTypeList = new List<MstType>();
            // Keeps only items with GroupId 1 and Inactive 0; an item with GroupId 1 and Inactive
            // 1, for example, is left out of the group combo.
            List<ControlFactory.MstTreeViewItems.TaxClassMstTreeViewItem> mstTreeList = mstTreeViewItemList.Where(x => x.TaxClassMstData.BaseData.GroupId == 1 && x.TaxClassMstData.BaseData.Inactive == 0).ToList();
            foreach (ControlFactory.MstTreeViewItems.TaxClassMstTreeViewItem item in mstTreeList)
            {
                var mstType = new MstType();
                mstType.Id = item.TaxClassMstData.BaseData.Id;
                mstType.Name = item.TaxClassMstData.BaseData.Name;
                mstTypeList.Add(mstType);
            }
            return mstTypeList;
        }
        
        private List<MstType> GetTaxTypeList()
        {
            List<MstType> mstTypeList = new List<MstType>();
            MstType mstType;

            // Enum.GetValues returns values sorted by their numeric value, so the list follows
            // that order; each entry's Id is the numeric value and its Name the description from
            // LoginUserSession.
            foreach (TaxType farsuchgrpmst in Enum.GetValues(typeof(TaxType)))
            {
                Int32 taxtypeid =Convert.ToInt32( farsuchgrpmst);
                mstType = new MstType((long)taxtypeid, LoginUserSession.GetEnumDescription(farsuchgrpmst));
                mstTypeList.Add(mstType);
            }
            return mstTypeList;
        }
        
        // Assigning Property to DataContext ListControl and other Controls
        public void AssigningPropertiesDataContext()
        {
            // For Display Purpose
            wpMaster.DataContext = _viewModel._taxClassMstData;

            // Combobox ItemSource Assigning
            TransCommonHelper AssToCombo = new TransCommonHelper();
            // Sets each combo's items source from comboBoxeslist, so that dictionary must already
            // be built, as the constructor does just before this call.
            AssToCombo.AssignItemsSourceToComboBoxes(comboBoxeslist);

        }

        /// <summary>
        /// Retrieving combo box and ItemSource List as Dictionary object
        /// </summary>
        /// <returns></returns>
        Dictionary<ComboBox, IEnumerable<object>> GetMasterComboBoxAndRelativeLists()
        {
            Dictionary<ComboBox, IEnumerable<object>> comboBoxeslist = new Dictionary<ComboBox, IEnumerable<object>>();
            // Dictionary.Add throws on a duplicate key, so each combo box may appear here only
            // once; all account combos share the same AccountList object.
            comboBoxeslist.Add(comboGroup, _viewModel.GroupList);
            comboBoxeslist.Add(comboTaxType, _viewModel.TaxTypeList);
            comboBoxeslist.Add(comboCustomsDutyAccountForPurchase, _viewModel.AccountList);
            comboBoxeslist.Add(comboBEDAccountForPurchase, _viewModel.AccountList);
            comboBoxeslist.Add(comboServiceTaxAccountForPurchase, _viewModel.AccountList);
            comboBoxeslist.Add(comboEdCessAccountForPurchase, _viewModel.AccountList);
            comboBoxeslist.Add(comboSHEdCessAccountForPurchase, _viewModel.AccountList);
            comboBoxeslist.Add(comboVATAccountForPurchase, _viewModel.AccountList);
            comboBoxeslist.Add(comboCSTAccountForPurchase, _viewModel.AccountList);
            comboBoxeslist.Add(comboAddlDutyAccountForPurchase, _viewModel.AccountList);
            comboBoxeslist.Add(comboCustomsDutyAccountForSales, _viewModel.AccountList);
            comboBoxeslist.Add(comboBEDAccountForSales, _viewModel.AccountList);
            comboBoxeslist.Add(comboServiceTaxAccountForSales, _viewModel.AccountList);
            comboBoxeslist.Add(comboEdCessAccountForSales, _viewModel.AccountList);
            comboBoxeslist.Add(comboSHEdCessAccountForSales, _viewModel.AccountList);
            comboBoxeslist.Add(comboVATAccountForSales, _viewModel.AccountList);
            comboBoxeslist.Add(comboCSTAccountForSales, _viewModel.AccountList);
            comboBoxeslist.Add(comboAddlDutyAccountForSales, _viewModel.AccountList);


            return comboBoxeslist;
        }

        private void GSTData()
        {
            // The grid edits _gstDataSource directly; the RowEditEnding handler below validates
            // those rows and appends new ones.
            dgGstRates.ItemsSource = _viewModel._gstDataSource;          
            dgGstRates.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgGstRates_RowEditEnding);
            dgGstRates.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgGstRates_LoadingRow);
        }

        #endregion
     
        #region GST and IGST rowstyle
        //Row Editing for GST Rate and IGST Rate
        private void dgGstRates_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgRatesRowEditEndingProcess(sender as DataGrid, e);
        }

        
        private void dgRatesRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            // CanAddRow returns true when the last row is invalid, so a blank row is appended,
            // with focus on its first cell, only when that row is valid. Example: a single row
            // with FromValue1 100 and GSTRate 5 ends editing, and a blank row is added. While that
            // blank row is last, the check returns true and nothing is added, so blank rows do not
            // pile up.
            if (!CanAddRow())
            {
                _viewModel._gstDataSource.Add(new TaxClassGstData());
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
            
        }
        public bool CanAddRow()
        {
            // Any tax type whose Id is not 12 goes to the IGST check.
            if (_viewModel._taxClassMstData.TaxType.Id == 12)//if tax type is GST
                return CanAddRowForGST();
            else//if tax type is IGST
                return CanAddRowForIGST();

        }
        /// <summary>
        /// Marks every row but returns only the state of the last one, because each valid row
        /// resets errCandidateFound. Rows [invalid, valid] return false while gstRatesErrorCount
        /// still counts the first row. An empty source returns false, which leads to a blank row
        /// being added.
        /// </summary>
        public bool CanAddRowForGST()
        {
            gstRatesErrorCount = 0;
            bool errCandidateFound = false;
            int index = 0;
           
            foreach (TaxClassGstData row in _viewModel._gstDataSource)
            {
                // A row is valid when FromValue1 is non-zero and at least one of GSTRate and
                // CGSTRate is non-zero; FromValue1 100 with GSTRate 0 and CGSTRate 9 passes.
                if (row.FromValue1 != 0 && (row.GSTRate != 0 || row.CGSTRate != 0))
                {//row information is correct
                    errCandidateFound = false;
                    row.ErrorLabel = "";
                    row.ToolTip = "";
                }
                else
                {
                    //row information is incorrect
                    errCandidateFound = true;

                    // find the type of error
                    if (row.FromValue1 == 0)
                    {
                        row.ErrorLabel = "*";
                        row.ToolTip = "FromValue should not be Zero";
                    }
                    else if (row.GSTRate == 0 || row.CGSTRate == 0)
                    {
                        row.ErrorLabel = "*";
                        row.ToolTip = "GST rate or CGST Rate should not be Zero";
                    }
                    else 
                    {
                        row.ErrorLabel = "*";
                        row.ToolTip = "CGST rate should not be Zero";
                    }
                }
                index += 1;

                // On the last row, row and lastrow are the same object. When its FromValue1,
                // GSTRate and CGSTRate are all zero or below, it is treated as the blank trailing
                // row and its marker is cleared, but errCandidateFound stays true.
                if (index == _viewModel._gstDataSource.Count)
                {
                    TaxClassGstData lastrow = _viewModel._gstDataSource[_viewModel._gstDataSource.Count - 1];
                    if (lastrow.FromValue1 <= 0 && lastrow.GSTRate <= 0 && lastrow.CGSTRate <= 0)
                    {
                        row.ErrorLabel = "";
                        row.ToolTip = "";
                    }
                }

                // Counted after the trailing-row check, so a cleared blank row is left out of
                // gstRatesErrorCount.
                if (row.ErrorLabel == "*")
                {
                    gstRatesErrorCount++;
                }
            }
            return errCandidateFound;
        }

        #endregion
       
    }
}
