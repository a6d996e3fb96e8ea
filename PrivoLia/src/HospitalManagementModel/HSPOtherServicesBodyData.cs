/*
 * Holds one editable line of an other-services request as change-notifying properties and
 * recalculates its amounts whenever an input changes. Setting Qty or Amount recomputes Gross and
 * Disc. Setting Disc recomputes GrossMinusDisc, which in turn sets Net, and the owning view
 * model's footer is refreshed along the way. Choosing a service looks up its dated rate for the
 * header's price list and writes Amount and DiscRate, which starts the same chain. All
 * recalculation runs inside FirePropertyChanged, so it happens only while some listener is
 * subscribed to PropertyChanged.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public class HSPOtherServicesBodyData : INotifyPropertyChanged
    {
        #region Variables
        /// <summary>
        /// Rate lookup helper used by SetAmountByChangeOfProductOrUnitForServices; only the
        /// view-model constructor creates it.
        /// </summary>
        private MasterPropertiesHelper _mph;
        #endregion

        #region constructors
        /// <summary>
        /// Links the line to its owning view model, which supplies the header date and price list
        /// for rate lookup and receives footer refreshes.
        /// </summary>
        public HSPOtherServicesBodyData(HSPOtherServicesRequestViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }
        /// <summary>
        /// Builds a line with no view model. The null checks in FirePropertyChanged then skip
        /// footer refreshes, while the service rate lookup still expects _viewModel and _mph to be
        /// set.
        /// </summary>
        public HSPOtherServicesBodyData()
        {
        }
        #endregion

        #region Properties
        private string remarks = string.Empty;
        /// <summary>
        /// Starts as an empty CommonMstData so Services.Id can be read before any service is
        /// chosen.
        /// </summary>
        private CommonMstData services = new PrivoLia.CommonMstData();
        private int rNo = 0;
        private int pendingTypeId = 0;
        private decimal amount = 0;
        private long pendingId = 0;
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private long againstRNo = 0;
        private string narration = string.Empty;
        private decimal net = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private string voucherNo = string.Empty;
        private string services1 = string.Empty;
        private string code = string.Empty;
        private string description = string.Empty;
        private decimal pendingBalanceQty = 0;
        private string pendingDate = string.Empty;
        private decimal pendingQty = 0;
        private string narration1 = string.Empty;
        private string narration2 = string.Empty;
        /// <summary>
        /// Defaults to 1, so a newly priced line gets a Gross equal to Amount without a quantity
        /// being entered.
        /// </summary>
        private decimal qty = 1;
        private decimal gross = 0;
        private decimal grossMinusDisc = 0;
        private long mstId = 0;

        public decimal GrossMinusDisc
        {
            get { return this.grossMinusDisc; }
            set
            {
                this.grossMinusDisc = value;
                this.FirePropertyChanged("GrossMinusDisc");
            }
        }
        /// <summary>
        /// Recomputed as Qty times Amount whenever either changes; setting Gross on its own does
        /// not refresh Disc.
        /// </summary>
        public decimal Gross
        {
            get { return this.gross; }
            set
            {
                this.gross = value;
                this.FirePropertyChanged("Gross");
            }
        }
        public decimal Qty
        {
            get { return this.qty; }
            set
            {
                this.qty = value;
                this.FirePropertyChanged("Qty");
            }
        }
        public string Narration1
        {
            get { return this.narration1; }
            set
            {
                this.narration1 = value;
                this.FirePropertyChanged("Narration1");
            }
        }
        public string Narration2
        {
            get { return this.narration2; }
            set
            {
                this.narration2 = value;
                this.FirePropertyChanged("Narration2");
            }
        }
        public string Code
        {
            get { return this.code; }
            set
            {
                this.code = value;
                this.FirePropertyChanged("Code");
            }
        }
        public string Description
        {
            get { return this.description; }
            set
            {
                this.description = value;
                this.FirePropertyChanged("Description");
            }
        }
        public decimal PendingBalanceQty
        {
            get { return this.pendingBalanceQty; }
            set
            {
                this.pendingBalanceQty = value;
                this.FirePropertyChanged("PendingBalanceQty");
            }
        }
        public string PendingDate
        {
            get { return this.pendingDate; }
            set
            {
                this.pendingDate = value;
                this.FirePropertyChanged("PendingDate");
            }
        }
        public decimal PendingQty
        {
            get { return this.pendingQty; }
            set
            {
                this.pendingQty = value;
                this.FirePropertyChanged("PendingQty");
            }
        }
        public string Services1
        {
            get { return this.services1; }
            set
            {
                this.services1 = value;
                this.FirePropertyChanged("Services1");
            }
        }
        public string VoucherNo
        {
            get { return this.voucherNo; }
            set
            {
                this.voucherNo = value;
                this.FirePropertyChanged("VoucherNo");
            }
        }
        /// <summary>
        /// A percentage of Gross; a value over 100 is reset to 0 when notified, and any change
        /// recomputes Disc.
        /// </summary>
        public decimal DiscRate
        {
            get { return this.discRate; }
            set
            {
                this.discRate = value;
                this.FirePropertyChanged("DiscRate");
            }
        }
        /// <summary>
        /// A discount amount greater than Gross is reset to 0 when notified; any change recomputes
        /// GrossMinusDisc and, through it, Net.
        /// </summary>
        public decimal Disc
        {
            get { return this.disc; }
            set
            {
                this.disc = value;
                this.FirePropertyChanged("Disc");
            }
        }
        /// <summary>
        /// Set from GrossMinusDisc; setting Net directly starts no further recalculation.
        /// </summary>
        public decimal Net
        {
            get { return this.net; }
            set
            {
                this.net = value;
                this.FirePropertyChanged("Net");
            }
        }
        public string Narration
        {
            get { return this.narration; }
            set
            {
                this.narration = value;
                this.FirePropertyChanged("Narration");
            }
        }
        public long AgainstRNo
        {
            get { return this.againstRNo; }
            set
            {
                this.againstRNo = value;
                this.FirePropertyChanged("AgainstRNo");
            }
        }
        public CommonMstData Services
        {
            get { return this.services; }
            set
            {
                this.services = value;
                this.FirePropertyChanged("Services");
            }
        }
        public int PendingTypeId
        {
            get { return this.pendingTypeId; }
            set
            {
                this.pendingTypeId = value;
                this.FirePropertyChanged("PendingTypeId");
            }
        }

        public string ToolTip
        {
            get { return this.toolTip; }
            set
            {
                this.toolTip = value;
                this.FirePropertyChanged("ToolTip");
            }
        }

        public string ErrorLabel
        {
            get { return this.errorLabel; }
            set
            {
                this.errorLabel = value;
                this.FirePropertyChanged("ErrorLabel");
            }
        }

        public long PendingId
        {
            get { return this.pendingId; }
            set
            {
                this.pendingId = value;
                this.FirePropertyChanged("PendingId");
            }
        }

        public decimal Amount
        {
            get { return this.amount; }
            set
            {
                this.amount = value;
                this.FirePropertyChanged("Amount");
            }
        }

        /// <summary>
        /// Unlike the other properties here, RNo and TransId raise no PropertyChanged, so bound
        /// views are not told when they change.
        /// </summary>
        public int RNo
        {
            get { return this.rNo; }
            set
            {
                this.rNo = value;
            }
        }
        private long transId;
        public long TransId
        {
            get { return transId; }
            set { transId = value; }
        }

        public string Remarks
        {
            get { return this.remarks; }
            set
            {
                this.remarks = value;
                this.FirePropertyChanged("Remarks");
            }
        }

        public long MstId
        {
            get { return this.mstId; }
            set
            {
                this.mstId = value;
                this.FirePropertyChanged("MstId");
            }
        }

        /// <summary>
        /// Owning view model, set by the first constructor; the null checks before each
        /// UpdateFooterData call let a line work without one.
        /// </summary>
        public HSPOtherServicesRequestViewModel _viewModel;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged, then runs the recalculation tied to the named property. Setters
        /// inside the branches call back into this method, so one change cascades: Qty 2, Amount
        /// 150 and DiscRate 10 give Gross 300, Disc 30, GrossMinusDisc 270 and Net 270.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber nothing below runs, so derived values stay as they were until a
            // listener is attached and an input is set again.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Services"))
                    {
                        // A null service is replaced with an empty CommonMstData. That assignment
                        // re-enters this method, so the rate lookup runs for the empty service,
                        // and then this call runs it again.
                        if (Services == null)
                        {
                            Services = new CommonMstData();
                        }
                        if (Services != null)
                        {
                            SetAmountByChangeOfProductOrUnitForServices();
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Amount"))
                    {
                        // Setting Gross triggers no recalculation of its own, so Disc is
                        // recomputed explicitly here. The Disc setter then carries on to
                        // GrossMinusDisc and Net before the footer is refreshed below.
                        Gross = this.Qty * this.Amount;
                        Disc = (Gross * DiscRate) / 100;
                        if (_viewModel != null)
                        {
                            // The Disc branch has already called UpdateFooterData, so the footer
                            // is refreshed more than once for each Qty or Amount change.
                            _viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Reads the field just assigned. Resetting to 0 re-enters this branch,
                        // which computes Disc as 0, and this call then recomputes Disc with the
                        // reset rate; for example, a rate of 120 on a Gross of 500 ends with Disc
                        // 0.
                        if (discRate > 100)
                        {
                            DiscRate = 0;
                        }
                        Disc = (Gross * DiscRate) / 100;
                        if (_viewModel != null)
                        {
                            _viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // For example, with Gross 100 and Disc 120, Disc is reset to 0. Its nested
                        // notification sets GrossMinusDisc to 100, and this call then sets it to
                        // 100 again from the fields.
                        if (Disc > Gross) Disc = 0;
                        GrossMinusDisc = gross - disc;
                        if (_viewModel != null)
                        {
                            _viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        Net = this.GrossMinusDisc;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Prices the line from the chosen service. Nothing changes unless the view model's
        /// SetRateAndMRPByChangeOfProductOrUnit returns true for the service id. In that case the
        /// header's price list and date pick the rate, and every path without a match sets Amount
        /// and DiscRate to 0.
        /// </summary>
        public void SetAmountByChangeOfProductOrUnitForServices()
        {
            if (_viewModel.SetRateAndMRPByChangeOfProductOrUnit(Services.Id))
            {
                DateTime hDate = _viewModel._headerData.Date;
                long hPriceListId = _viewModel._headerData.PriceList.Id;
                // A header price list id of 0 or less cannot match any rate, so the line is
                // zeroed.
                if (hPriceListId > 0)
                {
                    List<ItemRatesData> IRDList = new List<ItemRatesData>();
                    // While LoginUserOptions.DoNotFetchRatesFromProductMst is set, the list stays
                    // empty and the line is zeroed as if the service had no rates.
                    if (!LoginUserOptions.DoNotFetchRatesFromProductMst) IRDList = _mph.GetMstRatesDataByGivenId(Services.Id);
                    if (IRDList.Count > 0)
                    {
                        // Keeps rates already in effect on the header date for the header price
                        // list, newest first. With rates effective 10 days and 2 days before the
                        // header date, the 2-day one wins, and a rate effective after the header
                        // date is skipped.
                        var DateWiseRD = IRDList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= hDate).Where(rd => rd.PriceList.Id.Equals(hPriceListId));
                        List<ItemRatesData> LIstOfDateWiseRD = DateWiseRD.ToList();
                        if (LIstOfDateWiseRD.Count > 0)
                        {
                            // Amount is set before DiscRate, so Disc is first computed with the
                            // previous rate and then corrected when DiscRate is assigned.
                            Amount = LIstOfDateWiseRD[0].Rate;
                            DiscRate = LIstOfDateWiseRD[0].DiscRate;
                        }
                        else
                        {
                            Amount = 0;
                            DiscRate = 0;
                        }
                    }
                    else
                    {
                        Amount = 0;
                        DiscRate = 0;
                    }
                }
                else
                {
                    Amount = 0;
                    DiscRate = 0;
                }
            }
        }

    }


}
