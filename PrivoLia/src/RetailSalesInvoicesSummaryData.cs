/*
 * Holds the running totals and tender split for one retail sales invoice, and recalculates
 * dependent figures whenever a property is set. Each setter stores its value and calls
 * FirePropertyChanged. That method raises PropertyChanged and then runs a branch chosen by the
 * property name, and these branches set further properties in turn. Changes to the net total or
 * the discount flow into RoundoffCalculationUsingRoundoffType, which sets BillValue; BillValue
 * then spreads the payable amount over Cash and Card, which derive Refund and BalanceTotal. The
 * view model passed to the constructor is shared state, supplying item rows, exchange rows, the
 * bill-wise scheme list, loyalty definitions and the active menu item.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace PrivoLia
{
    /// <summary>
    /// One instance belongs to one view model. The recalculation rules live in FirePropertyChanged,
    /// so assigning most properties here starts a chain of updates rather than just storing a
    /// value.
    /// </summary>
    public class RetailSalesInvoicesSummaryData : INotifyPropertyChanged
    {
        #region Global Variables
        /// <summary>
        /// Backing fields start at zero or empty. Several handlers read these fields directly
        /// instead of the properties, which gives the same value because the getters do no extra
        /// work.
        /// </summary>
        private decimal qty = Decimal.Zero;
        private decimal cash = Decimal.Zero;
        private decimal card = Decimal.Zero;
        private decimal charges = Decimal.Zero;
        private decimal deductions = Decimal.Zero;
        private decimal gross = Decimal.Zero;
        private decimal disc = Decimal.Zero;
        private decimal gMD = Decimal.Zero;
        private decimal vat = Decimal.Zero;
        private decimal cst = Decimal.Zero;
        private decimal net = Decimal.Zero;
        private decimal assVal = Decimal.Zero;
        private decimal roundoff = Decimal.Zero;
        private decimal afterRoundoff = Decimal.Zero;
        private decimal billDiscount = Decimal.Zero;
        private decimal billValue = Decimal.Zero;
        private decimal refund = Decimal.Zero;
        private string lastVNo = string.Empty;
        private string creditVoucherNo = string.Empty;
        private decimal creditVoucherAmount = Decimal.Zero;
        private long pendingId = 0;
        private decimal exchangeAmount = Decimal.Zero;
        private decimal redimValue = Decimal.Zero;
        private bool cardChecked = false;
        private bool inclusive = false;
        /// <summary>
        /// Used as a flag: the handlers treat 1 as on and any other value as off.
        /// </summary>
        private int amountReturn = 0;
        /// <summary>
        /// Used as a flag: 1 clears both Cash and Card; any other value spreads the payable amount
        /// over them again.
        /// </summary>
        private int creditBill = 0;
        private decimal billDiscRate = Decimal.Zero;
        private decimal billDisc = Decimal.Zero;
        private decimal redimLoyalityPoints = Decimal.Zero;
        private decimal availbleLoyalityPoints = Decimal.Zero;
        private decimal returnAmount = Decimal.Zero;
        private decimal totalBalance = Decimal.Zero;
        private decimal totalValue = Decimal.Zero;
        private decimal loyalityPoints = Decimal.Zero;
        private decimal totalLoyalityPoints = Decimal.Zero;
        private int wholeSaleBill = 0;
        private bool againstInvNo = false;
        private decimal balanceTotal = Decimal.Zero;
        private decimal billDiscAfterNet = Decimal.Zero;
        private decimal finalNet = Decimal.Zero;
        private decimal st = Decimal.Zero;
        private decimal mrpAmount = Decimal.Zero;
        private decimal billwiseSchemeApplicableValue = Decimal.Zero;
        /// <summary>
        /// Starts as a fresh instance so the rounding step can read its Name. If Name matches none
        /// of the four known strings, rounding falls back to the nearest rupee.
        /// </summary>
        private PrivoLia.MstType roundoffType = new PrivoLia.MstType();
        /// <summary>
        /// Source of item rows, exchange rows, scheme list, loyalty definitions, header data and
        /// menu item id for the recalculation handlers.
        /// </summary>
        RetailSalesInvoicesViewModel _viewModel;
        /// <summary>
        /// Guards against re-entry. BillDiscRate and BillDisc each set the other, and while this is
        /// true the second notification skips its branch, so the pair does not call each other
        /// endlessly.
        /// </summary>
        bool hitDisc = false;
        #endregion
        #region declaration
        /// <summary>
        /// Stores the view model only. No totals are computed here, so every field keeps its zero
        /// or empty value until a setter runs.
        /// </summary>
        public RetailSalesInvoicesSummaryData(RetailSalesInvoicesViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Attaching a handler is what enables the cascade, because FirePropertyChanged does
        /// nothing while this event has no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Property
        public decimal ST
        {
            get { return st; }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }
        public decimal FinalNet
        {
            get { return finalNet; }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }
        public decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }
        }
        public decimal BalanceTotal
        {
            get { return balanceTotal; }
            set
            {
                balanceTotal = value;
                FirePropertyChanged("BalanceTotal");
            }
        }
        public bool AgainstInvNo
        {
            get { return againstInvNo; }
            set
            {
                againstInvNo = value;
                FirePropertyChanged("AgainstInvNo");
            }
        }
        /// <summary>
        /// Converts the points earned on this bill into money at the view model's PointsValue rate.
        /// For example, 40 points at 0.25 gives 10. Returns zero when the view model or its loyalty
        /// definition is absent, and is computed on every read.
        /// </summary>
        public decimal LoyalityPointsValue
        {
            get
            {
                if (_viewModel != null && _viewModel._loyalityPointsDefData != null)
                    return loyalityPoints * _viewModel._loyalityPointsDefData.PointsValue;
                else
                    return Decimal.Zero;
            }
        }
        /// <summary>
        /// Money value of the customer's available points at the same rate, zero when no loyalty
        /// definition is present.
        /// </summary>
        public decimal AvailableLoyalityPointsValue
        {
            get
            {
                if (_viewModel != null && _viewModel._loyalityPointsDefData != null)
                    return availbleLoyalityPoints * _viewModel._loyalityPointsDefData.PointsValue;
                else
                    return Decimal.Zero;
            }
        }
        /// <summary>
        /// Money value of the points left after redemption. For example, 200 available, 50 redeemed
        /// and a rate of 0.5 give (200 − 50) × 0.5 = 75.
        /// </summary>
        public decimal BalanceLoyalityPointsValue
        {
            get
            {
                if (_viewModel != null && _viewModel._loyalityPointsDefData != null)
                    return (availbleLoyalityPoints - redimLoyalityPoints) * _viewModel._loyalityPointsDefData.PointsValue;
                else
                    return Decimal.Zero;
            }
        }
        /// <summary>
        /// Money value of TotalLoyalityPoints, which FirePropertyChanged keeps as available −
        /// redeemed + earned.
        /// </summary>
        public decimal TotalLoyalityPointsValue
        {
            get
            {
                if (_viewModel != null && _viewModel._loyalityPointsDefData != null)
                    return totalLoyalityPoints * _viewModel._loyalityPointsDefData.PointsValue;
                else
                    return Decimal.Zero;
            }
        }

        public int WholeSaleBill
        {
            get { return wholeSaleBill; }
            set
            {
                wholeSaleBill = value;
                FirePropertyChanged("WholeSaleBill");
            }
        }

        public decimal TotalLoyalityPoints
        {
            get { return totalLoyalityPoints; }
            set
            {
                totalLoyalityPoints = value;
                FirePropertyChanged("TotalLoyalityPoints");
            }
        }
        public decimal LoyalityPoints
        {
            get { return loyalityPoints; }
            set
            {
                loyalityPoints = value;
                FirePropertyChanged("LoyalityPoints");
            }
        }
        public decimal TotalValue
        {
            get { return totalValue; }
            set
            {
                totalValue = value;
                FirePropertyChanged("TotalValue");
            }
        }
        public decimal TotalBalance
        {
            get { return totalBalance; }
            set
            {
                totalBalance = value;
                FirePropertyChanged("TotalBalance");
            }
        }
        public decimal ReturnAmount
        {
            get { return returnAmount; }
            set
            {
                returnAmount = value;
                FirePropertyChanged("ReturnAmount");
            }
        }
        /// <summary>
        /// Setting this back-computes BillDiscRate from Net and spreads the discount over the rows,
        /// unless the hitDisc guard is already set.
        /// </summary>
        public decimal BillDisc
        {
            get { return billDisc; }
            set
            {
                billDisc = value;
                FirePropertyChanged("BillDisc");
            }

        }
        /// <summary>
        /// A percentage, not a fraction: the handlers compute BillDisc as Net × rate / 100.
        /// </summary>
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set
            {
                billDiscRate = value;
                FirePropertyChanged("BillDiscRate");
            }
        }
        /// <summary>
        /// Holds the scheme threshold that matched the current Net, or zero when no tier applied.
        /// </summary>
        public decimal BillwiseSchemeApplicableValue
        {
            get { return billwiseSchemeApplicableValue; }
            set
            {
                billwiseSchemeApplicableValue = value;
                FirePropertyChanged("BillwiseSchemeApplicableValue");
            }
        }
        /// <summary>
        /// Assigning null is replaced with a new MstType by the handler, and every assignment
        /// re-runs rounding.
        /// </summary>
        public MstType RoundoffType
        {
            get { return roundoffType; }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }
        /// <summary>
        /// Setting this refreshes tax rates on every item row that has a product, and pushes the
        /// flag into the exchange rows.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        public int CreditBill
        {
            get { return creditBill; }
            set
            {
                creditBill = value;
                FirePropertyChanged("CreditBill");
            }
        }
        public int AmountReturn
        {
            get { return amountReturn; }
            set
            {
                amountReturn = value;
                FirePropertyChanged("AmountReturn");
            }
        }
        /// <summary>
        /// Selects where the payable remainder goes: when true the handlers put it on Card,
        /// otherwise on Cash. Setting it starts no recalculation of its own.
        /// </summary>
        public bool CardChecked
        {
            get { return cardChecked; }
            set
            {
                cardChecked = value;
                FirePropertyChanged("CardChecked");
            }
        }
        public decimal RedimLoyalityPoints
        {
            get { return redimLoyalityPoints; }
            set
            {
                redimLoyalityPoints = value;
                FirePropertyChanged("RedimLoyalityPoints");
            }
        }
        public decimal AvailableLoyalityPoints
        {
            get { return availbleLoyalityPoints; }
            set
            {
                availbleLoyalityPoints = value;
                FirePropertyChanged("AvailableLoyalityPoints");
            }
        }
        public decimal RedimValue
        {
            get { return redimValue; }
            set
            {
                redimValue = value;
                FirePropertyChanged("RedimValue");
            }
        }
        public decimal ExchangeAmount
        {
            get { return exchangeAmount; }
            set
            {
                exchangeAmount = value;
                FirePropertyChanged("ExchangeAmount");
            }
        }
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public string CreditVoucherNo
        {
            get { return creditVoucherNo; }
            set
            {
                creditVoucherNo = value;
                FirePropertyChanged("CreditVoucherNo");
            }
        }
        public decimal CreditVoucherAmount
        {
            get { return creditVoucherAmount; }
            set
            {
                creditVoucherAmount = value;
                FirePropertyChanged("CreditVoucherAmount");
            }
        }
        /// <summary>
        /// Setting this recomputes Refund and BalanceTotal against the amount due after offsets and
        /// Card.
        /// </summary>
        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }
        /// <summary>
        /// Setting this recomputes Cash, Refund and BalanceTotal. How it does so depends on
        /// CardChecked.
        /// </summary>
        public decimal Card
        {
            get { return card; }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }
        /// <summary>
        /// Charges add to, and Deductions subtract from, the total that is rounded into BillValue.
        /// </summary>
        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }
        public decimal Deductions
        {
            get { return deductions; }
            set
            {
                deductions = value;
                FirePropertyChanged("Deductions");
            }
        }
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }
        public decimal GMD
        {
            get { return gMD; }
            set
            {
                gMD = value;
                FirePropertyChanged("GMD");
            }
        }
        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }
        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }
        /// <summary>
        /// Main entry point for recalculation: setting Net re-picks the scheme rate, recomputes
        /// BillDisc, spreads it over rows and re-rounds BillValue.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }
        /// <summary>
        /// Difference between the rounded BillValue and the unrounded total. It is positive when
        /// the total was rounded up.
        /// </summary>
        public decimal Roundoff
        {
            get { return roundoff; }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }
        /// <summary>
        /// Setting this re-runs rounding, but the stored value itself is not an input to that
        /// calculation.
        /// </summary>
        public decimal AfterRoundoff
        {
            get { return afterRoundoff; }
            set
            {
                afterRoundoff = value;
                FirePropertyChanged("AfterRoundoff");
            }
        }
        /// <summary>
        /// Like AfterRoundoff, setting this only triggers rounding. The amount subtracted before
        /// rounding is BillDisc, not this value.
        /// </summary>
        public decimal BillDiscount
        {
            get { return billDiscount; }
            set
            {
                billDiscount = value;
                FirePropertyChanged("BillDiscount");
            }
        }
        /// <summary>
        /// Setting this spreads the payable amount over Cash and Card, refreshes TotalValue and
        /// recomputes the loyalty points earned.
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }
        public decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }
        public string LastVno
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVno");
            }
        }
        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }
        #endregion
        #region EVENTS
        /// <summary>
        /// Raises the event first, then runs only the first branch whose name matches. Branches
        /// call other setters, which re-enter this method, so a single assignment can ripple
        /// through several properties before it returns. Nothing here compares old and new values,
        /// so assigning an unchanged value still recalculates.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Both names only re-run rounding, which sets BillValue and thereby the tender
                    // split.
                    if (propertyName.Equals("AfterRoundoff") || propertyName.Equals("BillDiscount"))
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("Cash"))
                    {
                        // The amount due after offsets is BillValue − exchange − voucher −
                        // redemption. Example: bill 1000, voucher 200, Card 300 give 800 due. Cash
                        // 600 is at least 800 − 300, so Refund = 600 + 200 + 300 − 1000 = 100.
                        // Cash 400 falls short, so Refund is 0 and BalanceTotal = 1000 − 900 =
                        // 100.
                        if ((BillValue - exchangeAmount - creditVoucherAmount - redimValue) >= Decimal.Zero)
                        {
                            // Cash covers what Card leaves unpaid, so any excess over the bill
                            // becomes Refund and nothing stays outstanding.
                            if (Cash >= (BillValue - exchangeAmount - creditVoucherAmount - redimValue) - Card)
                            {
                                Refund = (Cash + creditVoucherAmount + exchangeAmount + redimValue + Card) - BillValue;
                                BalanceTotal = Decimal.Zero;

                            }
                            else if ((Cash + creditVoucherAmount + exchangeAmount + redimValue + Card) < BillValue)
                            {
                                // Underpaid: no change is due, and the shortfall is shown in
                                // BalanceTotal.
                                Refund = Decimal.Zero;
                                BalanceTotal = BillValue - (Cash + creditVoucherAmount + exchangeAmount + redimValue + Card);
                            }
                        }
                        else
                        {
                            // The offsets alone exceed the bill, so any cash tendered is handed
                            // back in full.
                            Refund = Cash;
                            BalanceTotal = Decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("ReturnAmount"))
                    {
                        // A return up to the bill leaves TotalBalance = bill − return; for
                        // example, 1000 and 250 give 750. A larger return is reset to zero. That
                        // reset re-enters this branch and briefly sets TotalBalance to BillValue,
                        // and then the outer call sets it to zero.
                        if (returnAmount <= BillValue)
                        {
                            TotalBalance = billValue - returnAmount;
                        }
                        else
                        {
                            ReturnAmount = Decimal.Zero;
                            TotalBalance = Decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("AmountReturn"))
                    {
                        // Flag 1 returns the whole bill, and the ReturnAmount branch then makes
                        // TotalBalance zero. Any other value clears the return and the balance.
                        if (AmountReturn == 1)
                        {
                            ReturnAmount = BillValue;
                        }
                        else
                        {
                            ReturnAmount = Decimal.Zero;
                            TotalBalance = Decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("Card"))
                    {
                        // Without CardChecked, Card is entered first and Cash absorbs the rest.
                        // Example: bill 1000, no offsets, Card 300 gives Cash 700. That assignment
                        // re-runs the Cash branch, which finds 700 ≥ 1000 − 300 and sets Refund
                        // and BalanceTotal to zero.
                        if (!CardChecked)
                        {
                            if (BillValue - exchangeAmount - creditVoucherAmount - redimValue >= Decimal.Zero)
                            {
                                if (Card >= BillValue - exchangeAmount - creditVoucherAmount - redimValue)
                                {
                                    // Card alone covers the amount due, so Cash is cleared and the
                                    // overpayment on Card becomes Refund.
                                    Cash = Decimal.Zero;
                                    Refund = (Card + creditVoucherAmount + exchangeAmount + redimValue) - BillValue;
                                    BalanceTotal = Decimal.Zero;
                                }
                                else if ((Card + creditVoucherAmount + exchangeAmount + redimValue) < BillValue)
                                {
                                    // Cash takes exactly the remainder, so the bill balances with
                                    // nothing refunded or outstanding.
                                    Cash = (BillValue - Card - creditVoucherAmount - exchangeAmount - redimValue);
                                    Refund = Decimal.Zero;
                                    BalanceTotal = Decimal.Zero;
                                }

                            }
                            else
                            {
                                // The offsets already exceed the bill, so the card amount is
                                // reported as Refund.
                                Cash = Decimal.Zero;
                                Refund = Card;
                                BalanceTotal = Decimal.Zero;
                            }
                        }
                        else
                        {
                            // With CardChecked, Cash is cleared first, so Card is the only tender.
                            // Any shortfall stays in BalanceTotal instead of moving to Cash.
                            Cash = Decimal.Zero;
                            if ((BillValue - exchangeAmount - creditVoucherAmount - redimValue) >= Decimal.Zero)
                            {
                                if (Card >= BillValue - exchangeAmount - creditVoucherAmount - redimValue)
                                {
                                    Refund = (Card + creditVoucherAmount + exchangeAmount + redimValue) - BillValue;
                                    BalanceTotal = Decimal.Zero;

                                }
                                else if ((Card + creditVoucherAmount + exchangeAmount + redimValue) < BillValue)
                                {
                                    Refund = Decimal.Zero;
                                    BalanceTotal = BillValue - (Card + creditVoucherAmount + exchangeAmount + redimValue);
                                }
                            }
                            else
                            {
                                Refund = Card;
                                BalanceTotal = Decimal.Zero;
                            }
                        }

                    }
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // The scheme lookup runs only when at least one of them is positive.
                        // Setting both back to zero only recomputes BillValue.
                        if (charges > Decimal.Zero || deductions > Decimal.Zero)
                        {
                            // When schemes are enabled this sets BillDiscRate, whose own branch
                            // recomputes BillDisc, the row shares and rounding. The rounding call
                            // that follows then runs again on the updated figures.
                            CalculateBillWiseDiscRateBasedonApplicableValue();
                            RoundoffCalculationUsingRoundoffType();
                        }
                        else
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Only rows that have a product with a positive Id get their tax rates
                        // recomputed under the new inclusive setting.
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count() > 0)
                        {
                            foreach (RetailSalesInvoicesBodyData dt in _viewModel._bodyDataSource)
                            {
                                if (dt.Product != null && dt.Product.BaseData.Id > 0)
                                {
                                    dt.SetTaxRates();
                                }
                            }
                        }
                        // The flag is stored on exchange rows as 0 or 1, and the exchange summary
                        // is rebuilt afterwards so its totals reflect the change.
                        if (_viewModel._exchangebodyDataSource != null && _viewModel._exchangebodyDataSource.Count() > 0)
                        {
                            foreach (RetailExchangeData exchangeData in _viewModel._exchangebodyDataSource)
                            {
                                exchangeData.Inclusive = System.Convert.ToInt32(inclusive);
                            }
                            _viewModel.UpdateExchangeSummaryData();
                        }
                    }
                    else if (propertyName == "Net")
                    {
                        // Order matters: the scheme rate is chosen first, then BillDisc is derived
                        // from it, then spread over rows, then rounded. Example: Net 2000 and rate
                        // 5 give BillDisc 100. The BillDisc branch then back-computes the same
                        // rate of 5.
                        CalculateBillWiseDiscRateBasedonApplicableValue();
                        BillDisc = (Net * BillDiscRate) / 100;
                        ApplyBillDiscAfterNetRowWise();
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "RedimValue" || propertyName == "ExchangeAmount" || propertyName == "CreditVoucherAmount")
                    {
                        // On the gift voucher menu the offsets drive only the return amount and
                        // balance, not the Cash and Card split.
                        if (_viewModel != null && _viewModel._menuItemId == Convert.ToInt32(MenuItemId.RetailGiftVoucher))
                        {
                            if (AmountReturn == 1)
                            {
                                ReturnAmount = BillValue;
                            }
                            else
                            {
                                ReturnAmount = Decimal.Zero;
                                TotalBalance = Decimal.Zero;
                            }
                        }
                        else
                        {
                            // Payable after offsets: for example, bill 1000, voucher 200, exchange
                            // 100 and redemption 50 leave 650.
                            TotalValue = billValue - creditVoucherAmount - redimValue - exchangeAmount;
                            if (creditVoucherAmount <= Decimal.Zero && exchangeAmount <= Decimal.Zero && redimValue <= Decimal.Zero)
                            {
                                // With no offsetting tender, the whole bill is put on cash, or on
                                // card when CardChecked is set.
                                if (!CardChecked)
                                {
                                    Card = decimal.Zero;
                                    Cash = BillValue;
                                }
                                else
                                    Card = BillValue;
                            }
                            else
                            {
                                // The remainder after offsets is payable, so it is put on Cash or
                                // Card; when the offsets cover the bill, both tenders are cleared.
                                if (BillValue - creditVoucherAmount - redimValue - exchangeAmount > Decimal.Zero)
                                {
                                    if (!CardChecked)
                                    {
                                        Card = decimal.Zero;
                                        Cash = BillValue - creditVoucherAmount - redimValue - exchangeAmount - Card;
                                    }
                                    else
                                        Card = BillValue - creditVoucherAmount - redimValue - exchangeAmount;
                                }
                                else
                                {
                                    Cash = Decimal.Zero;
                                    Card = Decimal.Zero;

                                }
                            }
                        }
                    }
                    else if (propertyName == "CreditBill")
                    {
                        // A credit bill takes no tender now, so both amounts are cleared.
                        // Otherwise the payable remainder is placed again in the same way as in
                        // the BillValue branch.
                        if (CreditBill == 1)
                        {
                            Card = decimal.Zero;
                            Cash = Decimal.Zero;

                        }
                        else
                        {
                            if (BillValue - creditVoucherAmount - redimValue - exchangeAmount > Decimal.Zero)
                            {
                                if (!CardChecked)
                                {
                                    Card = decimal.Zero;
                                    Cash = BillValue - creditVoucherAmount - redimValue - exchangeAmount;
                                }
                                else
                                    Card = BillValue - creditVoucherAmount - redimValue - exchangeAmount;
                            }
                            else
                            {
                                Cash = Decimal.Zero;
                                Card = Decimal.Zero;
                            }
                        }
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // A null assignment is replaced here. That nested assignment already runs
                        // rounding once, and the check below runs it a second time.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new MstType();
                        }
                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName == "BillValue")
                    {
                        // Recomputes the payable total after offsets and puts all of it on one
                        // tender. Setting Cash or Card then re-runs their branches to settle
                        // Refund and BalanceTotal.
                        TotalValue = billValue - creditVoucherAmount - redimValue - exchangeAmount;
                        if (BillValue - creditVoucherAmount - redimValue - exchangeAmount > Decimal.Zero)
                        {
                            if (!CardChecked)
                            {
                                Card = decimal.Zero;
                                Cash = BillValue - creditVoucherAmount - redimValue - exchangeAmount;
                            }
                            else
                                Card = BillValue - creditVoucherAmount - redimValue - exchangeAmount;
                        }
                        else
                        {
                            Cash = Decimal.Zero;
                            Card = Decimal.Zero;
                        }

                        // Earned points = bill × Points / AmountValue; for example, 1000 × 1 / 100
                        // gives 10. A card number is required, and the positive AmountValue check
                        // avoids division by zero. Setting LoyalityPoints refreshes the points
                        // total.
                        if (global::TalleTor.Constants.LoginUserOptions.EnableLoyalityPoints)
                        {
                            if (!string.IsNullOrEmpty(_viewModel._headerData.CardNo) && _viewModel._loyalityPointsDefData.AmountValue > Decimal.Zero)
                                LoyalityPoints = (billValue * _viewModel._loyalityPointsDefData.Points) / _viewModel._loyalityPointsDefData.AmountValue;
                            else
                                LoyalityPoints = Decimal.Zero;
                        }

                    }
                    else if (propertyName == "BillDiscRate" && !hitDisc)
                    {
                        // The guard stops the BillDisc notification raised below from recomputing
                        // the rate back from the discount.
                        hitDisc = true;
                        BillDisc = (Net * BillDiscRate) / 100;
                        ApplyBillDiscAfterNetRowWise();
                        RoundoffCalculationUsingRoundoffType();
                        hitDisc = false;
                    }
                    else if (propertyName == "BillDisc" && !hitDisc)
                    {
                        // Spreads the discount entered by hand over the rows, then derives the
                        // rate. For example, BillDisc 150 on Net 2000 gives 7.5. When Net is not
                        // positive the rate is left unchanged.
                        hitDisc = true;
                        ApplyBillDiscAfterNetRowWise();
                        if (Net > Decimal.Zero)
                            BillDiscRate = (Convert.ToDecimal(100) * billDisc) / Net;
                        RoundoffCalculationUsingRoundoffType();
                        hitDisc = false;
                    }
                    else if (propertyName.Equals("AvailableLoyalityPoints") || propertyName.Equals("RedimLoyalityPoints") || propertyName.Equals("LoyalityPoints"))
                    {
                        // For example, 200 available − 50 redeemed + 10 earned gives 160.
                        TotalLoyalityPoints = availbleLoyalityPoints - redimLoyalityPoints + loyalityPoints;
                    }
                }
            }
        }
        /// <summary>
        /// Runs only on the product sales menu. Each row gets BillDisc in proportion to its share
        /// of Net: a row netting 500 out of 2000 with BillDisc 100 gets 25. Rows are left untouched
        /// when Net is not positive.
        /// </summary>
        public void ApplyBillDiscAfterNetRowWise()
        {
            if (_viewModel._menuItemId == Convert.ToInt32(MenuItemId.RetailProductSales))
            {
                foreach (var item in _viewModel._bodyDataSource)
                {
                    if (Net > Decimal.Zero)
                    {
                        decimal itemnetvalueInPercentage = item.Net / Net;
                        item.BillDiscAfterNet = itemnetvalueInPercentage*BillDisc;
                    }
                }
            }
        }
        /// <summary>
        /// The total to round is Net + Charges − Deductions − BillDisc. Examples: 1234.50 to
        /// nearest gives 1235 with Roundoff 0.50; next rupee turns 1234.10 into 1235 (0.90); lowest
        /// turns 1234.90 into 1234 (−0.90). Setting BillValue then re-splits the tender.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            decimal nettotalValue = Net + Charges - Deductions - BillDisc;
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Midpoints such as .50 round away from zero, not to the even rupee.
                BillValue = Decimal.Round(nettotalValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - (nettotalValue);
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                BillValue = Math.Ceiling(nettotalValue);
                Roundoff = BillValue - (nettotalValue);
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                BillValue = Math.Floor(nettotalValue);
                Roundoff = BillValue - (nettotalValue);
            }
            else if(RoundoffType.Name=="None")
            {
                BillValue = nettotalValue;
                Roundoff = 0;
            }
            else
            {
                BillValue = Decimal.Round(nettotalValue, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - (nettotalValue);
            }
        }
        /// <summary>
        /// When schemes are enabled, the tier values are sorted from highest to lowest and the
        /// first one not above Net is chosen. For example, with tiers 5000, 2000 and 1000 and Net
        /// 2500, the 2000 tier's DiscRate is used. When schemes are disabled, BillDisc is instead
        /// recomputed from the current rate.
        /// </summary>
        public void CalculateBillWiseDiscRateBasedonApplicableValue()
        {
            Decimal netValue = Net;
            if (global::TalleTor.Constants.LoginUserOptions.EnableSchemes)
            {
                if (_viewModel.ResultBillwiseApplicableSchemeList.Count > 0)
                {
                    // Each scheme element carries ApplicableValue and DiscRate attributes, which
                    // are parsed as decimals.
                    List<Decimal> applicableValuesList = _viewModel.ResultBillwiseApplicableSchemeList.OrderByDescending(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value)).Select(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value)).ToList();
                    if (applicableValuesList != null && applicableValuesList.Count() > 0)
                    {
                        bool isFound = false;

                        for (int i = 0; i < applicableValuesList.Count(); i++)
                        {
                            if (netValue >= Convert.ToDecimal(applicableValuesList[i]))
                            {
                                // When several schemes share the matched threshold, the first one
                                // in list order supplies the values.
                                List<Decimal> temp = _viewModel.ResultBillwiseApplicableSchemeList.Where(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value).Equals(Convert.ToDecimal(applicableValuesList[i]))).Select(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value)).ToList();
                                BillwiseSchemeApplicableValue = temp[0];
                                List<Decimal> temp1 = _viewModel.ResultBillwiseApplicableSchemeList.Where(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value).Equals(Convert.ToDecimal(applicableValuesList[i]))).Select(x => Convert.ToDecimal(x.Attribute("DiscRate").Value)).ToList();
                                BillDiscRate = temp1[0];
                                isFound = true;
                                break;
                            }
                        }
                        // No tier is at or below Net, so both the threshold and the rate fall back
                        // to zero. Setting the rate then clears BillDisc through its own branch.
                        if (!isFound)
                        {
                            BillwiseSchemeApplicableValue = decimal.Zero;
                            BillDiscRate = Decimal.Zero;
                        }
                    }
                }
            }
            else
            {
                // With schemes off the rate stays as entered, and only the discount amount follows
                // the current Net.
                BillDisc = (Net * BillDiscRate) / 100;
            }
        }
        #endregion
    }
}
