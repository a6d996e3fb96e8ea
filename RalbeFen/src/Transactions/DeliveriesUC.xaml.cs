/*
 * Sets up a delivery transaction screen. The menu-data constructor creates helper objects and a
 * sales-invoice view model, then binds the header, serial-number, voucher-display and summary
 * panels and the body and footer grids to it. It then loads combo lists, applies the role-based
 * screen configuration, and shows, hides or locks columns based on login-user options before
 * wiring event handlers. Combo lists are loaded before configuration runs, and configuration ends
 * by passing every list back through its combo. The configuration-only constructor only
 * initializes the UI and tags labels with master type ids.
 */
using DevExpress.Xpf.Editors;
using PrivoLia;
using PrivoLia.Helpers;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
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

namespace RalbeFen.Transactions
{
	public partial class DeliveriesUC : UserControl, ITransaction, ITransEInv
	{
		/// <summary>
		/// Still 0 when PrepareConstructorObjects builds the view model, so on the menu-data path
		/// the view model is created with transaction id 0.
		/// </summary>
		int _transId = 0;
		bool editMode = false;
		string _voucherSeries = string.Empty;
		string editedVoucherSeries = string.Empty;
		bool StopDisplayIndexChanging = false;
		int currentDisplayIndex = -1;
		bool isPartyAlias = false;
		bool isParty = false;
		bool ordersDataFilled = false;
		string text = string.Empty;
		/// <summary>
		/// Set to true partway through PrepareConstructorObjects and back to false as its last
		/// step, so it marks that constructor setup is in progress.
		/// </summary>
		bool constructorOpen = false;
		/// <summary>
		/// Filled from the "SendSMS" attribute of the screen configuration. It stays false when
		/// there is no configuration or no such attribute; the same holds for sendEmail with
		/// "SendEmail".
		/// </summary>
		bool sendSMS = false;
		bool sendEmail = false;
		/// <summary>
		/// Set when a Ctrl key goes down and cleared on the next key-up, so it only lets the next
		/// released key be read as a Ctrl shortcut.
		/// </summary>
		bool isCtrlKeyDown = false;
		bool IsShortCtrlKeyDown = false;
		/// <summary>
		/// Starts as an empty "Data" element, so SetConfigurationDefaultValues does nothing until
		/// this field holds an element with children. ApplyingScreenConfiguration reads its own
		/// local element and does not set this field.
		/// </summary>
		XElement screenConfigXElement = new XElement("Data");
		bool editTransactionFromReport = false;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fmData">'fmData var. is' LandevelMenuItemData object</param>
		public DeliveriesUC(LandevelMenuItemData fmData)
		{
			// Must come first because PrepareConstructorObjects reads named controls such as
			// wpHeader and dgBody, which exist only after the XAML is initialized.
			InitializeComponent();
			// Stored before setup because PrepareConstructorObjects reads the menu item id and the
			// last voucher series and number from it.
			this._fmData = fmData;
			PrepareConstructorObjects();
		}

		/// <summary>
		/// Used only for configuration. It creates no view model or helpers and subscribes no
		/// handlers, including Loaded, so LoadingProcess never runs for this instance. The flag
		/// argument is not read.
		/// </summary>
		public DeliveriesUC(bool forConfiguration)
		{
			InitializeComponent();
			SettingMstTypeIdsToCustomLabelsForConfiguration();
		}

		#region Loading Events

		private void DeliveriesUC_Loaded(object sender, RoutedEventArgs e)
		{
			// Subscribed only by PrepareConstructorObjects, so this runs only for controls built
			// from menu data.
			LoadingProcess();
		}

