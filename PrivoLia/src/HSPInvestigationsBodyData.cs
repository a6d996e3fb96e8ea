/*
 * Holds one line of an investigations entry and keeps its amounts consistent as fields change.
 * Every property setter stores the value and calls FirePropertyChanged. That method raises
 * PropertyChanged and then, for a few property names, assigns further properties whose setters
 * re-enter it. This is how an edit to Qty or Amount flows on to Gross, Disc, GrossMinusDisc and
 * Net. Choosing an investigation runs SetAmountByChangeOfProductOrUnit, which asks the view model
 * whether to price it and then looks up a rate from master rate data. When a view model is
 * attached, the amount and discount steps also call its UpdateFooterData so totals follow each
 * line.
 */
using PrivoLia.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace PrivoLia
{
    public class HSPInvestigationsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Rates helper, created only by the view-model constructor; it is read only inside
        /// SetAmountByChangeOfProductOrUnit, which returns early when there is no view model.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// When null, setting Investigations fetches no rate and no footer refresh is requested.
        /// </summary>
        public HSPInvestigationsRequestViewModel _viewModel;
        public HSPInvestigationsBodyData(HSPInvestigationsRequestViewModel viewModel)
        {
            this._viewModel = viewModel;
            this._mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Leaves _viewModel and _mph null, so the Gross, Disc and Net cascade still works but
        /// pricing lookup and footer updates are skipped.
        /// </summary>
        public HSPInvestigationsBodyData() { }

        string narration = string.Empty;
        public string Narration
        {
            get { return narration; }
            set
            {
                narration = value;
                FirePropertyChanged("Narration");
            }

        }

        /// <summary>
        /// Starts as an empty object rather than null, and FirePropertyChanged swaps in a new empty
        /// one if null is assigned, so investigation.Id can be read without a null check.
        /// </summary>
        CommonMstData investigation = new CommonMstData();
        public CommonMstData Investigations
        {
            get { return investigation; }
            set
            {
                investigation = value;
                FirePropertyChanged("Investigations");
            }

        }

        int pendingTypeId = 0;
        public int PendingTypeId
        {
            get { return pendingTypeId; }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }

        }

        decimal amount = 0;
        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }

        }

        long pendingId = 0;
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }

        }

        string errorLabel = string.Empty;
        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }

        }

        string toolTip = string.Empty;
        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }

        }

        long againstRNo = 0;
        public long AgainstRNo
        {
            get { return againstRNo; }
            set
            {
                againstRNo = value;
                FirePropertyChanged("AgainstRNo");
            }

        }

        int rNo = 0;
        public int RNo
        {
            get { return rNo; }
            set
            {
                rNo = value;
                FirePropertyChanged("RNo");
            }

        }

        /// <summary>
        /// Defaults to 1, so pricing a line through Amount alone gives Gross equal to the rate.
        /// </summary>
        decimal qty = 1;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }

        }

        /// <summary>
        /// Written only by the GrossMinusDisc step in FirePropertyChanged; assigning Net directly
        /// triggers nothing further.
        /// </summary>
        decimal net = 0;
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }

        }
      
        decimal discRate = 0;
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }

        }

        decimal disc = 0;
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }

        }

        decimal gross = 0;
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }

        }

        decimal grossMinusDisc = 0;
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }

        }

        /// <summary>
        /// BillDiscAfterNet and FinalNet are not derived by any branch of FirePropertyChanged;
        /// setting them only raises the notification.
        /// </summary>
        decimal billDiscAfterNet = 0;
        public decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }

        }

        decimal finalNet = 0;
        public decimal FinalNet
        {
            get { return finalNet; }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");
            }

        }

        
        decimal pendingQty = 0;
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }

        }

        string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }

        }

        string code = string.Empty;
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }

        }

        string description = string.Empty;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }

        }

        decimal pendingBalanceQty = 0;
        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }

        }

        string pendingDate = string.Empty;
        public string PendingDate
        {
            get { return pendingDate; }
            set
            {
                pendingDate = value;
                FirePropertyChanged("PendingDate");
            }

        }

        string narration1 = string.Empty;
        public string Narration1 
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }

        }

        string narration2 = string.Empty;
        public string Narration2
        {
            get { return narration2; }
            set
            {
                narration2 = value;
                FirePropertyChanged("Narration2");
            }

        }

        int packageinvest = 0;
        public int Packageinvest
        {
            get { return packageinvest; }
            set
            {
                packageinvest = value;
                FirePropertyChanged("Packageinvest");
            }

        }

        /// <summary>
        /// The event starts with an empty handler, so the null check below passes and the
        /// recalculation cascade runs even before any subscriber attaches.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Raises the notification first, then recalculates dependent values; each assignment goes
        /// back through a setter and re-enters this method, which carries one change down the
        /// chain. Example: Qty 2, Amount 50 and DiscRate 10 give Gross 100, Disc 10, GrossMinusDisc
        /// 90 and Net 90.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Investigations"))
                    {
                        // Assigning a new object here re-enters this method with a non-null value,
                        // which runs the rate lookup from that nested call; the check below then
                        // runs it once more on return.
                        if (Investigations == null)
                        {
                            Investigations = new CommonMstData();
                        }
                        if (Investigations != null)
                        {
                            SetAmountByChangeOfProductOrUnit();

                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Amount"))
                    {
                        // Setting Gross raises its notification but has no branch of its own, so
                        // Disc is assigned explicitly next to carry the change on.
                        Gross = Qty * Amount;
                        // DiscRate is a percentage: Gross 200 with DiscRate 5 gives Disc 10.
                        Disc = (Gross * DiscRate) / 100;

                        // The Disc assignment above already refreshed the footer through its own
                        // branch, so a Qty or Amount change refreshes it twice.
                        if (this._viewModel != null)
                        {
                            this._viewModel.UpdateFooterData();
                        }

                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Uses the Gross already stored, since a rate change does not alter
                        // quantity or amount.
                        Disc = (Gross * DiscRate) / 100;

                        if (this._viewModel != null)
                        {
                            this._viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        
                        // A discount above the gross is dropped to zero rather than capped; the
                        // reassignment re-enters this branch, so GrossMinusDisc ends equal to
                        // Gross. Example: Gross 100 and DiscRate 150 give Disc 150, which becomes
                        // 0, leaving Net 100.
                        if (Disc > Gross)
                            Disc = 0;

                        GrossMinusDisc = Gross - Disc;

                        if (this._viewModel != null)
                        {
                            this._viewModel.UpdateFooterData();
                        }

                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // Net mirrors GrossMinusDisc; no further deduction is applied on the line.
                        Net = (GrossMinusDisc);
                    }
                   
                }
            }
        }

        /// <summary>
        /// Sets Amount and DiscRate from the newest applicable master rate for the chosen
        /// investigation. It changes nothing without a view model, when Packageinvest is non-zero,
        /// or when the view model declines pricing. In every other case where no rate matches, both
        /// values are reset to 0.
        /// </summary>
        public void SetAmountByChangeOfProductOrUnit()
        {
            if (this._viewModel != null)
            {
                if (this.Packageinvest == 0)
                {
                    // The view model decides whether this investigation is priced here; a false
                    // result keeps whatever Amount and DiscRate the line already has.
                    if (this._viewModel.SetRateAndMRPByChangeOfProductOrUnit(this.investigation.Id) == true)
                    {
                        var headerDate = this._viewModel._headerData.Date;
                        var headerPriceListId = this._viewModel._headerData.PriceList.Id;
                        // A header without a positive price list id cannot match any rate, so the
                        // line is zeroed.
                        if (headerPriceListId > 0)
                        {
                            List<ItemRatesData> mstRateList = new List<ItemRatesData>();
                            // When this login option is set the list stays empty, so the line is
                            // zeroed instead of priced from the product master.
                            if (!LoginUserOptions.DoNotFetchRatesFromProductMst)
                                mstRateList = this._mph.GetMstRatesDataByGivenId(this.investigation.Id);
                            if (mstRateList.Count > 0)
                            {
                                // Sorting newest first, then keeping rates effective on or before
                                // the header date for the header's price list, makes the first
                                // element the rate in force on that date; a rate whose
                                // EffectiveFrom is later than the header date is skipped even if
                                // it is the newest.
                                var temp1 = mstRateList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId));
                                var rr = temp1.ToList();
                                if (rr.Count > 0)
                                {
                                    // Amount is set before DiscRate: the Amount cascade computes
                                    // Disc with the old rate, then the DiscRate step recomputes it
                                    // with the new one, so the final Disc uses the looked-up rate.
                                    this.Amount = rr[0].Rate;
                                    this.DiscRate = rr[0].DiscRate;
                                }
                                else
                                {
                                    this.Amount = 0;
                                    this.DiscRate = 0;
                                }
                            }
                            else
                            {
                                this.Amount = 0;
                                this.DiscRate = 0;
                            }

                        }
                        else
                        {
                            this.Amount = 0;
                            this.DiscRate = 0;
                        }

                    }
                }
            }
        }
    }
}
