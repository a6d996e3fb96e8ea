/*
 * Holds one bill-collection record for display: quantities, discount, tax and service-charge
 * figures, bill totals, payment amounts and the room and income-account selections. Each is
 * exposed as a property that raises PropertyChanged when set. Nothing here computes one figure
 * from another, and values are stored exactly as given. The one rule is that Room and
 * IncomeAccount are not left null once a listener is attached: setting either to null is answered
 * by a nested set of a new empty instance, which notifies a second time. Without subscribers the
 * event is skipped and a null assignment stays null.
 */
using System;
using System.ComponentModel;
using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// Each setter stores its field before calling FirePropertyChanged, so a listener reading the
    /// property during the event sees the new value; a set with an unchanged value still notifies.
    /// </summary>
    public class KotBillCollectionDataForView : INotifyPropertyChanged
    {
        /// <summary>
        /// While no handler is attached, FirePropertyChanged does nothing, including the null
        /// replacement for Room and IncomeAccount.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private KOTViewModel _viewModel;

        /// <summary>
        /// Strings start empty and amounts at zero; the setters accept any value, negative or null,
        /// without checks.
        /// </summary>
        private string paymentMode = string.Empty;
        private decimal totalAmount = 0;
        private decimal cash = 0;
        private decimal card = 0;
        private decimal refund = 0;
        private string instrumentNo = string.Empty;
        private string instrumentDetails = string.Empty;
        /// <summary>
        /// Room and IncomeAccount start as new empty instances, so they are non-null before any
        /// set.
        /// </summary>
        private PrivoLia.CommonMstData room = new PrivoLia.CommonMstData();
        private PrivoLia.PartyMstData incomeAccount = new PrivoLia.PartyMstData();
       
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
        private decimal cess = 0;



        /// <summary>
        /// Stored alone; no other property reads or updates Cess.
        /// </summary>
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
        /// Held apart from ServiceChargeRate; neither rate changes ServiceCharges when set.
        /// </summary>
        public decimal DefaultServiceChargeRate
        {
            get
            {
                return defaultServiceChargeRate;
            }
            set
            {
                defaultServiceChargeRate = value;
                FirePropertyChanged("DefaultServiceChargeRate");
            }
        }
        /// <summary>
        /// Setting DiscRate leaves Disc and GrossMinusDisc unchanged; each holds only what is
        /// assigned to it.
        /// </summary>
        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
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
        /// No payment reconciliation happens here. BillValue, Cash, Card and Refund are independent
        /// stored values, so a new bill value does not move the refund.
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
        public decimal ServiceChargeRate
        {
            get
            {
                return serviceChargeRate;
            }
            set
            {
                serviceChargeRate = value;
                FirePropertyChanged("ServiceChargeRate");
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
        /// <summary>
        /// Like CancelQtyInBase, stored as given and not derived from Qty or any other quantity.
        /// </summary>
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
            get
            {
                return kotQty;
            }
            set
            {
                kotQty = value;
                FirePropertyChanged("KOTQty");
            }
        }
        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }
        public decimal CancelQty
        {
            get
            {
                return cancelQty;
            }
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
        /// <summary>
        /// Unlike the summary class, setting ST, EdCess or SHEdCess here does not update TotalST,
        /// so TotalST holds only what is assigned to it.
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

        /// <summary>
        /// Setting null stores null and notifies. FirePropertyChanged then assigns a new
        /// PartyMstData, which notifies again with the instance.
        /// </summary>
        public PrivoLia.PartyMstData IncomeAccount
        {
            get { return incomeAccount; }
            set
            {
                incomeAccount = value;
                FirePropertyChanged("IncomeAccount");
            }
        }

        /// <summary>
        /// Setting null stores null and notifies. FirePropertyChanged then assigns a new
        /// CommonMstData, so listeners get two "Room" notifications, the first with null.
        /// </summary>
        public PrivoLia.CommonMstData Room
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
        /// Only stores the view model; the property values keep their field defaults.
        /// </summary>
        public KotBillCollectionDataForView(KOTViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        /// <summary>
        /// The event is raised before the null check, so a listener sees Room or IncomeAccount as
        /// null for one notification. A null or empty name raises nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Room"))
                    {
                        // The nested set re-enters with the same name. The new instance is
                        // non-null, so the recursion stops after one level.
                        if (Room == null)
                        {
                            Room = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("IncomeAccount"))
                    {
                        // The same pattern applies with a new PartyMstData, ending after one
                        // nested notification.
                        if (IncomeAccount == null)
                        {
                            IncomeAccount = new PartyMstData();
                        }
                    }
                }
            }
        }
    }
}
