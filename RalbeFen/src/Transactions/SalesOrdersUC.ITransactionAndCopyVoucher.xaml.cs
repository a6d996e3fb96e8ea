using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The sales order screen's fields, constructor, transaction commands and header handlers: the
    /// view is built in code (InitializeComponent), the data lives in SalesInvoicesViewModel, and an
    /// order is saved through uspSaveTrans, updated through uspUpdateTrans and loaded for edit, view
    /// and copy through SPFILLEDITEDTRANSDATAVALUES, as the sales invoice screen does.
    /// </summary>
    public partial class SalesOrdersUC : UserControl, ITransaction
    {
        LandevelMenuItemData _fmData;
        SalesInvoicesViewModel _viewModel;
        int voucherNo, editedVoucherNo;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        bool editMode = false;
        XElement screenConfigXElement = new XElement("Data");
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();
        VoucherSeriesNoDisplayHelper vsd = new VoucherSeriesNoDisplayHelper();
        ImportHelper ih = new ImportHelper();
        ListHelper lh = new ListHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();

        public SalesOrdersUC(LandevelMenuItemData fmData)
        {
            _fmData = fmData;
            _viewModel = new SalesInvoicesViewModel(_fmData.MenuItemId, 0);
            InitializeComponent();
            wpHeader.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._footerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            AssignComboBoxesItemsSource();
            ApplyingScreenConfiguration();
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            Loaded += (s, e) => vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        void AssignComboBoxesItemsSource()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboLocation.ItemsSource = _viewModel.LocationList;
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
            comboReserveBin.ItemsSource = _viewModel.ReserveBinList;
            comboPartyAlias.ItemsSource = _viewModel.PartyAliasList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboDiscStructure.ItemsSource = _viewModel.DiscStructureList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCostCentre.ItemsSource = _viewModel.CostCentresList;
            comboDivision.ItemsSource = _viewModel.DivisionList;
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;
            comboWSProduct.ItemsSource = _viewModel.WSProductList;
            dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
        }

        /// <summary>This role's saved layout of the header, summary and body.</summary>
        void ApplyingScreenConfiguration()
        {
            XElement itemConfig = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (itemConfig != null)
                screenConfigXElement = itemConfig;
            List<XElement> headerFields = new List<XElement>();
            XElement body = null;
            foreach (XElement xe in screenConfigXElement.Elements())
            {
                if (xe.Name.ToString() == "Header")
                    headerFields = xe.Elements().ToList();
                else if (xe.Name.ToString() == "Body")
                    body = xe;
            }
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(headerFields, _viewModel._headerData, wpHeader);
            ch.GetMasterNameAndConfigValuesAfterConfigurationNew(headerFields, _viewModel._footerData, wpSummary);
            ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, body, ref userRequiredBodyDict);
            SalesScreenConfigurationAdjustmentProcess(wpHeader.Children.OfType<StackPanel>().Count(sp => sp.Visibility == Visibility.Visible));
        }

        /// <summary>The header panel's height steps with the number of visible header fields.</summary>
        void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 18) wpHeader.MaxHeight = 250;
            else if (visibleColumnCount > 15) wpHeader.MaxHeight = 220;
            else if (visibleColumnCount > 12) wpHeader.MaxHeight = 180;
            else if (visibleColumnCount > 9) wpHeader.MaxHeight = 150;
        }

        /// <summary>The master type each header label opens in the configuration.</summary>
        void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblParty.TypeId = LoginUserOptions.ShowOnlyCustomersInSales ? 22 : 5;
            lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.AllTypeOfBankCashODAccounts);
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.SaleTaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceListNames);
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.SalesVoucherTypes);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.SaleAgents);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.SaleTransporters);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblDivision.TypeId = Convert.ToInt32(MstTypeId.Divisions);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.CurrencyNames);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateTypes);
            lblRoundoffType.TypeId = 10;
            lblDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscountStructures);
            lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCenter);
        }

        void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #region ITransaction
        public int TransID { get; set; }
        public string TransName { get; set; }

        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = Convert.ToInt32(editMode ? UpdateMechanism(false) : SaveMechanism());
            if (result > 0)
            {
                ClearingTheTransactionValues();
                SetConfigurationDefaultValues();
                _viewModel._transId = 0;
                editMode = false;
                comboBranch.IsEnabled = true;
            }
            return result;
        }

        bool SaveMechanism()
        {
            bool saved = false;
            if (ValidTransaction())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string result = dch.GetResultFromDataBase(SPName.uspSaveTrans.ToString(), GetXElementForSave(), TransType.SalesOrder.ToString());
                saved = int.TryParse(result, out voucherNo) && voucherNo > 0;
                if (saved)
                {
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (_viewModel._documentAttachmentsData != null)
                        new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
                }
                else
                    msh.MessageBox(MessageType.Warning, "Please check the entered values.");
            }
            return saved;
        }

        /// <summary>An update answers with an empty result when it succeeds.</summary>
        bool UpdateMechanism(bool printMode)
        {
            bool updated = false;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.uspVoucherImportExport.ToString());
                string result = dch.GetResultFromDataBase(SPName.uspUpdateTrans.ToString(), GetXElementForSave(), TransType.SalesOrder.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    updated = true;
                    msh.MessageBox(MessageType.Information, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
                    SetColorToTheLastVoucherNo();
                }
            }
            return updated;
        }

        /// <summary>
        /// The voucher (left out on update, which keeps the edited number), header, rows, the
        /// order's pending rows, the set-off of what it was filled from, payments, attachments and
        /// the summary.
        /// </summary>
        XElement GetXElementForSave()
        {
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement xEle = new XElement("Trans");
            if (!editMode)
                xEle.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            xEle.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetProductsDataXElementRowWise(),
                _viewModel.GetPendingDataXElement(PendingType.SalesOrders), _viewModel.GetPendingSetoffDataXElement(),
                _viewModel.GetPaymentsDataXElement(), _viewModel.GetSummaryDataXElement());
            return xEle;
        }

        public void EditTransaction()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked && editWindow.VoucherNo > 0 && !string.IsNullOrEmpty(editWindow.VoucherSeries))
            {
                if (!ch.GivenIdIsValid(editWindow.VoucherSeries, editWindow.VoucherNo, _fmData.MenuItemId))
                    msh.MessageBox(MessageType.Information, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editWindow.VoucherSeries, editWindow.VoucherNo) + "' can not be edited");
                else if (CheckPendingsExecutedInPlanningOrNot(editWindow.VoucherSeries, editWindow.VoucherNo, _fmData.MenuItemId) != 0)
                    new GetLinkedTransactionWindowUC(vsd.GetVoucherSeriesNoWithCharacter(editWindow.VoucherSeries, editWindow.VoucherNo), true, _fmData.MenuItemId);
                else if (!string.IsNullOrEmpty(EditProcess(editWindow.VoucherSeries, editWindow.VoucherNo)))
                {
                    editMode = true;
                    comboBranch.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Loads the saved order into the screen and returns the database answer, or an empty
        /// string (with a message) when it is not found.
        /// </summary>
        string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement inputXEle = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", voucherSeries_Edit),
                new XAttribute("VN", voucherNo_Edit)));
            string result = dch.GetResultFromDataBase(SPName.SPFILLEDITEDTRANSDATAVALUES.ToString(), inputXEle, TransType.EditMechanism.ToString());
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                return string.Empty;
            }
            ClearingTheTransactionValues();
            XElement resultXEle = XElement.Parse(result);
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultXEle, true, true);
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            editedVoucherNo = voucherNo_Edit;
            string editedVS = tvh.GetEditedVoucherVS(resultXEle);
            editedVoucherSeries = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVS)[0];
            _viewModel._headerData.LastVNo = editedVS;
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
            return result;
        }

        /// <summary>Whether later vouchers (planning included) were made from this order's pendings.</summary>
        int CheckPendingsExecutedInPlanningOrNot(string vs, int vn, int menuItemId)
        {
            return ch.CheckPendingsExecuted(vs, vn, menuItemId);
        }

        public void PrintDesignTransaction()
        {
            List<PrintingDataObjects> objectsList = new List<PrintingDataObjects>();
            objectsList.Add(new PrintingDataObjects() { Name = "Sales Orders", Obj = new SalesInvoicesBodyData(_viewModel) });
            objectsList.Add(new PrintingDataObjects() { Name = "Payments", Obj = new PaymentsData() });
            new NewPrintDesignHelper(_fmData.MenuItemId).PrintDesignProcess(_viewModel._headerData, objectsList, _viewModel._footerData, ValdaVio.PrintMode.Print.ToString());
        }

        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool status = editMode ? UpdateMechanism(true) : SaveMechanism();
            editMode = false;
            return status && PrintMechanism();
        }

        bool PrintMechanism()
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            List<PrintingDataObjects> printingDataList = new List<PrintingDataObjects>();
            printingDataList.Add(new PrintingDataObjects() { Name = "Sales Orders", ObjList = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).ToList() });
            printingDataList.Add(new PrintingDataObjects() { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
            bool status = new NewPrintHelper(_fmData.MenuItemId).PrintProcess(_viewModel._headerData, printingDataList, _viewModel._footerData, true, 1);
            if (status)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
            }
            return status;
        }

        public bool ReprintTransaction()
        {
            ReprintWindow reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            reprintWindow.txtVoucherSeries.Focus();
            reprintWindow.cwin.ShowDialog();
            if (reprintWindow.cwin.OKClicked && reprintWindow.VoucherNo > 0 && !string.IsNullOrEmpty(reprintWindow.VoucherSeries))
            {
                if (!string.IsNullOrEmpty(EditProcess(reprintWindow.VoucherSeries, reprintWindow.VoucherNo)))
                {
                    _voucherSeries = reprintWindow.VoucherSeries;
                    voucherNo = reprintWindow.VoucherNo;
                    PrintMechanism();
                }
                RefreshTransaction();
            }
            return true;
        }

        public bool ConfigureTransaction()
        {
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        public bool ValidTransaction()
        {
            return DoTransactionValidation();
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.DateWiseRegister, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }
        #endregion

        #region Copy voucher
        /// <summary>The voucher typed in the copy box ("series number") fills the order as a new one.</summary>
        void ValidCopyVNo()
        {
            string[] text = vsd.GetVoucherSeriesAndVoucherNoBySpliting(txtCopyVNo.Text.Trim());
            int copyVoucherNo;
            if (text.Length < 2 || string.IsNullOrEmpty(text[0]) || !int.TryParse(text[1], out copyVoucherNo))
            {
                msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                return;
            }
            string result = ch.GetCopyVNoData(_fmData.MenuItemId, text[0], copyVoucherNo);
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                return;
            }
            bool bodyClearingRequired = true;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                if (!editMode)
                    bodyClearingRequired = msh.MessageBox(MessageType.Question, "Do you want to clear the data?", "Yes", "No");
                else
                    editMode = false;
            }
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(result), bodyClearingRequired, false);
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }
        #endregion

        #region Header and body handlers
        /// <summary>Enter in a header field moves on to the next field.</summary>
        void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && sender is UIElement)
                ((UIElement)sender).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchMaster, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchMaster);
        }

        void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.BranchMaster, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchMaster);
        }

        List<int> PartyGroup()
        {
            return LoginUserOptions.ShowOnlyCustomersInSales ? new MstTypeGroup().CustomerAccountsWithCashBankODAccounts : new MstTypeGroup().PartiesGroupWithCashBankODAccounts;
        }

        void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text != "\r")
                ch.comboCommonMstPreviewTextInputForAuto(PartyGroup(), sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
        }

        void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(PartyGroup(), sender as ComboBox, e, _viewModel.PartyList, MasterType.Account, _viewModel._headerData.Branch);
        }

        void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        void comboPartyAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(PartyGroup(), sender as ComboBox, e, _viewModel.PartyList, MasterType.PartyAlias, _viewModel._headerData.Branch);
        }

        void comboPartyAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(PartyGroup(), sender as ComboBox, e, _viewModel.PartyAliasList, MasterType.PartyAlias, _viewModel._headerData.Branch);
        }

        void comboContraAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.AllTypeOfBankCashODAccounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }

        void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Account, _viewModel._headerData.Branch);
        }

        void comboContraAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>The header's delivery date goes to every row.</summary>
        void btnDateFill_Click(object sender, RoutedEventArgs e)
        {
            foreach (SalesInvoicesBodyData data in _viewModel._bodyDataSource)
                data.DeliveryDate = _viewModel._headerData.DeliveryDate;
        }

        void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                AddWSProductToBody();
        }

        void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                AddWSProductToBody();
        }

        void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddWSProductToBody();
        }

        /// <summary>
        /// The product chosen in the product box becomes the blank last row's product (a new blank
        /// row follows), as when it is chosen in the grid.
        /// </summary>
        void AddWSProductToBody()
        {
            CommonMstData product = comboWSProduct.SelectedItem as CommonMstData;
            if (product == null || product.Id <= 0 || _viewModel._bodyDataSource.Count == 0)
                return;
            _viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1].Product = product;
            _viewModel._bodyDataSource.Add(new SalesInvoicesBodyData(_viewModel));
            comboWSProduct.SelectedItem = null;
        }
        #endregion
    }
}
