/*
 * Holds the footer totals of a purchase voucher as bindable properties and keeps them consistent
 * with each other. Each setter stores its value and calls FirePropertyChanges, which raises
 * PropertyChanged and then, for certain property names, recomputes dependent totals through
 * further setters. A change to Net, TotalCharges, Deductions, OtherCosts, TCSAmount, the bill
 * discount or RoundoffType reruns RoundoffCalculationUsingRoundoffType, which sets BillValue and
 * Roundoff. The BillValue change then updates TotalBillValue, AfterTDS and Balance. ICValue and
 * AssVal changes spread the ICValue amount over the view model's rows in ApplyNLCRowWise. The
 * recalculations read the backing fields, two LoginUserOptions flags and the rows of the view
 * model given to the constructor.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using TalleTor.Constants;
using System.Windows;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Bindable summary object whose setters form a cascade: setting one total can set several
    /// others. Assigning a backing field directly inside the class skips that cascade, while
    /// assigning through a property runs it.
    /// </summary>
    public class PurchaseVouchersSummaryData:INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Backing fields for the quantity and value totals. Recalculations read these fields
        /// directly, so each one holds the last value passed to its setter.
        /// </summary>
        private decimal freeQty=decimal.Zero, qty = decimal.Zero, qtyInBase = decimal.Zero, gross = decimal.Zero, disc = decimal.Zero, grossMinusDisc = decimal.Zero, assVal = decimal.Zero;
        private decimal st = decimal.Zero, edCess = decimal.Zero, shEdCess = decimal.Zero, assValForVAT = decimal.Zero, vat = decimal.Zero, cst = decimal.Zero, net = decimal.Zero;
        private decimal charges = decimal.Zero, deductions = decimal.Zero;
        /// <summary>
        /// Starts as an empty MstType rather than null, so RoundoffCalculationUsingRoundoffType can
        /// read RoundoffType.Name before any type has been chosen.
        /// </summary>
        private MstType roundoffType = new MstType();
        /// <summary>
        /// billValue, roundoff, billDisc, adjusted, payments and tdsAmounttoDeduct are the inputs
        /// of the Balance and AfterTDS arithmetic in FirePropertyChanges.
        /// </summary>
        private decimal roundoff = decimal.Zero, billDiscRate = decimal.Zero, billDisc = decimal.Zero, billValue = decimal.Zero,adjusted=decimal.Zero, payments=decimal.Zero, balance=decimal.Zero, tdsAmounttoDeduct=decimal.Zero;
        private decimal afterTDS = decimal.Zero;
        private decimal totalQty = decimal.Zero, acceptedQty = decimal.Zero, rejectedQty = decimal.Zero;
        private decimal addlDisc = decimal.Zero;
        private decimal addlDiscRate = decimal.Zero;

        private decimal unitWeight=decimal.Zero;
        private decimal totalWeight = decimal.Zero;
        private int rowCount = 0;

        /// <summary>
        /// Set to true while the RoundoffType branch recalculates, so that the Roundoff branch does
        /// not overwrite the BillValue that was just rounded.
        /// </summary>
        private bool isRoundoffTypeChanged = false;
        #endregion

        #region Added Variables
        decimal inclGross=decimal.Zero;
        /// <summary>
        /// totalCharges, rather than charges, is the figure that enters every bill value formula in
        /// this class.
        /// </summary>
        decimal inclDisc=decimal.Zero, totalBillValue=decimal.Zero,bED=decimal.Zero, chargesVAT = decimal.Zero, totalCharges = decimal.Zero;
        decimal chargesCST=decimal.Zero;
        decimal baPendingValue=decimal.Zero, baPendingBalalnce=decimal.Zero;
        private decimal cess = decimal.Zero;
        long footerPendingId=0;
        long footerPendingIdforCForm = 0;
         decimal salesDiscAmount=decimal.Zero;
         long footerPendingIdForAuth = 0;

         decimal nLC = decimal.Zero, nLCInCC = decimal.Zero;
         string narration1=string.Empty,narration5=string.Empty;
         decimal lWC=decimal.Zero, lWCInCC=decimal.Zero, lC=decimal.Zero, lCInCC=decimal.Zero, lCPU=decimal.Zero,lCPUInCC=decimal.Zero , sRateGross = decimal.Zero, sRateAssVal = decimal.Zero;
         decimal lWIC = decimal.Zero, lWICInCC = decimal.Zero;
        #endregion
        #region Additional Added Variables
         /// <summary>
         /// tCSAmount is added to the bill value in the Roundoff branch in every case, but in
         /// TCSCalculations only when TCS is enabled. bVBeforeTCS keeps the value from just before
         /// that addition.
         /// </summary>
         decimal tCSAmount=decimal.Zero,bVBeforeTCS=decimal.Zero,addlDiscBase=decimal.Zero, inclAddlDiscBase = decimal.Zero;
         decimal inclAddlDisc=decimal.Zero, totalDisc=decimal.Zero, inclTotalDisc=decimal.Zero;
         decimal grossInCC=decimal.Zero, discInCC=decimal.Zero, vatInCC=decimal.Zero,netInCC=decimal.Zero,gmdInCC=decimal.Zero,assValInCC=decimal.Zero;
         decimal otherCosts=decimal.Zero, allocatedCosts=decimal.Zero, iCValue=decimal.Zero,allocatedTaxes=decimal.Zero, allocatedTaxesInCC=decimal.Zero,allocatedCharges=decimal.Zero,allocatedChargesInCC=decimal.Zero,allocatedDeduction=decimal.Zero,allocatedDeductionInCC=decimal.Zero,allocatedOtherCost=decimal.Zero,allocatedOtherCostInCC=decimal.Zero,totalValue=decimal.Zero, totalValueInCC=decimal.Zero,landedCostPerUnit=decimal.Zero,landedCostPerUnitInCC=decimal.Zero;
        #endregion
         /// <summary>
         /// Starting the event with an empty handler means the null check in FirePropertyChanges
         /// passes even when the view has not subscribed yet, so the recalculation cascade still
         /// runs.
         /// </summary>
         public event PropertyChangedEventHandler PropertyChanged=delegate { };
         PurchaseVouchersViewModel _viewModel;
         /// <summary>
         /// The view model is kept so that the cascade can reach its row collection
         /// (_bodyDataSource) and header exchange rate. The TotalCharges and BillDiscRate branches
         /// loop over those rows without checking them for null.
         /// </summary>
         public PurchaseVouchersSummaryData(PurchaseVouchersViewModel viewModel)
         {
             _viewModel = viewModel;
         }

         #region Additional Added Properties
         /// <summary>
         /// Plain bindable values that raise only their own change notice, because
         /// FirePropertyChanges has no branch for these names.
         /// </summary>
         public decimal LWICInCC
         {
             get { return lWICInCC; }
             set { lWICInCC = value; FirePropertyChanges("LWICInCC"); }
         }
         public decimal LWIC
         {
             get { return lWIC; }
             set { lWIC = value; FirePropertyChanges("LWIC"); }
         }
         public decimal LCPUInCC
         { get { return lCPUInCC; } set { lCPUInCC = value; FirePropertyChanges("LCPUInCC"); } }
         public decimal LCPU
         {
             get { return lCPU; }
             set { lCPU = value; FirePropertyChanges("LCPU"); }
         }
         public decimal LCInCC
         {
             get { return lCInCC; }
             set { lCInCC = value; FirePropertyChanges("LCInCC"); }
         }
         public decimal LC
         {
             get { return lC; }
             set { lC = value; FirePropertyChanges("LC"); }
         }
         public decimal LWCInCC
         {
             get { return lWCInCC; }
             set { lWCInCC = value; FirePropertyChanges("LWCInCC"); }
         }
         public decimal LWC
         {
             get { return lWC; }
             set { lWC = value; FirePropertyChanges("LWC"); }
         }
         public string Narration5
         {
             get { return narration5; }
             set { narration5 = value; FirePropertyChanges("Narration5"); }
         }
         public string Narration1
         {
             get { return narration1; }
             set { narration1 = value; FirePropertyChanges("Narration1"); }
         }
         /// <summary>
         /// NLC and NLCInCC are written by ApplyNLCRowWise as the sums of the row values of the
         /// same names.
         /// </summary>
         public decimal NLCInCC
         {
             get { return nLCInCC; }
             set { nLCInCC = value; FirePropertyChanges("NLCInCC"); }
         }
         public decimal NLC
         {
             get { return nLC; }
             set { nLC = value; FirePropertyChanges("NLC"); }
         }
         /// <summary>
         /// The three footer pending ids only store a value and raise a notice; nothing in this
         /// class reads them.
         /// </summary>
         public long FooterPendingIdForAuth
         {
             get { return footerPendingIdForAuth; }
             set { footerPendingIdForAuth = value;FirePropertyChanges("FooterPendingIdForAuth"); }
         }
         public decimal SalesDiscAmount
         {
             set { salesDiscAmount = value; FirePropertyChanges("SalesDiscAmount"); }
             get { return salesDiscAmount; }
         }

         public long FooterPendingIdforCForm
         {
             get { return footerPendingIdforCForm; }
             set { footerPendingIdforCForm = value;FirePropertyChanges("FooterPendingIdforCForm"); }
         }
         public long FooterPendingId
         {
             get { return footerPendingId; }
             set { footerPendingId = value; FirePropertyChanges("FooterPendingId"); }
         }
         /// <summary>
         /// Cess, ChargesVAT and ChargesCST take no part in any formula here.
         /// </summary>
         public decimal Cess
         {
             get { return cess; }
             set { cess = value; FirePropertyChanges("Cess"); }
         }
         public decimal BAPendingValue
         {
             get { return baPendingValue; }
             set { baPendingValue = value; FirePropertyChanges("BAPendingValue"); }
         }
         public decimal BAPendingBalalnce
         {
             get { return baPendingBalalnce; }
             set { baPendingBalalnce = value; FirePropertyChanges("BAPendingBalalnce"); }
         }
         public decimal ChargesVAT
         {
             set { chargesVAT = value; FirePropertyChanges("ChargesVAT"); }
             get { return chargesVAT; }
         }

         public decimal ChargesCST
         {
             set { chargesCST = value; FirePropertyChanges("ChargesCST"); }
             get { return chargesCST; }
         }

         /// <summary>
         /// Setting TotalCharges reruns the rounding and also asks every row to recompute its share
         /// of other costs through GetLineWiseOtherCosts.
         /// </summary>
         public decimal TotalCharges
         {
             set { totalCharges = value; FirePropertyChanges("TotalCharges"); }
             get { return totalCharges; }
         }

         public decimal BED
         {
             set { bED = value; FirePropertyChanges("BED"); }
             get { return bED; }
         }

         /// <summary>
         /// Derived as ICValue + BillValue, refreshed whenever either of them changes. Setting it
         /// directly holds only until the next such change.
         /// </summary>
         public decimal TotalBillValue
         {
             set { totalBillValue = value; FirePropertyChanges("TotalBillValue"); }
             get { return totalBillValue; }
         }

         public decimal InclGross
         {
             set { inclGross = value; FirePropertyChanges("InclGross"); }
             get { return inclGross; }
         }

         public decimal InclDisc
         {
             set { inclDisc = value; FirePropertyChanges("InclDisc"); }
             get { return inclDisc; }
         }
        #endregion
        #region Additional Added Tax Properties
         /// <summary>
         /// The additional discount values and the InCC figures in the next region are stored for
         /// display and saving. They are not part of the cascade.
         /// </summary>
         public decimal AddlDiscBase
         {
             get { return addlDiscBase; }
             set { addlDiscBase = value; FirePropertyChanges("AddlDiscBase"); }
         }
         public decimal InclAddlDiscBase
         {
             get { return inclAddlDiscBase; }
             set { inclAddlDiscBase = value; FirePropertyChanges("InclAddlDiscBase"); }
         }
         public decimal InclAddlDisc
         {
             get { return inclAddlDisc; }
             set { inclAddlDisc = value; FirePropertyChanges("InclAddlDisc"); }
         }
         public decimal TotalDisc
         {
             get { return totalDisc; }
             set { totalDisc = value; FirePropertyChanges("TotalDisc"); }
         }
         public decimal InclTotalDisc
         {
             get { return inclTotalDisc; }
             set { inclTotalDisc = value; FirePropertyChanges("InclTotalDisc"); }
         }
        #region Base Currency Fields
         public decimal GrossInCC
         { get { return grossInCC; } set { grossInCC = value;  FirePropertyChanges("GrossInCC"); } }
         public decimal DiscInCC
         { get { return discInCC; } set { discInCC = value;  FirePropertyChanges("DiscInCC"); } }
         public decimal VATInCC
         { get { return vatInCC; } set { vatInCC = value;  FirePropertyChanges("VATInCC"); } }
         public decimal NetInCC
         { get { return netInCC; } set { netInCC = value;  FirePropertyChanges("NetInCC"); } }
         public decimal GMDInCC
         { get { return gmdInCC; } set { gmdInCC = value;  FirePropertyChanges("GMDInCC"); } }
         public decimal AssValInCC
         { get { return assValInCC; } set { assValInCC = value;  FirePropertyChanges("AssValInCC"); } }
        #endregion
         /// <summary>
         /// Unlike TotalCharges, a change to Charges triggers no recalculation, because only the
         /// name "TotalCharges" is handled in FirePropertyChanges.
         /// </summary>
         public decimal Charges
         {
             get { return charges; }
             set { charges = value; FirePropertyChanges("Charges"); }
         }
         /// <summary>
         /// Subtracted in every bill value formula. Setting it reruns the rounding and the row-wise
         /// other-cost split.
         /// </summary>
         public decimal Deductions
         {
             get { return deductions; }
             set { deductions = value; FirePropertyChanges("Deductions"); }
         }
         /// <summary>
         /// Its Name selects the rounding mode. Setting null is turned into a new empty MstType by
         /// the handler, which runs the RoundoffType branch a second time through this setter.
         /// </summary>
         public MstType RoundoffType
         {
             get { return roundoffType; }
             set { roundoffType = value; FirePropertyChanges("RoundoffType"); }
         }
         /// <summary>
         /// A percentage of Net. Without row-wise discounting it sets BillDisc (e.g. Net 2000 at 5
         /// gives BillDisc 100). With row-wise discounting it is copied to each row's DiscRate
         /// instead.
         /// </summary>
         public decimal BillDiscRate
         {
             get { return billDiscRate; }
             set { billDiscRate = value; FirePropertyChanges("BillDiscRate"); }
         }
         /// <summary>
         /// Subtracted from the bill value only when CalculateRowWiseBillDiscRateInPurchase is off.
         /// When that option is on, setting BillDisc changes no other total.
         /// </summary>
         public decimal BillDisc
         {
             get { return billDisc; }
             set { billDisc = value; FirePropertyChanges("BillDisc"); }
         }
         /// <summary>
         /// Payments and Adjusted both reduce Balance. Changing either one recomputes Balance from
         /// the current bill value and TDS.
         /// </summary>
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
         /// <summary>
         /// Derived as (AfterTDS or BillValue) - Adjusted - Payments, chosen by whether TDS is
         /// above zero. A value set here directly is replaced on the next such change.
         /// </summary>
         public decimal Balance
         {
             get { return balance; }
             set { balance = value; FirePropertyChanges("Balance"); }
         }
        #endregion

         #region Properties
         /// <summary>
         /// The quantity and value totals below raise notices only, with the exceptions of AssVal
         /// and Net, which the cascade reacts to.
         /// </summary>
         public decimal Qty
         {
             set
             {
                 qty = value; FirePropertyChanges("Qty");
             }
             get
             {
                 return qty;
             }
         }
         public decimal QtyInBase
         {
             set
             {
                 qtyInBase = value; FirePropertyChanges("QtyInBase");
             }
             get
             {
                 return qtyInBase;
             }
         }
         public decimal Gross
         {
             set
             {
                 gross = value; FirePropertyChanges("Gross");
             }
             get
             {
                 return gross;
             }
         }
         public decimal Disc
         {
             set
             {
                 disc = value; FirePropertyChanges("Disc");
             }
             get
             {

                 return disc;
             }
         }
         public decimal AddlDisc
         {
             set { addlDisc = value; FirePropertyChanges("AddlDisc"); }
             get { return addlDisc; }
         }

         /// <summary>
         /// The only setter in the class that does not call FirePropertyChanges, so bindings are
         /// not told of a new value and no cascade runs.
         /// </summary>
         public decimal AddlDiscRate 
         {
             set { addlDiscRate = value; }
             get { return addlDiscRate; }
         }
         public decimal GrossMinusDisc
         {
             set
             {
                 grossMinusDisc = value; FirePropertyChanges("GrossMinusDisc");
             }
             get
             {
                 return grossMinusDisc;
             }
         }
         /// <summary>
         /// Setting AssVal reruns ApplyNLCRowWise, where it is the divisor that splits ICValue
         /// across rows in proportion to each row's AssVal.
         /// </summary>
         public decimal AssVal
         {
             set
             {
                 assVal = value; FirePropertyChanges("AssVal");
             }
             get
             {
                 return assVal;
             }
         }
         #region Taxes

         public decimal ST
         {
             set
             {
                 st = value; FirePropertyChanges("ST");
             }
             get
             {
                 return st;
             }
         }
         public decimal EdCess
         {
             set
             {
                 edCess = value; FirePropertyChanges("EdCess");
             }
             get
             {
                 return edCess;
             }
         }
         public decimal SHEdCess
         {
             set
             {
                 shEdCess = value; FirePropertyChanges("SHEdCess");
             }
             get
             {
                 return shEdCess;
             }
         }
         public decimal AssValForVAT
         {
             set
             {
                 assValForVAT = value; FirePropertyChanges("AssValForVAT");
             }
             get
             {
                 return assValForVAT;
             }
         }
         public decimal VAT
         {
             set
             {
                 vat = value; FirePropertyChanges("VAT");
             }
             get
             {
                 return vat;
             }
         }
         public decimal CST
         {
             set
             {
                 cst = value; FirePropertyChanges("CST");
             }
             get
             {
                 return cst;
             }
         }
         /// <summary>
         /// Net is the starting point of the bill value. Each change reruns
         /// RoundoffCalculationUsingRoundoffType, and through it updates BillValue, Roundoff,
         /// TotalBillValue and Balance.
         /// </summary>
         public decimal Net
         {
             set
             {
                 net = value; FirePropertyChanges("Net");
             }
             get
             {

                 return net;
             }
         }
         #endregion

         #region Total
         /// <summary>
         /// Setting Roundoff from outside (not during a RoundoffType change) makes BillValue equal
         /// the unrounded bill value plus this amount, e.g. 1000.40 + (-0.40) = 1000.
         /// </summary>
         public decimal Roundoff
         {
             set
             {
                 roundoff = value;
                 FirePropertyChanges("Roundoff");
             }
             get
             {
                 return roundoff;
             }

         }
         /// <summary>
         /// Setting BillValue refreshes TotalBillValue and Balance, and AfterTDS as well when a TDS
         /// amount is present.
         /// </summary>
         public decimal BillValue
         {
             set
             {
                 billValue = value;
                 FirePropertyChanges("BillValue");
             }
             get
             {
                 return billValue;
             }

         }

         /// <summary>
         /// A change here reruns the rounding and every row's GetLineWiseOtherCosts, just as
         /// TotalCharges and Deductions do.
         /// </summary>
         public decimal OtherCosts
         {
             set { otherCosts = value; FirePropertyChanges("OtherCosts"); }
             get { return otherCosts; }
         }
         public decimal AllocatedCosts
         {
             set { allocatedCosts = value; FirePropertyChanges("AllocatedCosts"); }
             get { return allocatedCosts; }
         }

         /// <summary>
         /// Added to BillValue for TotalBillValue, and spread over the rows in ApplyNLCRowWise
         /// whenever it changes.
         /// </summary>
         public decimal ICValue
         {
             set { iCValue = value; FirePropertyChanges("ICValue"); }
             get { return iCValue; }
         }

         /// <summary>
         /// When above zero and BillValue is positive, Balance is figured from AfterTDS. Otherwise
         /// it is figured from BillValue and AfterTDS is left as it was.
         /// </summary>
         public decimal TDSAmounttoDeduct
         {
             set { tdsAmounttoDeduct = value; FirePropertyChanges("TDSAmounttoDeduct"); }
             get { return tdsAmounttoDeduct; }
         }

         /// <summary>
         /// BillValue - TDSAmounttoDeduct, e.g. 1000 - 10 = 990. Adjusted 200 and Payments 300 then
         /// give Balance 490.
         /// </summary>
         public decimal AfterTDS
         {
             set { afterTDS = value; FirePropertyChanges("AfterTDS"); }
             get { return afterTDS; }
         }
         public decimal AllocatedTaxes
         {
             set { allocatedTaxes = value; FirePropertyChanges("AllocatedTaxes"); }
             get { return allocatedTaxes; }
         }
         public decimal AllocatedTaxesInCC
         {
             set { allocatedTaxesInCC = value; FirePropertyChanges("AllocatedTaxesInCC"); }
             get { return allocatedTaxesInCC; }
         }

         public decimal AllocatedCharges
         {
             set { allocatedCharges = value; FirePropertyChanges("AllocatedCharges"); }
             get { return allocatedCharges; }
         }
         public decimal AllocatedChargesInCC
         {
             set { allocatedChargesInCC = value; FirePropertyChanges("AllocatedChargesInCC"); }
             get { return allocatedChargesInCC; }
         }

         public decimal AllocatedDeduction
         {
             set { allocatedDeduction = value; FirePropertyChanges("AllocatedDeduction"); }
             get { return allocatedDeduction; }
         }
         public decimal AllocatedDeductionInCC
         {
             set { allocatedDeductionInCC = value; FirePropertyChanges("AllocatedDeductionInCC"); }
             get { return allocatedDeductionInCC; }
         }
         public decimal AllocatedOtherCost
         {
             set { allocatedOtherCost = value; FirePropertyChanges("AllocatedOtherCost"); }
             get { return allocatedOtherCost; }
         }
         public decimal AllocatedOtherCostInCC
         {
             set { allocatedOtherCostInCC = value; FirePropertyChanges("AllocatedOtherCostInCC"); }
             get { return allocatedOtherCostInCC; }
         }
         public decimal TotalValue
         {
             set { totalValue = value; FirePropertyChanges("TotalValue"); }
             get { return totalValue; }
         }
         public decimal TotalValueInCC
         {
             set { totalValueInCC = value; FirePropertyChanges("TotalValueInCC"); }
             get { return totalValueInCC; }
         }
         public decimal LandedCostPerUnit
         {
             set { landedCostPerUnit = value; FirePropertyChanges("LandedCostPerUnit"); }
             get { return landedCostPerUnit; }
         }
         public decimal LandedCostPerUnitInCC
         {
             set { landedCostPerUnitInCC = value; FirePropertyChanges("LandedCostPerUnitInCC"); }
             get { return landedCostPerUnitInCC; }
         }
         #endregion
         #region
         /// <summary>
         /// Row count and weight or quantity totals are stored and notified only.
         /// </summary>
         public int RowCount
         {
             set { rowCount = value; FirePropertyChanges("RowCount"); }
             get { return rowCount; }
         }
         public decimal UnitWeight
         {
             set { unitWeight = value; FirePropertyChanges("UnitWeight"); }
             get { return unitWeight; }
         }
         public decimal TotalWeight
         {
             set { totalWeight = value; FirePropertyChanges("TotalWeight"); }
             get { return totalWeight; }
         }
         public decimal TotalQty
         {
             set { totalQty = value; FirePropertyChanges("TotalQty"); }
             get { return totalQty; }
         }
         public decimal AcceptedQty
         {
             set { acceptedQty = value; FirePropertyChanges("AcceptedQty"); }
             get { return acceptedQty; }
         }
         public decimal RejectedQty
         {
             set { rejectedQty = value; FirePropertyChanges("RejectedQty"); }
             get { return rejectedQty; }
         }
         public decimal FreeQty
         {
             set { freeQty = value; FirePropertyChanges("FreeQty"); }
             get { return freeQty; }
         }

         public decimal SRateGross
         {
             get { return sRateGross; }
             set { sRateGross = value; FirePropertyChanges("SRateGross"); }
         }

         public decimal SRateAssVal
         {
             get { return sRateAssVal; }
             set { sRateAssVal = value; FirePropertyChanges("SRateAssVal"); }
         }
         #endregion

         /// <summary>
         /// Holds the bill value after charges, deductions and any bill discount, but before
         /// TCSCalculations adds TCS.
         /// </summary>
         public decimal BVBeforeTCS
         {
             get { return bVBeforeTCS; }
             set { bVBeforeTCS = value; FirePropertyChanges("BVBeforeTCS"); }
         }

         /// <summary>
         /// Setting the TCS amount reruns the rounding, so BillValue takes it in when TCS is
         /// enabled.
         /// </summary>
         public decimal TCSAmount
         {
             get { return tCSAmount; }
             set { tCSAmount = value; FirePropertyChanges("TCSAmount"); }
         }
         #endregion
         #region Private Methods

         /// <summary>
         /// Rounds Net + TotalCharges - Deductions to a whole number, with halves going away from
         /// zero, and stores the difference in Roundoff. Bill discount and TCS are not included
         /// here.
         /// </summary>
         private void GetBillValueValue()
         {
             decimal billValue = net + totalCharges - deductions;
             BillValue = decimal.Round(billValue, 0, MidpointRounding.AwayFromZero);
             Roundoff = this.billValue - billValue;
         }

         /// <summary>
         /// Raises PropertyChanged for the name first, then runs the dependent calculation for that
         /// name. Nested setters re-enter this method, so one change can travel through several
         /// branches before it returns.
         /// </summary>
         void FirePropertyChanges(string propertyName)
         {

             if (PropertyChanged != null)
             {
                 if (!string.IsNullOrEmpty(propertyName))
                 {
                    
                     PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                     // Any change to Net means the bill value has to be rounded again.
                     if (propertyName == "Net")
                     {
                     RoundoffCalculationUsingRoundoffType();
                     }
                     else if (propertyName.Equals("TotalCharges") || propertyName.Equals("Deductions") || propertyName.Equals("OtherCosts"))
                     {
                         RoundoffCalculationUsingRoundoffType();
                         // These three amounts feed each row's share of the costs, so every row
                         // recomputes its share after the totals are rounded again.
                         foreach (var item in _viewModel._bodyDataSource)
                         {
                             item.GetLineWiseOtherCosts();
                         }
                     }
                     else if (propertyName == "RoundoffType")
                     {
                         // The flag stops the Roundoff branch from overwriting the BillValue that
                         // the recalculation below sets.
                         isRoundoffTypeChanged = true;
                         if (RoundoffType == null)
                         {
                             RoundoffType = new MstType();
                         }
                         if (RoundoffType != null)
                         {
                             RoundoffCalculationUsingRoundoffType();
                         }
                         isRoundoffTypeChanged = false;
                     }
                     else if (propertyName == "Roundoff")
                     {
                         if (!isRoundoffTypeChanged)
                         {
                             // The bill value is rebuilt from its parts with TCS included and the
                             // new roundoff added. The discount is subtracted only when it is not
                             // applied row by row.
                             decimal billValue = 0;
                             if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                             {
                                 billValue = net + totalCharges - deductions + tCSAmount;
                             }
                             else
                             {
                                 billValue = net + totalCharges - deductions - billDisc + tCSAmount;
                             }
                             BillValue = billValue + roundoff;
                         }
                     }
                     else if (propertyName.Equals("BillDiscRate"))
                     {
                         if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                         {
                             // The discount here is figured on Net. Setting BillDisc reruns the
                             // rounding by itself, and the call on the next line then runs it once
                             // more.
                             BillDisc = net * billDiscRate / 100;
                             RoundoffCalculationUsingRoundoffType();

                         }
                         else
                         {
                             // In row-wise mode the rate goes to each row whose product has a
                             // positive Id. Blank rows and rows without a product are skipped.
                             foreach (var item in _viewModel._bodyDataSource)
                             {
                                 if (item.Product != null)
                                 {
                                     if (item.Product.Id > 0)
                                     {
                                         item.DiscRate = billDiscRate;
                                     }
                                 }
                             }
                         }
                     }
                     else if (propertyName.Equals("BillDisc"))
                     {
                         if (!LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                         {
                             RoundoffCalculationUsingRoundoffType();

                         }
                     }
                     else if (propertyName.Equals("TCSAmount"))
                     {
                         RoundoffCalculationUsingRoundoffType();
                     }
                     else if (propertyName.Equals("BillValue")
                      || propertyName.Equals("Payments") || propertyName.Equals("Adjusted"))
                     {
                         // TotalBillValue is refreshed for every one of these three names, even
                         // though only BillValue enters it.
                         TotalBillValue = iCValue + billValue;
                         if(TDSAmounttoDeduct>decimal.Zero)
                         {
                         AfterTDS = billValue - tdsAmounttoDeduct;
                         Balance = afterTDS - adjusted - payments;
                         }
                         else
                         {
                         Balance = billValue - adjusted - payments;
                         }

                     }
                     else if (propertyName.Equals("TDSAmounttoDeduct"))
                     {
                         // Unlike the branch above, this one also needs a positive BillValue
                         // before it uses AfterTDS.
                         if(TDSAmounttoDeduct>decimal.Zero && BillValue>decimal.Zero)
                         {
                         AfterTDS = billValue - tdsAmounttoDeduct;
                         Balance = afterTDS - adjusted - payments;
                         }
                         else
                         {
                         Balance = billValue - adjusted - payments;
                         }

                     }
                     else if (propertyName.Equals("ICValue"))
                     {
                         // A change in ICValue alters both the grand total and every row's share
                         // of it.
                         TotalBillValue = iCValue + billValue;
                         ApplyNLCRowWise();
                     }
                     else if (propertyName.Equals("AssVal"))
                     {
                         ApplyNLCRowWise();
                     }
                 }
             }

         }
         #endregion
         /// <summary>
         /// Builds the unrounded bill value from Net, TotalCharges, Deductions and (when not
         /// row-wise) BillDisc, records it in BVBeforeTCS and adds TCS when enabled. It then rounds
         /// it by the RoundoffType name, and Roundoff is set to rounded minus unrounded.
         /// </summary>
         private void RoundoffCalculationUsingRoundoffType()
         {
             decimal billValue = 0;
             if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
             {
                 billValue = net + totalCharges - deductions ;
             }
             else
             {
                 billValue = net + totalCharges - deductions - billDisc ;
             }
             BVBeforeTCS = billValue;
             billValue = TCSCalculations(billValue);
             // Nearest rounds halves away from zero: 1000.50 gives 1001 with Roundoff 0.50, and
             // 1000.40 gives 1000 with Roundoff -0.40.
             if (RoundoffType.Name == "Nearest Rupee")
             {
                 BillValue = decimal.Round(billValue, 0, MidpointRounding.AwayFromZero);
                 Roundoff = this.billValue - billValue;
             }
             else if (RoundoffType.Name == "Nearest Next Rupee")
             {
                 // Rounds up: 1000.10 gives 1001 with Roundoff 0.90.
                 BillValue = Math.Ceiling(billValue);
                 Roundoff = this.billValue - billValue;
             }
             else if (RoundoffType.Name == "Lowest Rupee")
             {
                 // Rounds down: 1000.90 gives 1000 with Roundoff -0.90.
                 BillValue = Math.Floor(billValue);
                 Roundoff = this.billValue - billValue;
             }
             else if (RoundoffType.Name == "None")
             {
                 // Keeps the exact value. Setting Roundoff to zero still runs the Roundoff branch,
                 // which sets BillValue again as the parts plus zero.
                 BillValue = billValue;
                 Roundoff = decimal.Zero;
             }
             else
             {
                 // Any other name, including that of an empty MstType, falls back to nearest-rupee
                 // rounding.
                 BillValue = decimal.Round(billValue, 0, MidpointRounding.AwayFromZero);
                 Roundoff = this.billValue - billValue;
             }
         }
         /// <summary>
         /// Spreads ICValue over the rows in proportion to their AssVal and then totals the
         /// results. Example: summary AssVal 1000, ICValue 50 and row AssVal 400 give a share of
         /// 20, so the row NLC is 420, and NLC times the header ExchangeRate of 2 gives 840.
         /// </summary>
         public void ApplyNLCRowWise()
         {
             if (_viewModel != null && _viewModel._bodyDataSource != null)
             {
                 foreach (var item in _viewModel._bodyDataSource)
                 {
                    
                     // Rows with zero or negative AssVal get no share and have their NLC values
                     // zeroed, so they add nothing to the sums below.
                     if (item.AssVal>decimal.Zero)
                     {
                         decimal value = (item.AssVal / this.AssVal * this.iCValue);
                         item.NLC = (item.AssVal + value);
                         item.NLCInCC = _viewModel._headerData.ExchangeRate * item.NLC;
                     }
                     else
                     {
                         item.NLC = decimal.Zero;
                         item.NLCInCC = decimal.Zero;
                     }
                 }
                 // The summary NLC and NLCInCC are the sums of the freshly set row values, rows
                 // set to zero included.
                 NLC = System.Linq.Enumerable.Sum(_viewModel._bodyDataSource, x => x.NLC);
                 NLCInCC = System.Linq.Enumerable.Sum(_viewModel._bodyDataSource, x => x.NLCInCC);

             }
         }
         #region Additional Methods
         /// <summary>
         /// Adds TCSAmount to the given value only when EnableTCS is set. Otherwise the value is
         /// returned unchanged.
         /// </summary>
         private decimal TCSCalculations(decimal netAfterChargesAndDeduction)
         {
             if (LoginUserOptions.EnableTCS)
             {
                
                 netAfterChargesAndDeduction = netAfterChargesAndDeduction + TCSAmount;
             }
             return netAfterChargesAndDeduction;
         }
         #endregion
    }
}
