/*
 * Keeps the running totals of one point-of-sale bill and raises change notifications for them.
 * Each setter stores its value and calls FirePropertyChanged; setters that pass true also run
 * OnPropertyChanged, which recomputes dependent figures. A change to Net sets BillDisc from the
 * rate, spreads it over the rows and rounds into BillValue. A BillValue change splits the amount
 * still payable into Cash or Card, and a Cash or Card change sets Refund and BalanceTotal. One
 * assignment can therefore cascade through several handlers. Row-level work reads and writes the
 * view model's _bodyDataSource and its _headerData exchange rate, so both must be in place before
 * recalculating properties change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Bound to one view model for its whole life: _viewModel is set only by the constructor, and
    /// every row-level recalculation goes through it.
    /// </summary>
    public class AccPOSNewSummaryData : INotifyPropertyChanged
    {

        private decimal qty = 0;
        /// <summary>
        /// Supplies the rows, the header exchange rate and the view model's summary object. Only
        /// ApplyBillDiscAfterNetRowWise checks it for null.
        /// </summary>
        private AccPOSNewViewModel _viewModel;
        private decimal cash = 0;
        private decimal card = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal gross = 0;
        private decimal disc = 0;
        private decimal gMD = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private decimal assVal = 0;
        private decimal roundoff = 0;
        private decimal afterRoundoff = 0;
        private decimal billValue = 0;
        private decimal refund = 0;
        private string lastVNo = String.Empty;
        private string creditVoucherNo = String.Empty;
        private decimal creditVoucherAmount = 0;
        private long pendingId = 0;
        private decimal exchangeAmount = 0;
        private bool cardChecked = false;
        private bool inclusive = false;
        private long amountReturn = 0;
        private int creditBill = 0;
        /// <summary>
        /// Starts as a fresh instance so the rounding code can read Name before anything is
        /// assigned. A Name matching none of the four known strings rounds to the nearest whole
        /// unit.
        /// </summary>
        private PrivoLia.MstType roundoffType = new PrivoLia.MstType();
        private decimal inclGross = 0;
        private decimal mrpAmount = 0;
        private decimal totalValue = 0;
        private decimal billDiscRate = 0;
        private decimal billDisc = 0;
        private decimal billwiseSchemeApplicableValue = 0;
        private int import = 0;
        private decimal grossInCC = 0;
        private int rowCount = 0;
        private decimal addlDisc = 0;
        private decimal totalDisc = 0;
        private decimal balanceTotal = 0;
        private decimal totalBillDisc = 0;
        private int applyTotalBillDisc = 0;
        private decimal rowBillDiscSum = 0;
        private decimal billDiscAfterNet = 0;
        private decimal finalNet = 0;
        private decimal finalNetInCC = 0;
        private decimal billDiscAfterNetInCC = 0;
        private decimal st = 0;
        private int isComplementary = 0;
        private decimal cess = 0;
        private decimal adjusted = 0;
        private decimal baPendingValue = 0;
        private decimal baPendingBalalnce = 0;
        private int fph = 0;
        private int fphForConfiguration = 0;
        private int isRefund = 0;
        private int isRefunfdForConfiguration = 0;
        private decimal amountSaved = 0;
        private long footerPendingId = 0;
        private bool isUDisc=false;
        /// <summary>
        /// Starts as an empty list; the setter swaps the reference without raising any
        /// notification.
        /// </summary>
        private List<XElement> colorXElementList = new List<XElement>();

        private decimal discInCC = 0;
        private decimal vatInCC = 0;
        private decimal cstInCC = 0;
        private decimal netInCC = 0;
        private decimal gmdInCC = 0;
        private decimal assValInCC = 0;
        /// <summary>
        /// Re-entrancy guard shared by the BillDisc and BillDiscRate handlers. Each of those
        /// setters changes the other, so without it they would call each other back and forth.
        /// </summary>
        private bool hitDisc = false;

        public List<XElement> ColorXElementList
        {
            get { return colorXElementList; }
            set
            {
                colorXElementList = value;
            }
        }
        /// <summary>
        /// Notifies listeners only; false means no dependent totals are recomputed.
        /// </summary>
        public bool IsUDisc
        {
            get
            {
                return isUDisc;
            }
            set
            {
                isUDisc = value;
                FirePropertyChanged("IsUDisc", false);
            }
        }
        /// <summary>
        /// Plain storage with no notification, so a listener is not told when it changes.
        /// </summary>
        public long FooterPendingId {
            get { return footerPendingId; }
            set { footerPendingId = value; }
        }
        public decimal AmountSaved {
            get { return amountSaved; }
            set { amountSaved = value; }
        }
        public int IsRefunfdForConfiguration
        {
            get { return isRefunfdForConfiguration; }
            set { isRefunfdForConfiguration = value; }
        }
        /// <summary>
        /// Passes true, so a change re-splits the payable amount between Cash and Card and may set
        /// Refund from credit voucher or exchange amounts.
        /// </summary>
        public int IsRefund
        {
            get { return isRefund; }
            set
            {
                isRefund = value;
                FirePropertyChanged("IsRefund", true);

            }

        }
        public int FPH
        {
            get { return fph; }
            set
            {
                fph = value;
                FirePropertyChanged("FPH", false);
            }

        }
        public int FPHForConfiguration
        {
            get { return fphForConfiguration; }
            set { fphForConfiguration = value; }
        }
        public decimal BAPendingValue
        {
            get { return baPendingValue; }
            set { baPendingValue = value; }
        }
        public decimal BAPendingBalalnce
        {
            get { return baPendingBalalnce; }
            set { baPendingBalalnce = value; }
        }
        /// <summary>
        /// Passes true: a change recomputes TotalValue and redistributes the remainder between Cash
        /// and Card.
        /// </summary>
        public decimal Adjusted
        {
            get { return adjusted; }
            set
            {
                adjusted = value;
                FirePropertyChanged("Adjusted", true);
            }

        }
        public decimal Cess
        {
            get
            {
                return cess;
            }
            set
            {
                cess = value;
                FirePropertyChanged("Cess", false);
            }
        }
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanged("ST", false);
            }
        }
        public decimal FinalNetInCC
        {
            get
            {
                return finalNetInCC;
            }
            set
            {
                finalNetInCC = value;

                FirePropertyChanged("FinalNetInCC", false);
            }

        }
        /// <summary>
        /// Passes true, but OnPropertyChanged has no branch for this name, so only the notification
        /// results.
        /// </summary>
        public decimal BillDiscAfterNetInCC
        {
            get
            {
                return billDiscAfterNetInCC;
            }
            set
            {
                billDiscAfterNetInCC = value;

                FirePropertyChanged("BillDiscAfterNetInCC", true);
            }

        }
        public decimal FinalNet
        {
            get
            {
                return finalNet;
            }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet", false);
            }
        }
        /// <summary>
        /// Written per bill by outside code; the per-row shares are set by
        /// ApplyBillDiscAfterNetRowWise, not by this setter.
        /// </summary>
        public decimal BillDiscAfterNet
        {
            get
            {
                return billDiscAfterNet;
            }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet", false);
            }

        }
        public decimal RowBillDiscSum
        {
            get { return rowBillDiscSum; }
            set
            {
                rowBillDiscSum = value;
                FirePropertyChanged("RowBillDiscSum", false);
            }

        }
        /// <summary>
        /// Read as a flag: the value 1 enables the TotalBillDisc and Inclusive handlers to
        /// redistribute TotalBillDisc. Setting it raises no notification and redistributes nothing
        /// by itself.
        /// </summary>
        public int ApplyTotalBillDisc
        {
            get
            {
                return applyTotalBillDisc;
            }
            set
            {
                applyTotalBillDisc = value;
            }
        }
        /// <summary>
        /// Passes true. When ApplyTotalBillDisc is 1, a positive value is spread over the rows, and
        /// zero or below clears every row's BillDisc.
        /// </summary>
        public decimal TotalBillDisc {
            get { return totalBillDisc; }
            set
            {
                totalBillDisc = value;
                FirePropertyChanged("TotalBillDisc", true);
            }

        }
        /// <summary>
        /// Set by the Cash and Card handlers to the shortfall still owed; zero whenever tenders
        /// cover the bill.
        /// </summary>
        public decimal BalanceTotal {
            get { return balanceTotal; }
            set
            {
                balanceTotal = value;
                FirePropertyChanged("BalanceTotal", false);
            }
        }
        public decimal TotalDisc {
            get { return totalDisc; }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc", false);
            }
        }
        public decimal AddlDisc {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc", false);
            }
        }

        public int RowCount {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanged("RowCount", false);
            }
        }
        public decimal GrossInCC
        {
            get
            {
                return grossInCC;
            }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC", false);
            }

        }
        public decimal DiscInCC
        {
            get
            {
                return discInCC;
            }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC", false);
            }

        }
        public decimal VATInCC
        {
            get
            {
                return vatInCC;
            }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC", false);
            }

        }
        public decimal CSTInCC
        {
            get
            {
                return cstInCC;
            }
            set
            {
                cstInCC = value;
                FirePropertyChanged("CSTInCC", false);
            }

        }
        public decimal NetInCC
        {
            get
            {
                return netInCC;
            }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC", false);
            }

        }
        /// <summary>
        /// Unlike most other fields here, it raises no notification.
        /// </summary>
        public decimal GMDInCC
        {
            get
            {
                return gmdInCC;
            }
            set
            {
                gmdInCC = value;
            }

        }


        public decimal AssValInCC
        {
            get
            {
                return assValInCC;
            }
            set
            {
                assValInCC = value;
            }

        }


        public int Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
                FirePropertyChanged("Import", false);
            }
        }


        /// <summary>
        /// Passes true. Unless the rate handler is already running, a change derives BillDiscRate
        /// from Net, spreads the discount over rows and rounds BillValue again.
        /// </summary>
        public decimal BillDisc {
            get
            {
                return billDisc;
            }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc", true);
            }

        }
        /// <summary>
        /// Passes true. Unless the BillDisc handler is already running, a change derives BillDisc
        /// as a percentage of Net and recomputes rows, rounding and the summed
        /// BillDiscAfterNetInCC.
        /// </summary>
        public decimal BillDiscRate
        {
            get
            {
                return billDiscRate;
            }
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate", true);

            }

        }
        public decimal BillwiseSchemeApplicableValue {
            get
            {
                return billwiseSchemeApplicableValue;
            }
            set
            {
                billwiseSchemeApplicableValue = value;

            }

        }
        /// <summary>
        /// Derived by the handlers as BillValue less credit voucher, exchange and adjusted amounts,
        /// and never set below zero.
        /// </summary>
        public decimal TotalValue
        {
            get
            {
                return totalValue;
            }
            set {
                totalValue = value;
                FirePropertyChanged("TotalValue", false);
            }
        }
        public decimal MRPAmount
        {
            get
            {
                return mrpAmount;
            }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount", false);
            }
        }
        public decimal InclGross
        {
            get { return inclGross; }
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross", false);
            }
        }
        /// <summary>
        /// Passes true, so a new rounding mode recomputes BillValue and Roundoff at once.
        /// </summary>
        public PrivoLia.MstType RoundoffType
        {
            get { return roundoffType; }
            set { roundoffType = value; FirePropertyChanged("RoundoffType", true); }
        }
        /// <summary>
        /// Passes true: a change makes every row with a product re-derive its tax rates and
        /// inclusive fields, then re-spreads TotalBillDisc if it is enabled.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive", true);
            }
        }

        /// <summary>
        /// Passes true. The value 1 leaves Cash and Card untouched; any other value puts the
        /// remainder into Cash, or into Card when CardChecked is set.
        /// </summary>
        public int CreditBill
        {
            get { return this.creditBill; }
            set
            {
                this.creditBill = value;
                FirePropertyChanged("CreditBill", true);
            }
        }

        /// <summary>
        /// Stored as long, unlike the decimal tender amounts, and raises no notification.
        /// </summary>
        public long AmountReturn {
            get { return amountReturn; }
            set { amountReturn = value; }
        }

        /// <summary>
        /// Raises a notification only and does not itself re-split tenders. It decides whether
        /// later splits put the remainder into Card instead of Cash.
        /// </summary>
        public bool CardChecked
        {
            get { return cardChecked; }
            set
            {
                cardChecked = value;
                FirePropertyChanged("CardChecked", false);
            }
        }

        /// <summary>
        /// Passes true: the handler treats this as a credit against BillValue when computing
        /// TotalValue, Cash, Card and Refund.
        /// </summary>
        public decimal ExchangeAmount
        {
            get { return exchangeAmount; }
            set
            {
                exchangeAmount = value;
                FirePropertyChanged("ExchangeAmount", true);
            }
        }

        public long PendingId {
            get { return pendingId; }
            set { pendingId = value; }
        }

        public string CreditVoucherNo
        {
            get { return creditVoucherNo; }
            set { creditVoucherNo = value; }
        }

        /// <summary>
        /// Passes true and is handled together with ExchangeAmount and Adjusted.
        /// </summary>
        public decimal CreditVoucherAmount
        {
            get { return creditVoucherAmount; }
            set
            {
                creditVoucherAmount = value;
                FirePropertyChanged("CreditVoucherAmount", true);
            }
        }

        /// <summary>
        /// Passes true: each change recomputes Refund and BalanceTotal against BillValue. Card
        /// handlers also assign Cash, which re-enters this handler.
        /// </summary>
        public decimal Cash
        {
            get { return this.cash; }
            set
            {
                this.cash = value;
                this.FirePropertyChanged("Cash", true);
            }
        }

        /// <summary>
        /// Passes true: a change recomputes Cash (unless CardChecked), Refund and BalanceTotal.
        /// </summary>
        public decimal Card
        {
            get { return this.card; }
            set
            {
                this.card = value;
                this.FirePropertyChanged("Card", true);
            }
        }

        /// <summary>
        /// Passes true, as does Deductions; both feed the amount rounded into BillValue.
        /// </summary>
        public decimal Charges
        {
            get { return this.charges; }
            set
            {
                this.charges = value;
                this.FirePropertyChanged("Charges", true);
            }
        }
        public decimal Deductions
        {
            get { return this.deductions; }
            set
            {
                this.deductions = value;
                this.FirePropertyChanged("Deductions", true);
            }
        }

        public decimal Qty 
        {
            get { return this.qty; }
            set
            {
                this.qty = value;
                this.FirePropertyChanged("Qty", false);
            }
        }
        public decimal Gross
        { 
            get { return this.gross; }
            set {
                this.gross = value;
                this.FirePropertyChanged("Gross", false);
            }
        }
        public decimal Disc 
        {
            get { return this.disc; }
            set
            {
                this.disc = value;
                this.FirePropertyChanged("Disc", false);
            }
        }
        public decimal GMD
        {
            get { return this.gMD; }
            set
            {
                this.gMD = value;
                this.FirePropertyChanged("GMD", false);
            }
        }
        public decimal VAT
        {
            get { return this.vat; }
            set {
                this.vat = value;
                this.FirePropertyChanged("VAT", false);
            }
        }
        public decimal CST
        {
            get { return this.cst; }
            set {
                this.cst = value;
                this.FirePropertyChanged("CST", false);
            }
        }

        /// <summary>
        /// Passes true and starts the main chain: bill discount, row shares and rounding into
        /// BillValue.
        /// </summary>
        public decimal Net
        {
            get { return this.net; }
            set {
                this.net = value;
                this.FirePropertyChanged("Net", true);
            }
        }
        public decimal AssVal
        {
            get { return this.assVal; }
            set
            {
                this.assVal = value;
                this.FirePropertyChanged("AssVal", false);
            }
        }
        /// <summary>
        /// Always written right after BillValue by the rounding code, as BillValue minus the
        /// unrounded amount.
        /// </summary>
        public decimal Roundoff
        {
            get { return this.roundoff; }
            set
            {
                this.roundoff = value;
                this.FirePropertyChanged("Roundoff", false);
            }
        }
        /// <summary>
        /// Passes true and triggers a rounding recalculation.
        /// </summary>
        public decimal AfterRoundoff
        {
            get { return this.afterRoundoff; }
            set
            {
                this.afterRoundoff = value;
                this.FirePropertyChanged("AfterRoundoff", true);
            }
        }
        /// <summary>
        /// Passes true: each rounding result re-splits the payable amount into Cash or Card.
        /// </summary>
        public decimal BillValue
        {
            get { return this.billValue; }
            set {
                this.billValue = value;
                this.FirePropertyChanged("BillValue", true);
            }
        }
        /// <summary>
        /// Written by the Cash, Card and credit handlers; its setter passes false, so setting it
        /// starts no further recalculation.
        /// </summary>
        public decimal Refund
        {
            get { return this.refund; }
            set {
                this.refund = value;
                this.FirePropertyChanged("Refund", false);
            }
        }
        public string LastVno
        {
            get { return this.lastVNo; }
            set
            {
                this.lastVNo = value;
                this.FirePropertyChanged("LastVno", false);
            }
        }
        public int IsComplementary
        {
            get { return isComplementary; }
            set
            {
                isComplementary = value;
                FirePropertyChanged("IsComplementary", false);
            }
        }
        /// <summary>
        /// Only stores the view model; totals keep their defaults until set.
        /// </summary>
        public AccPOSNewSummaryData(AccPOSNewViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        #region INotify Property Changed
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Central setter hook. An empty name raises nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName, bool isProp)
        {

            // Both the notification and the recalculation sit inside this check, so with no
            // subscriber to PropertyChanged no dependent totals are recomputed at all.
            if (PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told before the dependent recalculation runs, so during their
                    // handling the dependent totals still hold their old values.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (isProp)
                        OnPropertyChanged(propertyName);
                }
        }


        /// <summary>
        /// Dispatches on the property name; only the first matching branch runs. Setters called
        /// inside a branch re-enter FirePropertyChanged, so one change can run several branches in
        /// nested order.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (propertyName.Equals("AfterRoundoff") || propertyName.Equals("BillDiscount"))
            {
                RoundoffCalculationUsingRoundoffType();
            }
            else if (propertyName.Equals("Cash"))
            {
                // The two inner conditions are exact opposites, so one always runs. Example:
                // BillValue 500, ExchangeAmount 100, Card 150, others 0. Cash 300 gives Refund
                // 300+100+150-500 = 50 and BalanceTotal 0. Cash 200 totals 450, so Refund 0 and
                // BalanceTotal 50.
                if (billValue - exchangeAmount - creditVoucherAmount - adjusted >= 0)
                {
                    if (cash >= billValue - exchangeAmount - creditVoucherAmount - adjusted - card)
                    {
                        Refund = (cash + creditVoucherAmount + exchangeAmount + adjusted + card) - billValue;
                        BalanceTotal = 0;
                    }
                    else if (cash + creditVoucherAmount + exchangeAmount + adjusted + card < billValue)
                    {
                        Refund = 0;
                        BalanceTotal = billValue - (cash + creditVoucherAmount + exchangeAmount + adjusted + card);
                    }
                }
                else
                {
                    // When credits alone already meet or exceed the bill, the whole cash amount is
                    // returned as Refund.
                    Refund = cash;
                    BalanceTotal = 0;
                }
            }
            else if (propertyName.Equals("Card"))
            {
                // Without CardChecked, cash fills whatever card leaves, so BalanceTotal is always
                // zero. Example: BillValue 500, Card 200 gives Cash 300 and Refund 0. Assigning
                // Cash re-enters the Cash handler, which reaches the same Refund.
                if (!CardChecked)
                {
                    if (billValue - exchangeAmount - creditVoucherAmount - adjusted >= 0)
                    {
                        if (card >= billValue - exchangeAmount - creditVoucherAmount - adjusted)
                        {
                            Cash = 0;
                            Refund = (card + creditVoucherAmount + exchangeAmount + adjusted) - billValue;
                            BalanceTotal = 0;
                        }
                        else if (card + creditVoucherAmount + exchangeAmount + adjusted < billValue)
                        {
                            Cash = billValue - card - creditVoucherAmount - exchangeAmount - adjusted;
                            Refund = 0;
                            BalanceTotal = 0;
                        }
                    }
                    else
                    {
                        Cash = 0;
                        Refund = card;
                        BalanceTotal = 0;
                    }
                }
                else
                {
                    // With CardChecked, cash is zeroed first and card alone is measured against
                    // the bill, so a shortfall lands in BalanceTotal instead of Cash. The Cash
                    // assignment re-enters its own handler, and the lines below then overwrite
                    // Refund and BalanceTotal.
                    Cash = 0;
                    if (billValue - exchangeAmount - creditVoucherAmount - adjusted >= 0)
                    {
                        if (card >= billValue - exchangeAmount - creditVoucherAmount - adjusted)
                        {
                            Refund = (card + creditVoucherAmount + exchangeAmount + adjusted) - billValue;
                            BalanceTotal = 0;
                        }
                        else if (card + creditVoucherAmount + exchangeAmount + adjusted < billValue)
                        {
                            Refund = 0;
                            BalanceTotal = billValue - (card + creditVoucherAmount + exchangeAmount + adjusted);
                        }
                    }
                    else
                    {
                        Refund = card;
                        BalanceTotal = 0;
                    }
                }

            }
            else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
            {
                // Any change of charges or deductions, including back to zero, recomputes
                // BillValue.
                RoundoffCalculationUsingRoundoffType();

            }
            else if (propertyName == "Inclusive")
            {
                // Rows without a product, or with a product Id of zero or below, keep their
                // current rates.
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    foreach (AccPOSNewBodyData _body in _viewModel._bodyDataSource)
                    {
                        if (_body.Product != null && _body.Product.Id > 0)
                        {
                            _body.SetTaxRates();
                            _body.SetInclFields();
                        }
                    }//Ends foreach
                }
                // Reads the flag and amount from the view model's summary object before
                // redistributing.
                if (_viewModel._summaryData != null && _viewModel._summaryData.ApplyTotalBillDisc == 1 && _viewModel._summaryData.TotalBillDisc > 0)
                {
                    _viewModel._summaryData.ApplyTotalBillDiscount();
                }
            }
            else if (propertyName == "Net")
            {
                // Order matters: BillDisc must follow the new Net before rows are shared and the
                // total is rounded. The BillDisc setter runs its own handler too, so the row and
                // rounding work runs twice with the same result.
                BillDisc = (net * billDiscRate) / 100;
                ApplyBillDiscAfterNetRowWise();
                RoundoffCalculationUsingRoundoffType();
            }
            else if (propertyName == "RedimValue" || propertyName == "ExchangeAmount" || propertyName == "CreditVoucherAmount" || propertyName == "CouponsAmount" || propertyName == "Adjusted")
            {
                // Example: BillValue 500, CreditVoucherAmount 200, ExchangeAmount 350 gives -50,
                // so TotalValue is clamped to 0.
                if (billValue - creditVoucherAmount - exchangeAmount - adjusted > 0)
                    TotalValue = billValue - creditVoucherAmount - exchangeAmount - adjusted;
                else
                    TotalValue = 0;
                // This branch is taken when any credit is positive. The else branch leaves out
                // Adjusted, which there is zero or below.
                if (creditVoucherAmount > 0 || exchangeAmount > 0 || adjusted > 0)
                {
                    if (billValue - creditVoucherAmount - exchangeAmount - adjusted > 0)
                    {
                        // Card is zeroed first; that assignment re-enters the Card handler, and
                        // then Cash is set to the full remainder.
                        if (!CardChecked)
                        {
                            Card = 0;
                            Cash = (billValue - creditVoucherAmount - exchangeAmount - adjusted) - Card;
                        }
                        else
                            Card = billValue - creditVoucherAmount - exchangeAmount - adjusted;
                    }
                    else
                    {
                        Cash = 0;
                        Card = 0;
                        // Refund from credits applies only when IsRefund is 1. If both credits
                        // exceed the bill, the exchange-based value wins because it is assigned
                        // last.
                        if (this.isRefund == 1 && creditVoucherAmount > billValue)
                            Refund = creditVoucherAmount - billValue;
                        if (this.isRefund == 1 && exchangeAmount > billValue)
                            Refund = exchangeAmount - billValue;
                    }
                }
                else
                {
                    // With no positive credits and nothing left to pay, Cash and Card keep their
                    // current values.
                    if (billValue - creditVoucherAmount - exchangeAmount > 0)
                    {
                        if (!CardChecked)
                        {
                            Card = 0;
                            Cash = (billValue - creditVoucherAmount - exchangeAmount) - Card;
                        }
                        else
                            Card = billValue - creditVoucherAmount - exchangeAmount;
                    }
                }
            }
            else if (propertyName == "BillValue")
            {
                // Same clamp as the credit branch: TotalValue never goes below zero.
                if (billValue - creditVoucherAmount - exchangeAmount - adjusted > 0)
                    TotalValue = billValue - creditVoucherAmount - exchangeAmount - adjusted;
                else
                    TotalValue = 0;
                if (billValue - creditVoucherAmount - exchangeAmount - adjusted > 0)
                {
                    // The remainder goes to Cash, or to Card when CardChecked is set. Assigning
                    // Card 0 first runs the Card handler, which already sets Cash to the
                    // remainder.
                    if (!CardChecked)
                    {
                        Card = 0;
                        Cash = (billValue - creditVoucherAmount - exchangeAmount - adjusted);
                    }
                    else
                        Card = (billValue - creditVoucherAmount - exchangeAmount - adjusted);
                }
                else
                {
                    Cash = 0;
                    Card = 0;
                    if (this.isRefund == 1 && creditVoucherAmount > billValue)
                        Refund = creditVoucherAmount - billValue;
                    if (this.isRefund == 1 && exchangeAmount > billValue)
                        Refund = exchangeAmount - billValue;
                }

                if (TalleTor.Constants.LoginUserOptions.EnableLoyalityPoints) { }
            }
            else if (propertyName == "CreditBill")
            {
                // A credit bill leaves the current Cash and Card amounts as they are.
                if (CreditBill == 1)
                {
                }
                else
                {
                    // Normal Billing - only when credit bill is off.
                    if (billValue - creditVoucherAmount - exchangeAmount - adjusted > 0)
                    {
                        if (!CardChecked)
                        {
                            Card = 0;
                            Cash = (billValue - creditVoucherAmount - exchangeAmount - adjusted);
                        }
                        else
                            Card = (billValue - creditVoucherAmount - exchangeAmount - adjusted);
                    }
                    else
                    {
                        Cash = 0;
                        Card = 0;
                        if (this.isRefund == 1 && creditVoucherAmount > billValue)
                            Refund = creditVoucherAmount - billValue;
                        if (this.isRefund == 1 && exchangeAmount > billValue)
                            Refund = exchangeAmount - billValue;
                    }
                }
            }
            else if (propertyName == "RoundoffType")
            {
                // Assigning the replacement re-enters this branch, which rounds once; control then
                // returns here and rounds again with the same result.
                if (RoundoffType == null)
                {
                    RoundoffType = new PrivoLia.MstType();
                }
                if (RoundoffType != null)
                {
                    RoundoffCalculationUsingRoundoffType();
                }
            }
            else if (propertyName == "BillDiscRate" && hitDisc == false)
            {
                hitDisc = true;
                BillDisc = (net * billDiscRate) / 100;
                ApplyBillDiscAfterNetRowWise();
                RoundoffCalculationUsingRoundoffType();
                // Sums the row values just set by ApplyBillDiscAfterNetRowWise into the bill-level
                // figure.
                BillDiscAfterNetInCC = _viewModel._bodyDataSource.Select(x => x.BillDiscAfterNetInCC).Sum();
                hitDisc = false;
            }
            else if (propertyName == "BillDisc" && hitDisc == false)
            {
                // Example: BillDisc 50 on Net 1000 gives rate 5. With Net zero or below the rate
                // keeps its old value. The nested BillDiscRate handler is skipped through hitDisc.
                hitDisc = true;
                if (net > 0)
                    BillDiscRate = (100 * billDisc) / net;
                ApplyBillDiscAfterNetRowWise();
                RoundoffCalculationUsingRoundoffType();
                hitDisc = false;
            }
            else if (propertyName.Equals("TotalBillDisc"))
            {
                // Has no effect unless ApplyTotalBillDisc is exactly 1.
                if (ApplyTotalBillDisc == 1)
                {
                    if (TotalBillDisc > 0)
                    {
                        ApplyTotalBillDiscount();
                    }
                    else
                    {
                        foreach (AccPOSNewBodyData _body in _viewModel._bodyDataSource)
                        {
                            _body.BillDisc = 0;
                        }
                    }
                }
            }
            else if (propertyName == "IsRefund")
            {
                // Same split as for BillValue, so switching IsRefund on can turn surplus credits
                // into Refund.
                if (billValue - creditVoucherAmount - exchangeAmount - adjusted > 0)
                {
                    if (!CardChecked)
                    {
                        Card = 0;
                        Cash = (billValue - creditVoucherAmount - exchangeAmount - adjusted);
                    }
                    else
                        Card = (billValue - creditVoucherAmount - exchangeAmount - adjusted);
                }
                else
                {
                    Cash = 0;
                    Card = 0;
                    if (this.isRefund == 1 && creditVoucherAmount > billValue)
                        Refund = creditVoucherAmount - billValue;
                    if (this.isRefund == 1 && exchangeAmount > billValue)
                        Refund = exchangeAmount - billValue;
                }
            }
        }
        #endregion
        /// <summary>
        /// Prorata distribution
        /// </summary>
        public void ApplyTotalBillDiscount()
        {
            // Inclusive bills share TotalBillDisc by each row's Gross. Example: Gross 300 and 700
            // with TotalBillDisc 50 give 15 and 35. A total Gross of zero or below leaves rows
            // unchanged.
            if (Inclusive == true)
            {
                decimal _totalGross = _viewModel._bodyDataSource.Sum(x => x.Gross);
                foreach (AccPOSNewBodyData _body in _viewModel._bodyDataSource)
                {
                    if (_totalGross > 0)
                        _body.BillDisc = ((_body.Gross) / _totalGross) * _viewModel._summaryData.TotalBillDisc;
                }
            }
            else
            {

                foreach (AccPOSNewBodyData _body in _viewModel._bodyDataSource)
                {
                    // Tax on a row is derived from Gross less Disc: the ST rate applies to it, the
                    // two cess rates apply to that tax amount, and VAT and CST apply to the
                    // discounted gross. The sum is stored in GrossPlusTaxes.
                    decimal taxAmt = ((_body.Gross - _body.Disc) * _body.STRate) / 100;
                    _body.GrossPlusTaxes = _body.Gross - _body.Disc + (taxAmt + (taxAmt * _body.EdCessRate) / 100 + (taxAmt * _body.SHEdCessRate) / 100 + ((_body.Gross - _body.Disc) * _body.VATRate) / 100 + ((_body.Gross - _body.Disc) * _body.CSTRate) / 100);
                }
                // The divisor includes taxes while each row's numerator is only Gross less Disc.
                // Example: two rows of 100 with 10% VAT give 110 each, total 220; TotalBillDisc 22
                // gives each row 10.
                decimal _totalGross = _viewModel._bodyDataSource.Sum(x => x.GrossPlusTaxes);
                foreach (AccPOSNewBodyData _body in _viewModel._bodyDataSource)
                {
                    if (_totalGross > 0)
                        _body.BillDisc = ((_body.Gross - _body.Disc) / _totalGross) * _viewModel._summaryData.TotalBillDisc;
                }
            }
        }
        /// <summary>
        /// Shares the bill-level BillDisc by each row's Net over the summary Net. Example: Net
        /// 1000, BillDisc 50, row Net 400 gives 20; with ExchangeRate 2 the InCC value is 40.
        /// </summary>
        public void ApplyBillDiscAfterNetRowWise()
        {
            if (_viewModel != null)
            {
                foreach (AccPOSNewBodyData _body in _viewModel._bodyDataSource)
                {
                    if (_body.Net > 0)
                    {
                        _body.BillDiscAfterNet = (_body.Net / net) * billDisc;
                        _body.BillDiscAfterNetInCC = _body.BillDiscAfterNet * this._viewModel._headerData.ExchangeRate;
                    }
                    else
                    {
                        // Rows with Net zero or below take no share.
                        _body.BillDiscAfterNet = 0;
                        _body.BillDiscAfterNetInCC = 0;
                    }
                }
            }
        }
        private void RoundoffCalculationUsingRoundoffType()
        {
            // The unrounded payable amount: Net plus Charges, minus Deductions and the bill
            // discount.
            decimal finalValue = net + charges - deductions - billDisc;
            // Names are compared exactly, including case. Examples for 123.40: nearest gives 123
            // and Roundoff -0.40; next gives 124 and 0.60; lowest gives 123 and -0.40.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Midpoints move away from zero: 122.50 becomes 123, and -2.50 becomes -3.
                BillValue = Decimal.Round(finalValue, 0, MidpointRounding.AwayFromZero);
                // BillValue is set first, so its handler re-splits Cash and Card before Roundoff
                // holds the new difference.
                Roundoff = billValue - finalValue;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                BillValue = Math.Ceiling(finalValue);
                Roundoff = billValue - finalValue;

            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                BillValue = Math.Floor(finalValue);
                Roundoff = billValue - finalValue;
            }
            else if (RoundoffType.Name == "None")
            {
                // No rounding: BillValue equals the computed amount and Roundoff is zero.
                BillValue = finalValue;
                Roundoff = 0;
            }
            else
            {
                // Unknown or empty names behave like nearest-unit rounding.
                BillValue = Decimal.Round(finalValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - finalValue;

            }
        }

        /// <summary>
        /// The fuel price shown on the bill (LoginUserOptions.CurrentFuelPrice at the start).
        /// </summary>
        public decimal FuelPrice
        {
            get { return fuelPrice; }
            // Notifies listeners only; no bill total depends on it here.
            set { fuelPrice = value; FirePropertyChanged("FuelPrice", false); }
        }
        /// <summary>
        /// Holds the decimal default of zero until the property is first set.
        /// </summary>
        private decimal fuelPrice;
        
    }
}
