using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;

using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using RalbeFen.Helpers;
using MD = PrivoLia.GeneralSettingsRoundoffSettingsData;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace ZendaVan.Settings
{
    /// <summary>
    /// The constructor, the load and save of the general settings and the handlers that the view
    /// (built in code, piece .3) wires. The settings are one XML document read with
    /// GetGeneralSettingsData: a tab element per group (RoundoffSettings, PrintSettings,
    /// RetailSettings, HotelSettingsData, HotelSettingsEPBody, HotelSettingsEBBody, RateConversion,
    /// General/GeneralDayEnd), as the login and the screens read them. The save writes that same
    /// document back with SetGeneralSettingsData, with this screen's values put into those
    /// elements; the elements of the other tabs go back as they were loaded.
    /// </summary>
    public partial class GeneralSettingsUC : UserControl
    {
        private XElement _settingsXEle = new XElement("GeneralSettingsData");

        public GeneralSettingsUC()
        {
            InitializeComponent();
            _generalDayEndDataSource = new ObservableCollection<MD>();
            _collectionCurrencyDataSource = new ObservableCollection<MD>();
            _payRollDataSource = new ObservableCollection<MD>();
            _payRollColorDataSource = new ObservableCollection<MD>();
            _hotelEPDataSource = new ObservableCollection<MD>();
            _hotelEBDataSource = new ObservableCollection<MD>();
            _hotelDayEndDataSource = new ObservableCollection<MD>();
            _financeDataSource = new ObservableCollection<MD>();
            _rateConversionDataSource = new ObservableCollection<MD>();
            _optionalsubjectsDataSource = new ObservableCollection<MD>();
            _smDayEndDataSource = new ObservableCollection<MD>();
            _retailSettingDataSource = new ObservableCollection<MD>();
            _TCSBodyDataSource = new ObservableCollection<TCSBodyData>();

            RoundoffAccountList = lh.GetTop50PartyMstDataList(new MstTypeGroup().AccountsGroup);
            PDCAccountList = lh.GetTop50PartyMstDataList(new MstTypeGroup().AccountsGroup);
            ChitFundsAccountList = lh.GetTop50PartyMstDataList(new MstTypeGroup().AccountsGroup);
            PayComponentList = lh.GetCommonMstDataList(MstTypeId.PayComponent);
            ProductsList = lh.GetCommonMstDataList(MstTypeId.Products);
            branchList = lh.GetCommonMstDataList(MstTypeId.Branch);
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                DaysList.Add(new CommonMstData() { Id = (int)day, Name = day.ToString() });

            SetCombo(comboSalesRoundoffAccount, RoundoffAccountList);
            SetCombo(comboPurchaseRoundoffAccount, RoundoffAccountList);
            SetCombo(comboPDCAccount, PDCAccountList);
            SetCombo(comboPersonalLedgerAccount, PDCAccountList);
            SetCombo(comboProductionPersonalLedgerAccount, PDCAccountList);
            SetCombo(comboChitFundsAccount, ChitFundsAccountList);
            SetCombo(comboPayComponent, PayComponentList);
            SetCombo(comboPayePayComponent, PayComponentList);
            SetCombo(comboPreferedNIProduct, ProductsList);
            SetCombo(comboBranch, branchList);

            dgtcPersons.Binding = new Binding("Persons");
            dgtcCharges.Binding = new Binding("Charges");
            dgtcBeds.Binding = new Binding("Beds");
            dgtcBedCharges.Binding = new Binding("BedCharges");
            dgtcKey.Binding = new Binding("Key");
            dgtcc.Binding = new Binding("Value");
            dgtcGeneralDayEnd.Binding = new Binding("DisplayName");
            dgtcGDECaption.Binding = new Binding("Caption");
            dgtcWOPANORAAD.Binding = new Binding("WithoutPANorAadhaar");
            dgtcWPANORAAD.Binding = new Binding("WithPANorAadhaar");
            dgHotelEP.ItemsSource = _hotelEPDataSource;
            dgHotelEB.ItemsSource = _hotelEBDataSource;
            dgRateConversion.ItemsSource = _rateConversionDataSource;
            dgGeneralDayEnd.ItemsSource = _generalDayEndDataSource;
            dgRetailSetting.ItemsSource = _retailSettingDataSource;
            dgEnableTCS.ItemsSource = _TCSBodyDataSource;
            wpTCS.Visibility = Visibility.Collapsed;
            spBaseDays.Visibility = Visibility.Collapsed;

            LoadGeneralSettings();
        }

        private static void SetCombo(ComboBox combo, System.Collections.IEnumerable list)
        {
            combo.DisplayMemberPath = "Name";
            combo.ItemsSource = list;
        }

        /// <summary>
        /// Reads the settings document (three levels below the result, as the login reads it) and
        /// shows its values.
        /// </summary>
        private void LoadGeneralSettings()
        {
            string result = dch.GetResultFromDataBase(SPName.GetGeneralSettingsData.ToString(), new XElement("Data"), TransType.GetGeneralSettingsData.ToString());
            if (string.IsNullOrEmpty(result))
                return;
            XElement settings = XElement.Parse(result).Elements().Elements().FirstOrDefault();
            if (settings == null)
                return;
            _settingsXEle = settings;

            XElement roundoff = settings.Element("RoundoffSettings");
            if (roundoff != null)
            {
                MD data = LoginUserSession.GetRoundoffAccountSettingsData(roundoff);
                chbxDoNotPostToSaleAccount.IsChecked = data.DoNotPostToSaleAccount == 1;
                chbxDoNotPostToPurchaseAccount.IsChecked = data.DoNotPostToPurchaseAccount == 1;
                SelectAccount(comboSalesRoundoffAccount, RoundoffAccountList, data.SalesRoundoffAccount);
                SelectAccount(comboPurchaseRoundoffAccount, RoundoffAccountList, data.PurchaseRoundoffAccount);
            }
            XElement print = FirstRow("PrintSettings");
            if (print != null)
            {
                lblPrintOriginalCopyByReprintForAdministrator.IsChecked = (string)print.Attribute("PrintOriginalCopyByReprintForAdministrator") == "1";
                lblNoOfCopiesShouldBeReadOnly.IsChecked = (string)print.Attribute("NoOfCopiesShouldBeReadOnly") == "1";
            }
            XElement retail = settings.Element("RetailSettings") == null ? null : settings.Element("RetailSettings").Element("RetailSettingsData");
            if (retail != null)
            {
                txtExchangeDays.Text = (string)retail.Attribute("ExchangeDays");
                _headerData.ISAllBranches = (string)retail.Attribute("ISAllBranches") == "1";
            }
            XElement hotel = settings.Element("HotelSettingsData");
            if (hotel != null)
            {
                txtFromTime.Text = (string)hotel.Attribute("FromTime");
                txtToTime.Text = (string)hotel.Attribute("ToTime");
            }
            foreach (XElement row in Rows("HotelSettingsEPBody"))
                _hotelEPDataSource.Add(new MD() { Persons = ToInt(row, "Persons"), Charges = ToDecimal(row, "Charges") });
            foreach (XElement row in Rows("HotelSettingsEBBody"))
                _hotelEBDataSource.Add(new MD() { Beds = ToInt(row, "Beds"), BedCharges = ToDecimal(row, "BedCharges") });
            foreach (XElement row in Rows("RateConversion"))
                _rateConversionDataSource.Add(new MD() { Key = (string)row.Attribute("Key"), Value = (string)row.Attribute("Value") });
            XElement general = settings.Element("General");
            if (general != null && general.Element("GeneralDayEnd") != null)
            {
                foreach (XElement row in general.Element("GeneralDayEnd").Elements())
                    _generalDayEndDataSource.Add(new MD() { DisplayName = (string)row.Attribute("DisplayName"), Caption = (string)row.Attribute("Caption") });
            }
        }

        private XElement FirstRow(string tab)
        {
            XElement tabXEle = _settingsXEle.Element(tab);
            return tabXEle == null ? null : tabXEle.Elements().FirstOrDefault();
        }

        /// <summary>
        /// A tab's rows; the hotel bodies may hold an "Enabled" element, which is no row.
        /// </summary>
        private List<XElement> Rows(string tab)
        {
            XElement tabXEle = _settingsXEle.Element(tab);
            if (tabXEle == null)
                return new List<XElement>();
            return tabXEle.Elements().Where(x => !x.Name.ToString().Equals("Enabled", StringComparison.OrdinalIgnoreCase)).ToList();
        }

        private static int ToInt(XElement row, string name)
        {
            int value;
            int.TryParse((string)row.Attribute(name), out value);
            return value;
        }

        private static decimal ToDecimal(XElement row, string name)
        {
            decimal value;
            decimal.TryParse((string)row.Attribute(name), out value);
            return value;
        }

        /// <summary>
        /// Selects the saved account, adding it to the combo's list when the top-50 list lacks it.
        /// </summary>
        private static void SelectAccount(ComboBox combo, List<PartyMstData> list, PartyMstData account)
        {
            if (account == null || account.BaseData == null || account.BaseData.Id == 0)
                return;
            PartyMstData item = list.FirstOrDefault(x => x.BaseData != null && x.BaseData.Id == account.BaseData.Id);
            if (item == null)
            {
                list.Add(account);
                combo.Items.Refresh();
                item = account;
            }
            combo.SelectedItem = item;
        }

        private static long AccountId(ComboBox combo)
        {
            PartyMstData account = combo.SelectedItem as PartyMstData;
            return account != null && account.BaseData != null ? account.BaseData.Id : 0;
        }

        /// <summary>
        /// The tab's first row element (created when the tab or row is missing), so attributes this
        /// screen does not show stay as they were loaded.
        /// </summary>
        private XElement TabRow(string tab, string rowName)
        {
            XElement tabXEle = _settingsXEle.Element(tab);
            if (tabXEle == null)
            {
                tabXEle = new XElement(tab);
                _settingsXEle.Add(tabXEle);
            }
            XElement row = tabXEle.Element(rowName) ?? tabXEle.Elements().FirstOrDefault();
            if (row == null)
            {
                row = new XElement(rowName);
                tabXEle.Add(row);
            }
            return row;
        }

        private void ReplaceRows(XElement parent, string tab, string rowName, IEnumerable<XElement> rows)
        {
            XElement tabXEle = parent.Element(tab);
            if (tabXEle == null)
            {
                tabXEle = new XElement(tab);
                parent.Add(tabXEle);
            }
            tabXEle.Elements().Where(x => !x.Name.ToString().Equals("Enabled", StringComparison.OrdinalIgnoreCase)).Remove();
            tabXEle.Add(rows.Select(x => { x.Name = rowName; return x; }));
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                XElement roundoff = TabRow("RoundoffSettings", "RoundoffSettingsData");
                roundoff.SetAttributeValue("DoNotPostToSale", chbxDoNotPostToSaleAccount.IsChecked == true ? 1 : 0);
                roundoff.SetAttributeValue("SalesRoundoffAccountId", AccountId(comboSalesRoundoffAccount));
                roundoff.SetAttributeValue("DoNotPostToPurchase", chbxDoNotPostToPurchaseAccount.IsChecked == true ? 1 : 0);
                roundoff.SetAttributeValue("PurchaseRoundoffAccountId", AccountId(comboPurchaseRoundoffAccount));

                XElement print = TabRow("PrintSettings", "PrintSettingsData");
                print.SetAttributeValue("PrintOriginalCopyByReprintForAdministrator", lblPrintOriginalCopyByReprintForAdministrator.IsChecked == true ? 1 : 0);
                print.SetAttributeValue("NoOfCopiesShouldBeReadOnly", lblNoOfCopiesShouldBeReadOnly.IsChecked == true ? 1 : 0);

                XElement retail = TabRow("RetailSettings", "RetailSettingsData");
                int exchangeDays;
                int.TryParse(txtExchangeDays.Text, out exchangeDays);
                retail.SetAttributeValue("ExchangeDays", exchangeDays);
                retail.SetAttributeValue("ISAllBranches", _headerData.ISAllBranches ? 1 : 0);

                XElement hotel = _settingsXEle.Element("HotelSettingsData");
                if (hotel == null)
                {
                    hotel = new XElement("HotelSettingsData");
                    _settingsXEle.Add(hotel);
                }
                hotel.SetAttributeValue("FromTime", txtFromTime.Text);
                hotel.SetAttributeValue("ToTime", txtToTime.Text);

                ReplaceRows(_settingsXEle, "HotelSettingsEPBody", "HotelSettingsEPBodyData",
                    _hotelEPDataSource.Select(x => new XElement("Row", new XAttribute("Persons", x.Persons), new XAttribute("Charges", x.Charges))).ToList());
                ReplaceRows(_settingsXEle, "HotelSettingsEBBody", "HotelSettingsEBBodyData",
                    _hotelEBDataSource.Select(x => new XElement("Row", new XAttribute("Beds", x.Beds), new XAttribute("BedCharges", x.BedCharges))).ToList());
                ReplaceRows(_settingsXEle, "RateConversion", "RateConversionData",
                    _rateConversionDataSource.Where(x => !string.IsNullOrEmpty(x.Key)).Select(x => new XElement("Row", new XAttribute("Key", x.Key), new XAttribute("Value", x.Value ?? string.Empty))).ToList());
                XElement general = _settingsXEle.Element("General");
                if (general == null)
                {
                    general = new XElement("General");
                    _settingsXEle.Add(general);
                }
                ReplaceRows(general, "GeneralDayEnd", "GeneralDayEndData",
                    _generalDayEndDataSource.Select(x => new XElement("Row", new XAttribute("DisplayName", x.DisplayName ?? string.Empty), new XAttribute("Caption", x.Caption ?? string.Empty))).ToList());

                dch.GetResultFromDataBase(SPName.GetGeneralSettingsData.ToString(), _settingsXEle, TransType.SetGeneralSettingsData.ToString());
                LoginUserSession._getGeneralSettingsData = LoginUserSession.GetRoundoffAccountSettingsData(_settingsXEle.Element("RoundoffSettings"));
                LoginUserSession.GetPrintSettingsData(_settingsXEle.Element("PrintSettings"));
                LoginUserSession.RetailSettingDataFillingProcess(_settingsXEle.Element("RetailSettings"));
                msh.MessageBox(MessageType.Information, "Saved successfully.");
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void comboPreferedNIProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.Products, sender as ComboBox, e, ProductsList, MasterType.Retail);
        }

        private void comboPreferedNIProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Products, sender as ComboBox, e, ProductsList, MasterType.Retail);
        }

        private void dgGeneralDayEnd_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void comboSalesRoundoffAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, RoundoffAccountList, string.Empty, new MstTypeGroup().AccountsGroup);
        }

        private void comboPurchaseRoundoffAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, RoundoffAccountList, string.Empty, new MstTypeGroup().AccountsGroup);
        }

        private void comboPDCAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, PDCAccountList, string.Empty, new MstTypeGroup().AccountsGroup);
        }

        private void comboChitFundsAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBox_PreviewTextInput(sender as ComboBox, e, ChitFundsAccountList, string.Empty, new MstTypeGroup().AccountsGroup);
        }

        private void comboPayComponent_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.PayComponent, sender as ComboBox, e, PayComponentList, MasterType.Option);
        }

        /// <summary>
        /// The grids sit in scroll viewers: the wheel scrolls the viewer, as FeeStructureUC does.
        /// </summary>
        private static void ScrollParent(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer sv = (sender as FrameworkElement).Parent as ScrollViewer;
            if (sv != null)
                sv.ScrollToVerticalOffset(sv.VerticalOffset - e.Delta);
        }

        private void dgHotelEP_PreviewMouseWheel(object sender, MouseWheelEventArgs e) { ScrollParent(sender, e); }
        private void dgHotelEB_PreviewMouseWheel(object sender, MouseWheelEventArgs e) { ScrollParent(sender, e); }
        private void dgPayRoll_PreviewMouseWheel(object sender, MouseWheelEventArgs e) { ScrollParent(sender, e); }
        private void dgFinance_PreviewMouseWheel(object sender, MouseWheelEventArgs e) { ScrollParent(sender, e); }
        private void dgRateConversion_PreviewMouseWheel(object sender, MouseWheelEventArgs e) { ScrollParent(sender, e); }
        private void dgCollectionCurrency_PreviewMouseWheel(object sender, MouseWheelEventArgs e) { ScrollParent(sender, e); }

        private void chbxCalOnBaseDays_Checked(object sender, RoutedEventArgs e)
        {
            spBaseDays.Visibility = Visibility.Visible;
        }

        private void chbxCalOnBaseDays_Unchecked(object sender, RoutedEventArgs e)
        {
            spBaseDays.Visibility = Visibility.Collapsed;
        }

        private void chbxEmpCodeAG_Checked(object sender, RoutedEventArgs e)
        {
            spSeries.Visibility = spStartingNo.Visibility = spBranch.Visibility = spSeperator.Visibility = Visibility.Visible;
        }

        private void chbxEmpCodeAG_Unchecked(object sender, RoutedEventArgs e)
        {
            spSeries.Visibility = spStartingNo.Visibility = spBranch.Visibility = spSeperator.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the saved TCS turnover settings and rates (TCSHelper), with one blank rate row
        /// when none is saved.
        /// </summary>
        private void TCSTabData()
        {
            new TCSHelper().GetTCSHeaderandBodyData(_TCSData, _TCSBodyDataSource, TransType.GetGeneralSettingsData.ToString());
            txtLastYearTurnover.Text = _TCSData.LastYearTurnover.ToString();
            txtPartyTurnoverLimit.Text = _TCSData.PartyTurnoverLimit.ToString();
            chbxEnableBranchWise.IsChecked = _TCSData.EnableBranchWise == 1;
            chbxCalTCSonRcpts.IsChecked = _TCSData.CalculateTCSOnReceipts == 1;
            if (_TCSBodyDataSource.Count == 0)
                _TCSBodyDataSource.Add(new TCSBodyData());
        }

        /// <summary>
        /// Removes the selected rate row; the grid keeps one blank row, as the clearing does.
        /// </summary>
        private void DeleteEnableTCSDataGridRowData()
        {
            TCSBodyData row = dgEnableTCS.SelectedItem as TCSBodyData;
            if (row == null)
                return;
            _TCSBodyDataSource.Remove(row);
            if (_TCSBodyDataSource.Count == 0)
                _TCSBodyDataSource.Add(new TCSBodyData());
        }
    }
}
