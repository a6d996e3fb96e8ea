/*
 * Backs a WPF user control of extra point-of-sale actions that all work on one shared
 * AccountingPOSViewModelNew. It opens the branch search, loyalty card issue, barcode history and
 * customer search windows, fills bill-wide discount rates and amounts, and applies promotional
 * schemes to the bill lines. The constructor binds the header panel to the view model's summary
 * data, applies screen configuration and then hides buttons the menu rights deny. Scheme
 * application fetches three scheme sets for the bill date and runs them in a fixed order: normal
 * free-item schemes, then combo schemes, then quantity discount schemes. That order matters
 * because each later step reads the FreeQtyGiven and TempFreeQty marks the earlier ones leave on
 * each body row, and all results are written straight into the view model rather than returned.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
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
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccRetailPOSMoreWindow.xaml
    /// </summary>
    public partial class AccRetailPOSMoreWindow : UserControl
    {
        /// <summary>
        /// View model shared with the owning POS screen; every handler here reads and writes its
        /// header, summary and body rows directly, so changes appear on that screen without any
        /// copying back.
        /// </summary>
        private AccountingPOSViewModelNew _viewModel;
        private MSGHelper msh;
        private ListHelper lh;
        private DataConnHelper dch;
        /// <summary>
        /// Number of header panels left visible with a non-zero height after screen configuration;
        /// it is only ever incremented, once per constructor run, and is public so other code can
        /// read it.
        /// </summary>
        public int visibleColumnCount = 0;
        private XElement _configXEle;

        /// <summary>
        /// Takes the menu rights, the shared view model and the screen configuration; a null
        /// configXEle is handled as an empty configuration and a null _fmData leaves every button
        /// visible.
        /// </summary>
        public AccRetailPOSMoreWindow(LandevelMenuItemData _fmData, AccountingPOSViewModelNew viewModel, XElement configXEle)
        {
            InitializeComponent();

            _viewModel = viewModel;

            msh = new MSGHelper();
            lh = new ListHelper();
            dch = new DataConnHelper();

            // Header controls bind to _summaryData, which is why the discount fill methods read
            // DiscPercentage and DiscAmount from the summary and then copy them into _headerData.
            wpHeader.DataContext = _viewModel._summaryData;

            _configXEle = configXEle;

            ApplyingScreenConfiguration();

            ApplyUserRights(_fmData);
        }

        #region --- Right and Menu Item Configuration ---

        /// <summary>
        /// A right value of 0 collapses its panel and any other value leaves it as it is. The
        /// CanEmail right governs the manual voucher panel rather than an email panel.
        /// </summary>
        private void ApplyUserRights(LandevelMenuItemData _fmData)
        {
            if (_fmData != null)
            {
                if (_fmData.CanCancel == 0)
                {
                    spCancel.Visibility = Visibility.Collapsed;
                }
                if (_fmData.CanView == 0)
                {
                    spView.Visibility = Visibility.Collapsed;
                }
                if (_fmData.CanEmail == 0)
                {
                    spManualVoucher.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Hands the configuration elements to ConfigurationHelper together with the header data
        /// and header panel, then counts how many header children remain showing.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            ConfigurationHelper confH = new ConfigurationHelper();
            // An absent configuration is passed on as an empty list rather than null, so the
            // helper runs in both cases.
            if (_configXEle != null)
            {
                var screenconfigvalues = _configXEle.Elements().ToList();
                confH.GetMasterNameAndConfigValuesAfterConfigurationNew(screenconfigvalues, _viewModel._headerData, wpHeader);
            }
            else
            {
                confH.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpHeader);
            }

            foreach (var child in wpHeader.Children)
            {
                // Each child is treated as a StackPanel. A panel with automatic height has Height
                // NaN, which is not equal to 0, so it counts as visible; only a Collapsed or
                // Hidden state or an explicit height of 0 keeps a panel out of the count.
                if ((child as StackPanel).Visibility == Visibility.Visible && (child as StackPanel).Height != 0)
                {
                    visibleColumnCount++;
                }
            }
        }

        #endregion

        #region --- Search Panel For Branch ---

        private void btnSearchPanelBranch_Click(object sender, RoutedEventArgs e)
        {
            BranchWiseSearchPanelProcess();
        }

        /// <summary>
        /// Opens the branch search modally with only a Close button; nothing is read back from the
        /// search control after it closes.
        /// </summary>
        private void BranchWiseSearchPanelProcess()
        {
            SearchPanelForBranchUC search = new SearchPanelForBranchUC();
            CustomWindow cw = new CustomWindow(search, "", "Close", "Search Panel For Branch");
            cw.Width = 1300;
            cw.Height = 520;
            cw.ShowDialog();
        }
        #endregion

        #region --- Loyality Card Issue(LCI) ---

        private void btnLCI_Click(object sender, RoutedEventArgs e)
        {
            LoyalityCardIssueBtnClickProcess(false);
        }

        /// <summary>
        /// Requires a selected branch with a positive Id, otherwise it only shows a message. With
        /// isDefaultValues true the new card form is pre-filled from the current bill header; the
        /// button handler passes false, so from there the form gets only the party list, branch and
        /// current party.
        /// </summary>
        private void LoyalityCardIssueBtnClickProcess(bool isDefaultValues)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                List<PartyMstData> _partyMstDataList = new List<PartyMstData>();
                // ShowOnlyCustomersInSales limits the first 50 parties offered to customer
                // accounts; otherwise the wider parties group is used. Both groups include cash,
                // bank and OD accounts.
                if (LoginUserOptions.ShowOnlyCustomersInSales)
                {
                    _partyMstDataList.AddRange(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().CustomerAccountsWithCashBankODAccounts));
                }
                else
                {
                    _partyMstDataList.AddRange(new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts));
                }
                LoyalityCardIssuesNewUC _lci = new LoyalityCardIssuesNewUC(_partyMstDataList, Convert.ToInt32(MenuItemId.Loyality_Card_Issue_New), _viewModel._headerData.Branch.Id, _viewModel._headerData.Party);
                if (isDefaultValues)
                {
                    _lci._headerData.CardNo = _viewModel._headerData.CardNo;
                    _lci._headerData.MobileNo = _viewModel._headerData.MobileNo;
                    _lci._headerData.CustomerName = _viewModel._headerData.Customer;
                    _lci._headerData.Email = _viewModel._headerData.Email;
                    _lci._headerData.Address1 = _viewModel._headerData.Address1;
                    _lci._headerData.Address2 = _viewModel._headerData.Address2;
                    _lci._headerData.Address3 = _viewModel._headerData.Address3;
                    _lci._headerData.RefBillNo = _viewModel._headerData.RefBillNo;
                }
                // lciwin is shown modally, so this method returns only after the card form has
                // closed.
                _lci.lciwin.ShowDialog();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the branch.");
            }
        }
        #endregion

        #region --- Barcode History ---

        private void btnBH_Click(object sender, RoutedEventArgs e)
        {
            // Looks up the session's menu rights for the Loyality_Card_Issue_New item and passes
            // the first match to the barcode history report; when the user has no such entry the
            // button does nothing.
            IEnumerable<LandevelMenuItemData> menuitemdata = LoginUserSession._LandevelMenuItemDataList.Where(fm => fm.MenuItemId.Equals(Convert.ToInt32(MenuItemId.Loyality_Card_Issue_New)));

            List<LandevelMenuItemData> _fmdata = menuitemdata.ToList<LandevelMenuItemData>();
            if (_fmdata != null && _fmdata.Count > 0)
            {
                LandevelDynamicReports.BarcodeHistoryReportUC _bhr = new LandevelDynamicReports.BarcodeHistoryReportUC(_fmdata[0]);
                CustomWindow _cw = new CustomWindow(_bhr, "OK", "Cancel", "Barcode History");
                _cw.Width = 1000;
                _cw.Height = 630;
                // Show rather than ShowDialog leaves the report open alongside the POS screen and
                // returns at once.
                _cw.Show();
            }
        }
        #endregion

        #region --- Customer Search ---

        private void btnCS_Click(object sender, RoutedEventArgs e)
        {
            CustomerSearch();
        }

        /// <summary>
        /// After the modal search window closes through its Add button (OKClicked), only the grid
        /// rows that have a customer with a positive Id are processed; the rest are ignored.
        /// </summary>
        private void CustomerSearch()
        {
            CustomerSearchUC _csuc = new CustomerSearchUC();
            CustomWindow _cw = new CustomWindow(_csuc, "Add", "Close", "Customer Search");
            _cw.Width = 690 + 300;
            _cw.Height = 500;
            _cw.ShowDialog();

            if (_cw.OKClicked)
            {
                List<AccountingPOSCustomerSearchData> _acpCustList = _csuc._customerSearchList.Where(x => x.Customer.Id > 0).ToList();

                if (_acpCustList != null && _acpCustList.Count > 0)
                {
                    // Rows are visited in list order and each one marked Add == 1 replaces the
                    // bill party, so when several rows are marked the last one wins.
                    foreach (var item in _acpCustList)
                    {
                        AccountingPOSCustomerSearchData data = new AccountingPOSCustomerSearchData();
                        data.Customer = lh.GetMasterDataFromDataBaseUsingMstId(item.Customer.Id.ToString());

                        data.CustGroup = item.CustGroup;
                        data.Code = item.Code;
                        data.Description = item.Description;
                        data.MobileNo = item.MobileNo;
                        data.Email = item.Email;
                        data.Add = item.Add;

                        if (data.Add == 1)
                        {
                            // Party is cleared first and then set to the entry of PartyList that
                            // ValidateWithGivenIdAndList returns for the freshly loaded master
                            // record.
                            _viewModel._headerData.Party = null;
                            CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(item.Customer.Id.ToString());
                            _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(party, _viewModel.PartyList);
                        }
                    }

                    // Clears the search control's grid once the selection has been applied.
                    _csuc.dgBody.ItemsSource = null;
                }
            }
        }

        #endregion

        #region --- Filling Schemes For All  ---

        /// <summary>
        /// Schemes are fetched and applied only when the bill body has at least one row; otherwise
        /// a message is shown.
        /// </summary>
        private void btnApplyAdvSchemes_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count() > 0)
            {
                // The same stored procedure is called three times with the bill date in yyyyMMdd
                // form: SchemeType 1 fills resultNormalScheme, 3 fills resultComboScheme and 2
                // fills resultDiscScheme.
                XElement _sttingsele = new XElement("Scheme",
                new XElement("SchemeData",
                new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                new XAttribute("SchemeType", 1)));
                string resultNormalScheme = dch.GetResultFromDataBase(SPName.SP_GetSchemesData.ToString(), _sttingsele, TransType.LoginSettings.ToString());

                _sttingsele = new XElement("Scheme",
                new XElement("SchemeData",
                new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                new XAttribute("SchemeType", 3)));
                string resultComboScheme = dch.GetResultFromDataBase(SPName.SP_GetSchemesData.ToString(), _sttingsele, TransType.LoginSettings.ToString());

                _sttingsele = new XElement("Scheme",
                new XElement("SchemeData",
                new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                new XAttribute("SchemeType", 2)));
                string resultDiscScheme = dch.GetResultFromDataBase(SPName.SP_GetSchemesData.ToString(), _sttingsele, TransType.LoginSettings.ToString());

                // True when any of the three results is non-empty. All three setters are then
                // called in this order; SetNormalSchemes first restores rates and clears the row
                // marks even when its own string is empty, and the combo and discount setters do
                // nothing with empty input but read the marks the normal step leaves.
                if (!(String.IsNullOrEmpty(resultNormalScheme) && String.IsNullOrEmpty(resultComboScheme)) || (!String.IsNullOrEmpty(resultDiscScheme)))
                {
                    SetNormalSchemes(resultNormalScheme);
                    SetComboSchemes(resultComboScheme);
                    SetDiscSchemes(resultDiscScheme);

                    msh.MessageBox(MessageType.Information, "Schemes Applied Successfully.");

                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Ther is no schemes to apply.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Body should contain at least one row.");
            }
        }

        /// <summary>
        /// Validating and Applying Normal Schemes
        /// </summary>
        /// <param name="schemeData"></param>
        private void SetNormalSchemes(string schemeData)
        {
            // Works in three stages: total the bill quantity of every product named as a bought or
            // free product, walk the schemes again to work out how many free units each product
            // earns, then mark that many units free on the body rows. The empty catch means a
            // malformed scheme or missing attribute ends the method silently, keeping any row
            // changes already made.
            try
            {
                // Undoes the previous run: a DiscRate parked in TemporaryDiscRate by an earlier
                // free-item or discount step is put back, and the free marks are cleared so rows
                // are judged afresh. ToList forces the Select to run; without it the deferred
                // lambda would never execute.
                _viewModel._bodyDataSource.Select(y =>
                {
                    if (y.TemporaryDiscRate > 0)
                        y.DiscRate = y.TemporaryDiscRate;
                    y.TemporaryDiscRate = 0;
                    y.TempFreeQty = 0;
                    y.FreeQtyGiven = false;
                    return y;
                }).ToList();
                _viewModel._bodyDataSource.Select(y =>
               {
                   y.DiscRate = y.DiscRate;
                   return y;
               }).ToList();

                // After the reset, an empty scheme string or empty body ends the method here, so
                // the rows keep no free marks from an earlier run.
                if (String.IsNullOrEmpty(schemeData) == false && _viewModel._bodyDataSource.Count() > 0)
                {
                    // Maps product Id to the total Qty over all body rows of that product, so a
                    // product split over several rows is judged on its combined quantity.
                    Dictionary<long, decimal> normalSchemesDic = new Dictionary<long, decimal>();

                    // Scheme entries are the grandchildren of the root; each entry's own children
                    // are its Branch element and its product rows.
                    XElement _ele = XElement.Parse(schemeData);
                    foreach (var ele in _ele.Elements().Elements())
                    {
                        // SelectAll = 1 skips the branch check for the whole entry. Otherwise
                        // isNextLoop stays false until BranchValidationForSchemesAndOffers accepts
                        // a child, then stays true for the children after it, so product rows
                        // listed before an accepting Branch element are ignored. An entry with no
                        // Branch child is accepted on its first child.
                        int selectAll = 0;
                        bool isNextLoop = false;
                        if (ele.Attribute("SelectAll") != null)
                            selectAll = Convert.ToInt32(ele.Attribute("SelectAll").Value);
                        if (selectAll == 1)
                            isNextLoop = true;

                        foreach (var xele in ele.Elements())
                        {
                            if (isNextLoop == false)
                                isNextLoop = BranchValidationForSchemesAndOffers(ele, xele);
                            if (isNextLoop)
                            {
                                // Only complete scheme rows count. A body product is added when it
                                // is either the bought product or the free product of the row, and
                                // the containment check keeps a product from being added again
                                // when it appears in several rows or schemes.
                                if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("IsSameProduct") != null && xele.Attribute("FreeProduct") != null && xele.Attribute("FreeQty") != null)
                                {
                                    foreach (var data in _viewModel._bodyDataSource)
                                    {
                                        if (normalSchemesDic.Keys.Contains(data.Product.Id) == false)
                                        {
                                            if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                                normalSchemesDic.Add(data.Product.Id, _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty));
                                            else if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("FreeProduct").Value)))
                                                normalSchemesDic.Add(data.Product.Id, _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Second pass: the same entries are walked with the same branch rules, so
                    // exactly the scheme rows that fed the totals now consume them.
                    if (normalSchemesDic != null && normalSchemesDic.Count() > 0)
                    {
                        // Maps product Id to the number of units earned free so far; it
                        // accumulates across scheme rows that share a free product.
                        Dictionary<long, decimal> alreadyfreeitemqtydict = new Dictionary<long, decimal>();
                        foreach (var edone in _ele.Elements().Elements())
                        {
                            int selectAll = 0;
                            bool isNextLoop = false;
                            if (edone.Attribute("SelectAll") != null)
                                selectAll = Convert.ToInt32(edone.Attribute("SelectAll").Value);
                            if (selectAll == 1)
                                isNextLoop = true;

                            foreach (var xele in edone.Elements())
                            {
                                if (isNextLoop == false)
                                    isNextLoop = BranchValidationForSchemesAndOffers(edone, xele);
                                if (isNextLoop)
                                {
                                    if (xele.Attribute("ProductId") != null)
                                    {
                                        // A scheme row is used only when its bought product is on
                                        // the bill and either it gives the same product free
                                        // (IsSameProduct 1) or its free product is on the bill
                                        // too.
                                        if (normalSchemesDic.Keys.Contains(Convert.ToInt64(xele.Attribute("ProductId").Value)) && (xele.Attribute("IsSameProduct").Value == "1" || normalSchemesDic.Keys.Contains(Convert.ToInt64(xele.Attribute("FreeProduct").Value))))
                                        {
                                            // These lookups return 0 for an absent key, since the
                                            // Where finds nothing to sum. The already-given count
                                            // starts from what earlier scheme rows granted for
                                            // this free product, so grants from several rows add
                                            // up.
                                            decimal _billitemqty = normalSchemesDic.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                            decimal _billitemfreeqty = normalSchemesDic.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("FreeProduct").Value))).Sum(x => x.Value);
                                            decimal _freeitemqtyalreadygiven = alreadyfreeitemqtydict.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("FreeProduct").Value))).Sum(x => x.Value);

                                            if (xele.Attribute("IsSameProduct").Value != "1")
                                            {
                                                // The bill needs at least Qty units of the bought
                                                // product and at least FreeQty units of the free
                                                // product.
                                                if ((_billitemqty >= Convert.ToDecimal(xele.Attribute("Qty").Value)) && (_billitemfreeqty >= Convert.ToDecimal(xele.Attribute("FreeQty").Value)))
                                                {
                                                    int _freeqty = 0;
                                                    // Free units are the integer part of FreeQty ×
                                                    // bought ÷ Qty, taken by formatting with the
                                                    // invariant culture and keeping the text before the
                                                    // point. Example: Qty 2, FreeQty 1, 5 bought and 3
                                                    // of the free product on the bill give 1 × 5 ÷ 2 =
                                                    // 2.5, so 2 free units.
                                                    string[] _spredqty = ((Convert.ToDecimal(xele.Attribute("FreeQty").Value) * _billitemqty) / Convert.ToDecimal(xele.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                    if (_spredqty != null && _spredqty.Count() > 0)
                                                    {
                                                        int.TryParse(_spredqty[0], out _freeqty);
                                                        // A zero result is raised to 1, and the count is
                                                        // then capped at the free product's bill quantity.
                                                        if (_freeqty == 0)
                                                            _freeqty = 1;

                                                        if (_billitemfreeqty < _freeqty)
                                                            _freeqty = Convert.ToInt32(_billitemfreeqty);
                                                        // Both remaining quantities shrink by what was used,
                                                        // so a later scheme row sharing these products works
                                                        // on what is left. Continuing the example: free
                                                        // product 3 − 2 = 1, bought 5 − 2 × 2 ÷ 1 = 1, and 2
                                                        // units recorded as given.
                                                        _billitemfreeqty -= _freeqty;
                                                        _billitemqty -= _freeqty * Convert.ToDecimal(xele.Attribute("Qty").Value) / Convert.ToDecimal(xele.Attribute("FreeQty").Value);
                                                        _freeitemqtyalreadygiven += _freeqty;
                                                    }
                                                    // Remove followed by Add rewrites an entry; Remove
                                                    // on a missing key does nothing, so this also
                                                    // creates the free-given entry the first time.
                                                    normalSchemesDic.Remove(Convert.ToInt64(xele.Attribute("FreeProduct").Value));
                                                    normalSchemesDic.Add(Convert.ToInt64(xele.Attribute("FreeProduct").Value), _billitemfreeqty);
                                                    normalSchemesDic.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                    normalSchemesDic.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), _billitemqty);

                                                    alreadyfreeitemqtydict.Remove(Convert.ToInt64(xele.Attribute("FreeProduct").Value));
                                                    alreadyfreeitemqtydict.Add(Convert.ToInt64(xele.Attribute("FreeProduct").Value), _freeitemqtyalreadygiven);
                                                }
                                            }
                                            else
                                            {
                                                // The same product must cover a full set of Qty
                                                // bought plus FreeQty free. Sets are the integer
                                                // part of bill quantity ÷ (Qty + FreeQty); free
                                                // units are sets × FreeQty truncated, at least 1 and
                                                // at most the bill quantity. Example: Qty 2, FreeQty
                                                // 1 and 7 on the bill give 7 ÷ 3 = 2.33, so 2 sets,
                                                // 2 free units and 7 − 2 − 2 × 2 = 1 left for later
                                                // rows.
                                                if (_billitemqty >= Convert.ToDecimal(xele.Attribute("Qty").Value) + Convert.ToDecimal(xele.Attribute("FreeQty").Value))
                                                {
                                                    // Here the free units are counted against the bought
                                                    // product itself, so the running total is read again
                                                    // under ProductId rather than FreeProduct.
                                                    _freeitemqtyalreadygiven = alreadyfreeitemqtydict.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                    int _freeqty = 0;
                                                    int _sets = 0;
                                                    string[] _spredqty = (_billitemqty / (Convert.ToDecimal(xele.Attribute("Qty").Value) + Convert.ToDecimal(xele.Attribute("FreeQty").Value))).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                    if (_spredqty != null && _spredqty.Count() > 0)
                                                    {
                                                        int.TryParse(_spredqty[0], out _sets);
                                                        _freeqty = Convert.ToInt32(Math.Truncate(_sets * Convert.ToDecimal(xele.Attribute("FreeQty").Value)));
                                                        if (_freeqty == 0)
                                                            _freeqty = 1;

                                                        if (_billitemqty < _freeqty)
                                                            _freeqty = Convert.ToInt32(_billitemqty);
                                                        _billitemqty = _billitemqty - _freeqty - (_sets * Convert.ToDecimal(xele.Attribute("Qty").Value));
                                                        _freeitemqtyalreadygiven += _freeqty;
                                                    }
                                                    normalSchemesDic.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                    normalSchemesDic.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), _billitemqty);

                                                    alreadyfreeitemqtydict.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                    alreadyfreeitemqtydict.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), _freeitemqtyalreadygiven);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Last stage: spread the earned free units over the body rows of each
                        // product in row order, so earlier rows become free before later ones.
                        if (alreadyfreeitemqtydict != null && alreadyfreeitemqtydict.Count() > 0)
                        {
                            foreach (var data in _viewModel._bodyDataSource)
                            {
                                if (alreadyfreeitemqtydict.Keys.Contains(data.Product.Id))
                                {
                                    decimal _freeqty = alreadyfreeitemqtydict.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                    if (_freeqty > 0)
                                    {
                                        if (data.FreeQtyGiven == false)
                                        {
                                            // A row smaller than the free units left becomes fully
                                            // free: its DiscRate is parked in TemporaryDiscRate,
                                            // DiscRate is set to 0 and Disc becomes Rate × Qty,
                                            // and the rest carries on to the next row of the
                                            // product.
                                            if (data.Qty < _freeqty)
                                            {
                                                data.TemporaryDiscRate = data.DiscRate;
                                                data.DiscRate = 0;
                                                data.Disc = data.Rate * data.Qty;
                                                _freeqty -= data.Qty;
                                                alreadyfreeitemqtydict.Remove(data.Product.Id);
                                                alreadyfreeitemqtydict.Add(data.Product.Id, _freeqty);
                                                data.TempFreeQty = 0;
                                                data.FreeQtyGiven = true;
                                                if (_freeqty <= 0)
                                                    alreadyfreeitemqtydict.Remove(data.Product.Id);
                                            }
                                            else
                                            {
                                                // Otherwise only part of the row is free: Disc
                                                // covers the free units, TempFreeQty keeps the paid
                                                // remainder for the combo and discount steps, and
                                                // the product's count drops to 0 so its entry is
                                                // removed. Example: 2 free units over rows of 1 and
                                                // 5 give Disc = Rate × 1 on each, and TempFreeQty 4
                                                // on the second.
                                                data.TemporaryDiscRate = data.DiscRate;
                                                data.DiscRate = 0;
                                                data.Disc = data.Rate * _freeqty;
                                                data.TempFreeQty = data.Qty - _freeqty;
                                                _freeqty -= _freeqty;
                                                alreadyfreeitemqtydict.Remove(data.Product.Id);
                                                alreadyfreeitemqtydict.Add(data.Product.Id, _freeqty);
                                                data.FreeQtyGiven = true;
                                                if (_freeqty <= 0)
                                                    alreadyfreeitemqtydict.Remove(data.Product.Id);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Validating And Applying Combo Schemes
        /// </summary>
        /// <param name="comboSchemeData"></param>
        private void SetComboSchemes(string comboSchemeData)
        {
            // Works in three stages: check that the combo products are on the bill in the needed
            // quantity, count how many times the combos fit, then add Discount per unit to that
            // many units of each product. A row offers its full Qty when unmarked, or its paid
            // remainder TempFreeQty when an earlier step gave it free units. The empty catch ends
            // the method silently on any exception.
            try
            {
                // An empty string or empty body leaves the rows exactly as the normal scheme step
                // left them.
                if (String.IsNullOrEmpty(comboSchemeData) == false && _viewModel._bodyDataSource.Count() > 0)
                {
                    XElement _ele = XElement.Parse(comboSchemeData);

                    bool comboSchemeApplicable = false;

                    // Maps product Id to the quantity available for combos, for the products of
                    // the entries checked so far.
                    Dictionary<long, decimal> ApplicableCombodic = new Dictionary<long, decimal>();

                    foreach (var ctype in _ele.Elements().Elements())
                    {
                        int selectAll = 0;
                        bool isNextLoop = false;
                        if (ctype.Attribute("SelectAll") != null)
                            selectAll = Convert.ToInt32(ctype.Attribute("SelectAll").Value);
                        if (selectAll == 1)
                            isNextLoop = true;

                        foreach (var xele in ctype.Elements())
                        {
                            if (isNextLoop == false)
                                isNextLoop = BranchValidationForSchemesAndOffers(ctype, xele);
                            if (isNextLoop)
                            {
                                // Only scheme rows with ProductId, Qty and Discount are checked;
                                // others are passed over without changing the flag.
                                if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("Discount") != null)
                                {
                                    decimal _billitemcomboschemeqty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && x.FreeQtyGiven == false).Sum(x => x.Qty) + _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && x.FreeQtyGiven == true).Sum(x => x.TempFreeQty);

                                    // The loop stops when a product is absent from the bill or
                                    // short of Qty. A product listed in more than one combo keeps
                                    // a single entry with its available quantity.
                                    if (_viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Count() <= 0 || _billitemcomboschemeqty < Convert.ToDecimal(xele.Attribute("Qty").Value))
                                    {
                                        // The flag holds the outcome of the last product checked,
                                        // so a later entry that passes sets it back to true, and
                                        // products recorded before a failing one stay in the
                                        // dictionary.
                                        comboSchemeApplicable = false;
                                        break;
                                    }
                                    else
                                    {
                                        comboSchemeApplicable = true;
                                        ApplicableCombodic[Convert.ToInt64(xele.Attribute("ProductId").Value)] = _billitemcomboschemeqty;
                                    }
                                }
                            }
                        }
                    }

                    // Nothing is discounted unless the last product checked passed and at least
                    // one product was recorded.
                    if (comboSchemeApplicable)
                    {
                        if (ApplicableCombodic != null && ApplicableCombodic.Count() > 0)
                        {
                            Dictionary<long, decimal> ApplicableComboItems = new Dictionary<long, decimal>();
                            // Each pass takes one set from every product: its available quantity
                            // drops by its Qty and its Qty is added to ApplicableComboItems.
                            // Passes repeat until some product reaches 0. Example: a combo of 1 A
                            // and 2 B with 3 A and 4 B on the bill leaves A 2, B 2 after one pass
                            // and A 1, B 0 after two, so 2 A and 4 B are discounted.
                            while (ApplicableCombodic.Values.Contains(0) == false)
                            {
                                foreach (var ctype in _ele.Elements().Elements())
                                {
                                    int selectAll = 0;
                                    bool isNextLoop = false;
                                    if (ctype.Attribute("SelectAll") != null)
                                        selectAll = Convert.ToInt32(ctype.Attribute("SelectAll").Value);
                                    if (selectAll == 1)
                                        isNextLoop = true;

                                    foreach (var xele in ctype.Elements())
                                    {
                                        if (isNextLoop == false)
                                            isNextLoop = BranchValidationForSchemesAndOffers(ctype, xele);
                                        if (isNextLoop)
                                        {
                                            if (xele.Attribute("ProductId") != null)
                                            {
                                                if (ApplicableCombodic.Keys.Contains(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                                {
                                                    decimal itemqty = ApplicableCombodic.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                    itemqty = itemqty - Convert.ToDecimal(xele.Attribute("Qty").Value);
                                                    // A product that cannot cover its Qty is set to 0,
                                                    // which ends the while after this pass, and break
                                                    // leaves the rest of this entry, so neither it nor
                                                    // the entry's later products are counted in this
                                                    // pass.
                                                    if (itemqty < 0)
                                                    {
                                                        itemqty = 0;
                                                        ApplicableCombodic.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                        ApplicableCombodic.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), itemqty);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        ApplicableCombodic.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                        ApplicableCombodic.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), itemqty);
                                                    }
                                                }

                                                // This count is kept for every branch-accepted
                                                // product row of the entry, whether or not the
                                                // product is in ApplicableCombodic.
                                                if (ApplicableComboItems.Keys.Contains(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                                {
                                                    decimal itemqty = ApplicableComboItems.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                    itemqty += Convert.ToDecimal(xele.Attribute("Qty").Value);
                                                    ApplicableComboItems.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                    ApplicableComboItems.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), itemqty);
                                                }
                                                else
                                                    ApplicableComboItems.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), Convert.ToDecimal(xele.Attribute("Qty").Value));
                                            }
                                        }
                                    }
                                }
                            }

                            // The apply stage runs only when some units were counted; each body
                            // row is then matched to its product's count and rate.
                            if (ApplicableComboItems.Sum(x => x.Value) != 0)
                            {

                                foreach (var data in _viewModel._bodyDataSource)
                                {
                                    // Units of this product still to be discounted; rows of the
                                    // same product share this count because the reduced value is
                                    // written back after each row.
                                    decimal _comboSchemeMinimualQty = ApplicableComboItems.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                    decimal _schemediscper = 0;
                                    // Finds the per-unit Discount for the row's product. break
                                    // only leaves the current entry, so when several entries list
                                    // the product the last one read supplies the rate.
                                    foreach (var ctype in _ele.Elements().Elements())
                                    {
                                        int selectAll = 0;
                                        bool isNextLoop = false;
                                        if (ctype.Attribute("SelectAll") != null)
                                            selectAll = Convert.ToInt32(ctype.Attribute("SelectAll").Value);
                                        if (selectAll == 1)
                                            isNextLoop = true;

                                        foreach (var xele in ctype.Elements())
                                        {
                                            if (isNextLoop == false)
                                                isNextLoop = BranchValidationForSchemesAndOffers(ctype, xele);
                                            if (isNextLoop)
                                            {
                                                if (xele.Attribute("ProductId") != null)
                                                {
                                                    if (xele.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()))
                                                    {
                                                        _schemediscper = Convert.ToDecimal(xele.Attribute("Discount").Value);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Both a positive unit count and a positive rate are needed
                                    // before the row is touched.
                                    if (_comboSchemeMinimualQty > 0 && _schemediscper > 0)
                                    {

                                        // Unmarked rows offer their full Qty, rows already marked
                                        // offer only TempFreeQty. The extra discount is skipped
                                        // whenever it would push Disc above Gross, and a
                                        // discounted row is marked FreeQtyGiven so the discount
                                        // step counts only its leftover TempFreeQty. Example: rate
                                        // 10 and 3 units to cover: a row of 2 gets 20 and leaves
                                        // 1, then a row of 5 gets 10 and keeps TempFreeQty 4.
                                        if (data.FreeQtyGiven == false)
                                        {
                                            if (data.Qty < _comboSchemeMinimualQty)
                                            {

                                                if ((data.Disc + (data.Qty * _schemediscper)) <= data.Gross)
                                                {
                                                    data.Disc = data.Disc + (data.Qty * _schemediscper);
                                                    _comboSchemeMinimualQty -= data.Qty;
                                                    ApplicableComboItems.Remove(data.Product.Id);
                                                    ApplicableComboItems.Add(data.Product.Id, _comboSchemeMinimualQty);
                                                    data.TempFreeQty = 0;
                                                    data.FreeQtyGiven = true;
                                                }
                                            }
                                            else
                                            {
                                                if ((data.Disc + (_comboSchemeMinimualQty * _schemediscper)) <= data.Gross)
                                                {
                                                    data.Disc = data.Disc + (_comboSchemeMinimualQty * _schemediscper);
                                                    data.TempFreeQty = data.Qty - _comboSchemeMinimualQty;
                                                    _comboSchemeMinimualQty -= _comboSchemeMinimualQty;
                                                    ApplicableComboItems.Remove(data.Product.Id);
                                                    ApplicableComboItems.Add(data.Product.Id, _comboSchemeMinimualQty);
                                                    data.FreeQtyGiven = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (data.TempFreeQty < _comboSchemeMinimualQty)
                                            {
                                                if ((data.Disc + (data.TempFreeQty * _schemediscper)) <= data.Gross)
                                                {
                                                    data.Disc = data.Disc + (data.TempFreeQty * _schemediscper);
                                                    _comboSchemeMinimualQty -= data.TempFreeQty;
                                                    data.TempFreeQty = 0;
                                                    ApplicableComboItems.Remove(data.Product.Id);
                                                    ApplicableComboItems.Add(data.Product.Id, _comboSchemeMinimualQty);
                                                    data.FreeQtyGiven = true;

                                                }
                                            }
                                            else
                                            {
                                                if ((data.Disc + (_comboSchemeMinimualQty * _schemediscper)) <= data.Gross)
                                                {
                                                    data.Disc = data.Disc + (_comboSchemeMinimualQty * _schemediscper);
                                                    data.TempFreeQty = data.TempFreeQty - _comboSchemeMinimualQty;
                                                    _comboSchemeMinimualQty -= _comboSchemeMinimualQty;
                                                    ApplicableComboItems.Remove(data.Product.Id);
                                                    ApplicableComboItems.Add(data.Product.Id, _comboSchemeMinimualQty);
                                                    data.FreeQtyGiven = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Validating And Applying Discount Schemes
        /// </summary>
        /// <param name="discSchemeData"></param>
        private void SetDiscSchemes(string discSchemeData)
        {
            // Works in three stages: total the open quantity of each listed product, round it down
            // to whole multiples of the entry's Qty, then apply DiscPercentage of Rate to that
            // many units across the product's rows. Open quantity is a row's Qty when unmarked, or
            // its TempFreeQty when an earlier step left a paid remainder; rows fully used earlier
            // add nothing. The empty catch ends the method silently on any exception.
            try
            {
                // Empty input or an empty body leaves every row unchanged.
                if (String.IsNullOrEmpty(discSchemeData) == false && _viewModel._bodyDataSource.Count() > 0)
                {

                    // Maps product Id to the open quantity summed over its rows.
                    Dictionary<long, decimal> itemQtyForDisc = new Dictionary<long, decimal>();

                    XElement _ele = XElement.Parse(discSchemeData);
                    foreach (var ele in _ele.Elements().Elements())
                    {
                        int selectAll = 0;
                        bool isNextLoop = false;
                        if (ele.Attribute("SelectAll") != null)
                            selectAll = Convert.ToInt32(ele.Attribute("SelectAll").Value);
                        if (selectAll == 1)
                            isNextLoop = true;

                        foreach (var xele in ele.Elements())
                        {
                            if (isNextLoop == false)
                                isNextLoop = BranchValidationForSchemesAndOffers(ele, xele);
                            if (isNextLoop)
                            {
                                if (xele.Attribute("ProductId") != null)
                                {
                                    foreach (var data in _viewModel._bodyDataSource)
                                    {
                                        if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                        {
                                            if (data.FreeQtyGiven == false)
                                            {
                                                if (itemQtyForDisc.Keys.Contains(data.Product.Id))
                                                {
                                                    decimal qty = itemQtyForDisc.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                                    qty += data.Qty;
                                                    itemQtyForDisc.Remove(data.Product.Id);
                                                    itemQtyForDisc.Add(data.Product.Id, qty);
                                                }
                                                else
                                                    itemQtyForDisc.Add(data.Product.Id, data.Qty);
                                            }
                                            else if (data.TempFreeQty > 0)
                                            {
                                                if (itemQtyForDisc.Keys.Contains(data.Product.Id))
                                                {
                                                    decimal qty = itemQtyForDisc.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                                    qty += data.TempFreeQty;
                                                    itemQtyForDisc.Remove(data.Product.Id);
                                                    itemQtyForDisc.Add(data.Product.Id, qty);
                                                }
                                                else
                                                    itemQtyForDisc.Add(data.Product.Id, data.TempFreeQty);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (itemQtyForDisc != null && itemQtyForDisc.Count() > 0)
                    {
                        // Maps product Id to the number of units eligible for the percentage
                        // discount, filled by the loop below and used up by the apply stage.
                        Dictionary<long, decimal> _freeItemqtyalreadydisc = new Dictionary<long, decimal>();
                        // Each pass removes the products matched to a scheme row with a Qty.
                        // Products left after that pass have no such row and are dropped, so the
                        // loop ends after one pass.
                        while (itemQtyForDisc.Count > 0)
                        {

                            foreach (var ele in _ele.Elements().Elements())
                            {
                                int selectAll = 0;
                                bool isNextLoop = false;
                                if (ele.Attribute("SelectAll") != null)
                                    selectAll = Convert.ToInt32(ele.Attribute("SelectAll").Value);
                                if (selectAll == 1)
                                    isNextLoop = true;

                                foreach (var xele in ele.Elements())
                                {
                                    if (isNextLoop == false)
                                        isNextLoop = BranchValidationForSchemesAndOffers(ele, xele);
                                    if (isNextLoop)
                                    {
                                        if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null)
                                        {
                                            if (itemQtyForDisc.Keys.Contains(Convert.ToInt64(xele.Attribute("ProductId").Value)))
                                            {
                                                decimal itemQty = itemQtyForDisc.Where(x => x.Key.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value))).Sum(x => x.Value);
                                                int schememinQty = 0;
                                                // Eligible units are whole multiples of Qty: 7 open
                                                // units with Qty 3 give 7 ÷ 3 = 2.33, so 2 × 3 = 6
                                                // units. Removing the product from itemQtyForDisc
                                                // keeps a second listing of it from adding a
                                                // duplicate key.
                                                string[] _schemeqty = (itemQty / Convert.ToDecimal(xele.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                if (_schemeqty != null && _schemeqty.Count() > 0)
                                                {
                                                    int.TryParse(_schemeqty[0], out schememinQty);
                                                }
                                                itemQtyForDisc.Remove(Convert.ToInt64(xele.Attribute("ProductId").Value));
                                                _freeItemqtyalreadydisc.Add(Convert.ToInt64(xele.Attribute("ProductId").Value), schememinQty * Convert.ToDecimal(xele.Attribute("Qty").Value));

                                            }
                                        }
                                    }
                                }
                            }
                            itemQtyForDisc.Clear();
                        }
                        if (_freeItemqtyalreadydisc != null && _freeItemqtyalreadydisc.Count() > 0)
                        {
                            // The apply stage runs only when some product has at least one whole
                            // multiple of Qty; a total of 0 leaves every row as it was.
                            if (_freeItemqtyalreadydisc.Sum(x => x.Value) > 0)
                            {
                                foreach (var ele in _ele.Elements().Elements())
                                {
                                    int selectAll = 0;
                                    bool isNextLoop = false;
                                    if (ele.Attribute("SelectAll") != null)
                                        selectAll = Convert.ToInt32(ele.Attribute("SelectAll").Value);
                                    if (selectAll == 1)
                                        isNextLoop = true;
                                    foreach (var xele in ele.Elements())
                                    {
                                        if (isNextLoop == false)
                                            isNextLoop = BranchValidationForSchemesAndOffers(ele, xele);
                                        if (isNextLoop)
                                        {
                                            // This pass also needs DiscPercentage, so a scheme row
                                            // without it can make units eligible but gives them no
                                            // discount.
                                            if (xele.Attribute("ProductId") != null && xele.Attribute("Qty") != null && xele.Attribute("DiscPercentage") != null)
                                            {
                                                foreach (var data in _viewModel._bodyDataSource)
                                                {
                                                    // A product's entry is removed once its eligible
                                                    // units are used, so later rows and later listings
                                                    // of that product get nothing more.
                                                    if (data.Product.Id.Equals(Convert.ToInt64(xele.Attribute("ProductId").Value)) && _freeItemqtyalreadydisc.Keys.Contains(data.Product.Id))
                                                    {

                                                        decimal itemQty = _freeItemqtyalreadydisc.Where(x => x.Key.Equals(data.Product.Id)).Sum(x => x.Value);
                                                        if (itemQty > 0)
                                                        {
                                                            if (data.FreeQtyGiven == false)
                                                            {
                                                                // A row smaller than the eligible units gets Disc
                                                                // set outright to Qty × Rate × DiscPercentage ÷ 100,
                                                                // rounded to 2 places, and passes the rest on; the
                                                                // other branches add to the existing Disc instead. A
                                                                // positive DiscRate is copied to TemporaryDiscRate,
                                                                // so the next SetNormalSchemes run restores it, but
                                                                // DiscRate itself is not changed.
                                                                if (data.Qty < itemQty)
                                                                {
                                                                    if (data.DiscRate > 0)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    data.Disc = Math.Round(((data.Qty * data.Rate * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value)) / 100), 2);
                                                                    data.TempFreeQty = 0;

                                                                    itemQty -= data.Qty;
                                                                    _freeItemqtyalreadydisc.Remove(data.Product.Id);
                                                                    _freeItemqtyalreadydisc.Add(data.Product.Id, itemQty);
                                                                    if (itemQty <= 0)
                                                                        _freeItemqtyalreadydisc.Remove(data.Product.Id);
                                                                    data.FreeQtyGiven = true;
                                                                }
                                                                else
                                                                {
                                                                    // A row at least as large as the eligible units
                                                                    // takes the whole remaining discount and keeps Qty −
                                                                    // eligible as TempFreeQty. Example: 6 eligible units
                                                                    // at Rate 50 and 10%: a row of 4 gets Disc 20 and
                                                                    // leaves 2, then a row of 3 gets 10 added and
                                                                    // TempFreeQty 1.
                                                                    if (data.DiscRate > 0)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    data.Disc = data.Disc + Math.Round(((itemQty * data.Rate * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value)) / 100), 2);
                                                                    data.TempFreeQty = data.Qty - itemQty;

                                                                    itemQty -= itemQty;
                                                                    _freeItemqtyalreadydisc.Remove(data.Product.Id);
                                                                    _freeItemqtyalreadydisc.Add(data.Product.Id, itemQty);
                                                                    if (itemQty <= 0)
                                                                        _freeItemqtyalreadydisc.Remove(data.Product.Id);
                                                                    data.FreeQtyGiven = true;
                                                                }
                                                            }
                                                            else if (data.FreeQtyGiven == true && data.TempFreeQty > 0)
                                                            {
                                                                // Rows already given free or combo units discount
                                                                // only their paid remainder TempFreeQty, split the
                                                                // same two ways by whether it is smaller than the
                                                                // eligible units left.
                                                                if (data.TempFreeQty < itemQty)
                                                                {
                                                                    if (data.DiscRate > 0)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    data.Disc = data.Disc + Math.Round(((data.TempFreeQty * data.Rate * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value)) / 100), 2);

                                                                    itemQty -= data.TempFreeQty;
                                                                    data.TempFreeQty = 0;
                                                                    _freeItemqtyalreadydisc.Remove(data.Product.Id);
                                                                    _freeItemqtyalreadydisc.Add(data.Product.Id, itemQty);
                                                                    if (itemQty <= 0)
                                                                        _freeItemqtyalreadydisc.Remove(data.Product.Id);
                                                                    data.FreeQtyGiven = true;
                                                                }
                                                                else
                                                                {
                                                                    if (data.DiscRate > 0)
                                                                        data.TemporaryDiscRate = data.DiscRate;
                                                                    data.Disc = data.Disc + Math.Round(((itemQty * data.Rate * Convert.ToDecimal(xele.Attribute("DiscPercentage").Value)) / 100), 2);
                                                                    data.TempFreeQty = data.TempFreeQty - itemQty;

                                                                    itemQty -= itemQty;
                                                                    _freeItemqtyalreadydisc.Remove(data.Product.Id);
                                                                    _freeItemqtyalreadydisc.Add(data.Product.Id, itemQty);
                                                                    if (itemQty <= 0)
                                                                        _freeItemqtyalreadydisc.Remove(data.Product.Id);
                                                                    data.FreeQtyGiven = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Checking Branch Validations For Schemes and Offers
        /// </summary>
        /// <param name="dataXele"></param>
        /// <param name="xele"></param>
        /// <returns></returns>
        private bool BranchValidationForSchemesAndOffers(XElement dataXele, XElement xele)
        {
            // Returns true when the entry has no Branch child at all. When it has one, only a
            // child named Branch can pass: with no nested elements it passes, otherwise it passes
            // when a nested element's BranchId equals the bill's branch Id. Every other child
            // returns false, which is why callers keep isNextLoop once it is true. Nested elements
            // without BranchId are skipped, so if none has one the result is false.
            bool isValid = false;
            if (dataXele.Element("Branch") != null)
            {
                if (xele.Name.ToString() == "Branch")
                {
                    if (xele != null && xele.HasElements)
                    {
                        foreach (var item in xele.Elements())
                        {
                            if (item.Attribute("BranchId") != null)
                            {
                                if (_viewModel._headerData.Branch.Id.Equals(Convert.ToInt64(item.Attribute("BranchId").Value)))
                                {
                                    isValid = true;
                                    break;
                                }
                                else
                                    isValid = false;
                            }
                        }
                    }
                    else
                        isValid = true;
                }
            }
            else
                isValid = true;

            return isValid;
        }

        #endregion

        #region --- Filling Discount Rate ---

        private void btnDiscPerFill_Click(object sender, RoutedEventArgs e)
        {
            DiscRateFillingProcess();
        }

        /// <summary>
        /// Pressing Return in the percentage box does the same as the fill button.
        /// </summary>
        private void txtDiscPercentage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DiscRateFillingProcess();
            }
        }

        /// <summary>
        /// After the rate passes IsValidDiscRate, every row with a product gets the summary
        /// DiscPercentage as its DiscRate and the header copy is updated; on failure the rows are
        /// left unchanged.
        /// </summary>
        private void DiscRateFillingProcess()
        {
            if (IsValidDiscRate())
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x =>
                {
                    // ToList forces the deferred Select so the rate is actually written to each
                    // row.
                    x.DiscRate = _viewModel._summaryData.DiscPercentage;
                    return x;
                }).ToList();

                _viewModel._headerData.DiscPercentage = _viewModel._summaryData.DiscPercentage;
            }

        }

        #endregion

        #region --- Filling Discount Amount ---

        /// <summary>
        /// Pressing Return in the amount box does the same as the fill button.
        /// </summary>
        private void txtDiscAmount_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                DiscAmountFillProcess();
            }
        }

        private void btnDiscFill_Click(object sender, RoutedEventArgs e)
        {
            DiscAmountFillProcess();
        }

        /// <summary>
        /// With a single row the whole summary DiscAmount goes to it; with more rows it is split in
        /// proportion to Gross. Example: rows of gross 300 and 100 sharing 40 get 30 and 10.
        /// totalGross sums every row, including rows without a product, which receive no share.
        /// </summary>
        private void DiscAmountFillProcess()
        {
            decimal totalGross = 0;
            if(_viewModel._bodyDataSource!=null && _viewModel._bodyDataSource.Count > 0)
            {
                if(_viewModel._bodyDataSource.Count==1)
                     _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x =>
                     {
                         x.Disc = _viewModel._summaryData.DiscAmount;
                         return x;
                     }).ToList();
                else
                {
                    totalGross = _viewModel._bodyDataSource.Sum(x => x.Gross);
                    // A zero total leaves the row discounts untouched, yet the header amount below
                    // is still updated.
                    if (totalGross != 0)
                        _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x =>
                     {
                         x.Disc = x.Gross / totalGross * _viewModel._summaryData.DiscAmount;
                         return x;
                     }).ToList();
                }

                _viewModel._headerData.DiscAmount = _viewModel._summaryData.DiscAmount;
            }
        }
       
        #endregion

        #region --- Utility Functions ---
        /// <summary>
        /// Admin users are checked by PercentageHelper.DiscPercValidation; other users may not
        /// exceed LoginUserSession._userMaxDiscRate. On failure the admin path resets the summary
        /// percentage, while the other path resets the header percentage and leaves the summary
        /// value as typed.
        /// </summary>
        private bool IsValidDiscRate()
        {
            if (UserValidationHelper.ValidationForAdminUser())
            {
                if (PercentageHelper.DiscPercValidation(_viewModel._summaryData.DiscPercentage))
                {
                    return true;
                }
                else
                {
                    _viewModel._summaryData.DiscPercentage = 0;
                }
            }
            else
            {
                if (_viewModel._summaryData.DiscPercentage <= LoginUserSession._userMaxDiscRate)
                {
                    return true;
                }
                else
                {
                    _viewModel._headerData.DiscPercentage = 0;
                }
            }
            return false;
        }

        #endregion

        private void chbxApplyBillDisc_Checked(object sender, RoutedEventArgs e)
        {
            spTotalBillDisc.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Unchecking hides the bill discount panel and clears both the summary TotalBillDisc and
        /// every row's BillDisc, so no bill-level discount remains on the bill.
        /// </summary>
        private void chbxApplyBillDisc_Unchecked(object sender, RoutedEventArgs e)
        {
            spTotalBillDisc.Visibility = Visibility.Collapsed;
            _viewModel._summaryData.TotalBillDisc = 0;
            foreach (var item in _viewModel._bodyDataSource)
            {
                item.BillDisc = 0;
            }
        }
    }
}
