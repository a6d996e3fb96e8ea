/*
 * Runs a WPF screen for entering purchase enquiries. The screen has a header of master selections,
 * a grid of product rows and a footer summary, all bound to a ProductionPurchaseViewModel that the
 * full constructor creates. The host drives the screen through the ITransaction members: save,
 * edit, print, reprint, delete, manual voucher and configuration. Each of these talks to the
 * ProductionMaster stored procedure through DataConnHelper, sending XML request elements built
 * here and parsing the XML or number strings it returns. Fields shared between calls carry the
 * voucher series and number, the edit state and the edited voucher. DoEditMechanism must therefore
 * run before a save becomes an update instead of an insert, and a successful save clears the
 * screen and leaves edit mode.
 */
using PrivoLia;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Production
{
    /// <summary>
    /// Interaction logic for ProductionPurchaseEnquiryUC.xaml
    /// </summary>
    public partial class ProductionPurchaseEnquiryUC : UserControl, ITransaction
    {
        #region Initializations

        /// <summary>
        /// Menu item data given by the host. It supplies the menu item id, lock days and last
        /// voucher series and number for display. SaveMechanism writes a newly saved voucher back
        /// into it, so SetColorToTheLastVoucherNo shows that voucher afterwards.
        /// </summary>
        private FusilMenuItemData _fmData;
        /// <summary>
        /// Read only when the view model is constructed, so the view model always starts with trans
        /// id 0. The real trans id for a save is set on _viewModel._transId in SaveMechanism.
        /// </summary>
        int _transId = 0;
        /// <summary>
        /// Owns the header, body and footer data that the grids and panels bind to. It is null on
        /// an instance made with the configuration constructor.
        /// </summary>
        public ProductionPurchaseViewModel _viewModel;
        int _menuItemId;
        /// <summary>
        /// True after DoEditMechanism has loaded an existing voucher. It makes SaveTransaction and
        /// PrintTransaction update instead of insert, drops the options element from
        /// GetXElementForSave, and stops ClearingAccountsBodyValues from moving focus into the
        /// grid.
        /// </summary>
        bool editMode = false;
        /// <summary>
        /// Voucher series for the current save or print. GetXElementForSave and ManuVoucherProcess
        /// compute it, or it is copied from the edited or reprinted voucher. PrintMechanism stamps
        /// it on the printed header.
        /// </summary>
        string _voucherSeries;
        /// <summary>
        /// Voucher number that PrintMechanism prints. It is set by parsing the insert result, by
        /// UpdateMechanism in print mode, by ReprintTransaction and by the manual voucher dialog.
        /// ManuVoucherProcess resets it to 0 when it finishes.
        /// </summary>
        int voucherNo;
        /// <summary>
        /// Number of the voucher loaded for editing. UpdateMechanism uses it for the edit insertion
        /// call and the success message, and GetXElementForSave passes it into the options element.
        /// </summary>
        int editedVoucherNo;
        /// <summary>
        /// Series of the voucher loaded for editing, taken as the first space-separated token of
        /// the loaded voucher text in DoEditMechanism.
        /// </summary>
        string editedVoucherSeries;
        string text = string.Empty;
        /// <summary>
        /// Set true only at the end of the full constructor. The grid combo Loaded and
        /// SelectionChanged handlers do nothing while it is false, so an instance built for
        /// configuration never loads master lists.
        /// </summary>
        bool constructorOpen = false;
        /// <summary>
        /// When true, DoEditMechanism shows a period lock message instead of filling the screen,
        /// and drops edit mode again.
        /// </summary>
        bool periodLock = false;
        /// <summary>
        /// Chooses the wording of the period lock message in DoEditMechanism: delete when true,
        /// edit when false.
        /// </summary>
        bool deleteClick = false;
        /// <summary>
        /// Filled by reference in ApplyingAdvancedBodyConfiguration during construction, then
        /// passed to the body validation in ValidTransaction. Configuration must therefore run
        /// before any save.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        ConfigurationHelper ch;
        ListHelper lh;
        /// <summary>
        /// Used to read the edited voucher's "series number" text out of a SelectDetails result in
        /// both the edit and reprint paths.
        /// </summary>
        TrailVersionHelper tvh;        
        DataConnHelper dch;
        /// <summary>
        /// Shows the voucher text on screen. Its second argument is 0 for the last saved voucher
        /// and 1 for a voucher loaded for editing.
        /// </summary>
        VoucherSeriesNoDisplayHelper vsnd;
        MSGHelper msh;
        #endregion

        #region Constructors

        /// <summary>
        /// Full constructor used for the live screen. The order matters: the helpers and view model
        /// must exist before the bindings, combo type ids are set before screen configuration runs,
        /// and the enquiry number list is fetched before the enquiry combo gets it as its source.
        /// </summary>
        public ProductionPurchaseEnquiryUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            msh = new MSGHelper();
            // Created before the DataContext and ItemsSource assignments below, because those bind
            // directly to the view model's header object and body and footer collections.
            _viewModel = new ProductionPurchaseViewModel(_menuItemId, _transId);
            userRequiredBodyDict = new Dictionary<string, string>();
            constructorOpen = true;
            // The header panel binds to the same header object that validation, save and clearing
            // work on through the view model.
            wpHeader.DataContext = _viewModel._headerData;          
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            //Summary is for footer
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            // Numbers each row header as it loads. The second handler adds a fresh entry row after
            // an edit once every row holds a product and a quantity.
            dgBody.LoadingRow += dgBody_LoadingRow;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            // Queries the enquiry numbers for this menu item once. Numbers added later are not
            // seen until the screen is rebuilt.
            _viewModel.EnquiryNosList = GetEnquiryNoList();
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            // Reads the header and body layout stored for this menu item and the logged-in user's
            // role. It runs after the combo type ids are set and before the combos get their
            // lists.
            ApplyingScreenConfiguration();
            comboEnquiryNo.ItemsSource = _viewModel.EnquiryNosList;
            AssignComboBoxesItemsSource();
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            //Voucher Series no
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo.ToString();

            // The voucher display call is deferred until the control raises Loaded instead of
            // running inside the constructor.
            this.Loaded += ProductionPurchaseEnquiryUC_Loaded;
        }

        private void ProductionPurchaseEnquiryUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Flag 0 marks this as the last saved voucher, not one loaded for editing.
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Constructor for the configuration screen. It creates no view model, helpers or bindings
        /// and only tags the labels, so members that use _viewModel or the helpers would meet null
        /// fields on such an instance.
        /// </summary>
        public ProductionPurchaseEnquiryUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        /// <summary>
        /// Tags each header label with the master type its field represents, for use by the
        /// configuration screen. Branch uses the plain Branch type here, while the live branch
        /// combo uses BranchHierarchyList.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            //Being used in configuration so it has to be different
            lblBranch.TypeId = (int)MstTypeId.Branch;
            lblTaxClass.TypeId = (int)MstTypeId.TaxClass;
            lblPriceList.TypeId = (int)MstTypeId.PurchasePriceList;
            lblVoucherType.TypeId = (int)MstTypeId.VoucherTypeListForPurchaseEnquiry;
            lblExecutive.TypeId = (int)MstTypeId.Executive;
            lblAgent.TypeId = (int)MstTypeId.Agent;
            lblTransporter.TypeId = (int)MstTypeId.Transporter;
            lblCurrency.TypeId = (int)MstTypeId.Currency;
            lblPartyAccount.TypeId = (int)MstTypeId.PartyAccount;
        }

        /// <summary>
        /// Tags each header combo box with the master type id that the combo control uses for its
        /// master lists and windows. It must run before ApplyingScreenConfiguration in the
        /// constructor.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = (int)MstTypeId.BranchHierarchyList;
            comboCurrency.TypeId = (int)MstTypeId.Currency;
            comboPartyAccount.TypeId = (int)MstTypeId.PartyAccount;
            comboTaxClass.TypeId = (int)MstTypeId.TaxClass;
            comboPriceList.TypeId = (int)MstTypeId.PurchasePriceList;
            comboVoucherType.TypeId = (int)MstTypeId.VoucherTypeListForPurchaseEnquiry;
            comboExecutive.TypeId = (int)MstTypeId.Executive;
            comboAgent.TypeId = (int)MstTypeId.Agent;
            comboTransporter.TypeId = (int)MstTypeId.Transporter;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Fills the body from the selected enquiry number in two queries. The first maps the
        /// enquiry number to a TransId, and the second fetches that transaction's products by
        /// TransId and hands them to the view model. Last purchase prices are then refreshed for
        /// every row. Nothing happens when no enquiry number is selected.
        /// </summary>
        private void GetEnquiryNoData()
        {
            if(!string.IsNullOrEmpty(_viewModel._headerData.EnquiryNo))
            {
                XElement dbXEle = new XElement(XName.Get("Mst"),
                                              new XElement(XName.Get("MstData"),
                                              new XAttribute(XName.Get("EnquiryNo"), _viewModel._headerData.EnquiryNo
                                              ))
                                              );
                String rs = dch.GetResultFromDataBase(SPName.ProductionMaster.ToString(), dbXEle, TransType.SelectEnquiryIdTransId.ToString());
                if (!string.IsNullOrEmpty(rs))
                {
                    // Starts at 0 and keeps the TransId of the last returned element. If several
                    // rows come back only the last counts, and if none do, the product query runs
                    // with TransId 0.
                    long transId = 0;
                    XElement xEle = XElement.Parse(rs);
                    // A result element without a TransId attribute makes .Value throw a
                    // NullReferenceException.
                    foreach (XElement xele in xEle.Elements())
                    {
                        transId = Convert.ToInt64(xele.Attribute(XName.Get("TransId")).Value);
                    }
                    XElement dbXEle2 = new XElement(XName.Get("Mst"),
                                                   new XElement(XName.Get("MstData"),
                                                   new XAttribute(XName.Get("TransId"), transId
                                                   ))
                                                   );
                    String rs2 = dch.GetResultFromDataBase(SPName.ProductionMaster.ToString(), dbXEle2, TransType.SelectEnquiryProductsByTransId.ToString());
                    if (!string.IsNullOrEmpty(rs2))
                    {
                        XElement xEle2 = XElement.Parse(rs2);
                        // The view model builds the body rows from the enquiry products, marked as
                        // pending of type Enquiry.
                        _viewModel.BodyFillingValuesForEnquriyAndQuotation(xEle2, PendingType.Enquiry, true, true);
                    }
                }

                // Runs even when both queries returned nothing, refreshing prices for the rows
                // already in the grid. Every row must have a non-null Product, because its Id is
                // read.
                foreach (ProductioPurchaseBodyData pbdgrid in _viewModel._bodyDataSource)
                {
                    pbdgrid.LastPurchasePrice = ch.GetLastPurchasePriceFilling(pbdgrid.Product.Id);
                }

            }
        }

        /// <summary>
        /// Builds one body row per child element from its ProductId and Qty attributes, matching
        /// the product by id in the view model's product list. An id with no match leaves the row's
        /// default product. A blank entry row is appended after all rows.
        /// </summary>
        private void ProductBodyFilling(XElement dataXEle)
        {
            foreach (XElement xele in dataXEle.Elements())
            {
                ProductioPurchaseBodyData pbd = new ProductioPurchaseBodyData(_viewModel);
                // Convert.ToInt64 throws on a non-numeric ProductId, and a missing attribute makes
                // .Value throw before that.
                List<CommonMstData> productDataList = _viewModel.ProductList.Where(x => x.Id.Equals(Convert.ToInt64(xele.Attribute(XName.Get("ProductId")).Value))).ToList();
                if(productDataList != null && productDataList.Count > 0)
                {
                    pbd.Product = productDataList[0];
                }


                // The quantity is parsed with Convert.ToDecimal, so it follows the current
                // culture's number format.
                pbd.Qty = Convert.ToDecimal(xele.Attribute(XName.Get("Qty")).Value);
                _viewModel._bodyDataSource.Add(pbd);
            }
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
        }




        /// <summary>
        /// Requests the enquiry numbers for this menu item and returns them in result order. An
        /// empty or missing result gives an empty list, leaving the enquiry combo with no items.
        /// </summary>
        private List<string> GetEnquiryNoList()
        {
            List<string> enquiryNoList = new List<string>();
            XElement dbXEle = new XElement(XName.Get("EnquiryNo"),
                                          new XElement(XName.Get("EnquryNoData"),
                                          new XAttribute(XName.Get("MenuItemId"), _fmData.MenuItemId
                                          ))
                                          );
            String rs = dch.GetResultFromDataBase(SPName.ProductionMaster.ToString(), dbXEle, TransType.SelectEnquiryNos.ToString());
            if (!string.IsNullOrEmpty(rs))
            {
                XElement xEle = XElement.Parse(rs);
                foreach (XElement xele in xEle.Elements())
                {
                    ProductionPurchaseHeaderData ppd = new ProductionPurchaseHeaderData(_viewModel);
                    ppd.EnquiryNo = xele.Attribute(XName.Get("EnquiryNo")).Value;                    
                    enquiryNoList.Add(xele.Attribute(XName.Get("EnquiryNo")).Value);
                }
            }

            return enquiryNoList;
        }

        /// <summary>
        /// Points every header combo at its master list. Branches are loaded as the top 50 from the
        /// database. The party list depends on a login option and the header branch. The other
        /// lists are used as the view model already holds them.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            //MstTypeId-Branch Common
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.BranchHierarchyList, MasterType.TransWithPopUp);
            
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;

            // With ShowOnlySuppliersInPurchase set, the party combo offers supplier accounts plus
            // cash, bank and OD accounts; otherwise it offers all party accounts with those. The
            // branch is the header branch at construction time, and the combo's key handlers later
            // pass the current branch.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.TrailBalance, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.TrailBalance, _viewModel._headerData.Branch);

            comboPartyAccount.ItemsSource = _viewModel.PartyList;

            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Adds a new entry row only when CanAddNewRow passes, then moves focus to the first cell
        /// of that new row, so the user keeps typing down the grid.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            ProductioPurchaseBodyData pbd = e.Row.DataContext as ProductioPurchaseBodyData;
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Returns false as soon as any row has a product id below 1 or a zero quantity. For
        /// example, rows (product 5, qty 2) and (product 0, qty 0) return false, so a half-filled
        /// last row blocks another blank row. An empty body returns true. Every row's Product must
        /// be non-null.
        /// </summary>
        private bool CanAddNewRow()
        {
            foreach (ProductioPurchaseBodyData pbgrid in _viewModel._bodyDataSource)
                if (pbgrid.Product.Id < 1 || pbgrid.Qty == 0)
                    return false;
            return true;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion Methods

        #region Transaction Implemented members

        public int TransID{ get; set; }

        public string TransName{ get; set; }

        /// <summary>
        /// Fetches the pending id for the header branch, then inserts or updates depending on
        /// editMode. The result is 1 for success and 0 for failure, converted from a bool. On
        /// success the screen is cleared and the trans id and edit mode are reset, so the next save
        /// is a fresh insert.
        /// </summary>
        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int savedVal = 0;
            if (!editMode)
            {
                savedVal = TransSaveProcess();
            }
            else
            {
                savedVal = TransUpdateProcess(false);
            }

            if (savedVal > 0)
            {
                ClearingTheTransactionValues();
                _viewModel._transId = 0;
                editMode = false;
            }
            
            return savedVal;            
        }

        /// <summary>
        /// Wraps UpdateMechanism. On success it restores the last saved voucher on the display and
        /// asks the host to refresh the screen.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            int savedVal = 0;
            savedVal = Convert.ToInt32(UpdateMechanism(printMode));
            if (savedVal > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return savedVal;            
        }

        /// <summary>
        /// Updates the voucher loaded by DoEditMechanism. The edit insertion call runs after
        /// validation passes and before the update request is sent. In print mode the edited series
        /// and number are copied into the fields that PrintMechanism prints, so the reprinted
        /// document carries the original voucher number.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool saveToDB = false;

            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.ProductionMaster.ToString());

                XElement saveTransData = GetXElementForSave();
                string rs = dch.GetResultFromDataBase(SPName.ProductionMaster.ToString(), saveTransData, TransType.UpdateGeneral.ToString());
                // An update counts as successful only when the procedure returns an empty string.
                // The insert path instead expects a number.
                if (string.IsNullOrEmpty(rs))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    saveToDB = true;
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.Info, "Transaction '" + editedVoucherSeries + " " + editedVoucherNo.ToString() + "' updated successfully.");
                }
            }
            return saveToDB;            
        }

        /// <summary>
        /// Applies the stored layout for this menu item and role. A "Header" element sets the
        /// header fields, the top voucher fields and the header height. A "Body" element sets the
        /// grid, the footer and the required body columns. Elements with other names are ignored.
        /// With no configuration, defaults are applied from an empty list and a null body element.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement advScrBindXEle = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (advScrBindXEle != null && advScrBindXEle.HasElements)
            {
                foreach (XElement configXEle in advScrBindXEle.Elements())
                {
                    if (configXEle.Name.ToString() == "Header")
                    {
                        List<XElement> txEleList = configXEle.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(txEleList, _viewModel._headerData, wpHeader);
                        ch.GetTopFieldsConfiguraion(txEleList, wpVoucherDisplay);
                        // Counts the visible header fields to size the panel. The foreach casts
                        // each child to StackPanel, so every child of wpHeader must be a
                        // StackPanel or an InvalidCastException is thrown.
                        int visibleColumnCount = 0;
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == Visibility.Visible)
                                visibleColumnCount++;
                        }

                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                    }
                    else if (configXEle.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, configXEle, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }

        }

        /// <summary>
        /// Picks the header panel height from the number of visible fields. The ranges do not
        /// overlap, so at most one assignment applies. For example, 18 visible fields fall in 17 to
        /// 20 and give 180. Fewer than 13 give 120. Twenty-nine or more match no range and leave
        /// MaxHeight unchanged.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 24 && visibleColumnCount < 29)
                wpHeader.MaxHeight = 240;
            if (visibleColumnCount > 20 && visibleColumnCount < 25)
                wpHeader.MaxHeight = 210;
            if (visibleColumnCount > 16 && visibleColumnCount < 21)
                wpHeader.MaxHeight = 180;
            if (visibleColumnCount > 12 && visibleColumnCount < 17)
                wpHeader.MaxHeight = 150;
            if (visibleColumnCount < 13)
                wpHeader.MaxHeight = 120;
        }

        /// <summary>
        /// Shows the last saved voucher again after an edit or a leaving of edit mode, reading it
        /// from _fmData, which SaveMechanism keeps current.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo.ToString(); 
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo,0);
        }

        /// <summary>
        /// Clears the body before the header. The body step reads editMode to decide whether to
        /// focus the grid.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            ClearingHeaderValues();
        }

        private void ClearingHeaderValues()
        {
            _viewModel.ClearingTextFields();
        }

        private void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            // Reassigned so the grid shows whatever body collection the view model holds after
            // clearing.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>
        /// Converts SaveMechanism's bool into the 1 or 0 result that SaveTransaction returns.
        /// </summary>
        private int TransSaveProcess()
        {
            int savedVal = 0;
            savedVal = Convert.ToInt32(SaveMechanism());
            return savedVal;
        }

        /// <summary>
        /// Inserts a new voucher after validation. The trans id is the current branch and user
        /// trans id plus one, set before the XML is built so it goes into the options element.
        /// TryParse writes the returned number into voucherNo, or 0 on failure. For example, "15"
        /// shows series "15", makes that the last voucher and returns true. A non-numeric result
        /// shows a warning and returns false. A number of 0 or less returns true with no message.
        /// </summary>
        private bool SaveMechanism()
        {
            bool saveToDB = false;

            if (ValidTransaction())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                XElement saveTransData = GetXElementForSave();
                

                string rs = dch.GetResultFromDataBase(SPName.ProductionMaster.ToString(), saveTransData, TransType.InsertGeneral.ToString());
                saveToDB = int.TryParse(rs, out voucherNo);
                if (saveToDB && voucherNo > 0)
                {
                    msh.MessageBox(MessageType.Info, "Transaction saved successfully with VoucherNo " + this._voucherSeries + " " + voucherNo.ToString());
                    _viewModel._headerData.LastVNo = this._voucherSeries + " " + voucherNo.ToString();
                    this.vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = this._voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else if (!saveToDB)
                {
                    msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                }
            }

            return saveToDB;            
        }


        /// <summary>
        /// Builds the "Trans" request for insert and update. It first recomputes _voucherSeries, so
        /// the options element and later messages and prints use the fresh series. The root holds
        /// the options element (new vouchers only), then the header, the body and the pending data.
        /// The pending data element depends on whether an enquiry number is selected.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement mainXele = new XElement(XName.Get("Trans"));
            XElement dataXEle = new XElement(XName.Get("Data"));

            // The current _voucherSeries and the ManualVoucher flag are passed in, so a series
            // chosen in the manual voucher dialog can feed into the result.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                                   _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                                   _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                                   string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // Built on every call, but added to the request only when not in edit mode.
            XElement optionsXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, 
                _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerXEle = _viewModel.GetHeaderDataXElement();
            XElement bodyXEle = _viewModel.GetProductsDataXElementRowWiseForPurchaseEnquiry();


            if (string.IsNullOrEmpty(_viewModel._headerData.EnquiryNo))
            {
                dataXEle = _viewModel.GetPendingDataXElementForPurchaseEnquiryNoIsEmpty();
            }
            else
            {
                dataXEle = _viewModel.GetPendingDataXElementForPurchaseEnquiry();
            }

            if (editMode)
                mainXele.Add(headerXEle,bodyXEle,dataXEle);
            else
            mainXele.Add(optionsXEle, headerXEle, bodyXEle, dataXEle);



            return mainXele;
        }

        /// <summary>
        /// Asks for a voucher series and number to edit. On OK with both filled, the voucher is
        /// loaded only if the helper accepts it for this menu item; otherwise a message says it
        /// cannot be edited. A missing number or series reopens the dialog. Cancel leaves the
        /// screen unchanged.
        /// </summary>
        public void EditTransaction()
        {
            NewEditTransactionWindow NEW = new NewEditTransactionWindow(_fmData);
            NEW.txtVoucherNo.Focus();
            NEW.cwin.ShowDialog();
            if (NEW.cwin.OKClicked)
            {
                if (NEW.VoucherNo > 0 && !string.IsNullOrEmpty(NEW.VoucherSeries))
                {

                    string editVoucherSeries = NEW.VoucherSeries;
                    int editVoucherNo = NEW.VoucherNo;
                    if (ch.GivenIdIsValid(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                    {
                        DoEditMechanism(editVoucherSeries, editVoucherNo);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Info, "Transaction '" + editVoucherSeries + " " + editVoucherNo.ToString() + "' can not be edited");
                    }
                }
                else
                {
                    EditTransaction();
                }
            }

        }

        /// <summary>
        /// Loads an existing voucher for editing from a SelectDetails query. The screen is cleared
        /// and editMode set before the view model fills in the voucher, and the branch combo is
        /// disabled. The edited number and the series become the target of the next update. An
        /// empty result shows a message and reopens the edit dialog. Any exception is rethrown to
        /// the caller.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                XElement dbXEle = new XElement(XName.Get("Voucher"),
                                              new XElement(XName.Get("VoucherData"),
                                              new XAttribute(XName.Get("MenuItemId"), _fmData.MenuItemId),
                                              new XAttribute(XName.Get("VS"), voucherSeries_Edit),
                                              new XAttribute(XName.Get("VN"), voucherNo_Edit)));

                string rs = string.Empty;
                rs = dch.GetResultFromDataBase(SPName.ProductionMaster.ToString(), dbXEle, TransType.SelectDetails.ToString());
                if (!string.IsNullOrEmpty(rs))
                {
                    ClearingTheTransactionValues();
                    XElement xEle = XElement.Parse(rs);
                    // Set before the fill because the view model receives editMode. The period
                    // lock branch and the empty-result branch set it back to false.
                    editMode = true;
                    if (!periodLock)
                    {
                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEle, true, editMode);
                        comboBranch.IsEnabled = false;
                        editedVoucherNo = voucherNo_Edit;
                        string editedVS = tvh.GetEditedVoucherVS(xEle);
                        _viewModel._headerData.LastVNo = editedVS;
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                        // Only the first space-separated token is kept as the series. For example,
                        // "PE 12" gives "PE".
                        string[] vnum = editedVS.Split(' ');
                        editedVoucherSeries = vnum[0];

                        foreach (ProductioPurchaseBodyData pbdgrid in _viewModel._bodyDataSource)
                        {
                            pbdgrid.LastPurchasePrice = ch.GetLastPurchasePriceFilling(pbdgrid.Product.Id);
                        }
                    }
                    else
                    {
                        if (deleteClick)
                        {
                            msh.MessageBox(MessageType.Info, "Period Lock applied you cannot Delete this Transaction.");
                            editMode = false;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Info, "Period Lock applied you cannot Edit this Transaction.");
                            editMode = false;
                        }

                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Please enter valid Voucher No.");
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens the print designer for this menu item with empty header and body objects and a
        /// summary tied to the view model.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.NewPrint.ToString());
            npdh.PrintDesignProcess(new ProductionPurchaseHeaderData(), new ProductioPurchaseBodyData(), new ProductionPurchaseSummaryData(_viewModel), PrintMode.NewPrint.ToString());
        }

        /// <summary>
        /// Saves or updates first and prints only when that succeeds. The edit path passes
        /// printMode true, so the printed voucher is the edited one, and it leaves edit mode before
        /// printing. Returns whether printing succeeded, and false if the save failed.
        /// </summary>
        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool savedVal = false;
            if (!editMode)
            {
                int saveVal = TransSaveProcess();
                if (Convert.ToBoolean(saveVal))
                {
                    savedVal = PrintMechanism();
                }
            }
            else
            {
                int editVal = TransUpdateProcess(true);
                if (Convert.ToBoolean(editVal))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    savedVal = PrintMechanism();
                }
            }
            return savedVal;            
        }

        /// <summary>
        /// Stamps the voucher series and number on the header. For example, "PE" and 15 give "PE
        /// 15". It then removes the last body row, the blank entry row, before printing. The body
        /// must hold at least one row or RemoveAt(-1) throws. On success the screen is cleared and
        /// the footer recalculated. On failure the removed row is not added back.
        /// </summary>
        private bool PrintMechanism()
        {
            bool savedVal = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = _viewModel._headerData.VoucherSeries + " " + _viewModel._headerData.VoucherNo.ToString();
            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            savedVal = nph.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true);
            if (savedVal)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
            }

            return savedVal;
        }

        /// <summary>
        /// Asks for a voucher to reprint. On OK with both values filled, the number is stored in
        /// voucherNo for PrintMechanism, the voucher is printed and the host refreshes the screen.
        /// Missing values reopen the dialog. It returns true in every case.
        /// </summary>
        public bool ReprintTransaction()
        {

            ReprintWindow NEW = new ReprintWindow(_fmData.MenuItemId);
            NEW.txtVoucherSeries.Focus();
            NEW.cwin.ShowDialog();
            if (NEW.cwin.OKClicked)
            {
                if (NEW.VoucherNo > 0 && !string.IsNullOrEmpty(NEW.VoucherSeries))
                {

                    string voucherSeries_Reprint = NEW.VoucherSeries;
                    int voucherNo_Reprint = NEW.VoucherNo;
                    voucherNo = voucherNo_Reprint;
                    DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                    RefreshTransaction();
                }
                else
                {
                    ReprintTransaction();
                }
            }
            return true;
        }

        /// <summary>
        /// Loads a saved voucher in the same way as the edit path, but does not enter edit mode,
        /// then prints it. Its series becomes _voucherSeries. The final row left by the fill is
        /// replaced with a new empty row, which PrintMechanism then removes, so the rows before it
        /// are printed. An empty result shows a message and reopens the reprint dialog, then
        /// returns false.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {

            try
            {
                XElement dbXEle = new XElement(XName.Get("Voucher"),
                                              new XElement(XName.Get("VoucherData"),
                                              new XAttribute(XName.Get("MenuItemId"), _fmData.MenuItemId),
                                              new XAttribute(XName.Get("VS"), voucherSeries_Reprint),
                                              new XAttribute(XName.Get("VN"), voucherNo_Reprint)));

                string rs = string.Empty;
                rs = dch.GetResultFromDataBase(SPName.ProductionMaster.ToString(), dbXEle, TransType.SelectDetails.ToString());
                if (!string.IsNullOrEmpty(rs))
                {
                    ClearingTheTransactionValues();
                    XElement xEle = XElement.Parse(rs);
                    string editedVS = tvh.GetEditedVoucherVS(xEle);
                    string[] vnum = editedVS.Split(' ');
                    _voucherSeries = vnum[0];
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xEle, true, true);

                    foreach (ProductioPurchaseBodyData pbdgrid in _viewModel._bodyDataSource)
                    {
                        pbdgrid.LastPurchasePrice = ch.GetLastPurchasePriceFilling(pbdgrid.Product.Id);
                    }
                    _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                    _viewModel._bodyDataSource.Add(new ProductioPurchaseBodyData(_viewModel));

                    return PrintMechanism();
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
            return false;
        }

        /// <summary>
        /// Opens the configuration for this menu item. When there is no base menu item, an extra
        /// argument of 1 is passed to the helper.
        /// </summary>
        public bool ConfigureTransaction()
        {
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, this);
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, this, 1);
            }
            return true;
        }

        /// <summary>
        /// Checks the header with both the database rules and the view model rules, and both always
        /// run. Body checks run only when the header passes. Each failing stage shows one message
        /// naming header or body, and only full success returns true.
        /// </summary>
        public bool ValidTransaction()
        {
            //Doing Header Transaction Validation from database
            bool condi1 = ch.DoUserRequiredHeaderValidation(wpHeader);
            //Doing the Transaction Validation from View Model.
            bool condi2 = _viewModel.DoHeaderTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation();
            if (condi2 && condi1)
            {
                //Doing Body Transaction Validation from database
                bool condi3 = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                bool condi4 = _viewModel.DoBodyTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation();
                if (condi4 && condi3)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Info, "Please enter the required fields in Body.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Info, "Please enter the required fields in Header.");
            }
            return false;
        }

        /// <summary>
        /// Asks the host helper to reload this menu's screen, which is how the screen resets after
        /// an update, reprint or delete.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            // Delegates clearing to the host helper for this menu item.
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Always returns 1, whatever the outcome of the delete dialog.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        /// <summary>
        /// Asks for a voucher to delete, defaulting to the header date. A helper result of 3
        /// reopens the dialog, and any other result refreshes the screen. Missing values also
        /// reopen the dialog, and Cancel ends without changes.
        /// </summary>
        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow NDTW = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            NDTW.txtVoucherNo.Focus();
            NDTW.cwin.ShowDialog();
            if (NDTW.cwin.OKClicked)
            {
                if (NDTW.VoucherNo > 0 && !string.IsNullOrEmpty(NDTW.VoucherSeries))
                {

                    int val = ch.TransactionsDeletionProcess(_fmData, NDTW.VoucherSeries, NDTW.VoucherNo, SPName.ProductionMaster.ToString());
                    if (val == 3)
                    {
                        DeleteMechanism();
                    }
                    else
                    {                      
                        RefreshTransaction();
                    }
                }
                else
                {
                    DeleteMechanism();
                }
            }
        }

        /// <summary>
        /// No import is done; 1 is returned as the result.
        /// </summary>
        public int ImportTransaction()
        {
            return 1;
        }

        /// <summary>
        /// The statement is generated for the ProductionPurchaseInvoice menu item, not for this
        /// screen's own menu item id.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.ProductionPurchaseInvoice, _fmData);
            return 1;
        }

        /// <summary>
        /// Fills a grid product combo when it loads. With a product group chosen, it offers the top
        /// 50 products under that group. With no group and no product, it offers the top 50
        /// products. With no group but a product already set, the extra list stays empty. The KeyUp
        /// handler is attached each time Loaded fires, even when the guard skips loading.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ProductComboBox productCombo = sender as ProductComboBox;
            if (productCombo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    productCombo.Focus();
                    ProductioPurchaseBodyData productData = productCombo.DataContext as ProductioPurchaseBodyData;
                    if (productData != null)
                    {
                        List<CommonMstData> prodctsOfGroup = new List<CommonMstData>();
                        if (productData.ProductsGroupMstType.Id > 0)
                        {
                            prodctsOfGroup = lh.GetTop50MastersFromDataBaseBasedOnParentId(MstTypeId.Product, MasterType.TransWithSearch, productData.ProductsGroupMstType.Id.ToString());
                        }
                        else
                        {
                            if (productData.Product.Id == 0)
                            {
                                prodctsOfGroup = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.TrailBalance);
                            }
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(productCombo, productData.Product, _viewModel.ProductList, prodctsOfGroup);
                    }
                }
                productCombo.KeyUp += comboProduct_KeyUp;
            }
        }

        /// <summary>
        /// While typing in a product combo, it filters against the group-based product list when
        /// the row has a group, and against the full product list otherwise. The row's data context
        /// must be a body row.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ProductComboBox productCombo = sender as ProductComboBox;
            if (productCombo != null)
            {
                ProductioPurchaseBodyData productData = productCombo.DataContext as ProductioPurchaseBodyData;
                if (productData.ProductsGroupMstType.Id > 0)
                {
                    ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, _viewModel.GroupBasedProductList, MasterType.TransWithSearch, productData.ProductsGroupMstType.Id);
                }
                else
                {
                    ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.TrailBalance, 0);
                }
            }
        }

        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Opens the master screen whose menu item id equals the combo's TypeId in the main
        /// window's content panel, and disables minimizing. The type id is recorded in
        /// ProductComboBox's static field. The First-style [0] index throws when no menu item
        /// matches.
        /// </summary>
        void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                // Throws ArgumentOutOfRangeException when no menu item in the session list has
                // this id.
                FusilMenuItemData fmData = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                var mainWindowHelper = new MainWindowPanelHelper();
                var win = mainWindowHelper.GetMainWindow();
                if (win != null)
                {
                    mainWindowHelper.AssignScreenToContentPanel(win, fmData.MenuItemId);
                    win.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                    
                }
            }
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            int tabIndex = (sender as ComboBox).TabIndex;
        }

        /// <summary>
        /// Deletes the row under the current cell after confirmation, but only while more than one
        /// row exists, so the grid is never emptied. Row headers are renumbered and the footer
        /// recalculated. Selection always returns to cell-or-row-header mode afterwards.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                ProductioPurchaseBodyData rowToRemove = dgBody.CurrentCell.Item as ProductioPurchaseBodyData;
                if (msh.MessageBox(MessageType.Info, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(rowToRemove);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Info, "Row deleted successfully.");
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Loads the products of the enquiry number selected in the header into the body.
        /// </summary>
        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            GetEnquiryNoData();
        }

        /// <summary>
        /// Clicking a row number switches to full-row selection and selects that row.
        /// miDelete_Click switches back after a delete.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as ProductioPurchaseBodyData;
        }

        private void dgCACBUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcess(sender);
        }

        /// <summary>
        /// When a row's product changes to a real product, its last purchase price is fetched and
        /// its grade is kept only if it is in that product's grade list. For example, grade 4 on a
        /// product offering grades 1 and 2 is cleared. Choosing no product clears the grade.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ProductComboBox combo = sender as ProductComboBox;
            if (combo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    ProductioPurchaseBodyData data = combo.DataContext as ProductioPurchaseBodyData;
                    if (data != null)
                    {
                        if (data.Product != null && data.Product.Id > 0)
                        {
                            data.LastPurchasePrice = ch.GetLastPurchasePriceFilling(data.Product.Id);
                            //Grade
                            List<CommonMstData> ggList = lh.GetGradesListBasedOnProduct(data.Product);
                            if (ggList.Where(x => x.Id.Equals(data.Grade.Id)).Count() == 0)
                            {
                                data.Grade = new CommonMstData();
                            }
                        }
                        else
                        {
                            data.Grade = new CommonMstData();
                        }
                    }
                }
            }
        }

        public void ViewTransaction()
        {

        }

        /// <summary>
        /// Leaving edit mode first clears the screen and restores the last voucher display, so a
        /// manual voucher always starts as a new entry.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }

        /// <summary>
        /// Computes a series from the branch, party, executive, voucher type and contra account.
        /// The manual voucher dialog then returns the number, the series and which button was
        /// pressed. ManualVoucher is set to Yes only around the save or print call. Afterwards it
        /// is always reset to No, voucherNo to 0 and editMode to false, whatever the outcome.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                                   _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText,
                                   _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                                   _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);
            ManualVoucherNoData mvDummyData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (mvDummyData.saveClicked || mvDummyData.printClicked)
            {
                _viewModel._headerData.VoucherNo = mvDummyData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mvDummyData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mvDummyData.VoucherSeries;
                // A returned number of 0 saves nothing, even if the user pressed save or print.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = (int)YesNo.Yes;
                    if (mvDummyData.saveClicked)
                    {
                        int savedVal = SaveTransaction();
                    }
                    else if (mvDummyData.printClicked)
                    {
                        bool savedVal = PrintTransaction();
                    }
                }
            }
            _viewModel._headerData.ManualVoucher = (int)YesNo.No;
            voucherNo = 0;
            editMode = false;

        }
        #endregion


        private void comboPartyAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The carriage return typed by Enter is skipped, so pressing Enter does not filter the
            // party list.
            if (e.Text != "\r")
            {
                // Uses the same supplier-only rule as AssignComboBoxesItemsSource, with the
                // current header branch.
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.TrailBalance, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.TrailBalance, _viewModel._headerData.Branch);
                }
            }
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Filters the branch list as the user types, using the same hierarchy type and pop-up
            // mode as the branch list load.
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchHierarchyList, sender as ComboBox, e, _viewModel.BranchList, MasterType.TransWithPopUp);
        }

        /// <summary>
        /// Fills a row's product group combo on load. The top 50 product groups are fetched only
        /// when the row has no group yet. Otherwise the helper works from the view model's group
        /// list alone.
        /// </summary>
        private void comboProductsGroup_Loaded(object sender, RoutedEventArgs e)
        {
            ProductComboBox productCombo = sender as ProductComboBox;
            if (productCombo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    productCombo.Focus();
                    ProductioPurchaseBodyData productData = productCombo.DataContext as ProductioPurchaseBodyData;
                    if (productData != null)
                    {
                        List<MstType> prodctsOfGroup = new List<MstType>();
                        if (productData.ProductsGroupMstType.Id == 0)
                        {
                            prodctsOfGroup = lh.GetTop50GroupList(MstTypeId.Product);
                        }

                        ch.GetProductsGroupListInGroupLoadedEvent(productCombo, productData.ProductsGroupMstType, _viewModel.ProductGroupList, prodctsOfGroup);
                    }
                }
            }
        }

        private void comboProductsGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // default(MasterType) is the enum's zero value, used here because product groups are
            // filtered without a specific master mode.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductGroupList, default(MasterType), 0);
        }

        /// <summary>
        /// Sets a row's grade choices when the grade combo loads. With a product, only that
        /// product's grades are offered and a grade outside them is cleared. Without a product, the
        /// grade is cleared and the full grade list is offered. Without a body row as data context,
        /// the full list is offered.
        /// </summary>
        private void comboGrade_Loaded(object sender, RoutedEventArgs e)
        {
            ProductComboBox productGradeBox = sender as ProductComboBox;
            if (productGradeBox != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    productGradeBox.Focus();
                    ProductioPurchaseBodyData ppd = productGradeBox.DataContext as ProductioPurchaseBodyData;
                    if (ppd != null)
                    {
                        if (ppd.Product != null && ppd.Product.Id > 0)
                        {
                            List<CommonMstData> ggList = lh.GetGradesListBasedOnProduct(ppd.Product);
                            productGradeBox.ItemsSource = ggList;
                            if (ggList.Where(x => x.Id.Equals(ppd.Grade.Id)).Count() == 0)
                            {
                                ppd.Grade = new CommonMstData();
                            }
                        }
                        else
                        {
                            ppd.Grade = new CommonMstData();
                            productGradeBox.ItemsSource = _viewModel.GradeList;
                        }
                    }
                    else
                    {
                        productGradeBox.ItemsSource = _viewModel.GradeList;
                    }

                }

            }
        }

        /// <summary>
        /// Clears the product and grade when a row's group changes to one that is not the product's
        /// parent. For example, group 7 with a product whose ParentId is 3 resets both. Choosing no
        /// group leaves them unchanged.
        /// </summary>
        private void comboProductsGroup_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var combo = sender as ProductComboBox;
            if (combo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    ProductioPurchaseBodyData ppd = combo.DataContext as ProductioPurchaseBodyData;
                    if (ppd != null)
                    {
                        if (ppd.ProductsGroupMstType != null && ppd.ProductsGroupMstType.Id > 0)
                        {
                            if (ppd.ProductsGroupMstType.Id != ppd.Product.ParentId)
                            {
                                ppd.Product = new CommonMstData();
                                ppd.Grade = new CommonMstData();
                            }
                        }
                    }
                }
            }
        }

        private void comboProductsGroup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling for the group combo uses the same zero master mode as its text input
            // filter.
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductGroupList, default(MasterType), 0);
        }

        /// <summary>
        /// Routes product combo key handling to the group-based list when the row has a group, and
        /// to the full product list otherwise, matching the text input handler.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ProductComboBox productCombo = sender as ProductComboBox;
            if (productCombo != null)
            {
                ProductioPurchaseBodyData ppd = productCombo.DataContext as ProductioPurchaseBodyData;
                if (ppd.ProductsGroupMstType.Id > 0)
                {
                    ch.ComboProduct_PreviewKeyDown(MstTypeId.Product, sender as ComboBox, e, _viewModel.GroupBasedProductList, MasterType.TransWithSearch, ppd.ProductsGroupMstType.Id);
                }
                else
                {
                    ch.ComboProduct_PreviewKeyDown(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.TrailBalance, 0);
                }
            }
        }

        /// <summary>
        /// Returns the header date and passes back the menu item's lock days, so the caller can
        /// check the date against the period lock.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        private void comboPartyAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Uses the same supplier-only rule and header branch as the party text input handler.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.TrailBalance, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.TrailBalance, _viewModel._headerData.Branch);
            }
        }

        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcessForCommonMstData(sender);
        }

        private void comboGrade_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Grade filtering always uses the full grade list, not the per-product list set when
            // the combo loads.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Grade, sender as ComboBox, e, _viewModel.GradeList, MasterType.TrailBalance, 0);
        }

        private void comboGrade_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Grade, sender as ComboBox, e, _viewModel.GradeList, MasterType.TrailBalance, 0);
        }

        /// <summary>
        /// Does nothing and returns 1.
        /// </summary>
        public int CancelTransaction()
        {
            return 1;
        }
    }
}
