/*
 * Builds a retail point-of-sale screen: one constructor wires up the full sale screen, and the
 * other only tags labels with master type ids for a configuration view. On the sale path,
 * PrepareConstructorObjects creates the view model and helper objects, binds the header, summary
 * and body grids to view model data, and fills the combo boxes. It then applies screen
 * configuration, defaults and option-dependent features (loyalty points, inclusive sales, pole
 * display), attaches key handlers, applies user rights, and loads scheme data, styles and the last
 * bill. Order matters: the view model and helpers must exist before any binding or lookup uses
 * them. Later steps read header values that earlier steps set.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using RalbeFen.Helpers;
using System.Windows.Controls;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using SchemeType = TalleTor.LandevelEnums.SchemeType;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RetailPOSUC.xaml
    /// </summary>
    public partial class RetailPOSUC : UserControl
    {
        private string _voucherSeries = string.Empty;
        private string editedVoucherSeries = string.Empty;
        private bool editMode = false;
        private bool sendSMS = false;
        private bool sendEmail = false;
        private bool isCtrlKeyDown = false;
        private bool editDone = false;
        private bool deleteDone = false;
        private bool viewDone = false;
        private bool cancelDone = false;
        private bool reprintDone = false;

        //For SM Discounts Regarding Data
        private string discSchemeData = string.Empty;
        private string comboSchemeDataNew = string.Empty;
        /// <summary>
        /// Filled once during setup from the pole display configuration and then passed unchanged
        /// to every pole display call.
        /// </summary>
        private string SerialPort = string.Empty;

        /// <summary>
        /// Sale-screen constructor. fmData is kept for the rights checks in ApplyUserRights. A
        /// separate _posFMData is built with MenuItemId fixed to AccountingPOS; that id drives the
        /// view model and the last-bill lookup. InitializeComponent must run first so the named
        /// controls exist before PrepareConstructorObjects touches them.
        /// </summary>
        public RetailPOSUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;

            _posFMData = new LandevelMenuItemData();
            _posFMData.MenuItemId = Convert.ToInt32(MenuItemId.AccountingPOS);
            PrepareConstructorObjects();
        }
        /// <summary>
        /// Configuration constructor. The argument is not read. Only label TypeIds are set; no view
        /// model, helpers or event handlers are created on this path, and _fmData and _viewModel
        /// are not assigned here.
        /// </summary>
        public RetailPOSUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        /// <summary>
        /// Runs once the control is loaded and applies focus handling to the header panel. It is
        /// only attached on the sale path, which is also where ch is created.
        /// </summary>
        void RetailPOSUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(wpHeader);
           
        }
        private void PrepareConstructorObjects()
        {
            // Must come before the DataContext and ItemsSource assignments below, because they
            // read this object's fields.
            _viewModel = new RetailPOSViewModel(_posFMData.MenuItemId);
            _mph = new MasterPropertiesHelper();

            ch = new ConfigurationHelper();
            lh = new ListHelper();
            msh = default(MSGHelper);
            abh = new AccountBarcodeHelper();
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            smh = new SuperMarketHelper();
            sth = new SMTransactionHelper();
            pdh = new PoleDisplayHelper();

            sbConfigList = new List<SplitableBarcodeConfigurationData>();
            userRequiredBodyDict = new Dictionary<string, string>();

            //DataContext Settings for HeaderSection, SummarySection and BodyDataSection
            wpHeader.DataContext = _viewModel._headerData;
            // The summary panel and the last-voucher panel share one summary object. The values
            // written by GetLastBillDetailsFromSummaryTable therefore appear in the last-voucher
            // panel.
            wpSummary.DataContext = _viewModel._summaryData;
            wpLastVoucherDetails.DataContext = _viewModel._summaryData;

            // Several lists here are filtered by _headerData.Branch, so at this point they use
            // whatever branch the newly built header holds.
            ComboBoxesItemSources();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._summaryDataSource;
            
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            ApplyingScreenConfiguration();

            // Replaces the empty list created above with the splittable barcode configurations
            // returned by a new helper instance.
            sbConfigList = new SMTransactionHelper().GetSMSplitableBarcodeConfigurationDataListBaseOnLength();

            // Runs after ApplyingScreenConfiguration, so the Party and Customer values it copies
            // are whatever that call left in the header.
            ApplyDefaultValues();

            this.Loaded += RetailPOSUC_Loaded;
            //Events Assigning....
            txtBarcode.PreviewKeyDown += new KeyEventHandler(txtBarcode_PreviewKeyDown);
            txtMulCopyVNo.PreviewKeyDown += new KeyEventHandler(txtMulCopyVNo_PreviewKeyDown);
            txtMulDeliveries.PreviewKeyDown += new KeyEventHandler(txtMulDeliveries_PreviewKeyDown);

            _viewModel._headerData.Currency = ch.GetCompanyCurrency();

            // When loyalty points are enabled, reloads the loyalty account list and reads the
            // loyalty point rules for the header date.
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                _viewModel.LoyalityAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Group);
                GetCustomerLoyalityPointsDef();
            }
            if (LoginUserOptions.InclusiveInSales)
            {
                _viewModel._summaryData.Inclusive = true;
            }

            // The configuration is read and the serial port is derived from it before the first
            // display call. Both are stored in fields for later calls.
            if (LoginUserOptions.EnablePoleDisplay)
            {
                poleDisplayXEle = pdh.GetPoleDisplayConfigurationData();
                SerialPort = pdh.GetSerialPort(poleDisplayXEle);
                POSPoleDisplayProcess(1, null);
            }

            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            this.KeyDown += new KeyEventHandler(RetailPOSUC_KeyDown);
            this.KeyUp += new KeyEventHandler(RetailPOSUC_KeyUp);

            // Set after the company currency is assigned, so a new voucher starts at a rate of 1.
            _viewModel._headerData.ExchangeRate = 1;

            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);

            SetButtonsContent();
            ApplyUserRights();
            // Must exist before GetSchemesData, which appends free-product scheme elements to it.
            soFreeProXEleList = new List<XElement>();
            GetSchemesData();
            SetStylesToControls();

            // Looks up the last saved bill under the fixed POS menu id and shows it in the
            // summary.
            GetLastBillDetailsFromSummaryTable(smh.GetLastBillDetailsFromSummaryTableXElement(_posFMData.MenuItemId));
        }
        
        /// <summary>
        /// Checks the option again here, so callers don't need to. The helper receives the current
        /// header, the optional body row, the summary, the whole body source, the grid and the
        /// stored serial port.
        /// </summary>
        private void POSPoleDisplayProcess(int xeleNo, AccountingPOSBodyData bodyData)
        {
            if (LoginUserOptions.EnablePoleDisplay)
                pdh.PoleDisplay(xeleNo, poleDisplayXEle, _viewModel._headerData, bodyData, _viewModel._summaryData, _viewModel._bodyDataSource, dgBody, SerialPort);
        }

        /// <summary>
        /// Keeps separate configuration copies of Party and Customer, and stores the parent ids
        /// used for the card accounts.
        /// </summary>
        private void ApplyDefaultValues()
        {
            _viewModel._headerData.PartyForConfiguration = _viewModel._headerData.Party;
            _viewModel._headerData.CustomerForConfiguration = _viewModel._headerData.Customer;
            _viewModel.ConfigCardAccountParentsList = GetParentIdListForBankAccounts();
            
        }

        /// <summary>
        /// Parses the comma-separated GroupId of the first CustomLabel in spCardAccount into longs;
        /// for example, "12,40" gives [12, 40]. With no label or an empty GroupId, the result is an
        /// empty list. An empty entry such as "12,,40" makes Convert.ToInt64 throw a
        /// FormatException.
        /// </summary>
        private List<long> GetParentIdListForBankAccounts()
        {
            List<long> LongList = new List<long>();

            string groupIdsList = string.Empty;
            // ToList never returns null, so only the count check can fail.
            List<CustomLabel> cashAccountLabel = spCardAccount.Children.OfType<CustomLabel>().ToList();
            if (cashAccountLabel != null && cashAccountLabel.Count > 0)
                groupIdsList = cashAccountLabel[0].GroupId;

            if (!string.IsNullOrEmpty(groupIdsList))
            {
                string[] sArray = groupIdsList.Split(',');

                // Split never returns null and always yields at least one element, so this
                // condition holds whenever groupIdsList is non-empty.
                if (sArray != null && sArray.Count() > 0)
                {
                    foreach (string str in sArray)
                    {
                        LongList.Add(Convert.ToInt64(str));
                    }
                }
            }

            return LongList;
        }
        
        /// <summary>
        /// Assigns a fixed master type id to each configuration label. Some are MstTypeId members
        /// and some are literal numbers; the roundoff label uses the same 10 as comboRoundoffType.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblItems.TypeId = Convert.ToInt32(MstTypeId.Items);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            lblParty.TypeId = 22;
            lblSalesAccount.TypeId = Convert.ToInt32(MstTypeId.SalesAccounts);
            lblExSalesAccount.TypeId = Convert.ToInt32(MstTypeId.SalesAccounts);
            lblCashAccount.TypeId = Convert.ToInt32(MstTypeId.CashAccounts);
            lblCardAccount.TypeId = 24;
            lblCouponAccount.TypeId = Convert.ToInt32(MstTypeId.CouponsAccounts);
            lblLoyalityAccount.TypeId = 1;
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClassification);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceClassification);
            lblHeaderExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscountStructure);
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.FACustomersAgents);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.FASuppliersTransporters);
            lblRoundoffType.TypeId = 10;
        }
        
        /// <summary>
        /// The party, sales, cash, card and loyalty lists come from the database, filtered by the
        /// header branch. Most other combos bind to lists the view model already holds.
        /// </summary>
        private void ComboBoxesItemSources()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Account);
            comboBranch.ItemsSource = _viewModel.BranchList;

            _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Group, _viewModel._headerData.Branch);
            comboParty.ItemsSource = _viewModel.PartyList;

            _viewModel.SalesAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.SalesAccounts, MasterType.Group, _viewModel._headerData.Branch);
            comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;

            _viewModel.CashAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.CashAccounts, MasterType.Group, _viewModel._headerData.Branch);
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;

            _viewModel.CardAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.Group, _viewModel._headerData.Branch);
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;

            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboHeaderExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;
            comboDivision.ItemsSource = _viewModel.DivisionList;
            _viewModel.LoyalityAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().AccountsGroup, MasterType.Group, _viewModel._headerData.Branch);
            comboLoyalityAccount.ItemsSource = _viewModel.LoyalityAccountList;
            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            _viewModel.ProductList = lh.GetTop50MastersFromDataBase(MstTypeId.Items, MasterType.Group);

            comboItems.ItemsSource = _viewModel.ProductList;
            comboCurrency.ItemsSource = _viewModel.ProductList;

            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboCouponAccount.ItemsSource = _viewModel.CouponsAccountList;
            // Shares the same list instance as comboSalesAccount, so both combos show the same
            // items.
            comboExSalesAccount.ItemsSource = _viewModel.SalesAccountList;

            // Shares ExecutiveList with comboHeaderExecutive.
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
        }
        /// <summary>
        /// Sends the header date and reads the loyalty point rules from the result. Each child
        /// element overwrites the same fields, so the last element wins. If ForSaleValue, Points,
        /// MinPoints or PointValue is missing, .Value throws a NullReferenceException.
        /// </summary>
        private void GetCustomerLoyalityPointsDef()
        {
            XElement dataXEle = new XElement("Data", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd));

            string xeleResult = dch.GetResultFromDataBase(SPName.TransGetLoyalityPtDef.ToString(), dataXEle, TransType.AccountingPOS.ToString());

            if (!string.IsNullOrEmpty(xeleResult))
            {
                XElement xele = XElement.Parse(xeleResult);
                foreach (var item in xele.Elements())
                {
                    _viewModel._loyalityPointsDefData.AmountValue = Convert.ToDecimal(item.Attribute("ForSaleValue").Value);
                    _viewModel._loyalityPointsDefData.Points = Convert.ToDecimal(item.Attribute("Points").Value);
                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(item.Attribute("MinPoints").Value);
                    _viewModel._loyalityPointsDefData.PointsValue = Convert.ToDecimal(item.Attribute("PointValue").Value);
                    // MaxRedimPoints is optional; when it is absent, the previous value is kept.
                    if (item.Attribute("MaxRedimPoints") != null)
                        _viewModel._loyalityPointsDefData.MaxRedimPoints = Convert.ToDecimal(item.Attribute("MaxRedimPoints").Value);
                }
            }
        }
        /// <summary>
        /// Assigns master type ids to the combo boxes. comboRoundoffType gets the literal 10 rather
        /// than an MstTypeId member.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
            comboParty.TypeId = Convert.ToInt32(MstTypeId.PartyAccount);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClassification);
            comboCashAccount.TypeId = Convert.ToInt32(MstTypeId.CashAccounts);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.PriceClassification);
            comboLocation.TypeId = Convert.ToInt32(MstTypeId.Location);
            comboRoundoffType.TypeId = 10;
            comboCardAccount.TypeId = Convert.ToInt32(MstTypeId.BankAccounts);
            comboDiscStructure.TypeId = Convert.ToInt32(MstTypeId.DiscountStructure);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
            comboCouponAccount.TypeId = Convert.ToInt32(MstTypeId.CouponsAccounts);
            comboHeaderExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboItems.TypeId = Convert.ToInt32(MstTypeId.Items);
        }

        /// <summary>
        /// A permission value of 0 collapses the matching button panel. Any other value leaves the
        /// visibility set in markup. Only these five rights are checked, and _fmData must already
        /// be assigned.
        /// </summary>
        private void ApplyUserRights()
        {
            if (_fmData.CanSave == 0)
            {
                spSave.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanEdit == 0)
            {
                spEdit.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanPrint == 0)
            {
                spPrint.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanReprint == 0)
            {
                spReprint.Visibility = Visibility.Collapsed;
            }
            if (_fmData.CanConfiguration == 0)
            {
                spConfiguration.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Each button gets its content and icon from the helper. The refresh button's image is
        /// then resized to 25 wide and 21 high.
        /// </summary>
        private void SetButtonsContent()
        {
            sth.SetButtonsContentAndImage(btnTender, "Tender.ico");
            sth.SetButtonsContentAndImage(btnSave, "Save.ico");
            sth.SetButtonsContentAndImage(btnPrint, "Print.ico");
            sth.SetButtonsContentAndImage(btnHold, "Hold.ico");
            sth.SetButtonsContentAndImage(btnEdit, "Edit.ico");
            sth.SetButtonsContentAndImage(btnConfiguration, "Configuration.ico");
            sth.SetButtonsContentAndImage(btnExchange, "Exchange.ico");
            sth.SetButtonsContentAndImage(btnDiscounts, "Discount.ico");
            sth.SetButtonsContentAndImage(btnReprint, "Reprint.ico");
            sth.SetButtonsContentAndImage(btnSearchPanel, "SP.ico");
            sth.SetButtonsContentAndImage(btnChargesAndDeductions, "CD.ico");
            sth.SetButtonsContentAndImage(btnRefresh, "Refresh.ico");
            sth.SetButtonsContentAndImage(btnCustomerInfo, "CustomerInfo.ico");
            
            // The resize only happens if the helper produced a StackPanel whose first child is an
            // Image; any other layout leaves the button unchanged.
            if (btnRefresh.Content != null)
            {
                StackPanel stk = btnRefresh.Content as StackPanel;
                if (stk != null)
                {
                    if (stk.Children != null && stk.Children.Count > 0)
                    {
                        Image img = stk.Children[0] as Image;
                        if (img != null)
                        {
                            img.Height = 21;
                            img.Width = 25;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// When product-wise schemes are enabled, the same stored procedure is called four times
        /// with the header date and a different SchemeType. Free-product rows are parsed into
        /// soFreeProXEleList, and the other three results are kept as raw strings on the view
        /// model. When the option is off, nothing is loaded and the list stays empty.
        /// </summary>
        private void GetSchemesData()
        {
            if (LoginUserOptions.EnableProductWiseSchemes)
            {
                //FreeProduct Discounts
                XElement FreeProductDatakXele = new XElement("Scheme",
                                                new XElement("SchemeData",
                                                                    new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                                                                    new XAttribute("SchemeType", (int)SchemeType.FreeProduct)));
                string FreeProductData = dch.GetResultFromDataBase(SPName.TransGetSchemeDiscounts.ToString(), FreeProductDatakXele, TransType.SchemeOnProducts.ToString());
                if (!string.IsNullOrEmpty(FreeProductData))
                {
                    // XElement.Parse throws an XmlException on malformed text rather than
                    // returning null.
                    XElement xeleFreeProd = XElement.Parse(FreeProductData);
                    if (xeleFreeProd != null && xeleFreeProd.HasElements)
                    {
                        foreach (var item in xeleFreeProd.Elements())
                        {
                            soFreeProXEleList.Add(item);
                        }
                    }
                }

                //Discount Schemes
                XElement DiscountSchemeDatakXele = new XElement("Scheme",
                                                    new XElement("SchemeData",
                                                                        new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                                                                        new XAttribute("SchemeType", (int)SchemeType.Discount)));
                // Kept unparsed; the string is stored on the view model as returned.
                _viewModel.discSchemeData = dch.GetResultFromDataBase(SPName.TransGetSchemeDiscounts.ToString(), DiscountSchemeDatakXele, TransType.SchemeOnProducts.ToString());

                //Combo Products
                XElement ComboSchemeDatakXele = new XElement("Scheme",
                                                new XElement("SchemeData",
                                                                    new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                                                                    new XAttribute("SchemeType", (int)SchemeType.ComboProducts)));
                _viewModel.comboSchemeDataNew = dch.GetResultFromDataBase(SPName.TransGetSchemeDiscounts.ToString(), ComboSchemeDatakXele, TransType.SchemeOnProducts.ToString());

                //Bill qty based DiscountSchemes
                XElement BillQtyBasedDiscSchemekXele = new XElement("Scheme",
                                                    new XElement("SchemeData",
                                                                        new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                                                                        new XAttribute("SchemeType", (int)SchemeType.QtyBaseDiscount)));
                _viewModel.qtyBaseDiscSchemeData = dch.GetResultFromDataBase(SPName.TransGetSchemeDiscounts.ToString(), BillQtyBasedDiscSchemekXele, TransType.SchemeOnProducts.ToString());
            }
        }

        /// <summary>
        /// Copies the last bill's voucher number, quantity, value and refund into the summary. Each
        /// child overwrites the same fields, so the last one wins. A missing attribute leaves its
        /// earlier value. A null or empty element changes nothing.
        /// </summary>
        private void GetLastBillDetailsFromSummaryTable(XElement dataXele)
        {
            if (dataXele != null && dataXele.HasElements)
            {
                foreach (var item in dataXele.Elements())
                {
                    if (item.Attribute("VoucherNo") != null)
                        _viewModel._summaryData.LastVno = item.Attribute("VoucherNo").Value;

                    if (item.Attribute("Qty") != null)
                        _viewModel._summaryData.LastBillQuantity = Convert.ToDecimal(item.Attribute("Qty").Value);

                    if (item.Attribute("BillValue") != null)
                        _viewModel._summaryData.LastBillValue = Convert.ToDecimal(item.Attribute("BillValue").Value);

                    if (item.Attribute("Refund") != null)
                        _viewModel._summaryData.LastBillRefund = Convert.ToDecimal(item.Attribute("Refund").Value);
                }
            }
        }

        /// <summary>
        /// Applies colour styles to the buttons, text boxes, labels, group boxes and both grids.
        /// Runs near the end of setup, after the screen configuration has been applied.
        /// </summary>
        private void SetStylesToControls()
        {
            StylesHelper sh = new StylesHelper();
            btnTender.Style = sh.ButtonStyle("SeaGreen");
            btnSave.Style = sh.ButtonStyle("CadetBlue");
            btnPrint.Style = sh.ButtonStyle("PaleVioletRed");
            btnHold.Style = sh.ButtonStyle("SteelBlue");
            btnChargesAndDeductions.Style = sh.ButtonStyle("LightSlateGray");
            btnEdit.Style = sh.ButtonStyle("Tan");
            btnExchange.Style = sh.ButtonStyle("FireBrick");
            btnDiscounts.Style = sh.ButtonStyle("MediumSeaGreen");
            btnReprint.Style = sh.ButtonStyle("Tomato");
            btnSearchPanel.Style = sh.ButtonStyle("Sienna");
            btnRefresh.Style = sh.ButtonStyle("Teal");
            btnConfiguration.Style = sh.ButtonStyle("DarkOrchid");
            btnCustomerInfo.Style = sh.ButtonStyle("RosyBrown");
            btnPendingOrders.Style = sh.ButtonStyle("DarkKhaki");
            btnMore.Style = sh.ButtonStyle("IndianRed");
            
            txtProduct.Style = sh.TextBoxStyle("Pink");
            txtProductRate.Style = sh.TextBoxStyle("Pink");
            txtBillValue.Style = sh.TextBoxStyle("Chartreuse");
            txtRefund.Style = sh.TextBoxStyle("Pink");
            txtRoundoff.Style = sh.TextBoxStyle("Pink");
            txtLastVNo.Style = sh.TextBoxStyle("SkyBlue");
            txtLastBillQuantity.Style = sh.TextBoxStyle("SkyBlue");
            txtLastBillValue.Style = sh.TextBoxStyle("SkyBlue");
            txtLastBR.Style = sh.TextBoxStyle("SkyBlue");

            lblRoundoff.Foreground = Brushes.DarkGreen;
            lblBillValue.Foreground = Brushes.DodgerBlue;
            lblRefund.Foreground = Brushes.DarkGreen;
            lblLastVNo.Foreground = Brushes.DarkGreen;
            lblLastBillQuantity.Foreground = Brushes.DarkGreen;
            lblLastBillValue.Foreground = Brushes.DarkGreen;
            lblLastBR.Foreground = Brushes.DarkGreen;

            gbHeader.Style = sh.GroupBoxStyle("Moccasin");
            gbSummary.Style = sh.GroupBoxStyle("Khaki");
            gbLastVoucherDetails.Style = sh.GroupBoxStyle("Khaki");
            gbButtons.Style = sh.GroupBoxStyle("LightGreen");

            dgBody.ColumnHeaderStyle = sh.DataGridColumnHeaderStyle("SeaGreen");
            dgBody.RowHeaderStyle = sh.DataGridRowHeaderStyle("SeaGreen");
            dgBody.RowStyle = sh.DataGridRowSelectedStyle("Coral");
            dgBody.Style = sh.DataGridStyle("Lavender");

            // Only body columns that are visible and read-only at this moment get the read-only
            // cell style. A column shown later keeps its default style.
            foreach (var item in dgBody.Columns)
            {
                if (item.Visibility == Visibility.Visible && item.IsReadOnly)
                {
                    item.CellStyle = sh.DataGridCellReadOnlyStyle("LightBlue");
                }
            }
            dgFooter.RowHeaderStyle = sh.DataGridFooterHeaderStyle("MediumAquamarine");
            dgFooter.RowBackground = sh.GetBrushByColor("MediumAquamarine");

            // Every footer column visible at this moment gets the footer cell style, whether it is
            // read-only or not.
            foreach (var item in dgFooter.Columns)
            {
                if (item.Visibility == Visibility.Visible)
                {
                    item.CellStyle = sh.DataGridFooterCellReadOnlyStyle();
                }
            }
        }
    }
}
