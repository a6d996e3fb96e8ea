/*
 * Holds the footer totals of a medicines sales bill and keeps dependent values in step as
 * properties change. Each setter raises PropertyChanged through FirePropertyChanged, which then
 * reacts to certain property names. Net and bill discount changes recompute the bill value and
 * round-off. Bill value, exchange and payment changes split the amount due between cash and card.
 * Cash or card changes work out refund and balance. These reactions set further properties, so one
 * assignment can cascade, and hitDisc stops the bill discount amount and rate from re-triggering
 * each other.
 */
using PrivoLia.HospitalManagementModel;
using TalleTor.Constants;
using System.ComponentModel;
using System.Linq;
namespace PrivoLia
{
    public class MedicinesSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Null when built with the parameterless constructor. The card and total-pay checks then
        /// take their non-view-model branches, while the row-wise discount and total bill discount
        /// paths read it without a check and so need it set.
        /// </summary>
        private HSPMedicinesSalesViewModel _viewModel;

        private decimal discRate=0;
        private string narration = string.Empty;

        /// <summary>
        /// Every setter from here to ExchangeAmount stores the value and then calls
        /// FirePropertyChanged, so assigning Net, BillValue, Cash, Card and similar properties can
        /// set further properties in turn.
        /// </summary>
        public decimal FinalNet { get { return finalNet; } set { finalNet = value; FirePropertyChanged("FinalNet"); } }
        public decimal ConversionFreeQty { get { return conversionFreeQty; } set { conversionFreeQty = value; FirePropertyChanged("ConversionFreeQty"); } }
        public decimal ConversionQty { get { return conversionQty; } set { conversionQty = value; FirePropertyChanged("ConversionQty"); } }
        public decimal ConversionRate { get { return conversionRate; } set { conversionRate = value; FirePropertyChanged("ConversionRate"); } }
        public string FormulaValue { get { return formulaValue; } set { formulaValue = value; FirePropertyChanged("FormulaValue"); } }
        public string Narration5 { get { return narration5; } set { narration5 = value; FirePropertyChanged("Narration5"); } }
        public string Narration1 { get { return narration1; } set { narration1 = value; FirePropertyChanged("Narration1"); } }
        public string Narration4 { get { return narration4; } set { narration4 = value; FirePropertyChanged("Narration4"); } }
        public long FooterPendingIdForAuth { get { return footerPendingIdForAuth; } set { footerPendingIdForAuth = value; FirePropertyChanged("FooterPendingIdForAuth"); } }
        public long FooterPendingId { get { return footerPendingId; } set { footerPendingId = value; FirePropertyChanged("FooterPendingId"); } }
        public decimal WHTInCC { get { return whtInCC; } set { whtInCC = value; FirePropertyChanged("WHTInCC"); } }
        public decimal WHT { get { return wht; } set { wht = value; FirePropertyChanged("WHT"); } }
        public decimal Cess { get { return cess; } set { cess = value; FirePropertyChanged("Cess"); } }
        public decimal RowBillDiscSum { get { return rowBillDiscSum; } set { rowBillDiscSum = value; FirePropertyChanged("RowBillDiscSum"); } }
        /// <summary>
        /// Only the value 1 lets a TotalBillDisc change spread the discount over the body rows.
        /// </summary>
        public int ApplyTotalBillDisc { get { return applyTotalBillDisc; } set { applyTotalBillDisc = value; FirePropertyChanged("ApplyTotalBillDisc"); } }
        public decimal TotalBillDisc { get { return totalBillDisc; } set { totalBillDisc = value; FirePropertyChanged("TotalBillDisc"); } }
        public decimal BAPendingValue { get { return baPendingValue; } set { baPendingValue = value; FirePropertyChanged("BAPendingValue"); } }
        public decimal BAPendingBalalnce { get { return baPendingBalalnce; } set { baPendingBalalnce = value; FirePropertyChanged("BAPendingBalalnce"); } }
        public decimal BillDiscRateConfigDefaultValue { get { return billDiscRateConfigDefaultValue; } set { billDiscRateConfigDefaultValue = value; FirePropertyChanged("BillDiscRateConfigDefaultValue"); } }
        public decimal ChargesVAT { get { return chargesVAT; } set { chargesVAT = value; FirePropertyChanged("ChargesVAT"); } }
        public decimal ChargesCST { get { return chargesCST; } set { chargesCST = value; FirePropertyChanged("ChargesCST"); } }
        public decimal TotalCharges { get { return totalCharges; } set { totalCharges = value; FirePropertyChanged("TotalCharges"); } }
        public decimal GrossInCC { get { return grossInCC; } set { grossInCC = value; FirePropertyChanged("GrossInCC"); } }
        public decimal DiscInCC { get { return discInCC; } set { discInCC = value; FirePropertyChanged("DiscInCC"); } }
        public decimal VATInCC { get { return vatInCC; } set { vatInCC = value; FirePropertyChanged("VATInCC"); } }
        public decimal NetInCC { get { return netInCC; } set { netInCC = value; FirePropertyChanged("NetInCC"); } }
        public decimal GMDInCC { get { return gmdInCC; } set { gmdInCC = value; FirePropertyChanged("GMDInCC"); } }
        public decimal AssValInCC { get { return assValInCC; } set { assValInCC = value; FirePropertyChanged("AssValInCC"); } }
        public decimal MRPAmountMinusGross { get { return mrpAmountMinusGross; } set { mrpAmountMinusGross = value; FirePropertyChanged("MRPAmountMinusGross"); } }
        public decimal MRPMinusRate { get { return mrpMinusRate; } set { mrpMinusRate = value; FirePropertyChanged("MRPMinusRate"); } }
        public decimal MRPAmount { get { return mrpAmount; } set { mrpAmount = value; FirePropertyChanged("MRPAmount"); } }
        public decimal AcceptedQty { get { return acceptedQty; } set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); } }
        public decimal RejectedQty { get { return rejectedQty; } set { rejectedQty = value; FirePropertyChanged("RejectedQty"); } }
        public decimal FreeQty { get { return freeQty; } set { freeQty = value; FirePropertyChanged("FreeQty"); } }
        public decimal TotalWeight { get { return totalWeight; } set { totalWeight = value; FirePropertyChanged("TotalWeight"); } }
        public decimal UnitWeight { get { return unitWeight; } set { unitWeight = value; FirePropertyChanged("UnitWeight"); } }
        public decimal QtyInBase { get { return qtyInBase; } set { qtyInBase = value; FirePropertyChanged("QtyInBase"); } }
        public decimal InclGross { get { return inclGross; } set { inclGross = value; FirePropertyChanged("InclGross"); } }
        public decimal InclDisc { get { return inclDisc; } set { inclDisc = value; FirePropertyChanged("InclDisc"); } }
        public decimal AddlDiscBase { get { return addlDiscBase; } set { addlDiscBase = value; FirePropertyChanged("AddlDiscBase"); } }
        public decimal InclAddlDiscBase { get { return inclAddlDiscBase; } set { inclAddlDiscBase = value; FirePropertyChanged("InclAddlDiscBase"); } }
        public decimal AddlDisc { get { return addlDisc; } set { addlDisc = value; FirePropertyChanged("AddlDisc"); } }
        public decimal InclAddlDisc { get { return inclAddlDisc; } set { inclAddlDisc = value; FirePropertyChanged("InclAddlDisc"); } }
        public decimal TotalDisc { get { return totalDisc; } set { totalDisc = value; FirePropertyChanged("TotalDisc"); } }
        public decimal InclTotalDisc { get { return inclTotalDisc; } set { inclTotalDisc = value; FirePropertyChanged("InclTotalDisc"); } }
        public decimal GrossMinusDisc { get { return grossMinusDisc; } set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); } }
        public decimal AssVal { get { return assVal; } set { assVal = value; FirePropertyChanged("AssVal"); } }
        public decimal ST { get { return st; } set { st = value; FirePropertyChanged("ST"); } }
        public decimal EdCess { get { return edCess; } set { edCess = value; FirePropertyChanged("EdCess"); } }
        public decimal SHEdCess { get { return shEdCess; } set { shEdCess = value; FirePropertyChanged("SHEdCess"); } }
        public decimal AssValForVAT { get { return assValForVAT; } set { assValForVAT = value; FirePropertyChanged("AssValForVAT"); } }
        public decimal VAT { get { return vat; } set { vat = value; FirePropertyChanged("VAT"); } }
        public decimal CST { get { return cst; } set { cst = value; FirePropertyChanged("CST"); } }
        public decimal Charges { get { return charges; } set { charges = value; FirePropertyChanged("Charges"); } }
        public decimal Deductions { get { return deductions; } set { deductions = value; FirePropertyChanged("Deductions"); } }
        /// <summary>
        /// A null assigned here is replaced by FirePropertyChanged with a new MstType before the
        /// round-off is recomputed.
        /// </summary>
        public MstType RoundoffType { get { return roundoffType; } set { roundoffType = value; FirePropertyChanged("RoundoffType"); } }
        public decimal Roundoff { get { return roundoff; } set { roundoff = value; FirePropertyChanged("Roundoff"); } }
        /// <summary>
        /// With row-wise discount off, BillDiscRate and BillDisc are kept in step: rate 5 on Net
        /// 2000 gives BillDisc 100, and BillDisc 100 on Net 2000 gives back rate 5.
        /// </summary>
        public decimal BillDiscRate { get { return billDiscRate; } set { billDiscRate = value; FirePropertyChanged("BillDiscRate"); } }
        public decimal BillDisc { get { return billDisc; } set { billDisc = value; FirePropertyChanged("BillDisc"); } }
        public decimal BillValue { get { return billValue; } set { billValue = value; FirePropertyChanged("BillValue"); } }
        public decimal Payments { get { return payments; } set { payments = value; FirePropertyChanged("Payments"); } }
        public decimal Adjusted { get { return adjusted; } set { adjusted = value; FirePropertyChanged("Adjusted"); } }
        /// <summary>
        /// Amount still owed after cash, card, exchange, adjustments and payments; set to zero
        /// whenever what is tendered covers the bill.
        /// </summary>
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        public int RowCount { get { return rowCount; } set { rowCount = value; FirePropertyChanged("RowCount"); } }
        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public decimal TotalAmount { get { return totalAmount; } set { totalAmount = value; FirePropertyChanged("TotalAmount"); } }
        public decimal Card { get { return card; } set { card = value; FirePropertyChanged("Card"); } }
        public decimal Cash { get { return cash; } set { cash = value; FirePropertyChanged("Cash"); } }
        public decimal Amount { get { return amount; } set { amount = value; FirePropertyChanged("Amount"); } }
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        public decimal ReturnQty { get { return returnQty; } set { returnQty = value; FirePropertyChanged("ReturnQty"); } }
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }
        /// <summary>
        /// Tendered cash and card in excess of what is due. When payments, exchange and adjustments
        /// already exceed the bill, the whole cash or card amount becomes the refund.
        /// </summary>
        public decimal Refund { get { return refund; } set { refund = value; FirePropertyChanged("Refund"); } }
        public string Narration { get { return narration; } set { narration = value; FirePropertyChanged("Narration"); } }
        public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanged("DiscRate"); } }
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        public decimal ExchangeAmount { get { return exchangeAmount; } set { exchangeAmount = value; FirePropertyChanged("ExchangeAmount"); } }

        private decimal rate = 0;
        private decimal returnQty = 0;
        private decimal totalAmount = 0;

        private decimal card = 0;
        private decimal cash = 0;

        private decimal refund = 0;
        private decimal amount = 0;
        private string voucherNo = string.Empty;
        private decimal freeQty = 0;
        private decimal acceptedQty = 0;
        private decimal rejectedQty = 0;
        private decimal qty = 0;
        private decimal qtyInBase = 0;
        private decimal gross = 0;
        private decimal disc = 0;
        private decimal addlDisc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal assValForVAT = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal st = 0;
        private decimal edCess = 0;
        private decimal shEdCess = 0;
        private decimal net = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        private MstType roundoffType = new MstType();
        private decimal roundoff = 0;
        private decimal billDiscRate = 0;
        private decimal billDisc = 0;
        private decimal billValue = 0;
        private decimal adjusted = 0;
        private decimal payments = 0;
        private decimal balance = 0;
        private decimal mrpAmount = 0;
        private decimal mrpMinusRate = 0;
        private decimal mrpAmountMinusGross = 0;
        private int rowCount = 0;
        private decimal grossInCC = 0;
        private decimal chargesVAT = 0;
        private decimal chargesCST = 0;
        private decimal totalCharges = 0;
        private decimal billDiscRateConfigDefaultValue = 0;
        private decimal baPendingValue = 0;
        private decimal baPendingBalalnce = 0;
        private decimal totalBillDisc = 0;
        private int applyTotalBillDisc = 0;
        private decimal rowBillDiscSum = 0;
        private decimal cess = 0;
        private decimal wht = 0;
        private decimal whtInCC = 0;

        private long footerPendingId = 0;
        private long footerPendingIdForAuth = 0;


        private string narration1 = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private string formulaValue = string.Empty;
        private decimal conversionRate = 0;
        private decimal conversionQty = 0;
        private decimal conversionFreeQty = 0;
        private int cardChecked = 0;

        private decimal exchangeAmount = 0;

        /// <summary>
        /// Starting with a no-op handler keeps the event non-null, so the recalculations in
        /// FirePropertyChanged run even when nothing is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        private decimal finalNet = 0;
        private decimal discInCC = 0;
        private decimal vatInCC = 0;
        private decimal netInCC = 0;
        private decimal gmdInCC = 0;
        private decimal assValInCC = 0;

        private decimal totalWeight = 0;
        private decimal unitWeight = 0;
        private decimal inclGross = 0;
        private decimal inclDisc = 0;

        private decimal addlDiscBase = 0;

        private decimal inclAddlDiscBase = 0;

        private decimal inclAddlDisc = 0;

        private decimal totalDisc = 0;

        private decimal inclTotalDisc = 0;
        /// <summary>
        /// Re-entrancy guard. While BillDiscRate or BillDisc is being processed, the resulting
        /// change to the other one is raised but does not recompute the first again.
        /// </summary>
        private bool hitDisc = false;

        /// <summary>
        /// The view model supplies the header's CardChecked and TotalPay flags for the payment
        /// split and the body rows that receive bill discounts.
        /// </summary>
        public MedicinesSummaryData(HSPMedicinesSalesViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public MedicinesSummaryData() { }

        /// <summary>
        /// Raises PropertyChanged first, then runs the recalculation tied to the property name;
        /// names not tested below only notify.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Here due is billValue - exchangeAmount - adjusted - payments. With due 400,
                    // card 150 and cash 300, cash covers due - card (250), so Refund = 300 + 150 -
                    // 400 = 50 and Balance 0. With cash 200, Refund is 0 and Balance = 400 - 350 =
                    // 50. The else-if test is the exact opposite of the first, so one of them
                    // always applies.
                    if (propertyName.Equals("Cash"))
                    {
                        if (billValue - exchangeAmount - adjusted - payments >= 0)
                        {
                            if (cash >= (billValue - exchangeAmount - adjusted - payments) - card)
                            {
                                Refund = cash + exchangeAmount + adjusted + payments + card - billValue;
                                Balance = 0M;
                            }
                            else if ((cash + exchangeAmount + adjusted + payments + card) < billValue)
                            {
                                Refund = 0M;
                                Balance = billValue - (cash + exchangeAmount + adjusted + payments + card);
                            }
                        }
                        else
                        {
                            // Payments, exchange and adjustments already exceed the bill, so any
                            // cash entered is returned in full.
                            Refund = cash;
                            Balance = 0M;
                        }
                    }
                    else if (propertyName.Equals("Card"))
                    {
                        // Auto-fill mode (header CardChecked 0, TotalPay 1): cash is made to cover
                        // whatever the card leaves unpaid. For example, due 1000 with card 600
                        // gives Cash 400, Refund 0 and Balance 0.
                        if (_viewModel != null && _viewModel._headerData.CardChecked.Equals(0) && _viewModel._headerData.TotalPay.Equals(1))
                        {
                            if (billValue - exchangeAmount - adjusted - payments >= 0)
                            {
                                // Setting Cash re-enters the Cash branch, which computes its own
                                // Refund and Balance. The assignments after it then set the values
                                // for this case.
                                if (card >= billValue - exchangeAmount - adjusted - payments)
                                {
                                    Cash = 0;
                                    Refund = card + exchangeAmount + adjusted + payments - billValue;
                                    Balance = 0;
                                }
                                else if ((card + exchangeAmount + adjusted + payments) < billValue)
                                {
                                    Cash = billValue - card - exchangeAmount - adjusted - payments;
                                    Refund = 0;
                                    Balance = 0;
                                }
                            }
                            else
                            {
                                Cash = 0;
                                Refund = card;
                                Balance = 0;
                            }
                        }
                        else
                        {
                            // Outside auto-fill, cash is cleared and any shortfall stays in
                            // Balance: due 1000 with card 600 gives Balance 400.
                            Cash = 0;
                            if (billValue - exchangeAmount - adjusted - payments >= 0)
                            {
                                if (card >= billValue - exchangeAmount - adjusted - payments)
                                {
                                    Refund = card + exchangeAmount + adjusted + payments - billValue;
                                    Balance = 0;
                                }
                                else if ((card + exchangeAmount + adjusted + payments) < billValue)
                                {
                                    Refund = 0;
                                    Balance = billValue - (card + exchangeAmount + adjusted + payments);
                                }
                            }
                            else
                            {
                                Refund = card;
                                Balance = 0;
                            }
                        }
                    }
                    else if (propertyName.Equals("Net"))
                    {
                        // GetBillDisc may set BillDisc, which raises its own change and already
                        // recomputes the round-off. The next call recomputes once more with the
                        // final discount.
                        GetBillDisc();
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("TotalCharges") || propertyName.Equals("Deductions"))
                    {
                        // Charges or deductions trigger a round-off recalculation only when at
                        // least one is positive and row-wise bill discount is off. The
                        // recalculation itself uses only Net and BillDisc.
                        if (TotalCharges > 0 || Deductions > 0)
                        {
                            if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                            {
                                RoundoffCalculationUsingRoundoffType();
                            }
                        }
                    }
                    else if (propertyName.Equals("ExchangeAmount"))
                    {
                        // TotalAmount is the remaining due, floored at zero.
                        if (billValue - exchangeAmount - adjusted - payments > 0)
                        {
                            TotalAmount = billValue - exchangeAmount - adjusted - payments;
                        }
                        else
                        {
                            TotalAmount = 0;
                        }
                        // If something has already been credited, the remaining due goes wholly to
                        // cash when the header has CardChecked 0. Otherwise, including when there
                        // is no view model, it goes wholly to card. If nothing remains, both are
                        // cleared.
                        if (exchangeAmount > 0 || adjusted > 0 || payments > 0)
                        {
                            if (billValue - exchangeAmount - adjusted - payments > 0)
                            {
                                if (_viewModel != null && _viewModel._headerData.CardChecked.Equals(0))
                                {
                                    Card = 0;
                                    Cash = billValue - exchangeAmount - adjusted - payments - Card;
                                }
                                else
                                    Card = billValue - exchangeAmount - adjusted - payments;
                            }
                            else
                            {
                                Cash = 0;
                                Card = 0;
                            }
                        }
                        else
                        {
                            // With no credits, only the exchange is subtracted. If billValue -
                            // exchangeAmount is not positive, Cash and Card are left as they are.
                            if (billValue - exchangeAmount > 0)
                            {
                                if (_viewModel != null && _viewModel._headerData.CardChecked.Equals(0))
                                {
                                    // Card = 0 raises the Card branch, which may set Cash itself;
                                    // the next line then sets Cash to the remaining due.
                                    Card = 0;
                                    Cash = billValue - exchangeAmount - Card;
                                }
                                else
                                    Card = billValue - exchangeAmount;
                            }
                        }
                    }
                    else if (propertyName.Equals("RoundoffType"))
                    {
                        // Assigning a new MstType re-enters this method and runs the round-off
                        // there. The check that follows is then always true, so the round-off runs
                        // again.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new MstType();
                        }
                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName.Equals("BillDiscRate") && !hitDisc)
                    {
                        // This is set before anything changes so that the BillDisc change raised
                        // next skips its branch and does not write BillDiscRate back.
                        hitDisc = true;
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            // Row-wise off: one discount on the whole bill. For example, Net 2000
                            // at rate 5 gives BillDisc 100.
                            BillDisc = (Net * BillDiscRate) / 100;
                        }
                        else if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            // Row-wise on: the rate is copied to each body row whose Product has a
                            // positive Id, and rows without a product are left alone. BillDisc is
                            // not computed here.
                            foreach (var item in _viewModel._bodyDataSource)
                            {
                                if (item.Product != null)
                                {
                                    if (item.Product.Id > 0)
                                    {
                                        item.DiscRate = BillDiscRate;
                                    }
                                }
                            }
                        }
                        RoundoffCalculationUsingRoundoffType();
                        hitDisc = false;
                    }
                    else if (propertyName.Equals("BillDisc") && !hitDisc)
                    {
                        hitDisc = true;
                        // With row-wise discount on, a BillDisc change only notifies.
                        if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                        {
                            // A zero or negative Net leaves BillDiscRate unchanged. For example,
                            // BillDisc 50 on Net 1000 gives rate 5.
                            if (Net > 0)
                            {
                                BillDiscRate = (100 * BillDisc) / Net;
                            }
                            RoundoffCalculationUsingRoundoffType();
                        }
                        hitDisc = false;
                    }
                    else if (propertyName.Equals("TotalBillDisc"))
                    {
                        // A positive total is spread over the body rows; zero or less clears every
                        // row's BillDisc.
                        if (ApplyTotalBillDisc == 1)
                        {
                            if (TotalBillDisc > 0)
                            {
                                ApplyTotalBillDiscount();
                            }
                            else
                            {
                                foreach (var eachBody in _viewModel._bodyDataSource)
                                {
                                    eachBody.BillDisc = 0;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // TotalAmount becomes the remaining due floored at zero, and then the
                        // header flags decide the cash and card split.
                        if (billValue - exchangeAmount - adjusted - payments > 0)
                            TotalAmount = billValue - exchangeAmount - adjusted - payments;
                        else
                            TotalAmount = 0;
                        if (billValue - exchangeAmount - adjusted - payments > 0)
                        {
                            // With TotalPay 1, CardChecked 0 sends the whole due to cash and
                            // CardChecked 1 sends it to card. Any other combination, or no view
                            // model, clears both. For example, due 750 with CardChecked 1 gives
                            // Card 750 and Cash 0.
                            if (_viewModel != null && _viewModel._headerData.CardChecked.Equals(0) && _viewModel._headerData.TotalPay.Equals(1))
                            {
                                // Setting Card raises the Card branch, which may fill Cash and
                                // Refund; Cash is then set explicitly.
                                Card = 0;
                                Cash = billValue - exchangeAmount - adjusted - payments;
                            }
                            else if (_viewModel != null && _viewModel._headerData.CardChecked.Equals(1) && _viewModel._headerData.TotalPay.Equals(1))
                            {
                                Card = billValue - exchangeAmount - adjusted - payments;
                                Cash = 0;
                            }
                            else
                            {
                                Cash = 0;
                                Card = 0;
                            }
                        }
                        else
                        {
                            Cash = 0;
                            Card = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spreads _viewModel._footerData.TotalBillDisc over the view model's body rows by writing
        /// each row's BillDisc, so it needs a view model.
        /// </summary>
        public void ApplyTotalBillDiscount()
        {
            // Inclusive prices: each row gets a share in proportion to its Gross. For example,
            // rows of Gross 300 and 700 with a total of 50 get 15 and 35.
            if (_viewModel._headerData.Inclusive)
            {
                decimal inclGrossSum = _viewModel._bodyDataSource.Sum(x => x.Gross);
                foreach (var eachBody in _viewModel._bodyDataSource)
                {
                    // When the Gross sum is zero or negative no row changes, which also avoids a
                    // division by zero.
                    if (inclGrossSum > 0) eachBody.BillDisc = (eachBody.Gross / inclGrossSum) * _viewModel._footerData.TotalBillDisc;
                }
            }
            else
            {
                // Exclusive prices: each row first stores its base (Gross - Disc) plus service
                // tax, the two cesses on that tax, and VAT and CST on the base.
                foreach (var eachBody in _viewModel._bodyDataSource)
                {
                    // tax is the service tax on the discounted base; the cess rates apply to tax,
                    // not to the base.
                    decimal tax = ((eachBody.Gross - eachBody.Disc) * eachBody.STRate) / 100;
                    eachBody.GrossPlusTaxes = eachBody.Gross - eachBody.Disc + (tax + ((tax * eachBody.EdCessRate) / 100) + (tax * eachBody.SHEdCessRate / 100) + ((eachBody.Gross - eachBody.Disc) * eachBody.VATRate) / 100 + ((eachBody.Gross - eachBody.Disc) * eachBody.CSTRate / 100));
                }
                decimal totalGrossPlusTaxes = _viewModel._bodyDataSource.Sum(x => x.GrossPlusTaxes);
                foreach (var eachBody in _viewModel._bodyDataSource)
                {
                    // Each row's share is its base divided by the taxed total. For example, two
                    // rows of base 100 at 10% VAT give GrossPlusTaxes 110 each and a total of 220,
                    // so a total discount of 22 gives each row 10. Rows are unchanged when the
                    // total is not positive.
                    if (totalGrossPlusTaxes > 0) eachBody.BillDisc = (eachBody.Gross - eachBody.Disc) / totalGrossPlusTaxes * _viewModel._footerData.TotalBillDisc;
                }
            }
        }

        /// <summary>
        /// Sets BillValue from Net - BillDisc using the chosen rounding and stores the difference
        /// in Roundoff, positive when rounded up. Setting BillValue then re-splits cash and card
        /// through FirePropertyChanged.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal beforeRoundoff = 0;
            beforeRoundoff = Net - BillDisc;
            // Halves round away from zero: 1234.50 gives 1235 with Roundoff 0.50, and 1234.49
            // gives 1234 with Roundoff -0.49.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                BillValue = System.Math.Round(beforeRoundoff, 0, System.MidpointRounding.AwayFromZero);
                Roundoff = BillValue - beforeRoundoff;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Always rounds up: 1234.10 gives 1235 with Roundoff 0.90.
                BillValue = System.Math.Ceiling(beforeRoundoff);
                Roundoff = BillValue - beforeRoundoff;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Always rounds down: 1234.90 gives 1234 with Roundoff -0.90.
                BillValue = System.Math.Floor(beforeRoundoff);
                Roundoff = BillValue - beforeRoundoff;
            }
            else if (RoundoffType.Name == "None")
            {
                // No rounding, so Roundoff is zero.
                BillValue = beforeRoundoff;
                Roundoff = 0;
            }
            else
            {
                // Any other name uses the same rounding as Nearest Rupee.
                BillValue = System.Math.Round(beforeRoundoff, 0, System.MidpointRounding.AwayFromZero);
                Roundoff = BillValue - beforeRoundoff;
            }
        }

        /// <summary>
        /// Recomputes the bill discount amount from the current rate after Net changes. With
        /// row-wise discount on or a rate of zero, BillDisc keeps its existing value, so a discount
        /// entered as an amount survives.
        /// </summary>
        private void GetBillDisc()
        {
            if (!LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
            {
                if (BillDiscRate != 0)
                    BillDisc = (Net * BillDiscRate) / 100;
            }
        }

    }
}
