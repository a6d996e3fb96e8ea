/*
 * Holds the running totals of an imported auto-service bill as bindable properties and recomputes
 * the amounts that depend on them. Each property setter stores its value and calls
 * FirePropertyChanges, which raises PropertyChanged and then, for a few property names, reapplies
 * the bill discount, rounds the bill value, or recomputes balance and refund. Rounding sets
 * BillValue, which re-enters FirePropertyChanges and reruns the balance step, so one change to Net
 * can flow through BillDisc, BillValue, Roundoff and Balance in a single chain. The owning view
 * model's header data supplies the insurance company amount and receives the customer's share of
 * the bill.
 */
using BrivaVio;
using TalleTor;
using Newtonsoft.Json;
using System;
using System.Data.SqlClient;
using System.Windows;
using TalleTor.Constants;

namespace PrivoLia
{
    public class ImportAutoServiceSummaryData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Declarations

        private string lastVNo = string.Empty;
        private decimal charges = 0.0M;
        private decimal deductions = 0.0M;
        private decimal roundoff = 0.0M;
        private decimal billValue = 0.0M;
        private decimal net = 0.0M;
        private decimal qty = 0.0M;
        private decimal qtyInBase = 0.0M;
        private decimal gross = 0.0M;
        private decimal rate = 0.0M;
        private decimal disc = 0.0M;
        private decimal issuedQty = 0.0M;
        private decimal returnedQty = 0.0M;
        private decimal vatRate = 0.0M;
        private decimal vat = 0.0M;
        private decimal payments = 0.0M;
        private decimal adjusted = 0.0M;
        private decimal balance = 0.0M;

        private decimal stRate = 0.0M;
        private decimal st = 0.0M;
        private decimal edCess = 0.0M;
        private decimal shEdCess = 0.0M;

        private decimal refund = 0.0M;
        private decimal advance= 0.0M;
        private decimal amount = 0.0M;

        private decimal labourNet = 0.0M;
        private decimal labourST = 0.0M;
        private decimal labouredCess = 0.0M;
        private decimal labourshEdCess = 0.0M;

        private decimal labourTotalST = 0.0M;
        private decimal totalST = 0.0M;
        private decimal lcGross = 0.0M;
        private decimal totalNet = 0.0M;

        private decimal billDiscRate = 0.0M;
        private decimal billDisc = 0.0M;

        /// <summary>
        /// Starts as an empty MstType rather than null, so the Name comparisons in the rounding
        /// step have an object to read; an empty Name falls through to nearest-rupee rounding.
        /// </summary>
        MstType roundoffType = new MstType();

        private decimal assVal = 0;
        private decimal grossMinusDisc = 0;
        private decimal inclGross = 0;
        private decimal inclDisc = 0;
        /// <summary>
        /// Per-instance switch that turns on refund handling in the balance step even when the
        /// login option for it is off.
        /// </summary>
        private bool isRefundFunctionality = false;

        private decimal lcST = 0;
        private decimal lcAssVal = 0;
        private decimal lcNet = 0;
        private decimal inclLCGross = 0;
        private decimal lcDisc = 0;
        private decimal inclLCDisc = 0;
        #endregion
        /// <summary>
        /// Must be set, with its _headerData present, before any cascading property is set: the
        /// balance step reads the insurance company amount from it, and rounding writes the
        /// customer amount back to it.
        /// </summary>
        ImportAutoServiceViewModel _viewModel;

