/*
 * Holds the summary figures of a service bill as decimal properties that raise PropertyChanged,
 * and recomputes dependent figures inside the shared notifier. A change to Net, LabourNet,
 * TotalNet or BillDiscRate recomputes BillDisc from net + lcNet + labourNet, which leads to a new
 * rounded BillValue and Roundoff. The BillValue change in turn recomputes Balance, and possibly
 * Refund, from advance, payments, adjustments and the view model's insurance amount. The rounding
 * step also writes CustomerAmount on the view model's header data, so the AutoServiceViewModel
 * passed in must be set up before any of these properties change. Every one of these cascades runs
 * only while some handler is subscribed to PropertyChanged.
 */
namespace PrivoLia.AutoModel {
    using TalleTor.Constants;
    using System;
    using System.ComponentModel;
    
    /// <summary>
    /// Setters store first and notify second, so handlers and the recalculation in the notifier
    /// always read the new value.
    /// </summary>
    public class AutoServiceChargesDeductionSummaryData : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Starts empty rather than null, so LastVNo returns a string before any value is assigned.
        /// </summary>
        private string lastVNo = string.Empty;
        
        /// <summary>
        /// All decimal fields start at zero, so every formula below treats an unset figure as
        /// nothing charged, paid or discounted.
        /// </summary>
        private decimal charges = default(decimal);
        
        private decimal deductions = default(decimal);
        
        private decimal roundoff = default(decimal);
        
        private decimal billValue = default(decimal);
        
        /// <summary>
        /// net, lcNet and labourNet are summed into the pre-discount total used for both BillDisc
        /// and BillValue; the fields, not the properties, are read there.
        /// </summary>
        private decimal net = default(decimal);
        
        private decimal qty = default(decimal);
        
        private decimal qtyInBase = default(decimal);
        
        private decimal gross = default(decimal);
        
        private decimal rate = default(decimal);
        
        private decimal disc = default(decimal);
        
        private decimal issuedQty = default(decimal);
        
        private decimal returnedQty = default(decimal);
        
        private decimal vatRate = default(decimal);
        
        private decimal vat = default(decimal);
        
        private decimal payments = default(decimal);
        
        private decimal adjusted = default(decimal);
        
        private decimal balance = default(decimal);
        
        private decimal stRate = default(decimal);
        
        private decimal st = default(decimal);
        
        private decimal edCess = default(decimal);
        
        private decimal shEdCess = default(decimal);
        
        private decimal refund = default(decimal);
        
        private decimal advance = default(decimal);

        private decimal amount = default(decimal);
        
        private decimal labourNet = default(decimal);
        
        private decimal labourST = default(decimal);
        
        private decimal labouredCess = default(decimal);
        
        private decimal labourshEdCess = default(decimal);
        
        private decimal labourTotalST = default(decimal);
        
        private decimal totalST = default(decimal);
        
        private decimal lcGross = default(decimal);
        
        private decimal totalNet = default(decimal);
        
        /// <summary>
        /// A percentage: BillDisc is (net + lcNet + labourNet) * billDiscRate / 100, and while it
        /// is zero or less a change of a net leaves BillDisc as it is.
        /// </summary>
        private decimal billDiscRate = default(decimal);
        
        private decimal billDisc = default(decimal);

        /// <summary>
        /// Starts as a fresh MstType, not null, because the rounding step reads RoundoffType.Name
        /// with no null check of its own.
        /// </summary>
        private MstType roundoffType = new MstType();

        private decimal assVal = default(decimal);
        
        private decimal grossMinusDisc = default(decimal);
        
        private decimal inclGross = default(decimal);
        
        private decimal inclDisc = default(decimal);
        
        /// <summary>
        /// Either this flag or the login option EnableRefundFunctionalityInJobcardInvoice turns a
        /// negative outstanding amount into a positive Refund instead of a negative Balance.
        /// </summary>
        private bool isRefundFunctionality = false;
        
        private decimal lcST = default(decimal);
        
        private decimal lcAssVal = default(decimal);
        
        private decimal lcNet = default(decimal);
        
        private decimal inclLCGross = default(decimal);

        private decimal lcDisc = default(decimal);

        private decimal inclLCDisc = default(decimal);
        
        private decimal cst = default(decimal);
        
        private decimal lcVAT = default(decimal);

        private decimal lcCST = default(decimal);

        private decimal labourVAT = default(decimal);
        
        private decimal labourCST = default(decimal);

        private decimal cess = default(decimal);

        private decimal labourCess = default(decimal);

        private decimal lcCess = default(decimal);

        /// <summary>
        /// Read for the menu ids and header data in the balance branch and written to in the
        /// rounding step; it is the only link back to the bill header.
        /// </summary>
        private AutoServiceViewModel _viewModel;

