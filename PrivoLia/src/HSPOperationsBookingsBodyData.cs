/*
 * Holds one line of an operations booking for data binding and recomputes its money fields through
 * a chain of property-change notifications. Choosing an operation looks up that operation's rate
 * and discount rate for the header's price list and date. Setting Amount or Qty recomputes Gross
 * and Disc, a Disc change recomputes GrossMinusDisc, and that change in turn sets Net. After each
 * step that touches Gross or Disc, the owning view model is asked to refresh its footer totals.
 * The whole chain runs inside FirePropertyChanged and only while something subscribes to
 * PropertyChanged, so a line that is not yet bound keeps whatever values are assigned to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Each CommonMstData property here is replaced with a new empty instance when set to null, so
    /// bound code can read its Id without a null check, but only while a PropertyChanged handler is
    /// attached.
    /// </summary>
    public class HSPOperationsBookingsBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        //keep reference of mainviewmodel
        public HSPOperationsBookingsViewModel _viewModel;
        /// <summary>
        /// Created only by the view-model constructor and read only in
        /// SetAmountByChangeOfProductOrUnitForServices after _viewModel has been checked for null,
        /// so a line built with the parameterless constructor does not reach it through that path.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Gross minus Disc, kept in step by the Disc branch of FirePropertyChanged and copied to
        /// Net whenever it changes.
        /// </summary>
        decimal grossMinusDisc;
        long transId = 0;
        string remarks = string.Empty;
        long againestTransId = 0;
        long pendingSalesAccountId = 0;
        long pendingPartyId = 0;
        long pendingBranchId = 0;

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

        public long AgainestTransId
        {
            get
            {
                return againestTransId;
            }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }

        public long PendingSalesAccountId
        {
            get
            {
                return pendingSalesAccountId;
            }
            set
            {
                pendingSalesAccountId = value;
                FirePropertyChanged("PendingSalesAccountId");
            }
        }

        public long PendingPartyId
        {
            get
            {
                return pendingPartyId;
            }
            set
            {
                pendingPartyId = value;
                FirePropertyChanged("PendingPartyId");
            }
        }

        public long PendingBranchId
        {
            get
            {
                return pendingBranchId;
            }
            set
            {
                pendingBranchId = value;
                FirePropertyChanged("PendingBranchId");
            }
        }

        /// <summary>
        /// Doctor, Medicines and Operations start as empty items rather than null, so bindings can
        /// read their Id before anything is chosen.
        /// </summary>
        CommonMstData doctor = new CommonMstData();
        public CommonMstData Doctor
        {
            get
            {
                return doctor;
            }
            set
            {
                doctor = value;
                FirePropertyChanged("Doctor");
            }
        }

        DateTime visitDate = DateTime.Now;
        public DateTime VisitDate
        {
            get
            {
                return visitDate;
            }
            set
            {
                visitDate = value;
                FirePropertyChanged("VisitDate");
            }
        }

        string visitTime = string.Empty;
        public string VisitTime
        {
            get
            {
                return visitTime;
            }
            set
            {
                visitTime = value;
                FirePropertyChanged("VisitTime");
            }
        }

        CommonMstData medicines = new CommonMstData();
        public CommonMstData Medicines
        {
            get
            {
                return medicines;
            }
            set
            {
                medicines = value;
                FirePropertyChanged("Medicines");
            }
        }

        decimal medicineQty = 0;
        public decimal MedicineQty
        {
            get
            {
                return medicineQty;
            }
            set
            {
                medicineQty = value;
                FirePropertyChanged("MedicineQty");
            }
        }

        string route = string.Empty;
        public string Route
        {
            get
            {
                return route;
            }
            set
            {
                route = value;
                FirePropertyChanged("Route");
            }
        }

        string frequency = string.Empty;
        public string Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                frequency = value;
                FirePropertyChanged("Frequency");
            }
        }

        string food = string.Empty;
        public string Food
        {
            get
            {
                return food;
            }
            set
            {
                food = value;
                FirePropertyChanged("Food");
            }
        }

        string duration = string.Empty;
        public string Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
                FirePropertyChanged("Duration");
            }
        }

        string lineInfo = string.Empty;
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        decimal gross=0;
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

        /// <summary>
        /// A new line starts with a quantity of 1, so once the line is bound the first Amount
        /// assigned also becomes its Gross, for example Amount 150 gives Gross 150.
        /// </summary>
        decimal qty = 1;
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

        string narration1 = string.Empty;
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

        string narration2 = string.Empty;
        public string Narration2
        {
            get
            {
                return narration2;
            }
            set
            {
                narration2 = value;
                FirePropertyChanged("Narration2");
            }
        }

        string code = string.Empty;
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        string description = string.Empty;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        decimal pendingBalanceQty = 0;

        public decimal PendingBalanceQty
        {
            get
            {
                return pendingBalanceQty;
            }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }

        string pendingDate = string.Empty;

        public string PendingDate
        {
            get
            {
                return pendingDate;
            }
            set
            {
                pendingDate = value;
                FirePropertyChanged("PendingDate");
            }
        }

        decimal pendingQty = 0;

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

        string services1 = string.Empty;

        public string Services1
        {
            get
            {
                return services1;
            }
            set
            {
                services1 = value;
                FirePropertyChanged("Services1");
            }
        }

        string voucherNo = string.Empty;

        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        decimal discRate = 0;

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

        decimal disc = 0;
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

        decimal net = 0;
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

        string narration = string.Empty;
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                FirePropertyChanged("Narration");
            }
        }

        long againstRNo = 0;

        public long AgainstRNo
        {
            get
            {
                return againstRNo;
            }
            set
            {
                againstRNo = value;
                FirePropertyChanged("AgainstRNo");
            }
        }

        CommonMstData operations = new CommonMstData();
        public CommonMstData Operations
        {
            get
            {
                return operations;
            }
            set
            {
                operations = value;
                FirePropertyChanged("Operations");
            }
        }

        int rNo = 0;

        /// <summary>
        /// Unlike most properties here, RNo raises no change notification, so bound views are not
        /// told when it changes.
        /// </summary>
        public int RNo
        {
            get
            {
                return rNo;
            }

            set
            {
                rNo = value;
            }
        }

        int pendingTypeId = 0;
        public int PendingTypeId
        {
            get
            {
                return pendingTypeId;
            }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }

        string toolTip = string.Empty;

        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        string errorLabel = string.Empty;

        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        long pendingId = 0;

        public long PendingId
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

        decimal amount = 0;
        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }

        //internal id
        public long TransId
        {
            get
            {
                return transId;
            }
            // Like RNo, this setter raises no notification.
            set
            {
                transId = value;
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        long mstId = 0;

        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        /// <summary>
        /// Use this constructor for lines that reprice and update the footer. The parameterless one
        /// leaves _viewModel and _mph null, so SetAmountByChangeOfProductOrUnitForServices does
        /// not reprice such a line when Operations changes.
        /// </summary>
        public HSPOperationsBookingsBodyData(HSPOperationsBookingsViewModel viewModel)
        {
            //set the parent viewmodel
            _viewModel = viewModel;
            // The helper is made once per line and is used to read the stored rates of that line's
            // operation.
            _mph = new MasterPropertiesHelper(); 
        }

        public HSPOperationsBookingsBodyData()
        {

        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the name and then runs the dependent step for that property.
        /// Nothing happens when no handler is attached or the name is null or empty, so none of the
        /// recalculation or null replacement below runs for an unbound line. Assignments inside the
        /// branches go through the property setters and so re-enter this method, and the nested
        /// branch finishes before the outer one continues.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!(string.IsNullOrEmpty(propertyName)))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // A null operation is swapped for an empty one. That assignment re-enters this
                    // method and reprices once, and the check below then reprices again with the
                    // same empty item.
                    if (propertyName.Equals("Operations"))
                    {
                        if (Operations == null)
                        {
                            Operations = new CommonMstData();
                        }
                        if (Operations != null)
                        {
                            SetAmountByChangeOfProductOrUnitForServices();
                        }
                    }
                    else if (propertyName == "Medicines")
                    {
                        if (Medicines == null)
                        {
                            Medicines = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Doctor")
                    {
                        if (Doctor == null)
                        {
                            Doctor = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Amount"))
                    {
                        // Example: Qty 2 and Amount 150 give Gross 300. With DiscRate 10, Disc
                        // becomes 30, and Disc's own branch sets GrossMinusDisc and Net to 270
                        // before the footer is refreshed here. Disc is recomputed here because
                        // assigning Gross has no branch of its own.
                        Gross = Qty * Amount;
                        Disc = (Gross * DiscRate) / 100;
                        if (_viewModel != null)
                        {
                            _viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {         
                        // Rates above 100 are reset to 0. The reset re-enters this branch with 0
                        // and sets Disc to 0, and the line after this block then sets it to 0
                        // again.
                        if(DiscRate > 100)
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
                        // A discount larger than Gross is cleared. The nested Disc branch then
                        // sets GrossMinusDisc to the full Gross, and the line below repeats that
                        // with Disc now 0. Example: Gross 300 and Disc 350 leave Disc 0 and Net
                        // 300.
                        if (Disc > Gross)
                            Disc = 0;
                        GrossMinusDisc = Gross - Disc;
                        if (_viewModel != null)
                        {
                            _viewModel.UpdateFooterData();
                        }
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // Net follows GrossMinusDisc one-to-one, so a value assigned to Net
                        // directly lasts only until GrossMinusDisc next changes.
                        Net = GrossMinusDisc;
                    }
                }
            }
        }
        /// <summary>
        /// Reprices the line for its current operation. It does nothing unless a view model is
        /// attached and that view model's SetRateAndMRPByChangeOfProductOrUnit returns true for the
        /// operation's Id; otherwise Amount and DiscRate keep their values. When it runs, Amount
        /// and DiscRate end as the chosen rate's values or as 0. Amount is set first, so the later
        /// DiscRate assignment recomputes Disc against the new Gross.
        /// </summary>
        public void SetAmountByChangeOfProductOrUnitForServices()
        {
            //set normal sales amounts
            if (_viewModel != null && _viewModel.SetRateAndMRPByChangeOfProductOrUnit(Operations.Id))
            {
                DateTime headerDate = _viewModel._headerData.Date;
                long headerPriceListId = _viewModel._headerData.PriceList.Id;
                // Without a price list on the header (Id 0 or less) there is nothing to match
                // rates against, so the line is zeroed.
                if (headerPriceListId > 0)
                {
                    List<ItemRatesData> userRateData = new List<ItemRatesData>();
                    // When this user option is set, no rates are read, and the empty list leads to
                    // an Amount and DiscRate of 0.
                    if (!LoginUserOptions.DoNotFetchRatesFromProductMst)
                        userRateData = _mph.GetMstRatesDataByGivenId(Operations.Id);

                    if (userRateData.Count > 0)
                    {
                        // Keeps only rates for the header's price list that took effect on or
                        // before the header date, ordered newest first, so element 0 is the rate
                        // in force. Example: a rate of 100 from day 1 and 120 from day 10, with a
                        // header date of day 5, leave only the first, so Amount becomes 100; on
                        // day 12 both pass and 120 wins.
                        var todayValidUserRates = userRateData.OrderByDescending(rd => rd.EffectiveFrom).Where
                            (rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId));
                        List<ItemRatesData> rateDataList = todayValidUserRates.ToList();
                        if (rateDataList.Count > 0)
                        {
                            // The discount rate comes from the same rate record as the amount, not
                            // from the header.
                            Amount = rateDataList[0].Rate;
                            DiscRate = rateDataList[0].DiscRate;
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
                { Amount = 0; DiscRate = 0; }
            }
        }

    }
}
