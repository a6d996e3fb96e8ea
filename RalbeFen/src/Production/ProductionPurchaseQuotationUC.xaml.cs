/*
 * Runs the screen for production purchase quotations as a WPF user control. It has a header panel,
 * a grid of product rows and a footer grid, all bound to one ProductionPurchaseViewModel. The main
 * constructor binds the controls to the view model, applies the screen configuration for the
 * user's role, fills the combo lists and shows the last voucher number. Save, update,
 * load-for-edit, reprint and delete all call the same stored procedure name and differ only in the
 * TransType string they pass. Fields such as editMode, _voucherSeries, voucherNo,
 * editedVoucherSeries and editedVoucherNo link these flows: DoEditMechanism loads a voucher and
 * sets editMode, and SaveTransaction or PrintTransaction then runs an update instead of an insert.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Transactions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = PrivoLia.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Production
{
    /// <summary>
    /// Interaction logic for ProductionPurchaseQuotationUC.xaml
    /// </summary>
    public partial class ProductionPurchaseQuotationUC : UserControl, ITransaction
    {
        #region Declarations

        /// <summary>
        /// Menu item data given to the constructor. It supplies MenuItemId, LockDays and the last
        /// voucher series and number. A successful save overwrites LastVoucherSeries and
        /// LastVoucherNo, so later label refreshes show the new voucher.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Holds the header data, the body and footer collections and the master lists the combos
        /// show. It also carries _transId and _pendingId, which are set just before a save.
        /// </summary>
        public ProductionPurchaseViewModel _viewModel;
        /// <summary>
        /// voucherNo holds the number returned by a save, chosen in the manual voucher dialog or
        /// picked for reprint, and PrintMechanism prints with it. editedVoucherNo holds the number
        /// of the voucher loaded for editing and is sent with the update. _transId is only used to
        /// seed the view model.
        /// </summary>
        int _menuItemId, _transId = 0, voucherNo, editedVoucherNo;
        /// <summary>
        /// Filled through a ref argument by ApplyingAdvancedBodyConfiguration, then passed to
        /// DoUserRequiredBodyValidation in ValidTransaction.
        /// </summary>
        private Dictionary<String, String> userRequiredBodyDict;
        ConfigurationHelper ch;
        ListHelper lh;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        VoucherSeriesNoDisplayHelper vsnd;
        MSGHelper msh;
        /// <summary>
        /// _voucherSeries is recomputed in GetXElementForSave and ManuVoucherProcess, or taken from
        /// a reprinted voucher. PrintMechanism copies it into the header. editedVoucherSeries is
        /// the first space-separated token of the loaded voucher's series and number.
        /// </summary>
        string _voucherSeries, editedVoucherSeries, text = string.Empty;

        /// <summary>
        /// editMode becomes true once DoEditMechanism loads a voucher. It makes saving run an
        /// update and leaves the voucher data element out of the save XML. periodLock decides
        /// whether a found voucher is loaded or only a lock message is shown, and deleteClick
        /// chooses which lock message appears.
        /// </summary>
        bool editMode = false, periodLock = false, deleteClick = false;

        #endregion Declarations

        #region Constructor

        /// <summary>
        /// The order of steps matters. The view model must exist before the DataContext bindings
        /// are set, the combo TypeIds are set before configuration runs, and the party list reads
        /// _headerData.Branch, so the header data must already be in place when
        /// AssignComboBoxesItemsSource runs.
        /// </summary>
        public ProductionPurchaseQuotationUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
             _menuItemId = _fmData.MenuItemId;
             ch = new ConfigurationHelper();
             lh = new ListHelper();
             tvh = new TrailVersionHelper();
             dch = new DataConnHelper();
             vsnd = new VoucherSeriesNoDisplayHelper();
             msh = new MSGHelper();

             _viewModel = new ProductionPurchaseViewModel(_menuItemId, _transId);

            userRequiredBodyDict = new Dictionary<string, string>();

            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;

            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();

            ApplyingScreenConfiguration();

            AssignComboBoxesItemsSource();

            wpVoucherDisplay.DataContext = _viewModel._headerData;

            // Joins series and number with one space, for example series "A" and number 15 give "A
            // 15". DoEditMechanism later splits a string of this shape on the space.
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;

            // Numbers each body row header as its rows are created.
            dgBody.LoadingRow += dgBody_LoadingRow;

            /* to avoid the enter adding extra row at first time */
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            // The last voucher label is shown only once the control has loaded, not inside the
            // constructor.
            Loaded += ProductionPurchaseQuotationUC_Loaded;
        }

        void ProductionPurchaseQuotationUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Passes 0 as the second argument, as the save paths do; DoEditMechanism passes 1 when
            // it shows a voucher loaded for editing.
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        //To get row index for the datagrid rows
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Loads at most 50 branches from the database. Most other combos take lists the view model
        /// already holds; the party list is built here.
        /// </summary>
        void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Branch);
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;

            // The party list is filtered by the header's branch at construction time. The combo's
            // text-input and key-down handlers later pass the current branch again.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);

            comboPartyAccount.ItemsSource = _viewModel.PartyList; 

            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
        }

        #endregion

        #region Constructor - TransLabel Configuration

        /// <summary>
        /// Constructor used only to configure labels. It creates no view model and no helpers, so
        /// an instance built this way supports label setup only and not the transaction methods.
        /// </summary>
        public ProductionPurchaseQuotationUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblTaxClass.TypeId = (int)MstTypeId.BillingClass;
            lblPriceList.TypeId = (int)MstTypeId.PriceList;
            lblVoucherType.TypeId = (int)MstTypeId.VoucherType;
            lblExecutive.TypeId = (int)MstTypeId.Executive;
            lblAgent.TypeId = (int)MstTypeId.Agent;
            lblTransporter.TypeId = (int)MstTypeId.Transporter;

            lblCurrency.TypeId = (int)MstTypeId.Currency;

            lblPartyAccount.TypeId = 5;
        }

        /// <summary>
        /// Gives each header combo the MstTypeId of the master list it shows. The main constructor
        /// calls this before screen configuration and list loading.
        /// </summary>
        void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = (int)MstTypeId.Branch;
            comboCurrency.TypeId = (int)MstTypeId.Currency;
            comboPartyAccount.TypeId = (int)MstTypeId.PartyAccount;
            comboTaxClass.TypeId = (int)MstTypeId.BillingClass;
            comboPriceList.TypeId = (int)MstTypeId.PriceList;
            comboVoucherType.TypeId = (int)MstTypeId.VoucherType;
            comboExecutive.TypeId = (int)MstTypeId.Executive;
            comboAgent.TypeId = (int)MstTypeId.Agent;
            comboTransporter.TypeId = (int)MstTypeId.Transporter;
        }

        #endregion Constructor - TransLabel Configuration

        #region ITransaction Implemented Methods

        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// Gets the pending id for the header branch, so the header must already have a Branch. It
        /// then inserts or updates depending on editMode. The result is a bool converted to 1 or 0.
        /// On 1 the screen is cleared and the form returns to insert mode with trans id 0. On 0,
        /// for example when validation fails, the entered values stay so the user can correct them.
        /// </summary>
        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            int result = 0;
            if (!editMode)
            {
                result = TransSaveProcess();
            }
            else
            {
                result = TransUpdateProcess(false);
            }

            if ((result) > 0)
            {
                ClearingTheTransactionValues();
                _viewModel._transId = 0;
                editMode = false;
            }

            return result;
        }

        /// <summary>
        /// Converts the update's bool to 1 or 0. On success it first restores the
        /// last-saved-voucher label and then asks the helper to refresh the menu through
        /// RefreshTransaction.
        /// </summary>
        int TransUpdateProcess(bool printMode)
        {
            int result = 0;
            result = Convert.ToInt32(UpdateMechanism(printMode));
            if (result > 0)
            {
                // Rebuilds the label from _fmData, which an update does not change, so the label
                // goes back to the last saved voucher instead of the edited one.
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }

            return result;
        }

        /// <summary>
        /// Runs only when ValidTransaction passes. VoucherEditInsertionProcess is called with the
        /// edited series and number before the update XML is built and sent with TransType Update.
        /// Because editMode is true at this point, the XML has no voucher data element.
        /// </summary>
        bool UpdateMechanism(bool printMode)
        {
            bool transSaveStatus = false;

            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.UspProductionPurchaseSaveData.ToString());

                XElement xmlResult_Save = GetXElementForSave();

                string result = dch.GetResultFromDataBase(SPName.UspProductionPurchaseSaveData.ToString(), xmlResult_Save, TransType.Update.ToString());

                // An update counts as successful only when the procedure returns null or an empty
                // string; any returned text is treated as failure and no message is shown. With
                // printMode set, the edited series and number are copied into the fields
                // PrintMechanism reads.
                if (string.IsNullOrEmpty(result))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }

                    transSaveStatus = true;
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.Information, "Transaction '" + editedVoucherSeries + " " + editedVoucherNo + "' updated successfully.");
                }
            }
            return transSaveStatus;
        }

        /// <summary>
        /// Reads the configuration XML for this menu item and the user's role. Only child elements
        /// named Header and Body are acted on. If no configuration exists or it has no elements,
        /// the header gets an empty field list and the body gets a null configuration, so the
        /// helper falls back to its defaults.
        /// </summary>
        void ApplyingScreenConfiguration()
        {
            XElement conn = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);

            if (conn != null && conn.HasElements)
            {
                foreach (XElement entryElement in conn.Elements())
                {
                    switch (entryElement.Name.ToString())
                    {
                        case "Header":
                            List<XElement> headerXElements = entryElement.Elements().ToList();
                            ch.GetMasterNameAndConfigValuesAfterConfiguration(headerXElements, _viewModel._headerData, wpHeader);

                            ch.GetTopFieldsConfiguraion(headerXElements, wpVoucherDisplay);

                            //this method use to adjust the screen for number visible fields
                            int visibleColumnCount = 0;
                            // Each child is cast to StackPanel, so wpHeader must contain only
                            // StackPanels; any other child type would throw here.
                            foreach (StackPanel sp in wpHeader.Children)
                            {
                                if (sp.Visibility == Visibility.Visible)
                                {
                                    visibleColumnCount++;
                                }
                            }

                            SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                            break;

                        case "Body":
                            ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, entryElement, ref userRequiredBodyDict);
                            break;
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
        /// Sets the header's MaxHeight from the number of visible fields in steps of 30 for every
        /// four fields. For example, 18 fields give 180, 13 give 150 and 10 give 120. The ranges do
        /// not overlap, so at most one applies. A count of 29 or more matches none, and MaxHeight
        /// keeps its previous value.
        /// </summary>
        void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            #region configuration process for screen size

            if ((visibleColumnCount > 24) && (visibleColumnCount < 29))
            {
                wpHeader.MaxHeight = 240;
            }
            if ((visibleColumnCount > 20) && (visibleColumnCount < 25))
            {
                wpHeader.MaxHeight = 210;
            }
            if ((visibleColumnCount > 16) && (visibleColumnCount < 21))
            {
                wpHeader.MaxHeight = 180;
            }
            if ((visibleColumnCount > 12) && (visibleColumnCount < 17))
            {
                wpHeader.MaxHeight = 150;
            }
            if (visibleColumnCount < 13)
            {
                wpHeader.MaxHeight = 120;
            }

            #endregion
        }

        void SetColorToTheLastVoucherNo()
        {
            // to Set Recently Used Voucher Label Value.
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Clears the body first and then the header fields.
        /// </summary>
        void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            ClearingHeaderValues();
        }

        void ClearingHeaderValues()
        {
            _viewModel.ClearingTextFields();
        }

        void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            // After the view model clears the body, the last row is removed, the same trimming the
            // constructor does.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
        }

        int TransSaveProcess()
        {
            int result = 0;
            result = Convert.ToInt32(SaveMechanism());
            return result;
        }

        /// <summary>
        /// Validates the form, then sets the trans id to the branch's last trans id plus one. It
        /// builds the XML and sends it with TransType Save; the result must parse as an integer
        /// voucher number. For example, "42" sets voucherNo to 42, shows a message and stores
        /// series and 42 as the last voucher. "0" parses, so the method returns true without a
        /// message. Text that does not parse sets voucherNo to 0 and shows a warning.
        /// </summary>
        bool SaveMechanism()
        {
            bool transSaveStatus = false;

            if (ValidTransaction())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                XElement xmlResult_Save = GetXElementForSave();

                string result = dch.GetResultFromDataBase(SPName.UspProductionPurchaseSaveData.ToString(), xmlResult_Save, TransType.Save.ToString());

                // TryParse writes 0 into voucherNo when parsing fails, so a failed save also
                // resets the field.
                transSaveStatus = int.TryParse(result, out voucherNo);

                if ((transSaveStatus) && (voucherNo > 0))
                {
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _voucherSeries + " " + voucherNo);

                    _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo;
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);

                    // Storing the new voucher in _fmData lets SetColorToTheLastVoucherNo and later
                    // refreshes show it.
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else if (!transSaveStatus) { msh.MessageBox(MessageType.Warning, "Please check the entered values."); }
            }

            return transSaveStatus;
        }

        /// <summary>
        /// Builds a root "Trans" element. In insert mode its children are the voucher data, header,
        /// body, pending and pending set-off elements; in edit mode the voucher data is left out.
        /// It also overwrites _voucherSeries, which is why the save message and print read that
        /// field only after this method has run.
        /// </summary>
        XElement GetXElementForSave()
        {
            XElement xmlResult = new XElement("Trans");
            // The current _voucherSeries and ManualVoucher flag are passed in, so a series set by
            // ManuVoucherProcess reaches the save. Party and contra texts are passed as empty
            // here, unlike in ManuVoucherProcess.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                                                                            _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                                                                            _viewModel._headerData.Executive.VoucherSeriesText,
                                                                            _viewModel._headerData.VoucherType.VoucherSeriesText,
                                                                            string.Empty, string.Empty,
                                                                            _viewModel._headerData.ManualVoucher, _voucherSeries);

            XElement _inputVoucherData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId,
                                                                            _voucherSeries, voucherNo,
                                                                            editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);

            XElement xmlResult_HeaderData = _viewModel.GetHeaderDataXElement();
            XElement xmlResult_BodyData = _viewModel.GetProductsDataXElementRowWiseForPurchaseQuotation();
            XElement xmlResult_PendingData = _viewModel.GetPendingDataXElementForPurchaseQuotation();
            XElement xmlResult_PendingSetoffData = _viewModel.GetPendingSetoffDataXElementForPurchaseQuotation();

            if (editMode)
            {
                xmlResult.Add(xmlResult_HeaderData, xmlResult_BodyData, xmlResult_PendingData, xmlResult_PendingSetoffData);
            }
            else
            {
                xmlResult.Add(_inputVoucherData, xmlResult_HeaderData, xmlResult_BodyData, xmlResult_PendingData, xmlResult_PendingSetoffData);
            }
            return xmlResult;
        }

        /// <summary>
        /// Shows the voucher-number dialog. On OK with a positive number and a non-empty series,
        /// the voucher is checked with GivenIdIsValid and then loaded. Invalid input reopens the
        /// dialog through a recursive call. Cancel does nothing.
        /// </summary>
        public void EditTransaction()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();

            editWindow.cwin.ShowDialog();

            if (editWindow.cwin.OKClicked)
            {
                if (editWindow.VoucherNo > 0 && !string.IsNullOrEmpty(editWindow.VoucherSeries))
                {
                    string voucherSeries_Edit = editWindow.VoucherSeries;
                    int voucherNo_Edit = editWindow.VoucherNo;

                    if (ch.GivenIdIsValid(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId))
                    {
                        DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Transaction '" + voucherSeries_Edit + " " + voucherNo_Edit + "' can not be edited");
                    }
                }
                else
                {
                    EditTransaction();
                }
            }
        }

        /// <summary>
        /// Requests the voucher with TransType Edit, sending MenuItemId, VS and VN attributes. An
        /// empty result means no match, so the user sees a message and the edit dialog opens again.
        /// A non-empty result clears the screen, sets editMode and, when no period lock applies,
        /// loads the voucher into the view model.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                XElement InputFields = new XElement("Voucher",
                    new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", voucherSeries_Edit),
                    new XAttribute("VN", voucherNo_Edit)));

                string result = string.Empty;
                result = dch.GetResultFromDataBase(SPName.UspProductionPurchaseSaveData.ToString(), InputFields, TransType.Edit.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    ClearingTheTransactionValues();

                    XElement xmlResult = XElement.Parse(result);
                    // editMode is set before the fill so it can be passed into
                    // FillValuesOfTheTransactionForTheEditedVoucherNo.
                    editMode = true;

                    if (!periodLock)
                    {
                        // added bool parameter as IsFromEditTrans to enable value changed . i.e, Avail Qty column will be not read-only
                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xmlResult, true, editMode);

                        // The branch is locked while an existing voucher is being edited.
                        comboBranch.IsEnabled = false;

                        _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

                        editedVoucherNo = voucherNo_Edit;

                        // Only the text before the first space is kept as the series; for example,
                        // "A 15" gives "A".
                        string editedVS = tvh.GetEditedVoucherVS(xmlResult);
                        _viewModel._headerData.LastVNo = editedVS;
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                        //Get the VoucherSeries for the Edited Transaction
                        string[] editedvsarray = editedVS.Split(' ');
                        editedVoucherSeries = editedvsarray[0];

                        // Refetches each row's last purchase price by product id after the load.
                        foreach (var item in _viewModel._bodyDataSource)
                        {
                            item.LastPurchasePrice = ch.GetLastPurchasePriceFilling(item.Product.Id);
                        }
                    }
                    else
                    {
                        // Under a period lock the screen has already been cleared, and editMode is
                        // reset so the next save inserts a new voucher.
                        if (deleteClick)
                        {
                            msh.MessageBox(MessageType.Information, "Period Lock applied you cannot Delete this Transaction.");
                            editMode = false;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Period Lock applied you cannot Edit this Transaction.");
                            editMode = false;
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Opens print design using header and body objects built with null and a summary built
        /// from the current view model.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.PrintDesign.ToString());
            ph.PrintDesignProcess(new ProductionPurchaseHeaderData(null), new ProductioPurchaseBodyData(null),
                new ProductionPurchaseSummaryData(_viewModel), PrintMode.PrintDesign.ToString());
            
        }

        /// <summary>
        /// Prints only after the save or update succeeds. In insert mode the save sets voucherNo
        /// and _voucherSeries for PrintMechanism. In edit mode TransUpdateProcess(true) copies the
        /// edited series and number into those fields. SaveTransaction's clearing is not used here,
        /// so the data is still on screen when PrintMechanism runs.
        /// </summary>
        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool status = false;

            //if it is in save mode,saves the current voucher and prints it
            if (!editMode)
            {
                // Convert.ToBoolean turns 1 into true and 0 into false.
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    status = PrintMechanism();
                }

            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    //while printing the edited transaction, the color cannot be set. so we input this line.
                    editMode = false;
                    status = PrintMechanism();
                }
            }

            return status;
        }

        /// <summary>
        /// Writes the series, the number and "series number" into the header, then prints the
        /// header, body rows and footer. On success it clears the screen and recomputes the footer.
        /// </summary>
        bool PrintMechanism()
        {
            bool status = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo =
                _viewModel._headerData.VoucherSeries + " " + _viewModel._headerData.VoucherNo;
            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);
            status = printHelper.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true);
            if (status)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
            }

            return status;
        }

        /// <summary>
        /// Sets voucherNo before the reprint because PrintMechanism reads it. The menu is refreshed
        /// afterwards. Invalid input reopens the dialog, and the method returns true on every path.
        /// </summary>
        public bool ReprintTransaction()
        {
            ReprintWindow reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            reprintWindow.txtVoucherSeries.Focus();

            reprintWindow.cwin.ShowDialog();

            if (reprintWindow.cwin.OKClicked)
            {
                if (reprintWindow.VoucherNo > 0 && !string.IsNullOrEmpty(reprintWindow.VoucherSeries))
                {
                    string voucherSeries_Reprint = reprintWindow.VoucherSeries;
                    int voucherNo_Reprint = reprintWindow.VoucherNo;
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
        /// Uses the same Edit request as DoEditMechanism, but loads the voucher without setting
        /// editMode. It takes the series from the first token of the returned series string, fills
        /// the rows and their last purchase prices, trims the last row and prints. If no voucher is
        /// found it returns false.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement InputFields = new XElement("Voucher",
                    new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", voucherSeries_Reprint),
                    new XAttribute("VN", voucherNo_Reprint)));

                string result = string.Empty;
                result = dch.GetResultFromDataBase(SPName.UspProductionPurchaseSaveData.ToString(), InputFields, TransType.Edit.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    ClearingTheTransactionValues();
                    XElement xmlResult = XElement.Parse(result);
                    string editedVS = tvh.GetEditedVoucherVS(xmlResult);
                    //Get the VoucherSeries for the Edited Transaction
                    string[] editedvsarray = editedVS.Split(' ');
                    _voucherSeries = editedvsarray[0];
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xmlResult, true, true);
                    foreach (var item in _viewModel._bodyDataSource)
                    {
                        item.LastPurchasePrice = ch.GetLastPurchasePriceFilling(item.Product.Id);
                    }
                    _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                    return PrintMechanism();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    // On an unknown voucher the reprint dialog opens again.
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
        /// A BaseMenuItemId above 0 selects the helper call without the extra argument; otherwise 1
        /// is passed.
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
        /// Both header checks run before their results are combined. The body checks run only when
        /// both header checks pass. Each failing stage shows its own message, and true is returned
        /// only when all four checks pass.
        /// </summary>
        public bool ValidTransaction()
        {
            bool headerValidStatus = ch.DoUserRequiredHeaderValidation(wpHeader);
            bool customHeaderValidStatus = _viewModel.DoHeaderTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation();

            if (customHeaderValidStatus && headerValidStatus)
            {
                bool userRequiredBodyValidStatus = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                bool customBodyValidStatus = _viewModel.DoBodyTransactionValidationForProductionPurchaseQuotation();

                if (customBodyValidStatus && userRequiredBodyValidStatus)
                {
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
            }
            
            return false;
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Returns 1 whatever the outcome of the delete dialog.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();

            return 1;
        }

        /// <summary>
        /// Shows the delete dialog with the header date. On OK with a valid series and number, the
        /// deletion helper is called. A status of 3 reopens the dialog; any other status refreshes
        /// the menu. Invalid input reopens the dialog, and cancel does nothing.
        /// </summary>
        void DeleteMechanism()
        {
            NewDeleteTransactionWindow deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            deleteWindow.txtVoucherNo.Focus();

            deleteWindow.cwin.ShowDialog();

            if (deleteWindow.cwin.OKClicked)
            {
                if (deleteWindow.VoucherNo > 0 && !string.IsNullOrEmpty(deleteWindow.VoucherSeries))
                {
                    int status = ch.TransactionsDeletionProcess(_fmData, deleteWindow.VoucherSeries, deleteWindow.VoucherNo, SPName.UspProductionPurchaseSaveData.ToString());

                    if (status == 3)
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

        public int ImportTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Opens the statement for the production purchase quotation statement menu item.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.ProductionPurchaseQuotationStatement, _fmData);

            return 1;
        }

        /// <summary>
        /// Pulls pending production purchase enquiries into the body.
        /// </summary>
        private void btnGetPendingEnquiries_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.EnquiriesProductionPurchase, Convert.ToInt32(MenuItemId.ProductionPurchaseEnquiry));
        }

        /// <summary>
        /// Needs a branch and a party with ids above 0; otherwise it shows a message and moves
        /// focus to the missing combo. It fetches pending rows by party, branch, menu item,
        /// currency and a yyyyMMdd date, lets the user pick vouchers, then loads their data into
        /// the body.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    PendingsHelper ph = new PendingsHelper();

                    ObservableCollection<PendingsData> pendingRows = ph.GetPendingsDataCollectionForProductionPurchaseQuaotation(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);

                    if (pendingRows.Count > 0)
                    {
                        PendingsWindow pendingsWindow = new PendingsWindow(pendingRows, pendingType.ToString());
                        pendingsWindow.cwin.ShowDialog();
                        if (pendingsWindow.SelectedVouchersList.Count > 0)
                        {
                            XElement PendingMIData = ph.GetProductionPurchasePendingDataBySelectedVoucherNos(pendingsWindow.SelectedVouchersList, menuItemId, pendingType);

                            bool fillingAfrterClearingCondition = false;

                            if (PendingMIData != null)
                            {
                                // Applies only when the body already holds more than one row. In
                                // insert mode the user is asked whether to clear. When the box
                                // returns false, rows from the selected pendings are removed and
                                // the rest are kept. When it returns true, the clearing flag
                                // passed to the fill is set. In edit mode, editMode is reset and
                                // no clearing is requested.
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                        {
                                            fillingAfrterClearingCondition = false;

                                            foreach (XElement ndAlloc in PendingMIData.Elements())
                                            {
                                                if (ndAlloc.Attribute("PendingId") != null)
                                                {
                                                    // Convert.ToInt64 throws if the PendingId attribute
                                                    // is not numeric.
                                                    long pendingId = Convert.ToInt64(ndAlloc.Attribute("PendingId").Value);
                                                    ClearTheFilledPendingMIData(pendingId);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            fillingAfrterClearingCondition = true;
                                        }
                                    }
                                    else
                                    {
                                        editMode = false;
                                        fillingAfrterClearingCondition = false;
                                    }
                                }

                                _viewModel.BodyFillingValuesForEnquriyAndQuotation(PendingMIData, pendingType, fillingAfrterClearingCondition,true);
                                foreach (var item in _viewModel._bodyDataSource)
                                {
                                    item.LastPurchasePrice = ch.GetLastPurchasePriceFilling(item.Product.Id);
                                }

                                // Trims the last row after the fill, as the other load paths do.
                                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                            }

                            // Rebinding is needed because ClearTheFilledPendingMIData replaces
                            // _bodyDataSource with a new collection the grid is not yet bound to.
                            dgBody.ItemsSource = _viewModel._bodyDataSource;
                            _viewModel.UpdateFooterData();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Party.");
                    comboPartyAccount.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Builds a new collection without the rows of one pending id. For example, rows with
        /// PendingIds 5, 5 and 8 filtered by 5 leave only the row with 8.
        /// </summary>
        void ClearTheFilledPendingMIData(long pendingId)
        {
            _viewModel._bodyDataSource = new ObservableCollection<ProductioPurchaseBodyData>(_viewModel._bodyDataSource.Where(x => (!x.PendingId.Equals(pendingId))).ToList());
        }


        /// <summary>
        /// Clicking a row number switches to full-row selection and selects that row's item. The as
        /// cast gives null if the item is not a body row.
        /// </summary>
        void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as ProductioPurchaseBodyData;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
        }

        public void ViewTransaction()
        {
            
        }

        /// <summary>
        /// If a voucher is being edited, the screen is cleared and edit mode ends first, so the
        /// manual voucher is created as a new one.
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
        /// Computes the series from all header texts, then shows the manual voucher dialog. If save
        /// or print was clicked, the chosen series and number go into the header and the fields. A
        /// number above 0 marks the voucher as manual and runs SaveTransaction, or PrintTransaction
        /// when save was not clicked.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                                                                          _viewModel._headerData.Branch.VoucherSeriesText,
                                                                          _viewModel._headerData.Party.VoucherSeriesText,
                                                                          _viewModel._headerData.Executive.VoucherSeriesText,
                                                                          _viewModel._headerData.VoucherType.VoucherSeriesText,
                                                                          _viewModel._headerData.ContraAccount.VoucherSeriesText,
                                                                          string.Empty, 0, string.Empty);


            ManualVoucherNoData manualVoucherNoData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (manualVoucherNoData.saveClicked || manualVoucherNoData.printClicked)
            {
                _viewModel._headerData.VoucherNo = manualVoucherNoData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = manualVoucherNoData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manualVoucherNoData.VoucherSeries;

                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    int statusSave = 0;
                    bool statusPrint = false;
                    if (manualVoucherNoData.saveClicked)
                    {
                        statusSave = SaveTransaction();
                    }
                    else if (manualVoucherNoData.printClicked)
                    {
                        statusPrint = PrintTransaction();
                    }
                }
            }

            // These resets run on every path, including when the dialog is cancelled.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        /// <summary>
        /// Enter is skipped so it is not treated as search text. The party group follows the
        /// suppliers-only option and is filtered by the current branch.
        /// </summary>
        private void comboPartyAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text != "\r")
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Party, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Party, _viewModel._headerData.Branch);
                }
                
            }
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Branch search has no branch filter, unlike the party search.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }

        /// <summary>
        /// Returns the header date and gives back the menu item's lock days through the out
        /// parameter.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        /// <summary>
        /// Chooses the same party group as the text-input handler, so key navigation and typing
        /// search the same list.
        /// </summary>
        private void comboPartyAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Party, _viewModel._headerData.Branch);
            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Party, _viewModel._headerData.Branch);
            }
        }

        public int CancelTransaction()
        {
            return 1;
        }
        #endregion ITransaction Implemented Methods
    }
}