        #region Properties For Cess/ST
        public decimal LCCess
        {
            get
            {
                return lcCess;
            }
            set
            {
                lcCess = value;
                FirePropertyChanges("LCCess");
            }
        }

        public decimal LabourCess
        {
            get
            {
                return labourCess;
            }
            set
            {
                labourCess = value;
                FirePropertyChanges("LabourCess");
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
                FirePropertyChanges("Cess");
            }
        }

        public decimal LabourCST
        {
            get
            {
                return labourCST;
            }
            set
            {
                labourCST = value;
                FirePropertyChanges("LabourCST");
            }
        }

        public decimal LabourVAT
        {
            get
            {
                return labourVAT;
            }
            set
            {
                labourVAT = value;
                FirePropertyChanges("LabourVAT");
            }
        }

        public decimal LCCST
        {
            get
            {
                return lcCST;
            }
            set
            {
                lcCST = value;
                FirePropertyChanges("LCCST");
            }
        }

        public decimal LCVAT
        {
            get
            {
                return lcVAT;
            }
            set
            {
                lcVAT = value;
                FirePropertyChanges("LCVAT");
            }
        }

        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
        }

        public decimal LCDisc
        {
            get
            {
                return lcDisc;
            }
            set
            {
                lcDisc = value;
                FirePropertyChanges("LCDisc");
            }
        }
        
        public decimal InclLCDisc
        {
            get
            {
                return inclLCDisc;
            }
            set
            {
                inclLCDisc = value;
                FirePropertyChanges("InclLCDisc");
            }
        }

        public decimal InclLCGross
        {
            get
            {
                return inclLCGross;
            }
            set
            {
                inclLCGross = value;
                FirePropertyChanges("InclLCGross");
            }
        }

        /// <summary>
        /// Changing LCNet raises only its own notification; its value enters BillDisc and BillValue
        /// the next time Net, LabourNet, TotalNet, BillDiscRate, BillDisc or RoundoffType changes.
        /// </summary>
        public decimal LCNet
        {
            get
            {
                return lcNet;
            }
            set
            {
                lcNet = value;
                FirePropertyChanges("LCNet");
            }
        }

        public decimal LCAssVal
        {
            get
            {
                return lcAssVal;
            }
            set
            {
                lcAssVal = value;
                FirePropertyChanges("LCAssVal");
            }
        }

        public decimal LCST
        {
            get
            {
                return lcST;
            }
            set
            {
                lcST = value;
                FirePropertyChanges("LCST");
            }
        }

        public bool IsRefundFunctionality
        {
            get
            {
                return isRefundFunctionality;
            }
            set
            {
                isRefundFunctionality = value;
                FirePropertyChanges("IsRefundFunctionality");
            }
        }

        public decimal InclDisc
        {
            get
            {
                return inclDisc;
            }
            set
            {
                inclDisc = value;
                FirePropertyChanges("InclDisc");
            }
        }

        public decimal InclGross
        {
            get
            {
                return inclGross;
            }
            set
            {
                inclGross = value;
                FirePropertyChanges("InclGross");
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
                FirePropertyChanges("GrossMinusDisc");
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
                FirePropertyChanges("AssVal");
            }
        }

        public MstType RoundoffType
        {
            get
            {
                return roundoffType;
            }
            set
            {
                roundoffType = value;
                FirePropertyChanges("RoundoffType");
            }
        }

        /// <summary>
        /// Setting it directly reruns rounding with the given amount; a later Net, LabourNet or
        /// TotalNet change while the rate is positive overwrites it.
        /// </summary>
        public decimal BillDisc
        {
            get
            {
                return billDisc;
            }
            set
            {
                billDisc = value;
                FirePropertyChanges("BillDisc");
            }
        }

        /// <summary>
        /// Any change, including one to zero, recalculates BillDisc, so a rate of 0 sets BillDisc
        /// to 0.
        /// </summary>
        public decimal BillDiscRate
        {
            get
            {
                return billDiscRate;
            }
            set
            {
                billDiscRate = value;
                FirePropertyChanges("BillDiscRate");
            }
        }

        /// <summary>
        /// Its own value is not used in any calculation here; changing it only reruns the discount
        /// and rounding from net, lcNet and labourNet.
        /// </summary>
        public decimal TotalNet
        {
            get
            {
                return totalNet;
            }
            set
            {
                totalNet = value;
                FirePropertyChanges("TotalNet");
            }
        }

        public decimal LCGross
        {
            get
            {
                return lcGross;
            }
            set
            {
                lcGross = value;
                FirePropertyChanges("LCGross");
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
                FirePropertyChanges("TotalST");
            }
        }

        public decimal LabourTotalST
        {
            get
            {
                return labourTotalST;
            }
            set
            {
                labourTotalST = value;
                FirePropertyChanges("LabourTotalST");
            }
        }

        public decimal LabourNet
        {
            get
            {
                return labourNet;
            }
            set
            {
                labourNet = value;
                FirePropertyChanges("LabourNet");
            }
        }

        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                FirePropertyChanges("Amount");
            }
        }

        /// <summary>
        /// Advance is subtracted in the balance formula, but changing it does not recompute
        /// Balance; that happens only on BillValue, Payments or Adjusted.
        /// </summary>
        public decimal Advance
        {
            get
            {
                return advance;
            }
            set
            {
                advance = value;
                FirePropertyChanges("Advance");
            }
        }

        /// <summary>
        /// Written only by the balance branch while refunds are enabled; otherwise it keeps its
        /// last value.
        /// </summary>
        public decimal Refund
        {
            get
            {
                return refund;
            }
            set
            {
                refund = value;
                FirePropertyChanges("Refund");
            }
        }

        public decimal STRate
        {
            get
            {
                return stRate;
            }
            set
            {
                stRate = value;
                FirePropertyChanges("STRate");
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
                FirePropertyChanges("ST");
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
                FirePropertyChanges("EdCess");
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
                FirePropertyChanges("SHEdCess");
            }
        }

        public decimal LabourST
        {
            get
            {
                return labourST;
            }
            set
            {
                labourST = value;
                FirePropertyChanges("LabourST");
            }
        }

        public decimal LabourEdCess
        {
            get
            {
                return labouredCess;
            }
            set
            {
                labouredCess = value;
                FirePropertyChanges("LabourEdCess");
            }
        }

        public decimal LabourSHEdCess
        {
            get
            {
                return labourshEdCess;
            }
            set
            {
                labourshEdCess = value;
                FirePropertyChanges("LabourSHEdCess");
            }
        }
        #endregion

        #region Properties
        public decimal Payments
        {
            get
            {
                return payments;
            }
            set
            {
                payments = value;
                FirePropertyChanges("Payments");
            }
        }

        public decimal Adjusted
        {
            get
            {
                return adjusted;
            }
            set
            {
                adjusted = value;
               FirePropertyChanges("Adjusted");
            }
        }

        /// <summary>
        /// Can end up negative only when refunds are disabled, or on the job card bill path, where
        /// no clamp is applied.
        /// </summary>
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }

        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
                FirePropertyChanges("Charges");
            }
        }

        public decimal Deductions
        {
            get
            {
                return deductions;
            }
            set
            {
                deductions = value;
                FirePropertyChanges("Deductions");
            }
        }

        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        /// <summary>
        /// Signed: BillValue minus the discounted total, e.g. -0.60 when 1424.60 is floored to
        /// 1424.
        /// </summary>
        public decimal Roundoff
        {
            get
            {
                return roundoff;
            }
            set
            {
                roundoff = value;
                FirePropertyChanges("Roundoff");
            }
        }

        /// <summary>
        /// Normally produced by the rounding step; setting it, directly or through that step,
        /// recomputes Balance.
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
                FirePropertyChanges("BillValue");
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
                FirePropertyChanges("Qty");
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
                FirePropertyChanges("QtyInBase");
            }
        }

        public decimal IssuedQty
        {
            get
            {
                return issuedQty;
            }
            set
            {
                issuedQty = value;
                FirePropertyChanges("IssuedQty");
            }
        }

        public decimal ReturnedQty
        {
            get
            {
                return returnedQty;
            }
            set
            {
                returnedQty = value;
                FirePropertyChanges("ReturnedQty");
            }
        }

        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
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
                FirePropertyChanges("Gross");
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
                FirePropertyChanges("Disc");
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
                FirePropertyChanges("Net");
            }
        }

        public decimal VATRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
                FirePropertyChanges("VATRate");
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
                FirePropertyChanges("VAT");
            }
        }
        #endregion

        /// <summary>
        /// Keeps the view model for later reads and writes; nothing is calculated until a property
        /// changes.
        /// </summary>
        public AutoServiceChargesDeductionSummaryData(AutoServiceViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Subscribing here is what enables the recalculations; with no subscriber, setters only
        /// store values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the change for the named property, then runs the dependent calculation for it.
        /// The cascade recurses through setters: BillDiscRate sets BillDisc, whose own notification
        /// reruns rounding, which sets BillValue, which recomputes Balance; so one change can raise
        /// several notifications and run rounding more than once.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // Without a subscriber nothing below runs, including the derived updates.
            if(PropertyChanged != null)
            {
                if(!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners see the new value before the dependent figures are updated, so
                    // they can briefly observe an older BillDisc or BillValue.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Net")
                    {
                        // Example: net 1000, lcNet 200, labourNet 300 at rate 5 gives BillDisc =
                        // 1500 * 5 / 100 = 75. A rate of zero keeps whatever BillDisc already
                        // holds.
                        if (BillDiscRate > 0)
                            BillDisc = (net + lcNet + labourNet) * billDiscRate / 100;
                        // Needed even when BillDisc is unchanged, since the net change alone
                        // shifts BillValue; when BillDisc did change, its own notification has
                        // already rounded once.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "TotalNet")
                    {
                        // Same formula as for Net; TotalNet itself is not part of it.
                        if (BillDiscRate > 0)
                            BillDisc = (net + lcNet + labourNet) * billDiscRate / 100;
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "LabourNet")
                    {
                        if (BillDiscRate > 0)
                            BillDisc = (net + lcNet + labourNet) * billDiscRate / 100;
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "BillDiscRate")
                    {
                        // No rate check here, so setting the rate to 0 clears BillDisc to 0. The
                        // BillDisc setter already reruns rounding; the call after it runs it again
                        // with the same inputs.
                        BillDisc = (net + lcNet + labourNet) * billDiscRate / 100;
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName == "BillDisc")
                    {
                        // A direct BillDisc change only needs new rounding; the rate is not
                        // derived back from it.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if (propertyName.Equals("BillValue") || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                    {
                        // The two menu ids pick the formula: if either equals AutoJobcardBill, the
                        // simpler formula in the else branch applies.
                        if (_viewModel._menuItemId != Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.AutoJobcardBill)
                            && _viewModel._baseMenuItemId != Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.AutoJobcardBill))
                        {
                            // Example: BillValue 1425, Advance 500, Adjusted 0, Payments 1000 and
                            // insurance 0 give temp1 = -75.
                            var temp1 = BillValue - Advance - Adjusted - Payments - _viewModel._headerData.InsuranceCompanyAmount;
                            // Balance is first clamped at zero; a negative temp1 is then routed to
                            // Refund or back into Balance below.
                            if (temp1 > 0)
                                Balance = temp1;
                            else
                                Balance = 0;
                            // Example continued: with refunds on, Balance 0 and Refund 75; with
                            // temp1 200 instead, Balance 200 and Refund 0.
                            if (LoginUserOptions.EnableRefundFunctionalityInJobcardInvoice || IsRefundFunctionality)
                            {
                                if (temp1 < 0)
                                    Refund = -temp1;
                                else
                                    Refund = 0;
                            }
                            else
                            {
                                // With refunds off, a negative amount stays as a negative Balance,
                                // e.g. -75, and Refund keeps its value; Balance is set twice in
                                // that case, raising two notifications.
                                if (temp1 < 0)
                                    Balance = temp1;
                            }
                        }
                        else
                        {
                            // Advance and the insurance amount are not subtracted on this path,
                            // and Refund is not touched.
                            Balance = BillValue - Adjusted - Payments;
                        }
                    }
                    else if (propertyName == "RoundoffType")
                    {
                        // Replacing null assigns through the setter, which re-enters this branch
                        // with a non-null type and rounds there.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new MstType();
                        }

                        // Always true at this point, so rounding runs here too; after a null it
                        // therefore runs twice.
                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Derives BillValue and Roundoff from net + lcNet + labourNet - billDisc using the rule
        /// named by RoundoffType.Name, then pushes the customer's share to the header; setting
        /// BillValue here triggers the balance recalculation.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // Reads fields directly, so it uses the latest stored values even in the middle of a
            // cascade.
            var temp1 = (net + lcNet + labourNet) - billDisc;
            // Names are matched exactly, case included; any other name falls to the default
            // branch, which rounds like Nearest Rupee.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // AwayFromZero sends halves outward: 1424.50 becomes 1425 and -2.5 becomes -3. For
                // 1424.60, BillValue is 1425 and Roundoff 0.40.
                BillValue = Math.Round(temp1, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - temp1;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling moves any fraction up to the next whole number: 1424.10 becomes 1425
                // with Roundoff 0.90; a whole value stays as is.
                BillValue = Math.Ceiling(temp1);
                Roundoff = BillValue - temp1;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Floor drops any fraction: 1424.60 becomes 1424 with Roundoff -0.60.
                BillValue = Math.Floor(temp1);
                Roundoff = BillValue - temp1;
            }
            else
            {
                BillValue = Math.Round(temp1, 0, MidpointRounding.AwayFromZero);
                Roundoff = BillValue - temp1;
            }

            // Runs after BillValue is set, so it uses the rounded value; e.g. BillValue 1425 with
            // insurance 400 gives CustomerAmount 1025.
            _viewModel._headerData.CustomerAmount = BillValue - _viewModel._headerData.InsuranceCompanyAmount;
        }
    }
}
