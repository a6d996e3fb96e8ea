/*
 * Models one line of an old-gold entry whose weights and amounts recompute themselves whenever a
 * property is set. Every setter stores its value and calls FirePropertyChanged, which raises the
 * event and then assigns dependent properties by name. Those assignments go back through the same
 * method, so one edit ripples down a chain: Qty or RawWeight, then GrossWeight, then ActualWeight,
 * TotalWeight and GoldAmount, then TotalAmount, and finally Net and the owning view model's footer
 * refresh. StoneCarat feeds StonesWeight, which must not exceed the raw weight of all pieces.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

using TalleTor.Constants;
using RalbeFen.Jewellery;


namespace PrivoLia.JewelleryModel
{
    public class OldGoldDetailsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Set once by the constructor and called only from the TotalAmount branch. It must be
        /// non-null before any change reaches TotalAmount while a handler is attached.
        /// </summary>
        OldGoldDetailsViewModel _viewModel;
        #region Variables

        private CommonMstData product = new CommonMstData();
        private decimal rawWeight = 0;
        private decimal grossWeight = 0;
        private decimal gold = 0;
        private decimal goldAmount = 0;
        private decimal givenPercentage = 0;
        /// <summary>
        /// WastageGrams, WastageAmount, AmountPlusWastageAmount and MakingCharges are stored and
        /// notified, but no branch of FirePropertyChanged reads or writes them.
        /// </summary>
        private decimal wastageGrams = 0;
        private decimal wastageAmount = 0;
        private decimal amountPlusWastageAmount = 0;
        private decimal makingCharges = 0;
        private decimal stonesWeight = 0;
        private decimal stonesCharges = 0;
        private decimal grossPlusWstWeight = 0;
        private decimal totalAmount = 0;
        private decimal totalWeight = 0;
        private decimal qty = 0;
        private decimal qtyInBase = 0;
        private int rNo = 0;
        private decimal net = 0;
        /// <summary>
        /// Replacing this collection through its setter raises no PropertyChanged, unlike every
        /// other property here.
        /// </summary>
        private ObservableCollection<StoneDeatilsData> _stonesDataSource = new ObservableCollection<StoneDeatilsData>();
        private decimal stoneCarat = 0;
        /// <summary>
        /// Multiplier from StoneCarat to StonesWeight, used only by the StoneCarat branch. With the
        /// default 0.2, a StoneCarat of 5 gives a StonesWeight of 1.0.
        /// </summary>
        private decimal stoneCF = (decimal)0.2;
        private CommonMstData executive = new CommonMstData();
        private string narration1 = string.Empty;
        private string exchangeVoucherNo = string.Empty;
        private Int64 transId = 0;
        /// <summary>
        /// Written by the GrossWeight, GivenPercentage and StonesWeight branches as GrossWeight
        /// scaled by GivenPercentage. It is read whenever GoldAmount is computed.
        /// </summary>
        private decimal actualWeight = 0;
        private Int64 pendingId = 0;
        private string narration5 = string.Empty;
        #endregion
        #region Public Properties

        public Int64 PendingId
        {
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public decimal ActualWeight
        {
            get
            {
                return actualWeight;
            }
            set
            {
                actualWeight = value;
                FirePropertyChanged("ActualWeight");
            }
        }
        public Int64 TransId
        {
            get
            {
                return transId;
            }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }
        public string ExchangeVoucherNo
        {
            get
            {
                return exchangeVoucherNo;
            }
            set
            {
                exchangeVoucherNo = value;
                FirePropertyChanged("ExchangeVoucherNo");
            }
        }
        public string Narration1
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }
        public string Narration5
        {
            get
            {
                return narration5;
            }
            set
            {
                narration5 = value;
                FirePropertyChanged("Narration5");
            }
        }
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        public decimal StoneCF
        {
            get
            {
                return stoneCF;
            }
            set
            {
                stoneCF = value;
                FirePropertyChanged("StoneCF");
            }
        }
        public decimal StoneCarat
        {
            get
            {
                return stoneCarat;
            }
            set
            {
                stoneCarat = value;
                FirePropertyChanged("StoneCarat");
            }
        }
        public ObservableCollection<StoneDeatilsData> StonesDataSource
        {
            get
            {
                return _stonesDataSource;
            }
            set
            {
                _stonesDataSource = value;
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
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        public decimal RawWeight
        {
            get
            {
                return rawWeight;
            }
            set
            {
                rawWeight = value;
                FirePropertyChanged("RawWeight");
            }
        }
        public decimal GrossWeight
        {
            get
            {
                return grossWeight;
            }
            set
            {
                grossWeight = value;
                FirePropertyChanged("GrossWeight");
            }
        }
        public decimal Gold
        {
            get
            {
                return gold;
            }
            set
            {
                gold = value;
                FirePropertyChanged("Gold");
            }
        }
        public decimal GoldAmount
        {
            get
            {
                return goldAmount;
            }
            set
            {
                goldAmount = value;
                FirePropertyChanged("GoldAmount");
            }
        }
        public decimal GivenPercentage
        {
            get
            {
                return givenPercentage;
            }
            set
            {
                givenPercentage = value;
                FirePropertyChanged("GivenPercentage");
            }
        }
        public decimal WastageGrams
        {
            get
            {
                return wastageGrams;
            }
            set
            {
                wastageGrams = value;
                FirePropertyChanged("WastageGrams");
            }
        }
        public decimal WastageAmount
        {
            get
            {
                return wastageAmount;
            }
            set
            {
                wastageAmount = value;
                FirePropertyChanged("WastageAmount");
            }
        }
        public decimal AmountPlusWastageAmount
        {
            get
            {
                return amountPlusWastageAmount;
            }
            set
            {
                amountPlusWastageAmount = value;
                FirePropertyChanged("AmountPlusWastageAmount");
            }
        }
        public decimal MakingCharges
        {
            get
            {
                return makingCharges;
            }
            set
            {
                makingCharges = value;
                FirePropertyChanged("MakingCharges");
            }
        }
        public decimal StonesWeight
        {
            get
            {
                return stonesWeight;
            }
            set
            {

                stonesWeight = value;
                FirePropertyChanged("StonesWeight");
            }
        }
        public decimal StonesCharges
        {
            get
            {
                return stonesCharges;
            }
            set
            {
                stonesCharges = value;
                FirePropertyChanged("StonesCharges");
            }
        }
        public decimal GrossPlusWstWeight
        {
            get
            {
                return grossPlusWstWeight;
            }
            set
            {
                grossPlusWstWeight = value;
                FirePropertyChanged("GrossPlusWstWeight");
            }
        }
        public decimal TotalWeight
        {
            get
            {
                return totalWeight;
            }
            set
            {
                totalWeight = value;
                FirePropertyChanged("TotalWeight");
            }
        }
        public decimal TotalAmount
        {
            get
            {
                return totalAmount;
            }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }

        public int RNo
        {
            get
            {
                return rNo;
            }
            set
            {
                rNo = value;
                FirePropertyChanged("RNo");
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

        #endregion
        #region Notify Property Changed
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// All recalculation runs inside this helper after the event is raised, so it happens only
        /// while at least one handler is attached to PropertyChanged. With none attached, setters
        /// only store values. Listeners therefore see each property's own event before the values
        /// that depend on it change. Because setters notify even for an unchanged value, entering
        /// the same number again still reruns its branch.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            // Replacing null with an empty object re-enters this method with a
                            // non-null Product, which ends the loop. While a handler is attached,
                            // Product is therefore never left null.
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Qty" || propertyName == "RawWeight")
                    {
                        // QtyInBase copies Qty one-to-one, and it is refreshed on RawWeight
                        // changes too. Worked example: Qty 2, RawWeight 10 and StonesWeight 1 give
                        // a GrossWeight of 19. That assignment runs the GrossWeight branch before
                        // control returns here. This branch does not apply the stones limit, so a
                        // raw weight below StonesWeight yields a negative GrossWeight.
                        QtyInBase = qty;
                        GrossWeight = (Qty * RawWeight) - StonesWeight;
                        // This runs after that branch returns and keeps GrossPlusWstWeight at the
                        // pure weight, as after any other edit.
                        GrossPlusWstWeight = ActualWeight;
                        
                    }
                    else if (propertyName == "GrossWeight")
                    {
                        // Continuing the example, a GivenPercentage of 91.6 gives ActualWeight 19
                        // / 100 × 91.6 = 17.404. Decimal division keeps the fraction. While
                        // GivenPercentage is still 0, the result is 0.
                        ActualWeight = (GrossWeight / 100) * GivenPercentage;
                        GrossPlusWstWeight = ActualWeight;

                        // TotalWeight adds the stones back, so in the example 19 + 1 gives 20, the
                        // full Qty × RawWeight.
                        TotalWeight = GrossWeight + StonesWeight;

                        // GoldAmount has no branch of its own, so TotalAmount is set explicitly
                        // next. With Gold 5000 and StonesCharges 500, the example gives a
                        // GoldAmount of 87020 and a TotalAmount of 87520, which the TotalAmount
                        // branch copies to Net.
                        GoldAmount = ActualWeight * Gold;
                        TotalAmount = GoldAmount + StonesCharges;
                    }
                    else if (propertyName == "GivenPercentage")
                    {
                        // A zero or negative percentage keeps ActualWeight at its previous value
                        // instead of zeroing it. GoldAmount and the totals are still recomputed
                        // from that kept weight.
                        if (GivenPercentage > 0)
                            ActualWeight = (GrossWeight / 100) * GivenPercentage;

                        GoldAmount = ActualWeight * Gold;
                        // Here TotalWeight is gross plus stones, as after a GrossWeight change.
                        TotalWeight = GrossWeight + StonesWeight;
                        TotalAmount = GoldAmount + StonesCharges;
                    }
                    else if (propertyName == "StoneCarat")
                    {
                        // A later StoneCF change does not recompute StonesWeight, since no branch
                        // handles StoneCF.
                        StonesWeight = StoneCarat * StoneCF;
                    }
                    else if (propertyName == "Gold")
                    {
                        // Gold acts as a rate per unit of ActualWeight. Changing it leaves the
                        // weights alone and refreshes only GoldAmount and TotalAmount, and through
                        // them Net and the footer.
                        GoldAmount = ActualWeight * Gold;
                        TotalAmount = GoldAmount + StonesCharges;

                    }
                    else if (propertyName == "StonesWeight")
                    {
                        // The limit is Qty × RawWeight, the raw weight of all pieces.
                        // Setting GrossWeight already recomputes ActualWeight, TotalWeight and the
                        // amounts through its own branch.
                        if (StonesWeight <= Qty * RawWeight)
                        {
                            // Example: Qty 1, RawWeight 10 and StonesWeight 2 give a GrossWeight
                            // of 8.
                            GrossWeight = (Qty * RawWeight) - StonesWeight;
                            ActualWeight = (GrossWeight / 100) * GivenPercentage;
                            TotalWeight = GrossWeight + StonesWeight;
                        }
                        else
                        {
                            // Over-limit input is rejected rather than clipped. Setting
                            // StonesWeight to 0 re-enters this method, passes the check and
                            // restores GrossWeight to the full Qty × RawWeight. Setting StoneCarat
                            // to 0 then sets StonesWeight to 0 once more. Example: Qty 1,
                            // RawWeight 10 and StonesWeight 12 end with stones at 0 and a
                            // GrossWeight of 10.
                            StonesWeight = 0;
                            StoneCarat = 0;
                        }
                    }
                    else if (propertyName == "StonesCharges")
                    {
                        // Only the amount total changes here; the weights are untouched.
                        TotalAmount = GoldAmount + StonesCharges;
                    }
                    else if (propertyName == "TotalAmount")
                    {
                        // Net follows every TotalAmount assignment, and the footer refresh runs
                        // once per assignment. An edit that passes through several branches, such
                        // as a rejected stones weight, therefore refreshes the footer more than
                        // once.
                        Net = TotalAmount;
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }

       
         #endregion
         
        /// <summary>
        /// Stores the view model for the footer refresh and does nothing else. Every numeric field
        /// starts at 0 except StoneCF, which starts at 0.2.
        /// </summary>
        public OldGoldDetailsBodyData(OldGoldDetailsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

    }
}