		/// <summary>
		/// Order matters throughout: the view model comes first, then bindings, combo lists, screen
		/// configuration, sequence settings, login-option visibility rules, and finally the event
		/// subscriptions.
		/// </summary>
		private void PrepareConstructorObjects()
		{
			// Created first because every binding and list assignment below reads its header, body
			// and footer data.
			_viewModel = new SalesInvoicesViewModel(_fmData.MenuItemId, _transId);
			ch = new ConfigurationHelper();
			dch = new DataConnHelper();
			lh = new ListHelper();
			ih = new ImportHelper();
			tvh = new TrailVersionHelper();
			abh = new AccountBarcodeHelper();
			sh = new SequenceHelper();
			msh = new MSGHelper();
			vsd = new VoucherSeriesNoDisplayHelper();
			SOH = new SchemesAndOffersHelper();
			tch = new TransCommonHelper();
			checkWithDBConfigList = new List<XElement>();
			sbConfigList = new List<SplitableBarcodeConfigurationData>();
			constructorOpen = true;
			userRequiredBodyDict = new Dictionary<string, string>();

			// wpHeader, wpSerialNo and wpVoucherDisplay share one header object, so a value edited
			// in one panel is the same property in the others. The footer summary binds to a
			// separate footer object.
			wpHeader.DataContext = _viewModel._headerData;
			dgBody.ItemsSource = _viewModel._bodyDataSource;
			dgFooter.ItemsSource = _viewModel._footerDataSource;
			wpSummary.DataContext = _viewModel._footerData;
			wpSerialNo.DataContext = _viewModel._headerData;

			wpVoucherDisplay.DataContext = _viewModel._headerData;

			// Combines the last voucher series and number from the menu data into the LastVNo text
			// shown through the header binding.
			_viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

			// Lists are loaded before ApplyingScreenConfiguration because it ends with
			// ReassignComboBoxItemsSource, which reads each list back through its combo.
			AssignComboBoxesItemsSource();
			// These handlers are attached after the first items sources are assigned, so they are
			// not attached while those lists are set.
			comboBranch.SelectionChanged += new SelectionChangedEventHandler(comboBranch_SelectionChanged);
			comboParty.SelectionChanged += new SelectionChangedEventHandler(comboParty_SelectionChanged);
			comboLocation.SelectionChanged += new SelectionChangedEventHandler(comboLocation_SelectionChanged);
			dgBody.RowEditEnding += new EventHandler<DataGridRowEditEndingEventArgs>(dgBody_RowEditEnding);
			dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);

			// Currency
			_viewModel._headerData.Currency = ch.GetCompanyCurrency();
			SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();


			// Replaces the empty list created above with the stored splitable-barcode
			// configuration.
			sbConfigList = abh.GetSplitableBarcodeConfigurationDataList();
			// Configuration runs before the sequence settings, so the header, body and footer
			// sequence processing sees the layout that configuration left.
			ApplyingScreenConfiguration();
			sh.SequenceWiseHeaderSettingProcess(_fmData, wpHeader);
			sh.SequenceWiseBodySettingProcess(_fmData, dgBody, dgFooter);

			// Copies the current DTEI and FPH header values into their configuration counterparts.
			ApplyDefaultValues();

			// Assigning Visibility of UI Items based on Login User Details
			if (LoginUserOptions.EnableRMA)
			{
				// With RMA on and neither row-wise barcode mode, the serial-number group box
				// appears only if its panel is visible. Product cells become read-only, and the
				// IsUnique and RMA columns are hidden in both body and footer.
				if (!LoginUserOptions.EnableRowWiseMultipleBarcodes && !LoginUserOptions.EnableRowWiseSingleBarcode)
				{
					if (spSerialNo.Visibility == Visibility.Visible)
						gbSerialNo.Visibility = Visibility.Visible;
					dgtmpProduct.IsReadOnly = true;
					dgtmpProductAlias.IsReadOnly = true;
					dgckbIsUnique.Visibility = Visibility.Collapsed;
					dgtcFtrIsUnique.Visibility = Visibility.Collapsed;
					dgtmpRMA.Visibility = Visibility.Collapsed;
					dgtmpFtrRMA.Visibility = Visibility.Collapsed;
				}
				// In single-barcode mode only the IsUnique columns are hidden. The RMA columns
				// keep their configured visibility.
				if (LoginUserOptions.EnableRowWiseSingleBarcode)
				{
					dgckbIsUnique.Visibility = Visibility.Collapsed;
					dgtcFtrIsUnique.Visibility = Visibility.Collapsed;
				}
				if (LoginUserOptions.EnableSM)
				{
					dgtcMRP.IsReadOnly = true;
				}
				// Applies to every RMA case: line info becomes read-only and rejected quantity is
				// hidden in body and footer.
				dgtcLineInfo.IsReadOnly = true;
				dgtcRejectedQty.Visibility = Visibility.Collapsed;
				dgtcFtrRejectedQty.Visibility = Visibility.Collapsed;
				dgtcLineInfo.IsReadOnly = true;
			}
			EnableTransactionLevelProductAttributes();
			ch.EnablemasterAlias(spPartyAlias, dgtmpProductAlias, dgtcFtrProductAlias);
			dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);
			dgBody.ColumnReordering += new EventHandler<DataGridColumnReorderingEventArgs>(dgBody_ColumnReordering);
			dgBody.ColumnDisplayIndexChanged += new EventHandler<DataGridColumnEventArgs>(dgBody_ColumnDisplayIndexChanged);