        public ImportAutoServiceSummaryData(ImportAutoServiceViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    

        #region Properties
        public decimal LCDisc
        {
            get { return lcDisc; }
            set { lcDisc = value; FirePropertyChanges("LCDisc"); }
        }
        public decimal InclLCDisc
        {
            get { return inclLCDisc; }
            set { inclLCDisc = value; FirePropertyChanges("InclLCDisc"); }
        }

        public decimal InclLCGross
        {
            get { return inclLCGross; }
            set { inclLCGross = value; FirePropertyChanges("InclLCGross"); }
        }

        public decimal LCNet
        {
            get { return lcNet; }
            set { lcNet = value; FirePropertyChanges("LCNet"); }
        }

        public decimal LCAssVal
        {
            get { return lcAssVal; }
            set { lcAssVal = value; FirePropertyChanges("LCAssVal"); }
        }

        public decimal LCST
        {
            get { return lcST; }
            set { lcST = value; FirePropertyChanges("LCST"); }
        }

        /// <summary>
        /// Either this flag or the login option is enough to move an overpayment into Refund
        /// instead of leaving Balance negative.
        /// </summary>
        public bool IsRefundFunctionality
        {
            get { return isRefundFunctionality; }
            set { isRefundFunctionality = value; FirePropertyChanges("IsRefundFunctionality"); }
        }


        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value; FirePropertyChanges("InclDisc"); }
        }

        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; FirePropertyChanges("InclGross"); }
        }

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanges("GrossMinusDisc"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanges("AssVal"); }
        }

        /// <summary>
        /// Setting this to null is undone in FirePropertyChanges, which replaces it with a new
        /// MstType and then reruns the rounding.
        /// </summary>
        public MstType RoundoffType
        {
            get { return roundoffType; }
            set { roundoffType = value; FirePropertyChanges("RoundoffType"); }
        }

        /// <summary>
        /// A value set directly here is kept until BillDiscRate changes, or until Net, LabourNet or
        /// TotalNet change while BillDiscRate is above zero; either case overwrites it with the
        /// computed discount.
        /// </summary>
        public decimal BillDisc
        {
            get { return billDisc; }
            set { billDisc = value; FirePropertyChanges("BillDisc"); }
        }
        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set { billDiscRate = value; FirePropertyChanges("BillDiscRate"); }
        }

        public decimal TotalNet
        {
            get { return totalNet; }
            set { totalNet = value; FirePropertyChanges("TotalNet"); }
        }

        public decimal LCGross
        {
            get { return lcGross; }
            set { lcGross = value; FirePropertyChanges("LCGross"); }
        }

        public decimal TotalST
        {
            get { return totalST; }
            set { totalST = value; FirePropertyChanges("TotalST"); }
        }

        public decimal LabourTotalST
        {
            get { return labourTotalST; }
            set { labourTotalST = value; FirePropertyChanges("LabourTotalST"); }
        }
        public decimal LabourNet
        {
            get { return labourNet; }
            set { labourNet = value; FirePropertyChanges("LabourNet"); }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanges("Amount"); }
        }

        public decimal Advance
        {
            get { return advance; }
            set { advance = value; FirePropertyChanges("Advance"); }
        }

        public decimal Refund
        {
            get { return refund; }
            set { refund = value; FirePropertyChanges("Refund"); }
        }
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanges("STRate"); }
        }
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanges("ST"); }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanges("EdCess"); }
        }
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanges("SHEdCess"); }
        }
        public decimal LabourST
        {
            get { return labourST; }
            set { labourST = value; FirePropertyChanges("LabourST"); }
        }
        public decimal LabourEdCess
        {
            get { return labouredCess; }
            set { labouredCess = value; FirePropertyChanges("LabourEdCess"); }
        }
        public decimal LabourSHEdCess
        {
            get { return labourshEdCess; }
            set { labourshEdCess = value; FirePropertyChanges("LabourSHEdCess"); }
        }
        public decimal Payments
        {
            get { return payments; }
            set { payments = value; FirePropertyChanges("Payments"); }
        }
        public decimal Adjusted
        {
            get { return adjusted; }
            set { adjusted = value; FirePropertyChanges("Adjusted"); }
        }
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanges("Balance"); }
        }

        public decimal Charges
        {
            get { return charges; }
            set { charges = value; FirePropertyChanges("Charges"); }
        }
        public decimal Deductions
        {
            get { return deductions; }
            set { deductions = value; FirePropertyChanges("Deductions"); }
        }
        
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value; FirePropertyChanges("LastVNo"); }
        }

        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanges("Roundoff"); }
        }
        /// <summary>
        /// Normally set by the rounding step; each assignment reruns the balance and refund step,
        /// using the new value, because the field is written before the event fires.
        /// </summary>
        public decimal BillValue
        {
            get { return billValue; }
            set { billValue = value; FirePropertyChanges("BillValue"); }
        }
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanges("Qty"); }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanges("QtyInBase"); }
        }

        public decimal IssuedQty
        {
            get { return issuedQty; }
            set { issuedQty = value; FirePropertyChanges("IssuedQty"); }
        }

        public decimal ReturnedQty
        {
            get { return returnedQty; }
            set { returnedQty = value; FirePropertyChanges("ReturnedQty"); }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanges("Rate"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanges("Gross"); }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanges("Disc"); }
        }

        /// <summary>
        /// Changing this reapplies the percentage discount and rounds the bill again, and through
        /// the BillValue change also updates Balance.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanges("Net"); }
        }

        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanges("VATRate"); }
        }

        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanges("VAT"); }
        }
        #endregion

        #region Methods/Functions/Events
        /// <summary>
        /// To fireup registered events when any property of this class is updated
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanges(String propertyName)
        {
            // With no subscriber attached, none of the recalculation below runs, so derived values
            // such as BillDisc, BillValue and Balance stay as they were until a change is made
            // while something is listening.
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners see the changed value itself before any dependent property is
                    // recomputed and raises its own notification.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Net")
                    {
                        // The discount uses net + lcNet + labourNet: 1000 + 200 + 300 = 1500 at 5%
                        // gives 75. Setting BillDisc re-enters this method, which rounds once
                        // there, so rounding runs a second time on the next line with the same
                        // inputs.
                        if (BillDiscRate > 0) BillDisc = (net+lcNet+labourNet) * billDiscRate / 100;
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if(propertyName == "TotalNet")
                    {
                        // Uses the same three-part sum as the Net branch, not totalNet. LCNet is
                        // part of that sum, but a change to LCNet alone reruns nothing; it is
                        // picked up at the next change handled here.
                        if (BillDiscRate > 0) BillDisc = (net + lcNet + labourNet) * billDiscRate / 100;
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if(propertyName == "LabourNet")
                    {
                        if (BillDiscRate > 0) BillDisc = (net + lcNet + labourNet) * billDiscRate / 100;
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if(propertyName == "BillDiscRate")
                    {
                        // Unlike the branches above, this one runs even at a rate of zero, which
                        // resets BillDisc to 0 and drops any discount entered by hand.
                        BillDisc = (net + lcNet + labourNet) * billDiscRate / 100;
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if(propertyName == "BillDisc")
                    {
                        RoundoffCalculationUsingRoundoffType();
                    }
                    else if(propertyName.Equals("BillValue")
                        || propertyName.Equals("Payments")
                        || propertyName.Equals("Adjusted"))
                    {
                        // Only BillValue, Payments and Adjusted rerun this step; Advance and the
                        // insurance amount are read as they stand at that moment. Example: 1000 −
                        // 200 advance − 0 adjusted − 900 payments − 0 insurance gives −100.
                        decimal bal = billValue - advance - adjusted - payments - _viewModel._headerData.InsuranceCompanyAmount;
                        // A negative result first clears Balance to 0; the next check decides
                        // whether the shortfall becomes a refund or a negative balance.
                        if (bal > 0) Balance = bal; else Balance = 0;
                        if (LoginUserOptions.EnableRefundFunctionalityInJobcardInvoice || IsRefundFunctionality)
                        {
                            // With refunds on, −100 becomes Refund 100 and Balance stays 0. A
                            // result of zero or more resets Refund to 0.
                            if (bal < 0) Refund = -bal; else Refund = 0;
                        }
                        else
                        {
                            // With refunds off, Refund is left untouched and the overpayment shows
                            // as a negative Balance, for example −100.
                            if (bal < 0) Balance = bal;
                        }
                        
                    }
                    else if(propertyName == "RoundoffType")
                    {
                        // Assigning a new MstType re-enters this method with a non-null value and
                        // rounds there, so the check below then rounds a second time.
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

        /// <summary>
        /// Rounds the discounted total to a whole rupee according to the name of RoundoffType,
        /// keeps the difference in Roundoff, and passes the customer's share to the header data.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // Net, local customer and labour amounts less the bill discount: 1000 + 200 + 300 − 75
            // = 1425.
            decimal totInclLocalCustomerAmount = (net + lcNet + labourNet) - billDisc;

            // Rounds to the nearest whole number, with halves away from zero: 1234.50 gives 1235
            // and a Roundoff of 0.50.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // BillValue is set before Roundoff, so the balance step it triggers runs while
                // Roundoff still holds its old value.
                BillValue = Math.Round(totInclLocalCustomerAmount, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - totInclLocalCustomerAmount;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Always rounds up to the next whole number: 1234.10 gives 1235 and a Roundoff of
                // 0.90.
                BillValue = Math.Ceiling(totInclLocalCustomerAmount);
                Roundoff = billValue - totInclLocalCustomerAmount;

            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Always rounds down: 1234.90 gives 1234 and a Roundoff of −0.90.
                BillValue = Math.Floor(totInclLocalCustomerAmount);
                Roundoff = billValue - totInclLocalCustomerAmount;
            }
            else
            {
                // Any other name, including empty or null, rounds the same way as Nearest Rupee.
                BillValue = Math.Round(totInclLocalCustomerAmount, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - totInclLocalCustomerAmount;
            }

            // The insurer's amount is subtracted from the rounded bill: a bill value of 1425 with
            // 400 from insurance gives a customer amount of 1025.
            _viewModel._headerData.CustomerAmount = billValue - _viewModel._headerData.InsuranceCompanyAmount;
        }

        /// <summary>
        /// To fireup registered events when any property of this class is updated
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
