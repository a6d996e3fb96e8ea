/*
 * Sets up the advanced POS sales screen: it creates the helpers and the view model, binds the
 * header, summary and grids to the view model's data, applies the per-role screen configuration
 * and the user rights, and loads lookup data. That data includes the party and account lists, the
 * loyalty point rules, the last bill totals and the active schemes, most of it from stored
 * procedures that take and return XML. When the loyalty card box loses focus, the card number is
 * looked up and the returned customer details and points are copied into the view model's header
 * and summary data. PrepareConstructorObjects1 runs the setup in a fixed order, because later
 * steps read values and panel visibilities that earlier steps set.
 */
#region USING NAMESPACES
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using GarlaRex;
using BrivaVio;
using FenlaTra;
using System.Timers;
using System.Windows.Data;
using Newtonsoft.Json;
using DevExpress.Xpf.Core;
using System.Drawing.Printing;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MstTypeGroup = TalleTor.MstTypeGroup;
using Constants = TalleTor.Constants;

#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPOSAdvancedUC.xaml
    /// </summary>
    public partial class AccountingPOSAdvancedUC : UserControl
    {
        /// <summary>
        /// Builds every helper, the view model and the bindings, then loads data. The view model
        /// must exist before any DataContext or ItemsSource is set, and the grids must have their
        /// sources before ApplyingScreenConfiguration reshapes their columns.
        /// </summary>
        private void PrepareConstructorObjects1()
        {
            // The view model, the last bill query and the screen configuration all work from this
            // menu item id, so it is set first.
            menuItemId = Convert.ToInt32(LandevelEnums.MenuItemId.TaxableSalesAccountingPOSAdvanced);
            myStyle = new ResourceDictionary();
            // The pack URI loads the resource dictionary from the LandevelResourcesLib assembly
            // rather than from this one, so that assembly must ship with the application.
            myStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/DataGridCellStyle.xaml",
                UriKind.RelativeOrAbsolute);
            dgBody.RowStyle = (Style)myStyle["DataGridRowIsSelectedStyle"];
            abh = new AccountBarcodeHelper();
            sth = new SMTransactionHelper();
            ch = new ConfigurationHelper();
            lh = new TalleTor.Helpers.ListHelper();
            ih = new ImportHelper();
            dch = new DataConnHelper();
            smh = new SuperMarketHelper();
            mph = new MasterPropertiesHelper();
            pdh = new PoleDisplayHelper();
            vdh = new VoucherSeriesNoDisplayHelper();

            sbConfigList = new List<SplitableBarcodeConfigurationData>();

            // Passed by ref to the body configuration helper in ApplyingScreenConfiguration, which
            // may fill or replace it.
            userRequiredBodyDict = new Dictionary<string, string>();

            // The view model owns the header, summary, body and footer data that every panel and
            // grid below binds to.
            _viewModel = new AccountingPOSAdvancedViewModel(menuItemId);
            wpVoucherDisplay.Margin = new Thickness(120, 0, 0, 1);
            // The customer, header and voucher display panels share one header data object, so an
            // edit in one panel shows in the others.
            wpCustomer.DataContext = _viewModel._headerData;
            wpHeader.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._summaryData;

            #region Behaviours

            // Combo lists are loaded before the screen configuration runs, so the configuration
            // helper works against combos that already have their items.
            AssaignComboBoxesItemSources();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;

            // Must come after the grids get their ItemsSource, because the body configuration is
            // applied to dgBody and dgFooter directly.
            ApplyingScreenConfiguration();
            // Runs after the configuration step, so the ForConfiguration copies hold whatever
            // header values exist at that point.
            ApplyDefaultValues();
            /// Set roundoff account
            _viewModel.SetRoundoffAccountByLoginUserSession();

            #endregion

            #region Binding

            // Handlers are attached only after the data and configuration are in place, so none of
            // them fires during setup.
            dgBody.LoadingRow += dgBody_LoadingRow;

            this.KeyDown += AccountingPOSAdvancedUC_KeyDown;
            this.KeyUp += AccountingPOSAdvancedUC_KeyUp;

            txtLCardNo.LostFocus += txtLCardNo_LostFocus;
            txtBarcode.PreviewKeyDown += txtBarcode_PreviewKeyDown;
            txtSplitableBarcode.PreviewKeyDown += txtSplitableBarcode_PreviewKeyDown;
            txtCustomer.PreviewKeyDown += txtCustomer_PreviewKeyDown;

            #endregion

            this.Loaded += AccountingPOSAdvancedUC_Loaded;
            // Fills the last voucher number, bill value, quantity and refund in the header from
            // the summary table for this menu item.
            GetLastBillDetailsFromSummaryTable(smh.GetLastBillDetailsFromSummaryTableXElement(menuItemId));
            SetButtonsContent();
            // Starts each bill at an exchange rate of 1, after the last bill details have been
            // loaded.
            _viewModel._headerData.ExchangeRate = 1;
            // _fmData must already hold the menu rights when this runs; each right that is 0
            // collapses its button panel.
            ApplyUserRights();
            GetCustomerLoyalityPointsDef();
            GetSchemesData();

            // When the option is off, Inclusive keeps whatever value the summary data already had.
            if (TalleTor.Constants.LoginUserOptions.InclusiveInSales)
            {
                _viewModel._summaryData.Inclusive = true;
            }

            // Hidden, not Collapsed, so the control keeps its layout space and the panels around
            // it do not shift.
            if (!TalleTor.Constants.LoginUserOptions.EnableBillDiscRateAuthenticationInSM)
                billdiscRateModify.Visibility = Visibility.Hidden;

            // The pole display is set up only when the option is on: the configuration is read
            // first because the serial port comes from it, and then the default message is sent
            // with no line data.
            if (TalleTor.Constants.LoginUserOptions.EnablePoleDisplay)
            {
                poleDisplayXEle = pdh.GetPoleDisplayConfigurationData();

                SerialPort = pdh.GetSerialPort(poleDisplayXEle);

                //  Pole Display Logic
                POSPoleDisplayProcess(Convert.ToInt32(LandevelEnums.PoleDisplayProcessTypes.ShowDefaultMsg), null);
            }

            // Reads the visibilities of the customer panels, so it must run after
            // ApplyingScreenConfiguration has been given wpCustomer.
            HideCustomerGroupBox();
            HideCustomButtons();
            // The short description combo starts with the top 50 item masters rather than the full
            // item list.
            ProductsList = lh.GetTop50MastersFromDataBase(Convert.ToInt32(LandevelEnums.MstTypeId.Items), LandevelEnums.MasterType.Master);
            comboShortDesc.ItemsSource = ProductsList;
            sbConfigList = sth.GetSMSplitableBarcodeConfigurationDataListBaseOnLength();

        }

        /// <summary>
        /// Shows the three loyalty panels only when the view model's menu item id equals the
        /// taxable POS advanced id; otherwise their visibility stays as set earlier.
        /// </summary>
        private void HideCustomButtons()
        {
            if (_viewModel._menuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.TaxableSalesAccountingPOSAdvanced))
            {
                spLCardNo.Visibility = Visibility.Visible;
                spLCI.Visibility = Visibility.Visible;
                spLR.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Reads the loyalty point rules that are in force on the bill date into the view model.
        /// When the result is empty the rules keep their prior values.
        /// </summary>
        private void GetCustomerLoyalityPointsDef()
        {
            XElement xele = new XElement(LandevelEnums.XMLELEMENT.Data.ToString(), new XAttribute(LandevelEnums.XMLATTRIBUTE.Date.ToString(), _viewModel._headerData.DateAsyyyyMMdd));
            String resultStr = dch.GetResultFromDataBase(LandevelEnums.SPName.PSP_GETCUSTOMERLOYALITYPOINTSCONFIG.ToString(), xele, LandevelEnums.TransType.UI.ToString());
            if (!String.IsNullOrEmpty(resultStr))
            {
                XElement rxele = XElement.Parse(resultStr);
                // Each child element overwrites the same four values, so when several rows come
                // back the last one wins.
                foreach (XElement xel in rxele.Elements())
                {
                    // All four attributes are required: a missing one throws at .Value, and a
                    // non-numeric one throws in Convert.ToDecimal.
                    _viewModel._loyalityPointsDefData.AmountValue = Convert.ToDecimal(xel.Attribute(LandevelEnums.XMLATTRIBUTE.ForSaleValue.ToString()).Value);
                    _viewModel._loyalityPointsDefData.Points = Convert.ToDecimal(xel.Attribute(LandevelEnums.XMLATTRIBUTE.Points.ToString()).Value);
                    _viewModel._loyalityPointsDefData.MinimumPoints = Convert.ToDecimal(xel.Attribute(LandevelEnums.XMLATTRIBUTE.MinPoints.ToString()).Value);
                    _viewModel._loyalityPointsDefData.PointsValue = Convert.ToDecimal(xel.Attribute(LandevelEnums.XMLATTRIBUTE.PointValue.ToString()).Value);
                }
            }
        }

        /// <summary>
        /// Runs on every focus loss, so the lookup repeats even when the card number has not
        /// changed.
        /// </summary>
        void txtLCardNo_LostFocus(object sender, RoutedEventArgs e)
        {
            GetCustomerLoyalityPointsAndCustomerInfoNew();
        }


        /// <summary>
        /// Looks up the typed card number and loads its customer into the bill. An empty card
        /// number does nothing.
        /// </summary>
        private void GetCustomerLoyalityPointsAndCustomerInfoNew()
        {
            if (!String.IsNullOrEmpty(_viewModel._headerData.CardNo))
            {

                // Request shape: a LoyalityPoints root with one LoyalityPointsData child that
                // carries the card number as the LCardNo attribute.
                XElement xele = new XElement(LandevelEnums.XMLELEMENT.LoyalityPoints.ToString(), new XElement(LandevelEnums.XMLELEMENT.LoyalityPointsData.ToString(), new XAttribute(LandevelEnums.XMLATTRIBUTE.LCardNo.ToString(), _viewModel._headerData.CardNo)));
                String resultStr = dch.GetResultFromDataBase(LandevelEnums.SPName.PsP_GetLoyalityPointsDetailsNew.ToString(), xele, LandevelEnums.TransType.BI.ToString());
                if (!String.IsNullOrEmpty(resultStr))
                {
                    XElement rxele = XElement.Parse(resultStr);
                    // Each returned row goes through LoyaltyPoints with mode false, because the
                    // card number is already in the header and must not be overwritten.
                    foreach (XElement xel in rxele.Elements())
                    {
                        LoyaltyPoints(xel, false);
                    }
                    // Locks the party combo after a successful lookup, so the bill stays on the
                    // card holder's account.
                    comboParty.IsEnabled = false;
                }
                else
                {
                    // An empty result means the card is unknown; choosing OK opens the card issue
                    // process with true, and Cancel leaves the header as it was.
                    if (msh.MessageBox(LandevelEnums.MessageType.Information, "Ther is no data for given card.\n You want to create a new card ?", "OK", "Cancel"))
                        LoyalityCardIssueBtnClickProcess(true);
                }
            }
        }

        /// <summary>
        /// Copies one loyalty row into the header and summary data. MstId and AvailablePoints must
        /// be present, while the other attributes are optional and keep their earlier values when
        /// missing.
        /// </summary>
        public void LoyaltyPoints(XElement xele, bool mode)
        {
            PrivoLia.CommonMstData xmData = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute(LandevelEnums.XMLATTRIBUTE.MstId.ToString()).Value);
            // The party is matched against the loaded PartyList, so the combo's bound selection
            // points to an item in its own list.
            _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(xmData, _viewModel.PartyList);
            _viewModel._summaryData.AvailableLoyalityPoints = Convert.ToDecimal(xele.Attribute(LandevelEnums.XMLATTRIBUTE.AvailablePoints.ToString()).Value);
            // Clears any redemption from a previous customer, so the points to redeem always start
            // at zero for the newly loaded card.
            _viewModel._summaryData.RedimLoyalityPoints = 0;
            _viewModel._summaryData.RedimValue = 0;
            if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.CustomerName.ToString()) != null) _viewModel._headerData.Customer = xele.Attribute(LandevelEnums.XMLATTRIBUTE.CustomerName.ToString()).Value;
            // Only mode true takes the card number from the row, for callers that do not already
            // have it in the header.
            if (mode)
            {
                if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.CardNo.ToString()) != null) _viewModel._headerData.CardNo = xele.Attribute(LandevelEnums.XMLATTRIBUTE.CardNo.ToString()).Value;
            }
            if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.MobileNo.ToString()) != null) _viewModel._headerData.MobileNo = xele.Attribute(LandevelEnums.XMLATTRIBUTE.MobileNo.ToString()).Value;
            if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.Address1.ToString()) != null) _viewModel._headerData.Address1 = xele.Attribute(LandevelEnums.XMLATTRIBUTE.Address1.ToString()).Value;
            if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.Address2.ToString()) != null) _viewModel._headerData.Address2 = xele.Attribute(LandevelEnums.XMLATTRIBUTE.Address2.ToString()).Value;
            if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.Address3.ToString()) != null) _viewModel._headerData.Address3 = xele.Attribute(LandevelEnums.XMLATTRIBUTE.Address3.ToString()).Value;
            if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.Email.ToString()) != null) _viewModel._headerData.Email = xele.Attribute(LandevelEnums.XMLATTRIBUTE.Email.ToString()).Value;
            if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.RefBillNo.ToString()) != null) _viewModel._headerData.RefBillNo = xele.Attribute(LandevelEnums.XMLATTRIBUTE.RefBillNo.ToString()).Value;
            // Broker, Waybill and Vehicle mirror Address1 to Address3 after those are set. If
            // Address1 was absent, Broker gets the previous Address1 value.
            _viewModel._headerData.Broker = _viewModel._headerData.Address1;
            _viewModel._headerData.Waybill = _viewModel._headerData.Address2;
            _viewModel._headerData.Vehicle = _viewModel._headerData.Address3;
        }

        /// <summary>
        /// Loads or binds every header combo's item source. The lists fetched here are filtered by
        /// _headerData.Branch as it stands at construction time, and the others come ready-made
        /// from the view model.
        /// </summary>
        private void AssaignComboBoxesItemSources()
        {
            #region Combo Boxes - Top 50 Item Sources

            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Branch, LandevelEnums.MasterType.SubMasterVoucherType);
            comboBranch.ItemsSource = _viewModel.BranchList;
            // The option chooses which account group fills the party list;
            // SettingMstTypeIdsToCustomLabelsForConfiguration switches lblParty on the same
            // option.
            if (TalleTor.Constants.LoginUserOptions.ShowOnlyCustomersInSales)
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, LandevelEnums.MasterType.Master, _viewModel._headerData.Branch);
            }
            else
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, LandevelEnums.MasterType.Master, _viewModel._headerData.Branch);
            }
            comboParty.ItemsSource = _viewModel.PartyList;
            _viewModel.SalesAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(LandevelEnums.MstTypeId.SalesAccounts, LandevelEnums.MasterType.Master, _viewModel._headerData.Branch);
            comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
            _viewModel.CashAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(LandevelEnums.MstTypeId.CashAccounts, LandevelEnums.MasterType.Master, _viewModel._headerData.Branch);
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            _viewModel.CardAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().BankODAssetsAccountsGroup, LandevelEnums.MasterType.Master, _viewModel._headerData.Branch);
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            // These sources are already built inside the view model, so they are only bound here
            // and not fetched.
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboHeaderExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;

            _viewModel.LoyalityAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().AccountsGroup, LandevelEnums.MasterType.Master, _viewModel._headerData.Branch);
            comboLoyalityAccount.ItemsSource = _viewModel.LoyalityAccountList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboCouponAccount.ItemsSource = _viewModel.CouponsAccountList;

            _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            #endregion
        }

        /// <summary>
        /// Copies the last bill's number, value, quantity and refund into the header. A null or
        /// childless element leaves them unchanged, and each attribute is optional.
        /// </summary>
        private void GetLastBillDetailsFromSummaryTable(XElement dataXele)
        {
            if (dataXele != null && dataXele.HasElements)
            {
                foreach (XElement xele in dataXele.Elements())
                {
                    if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.VoucherNo.ToString()) != null) _viewModel._headerData.LastVNo = xele.Attribute(LandevelEnums.XMLATTRIBUTE.VoucherNo.ToString()).Value;
                    // Convert.ToDecimal parses with the current culture, so the stored value must
                    // use that culture's decimal separator.
                    if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.BillValue.ToString()) != null) _viewModel._headerData.LastBillValue = Convert.ToDecimal(xele.Attribute(LandevelEnums.XMLATTRIBUTE.BillValue.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.Qty.ToString()) != null) _viewModel._headerData.LastTotalQty = Convert.ToDecimal(xele.Attribute(LandevelEnums.XMLATTRIBUTE.Qty.ToString()).Value);
                    if (xele.Attribute(LandevelEnums.XMLATTRIBUTE.Refund.ToString()) != null) _viewModel._headerData.LastBillRefund = Convert.ToDecimal(xele.Attribute(LandevelEnums.XMLATTRIBUTE.Refund.ToString()).Value);
                }
            }
        }

        /// <summary>
        /// Gives each toolbar button its icon, loaded from the ICONS folder under the application's
        /// base directory.
        /// </summary>
        private void SetButtonsContent()
        {
            string tenderIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Tender.ico";
            sth.SetButtonContent(btnTender, tenderIconFileName);

            string saveIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Save.ico";
            sth.SetButtonContent(btnSave, saveIconFileName);

            string printIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Print.ico";
            sth.SetButtonContent(btnPrint, printIconFileName);

            string holdIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Hold.ico";
            sth.SetButtonContent(btnHold, holdIconFileName);

            string unholdIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\UnHold.ico";
            sth.SetButtonContent(btnOnHold, unholdIconFileName);

            string editIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Edit.ico";
            sth.SetButtonContent(btnEdit, editIconFileName);

            string reprintIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Reprint.ico";
            sth.SetButtonContent(btnReprint, reprintIconFileName);

            string deleteIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Delete.ico";
            sth.SetButtonContent(btnDelete, deleteIconFileName);

            string spIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\SP.ico";
            sth.SetButtonContent(btnSearchPanel, spIconFileName);

            string icIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\IC.ico";
            sth.SetButtonContent(btnIC, icIconFileName);

            string configurationIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Configuration.ico";
            sth.SetButtonContent(btnConfiguration, configurationIconFileName);

            string exchangeIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Exchange.ico";
            sth.SetButtonContent(btnExchange, exchangeIconFileName);

            string cdIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\CD.ico";
            sth.SetButtonContent(btnChargesAndDeductions, cdIconFileName);

            string printDesignIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\PrintDesign.ico";
            sth.SetButtonContent(btnPrintDesign, printDesignIconFileName);

            string cvIconFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\CV.ico";
            sth.SetButtonContent(btnCreditVoucher, cvIconFileName);

            string CustomerInfoFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\CustomerInfo.ico";
            sth.SetButtonContent(btnCustomerInfo, CustomerInfoFileName);

            string RefreshFileName = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Refresh.ico";
            sth.SetButtonContent(btnRefresh, RefreshFileName);
            // Resizes the refresh icon to 25 by 21 only when the helper produced a StackPanel
            // whose first child is an Image; any other content is left as it is.
            if (btnRefresh.Content != null)
            {
                StackPanel sp = btnRefresh.Content as StackPanel;
                if (sp != null)
                {
                    if (sp.Children != null && sp.Children.Count > 0)
                    {
                        System.Windows.Controls.Image image = sp.Children[0] as System.Windows.Controls.Image;
                        if (image != null)
                        {
                            image.Height = 21;
                            image.Width = 25;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Each right that equals 0 collapses its panel, and any other value leaves the panel as
        /// configured.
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
            if (_fmData.CanPrintDesign == 0)
            {
                spPrintDesign.Visibility = Visibility.Collapsed;
            }
            // Without the print right, the Tender panel is collapsed together with Print.
            if (_fmData.CanPrint == 0)
            {
                spTender.Visibility = Visibility.Collapsed;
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
            if (_fmData.CanDelete == 0)
            {
                spDelete.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Makes three calls to the same active schemes procedure for the bill date with scheme
        /// types D, CD and B. Each raw XML result string is kept for later use, so a date change
        /// needs this method to run again.
        /// </summary>
        private void GetSchemesData()
        {
            XElement discountSchemeXele = new XElement(LandevelEnums.XMLELEMENT.Scheme.ToString(), new XElement(LandevelEnums.XMLELEMENT.SchemeData.ToString(),
                new XAttribute(LandevelEnums.XMLATTRIBUTE.Date.ToString(), _viewModel._headerData.DateAsyyyyMMdd),
                new XAttribute(LandevelEnums.XMLATTRIBUTE.SchemeType.ToString(), LandevelEnums.SchemeType.D)));
            schemeData = dch.GetResultFromDataBase(LandevelEnums.SPName.PSP_GetActiveSchemes.ToString(), discountSchemeXele, LandevelEnums.TransType.INL.ToString());

            discountSchemeXele = new XElement(LandevelEnums.XMLELEMENT.Scheme.ToString(), new XElement(LandevelEnums.XMLELEMENT.SchemeData.ToString(),
                new XAttribute(LandevelEnums.XMLATTRIBUTE.Date.ToString(), _viewModel._headerData.DateAsyyyyMMdd),
                new XAttribute(LandevelEnums.XMLATTRIBUTE.SchemeType.ToString(), LandevelEnums.SchemeType.CD)));
            comboSchemeData = dch.GetResultFromDataBase(LandevelEnums.SPName.PSP_GetActiveSchemes.ToString(), discountSchemeXele, LandevelEnums.TransType.INL.ToString());

            discountSchemeXele = new XElement(LandevelEnums.XMLELEMENT.Scheme.ToString(), new XElement(LandevelEnums.XMLELEMENT.SchemeData.ToString(),
                new XAttribute(LandevelEnums.XMLATTRIBUTE.Date.ToString(), _viewModel._headerData.DateAsyyyyMMdd),
                new XAttribute(LandevelEnums.XMLATTRIBUTE.SchemeType.ToString(), LandevelEnums.SchemeType.B)));
            discSchemeData = dch.GetResultFromDataBase(LandevelEnums.SPName.PSP_GetActiveSchemes.ToString(), discountSchemeXele, LandevelEnums.TransType.INL.ToString());
        }

        /// <summary>
        /// Shows the customer group box when any of its five panels is visible and splits the
        /// header 24* to 76*, so the box gets 24 percent of the width. When all five are hidden, it
        /// collapses the box and gives the second column the full 100*.
        /// </summary>
        private void HideCustomerGroupBox()
        {
            if (spCustomer.Visibility == System.Windows.Visibility.Visible || spCode.Visibility == System.Windows.Visibility.Visible || spDescription.Visibility == System.Windows.Visibility.Visible || spPriceList.Visibility == System.Windows.Visibility.Visible || spCTransporter.Visibility == Visibility.Visible)
            {
                gbCustomer.Visibility = System.Windows.Visibility.Visible;
                GridLength one = new GridLength(24, GridUnitType.Star);
                // The header grid must define at least two columns, or these indexers throw.
                headerGrid.ColumnDefinitions[0].Width = one;
                GridLength two = new GridLength(76, GridUnitType.Star);
                headerGrid.ColumnDefinitions[1].Width = two;
            }
            else
            {
                gbCustomer.Visibility = System.Windows.Visibility.Collapsed;
                GridLength one = new GridLength(0, GridUnitType.Star);
                headerGrid.ColumnDefinitions[0].Width = one;
                GridLength two = new GridLength(100, GridUnitType.Star);
                headerGrid.ColumnDefinitions[1].Width = two;
            }
        }

        /// <summary>
        /// Keeps the starting card, credit, price list and party values in separate
        /// ForConfiguration properties, apart from the values the user edits on the bill.
        /// </summary>
        private void ApplyDefaultValues()
        {
            /// Defining cash and credit booleans for according cards opening
            _viewModel._headerData.ByCardForConfiguration = _viewModel._headerData.ByCard;
            _viewModel._headerData.IsCreditBillForConfiguration = _viewModel._headerData.IsCreditBill;
            _viewModel._headerData.PriceListForConfiguration = _viewModel._headerData.PriceList;
            _viewModel._headerData.PartyForConfiguration = _viewModel._headerData.Party;
        }

        /// <summary>
        /// Gives each configurable label the master type id it edits. lblParty follows the same
        /// ShowOnlyCustomersInSales choice as the party list.
        /// </summary>
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblCurrency.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Currency);
            lblExchangeRateType.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.ExchangeType);
            lblLocation.TypeId = 8;
            lblStorageBin.TypeId = 9;
            if (TalleTor.Constants.LoginUserOptions.ShowOnlyCustomersInSales)
                lblParty.TypeId = 22;
            else
                lblParty.TypeId = 5;
            lblSalesAccount.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.SalesAccounts);
            lblCashAccount.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.CashAccounts);
            lblCardAccount.TypeId = 24;
            lblCouponAccount.TypeId = 1;
            lblLoyalityAccount.TypeId = 1;
            lblTaxClass.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.PriceConfiguration);
            lblHeaderExecutive.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Executive);
            lblVoucherType.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.VoucherType);
            lblAgent.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Agent);
            lblTransporter.TypeId = Convert.ToInt32(LandevelEnums.MstTypeId.Transporter);
            lblRoundoffType.TypeId = 10;
        }

        /// <summary>
        /// Loads this role's configuration for the menu and applies it to the panels and grids,
        /// then counts the visible header panels to size the screen.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement returndata = ch.GetScreenConfigurationData(_fmData.MenuItemId, Constants.LoginUserSession._userRoleId);
            if (returndata != null)
            {
                if (returndata.Attribute(LandevelEnums.XMLATTRIBUTE.SendSMS.ToString()) != null)
                {
                    // The value is parsed as an integer and then turned into a bool, so "0" gives
                    // false and any other number gives true; non-numeric text throws.
                    sendSMS = Convert.ToBoolean(Convert.ToInt32(returndata.Attribute(LandevelEnums.XMLATTRIBUTE.SendSMS.ToString()).Value));
                }
                if (returndata.Attribute(LandevelEnums.XMLATTRIBUTE.SendEmail.ToString()) != null)
                {
                    sendEmail = Convert.ToBoolean(Convert.ToInt32(returndata.Attribute(LandevelEnums.XMLATTRIBUTE.SendEmail.ToString()).Value));
                }
            }
            #region Advanced Designer
            // A non-null result with no child elements also takes the else branch, so the panels
            // get the default layout.
            if (returndata != null && returndata.HasElements)
            {
                foreach (XElement xele in returndata.Elements())
                {
                    // The same Header element list is applied to the customer, header, summary and
                    // button panels. The button panel gets no data object, and only the Header
                    // branch sets up the top fields of the voucher display.
                    if (xele.Name.ToString() == LandevelEnums.XMLELEMENT.Header.ToString())
                    {
                        List<XElement> elementsList = xele.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(elementsList, _viewModel._headerData, wpCustomer);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(elementsList, _viewModel._headerData, wpHeader);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(elementsList, _viewModel._summaryData, wpSummary);
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(elementsList, null, wpButtons);
                        ch.GetTopFieldsConfiguraion(elementsList, wpVoucherDisplay);
                    }
                    else if (xele.Name.ToString() == LandevelEnums.XMLELEMENT.Body.ToString())
                    {
                        // The Body element reshapes both grids and may fill userRequiredBodyDict,
                        // which is passed by ref.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, xele, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // An empty list and a null body element make the helpers apply their default
                // layout.
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpCustomer);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._summaryData, wpSummary);
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), null, wpButtons);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }

            #endregion
            UnHideHeaderFeilds();
            /// Adjusting Screen Configuration
            int count = 0;
            imageVisible = false;
            // The cast in foreach means every child of wpHeader must be a StackPanel, or the loop
            // throws.
            foreach (StackPanel sp in wpHeader.Children)
            {
                // Counts visible panels whose height is not 0; an auto (NaN) height also counts.
                // For example, four visible panels with one collapsed give a count of 4.
                if (sp.Visibility == System.Windows.Visibility.Visible && sp.Height != 0)
                {
                    if (sp.Name.Equals("spImage"))
                    {
                        imageVisible = true;
                    }
                    count++;
                }
            }
            // The count of visible header panels drives the final layout adjustment of the sales
            // screen.
            SalesScreenConfigurationAdjustmentProcess(count);
        }

        #region Configuration

        #endregion
    }
}
