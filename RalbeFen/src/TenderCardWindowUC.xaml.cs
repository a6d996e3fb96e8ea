/*
 * Runs a modal WPF dialog where the user enters card tender lines against a bill value. The
 * constructor loads the currency and exchange rate type lists and copies the incoming lines into
 * the grid source. It then shows itself inside a CustomWindow and blocks until that window closes.
 * Header fields bound to _cardWindowData are checked and copied into grid rows, and a single
 * footer row holds the running totals. On Ok the rows are written back into the list the caller
 * passed in, so that list carries the result once the constructor returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.Printing;
using System.Drawing.Imaging;
using System.Windows.Xps.Packaging;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using GarlaRex.ControlFactory;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using GarlaRex;
using PrivoLia;
using TalleTor.Constants;
using BrivaVio;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = PrivoLia.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TenderCardWindowUC.xaml
    /// </summary>
    public partial class TenderCardWindowUC : UserControl
    {
        #region Variable Declaration
        /// <summary>
        /// Rows shown in dgBody; each entry is a separate copy, so edits here do not reach the
        /// caller's objects until Ok.
        /// </summary>
        public ObservableCollection<KOTTenderWindowData> _cardDataSource;
        /// <summary>
        /// Holds the caller's own list instance, not a copy; btnOk_Click clears and refills it.
        /// </summary>
        public List<KOTTenderWindowData> _dummyCardDataSource;
        /// <summary>
        /// Editing buffer for the header fields (bound through wpHeader) and holder of BillValue,
        /// which caps the total of AmountInCC.
        /// </summary>
        public KOTTenderWindowData _cardWindowData;
        /// <summary>
        /// The only item in _footerDataSource; UpdateFooterData overwrites its Amount and
        /// AmountInCC with the column sums.
        /// </summary>
        public KOTTenderWindowData _footerData;
        public ObservableCollection<KOTTenderWindowData> _footerDataSource;
        public CustomWindow _cwin;
        GarlaRex.Helpers.ConfigurationHelper ch;
        MSGHelper msh;
        ListHelper lh;
        List<CommonMstData> CurrencyList;
        List<CommonMstData> ExchangeRateTypeList;
        ModeHelper mh;
        public bool _printClicked = false;
        #endregion
        #region Constructor
        /// <summary>
        /// Sets up all bindings and lookups before calling ShowDialog, because ShowDialog blocks;
        /// nothing after it runs until the dialog closes.
        /// </summary>
        public TenderCardWindowUC(List<KOTTenderWindowData> cardDataSource, decimal billValue)
        {
            InitializeComponent();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            msh = new MSGHelper();
            lh = new ListHelper();
            mh = new ModeHelper();
            _cardWindowData = new KOTTenderWindowData();
            wpHeader.DataContext = _cardWindowData;
            _cardDataSource = new ObservableCollection<KOTTenderWindowData>();
            _dummyCardDataSource = cardDataSource;
            dgBody.ItemsSource = _cardDataSource;
            dgBody.PreviewKeyDown += new KeyEventHandler(dgBody_PreviewKeyDown);
            dgBody.LoadingRow += dgBody_LoadingRow;
            _footerData = new KOTTenderWindowData();
            _footerDataSource = new ObservableCollection<KOTTenderWindowData>();
            _footerDataSource.Add(_footerData);
            dgFooter.ItemsSource = _footerDataSource;
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            comboCurrency.ItemsSource = CurrencyList;
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);
            comboExchangeRateType.ItemsSource = ExchangeRateTypeList;
            // Attached before the default currency is assigned. Any selection change caused by
            // that assignment can therefore already run the rate lookup.
            comboCurrency.SelectionChanged += new SelectionChangedEventHandler(comboCurrency_SelectionChanged);
            //default currency
            _cardWindowData.Currency = GetCompanyCurrency();
            // Needs _cardDataSource and _footerData created above, since it fills the grid and
            // recomputes the footer.
            AssignValuesToCardWindow(cardDataSource, billValue);
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Card");
            _cwin.Width = 850;
            _cwin.Height = 500;
            _cwin.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            // Places the window 80 px below the top of the primary screen's working area.
            _cwin.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Top + 80;
            // Right-aligns the window with a 23 px margin. For example, a working area whose right
            // edge is 1920 gives Left = 1920 - 850 - 23 = 1047.
            _cwin.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - _cwin.Width - 23;
            // Ok is routed to btnOk_Click, which validates the rows and closes the window only
            // when they pass.
            _cwin.isOkClickEventDisabled = true;
            _cwin.btnOk.Click += btnOk_Click;
            _cwin.ShowDialog();
        }
        #endregion
        /// <summary>
        /// Only a currency change triggers a fresh rate lookup here; no code here handles a change
        /// of rate type.
        /// </summary>
        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetExchangeRateData();
        }
        /// <summary>
        /// Returns a new, empty CommonMstData when both validation checks fail or the call returns
        /// nothing. If the result holds several elements, the last one's CompanyCurrencyId wins.
        /// </summary>
        public CommonMstData GetCompanyCurrency()
        {
            CommonMstData _cmd = new CommonMstData();           

            if (mh.GetServerValidation() || mh.GetClientValidation())
            {

                XElement root = new XElement("CompanyInfo");
                // Sends an empty CompanyInfo element with the Get transaction type, so the company
                // record is fetched without filters.
                string outParam = new HostManager().GetResult(SPName.CompanyMstData.ToString(), root, TransType.Get.ToString());

                if (!ReferenceEquals(outParam, null) && !string.IsNullOrEmpty(outParam))
                {
                    XElement xe = XElement.Parse(outParam);
                    foreach (XElement xele in xe.Elements())
                    {
                        _cmd = new ListHelper().GetCommonMstData(xele.Attribute("CompanyCurrencyId").Value);
                    }
                }
            }

            return _cmd;           
        }
        private void GetExchangeRateData()
        {
            // ClearHeaderData sets ExchangeRateType to null before resetting Currency, so the rate
            // is only looked up when a rate type is present.
            if (!ReferenceEquals(_cardWindowData.Currency,null) && _cardWindowData.Currency.Id>0 && !ReferenceEquals(_cardWindowData.ExchangeRateType, null))
            {
                _cardWindowData.ExchangeRate = GetExchangeRate(_cardWindowData.Currency.Id, _cardWindowData.ExchangeRateType.Id, _cardWindowData.Date);
            }
            else
            {
                // With no usable currency or rate type the rate falls back to 1, meaning amounts
                // are taken one to one.
                _cardWindowData.ExchangeRate =decimal.One;
            }
        }

        /// <summary>
        /// Has three outcomes: 0 when both validation checks fail, 1 when the host returns an empty
        /// result, and otherwise the ExchangeRate of the last returned element.
        /// </summary>
        public decimal GetExchangeRate(long currencyId,long exchangeRateTypeId,DateTime date)
        {
            decimal exchangeRate;
            exchangeRate = 0;
            if (mh.GetServerValidation() || mh.GetClientValidation())
            {
                XElement root = new XElement("CompanyInfo",
                                            new XAttribute("CurrencyId", currencyId),
                                            new XAttribute("ExchangeRateTypeId", exchangeRateTypeId),
                                            new XAttribute("Date", date.ToString("yyyy-MM-dd"))
                                        );

                string outParam = new HostManager().GetResult(SPName.ExchangeRate_Get.ToString(), root, TransType.Tender.ToString());

                if (!ReferenceEquals(outParam, null) && !string.IsNullOrEmpty(outParam))
                {
                    XElement xe = XElement.Parse(outParam);
                    foreach (XElement xele in xe.Elements())
                    {
                        // Convert.ToDecimal parses with the current culture, so the returned text
                        // must use that culture's decimal separator.
                        exchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                    }
                }
                else
                {
                    exchangeRate = 1;
                }
            }

            return exchangeRate;
        }

        /// <summary>
        /// Delete removes a row only when full-row mode was switched on by clicking a row number;
        /// otherwise the key goes to the shared grid helper.
        /// </summary>
        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    RowDeleteProcess();
                }
                else
                {
                    GarlaRex.Helpers.DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }

            }
            // Runs for every key, so full-row mode lasts only until the next key press in the
            // grid.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            RowDeleteProcess();
        }

        /// <summary>
        /// Deletes the row under the current cell after a Yes/No confirmation, then renumbers the
        /// row headers and recomputes the footer totals.
        /// </summary>
        private void RowDeleteProcess()
        {
            if (_cardDataSource.Count > 0)
            {
                KOTTenderWindowData _delData = dgBody.CurrentCell.Item as KOTTenderWindowData;

                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _cardDataSource.Remove(_delData);

                    // Row headers are set only when rows load, so they are renumbered here to
                    // close the gap left by the deleted row.
                    GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _cardDataSource.Count);

                    UpdateFooterData();

                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #region Button events
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddHeaderDataToBody();
        }
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();
        }
        #endregion
        #region Functions
        /// <summary>
        /// Adds the header entry as a new row when it passes Validation and the total of AmountInCC
        /// stays within BillValue. Equality is allowed: with BillValue 100 and existing lines
        /// summing to 60, a new 40 is accepted and a new 50 (total 110) is rejected.
        /// </summary>
        private void AddHeaderDataToBody()
        {
            if (Validation(_cardWindowData))
            {
                // A fresh object is added instead of _cardWindowData itself, so ClearHeaderData
                // can reset the header without changing the row just added.
                KOTTenderWindowData _kotData = new KOTTenderWindowData();
                if (!ReferenceEquals(_cardDataSource, null) && _cardDataSource.Count > 0)
                {
                    decimal sumOfCardLines =_cardDataSource.Sum(x => x.AmountInCC);
                    if ((_cardWindowData.AmountInCC+sumOfCardLines) <= _cardWindowData.BillValue)
                    {
                        _kotData.Currency = _cardWindowData.Currency;
                        _kotData.ExchangeRateType = _cardWindowData.ExchangeRateType;
                        _kotData.ExchangeRate = _cardWindowData.ExchangeRate;
                        _kotData.CardNo = _cardWindowData.CardNo;
                        _kotData.ApprovalNo = _cardWindowData.ApprovalNo;
                        _kotData.Amount = _cardWindowData.Amount;
                        _kotData.AmountInCC = _cardWindowData.AmountInCC;
                        _cardDataSource.Add(_kotData);
                        ClearHeaderData();
                        // After a successful add, focus moves to Ok; after a rejection it returns
                        // to the amount box for correction.
                        _cwin.btnOk.Focus();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Sum of card amounts should not exceed the billvalue.");
                        txtAmount.Focus();
                    }
                }
                else
                {
                    // With no existing rows, only the new line is compared with BillValue.
                    if (_cardWindowData.AmountInCC <= _cardWindowData.BillValue)
                    {
                        _kotData.Currency = _cardWindowData.Currency;
                        _kotData.ExchangeRateType = _cardWindowData.ExchangeRateType;
                        _kotData.ExchangeRate = _cardWindowData.ExchangeRate;
                        _kotData.CardNo = _cardWindowData.CardNo;
                        _kotData.ApprovalNo = _cardWindowData.ApprovalNo;
                        _kotData.Amount = _cardWindowData.Amount;
                        _kotData.AmountInCC = _cardWindowData.AmountInCC;
                        _cardDataSource.Add(_kotData);
                        ClearHeaderData();
                        _cwin.btnOk.Focus();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Card amount should not exceed the billvalue.");
                        txtAmount.Focus();
                    }
                }
                // Runs after both the accepted and the rejected case; it recomputes the sums from
                // the rows, so a rejection leaves the totals as they were.
                UpdateFooterData();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Amount should be greater than zero");
                txtAmount.Focus();
            }
        }
        /// <summary>
        /// Resets currency to the company default and both amounts to 0. CardNo and ApprovalNo keep
        /// their last values.
        /// </summary>
        private void ClearHeaderData()
        {
            _cardWindowData.ExchangeRateType = null;
            _cardWindowData.Currency = null;
            _cardWindowData.Currency = GetCompanyCurrency();
            _cardWindowData.Amount = 0;
            _cardWindowData.AmountInCC = 0;
        }
        /// <summary>
        /// Empties the grid and the footer collection, then resets the header. BillValue and the
        /// caller's list are left unchanged.
        /// </summary>
        private void Clear()
        {
            _cardDataSource.Clear();
            _footerDataSource.Clear();
            ClearHeaderData();
        }
        /// <summary>
        /// Header check: a currency with Id above 0, a non-empty card number and an AmountInCC
        /// above 0 are all required.
        /// </summary>
        private bool Validation(KOTTenderWindowData data)
        {
            if (!ReferenceEquals(data.Currency, null) && data.Currency.Id > 0 && !string.IsNullOrEmpty(data.CardNo) && data.AmountInCC > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (Validation())
            {
                if (!ReferenceEquals(_cardDataSource, null) && _cardDataSource.Count > 0)
                {
                    // Only when rows exist is the caller's list cleared and refilled with copies;
                    // with no rows the caller's list is left as it was.
                    _dummyCardDataSource.Clear();
                    foreach (KOTTenderWindowData data in _cardDataSource)
                    {
                        KOTTenderWindowData _kotData = new KOTTenderWindowData();
                        _kotData.Currency = data.Currency;
                        _kotData.ExchangeRateType = data.ExchangeRateType;
                        _kotData.ExchangeRate = data.ExchangeRate;
                        _kotData.CardNo = data.CardNo;
                        _kotData.ApprovalNo = data.ApprovalNo;
                        _kotData.Amount = data.Amount;
                        _kotData.AmountInCC = data.AmountInCC;
                        _dummyCardDataSource.Add(_kotData);
                    }
                }
                else
                {
                    _cardDataSource = new ObservableCollection<KOTTenderWindowData>();
                }            
                // OKClicked is set before Close so the caller can tell Ok apart from Cancel.
                _cwin.OKClicked = true;
                _cwin.Close();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter valid data.");
            }
        }
        /// <summary>
        /// Row check used by Ok: true for an empty grid, false at the first row lacking a currency
        /// with Id above 0, a card number or an Amount above 0, and true when every row passes.
        /// This check tests Amount, while the header check tests AmountInCC.
        /// </summary>
        private bool Validation()
        {
            bool blnResult = false;
            if (!ReferenceEquals(_cardDataSource, null) && _cardDataSource.Count > 0)
            {
                foreach(KOTTenderWindowData data in _cardDataSource)
                {
                    if (!ReferenceEquals(data.Currency, null) && data.Currency.Id > 0 && !string.IsNullOrEmpty(data.CardNo) && data.Amount > 0)
                    {
                        blnResult = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return true;
            }
            return blnResult;
        }

        /// <summary>
        /// Copies each incoming line into a new object, so the caller's items stay untouched while
        /// the dialog is open. BillValue is set whether or not any lines were given.
        /// </summary>
        private void AssignValuesToCardWindow(List<KOTTenderWindowData> cardDataSource, decimal billValue)
        {
            if (!ReferenceEquals(cardDataSource,null) && cardDataSource.Count > 0)
            {
                _cardDataSource.Clear();
                foreach(KOTTenderWindowData data in cardDataSource)
                {
                    KOTTenderWindowData _kotData = new KOTTenderWindowData();
                    _kotData.Currency = data.Currency;
                    _kotData.ExchangeRateType = data.ExchangeRateType;
                    _kotData.ExchangeRate = data.ExchangeRate;
                    _kotData.CardNo = data.CardNo;
                    _kotData.ApprovalNo = data.ApprovalNo;
                    _kotData.Amount = data.Amount;                   
                    _kotData.AmountInCC = data.AmountInCC;
                    _cardDataSource.Add(_kotData);
                }
                _cardWindowData.BillValue = billValue;
            }
            else
            {
                _cardWindowData.BillValue = billValue;
            }
            // Computes the footer from the copied rows; with no rows both totals become 0.
            UpdateFooterData();
        }
        #endregion

        /// <summary>
        /// Selects the whole text on focus so that typing replaces the previous value.
        /// </summary>
        private void txtCardNo_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox)
            {
                (sender as TextBox).SelectAll();
            }
        }

        private void UpdateFooterData()
        {
            // Sums over the current rows; an empty grid gives 0 for both columns.
            _footerData.Amount = _cardDataSource.Sum(x => x.Amount);
            _footerData.AmountInCC = _cardDataSource.Sum(x => x.AmountInCC);
        }

        private void txtCard_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Clicking a row number switches the grid to full-row selection on the current item. This
        /// is the state in which the Delete key removes the row.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as KOTTenderWindowData;
        }       

        
    }
}
