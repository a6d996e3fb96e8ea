/*
 * Holds one investigation row of a final bill and keeps its derived values in step through
 * property-change notifications. Every notifying setter stores its value and calls
 * FirePropertyChanged. That method raises PropertyChanged and then acts by property name: it
 * recomputes Disc and Net from Amount and DiscRate, sets FinalNet from Net and BillDiscAfterNet,
 * replaces a null Investigations with an empty CommonMstData, or asks the owning view model to
 * refresh its investigations footer. Derived values are written through their own setters, so each
 * write re-enters FirePropertyChanged, but the branches those writes reach do nothing more and the
 * chain stops after one step. Which values are current therefore depends on the order in which the
 * caller sets them.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One investigation line. Setting DiscRate derives Disc and Net from Amount, setting Amount
    /// only refreshes the footer, and setting BillDiscAfterNet derives FinalNet.
    /// </summary>
    public class HSPFinalBillInvestigationsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Null when the parameterless constructor is used. Setting Amount on such an instance
        /// then refreshes no footer.
        /// </summary>
        HospitalManagementModel.HSPFinalBillViewModel _finalBillViewModel;
        string narration = string.Empty;
        CommonMstData investigation = new CommonMstData();
        int rNo = 0;
        int pendingTypeId = 0;
        decimal amount = 0;
        long pendingId = 0;
        /// <summary>
        /// FirePropertyChanged reads this field directly when computing FinalNet. It changes only
        /// through Net, set either by the DiscRate branch or by a caller.
        /// </summary>
        decimal net = 0;
        decimal discRate = 0;
        decimal disc = 0;
        string voucherNo = string.Empty;
        string code = string.Empty;
        string description = string.Empty;
        decimal pendingBalanceAmount = 0;
        /// <summary>
        /// Taken from the local clock when the row is constructed, and kept until PendingDate is
        /// assigned.
        /// </summary>
        DateTime pendingDate = DateTime.Now;
        decimal pendingAmount = 0;
        /// <summary>
        /// A new line counts as one unit. Qty takes no part in Disc or Net here.
        /// </summary>
        decimal qty = 1;
        string narration1 = string.Empty;
        string narration2 = string.Empty;
        decimal billDiscAfterNet = 0;
        decimal finalNet = 0;
        decimal invAddDiscount = 0;
        /// <summary>
        /// These four are public fields, not properties, so assigning them raises no
        /// PropertyChanged and triggers no recalculation.
        /// </summary>
        public long pendingBranchId = 0;
        public long pendingPartyId = 0;
        public long pendingSalesAccountId = 0;
        public long againestTransId = 0;

        decimal grossMinusDisc = 0;

        /// <summary>
        /// Only stored and announced. No branch in FirePropertyChanged reads or sets
        /// GrossMinusDisc, Gross or InvAddDiscount, and the DiscRate branch works from Amount, not
        /// Gross.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get
            {
                return this.grossMinusDisc;
            }
            set
            {
                this.grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }
        decimal gross = 0;

        public decimal Gross
        {
            get
            {
                return this.gross;
            }
            set
            {
                this.gross = value;
                FirePropertyChanged("Gross");
            }
        }
        public decimal InvAddDiscount
        {
            get
            {
                return this.invAddDiscount;
            }
            set
            {
                this.invAddDiscount = value;
                FirePropertyChanged("InvAddDiscount");
            }
        }

        public decimal BillDiscAfterNet
        {
            get
            {
                return this.billDiscAfterNet;
            }
            set
            {
                this.billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }
        }

        /// <summary>
        /// A value assigned here directly stands until BillDiscAfterNet is set again, which
        /// overwrites it with net minus the bill discount.
        /// </summary>
        public decimal FinalNet
        {
            get
            {
                return this.finalNet;
            }
            set
            {
                this.finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }


        public string Narration1
        {
            get
            {
                return this.narration1;
            }
            set
            {
                this.narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        public string Narration2
        {
            get
            {
                return this.narration2;
            }
            set
            {
                this.narration2 = value;
                FirePropertyChanged("Narration2");
            }
        }


        public decimal Qty
        {
            get
            {
                return this.qty;
            }
            set
            {
                this.qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public decimal PendingAmount
        {
            get
            {
                return this.pendingAmount;
            }
            set
            {
                this.pendingAmount = value;
                FirePropertyChanged("PendingAmount");
            }
        }
        public DateTime PendingDate
        {
            get
            {
                return this.pendingDate;
            }
            set
            {
                this.pendingDate = value;
                FirePropertyChanged("PendingDate");
            }
        }
        public decimal PendingBalanceAmount
        {
            get
            {
                return this.pendingBalanceAmount;
            }
            set
            {
                this.pendingBalanceAmount = value;
                FirePropertyChanged("PendingBalanceAmount");
            }
        }
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
                FirePropertyChanged("Description");
            }
        }
        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
                FirePropertyChanged("Code");
            }
        }
        public string VoucherNo
        {
            get
            {
                return this.voucherNo;
            }
            set
            {
                this.voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        /// <summary>
        /// The setter does not compare old and new values, so assigning the current rate again
        /// still recomputes Disc and Net from the present Amount.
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
        /// <summary>
        /// Assigning Disc directly changes neither Net nor DiscRate, because the Disc branch in
        /// FirePropertyChanged is empty.
        /// </summary>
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
        public int PendingTypeId
        {
            get
            {
                return this.pendingTypeId;
            }
            set
            {
                this.pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }

        public long PendingId
        {
            get
            {
                return this.pendingId;
            }
            set
            {
                this.pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        /// <summary>
        /// Amount is the base of the DiscRate calculation, so set Amount before DiscRate. Example:
        /// on a row with Amount 1000 and DiscRate 10 (Disc 100, Net 900), setting Amount to 2000
        /// leaves Disc 100 and Net 900.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return this.amount;
            }
            set
            {
                this.amount = value;
                FirePropertyChanged("Amount");
            }
        }

        /// <summary>
        /// Unlike the other properties, this raises no PropertyChanged.
        /// </summary>
        public int RNo
        {
            get
            {
                return this.rNo;
            }
            set
            {
                this.rNo = value;

            }
        }
        public CommonMstData Investigations
        {
            get
            {
                return this.investigation;
            }
            set
            {
                this.investigation = value;
                FirePropertyChanged("Investigations");
            }
        }
        public string Narration
        {
            get
            {
                return this.narration;
            }
            set
            {
                this.narration = value;
                FirePropertyChanged("Narration");
            }
        }

        /// <summary>
        /// The empty delegate keeps the event non-null, so the side effects below always run, even
        /// with no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Rows built this way report every Amount change to this view model's investigations
        /// footer.
        /// </summary>
        public HSPFinalBillInvestigationsBodyData(HospitalManagementModel.HSPFinalBillViewModel viewmodel)
        {
            _finalBillViewModel = viewmodel;
        }

        /// <summary>
        /// Leaves the view-model reference null; every other field keeps its initial value.
        /// </summary>
        public HSPFinalBillInvestigationsBodyData() { }

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Subscribers are notified before the derived values below change. A DiscRate
                    // handler therefore still reads the previous Disc and Net, and receives
                    // separate Disc and Net notifications afterwards.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // FinalNet follows only BillDiscAfterNet changes, so set Net first. A later
                    // change to Net leaves FinalNet as it was. Example: Net 900 with a bill
                    // discount of 50 gives FinalNet 850.
                    if (propertyName== "BillDiscAfterNet")
                    {
                        // Assigning FinalNet re-enters this method with "FinalNet", which lands in
                        // the empty branch below, so the chain ends there.
                        FinalNet = net - billDiscAfterNet;   
                    }
                    else if (propertyName.Equals("Net") || propertyName.Equals("FinalNet"))
                    {
                        
                    }
                    
                    // This is a separate if chain from the one above, so it is tested for every
                    // property name.
                    if (propertyName.Equals("Investigations"))
                    {
                        // When null is assigned, subscribers are first notified with the null
                        // value. This line then swaps in an empty CommonMstData, which re-enters
                        // once more, finds a non-null value and stops.
                        if (Investigations == null)
                        {
                            Investigations = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Percentage discount on Amount. Example: Amount 1000 at DiscRate 10 gives
                        // v 900, Disc 100 and Net 900. Disc and Net are only derived here, so
                        // after Amount changes they keep their old values until DiscRate is set
                        // again.
                        decimal v = this.Amount - ((this.Amount * this.DiscRate) / 100);
                        // Disc works out to Amount * DiscRate / 100. The Disc and Net assignments
                        // each re-enter this method and reach empty branches, so neither refreshes
                        // the footer.
                        this.Disc = (this.Amount - v);
                        this.Net = (this.Amount - this.Disc);
                    }
                     else if (propertyName.Equals("Amount"))
                    {
                        // Only Amount changes reach the investigations footer from this method;
                        // Disc and Net changes do not.
                        if (_finalBillViewModel != null)
                            _finalBillViewModel.UpdateInvestigationsFooterData();
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                    }
                }
            }
        }       
    }
}
