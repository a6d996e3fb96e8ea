/*
 * Presents a modal tender dialog for a bill, where the user splits payment across cash, card,
 * cheque and loyalty-point redemption before confirming. The constructor copies bill totals and
 * existing payment rows from the view model into _tenderData and three working lists, then shows
 * the window and blocks until it closes. Each payment button opens its own sub-dialog seeded with
 * the matching working list, and replaces that list and its total only when the sub-dialog reports
 * OK. Ok and Print both write the working state back to the view model through
 * UpdateFinalTenderWindow; only Print first requires the collected amount to cover the bill.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TenderWindowUC.xaml
    /// </summary>
    public partial class TenderWindowUC
    {
        /// <summary>
        /// Working copy of the bill totals; the header binds to it, and every payment handler
        /// writes its total here before anything is copied back to the view model.
        /// </summary>
        public KOTTenderWindowData _tenderData;
        /// <summary>
        /// The dialog hosting this control; its OKClicked flag is what the caller sees after the
        /// constructor returns.
        /// </summary>
        public CustomWindow _cwin;
        public decimal _balance = 0;
        /// <summary>
        /// Shared with the caller; it is read at construction and written back only by
        /// UpdateFinalTenderWindow.
        /// </summary>
        public KOTViewModel _viewModel;
        /// <summary>
        /// Per-row working copies of cash payments; sub-dialog edits stay here until Ok or Print
        /// copies them into the view model, and no other shown path writes them back.
        /// </summary>
        public List<KOTTenderWindowData> _dummyCashDataSource;
        public List<KOTTenderWindowData> _dummyCardDataSource;
        public List<KOTTenderWindowData> _dummyChequeDataSource;

        CustomWindow cwin1;
        LoyalityPointsUC uc1;
        /// <summary>
        /// Set only when a redemption passes every check in btnLR_Click; its point count is written
        /// back on Ok or Print.
        /// </summary>
        LoyalityPointsUC _acceptedRedemption;

        private ConfigurationHelper ch = new ConfigurationHelper();
        private DataConnHelper dch = new DataConnHelper();
        MSGHelper msh;
        private string _voucherSeries = string.Empty;
        /// <summary>
        /// True only when the window was closed through Print, so after the dialog returns the
        /// caller can tell Print from a plain Ok.
        /// </summary>
        public bool _printClicked = false;

        CollectionCurrencyUC cashUCNew;
        TenderCardWindowUC cardUC;
        TenderChequeWindowUC chequeUC;

        public TenderWindowUC(KOTViewModel viewModel)
        {
            InitializeComponent();
            _tenderData = new KOTTenderWindowData();
            _dummyCashDataSource = new List<KOTTenderWindowData>();
            _dummyCardDataSource = new List<KOTTenderWindowData>();
            _dummyChequeDataSource = new List<KOTTenderWindowData>();
            _viewModel = viewModel;

            // The header binds to _tenderData before its values are filled in by
            // AssignTenderWindowValues.
            wpHeader.DataContext = _tenderData;
            
            
            this.Loaded += TenderWindowUC_Loaded;

            // Order matters here: tender values are loaded before the window is shown, and
            // SetButtonsContent must run while each button's Content is still its caption string.
            AssignTenderWindowValues();
            SetButtonsContent();
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Tender");
            _cwin.Width = 650;
            _cwin.Height = 420;
            _cwin.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            // The dialog opens 80 pixels below and 20 pixels right of the primary screen's
            // working-area corner, not centred.
            _cwin.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Top + 80;
            _cwin.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Left +20;
            _cwin.isOkClickEventDisabled = true;
            // Ok clicks go to btnOk_Click, which saves and closes without running
            // CollectionValidation.
            _cwin.btnOk.Click += btnOk_Click;

            // The loyalty button and the redemption display are shown only when loyalty points are
            // enabled for hotel management.
            if (LoginUserOptions.EnableLoyalityPointsInHotelManagement)
            {
                btnLR.Visibility = Visibility.Visible;
                spRedimValue.Visibility = Visibility.Visible;
            }
            else
            {
                btnLR.Visibility = Visibility.Collapsed;
                spRedimValue.Visibility = Visibility.Collapsed;
            }
            // ShowDialog is the last step, so the constructor returns only after the dialog
            // closes; callers read _printClicked, _cwin.OKClicked and the view model afterwards.
            _cwin.ShowDialog();
        }

        private void TenderWindowUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is set on Loaded because an element cannot take keyboard focus before it is in
            // the visual tree.
            btnCash.Focus();
        }

        private void SetButtonsContent()
        {
            // Icons are looked up in the ICONS folder under the application's base directory; a
            // missing file leaves that button with its plain text caption.
            string cashFilePath = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Cash.ico";
            SetButtonContent(btnCash, cashFilePath);
            string cardFilePath = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Card.ico";
            SetButtonContent(btnCard, cardFilePath);
            string printFilePath = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Print.ico";
            SetButtonContent(btnPrint, printFilePath);
            string chequeFilePath = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\Cheque.ico";
            SetButtonContent(btnCheque, chequeFilePath);
            string lrFilePath = AppDomain.CurrentDomain.BaseDirectory + "\\ICONS\\LR.ico";
            SetButtonContent(btnLR, lrFilePath);
        }

        /// <summary>
        /// Replaces a button's text caption with a horizontal panel holding a 40×37 icon and the
        /// same text; the text gets the button width minus 40, so a 120-wide button leaves 80 for
        /// the caption. Because it reads btn.Content.ToString(), a second call on the same button
        /// would take the panel's type name as the caption.
        /// </summary>
        public void SetButtonContent(Button btn, string str)
        {
            if (System.IO.File.Exists(str))
            {
                TextBlock txtBlock = new TextBlock();
                txtBlock.Text = btn.Content.ToString();
                txtBlock.TextWrapping = TextWrapping.Wrap;
                txtBlock.Foreground = Brushes.Black;
                Image imgIcon = new Image();
                // BaseDirectory yields an absolute path, which this Uri constructor requires; a
                // relative path would throw.
                imgIcon.Source = new BitmapImage(new Uri(str));
                imgIcon.Width = 40;
                imgIcon.Height = 37;
                txtBlock.Width = btn.Width - imgIcon.Width;
                StackPanel stpaneltemp = new StackPanel();
                stpaneltemp.Orientation = Orientation.Horizontal;
                txtBlock.VerticalAlignment = VerticalAlignment.Center;
                txtBlock.HorizontalAlignment = HorizontalAlignment.Left;
                imgIcon.VerticalAlignment = VerticalAlignment.Top;
                imgIcon.HorizontalAlignment = HorizontalAlignment.Left;
                stpaneltemp.Children.Add(imgIcon);
                stpaneltemp.Children.Add(txtBlock);
                btn.Content = stpaneltemp;
            }
        }

        private void btnCash_Click(object sender, RoutedEventArgs e)
        {
            CashWindowProcessNew();
        }
        /// <summary>
        /// Opens the currency dialog seeded with the available currencies, the cash rows entered so
        /// far and the bill value; reading OKClicked right after construction relies on that
        /// constructor showing its dialog modally. On OK the cash total becomes the sum of
        /// AmountInCC, so rows of 200 and 150 give 350; on cancel both the total and the rows stay
        /// as they were.
        /// </summary>
        private void CashWindowProcessNew()
        {
            cashUCNew = new CollectionCurrencyUC(_viewModel._currenciesDataSource, _dummyCashDataSource, _tenderData.BillValue);
            if (cashUCNew._cwin.OKClicked == true)
            {
                _tenderData.Cash = cashUCNew._cashDataSource.Sum(x => x.AmountInCC);
                // ToList builds a new list, so later changes to the dialog's collection do not
                // alter the working list, though the row objects themselves are shared.
                _dummyCashDataSource = cashUCNew._cashDataSource.ToList();
            }
        }
        
        /// <summary>
        /// Same pattern as cash: the card dialog reopens with the earlier rows, and only OK
        /// replaces the card total and rows.
        /// </summary>
        private void btnCard_Click(object sender, RoutedEventArgs e)
        {
            cardUC = new TenderCardWindowUC(_dummyCardDataSource, _tenderData.BillValue);
            if (cardUC._cwin.OKClicked == true)
            {
                _tenderData.Card = cardUC._cardDataSource.Sum(x => x.AmountInCC);
                _dummyCardDataSource = cardUC._cardDataSource.ToList();
            }
        }
        /// <summary>
        /// Cheques follow the card pattern, with the cheque total summed from AmountInCC.
        /// </summary>
        private void btnCheque_Click(object sender, RoutedEventArgs e)
        {
            chequeUC = new TenderChequeWindowUC(_dummyChequeDataSource, _tenderData.BillValue);
            if (chequeUC._cwin.OKClicked == true)
            {
                _tenderData.Cheque = chequeUC._chequeDataSource.Sum(x => x.AmountInCC);
                _dummyChequeDataSource = chequeUC._chequeDataSource.ToList();
            }
        }
        /// <summary>
        /// Redemption runs four checks in order: some points available, at least the configured
        /// minimum, then after the dialog the redemption value no more than the bill value and the
        /// redeemed points no more than those available. For example, 120 points with a minimum of
        /// 100 opens the dialog, and a value of 80 against a bill of 500 is accepted, setting cash
        /// to 420 through CalcCashAndCard.
        /// </summary>
        private void btnLR_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._KOTBillCollectionSummaryData.AvailableLoyalityPoints > 0)
            {
                if (_viewModel._loyalityPointsDefData.MinimumPoints <= _viewModel._KOTBillCollectionSummaryData.AvailableLoyalityPoints)
                {
                    uc1 = new LoyalityPointsUC(_viewModel._loyalityPointsDefData, _viewModel._KOTBillCollectionSummaryData.AvailableLoyalityPoints, _viewModel._KOTBillCollectionSummaryData.BillValue);
                    cwin1 = new CustomWindow(uc1, "OK", "Cancel", "Loyality Redumption");
                    cwin1.Width = 200;
                    cwin1.Height = 300;
                    cwin1.ShowDialog();
                    if (cwin1.OKClicked == true)
                    {
                        if (uc1._pointsRedemptionData.TotalValue <= _viewModel._KOTBillCollectionSummaryData.BillValue)
                        {
                            if (uc1._pointsRedemptionData.RedimPoints <= _viewModel._KOTBillCollectionSummaryData.AvailableLoyalityPoints)
                            {
                                // A rejected attempt never reaches this line, so any earlier
                                // accepted redemption and its RedimValue stay in place.
                                _acceptedRedemption = uc1;
                                _tenderData.RedimValue = uc1._pointsRedemptionData.TotalValue;
                                CalcCashAndCard();
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Redim Points Should Be Less Than Or Equal To AvailableLoyalityPoints. Please Reassign The Redemption Points");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Redim Value Should Not Be Greater Than Or Equal To BillValue. Please Reassign The Redemption Points");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Available Loyality Points Are Less Than The Redemption Eligibilty Points(" + Math.Round(_viewModel._loyalityPointsDefData.MinimumPoints, 2) + ").");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "No Available Loyality Points To Redim");
            }
        }
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintClicked();
        }
        /// <summary>
        /// Validates the collection first; on success it saves the tender state, marks
        /// _printClicked and closes with OKClicked set, otherwise it warns and keeps the window
        /// open.
        /// </summary>
        public void PrintClicked()
        {
            if (CollectionValidation())
            {
                UpdateFinalTenderWindow();
                _printClicked = true;
                _cwin.OKClicked = true;
                _cwin.Close();
            }
            else
            {
                CustomMessageBox msgBox = new CustomMessageBox(MessageType.Warning, "Collection Amount should not be less than Bill Value");
                msgBox.ShowDialog();
            }
        }
        /// <summary>
        /// Accepts when cash, card, redemption and cheque together reach the bill value, and
        /// overpayment passes as well. For example, a bill of 500 with cash 300, card 150 and
        /// redemption 50 sums to exactly 500 and passes, while a total of 499 fails.
        /// </summary>
        public bool CollectionValidation()
        {
            decimal tender = _tenderData.Cash + _tenderData.Card + _tenderData.RedimValue + _tenderData.Cheque;
            if (_tenderData.BillValue <= tender)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Cheque is left untouched. For example, a bill of 1000 with a redemption of 150 sets Cash
        /// to 850 and Card to 0.
        /// </summary>
        private void CalcCashAndCard()
        {
            // This takes the bill value from the summary and the redemption from _tenderData, and
            // any cash or card already entered is discarded.
            _tenderData.Cash = _viewModel._KOTBillCollectionSummaryData.BillValue - _tenderData.RedimValue;
            _tenderData.Card = 0;
        }
        /// <summary>
        /// Loads the bill totals and copies each payment list row by row from the view model into
        /// the working lists, so sub-dialog edits cannot touch the view model's rows until saved. A
        /// null view model leaves everything at its defaults, and a null or empty source list
        /// leaves its working list empty.
        /// </summary>
        private void AssignTenderWindowValues()
        {
            
            if (_viewModel != null)
            {
                _tenderData.Gross = _viewModel._KOTBillCollectionSummaryData.Gross;
                _tenderData.TotalDisc = _viewModel._KOTBillCollectionSummaryData.TotalDisc;
                _tenderData.Roundoff = _viewModel._KOTBillCollectionSummaryData.Roundoff;
                _tenderData.Net = _viewModel._KOTBillCollectionSummaryData.Net;
                _tenderData.ServiceCharges = _viewModel._KOTBillCollectionSummaryData.ServiceCharges;
                if (_viewModel._cashDataSource != null)
                {
                    if (_viewModel._cashDataSource.Count > 0)
                    {
                        _dummyCashDataSource.Clear();
                        foreach (KOTTenderWindowData td in _viewModel._cashDataSource)
                        {
                            // Only the fields set here are carried over; every other property of
                            // the copy keeps its default.
                            KOTTenderWindowData newtd = new KOTTenderWindowData();
                            newtd.Currency = td.Currency;
                            newtd.ExchangeRateType = td.ExchangeRateType;
                            newtd.ExchangeRate = td.ExchangeRate;
                            newtd.Amount = td.Amount;
                            newtd.AmountInCC = td.AmountInCC;
                            _dummyCashDataSource.Add(newtd);
                        }
                        _tenderData.Cash = _viewModel._cashDataSource.Sum(x => x.AmountInCC);
                    }
                }
                if (_viewModel._cardDataSource != null)
                {
                    if (_viewModel._cardDataSource.Count > 0)
                    {
                        _dummyCardDataSource.Clear();
                        foreach (KOTTenderWindowData td in _viewModel._cardDataSource)
                        {
                            KOTTenderWindowData newtd = new KOTTenderWindowData();
                            newtd.Currency = td.Currency;
                            newtd.ExchangeRateType = td.ExchangeRateType;
                            newtd.ExchangeRate = td.ExchangeRate;
                            newtd.CardNo = td.CardNo;
                            newtd.ApprovalNo = td.ApprovalNo;
                            newtd.Amount = td.Amount;
                            newtd.AmountInCC = td.AmountInCC;
                            _dummyCardDataSource.Add(newtd);
                        }
                        _tenderData.Card = _viewModel._cardDataSource.Sum(x => x.AmountInCC);
                    }
                }
                if (_viewModel._chequeDataSource != null)
                {
                    if (_viewModel._chequeDataSource.Count > 0)
                    {
                        _dummyChequeDataSource.Clear();
                        foreach (KOTTenderWindowData td in _viewModel._chequeDataSource)
                        {
                            KOTTenderWindowData newtd = new KOTTenderWindowData();
                            newtd.Currency = td.Currency;
                            newtd.ChequeAccount = td.ChequeAccount;
                            newtd.ExchangeRateType = td.ExchangeRateType;
                            newtd.ExchangeRate = td.ExchangeRate;
                            newtd.InsNo = td.InsNo;
                            newtd.InsDate = td.InsDate;
                            newtd.Amount = td.Amount;
                            newtd.AmountInCC = td.AmountInCC;
                            _dummyChequeDataSource.Add(newtd);
                        }
                        _tenderData.Cheque = _viewModel._chequeDataSource.Sum(x => x.AmountInCC);
                    }
                }

                // These assignments run after the row sums above, so Cash, Card and Cheque end up
                // holding the summary's stored totals rather than the sums of the copied rows.
                _tenderData.BillValue = _viewModel._KOTBillCollectionSummaryData.BillValue;
                _tenderData.Cheque = _viewModel._KOTBillCollectionSummaryData.Cheque;
                _tenderData.Cash = _viewModel._KOTBillCollectionSummaryData.Cash;
                _tenderData.Card = _viewModel._KOTBillCollectionSummaryData.Card;
                _tenderData.RedimValue = _viewModel._KOTBillCollectionSummaryData.RedimValue;
                _tenderData.Balance = _viewModel._KOTBillCollectionSummaryData.Balance;
                _tenderData.Refund = _viewModel._KOTBillCollectionSummaryData.Refund;
            }
        }
        /// <summary>
        /// Unlike Print, this path does not check that the collection covers the bill, and it
        /// leaves _printClicked false.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            UpdateFinalTenderWindow();
            _cwin.OKClicked = true;
            _cwin.Close();
        }
        /// <summary>
        /// Writes the working state back to the view model: the summary totals first, then each
        /// payment list rebuilt from fresh copies of the working rows. CashInCC and CardInCC take
        /// the same values as Cash and Card.
        /// </summary>
        private void UpdateFinalTenderWindow()
        {
            _viewModel._KOTBillCollectionSummaryData.RedimValue = _tenderData.RedimValue;
            if (_acceptedRedemption != null)
                _viewModel._KOTBillCollectionSummaryData.RedimLoyalityPoints = _acceptedRedemption._pointsRedemptionData.RedimPoints;
            _viewModel._KOTBillCollectionSummaryData.Cheque = _tenderData.Cheque;
            _viewModel._KOTBillCollectionSummaryData.Refund = _tenderData.Refund;
            _viewModel._KOTBillCollectionSummaryData.Cash = _tenderData.Cash;
            _viewModel._KOTBillCollectionSummaryData.Card = _tenderData.Card;
            _viewModel._KOTBillCollectionSummaryData.CashInCC = _tenderData.Cash;
            _viewModel._KOTBillCollectionSummaryData.CardInCC = _tenderData.Card;
            _viewModel._KOTBillCollectionSummaryData.Balance = _tenderData.Balance;
            // Roundoff goes to _summaryData, while every other total here goes to
            // _KOTBillCollectionSummaryData.
            _viewModel._summaryData.Roundoff = _tenderData.Roundoff;
            _viewModel._KOTBillCollectionSummaryData.ServiceCharges = _tenderData.ServiceCharges;
            // A view model list is cleared and refilled only when its working list has rows, so an
            // empty working list leaves the view model's list as it was.
            if (_dummyCashDataSource != null)
            {
                if (_dummyCashDataSource.Count > 0)
                {
                    _viewModel._cashDataSource.Clear();
                    foreach (KOTTenderWindowData td in _dummyCashDataSource)
                    {
                        // Each copy carries the same fields as the matching copy in
                        // AssignTenderWindowValues, so a field missed in one direction is lost on
                        // the round trip.
                        KOTTenderWindowData newtd = new KOTTenderWindowData();
                        newtd.Currency = td.Currency;
                        newtd.ExchangeRateType = td.ExchangeRateType;
                        newtd.ExchangeRate = td.ExchangeRate;
                        newtd.Amount = td.Amount;
                        newtd.AmountInCC = td.AmountInCC;
                        _viewModel._cashDataSource.Add(newtd);
                    }
                }
            }
            if (_dummyCardDataSource != null)
            {
                if (_dummyCardDataSource.Count > 0)
                {
                    _viewModel._cardDataSource.Clear();
                    foreach (KOTTenderWindowData td in _dummyCardDataSource)
                    {
                        KOTTenderWindowData newtd = new KOTTenderWindowData();
                        newtd.Currency = td.Currency;
                        newtd.ExchangeRateType = td.ExchangeRateType;
                        newtd.ExchangeRate = td.ExchangeRate;
                        newtd.CardNo = td.CardNo;
                        newtd.ApprovalNo = td.ApprovalNo;
                        newtd.Amount = td.Amount;
                        newtd.AmountInCC = td.AmountInCC;
                        _viewModel._cardDataSource.Add(newtd);
                    }
                }
            }
            if (_dummyChequeDataSource != null)
            {
                if (_dummyChequeDataSource.Count > 0)
                {
                    _viewModel._chequeDataSource.Clear();
                    foreach (KOTTenderWindowData td in _dummyChequeDataSource)
                    {
                        KOTTenderWindowData newtd = new KOTTenderWindowData();
                        newtd.Currency = td.Currency;
                        newtd.ChequeAccount = td.ChequeAccount;
                        newtd.ExchangeRateType = td.ExchangeRateType;
                        newtd.ExchangeRate = td.ExchangeRate;
                        newtd.InsNo = td.InsNo;
                        newtd.InsDate = td.InsDate;
                        newtd.Amount = td.Amount;
                        newtd.AmountInCC = td.AmountInCC;
                        _viewModel._chequeDataSource.Add(newtd);
                    }
                }
            }
        }


    }
}
