/*
 * Holds the bill summary and payment collection for a KOT screen: discount rates, tax parts,
 * service charges, roundoff, bill value and how it is paid in cash, card and redeemed value. Every
 * setter goes through the private FirePropertyChanged. That method raises PropertyChanged and
 * then, depending on the property name, recomputes dependent values or pushes rates into the view
 * model's body, summary and split row collections. Assignments cascade: Net, ServiceCharges,
 * TotalTaxes or RoundoffType recompute BillValue and Roundoff, a new BillValue splits into Cash or
 * Card, and Cash, Card or RedimValue recompute Refund. Most branches read the KOTViewModel given
 * to the constructor, so that view model must be supplied.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class KOTBillCollectionData : INotifyPropertyChanged
    {
        #region Declarations
        private string paymentMode = string.Empty;
        private decimal totalAmount = 0;
        private decimal cash = 0;
        private decimal card = 0;
        private decimal refund = 0;
        private string instrumentNo = string.Empty;
        private string instrumentDetails = string.Empty;
        /// <summary>
        /// Room and IncomeAccount start as empty objects. The handler also swaps an assigned null
        /// for a new empty object, so readers can expect a non-null value after any assignment.
        /// </summary>
        private CommonMstData room = new CommonMstData();
        private PartyMstData incomeAccount = new PartyMstData();
        private int assignBillToRoom = 0;
        private decimal qty = 0;
        private decimal cf = 0;
        private decimal qtyInBase = 0;
        private decimal kotQty = 0;
        private decimal pendingQty = 0;
        private decimal cancelQty = 0;
        private decimal cancelQtyInBase = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal st = 0;
        private decimal edCess = 0;
        private decimal shEdCess = 0;
        private decimal totalST = 0;
        private decimal vat = 0;
        private decimal net = 0;
        private decimal serviceChargeRate = 0;
        private decimal serviceCharges = 0;
        private decimal totalTaxes = 0;
        private decimal billValue = 0;
        private decimal roundoff = 0;
        private decimal defaultServiceChargeRate = 0;
        /// <summary>
        /// RoundoffCalculationUsingRoundoffType reads RoundoffType.Name directly. This initial
        /// object, together with the handler's null replacement, keeps RoundoffType non-null for
        /// that read.
        /// </summary>
        private MstType roundoffType = new MstType();
        private int isRowWiseSC = 0;
        private int isRowWiseSCForConfiguration = 0;
        private decimal rowWiseServiceCharges = 0;
        private decimal discRateForConfiguration = 0;
        private decimal cess = 0;
        private decimal totalDisc = 0;
        private decimal totalQty = 0;
        private decimal totalDiscRate = 0;
        private decimal lqDiscRate = 0;
        private decimal lqDiscRateForConfiguration = 0;
        private decimal nlcAmount = 0;
        /// <summary>
        /// This is the shared view model. The handler reads its row collections, header flags and
        /// currency list, and it writes discount rates back into its _summaryData when validation
        /// fails.
        /// </summary>
        private KOTViewModel _viewModel;
        private decimal addlDiscBase = 0;
        private decimal addlDisc = 0;
        private decimal redimValue = 0;
        private decimal availbleLoyalityPoints = 0;
        private decimal redimLoyalityPoints = 0;
        private decimal addlDiscRate = 0;
        #endregion

        #region Properties
        /// <summary>
        /// Assigning this validates the view model's summary AddlDiscRate and, if that passes and
        /// body rows exist, copies this value onto every row.
        /// </summary>
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }

        /// <summary>
        /// The redeemed value counts toward the tendered total. Assigning it recomputes Refund, and
        /// BillValue changes subtract it before setting Cash or Card.
        /// </summary>
        public decimal RedimValue
        {
            get { return redimValue; }
            set
            {
                redimValue = value;
                FirePropertyChanged("RedimValue");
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

        public decimal RedimLoyalityPoints
        {
            get { return redimLoyalityPoints; }
            set
            {
                redimLoyalityPoints = value;
                FirePropertyChanged("RedimLoyalityPoints");
            }
        }

        public decimal AddlDiscBase
        {
            get { return addlDiscBase; }
            set
            {
                addlDiscBase = value;
                FirePropertyChanged("AddlDiscBase");
            }
        }

        public decimal AddlDisc
        {
            get { return addlDisc; }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        public decimal NLCAmount
        {
            get { return nlcAmount; }
            set
            {
                nlcAmount = value;
                FirePropertyChanged("NLCAmount");
            }
        }

        public decimal LQDiscRateForConfiguration
        {
            get { return lqDiscRateForConfiguration; }
            set
            {
                lqDiscRateForConfiguration = value;
                FirePropertyChanged("LQDiscRateForConfiguration");
            }
        }

        /// <summary>
        /// LQDiscRate is the rate given to liquor rows. Assigning it runs the liquor validation
        /// and, on success, the same row assignment as DiscRate.
        /// </summary>
        public decimal LQDiscRate
        {
            get { return lqDiscRate; }
            set
            {
                lqDiscRate = value;
                FirePropertyChanged("LQDiscRate");
            }
        }

        public decimal TotalDiscRate
        {
            get { return totalDiscRate; }
            set
            {
                totalDiscRate = value;
                FirePropertyChanged("TotalDiscRate");
            }
        }

        public decimal TotalDisc
        {
            get { return totalDisc; }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc");
            }
        }

        public decimal TotalQty
        {
            get { return totalQty; }
            set
            {
                totalQty = value;
                FirePropertyChanged("TotalQty");
            }
        }
        public decimal Cess
        {
            get { return cess; }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }
        public decimal DiscRateForConfiguration
        {
            get { return discRateForConfiguration; }
            set
            {
                discRateForConfiguration = value;
                FirePropertyChanged("DiscRateForConfiguration");
            }
        }
        /// <summary>
        /// Only IsRowWiseSC, not this configuration copy, triggers the service-charge recalculation
        /// in FirePropertyChanged.
        /// </summary>
        public int IsRowWiseSCForConfiguration
        {
            get { return isRowWiseSCForConfiguration; }
            set
            {
                isRowWiseSCForConfiguration = value;
                FirePropertyChanged("IsRowWiseSCForConfiguration");
            }
        }
        public decimal RowWiseServiceCharges
        {
            get { return rowWiseServiceCharges; }
            set
            {
                rowWiseServiceCharges = value;
                FirePropertyChanged("RowWiseServiceCharges");
            }
        }
        /// <summary>
        /// A value of 0 selects bill-level service charges based on Net. Any other value selects
        /// row-wise charges.
        /// </summary>
        public int IsRowWiseSC
        {
            get { return isRowWiseSC; }
            set
            {
                isRowWiseSC = value;
                FirePropertyChanged("IsRowWiseSC");
            }
        }
        /// <summary>
        /// Assigning this recalculates BillValue and Roundoff. A null value is first replaced by a
        /// new MstType.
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
        public decimal DefaultServiceChargeRate
        {
            get { return defaultServiceChargeRate; }
            set
            {
                defaultServiceChargeRate = value;
                FirePropertyChanged("DefaultServiceChargeRate");
            }
        }
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }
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
        /// Assigning the bill value triggers the cash or card split and refreshes every currency's
        /// CurrencyValue, so it is rarely set directly; RoundoffCalculationUsingRoundoffType
        /// normally sets it.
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
        public decimal TotalTaxes
        {
            get { return totalTaxes; }
            set
            {
                totalTaxes = value;
                FirePropertyChanged("TotalTaxes");
            }
        }
        /// <summary>
        /// Changing the rate recomputes service charges on this object and on every row in all
        /// three row collections.
        /// </summary>
        public decimal ServiceChargeRate
        {
            get { return serviceChargeRate; }
            set
            {
                serviceChargeRate = value;
                FirePropertyChanged("ServiceChargeRate");
            }
        }
        /// <summary>
        /// Assigning service charges through this property recomputes BillValue and Roundoff. The
        /// row-wise branch writes the backing field directly and so skips that recalculation.
        /// </summary>
        public decimal ServiceCharges
        {
            get { return serviceCharges; }
            set
            {
                serviceCharges = value;
                FirePropertyChanged("ServiceCharges");
            }
        }
        /// <summary>
        /// Any assignment to Qty resets CF to 1 in the handler, so a different conversion factor
        /// has to be set after Qty, not before.
        /// </summary>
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
        public decimal CF
        {
            get
            {
                return cf;
            }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }
        public decimal KOTQty
        {
            get { return kotQty; }
            set
            {
                kotQty = value;
                FirePropertyChanged("KOTQty");
            }
        }
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }
        public decimal CancelQty
        {
            get { return cancelQty; }
            set
            {
                cancelQty = value;
                FirePropertyChanged("CancelQty");
            }
        }
        public decimal CancelQtyInBase
        {
            get
            {
                return cancelQtyInBase;
            }
            set
            {
                cancelQtyInBase = value;
                FirePropertyChanged("CancelQtyInBase");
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
        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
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
        /// <summary>
        /// Assigning Net recomputes BillValue and Roundoff from Net plus ServiceCharges.
        /// </summary>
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
            get
            {
                return assignBillToRoom;
            }
            set
            {
                assignBillToRoom = value;
                FirePropertyChanged("AssignBillToRoom");
            }
        }
        public PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }
        public CommonMstData Room
        {
            get { return room; }
            set
            {
                room = value;
                FirePropertyChanged("Room");
            }
        }
        public string PaymentMode
        {
            get { return paymentMode; }
            set
            {
                paymentMode = value;
                FirePropertyChanged("PaymentMode");
            }
        }
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }
        /// <summary>
        /// Cash and Card are both inputs to the Refund calculation. Setting Card can also overwrite
        /// Cash with the rest of the bill.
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
        /// Refund is derived: it is overwritten whenever Cash, Card or RedimValue is assigned, so a
        /// value set directly does not survive the next tender change.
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
        #endregion

        #region INotifyChange Interface

        /// <summary>
        /// The empty delegate keeps the event non-null even with no subscribers. Because of this,
        /// the null check in FirePropertyChanged passes and the dependent recalculations still run.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Field initialisers assign backing fields directly, not through setters, so no handler
        /// runs before _viewModel is stored here. Every property assignment after construction
        /// relies on this reference.
        /// </summary>
        public KOTBillCollectionData(KOTViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// The method raises the change event first and then branches on the name. Branches assign
        /// other properties through their setters, so one assignment can re-enter this method
        /// several times; for example, Net leads to BillValue, then Cash or Card, then Refund.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told about the change before dependent values are recomputed.
                    // A handler that reads, say, BillValue while Net is being announced still sees
                    // the old bill value.
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));


                    if (propertyName.Equals("Room"))
                    {
                        if (Room == null)
                        {
                            // Assigning the replacement re-enters this method once with "Room".
                            // That second pass finds a non-null value and stops.
                            Room = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("IncomeAccount"))
                    {
                        if (IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Cash") || propertyName.Equals("Card") || propertyName.Equals("RedimValue"))

                    {
                        if (propertyName.Equals("Card"))
                        {
                            // The card-driven cash adjustment applies only when body rows exist
                            // and the header is not a credit bill.
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count() > 0 && _viewModel._headerData.IsCreditBill == 0)
                            {
                                // This counts body rows whose ByCard flag is 1. Any such row, or
                                // the header's CardChecked flag, lets a card amount set Cash to
                                // the remainder.
                                var kotItemWiseAsCard = _viewModel._bodyDataSource.Where(x => x.ByCard.Equals(1)).ToList().Count();
                                if (kotItemWiseAsCard > 0 || _viewModel._headerData.CardChecked == 1)
                                {
                                    // Cash becomes whatever the card does not cover. Example:
                                    // BillValue 500 and Card 320 give Cash 180. Card 600 would
                                    // give -100, which the next line clamps to 0.
                                    Cash = (BillValue - Card);

                                    if (Cash < 0) Cash = 0;
                                }
                            }
                        }

                        // The tendered total includes the redeemed value. Example: Cash 300, Card
                        // 200, RedimValue 50 against BillValue 500 gives a total of 550 and a
                        // Refund of 50. An exact or short total gives a Refund of 0.
                        decimal total = Cash + Card + RedimValue;

                        if ((total - BillValue) > 0)
                        {
                            Refund = (total - BillValue);
                        }
                        else
                        {
                            Refund = 0;
                        }
                    }
                    else if (propertyName.Equals("Qty"))
                    {
                        this.CF = 1;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        ///IF ROW LEVEL DISCOUNT PERCENTAGE EXIST THEN SUMMARY LEVEL DISCOUNT PERCENTAGE WILL BE ASSIGNED TO ALL ITEM LEVEL DISCOUNT PERCENTAGE
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // Validation may reset the summary rate to 0 and return false. In that
                            // case no row is changed by this assignment.
                            if (IsValidDiscRate())
                            {
                                AssignSummaryDiscRateToBodyLevelDiscRate();
                            }
                        }
                    }
                    else if (propertyName.Equals("AddlDiscRate"))
                    {
                        ///IF ROW LEVEL DISCOUNT PERCENTAGE EXIST THEN SUMMARY LEVEL DISCOUNT PERCENTAGE WILL BE ASSIGNED TO ALL ITEM LEVEL DISCOUNT PERCENTAGE
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            if (IsValidAddlDiscRate())
                            {
                                AssignSummaryAddlDiscRateToBodyLevelAddlDiscRate();
                            }
                        }
                    }
                    else if (propertyName.Equals("LQDiscRate"))
                    {
                        ///IF ROW LEVEL DISCOUNT PERCENTAGE EXIST THEN SUMMARY LEVEL DISCOUNT PERCENTAGE WILL BE ASSIGNED TO ALL ITEM LEVEL DISCOUNT PERCENTAGE
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            if (IsValidLiquorDiscRate())
                            {
                                // The liquor rate shares the DiscRate assignment method. That
                                // method gives liquor rows LQDiscRate when it is positive and
                                // gives all other rows DiscRate.
                                AssignSummaryDiscRateToBodyLevelDiscRate();
                            }
                        }
                    }
                    else if (propertyName.Equals("ServiceChargeRate") || propertyName.Equals("IsRowWiseSC"))
                    {
                        if (IsRowWiseSC == 0)
                        {
                            // Bill-level mode takes the rate against Net. Example: Net 1000 at
                            // rate 10 gives ServiceCharges 100, and that assignment then
                            // recomputes BillValue and Roundoff.
                            ServiceCharges = (Net * ServiceChargeRate) / 100;

                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                            {
                                foreach (var row in _viewModel._bodyDataSource)
                                {
                                    row.ServiceChargeRate = ServiceChargeRate;
                                    row.ServiceCharges = (row.Net * ServiceChargeRate) / 100;
                                }
                            }

                            if (_viewModel._kotSummaryBodyDataSource != null && _viewModel._kotSummaryBodyDataSource.Count > 0)
                            {
                                foreach (var row in _viewModel._kotSummaryBodyDataSource)
                                {
                                    row.ServiceChargeRate = ServiceChargeRate;
                                    row.ServiceCharges = (row.Net * ServiceChargeRate) / 100;
                                }
                            }

                            if (_viewModel._kotSplitBodyDataSource != null && _viewModel._kotSplitBodyDataSource.Count > 0)
                            {
                                foreach (var row in _viewModel._kotSplitBodyDataSource)
                                {
                                    row.ServiceChargeRate = ServiceChargeRate;
                                    row.ServiceCharges = (row.Net * ServiceChargeRate) / 100;
                                }
                            }
                        }
                        else// ROWWISE ServiceCharges CALCULATION
                        {
                            // Writing the backing field skips the setter, so no change event is
                            // raised and BillValue is not recalculated at this point.
                            serviceCharges = 0;
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                            {
                                foreach (var row in _viewModel._bodyDataSource)
                                {
                                    row.ServiceChargeRate = ServiceChargeRate;
                                    // Row-wise mode bases each body row's charge on its AssVal
                                    // instead of its Net. Example: AssVal 400 at rate 10 gives 40
                                    // for that row.
                                    row.ServiceCharges = (row.AssVal * ServiceChargeRate) / 100;
                                }
                            }

                            if (_viewModel._kotSummaryBodyDataSource != null && _viewModel._kotSummaryBodyDataSource.Count > 0)
                            {
                                foreach (var row in _viewModel._kotSummaryBodyDataSource)
                                {
                                    row.ServiceChargeRate = ServiceChargeRate;
                                    row.ServiceCharges = (row.AssVal * ServiceChargeRate) / 100;
                                }
                            }
                            if (_viewModel._kotSplitBodyDataSource != null && _viewModel._kotSplitBodyDataSource.Count > 0)
                            {
                                foreach (var row in _viewModel._kotSplitBodyDataSource)
                                {
                                    row.ServiceChargeRate = ServiceChargeRate;
                                    row.ServiceCharges = (row.Net * ServiceChargeRate) / 100;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("Net"))
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("ServiceCharges"))
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillValue"))
                    {
                        // For a bill that is not a credit bill, the whole bill less the redeemed
                        // value goes to a single tender: Card when CardChecked is 1, otherwise
                        // Cash. Example: BillValue 500 and RedimValue 50 give Cash 450, and Refund
                        // then works out to 0.
                        if (this._viewModel != null && this._viewModel._headerData.IsCreditBill == 0)
                        {
                            if (this._viewModel._headerData != null && this._viewModel._headerData.CardChecked.Equals(1))
                            {
                                this.Cash = 0;
                                this.Card = (this.BillValue - this.RedimValue);
                            }
                            else
                            {
                                this.Card = 0;
                                this.Cash = (this.BillValue - this.RedimValue);
                            }
                        }

                        if (_viewModel != null && _viewModel._currenciesDataSource != null && _viewModel._currenciesDataSource.Count > 0)
                        {
                            foreach (var col in _viewModel._currenciesDataSource)
                            {
                                // Each currency with a positive exchange rate shows the bill value
                                // converted and rounded up. Example: 1000 at rate 75 is 13.33,
                                // shown as 14. Rates of zero or below are skipped, which avoids
                                // dividing by zero.
                                if (col.ExchangeRate > 0) col.CurrencyValue = Math.Ceiling(BillValue / col.ExchangeRate);
                            }
                        }
                    }
                    else if (propertyName.Equals("ServiceTax"))
                    {
                        TotalTaxes = (ST + EdCess + SHEdCess + VAT);
                    }
                    else if (propertyName.Equals("TotalTaxes"))
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // A null roundoff type is replaced by a new MstType. Any Name that matches
                        // none of the four listed names falls to the default nearest-rupee
                        // rounding.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new MstType();
                        }

                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The method rounds Net plus ServiceCharges according to RoundoffType.Name and then stores
        /// the difference in Roundoff. BillValue is set before Roundoff, so the cash or card split
        /// triggered by BillValue runs while Roundoff still holds its previous value.
        /// </summary>
        void RoundoffCalculationUsingRoundoffType()
        {
            decimal amount = 0;
            amount = 0;
            if (_viewModel != null && !_viewModel._headerData.ItemWiseST)
            {
                amount = (Net + ServiceCharges);
            }
            else
            {
                amount = (Net + ServiceCharges);
            }
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // Midpoints round away from zero. Example: 1234.50 becomes 1235 with Roundoff
                // 0.50, and 1234.49 becomes 1234 with Roundoff -0.49.
                BillValue = Math.Round((amount), 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - amount;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // This always rounds up. Example: 1234.10 becomes 1235 with Roundoff 0.90.
                BillValue = Math.Ceiling(amount);
                Roundoff = BillValue - amount;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // This always rounds down. Example: 1234.90 becomes 1234 with Roundoff -0.90.
                BillValue = Math.Floor(amount);
                Roundoff = BillValue - amount;
            }
            else if (RoundoffType.Name == "None")
            {
                // With "None" the bill keeps its paise exactly and Roundoff is 0.
                BillValue = amount;
                Roundoff = 0;
            }
            else
            {
                // Any other name, including one on an empty MstType, behaves like "Nearest Rupee".
                BillValue = Math.Round((amount), 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - amount;
            }
        }

        /// <summary>
        /// The method checks the view model's summary DiscRate. Admin users go through
        /// PercentageHelper.DiscPercValidation; other users are checked against the session's
        /// maximum rate. When the check fails, it sets that summary rate to 0 and returns false.
        /// </summary>
        bool IsValidDiscRate()
        {
            if (UserValidationHelper.ValidationForAdminUser())///IF LOGIN USER IS ADMIN IT WILL CHECK VALIDATION100 USING SECURITY MATRIX(RIGHT)
            {
                if (PercentageHelper.DiscPercValidation(_viewModel._summaryData.DiscRate))
                {
                    return true;
                }
                else
                {
                    _viewModel._summaryData.DiscRate = 0;
                }
            }
            else///IF LOGIN USER IS NOT ADMIN
            {
                // The limit is inclusive. With a maximum of 10, a rate of 10 passes and a rate of
                // 12 is reset to 0.
                if (_viewModel._summaryData.DiscRate <= LoginUserSession._userMaxDiscRate)
                {
                    return true;
                }
                else
                {
                    _viewModel._summaryData.DiscRate = 0;
                }
            }
            return false;
        }

        /// <summary>
        /// This follows the same admin and non-admin rule as IsValidDiscRate, applied to the
        /// summary LQDiscRate, and it also resets that rate to 0 on failure.
        /// </summary>
        bool IsValidLiquorDiscRate()
        {
            if (UserValidationHelper.ValidationForAdminUser())///IF LOGIN USER IS ADMIN IT WILL CHECK VALIDATION100 USING SECURITY MATRIX(RIGHT)
            {
                if (PercentageHelper.DiscPercValidation(_viewModel._summaryData.LQDiscRate))
                {
                    return true;
                }
                else
                {
                    _viewModel._summaryData.LQDiscRate = 0;
                }
            }
            else///IF LOGIN USER IS NOT ADMIN
            {
                if (_viewModel._summaryData.LQDiscRate <= LoginUserSession._userMaxDiscRate)
                {
                    return true;
                }
                else
                {
                    _viewModel._summaryData.LQDiscRate = 0;
                }
            }
            return false;
        }

        /// <summary>
        /// Same rule as IsValidDiscRate, applied to the summary AddlDiscRate.
        /// </summary>
        bool IsValidAddlDiscRate()
        {
            if (UserValidationHelper.ValidationForAdminUser())///IF LOGIN USER IS ADMIN IT WILL CHECK VALIDATION100 USING SECURITY MATRIX(RIGHT)
            {
                if (PercentageHelper.DiscPercValidation(_viewModel._summaryData.AddlDiscRate))
                {
                    return true;
                }
                else
                {
                    _viewModel._summaryData.AddlDiscRate = 0;
                }
            }
            else///IF LOGIN USER IS NOT ADMIN
            {
                // Non-admin users share the same session maximum across the plain, liquor and
                // additional discount rates.
                if (_viewModel._summaryData.AddlDiscRate <= LoginUserSession._userMaxDiscRate)
                {
                    return true;
                }
                else
                {
                    _viewModel._summaryData.AddlDiscRate = 0;
                }
            }
            return false;
        }
        /// <summary>
        /// The method copies this object's DiscRate and LQDiscRate into the body rows, then into
        /// the summary and split collections when those are non-empty. It does not check the body
        /// collection for null; the callers check it before calling.
        /// </summary>
        void AssignSummaryDiscRateToBodyLevelDiscRate()
        {
            foreach (var row in _viewModel._bodyDataSource)
            {

                // A row counts as liquor when its IsSerialNoProduct equals the Liquor barcode type
                // id. Such rows take LQDiscRate only when it is positive. Example: DiscRate 5 and
                // LQDiscRate 0 give liquor rows 5 as well.
                if (row.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.Liquor)) && LQDiscRate > 0)
                    row.DiscRate = LQDiscRate;
                else
                    row.DiscRate = DiscRate;
            }
            if (this._viewModel._kotSummaryBodyDataSource != null && this._viewModel._kotSummaryBodyDataSource.Count > 0)
            {
                foreach (var row in this._viewModel._kotSummaryBodyDataSource)
                {
                    if (row.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.Liquor)) && LQDiscRate > 0)
                        row.DiscRate = LQDiscRate;
                    else
                        row.DiscRate = DiscRate;
                }
            }
            if (this._viewModel._kotSplitBodyDataSource != null && this._viewModel._kotSplitBodyDataSource.Count > 0)
            {
                foreach (var row in this._viewModel._kotSplitBodyDataSource)
                {
                    if (row.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.Liquor)) && LQDiscRate > 0)
                        row.DiscRate = LQDiscRate;
                    else
                        row.DiscRate = DiscRate;
                }
            }
            // The footer update runs once, after all three collections hold the new rates.
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// The additional rate goes unchanged onto every row in all three collections, with no
        /// liquor distinction. The footer is then updated once.
        /// </summary>
        void AssignSummaryAddlDiscRateToBodyLevelAddlDiscRate()
        {
            foreach (var row in _viewModel._bodyDataSource)
            {
                row.AddlDiscRate = AddlDiscRate;
            }
            if (this._viewModel._kotSummaryBodyDataSource != null && this._viewModel._kotSummaryBodyDataSource.Count > 0)
            {
                foreach (var row in this._viewModel._kotSummaryBodyDataSource)
                {
                    row.AddlDiscRate = AddlDiscRate;

                }
            }
            if (this._viewModel._kotSplitBodyDataSource != null && this._viewModel._kotSplitBodyDataSource.Count > 0)
            {
                foreach (var row in this._viewModel._kotSplitBodyDataSource)
                {
                    row.AddlDiscRate = AddlDiscRate;
                }
            }
            _viewModel.UpdateFooterData();
        }
    }

}