			// Only forces Inclusive on. When the option is off, the value is left as the view
			// model set it.
			if (LoginUserOptions.InclusiveInSales)
			{
				_viewModel._headerData.Inclusive = true;
			}

			// The Loaded handler is attached only here, after all setup above has run.
			this.Loaded += new RoutedEventHandler(DeliveriesUC_Loaded);
			comboCurrency.SelectionChanged += new SelectionChangedEventHandler(comboCurrency_SelectionChanged);
			cbVoucherSeries.SelectionChanged += comboVoucherSeries_SelectionChanged;
			comboModeOperandOpeStock.SelectionChanged += comboModeOperandOpeStock_SelectionChanged;
			dpDate.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(dpDate_SelectedDateChanged);
			// The alias combo reacts to selection only when master aliases are enabled, matching
			// the alias list that is loaded only in that case.
			if (LoginUserOptions.EnableMasterAlias)
			{
				comboPartyAlias.SelectionChanged += new SelectionChangedEventHandler(comboPartyAlias_SelectionChanged);
			}
			txtExchangeRate.LostFocus += new RoutedEventHandler(txtExchangeRate_LostFocus);
			this.KeyUp += new KeyEventHandler(DeliveriesUC_KeyUp);
			this.KeyDown += new KeyEventHandler(DeliveriesUC_KeyDown);
			DisableGSTName();
			// Created before GetSchemesData so the scheme lookup has a list to fill.
			soFreeProXEleList = new List<XElement>();
			GetSchemesData();
			constructorOpen = false;
		}

		private void DeliveriesUC_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
			{
				isCtrlKeyDown = true;
			}
		}

		/// <summary>
		/// A Ctrl press followed by releasing F opens the search panel, but only while its button
		/// is visible. Any key-up after Ctrl clears the flag, so Ctrl down, Ctrl up, then F does
		/// nothing.
		/// </summary>
		private void DeliveriesUC_KeyUp(object sender, KeyEventArgs e)
		{
			if (isCtrlKeyDown)
			{
				if (e.Key == Key.F)
				{
					if (btnSearchPanel.Visibility == System.Windows.Visibility.Visible)
					{
						SearchPanel();
					}
				}
				isCtrlKeyDown = false;
			}
		}

		/// <summary>
		/// Assigning the Items Source to all the combo boxes
		/// </summary>
		private void AssignComboBoxesItemsSource()
		{
			#region item sources for combos

			// Branches are limited to the top 50 masters of the enterprise GST branch type.
			_viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.EnterpriseGSTBranch, MasterType.LocationWithBranch);
			// Party lists are filtered by the header branch as it stands during construction. The
			// customer-only option chooses the customer group instead of the full parties group;
			// both include cash, bank and OD accounts.
			if (LoginUserOptions.ShowOnlyCustomersInSales)
				_viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
			else
				_viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);

			// When aliases are disabled, PartyAliasList is not loaded here, yet it is still paired
			// with comboPartyAlias in GetComboBoxAndRelativeLists.
			if (LoginUserOptions.EnableMasterAlias)
			{

				if (LoginUserOptions.ShowOnlyCustomersInSales)
					_viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts, MasterType.PartyAlias, _viewModel._headerData.Branch);
				else
					_viewModel.PartyAliasList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.PartyAlias, _viewModel._headerData.Branch);
			}
			_viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.AccountGroup, MasterType.Party, _viewModel._headerData.Branch);
			_viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
			comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList;

            // The without-serial-number product list is loaded only with RMA; the empty list is
            // immediately replaced by the loaded one.
            if (LoginUserOptions.EnableRMA)
            {
                _viewModel.WSProductList = new List<CommonMstData>();
                _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);

            }
            // Grid Total Combos
            dgComboColor.ItemsSource = _viewModel.ColorList;
			dgComboSize.ItemsSource = _viewModel.SizeList;
			dgComboExecutive.ItemsSource = _viewModel.ExecutiveList;
			Dictionary<ComboBox, IEnumerable<object>> lstPair = GetComboBoxAndRelativeLists();
			new TransCommonHelper().AssignItemsSourceToComboBoxes(lstPair);
			#endregion
		}

		/// <summary>
		/// Set MstTypeId's to the template of the Custom Combobox
		/// </summary>
		private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
		{
			comboBranch.TypeId = Convert.ToInt32(MstTypeId.EnterpriseGSTBranch);
			comboParty.TypeId = Convert.ToInt32(MstTypeId.Party);
			comboStorageBin.TypeId = Convert.ToInt32(MstTypeId.StorageBin);
			comboRejectedBin.TypeId = Convert.ToInt32(MstTypeId.StorageBin);
			comboContraAccount.TypeId = Convert.ToInt32(MstTypeId.AccountGroup);
			comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
			comboPriceList.TypeId = Convert.ToInt32(MstTypeId.TransactionType);
			comboLocation.TypeId = Convert.ToInt32(MstTypeId.Branch);
			comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
			comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
			comboDivision.TypeId = Convert.ToInt32(MstTypeId.Division);
			comboAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
			comboTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
			comboCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
			comboExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
			dgComboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
			comboCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
            comboWSProduct.TypeId = Convert.ToInt32(MstTypeId.WithOutSerialNoProduct);
		}

		/// <summary>
		/// Get ComboBox And Relative Lists
		/// </summary>
		/// <returns>List of combo and lists are dictionary datasource</returns>
		private Dictionary<ComboBox, IEnumerable<Object>> GetComboBoxAndRelativeLists()
		{
			// Dictionary.Add throws on a repeated key, so each combo may appear only once.
			// ExecutiveList is shared by comboExecutive and comboSerialNoExecutive.
			Dictionary<ComboBox, IEnumerable<Object>> comboSourcePair = new Dictionary<ComboBox, IEnumerable<object>>();
			comboSourcePair.Add(comboBranch, _viewModel.BranchList);
			comboSourcePair.Add(comboParty, _viewModel.PartyList);
			comboSourcePair.Add(comboPartyAlias, _viewModel.PartyAliasList);
			comboSourcePair.Add(comboContraAccount, _viewModel.ContraAccountList);
			comboSourcePair.Add(comboTaxClass, _viewModel.TaxClassList);
			comboSourcePair.Add(comboPriceList, _viewModel.PriceListList);
			comboSourcePair.Add(comboVoucherType, _viewModel.VoucherTypeList);
			comboSourcePair.Add(comboExecutive, _viewModel.ExecutiveList);
			comboSourcePair.Add(comboCurrency, _viewModel.CurrencyList);
			comboSourcePair.Add(comboExchangeRateType, _viewModel.ExchangeRateTypeList);
			comboSourcePair.Add(comboDivision, _viewModel.DivisionList);
			comboSourcePair.Add(comboAgent, _viewModel.AgentList);
			comboSourcePair.Add(comboTransporter, _viewModel.TransporterList);
            comboSourcePair.Add(comboWSProduct, _viewModel.WSProductList);
            comboSourcePair.Add(comboCostCentre, _viewModel.CostCentresList);
			comboSourcePair.Add(comboSerialNoExecutive, _viewModel.ExecutiveList);
			return comboSourcePair;
		}

		/// <summary>
		/// Re-Assigning New Datasource to all the combo boxes
		/// </summary>
		private void ReassignComboBoxItemsSource()
		{
			// Each list goes through its combo and is written back to the view model.
			// ExecutiveList is processed twice, and the result from comboSerialNoExecutive,
			// processed last, is what remains.
			_viewModel.BranchList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboBranch, _viewModel.BranchList);
			_viewModel.PartyList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboParty, _viewModel.PartyList);
			_viewModel.PartyAliasList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboPartyAlias, _viewModel.PartyAliasList);
			_viewModel.ContraAccountList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboContraAccount, _viewModel.ContraAccountList);
			_viewModel.TaxClassList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboTaxClass, _viewModel.TaxClassList);
			_viewModel.PriceListList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboPriceList, _viewModel.PriceListList);
			_viewModel.VoucherTypeList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboVoucherType, _viewModel.VoucherTypeList);
			_viewModel.ExecutiveList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboExecutive, _viewModel.ExecutiveList);
			_viewModel.CurrencyList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboCurrency, _viewModel.CurrencyList);
			_viewModel.ExchangeRateTypeList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboExchangeRateType, _viewModel.ExchangeRateTypeList);
			_viewModel.DivisionList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboDivision, _viewModel.DivisionList);
			_viewModel.AgentList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboAgent, _viewModel.AgentList);
			_viewModel.TransporterList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboTransporter, _viewModel.TransporterList);
            _viewModel.WSProductList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboWSProduct, _viewModel.WSProductList);
            _viewModel.CostCentresList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboCostCentre, _viewModel.CostCentresList);
			_viewModel.ExecutiveList = tch.GetItemsSourceByGivenComboCommonMst((ComboBox)comboSerialNoExecutive, _viewModel.ExecutiveList);
		}

		/// <summary>
		/// Is used to apply default configured values to the controls
		/// </summary>
		public void SetConfigurationDefaultValues()
		{
			// Only "Header" children are used. The same field list sets defaults on both header
			// panels from header data and on the summary panel from footer data.
			if (screenConfigXElement != null && screenConfigXElement.HasElements)
			{
				foreach (XElement xe in screenConfigXElement.Elements())
				{
					if (xe.Name.ToString() == "Header")
					{
						List<XElement> xeleList = xe.Elements().ToList();
						ch.SetDefaultValuesForHeaderFields(xeleList, _viewModel._headerData, wpHeader);
						ch.SetDefaultValuesForHeaderFields(xeleList, _viewModel._headerData, wpSerialNo);
						ch.SetDefaultValuesForHeaderFields(xeleList, _viewModel._footerData, wpSummary);
					}
				}
			}
		}


		/// <summary>
		/// Applies the constant default values.
		/// </summary>
		private void ApplyDefaultValues()
		{
			_viewModel._headerData.DTEIForConfiguration = _viewModel._headerData.DTEI;
			_viewModel._headerData.FPHForConfiguration = _viewModel._headerData.FPH;
		}

		/// <summary>
		/// Enable Transaction Level Product Attributes
		/// </summary>
		private void EnableTransactionLevelProductAttributes()
		{
			if (!LoginUserOptions.EnableTransactionLevelProductAttributes)
			{
				dgtcTBrand.Visibility = Visibility.Collapsed;
				dgtcFtrTBrand.Visibility = Visibility.Collapsed;
				dgtcTCategory.Visibility = Visibility.Collapsed;
				dgtcFtrTCategory.Visibility = Visibility.Collapsed;
				dgtcTSubCategory.Visibility = Visibility.Collapsed;
				dgtcFtrTSubCategory.Visibility = Visibility.Collapsed;
			}
		}
		/// <summary>
		/// Disable GST Name
		/// </summary>
		private void DisableGSTName()
		{
			if (LoginUserOptions.DisableGSTName)
			{
				dgtcVATRate.Header = "VAT Rate";
				dgtcVAT.Header = "VAT";
				dgtcVATInCC.Header = "VAT In CC";
			}
		}

		/// <summary>
		/// Setting Mst Type Id's to Custom Labels (Optoinal)
		/// </summary>
		private void SettingMstTypeIdsToCustomLabelsForConfiguration()
		{
			// The party label's type id depends on the customer-only sales option. Some labels use
			// literal ids and others MstTypeId values; these are kept as they stand.
			lblBranch.TypeId = 7;
			if (LoginUserOptions.ShowOnlyCustomersInSales)
				lblParty.TypeId = 22;
			else
				lblParty.TypeId = 5;
			lblStorageBin.TypeId = 9;
			lblRejectedBin.TypeId = 9;
			lblContraAccount.TypeId = Convert.ToInt32(MstTypeId.AccountGroup);
			lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
			lblPriceList.TypeId = Convert.ToInt32(MstTypeId.TransactionType);
			lblLocation.TypeId = 8;
			lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
			lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
			lblDivision.TypeId = Convert.ToInt32(MstTypeId.Division);
			lblAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
			lblTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
			lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
			lblExchangeRateType.TypeId = Convert.ToInt32(MstTypeId.ExchangeRateType);
			lblRoundoffType.TypeId = 10;
			lblCostCentre.TypeId = Convert.ToInt32(MstTypeId.CostCentre);
            lblWSProduct.TypeId = Convert.ToInt32(MstTypeId.WithOutSerialNoProduct);
		}

		#endregion

		#region Configuration

		/// <summary>
		/// This is applying screen configuration made by admin.
		/// </summary>
		private void ApplyingScreenConfiguration()
		{
			// The configuration is chosen by menu item and by the logged-in user's role.
			XElement screenconfigData = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
			if (screenconfigData != null && screenconfigData.Attribute("SendSMS") != null)
			{
				// The attribute is parsed as an integer and then converted to a boolean, so "0"
				// gives false and any other number gives true. Non-numeric text throws a
				// FormatException.
				sendSMS = Convert.ToBoolean(Convert.ToInt32(screenconfigData.Attribute("SendSMS").Value));
			}
			if (screenconfigData != null && screenconfigData.Attribute("SendEmail") != null)
			{
				sendEmail = Convert.ToBoolean(Convert.ToInt32(screenconfigData.Attribute("SendEmail").Value));
			}
			// Only "Header" and "Body" children are acted on; children with any other name are
			// skipped.
			if (screenconfigData != null && screenconfigData.HasElements)
			{
				foreach (XElement xe in screenconfigData.Elements())
				{
					if (xe.Name.ToString() == "Header")
					{
						List<XElement> xeleList = xe.Elements().ToList();
						ch.GetMasterNameAndConfigValuesAfterConfigurationNew(xeleList, _viewModel._headerData, wpHeader);
						ch.GetMasterNameAndConfigValuesAfterConfigurationNew(xeleList, _viewModel._headerData, wpSerialNo);
						ch.GetMasterNameAndConfigValuesAfterConfigurationNew(xeleList, _viewModel._footerData, wpSummary);
						ch.GetTopFieldsConfiguraion(xeleList, wpVoucherDisplay);

						// foreach casts every wpHeader child to StackPanel, so each child must be
						// one. For example, with 9 of 12 panels visible, 9 is passed to the
						// adjustment process.
						int rowCount = 0;
						foreach (StackPanel sp in wpHeader.Children)
						{
							if (sp.Visibility == Visibility.Visible)
							{
								rowCount++;
							}
						}

						SalesScreenConfigurationAdjustmentProcess(rowCount);
						// Every header field element must carry an IsRequired attribute, or
						// reading Value throws. Fields marked "1" add their ColumnName to the
						// required list.
						var xElementList = xeleList.Where(x => x.Attribute("IsRequired").Value.Equals("1")).ToList();
						if (xElementList != null && xElementList.Count > 0)
						{
							_viewModel._articleUserDefinedRequiredList.AddRange(xElementList.Select(x => x.Attribute("ColumnName").Value));
						}
					}
					else if (xe.Name.ToString() == "Body")
					{
						// The body configuration may add entries to userRequiredBodyDict, which is
						// passed by reference.
						ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, xe, ref userRequiredBodyDict);
					}
				}
			}
			else
			{
				// With no configuration, empty field lists and a null body element still go
				// through the same helpers, so panels and grids get their unconfigured layout.
				ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpHeader);
				ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpSerialNo);
				ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._footerData, wpSummary);
				ch.ApplyingAdvancedBodyConfigurationNew(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
			}
			// Runs on both paths, after configuration, so every combo's list is refreshed from the
			// view model.
			ReassignComboBoxItemsSource();
		}
		#endregion
	}
}
