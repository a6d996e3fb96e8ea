/*
 * Holds the payment summary of a bill: tax, discount and service-charge totals, the bill value,
 * and the cash, card, cheque and redeemed-loyalty amounts with the refund and balance derived from
 * them. Every setter stores its field and calls FirePropertyChanged, which raises PropertyChanged
 * and then recomputes dependent properties through their setters, so one assignment can cascade
 * through several nested notifications. Which formulas run depends on
 * LoginUserOptions.EnableMultiCurrencyPayments. With it on, Cash, Card and Cheque are reconciled
 * against the bill less cheque and redeemed value, and the results fill TotalValue, Refund and
 * Balance. With it off, only Refund is derived, and setting Card may first refill Cash from the
 * view model's rows.
 */
using System;
using System.ComponentModel;
using System.Linq;
using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// A set with an unchanged value still notifies and still runs the recalculation, so
    /// re-assigning a payment amount can refresh Refund without any other change.
    /// </summary>
    public class KOTBillCollectionSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// FirePropertyChanged returns at once while this has no subscribers, so no derived value
        /// (TotalST, TotalValue, Refund, Balance, Cash) is recomputed until a listener is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Read when Card is set while multi-currency payments are off; a null view model at that
        /// point throws NullReferenceException, and so does a null _headerData once the body has
        /// rows.
        /// </summary>
        private KOTViewModel _viewModel;


        /// <summary>
        /// All amounts start at zero, so the payment formulas below work on zeros until the caller
        /// sets BillValue and the payments.
        /// </summary>
        private decimal cash = 0;
        private decimal card = 0;
        private decimal balance = 0;
        private decimal refund = 0;
        private string instrumentNo = string.Empty;
        private string instrumentDetails = string.Empty;
        /// <summary>
        /// Room and IncomeAccount start as new empty instances; their setters here accept null and
        /// keep it.
        /// </summary>
        private PrivoLia.CommonMstData room = new PrivoLia.CommonMstData();
        private PrivoLia.PartyMstData incomeAccount = new PrivoLia.PartyMstData();
        private int assignBillToRoom = 0;
        private decimal qty = 0;
        private decimal gross=0;
        private decimal disc = 0;
        private decimal st = 0;
        private decimal edCess = 0;
        private decimal shEdCess = 0;
        private decimal cess = 0;
        private decimal totalST = 0;
        private decimal vat = 0;
        private decimal net = 0;
        private decimal serviceCharges = 0;
        private decimal totalTaxes = 0;
        private decimal billValue = 0;
        private decimal roundoff = 0;
        private decimal availbleLoyalityPoints = 0;
        private decimal redimLoyalityPoints = 0;
        private decimal redimValue = 0;
        private decimal rowWiseServiceCharges = 0;
        private decimal nlcAmount = 0;
        private decimal addlDisc = 0;
        private decimal totalDisc = 0;
        private decimal cheque = 0;
        private decimal totalValue = 0;
        private decimal cashInCC = 0;
        private decimal cardInCC = 0;
        private decimal assVal = 0;

        
        /// <summary>
        /// Only stores the view model; no totals are read or computed here.
        /// </summary>
        public KOTBillCollectionSummaryData(KOTViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }
        public decimal CardInCC
        {
            get
            {
                return cardInCC;
            }
            set
            {
                cardInCC = value;
                FirePropertyChanged("CardInCC");
            }
        }
        public decimal CashInCC
        {
            get
            {
                return cashInCC;
            }
            set
            {
                cashInCC = value;
                FirePropertyChanged("CashInCC");
            }
        }
        /// <summary>
        /// Set only in the multi-currency path, to the bill less cheque and redeemed value, or to
        /// zero when those two already cover the bill.
        /// </summary>
        public decimal TotalValue
        {
            get
            {
                return totalValue;
            }
            set
            {
                totalValue = value;
                FirePropertyChanged("TotalValue");
            }
        }
        /// <summary>
        /// Setting Cheque recomputes Refund and Balance only when multi-currency payments are on
        /// and the cheque is above zero; otherwise it only notifies.
        /// </summary>
        public decimal Cheque
        {
            get
            {
                return cheque;
            }
            set
            {
                cheque = value;
                FirePropertyChanged("Cheque");
            }
        }
        public decimal TotalDisc
        {
            get
            {
                return totalDisc;
            }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc");
            }
        }
        public decimal AddlDisc
        {
            get
            {
                return addlDisc;
            }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }
        public decimal NLCAmount
        {
            get 
            { 
                return nlcAmount; 
            }
            set 
            { 
                nlcAmount = value;
                FirePropertyChanged("NLCAmount");
            }
        }
        public decimal RowWiseServiceCharges
        {
            get
            {
                return rowWiseServiceCharges;
            }
            set
            {
                rowWiseServiceCharges = value;
                FirePropertyChanged("RowWiseServiceCharges");
            }
        }
        /// <summary>
        /// With multi-currency payments off, setting RedimValue recomputes Refund from Cash and
        /// Card; with them on, it only notifies and is read by the Cash, Card and Cheque formulas.
        /// </summary>
        public decimal RedimValue
        {
            get
            {
                return redimValue;
            }
            set
            {
                redimValue = value;
                FirePropertyChanged("RedimValue");
            }
        }
        public decimal AvailableLoyalityPoints
        {
            get
            {
                return availbleLoyalityPoints;
            }
            set
            {
                availbleLoyalityPoints = value;
                FirePropertyChanged("AvailableLoyalityPoints");
            }
        }
        public decimal RedimLoyalityPoints
        {
            get
            {
                return redimLoyalityPoints;
            }
            set
            {
                redimLoyalityPoints = value;
                FirePropertyChanged("RedimLoyalityPoints");
            }
        }
        public decimal Roundoff
        {
            get
            {
                return roundoff;
            }
            set
            {
                roundoff = value;
                FirePropertyChanged("Roundoff");
            }
        }
        /// <summary>
        /// Setting BillValue triggers no recalculation; Refund, Balance and TotalValue follow it
        /// only on the next Cash, Card or Cheque set, or RedimValue set with multi-currency
        /// payments off.
        /// </summary>
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }
        public decimal TotalTaxes
        {
            get
            {
                return totalTaxes;
            }
            set
            {
                totalTaxes = value;
                FirePropertyChanged("TotalTaxes");
            }
        }
        public decimal ServiceCharges
        {
            get
            {
                return serviceCharges;
            }
            set
            {
                serviceCharges = value;
                FirePropertyChanged("ServiceCharges");
            }
        }
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }
        /// <summary>
        /// ST, EdCess and SHEdCess each set TotalST to their sum after notifying; Cess is not
        /// included. Example: ST 18, EdCess 0.36, SHEdCess 0.18 gives TotalST 18.54.
        /// </summary>
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }
        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }
        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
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
                FirePropertyChanged("Cess");
            }
        }
        /// <summary>
        /// Overwritten whenever ST, EdCess or SHEdCess is set, so a value assigned directly lasts
        /// only until the next such set.
        /// </summary>
        public decimal TotalST
        {
            get
            {
                return totalST;
            }
            set
            {
                totalST = value;
                FirePropertyChanged("TotalST");
            }
        }
        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        public int AssignBillToRoom
        {
            get { return assignBillToRoom; }
            set
            {
                assignBillToRoom = value;
                FirePropertyChanged("AssignBillToRoom");
            }
        }

        public PrivoLia.PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }

        public PrivoLia.CommonMstData Room
        {
            get { return room; }
            set
            {
                room = value;
                FirePropertyChanged("Room");
            }
        }
        /// <summary>
        /// Written only by the multi-currency formulas; with that option off it keeps whatever the
        /// caller last set.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        /// <summary>
        /// Cash is also written by the Card and Cheque recalculations, which re-enters
        /// FirePropertyChanged with "Cash" before the outer call continues.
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
        /// With multi-currency payments off, Refund is floored at zero rather than going negative.
        /// </summary>
        public decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                FirePropertyChanged("Refund");
            }
        }
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set
            {
                instrumentNo = value;
                FirePropertyChanged("InstrumentNo");
            }
        }
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set
            {
                instrumentDetails = value;
                FirePropertyChanged("InstrumentDetails");
            }
        }
        /// <summary>
        /// Listeners get the changed property before any derived one, and a null or empty name
        /// raises nothing. Derived setters called below re-enter this method, so their own rules
        /// run before control returns here.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess") || propertyName.Equals("ST"))
                    {
                        TotalST = st + edCess + shEdCess;
                    }

                    // The option is read on each notification, so the formulas used follow its
                    // value at the moment of the set, not at construction.
                    if(LoginUserOptions.EnableMultiCurrencyPayments)
                    {
                        if (propertyName.Equals("Cash"))
                        {
                            // Negative cash recalculates nothing, and Refund and Balance
                            // keep their earlier values.
                            if (LoginUserOptions.EnableMultiCurrencyPayments && cash >= 0)
                            {
                                // This is the amount still due after cheque and redeemed value.
                                // When it is negative, those two alone exceed the bill and the
                                // whole cash amount is returned.
                                if (BillValue - cheque - RedimValue >= 0)
                                {
                                    TotalValue = BillValue - cheque - RedimValue;

                                    // Cash covering what card leaves of that amount is the same as
                                    // total payments reaching the bill. Example: bill 500, cheque
                                    // 100, redeemed 0, card 150 leaves 250; cash 300 gives Refund
                                    // 300+100+0+150-500 = 50, Balance 0.
                                    if (cash >= (billValue - cheque - RedimValue - card))
                                    {
                                        Refund = (cash + Cheque + redimValue + card) - billValue;
                                        Balance = 0;
                                    }
                                    else if ((cash + cheque + redimValue + card) < billValue)
                                    {
                                        // Reached when payments fall short; cash 200 in the same
                                        // example gives total 450, Refund 0 and Balance 50.
                                        Refund = 0;
                                        Balance = billValue - (cash + cheque + redimValue + card);
                                    }
                                }
                                else
                                {
                                    // Example: bill 500 with cheque 600 leaves -100, so cash 80
                                    // gives Refund 80, Balance 0 and TotalValue 0.
                                    Refund = cash;
                                    Balance = 0;
                                    TotalValue = 0;
                                }
                            }
                        }
                        if (propertyName.Equals("Card"))
                        {
                            // Card of zero or less skips this block, leaving Refund, Balance and
                            // TotalValue as they were.
                            if (LoginUserOptions.EnableMultiCurrencyPayments && card > 0)
                            {
                                if (billValue - Cheque - redimValue >= 0)
                                {
                                    TotalValue = billValue - cheque - redimValue;
                                    // Card alone meeting the amount due means total payments cover
                                    // the bill, and cash is added to the refund. Example: bill
                                    // 500, cheque 0, redeemed 0, card 600, cash 50 gives Refund
                                    // 150.
                                    if (card >= (billValue - cheque - redimValue))
                                    {
                                        Refund = (card + cheque + redimValue + cash) - billValue;
                                        Balance = 0;
                                    }
                                    else if ((card + cheque + redimValue) < billValue)
                                    {
                                        Refund = 0;
                                        // Cash is counted here too, so the sign decides. Bill 500
                                        // with card 150 and cash 400 gives -50 and Refund 50; cash
                                        // 300 gives 50 and Balance 50; cash 350 gives zero for
                                        // both.
                                        decimal value = billValue - (cash + cheque + redimValue + card);
                                        if (value > 0)
                                        {
                                            Balance = value;
                                            Refund = 0;
                                        }
                                        else if (value < 0)
                                        {
                                            Refund = -(value);
                                            Balance = 0;
                                            
                                        }
                                        else if (value == 0)
                                        {
                                            Refund = 0;
                                            Balance = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    // Clearing Cash re-enters with "Cash", which recalculates
                                    // from zero cash. Refund is then set to the
                                    // full card amount.
                                    Cash = 0;
                                    Refund = card;
                                    Balance = 0;
                                    TotalValue = 0;
                                }

                            }
                            else
                            {
                                if (Card > 0)
                                {
                                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count() > 0 && _viewModel._headerData.IsCreditBill == 0)
                                    {
                                        int CardItemCount = _viewModel._bodyDataSource.Where(x => x.ByCard.Equals(1)).ToList().Count();
                                        if (CardItemCount > 0)
                                        {
                                            Cash = BillValue - card;
                                            if (Cash < 0) Cash = 0;
                                        }
                                    }
                                }
                            }

                        }
                        else if (propertyName == "Cheque")
                        {
                             // Only a positive cheque recalculates. The amount due must be
                             // strictly positive here, so a cheque that exactly meets the bill
                             // goes to the clearing branch.
                             if (LoginUserOptions.EnableMultiCurrencyPayments && cheque > 0)
                             {
                                 if (billValue - cheque - redimValue > 0)
	                            {
		                             TotalValue = billValue - cheque - redimValue;
                                     // Example: bill 500, cheque 200, redeemed 0, cash 100, card 0
                                     // gives 200, so Balance 200 and Refund 0; cash 400 instead
                                     // gives -100 and Refund 100.
                                     decimal value = billValue - (cash + cheque + redimValue + card);
                                     if (value>0)
                                     {
                                         Balance = value;
                                         Refund = 0;
                                     }
                                     else if (value <0)
                                     {
                                         Refund = -(value);
                                         Balance = 0;
                                     }
                                     else if (value == 0)
                                     {
                                         Refund=0;
                                         Balance=0;
                                     }		
	                            }
	                            else
	                            {
		                            // Cheque plus redeemed value meet the bill, so Card is cleared
		                            // first, then Cash. Clearing Cash recalculates Refund and
		                            // Balance from the remaining payments.
		                            Card = 0;
                                    Cash = 0;
                                    TotalValue = 0;
                                    
                                }
                            }
                        }

                    }
                    else
                    {
                        // Cheque is not among the triggers here, so with multi-currency payments
                        // off it changes nothing.
                        if (propertyName.Equals("Cash") || propertyName.Equals("Card") || propertyName.Equals("RedimValue"))
                        {
                            if (propertyName.Equals("Card"))
                            {
                                // When the bill is not a credit bill and any body row has ByCard
                                // equal to 1, Cash becomes the bill less card, floored at zero.
                                // Example: bill 500 and card 200 set Cash 300; card 700 sets Cash
                                // -200, then 0, notifying twice.
                                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count() > 0 && _viewModel._headerData.IsCreditBill == 0)
                                {
                                    int CardItemCount = _viewModel._bodyDataSource.Where(x => x.ByCard.Equals(1)).ToList().Count();
                                    if (CardItemCount > 0)
                                    {
                                        Cash = BillValue - card;
                                        if (Cash < 0) Cash = 0;
                                    }
                                }
                            }

                            // Refund is cash plus card, less the bill, plus redeemed value,
                            // floored at zero. Example: bill 500, cash 300, card 250, redeemed 0
                            // gives 50; cash 200 gives 0. A Cash set above has already run this
                            // through the nested call, so it is computed again with the same
                            // values.
                            decimal couponValue = cash + card;
                            if (couponValue - BillValue + RedimValue > 0)
                            {
                                Refund = couponValue - billValue + RedimValue;
                            }
                            else
                            {
                                Refund = 0;
                            }
                        }
                    }   
                }
            }
        }
    }
}
