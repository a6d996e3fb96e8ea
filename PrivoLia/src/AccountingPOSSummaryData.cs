/*
 * Keeps the figures of one point-of-sale bill consistent. Every property setter stores its value,
 * raises PropertyChanged and passes the property name to one dispatcher, which recomputes whatever
 * depends on that name. A new net picks the bill-wise scheme rate and bill discount, spreads the
 * discount over the view model's rows, and then rounds the bill value by the selected mode. A new
 * bill value rebuilds credit voucher consumption, splits what the credits leave between cash, card
 * and UPI, and updates loyalty points. A change to any tender works out the change to give back
 * and the balance still owed. All of this runs on private fields shared by the setters and
 * helpers, plus the rows, header, scheme list and voucher list read from the view model passed in.
 */
using TalleTor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ComponentModel;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Running totals for one bill. Every setter raises PropertyChanged even when the value has not
    /// changed. FirePropertyChanged then recalculates dependent totals by property name, so setting
    /// one property can cascade through several others.
    /// </summary>
    public class AccountingPOSSummaryData:INotifyPropertyChanged
    {
        /// <summary>
        /// Several recalculation branches read the view model's rows, header and lists without a
        /// null check, so a view model must be supplied before any property is set.
        /// </summary>
        public AccountingPOSSummaryData(AccountingPOSViewModel viewModel)
        {
            // The view model is held by reference and read again on every recalculation. Nothing
            // in this class replaces it afterwards.
            _viewModel = viewModel;
        }
        /// <summary>
        /// Each field below backs the public property with the matching name. The dispatcher reads
        /// the fields directly, so a calculation sees a value as soon as it is stored, even while
        /// other setters in the same cascade are still running.
        /// </summary>
        private decimal qty = new decimal(0);
        /// <summary>
        /// cash, card and upi are the three tenders. Setting any of them runs a branch that
        /// recomputes Refund and BalanceTotal.
        /// </summary>
        private decimal cash = new decimal(0);
        private decimal card = new decimal(0);
        private decimal upi = new decimal(0);
        /// <summary>
        /// Rounding adds charges to net and takes deductions off it before rounding the bill value.
        /// </summary>
        private decimal charges = new decimal(0);
        private decimal deductions = new decimal(0);
        private decimal gross = new decimal(0);
        private decimal disc = new decimal(0);
        private decimal gMD = new decimal(0);
        private decimal vat = new decimal(0);
        private decimal cst = new decimal(0);
        private decimal levy = new decimal(0);
        /// <summary>
        /// net is the base for both the bill discount and the bill value. Setting it picks the
        /// scheme rate, spreads the discount over the rows and rounds.
        /// </summary>
        private decimal net = new decimal(0);
        private decimal assVal = new decimal(0);
        private decimal mAssVal = new decimal(0);
        private decimal mVat = new decimal(0);
        /// <summary>
        /// roundoff holds the signed amount added by rounding. billValue holds the rounded result,
        /// and every tender remainder is measured against it.
        /// </summary>
        private decimal roundoff = new decimal(0);
        private decimal afterRoundoff = new decimal(0);
        private decimal billValue = new decimal(0);
        /// <summary>
        /// refund is the change to hand back. The tender branches write it, and so do the credit
        /// branches on refund bills.
        /// </summary>
        private decimal refund = new decimal(0);
        private string lastVNo = string.Empty;
        /// <summary>
        /// creditVoucherNo gets the comma-joined numbers of the vouchers consumed, and
        /// creditVoucherAmount gets their consumed total.
        /// </summary>
        private string creditVoucherNo = string.Empty;
        private decimal creditVoucherAmount = new decimal(0);
        private long pendingId = 0;
        /// <summary>
        /// exchangeAmount and redimValue are two of the credits that every remainder calculation
        /// takes off the bill before tenders are counted.
        /// </summary>
        private decimal exchangeAmount = new decimal(0);
        private decimal redimValue = new decimal(0);

        /// <summary>
        /// The two checked flags decide where the remainder goes. A checked card or UPI takes all
        /// of it, and with neither checked it goes on cash. Setting a flag triggers no
        /// recalculation.
        /// </summary>
        private bool cardChecked = false;
        private bool upiChecked = false;
        /// <summary>
        /// inclusive decides how ApplyTotalBillDiscount weighs the rows. Setting it makes every row
        /// with a product rederive its tax rates.
        /// </summary>
        private bool inclusive = false;
        private int amountReturn = 0;
        /// <summary>
        /// creditBill set to 1 stops the CreditBill branch from re-seeding the tenders.
        /// </summary>
        private int creditBill = 0;

        /// <summary>
        /// Starts as an empty instance so the roundoff calculation can read Name before a type is
        /// chosen. Any name that matches no known mode rounds to the nearest rupee.
        /// </summary>
        private PrivoLia.MstType roundoffType = new PrivoLia.MstType();

        private decimal availbleLoyalityPoints = new decimal(0);
        /// <summary>
        /// redimValue divided by redimLoyalityPoints gives the value of one point. That value is
        /// used when a redemption is capped at the bill.
        /// </summary>
        private decimal redimLoyalityPoints = new decimal(0);

        /// <summary>
        /// The two rev fields record the redemption actually applied. The BillValue branch caps
        /// that redemption at the bill value.
        /// </summary>
        private decimal revredeemLoyalityPoints=new decimal(0);
        private decimal revredeemvalue = new decimal(0);
        private decimal inclGross = new decimal(0);
        private decimal mrpAmount = new decimal(0);

        /// <summary>
        /// totalValue is the part of the bill left for tenders after credits. It is never set below
        /// zero.
        /// </summary>
        private decimal totalValue = new decimal(0);
        /// <summary>
        /// billDiscRate is a percentage of net and billDisc is the matching amount. Through the
        /// dispatcher, setting either one derives the other.
        /// </summary>
        private decimal billDiscRate = new decimal(0);
        private decimal billDisc = new decimal(0);

        /// <summary>
        /// billwiseSchemeApplicableValue holds the threshold of the scheme tier picked last, or 0
        /// when net falls under every tier.
        /// </summary>
        private decimal billwiseSchemeApplicableValue = new decimal(0);
        /// <summary>
        /// loyalityPoints holds the points earned on the current bill value while loyalty points
        /// are enabled.
        /// </summary>
        private decimal loyalityPoints = new decimal(0);
        private int import = 0;
        private decimal grossInCC = new decimal(0);
        /// <summary>
        /// couponsAmount is a credit. It is subtracted together with exchange, voucher, redemption,
        /// adjusted and gift voucher amounts.
        /// </summary>
        private decimal couponsAmount = new decimal(0);
        private int rowCount = 0;
        private decimal addlDisc = new decimal(0);
        private decimal totalDisc = new decimal(0);
        /// <summary>
        /// balanceTotal is what is still owed once credits and tenders are counted. The tender
        /// branches set it to 0 whenever the payment covers the bill.
        /// </summary>
        private decimal balanceTotal = new decimal(0);

        /// <summary>
        /// totalBillDisc is a fixed amount spread over the rows. It acts only while
        /// applyTotalBillDisc is 1.
        /// </summary>
        private decimal totalBillDisc = new decimal(0);
        private int applyTotalBillDisc = 0;
        private decimal rowBillDiscSum = new decimal(0);
        private decimal billDiscAfterNet = new decimal(0);
        private decimal finalNet = new decimal(0);
        private decimal finalNetInCC = new decimal(0);
        private decimal billDiscAfterNetInCC = new decimal(0);
        private decimal st = new decimal(0);
        private int isComplementary = 0;
        private decimal cess = new decimal(0);
        /// <summary>
        /// adjusted is one more credit. Every remainder except one subtracts it in the same way as
        /// the others.
        /// </summary>
        private decimal adjusted = new decimal(0);
        private decimal baPendingValue = new decimal(0);
        private decimal baPendingBalalnce = new decimal(0);

        private int fph = 0;
        private int fphForConfiguration = 0;
        /// <summary>
        /// Only an isRefund of exactly 1 lets a credit voucher or exchange amount above the bill
        /// become Refund.
        /// </summary>
        private int isRefund = 0;
        private int isRefunfdForConfiguration = 0;
        private int fmir = 0;

        private decimal giftVoucherAmount = new decimal(0);
        private decimal amountSaved = new decimal(0);
        private int isZRA = 0;
        private int vMSR = 0;
        private int fBRCVNo = 0;

        private long footerPendingId = 0;
        private int fillBalance = 0;
        private int fillBalanceForConfiguration = 0;
        private bool fIFO = false;
        private bool isUDisc = false;
        /// <summary>
        /// The dispatcher has no branch for the list or the four strings below, so setting them
        /// only raises PropertyChanged.
        /// </summary>
        private List<XElement> colorXElementList = new List<XElement>();
        private string _operator = string.Empty;
        private string value1 = string.Empty;
        private string value2 = string.Empty;
        private string color = string.Empty;

        private bool braneLor = false;
        private decimal cVAcualAmount = new decimal(0);
        /// <summary>
        /// The voucher totals below are cleared and re-summed by PreparingCreditVucherAdjustments
        /// each time it runs.
        /// </summary>
        private decimal cVAvlBalance = new decimal(0);
        private decimal cVTotalRemBalance = new decimal(0);
        private long footerPendingIdForAuth = 0;
        private int generateCV = 0;
        /// <summary>
        /// An allowCVPartialConsumption of 1 makes every bill value change rebuild voucher
        /// consumption. The flag is read through the view model's summary object.
        /// </summary>
        private int allowCVPartialConsumption = 0;
        private int oVCVC = 0;
        /// <summary>
        /// Initialised with an empty handler, so PropertyChanged is not null unless a caller
        /// assigns null, and every change reaches the recalculation below.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// The dispatcher has no branch for BRANELOR or for any property down to AmountSaved, so
        /// setting them only stores the value and raises PropertyChanged.
        /// </summary>
        public bool BRANELOR
        {
            get
            {
                return braneLor;
            }
            set
            {
                braneLor = value;
                FirePropertyChanged("BRANELOR");
            }
        }

        /// <summary>
        /// The setter stores the caller's list reference. Replacing the list raises a change, but
        /// adding items to the same list does not.
        /// </summary>
        public List<XElement> ColorXElementList
        {
            get
            {
                return colorXElementList;
            }
            set
            {
                colorXElementList = value;
                FirePropertyChanged("ColorXElementList");
            }
        }
        public string Operator
        {
            get
            {
                return _operator;
            }
            set
            {
                _operator = value;
                FirePropertyChanged("Operator");
            }
        }
        public string Value1
        {
            get
            {
                return value1;
            }
            set
            {
                value1 = value;
                FirePropertyChanged("Value1");
            }
        }
        public string Value2
        {
            get
            {
                return value2;
            }
            set
            {
                value2 = value;
                FirePropertyChanged("Value2");
            }
        }
        public string Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }
        public bool IsUDisc
        {
            get
            {
                return isUDisc;
            }
            set
            {
                isUDisc = value;
                FirePropertyChanged("IsUDisc");
            }
        }
        public bool FIFO
        {
            get
            {
                return fIFO;
            }
            set
            {
                fIFO = value;
                FirePropertyChanged("FIFO");
            }
        }
        public int FillBalance
        {
            get
            {
                return fillBalance;
            }
            set
            {
                fillBalance = value;
                FirePropertyChanged("FillBalance");
            }
        }

        public int FillBalanceForConfiguration
        {
            get
            {
                return fillBalanceForConfiguration;
            }
            set
            {
                fillBalanceForConfiguration = value;
                FirePropertyChanged("FillBalanceForConfiguration");
            }
        }
        public long FooterPendingId
        {
            get
            {
                return footerPendingId;
            }
            set
            {
                footerPendingId = value;
                FirePropertyChanged("FooterPendingId");
            }
        }
        public int FBRCVNo
        {
            get
            {
                return fBRCVNo;
            }
            set
            {
                fBRCVNo = value;
                FirePropertyChanged("FBRCVNo");
            }
        }
        public int VMSR
        {
            get
            {
                return vMSR;
            }
            set
            {
                vMSR = value;
                FirePropertyChanged("VMSR");
            }
        }
        public int IsZRA
        {
            get
            {
                return isZRA;
            }
            set
            {
                isZRA = value;
                FirePropertyChanged("IsZRA");
            }

        }
        public decimal AmountSaved
        {
            get
            {
                return amountSaved;
            }
            set
            {
                amountSaved = value;
                FirePropertyChanged("AmountSaved");
            }
        }
        /// <summary>
        /// GiftVoucherAmount is a credit. Setting it runs the credit branch, which recomputes
        /// TotalValue and moves the remainder onto one tender.
        /// </summary>
        public decimal GiftVoucherAmount
        {
            get
            {
                return giftVoucherAmount;
            }
            set
            {
                giftVoucherAmount = value;
                FirePropertyChanged("GiftVoucherAmount");
            }
        }

        /// <summary>
        /// FMIR and IsRefunfdForConfiguration only store and notify. IsRefund, unlike them, has its
        /// own branch.
        /// </summary>
        public int FMIR
        {
            get
            {
                return fmir;
            }
            set
            {
                fmir = value;
                FirePropertyChanged("FMIR");
            }
        }
        public int IsRefunfdForConfiguration
        {
            get
            {
                return isRefunfdForConfiguration;
            }
            set
            {
                isRefunfdForConfiguration = value;
                FirePropertyChanged("IsRefunfdForConfiguration");
            }
        }
        /// <summary>
        /// The branches read this as an int, and only the value 1 counts as a refund bill. Setting
        /// it re-seeds the tenders straight away.
        /// </summary>
        public int IsRefund
        {
            get
            {
                return isRefund;
            }
            set
            {
                isRefund = value;
                FirePropertyChanged("IsRefund");
            }
        }
        /// <summary>
        /// FPH, FPHForConfiguration and the two BA pending values have no branch, so setting them
        /// recalculates nothing.
        /// </summary>
        public int FPH
        {
            get
            {
                return fph;
            }
            set
            {
                fph = value;
                FirePropertyChanged("FPH");
            }
        }
        public int FPHForConfiguration
        {
            get
            {
                return fphForConfiguration;
            }
            set
            {
                fphForConfiguration = value;
                FirePropertyChanged("FPHForConfiguration");
            }
        }
        public decimal BAPendingValue
        {
            get
            {
                return baPendingValue;
            }
            set
            {
                baPendingValue = value;
                FirePropertyChanged("BAPendingValue");
            }
        }

        public decimal BAPendingBalalnce
        {
            get
            {
                return baPendingBalalnce;
            }
            set
            {
                baPendingBalalnce = value;
                FirePropertyChanged("BAPendingBalalnce");
            }
        }
        /// <summary>
        /// Setting Adjusted runs the same credit branch as the voucher, coupon, exchange,
        /// redemption and gift voucher amounts.
        /// </summary>
        public decimal Adjusted
        {
            get
            {
                return adjusted;
            }
            set
            {
                adjusted = value;
                FirePropertyChanged("Adjusted");
            }
        }
        /// <summary>
        /// Cess through RowBillDiscSum have no branch of their own. The BillDiscRate branch writes
        /// a sum of row amounts into the view model summary's BillDiscAfterNetInCC.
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

        public decimal FinalNetInCC
        {
            get
            {
                return finalNetInCC;
            }
            set
            {
                finalNetInCC = value;
                FirePropertyChanged("FinalNetInCC");
            }
        }
        public decimal BillDiscAfterNetInCC
        {
            get
            {
                return billDiscAfterNetInCC;
            }
            set
            {
                billDiscAfterNetInCC = value;
                FirePropertyChanged("BillDiscAfterNetInCC");
            }
        }
        public decimal FinalNet
        {
            get
            {
                return finalNet;
            }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }
        public decimal BillDiscAfterNet
        {
            get
            {
                return billDiscAfterNet;
            }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }
        }

        public decimal RowBillDiscSum
        {
            get
            {
                return rowBillDiscSum;
            }
            set
            {
                rowBillDiscSum = value;
                FirePropertyChanged("RowBillDiscSum");
            }
        }
        /// <summary>
        /// Only the value 1 enables the fixed total discount. Changing this flag spreads nothing
        /// until TotalBillDisc or Inclusive is set again.
        /// </summary>
        public int ApplyTotalBillDisc
        {
            get
            {
                return applyTotalBillDisc;
            }
            set
            {
                applyTotalBillDisc = value;
                FirePropertyChanged("ApplyTotalBillDisc");
            }
        }
        /// <summary>
        /// Setting TotalBillDisc while ApplyTotalBillDisc is 1 spreads it over the rows. A value of
        /// zero or less clears every row's bill discount.
        /// </summary>
        public decimal TotalBillDisc
        {
            get
            {
                return totalBillDisc;
            }
            set
            {
                totalBillDisc = value;
                FirePropertyChanged("TotalBillDisc");
            }
        }
        /// <summary>
        /// The tender branches write BalanceTotal as the amount still owed. It has no branch of its
        /// own, so writing it causes no further cascade.
        /// </summary>
        public decimal BalanceTotal
        {
            get
            {
                return balanceTotal;
            }
            set
            {
                balanceTotal = value;
                FirePropertyChanged("BalanceTotal");
            }
        }
        /// <summary>
        /// TotalDisc, AddlDisc and RowCount only store and notify.
        /// </summary>
        public decimal TotalDisc
        {
            get
            {
                return totalDisc;
            }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc");
            }
        }
        public decimal AddlDisc
        {
            get
            {
                return addlDisc;
            }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }
        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
                FirePropertyChanged("RowCount");
            }
        }
        /// <summary>
        /// CouponsAmount is a credit. Setting it runs the credit branch, as the other credit
        /// amounts do.
        /// </summary>
        public decimal CouponsAmount
        {
            get
            {
                return couponsAmount;
            }
            set
            {
                couponsAmount = value;
                FirePropertyChanged("CouponsAmount");
            }
        }
        /// <summary>
        /// GrossInCC and the InCC properties after it only store and notify. None of the
        /// calculations here reads them.
        /// </summary>
        public decimal GrossInCC
        {
            get
            {
                return grossInCC;
            }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

        private decimal discInCC = new decimal(0);
        private decimal vatInCC = new decimal(0);
        private decimal cstInCC = new decimal(0);
        private decimal netInCC = new decimal(0);
        private decimal gmdInCC = new decimal(0);
        private decimal assValInCC = new decimal(0);
        private decimal levyInCC = new decimal(0);
        public decimal DiscInCC
        {
            get
            {
                return discInCC;
            }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }
        public decimal VATInCC
        {
            get
            {
                return vatInCC;
            }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }
        public decimal CSTInCC
        {
            get
            {
                return cstInCC;
            }
            set
            {
                cstInCC = value;
                FirePropertyChanged("CSTInCC");
            }
        }
        public decimal NetInCC
        {
            get
            {
                return netInCC;
            }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }
        public decimal GMDInCC
        {
            get
            {
                return gmdInCC;
            }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }
        public decimal AssValInCC
        {
            get
            {
                return assValInCC;
            }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }
        public decimal LevyInCC
        {
            get
            {
                return levyInCC;
            }
            set
            {
                levyInCC = value;
                FirePropertyChanged("LevyInCC");
            }
        }
        
        /// <summary>
        /// Import and LoyalityPoints have no branch. While loyalty points are enabled and
        /// AmountValue is positive, the BillValue branch overwrites LoyalityPoints on every bill
        /// value change.
        /// </summary>
        public int Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
                FirePropertyChanged("Import");
            }
        } 
        public decimal LoyalityPoints
        {
            get
            {
                return loyalityPoints;
            }
            set
            {
                loyalityPoints = value;
                FirePropertyChanged("LoyalityPoints");
            }
        }
        /// <summary>
        /// Setting BillDisc outside a rate recalculation derives BillDiscRate back from net,
        /// spreads the amount over the rows and rounds the bill.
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
                FirePropertyChanged("BillDisc");
            }
        }
        /// <summary>
        /// Setting BillDiscRate outside a BillDisc recalculation makes BillDisc that percentage of
        /// net, spreads it over the rows and rounds the bill.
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
                FirePropertyChanged("BillDiscRate");
            }
        }
        /// <summary>
        /// BillwiseSchemeApplicableValue records the scheme tier picked. Setting it has no effect
        /// beyond notification.
        /// </summary>
        public decimal BillwiseSchemeApplicableValue
        {
            get
            {
                return billwiseSchemeApplicableValue;
            }
            set
            {
                billwiseSchemeApplicableValue = value;
                FirePropertyChanged("BillwiseSchemeApplicableValue");
            }
        }
        /// <summary>
        /// The credit, BillValue and re-seeding branches set TotalValue, never below zero.
        /// TotalValue has no branch of its own.
        /// </summary>
        public decimal TotalValue
        {
            get
            {
                return totalValue;
            }
            set
            {
                totalValue = value;
                FirePropertyChanged("TotalValue");
            }
        }
        public decimal MRPAmount
        {
            get
            {
                return mrpAmount;
            }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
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
                FirePropertyChanged("InclGross");
            }
        }
        /// <summary>
        /// This is the divisor for the value of one point in the BillValue branch. That branch runs
        /// only when the divisor is above zero.
        /// </summary>
        public decimal RedimLoyalityPoints
        {
            get
            {
                return redimLoyalityPoints;
            }
            set
            {
                redimLoyalityPoints = value;
                FirePropertyChanged("RedimLoyalityPoints");
            }
        }
        public decimal RevRedeemValue
        {
            get
            {
                return revredeemvalue;
            }
            set
            {
                revredeemvalue = value;
                FirePropertyChanged("RevRedeemValue");
            }
        }

        public decimal AvailableLoyalityPoints
        {
            get
            {
                return availbleLoyalityPoints;
            }
            set
            {
                availbleLoyalityPoints = value;
                FirePropertyChanged("AvailableLoyalityPoints");
            }
        }
        /// <summary>
        /// Setting RoundoffType re-rounds the bill at once. A null value is swapped for an empty
        /// instance, which rounds to the nearest rupee.
        /// </summary>
        public PrivoLia.MstType RoundoffType
        {
            get
            {
                return roundoffType;
            }
            set
            {
                roundoffType = value;
                FirePropertyChanged("RoundoffType");
            }
        }
        /// <summary>
        /// Setting Inclusive rederives the tax fields of every row with a product, and spreads any
        /// active total bill discount again.
        /// </summary>
        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        /// <summary>
        /// AmountReturn only stores and notifies.
        /// </summary>
        public int AmountReturn
        {
            get
            {
                return amountReturn;
            }
            set
            {
                amountReturn = value;
                FirePropertyChanged("AmountReturn");
            }
        }

        /// <summary>
        /// A CreditBill of 1 leaves the tenders alone. Any other value re-seeds them from what the
        /// credits leave.
        /// </summary>
        public int CreditBill
        {
            get
            {
                return creditBill;
            }
            set
            {
                creditBill = value;
                FirePropertyChanged("CreditBill");
            }
        }
        /// <summary>
        /// The Card branch and the re-seeding branches read CardChecked. Set it before assigning
        /// Card or a credit, so the split follows the new choice.
        /// </summary>
        public bool CardChecked
        {
            get
            {
                return cardChecked;
            }
            set
            {
                cardChecked = value;
                FirePropertyChanged("CardChecked");
            }
        }
        /// <summary>
        /// When both flags are set, the re-seeding branches put the remainder on card, because
        /// CardChecked is tested first.
        /// </summary>
        public bool UPIChecked
        {
            get
            {
                return upiChecked;
            }
            set
            {
                upiChecked = value;
                FirePropertyChanged("UPIChecked");
            }
        }
        /// <summary>
        /// RedimValue is a credit. Its setter runs the credit branch, and the BillValue branch also
        /// reads it to cap redemption at the bill.
        /// </summary>
        public decimal RedimValue
        {
            get
            {
                return redimValue;
            }
            set
            {
                redimValue = value;
                FirePropertyChanged("RedimValue");
            }
        }
        public decimal RevRedeemLoyalityPoints
        {
            get
            {
                return revredeemLoyalityPoints;
            }
            set
            {
                revredeemLoyalityPoints = value;
                FirePropertyChanged("RevRedeemLoyalityPoints");
            }
        }
        /// <summary>
        /// ExchangeAmount is a credit. On a refund bill, any excess over the bill becomes Refund.
        /// </summary>
        public decimal ExchangeAmount
        {
            get
            {
                return exchangeAmount;
            }
            set
            {
                exchangeAmount = value;
                FirePropertyChanged("ExchangeAmount");
            }
        }
        /// <summary>
        /// PendingId and CreditVoucherNo only store and notify. PreparingCreditVucherAdjustments
        /// rebuilds CreditVoucherNo.
        /// </summary>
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
        public string CreditVoucherNo
        {
            get
            {
                return creditVoucherNo;
            }
            set
            {
                creditVoucherNo = value;
                FirePropertyChanged("CreditVoucherNo");
            }
        }
        /// <summary>
        /// CreditVoucherAmount is a credit, and every setting runs the credit branch. During
        /// voucher preparation it is reset to 0 and then raised once per consumed voucher.
        /// </summary>
        public decimal CreditVoucherAmount
        {
            get
            {
                return creditVoucherAmount;
            }
            set
            {
                creditVoucherAmount = value;
                FirePropertyChanged("CreditVoucherAmount");
            }
        }
        /// <summary>
        /// Setting Cash runs the Cash branch. That branch treats card and UPI as fixed and derives
        /// Refund and BalanceTotal from the total paid.
        /// </summary>
        public decimal Cash
        {
            get
            {
                return cash;
            }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }

        /// <summary>
        /// Setting Card runs the Card branch. For an unchecked card this may clear or trim cash and
        /// UPI, and for a checked card it always clears them first.
        /// </summary>
        public decimal Card
        {
            get
            {
                return card;
            }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }

        /// <summary>
        /// Setting UPI runs the UPI branch, which follows the same rules as Card with the two
        /// tenders swapped.
        /// </summary>
        public decimal UPI
        {
            get
            {
                return upi;
            }
            set
            {
                upi = value;
                FirePropertyChanged("UPI");
            }
        }
        /// <summary>
        /// Setting Charges or Deductions re-rounds the bill. When either is positive, the scheme
        /// rate is chosen again first.
        /// </summary>
        public decimal Charges
        {
            get
            {
                return charges;
            }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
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
                FirePropertyChanged("Deductions");
            }
        }
        /// <summary>
        /// Qty, Gross, Disc, GMD, VAT, CST and Levy only store and notify. The rounding works from
        /// net, not from these.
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

        public decimal GMD
        {
            get
            {
                return gMD;
            }
            set
            {
                gMD = value;
                FirePropertyChanged("GMD");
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

        public decimal CST
        {
            get
            {
                return cst;
            }

            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        public decimal Levy
        {
            get
            {
                return levy;
            }

            set
            {
                levy = value;
                FirePropertyChanged("Levy");
            }
        }

        /// <summary>
        /// Setting Net runs the scheme, discount, spread and rounding steps in that order.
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

        /// <summary>
        /// AssVal, MAssVal, MVAT and Roundoff have no branch. The rounding step writes Roundoff.
        /// </summary>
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

        public decimal MAssVal
        {
            get
            {
                return mAssVal;
            }
            set
            {
                mAssVal = value;
                FirePropertyChanged("MAssVal");
            }
        }

        public decimal MVAT
        {
            get
            {
                return mVat;
            }

            set
            {
                mVat = value;
                FirePropertyChanged("MVAT");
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
        /// Setting AfterRoundoff rounds again from net, charges, deductions and bill discount. The
        /// rounding does not read the value stored here.
        /// </summary>
        public decimal AfterRoundoff
        {
            get
            {
                return afterRoundoff;
            }

            set
            {
                afterRoundoff = value;
                FirePropertyChanged("AfterRoundoff");
            }
        }
        /// <summary>
        /// The rounding step normally sets BillValue. A direct set still runs the BillValue branch,
        /// but the next rounding replaces the value.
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

        /// <summary>
        /// The tender and refund branches write Refund. It has no branch of its own.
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
                FirePropertyChanged("Refund");
            }
        }

        /// <summary>
        /// LastVno, IsComplementary and the three voucher totals below only store and notify.
        /// PreparingCreditVucherAdjustments rebuilds the voucher totals.
        /// </summary>
        public string LastVno
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVno");
            }
        }
        public int IsComplementary
        {
            get { return isComplementary; }
            set
            {
                isComplementary = value;
                FirePropertyChanged("IsComplementary");
            }
        }

        public decimal CVTotalRemBalance
        {
            get
            {
                return cVTotalRemBalance;
            }
            set
            {
                cVTotalRemBalance = value;
                FirePropertyChanged("CVTotalRemBalance");
            }
        }
        public decimal CVAvlBalance
        {
            get
            {
                return cVAvlBalance;
            }
            set
            {
                cVAvlBalance = value;
                FirePropertyChanged("CVAvlBalance");
            }
        }
        public decimal CVAcualAmount
        {
            get
            {
                return cVAcualAmount;
            }
            set
            {
                cVAcualAmount = value;
                FirePropertyChanged("CVAcualAmount");
            }
        }
        /// <summary>
        /// GenerateCV only stores and notifies.
        /// </summary>
        public int GenerateCV
        {
            get
            {
                return generateCV;
            }
            set
            {
                generateCV = value;
                FirePropertyChanged("GenerateCV");
            }
        }
        /// <summary>
        /// Changing AllowCVPartialConsumption rebuilds nothing by itself. It takes effect the next
        /// time BillValue is set.
        /// </summary>
        public int AllowCVPartialConsumption
        {
            get
            {
                return allowCVPartialConsumption;
            }
            set
            {
                allowCVPartialConsumption = value;
                FirePropertyChanged("AllowCVPartialConsumption");
            }
        }
        /// <summary>
        /// OVCVC and FooterPendingIdForAuth only store and notify.
        /// </summary>
        public int OVCVC
        {
            get
            {
                return oVCVC;
            }
            set
            {
                oVCVC = value;
                FirePropertyChanged("OVCVC");
            }
        }
        public long FooterPendingIdForAuth
        {
            get
            {
                return footerPendingIdForAuth;
            }
            set
            {
                footerPendingIdForAuth = value;
                FirePropertyChanged("FooterPendingIdForAuth");
            }
        }

        /// <summary>
        /// Set while BillDiscRate or BillDisc is being recalculated. Each of them sets the other,
        /// and the flag stops that setter from starting the opposite recalculation and looping
        /// back.
        /// </summary>
        private bool hitDisc = false;
        /// <summary>
        /// Every branch that reads rows, the header, schemes, vouchers or loyalty settings goes
        /// through this reference.
        /// </summary>
        private AccountingPOSViewModel _viewModel;
        /// <summary>
        /// Raises the change first, then recalculates by property name. A setter called from a
        /// branch re-enters this method and runs its own branch before control returns. Within a
        /// branch, the last assignment to Refund, BalanceTotal or a tender therefore wins.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
                // If a caller assigns null to the event, no recalculation runs either, because
                // every branch sits inside this check.
                if (PropertyChanged != null)
                {
                    // A null or empty name raises nothing and recalculates nothing.
                    if (!string.IsNullOrEmpty(propertyName))
                    {
                        // Subscribers see the new value before the dependent totals are
                        // recomputed. Each dependent property that is then set raises its own
                        // notification.
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                        // Names are compared exactly and with case. Each name reaches at most one
                        // branch, the first that matches.
                        if (propertyName.Equals("AfterRoundoff") || propertyName.Equals("BillDiscount"))
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                        else if (propertyName.Equals("Cash"))
                        {
                            // What is still owed once the non-tender credits are taken off:
                            // exchange, credit voucher, redeemed value, coupons, adjusted and gift
                            // voucher. If the credits already exceed the bill, the whole cash
                            // amount is handed back.
                            if (billValue - exchangeAmount -creditVoucherAmount - redimValue - couponsAmount-adjusted-giftVoucherAmount >= 0)
                            {
                                // Card and UPI are treated as fixed, so cash is measured against
                                // what they leave. Bill 500, coupon 50, card 200, cash 300: 250 is
                                // left, cash covers it, and Refund = 300 + 50 + 200 − 500 = 50.
                                if (cash >= (billValue - exchangeAmount -creditVoucherAmount - redimValue - couponsAmount -giftVoucherAmount - (card + upi)-adjusted))
                                {
                                    Refund = cash +creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount + (card + upi) - billValue;
                                    BalanceTotal = 0;
                                }
                                else if ((cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount + (card + upi)) < billValue)
                                {
                                    // This test is the exact opposite of the one above, so one of
                                    // the two always runs when credits leave something to pay.
                                    // Bill 500, card 200, cash 100: Refund 0, BalanceTotal 200.
                                    Refund = 0;
                                    BalanceTotal = billValue - (cash +creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount + (card + upi));
                                }
                            }
                            else
                            {
                                // Refund is cash alone here. Any excess of the credits over the
                                // bill is not added to it.
                                Refund = cash;
                                BalanceTotal = 0;
                            }
                        }
                        else if (propertyName.Equals("Card"))
                        {
                            // An unchecked card is one tender among several. A checked card is the
                            // only tender, and cash and UPI are cleared before it is measured.
                            if (!CardChecked)
                            {
                                // Only the card is compared with what the credits leave. Cash and
                                // UPI first matter in the shortfall test below.
                                if (billValue - exchangeAmount -creditVoucherAmount - redimValue - couponsAmount-adjusted-giftVoucherAmount >= 0)
                                {
                                    if (card >= (billValue - exchangeAmount -creditVoucherAmount - redimValue - couponsAmount-adjusted-giftVoucherAmount))
                                    {
                                        // Each reset below re-enters this method and runs the Cash
                                        // or UPI branch, which writes its own Refund and
                                        // BalanceTotal. The assignments after the resets must stay
                                        // last so that this branch's values stand.
                                        Cash = 0;
                                        if (UPI != 0)
                                            UPI = 0;
                                        // Cash and UPI have just been cleared, so only the card
                                        // and the credits count towards the change.
                                        Refund = card +creditVoucherAmount+ exchangeAmount + redimValue + couponsAmount  + adjusted + giftVoucherAmount - billValue;
                                        BalanceTotal = 0;
                                    }
                                    else if ((cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted  + giftVoucherAmount + (card + upi)) < billValue)
                                    {
                                        // Card, cash, UPI and credits together fall short. Bill
                                        // 1000, card 300, cash 200 gives Refund 0 and BalanceTotal
                                        // 500.
                                        Refund = 0;
                                        BalanceTotal = billValue - (cash +creditVoucherAmount+ exchangeAmount + redimValue + couponsAmount  + adjusted + giftVoucherAmount + (card+upi));
                                    }
                                    else if ((card + upi + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount)
                                        < billValue)
                                    {
                                        // Together the tenders cover the bill, but card, UPI and
                                        // credits do not. Bill 1000, card 400, cash 800: Cash is
                                        // cut to 600 and no change is given. If card and UPI with
                                        // the credits reach the bill although the card alone does
                                        // not, none of the three branches runs, and the earlier
                                        // Refund and BalanceTotal stay.
                                        Cash = billValue - card - upi-creditVoucherAmount - exchangeAmount - redimValue - couponsAmount
                                        - adjusted - giftVoucherAmount;
                                        Refund = 0;
                                        BalanceTotal = 0;
                                    }
                                }
                                else
                                {
                                    // Credits alone exceed the bill, so the whole card amount is
                                    // returned.
                                    Cash = 0;
                                    // Unlike the branch above, the reset here runs even when UPI
                                    // is already zero, and so does the UPI branch it triggers.
                                    UPI = 0;
                                    Refund = card;
                                    BalanceTotal = 0;
                                }
                            }
                            else
                            {
                                // Each reset runs its own branch first; the values written below
                                // replace whatever those branches left.
                                Cash = 0;
                                UPI = 0;
                                // Card, cash and UPI have been cleared, so the card and credits
                                // alone are measured against the bill.
                                if (billValue - exchangeAmount -creditVoucherAmount - redimValue - couponsAmount-adjusted-giftVoucherAmount >= 0)
                                {
                                      if (card >= (billValue - exchangeAmount -creditVoucherAmount - redimValue - couponsAmount-adjusted-giftVoucherAmount))
                                      
                                    {
                                        // Bill 800, card 1000: Refund 200 and nothing owed.
                                        Refund = card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount - billValue;
                                        BalanceTotal = 0;
                                    }
                                    else if ((card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount) < billValue)
                                    {
                                        // This is the exact opposite of the test above, so a
                                        // positive remainder always reaches one of the two. Bill
                                        // 800, card 500: BalanceTotal 300.
                                        Refund = 0;
                                        BalanceTotal = billValue - (card +creditVoucherAmount+ exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount);
                                    }
                                }
                                else
                                {
                                    Refund = card;
                                    BalanceTotal = 0;
                                }
                            }
                          
                        }
                        else if (propertyName.Equals("UPI"))
                        {
                            // Same rules as the card branch, with card and UPI swapped.
                            if (!UPIChecked)
                            {
                                // Only UPI is compared with what the credits leave. Cash and card
                                // first matter in the shortfall test below.
                                if (billValue - exchangeAmount -creditVoucherAmount - redimValue - couponsAmount-adjusted-giftVoucherAmount >= 0)
                                {
                                    if (upi >= (billValue - exchangeAmount -creditVoucherAmount - redimValue - couponsAmount-adjusted-giftVoucherAmount))
                                    {
                                        Cash = 0;
                                        if (Card != 0)
                                            Card = 0;
                                        Refund = upi + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount - billValue;
                                        BalanceTotal = 0;
                                    }
                                    else if ((cash +creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount + (card + upi)) < billValue)
                                    {
                                        Refund = 0;
                                        BalanceTotal = billValue - (cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount + (card+upi));
                                    }
                                    else if ((upi+card +creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount)
                                        < billValue)
                                    {
                                        // Cash is trimmed to what UPI, card and credits leave.
                                        // Bill 900, UPI 500, cash 600 gives Cash 400 and no
                                        // change.
                                        Cash = billValue - upi-card - creditVoucherAmount - exchangeAmount - redimValue - couponsAmount
                                            - adjusted - giftVoucherAmount;
                                        Refund = 0;
                                        BalanceTotal = 0;
                                    }
                                    
                                }
                                else
                                {
                                    // The checks skip a setter call, and with it a Cash or Card
                                    // recalculation, when the value is already zero.
                                    if (Cash != 0)
                                        Cash = 0;
                                    if (Card != 0)
                                        Card = 0;
                                    Refund = upi;
                                    BalanceTotal = 0;
                                }
                            }
                            else
                            {
                                // Both resets run without a check. Each runs its own branch before
                                // the UPI figures below are written.
                                Cash = 0;
                                Card = 0;
                                if (billValue - exchangeAmount -creditVoucherAmount - redimValue - couponsAmount-adjusted-giftVoucherAmount >= 0)
                                {
                                    // Bill 700, UPI 750: Refund 50. UPI 600 falls to the next
                                    // branch, which gives BalanceTotal 100.
                                    if (upi >= (billValue - exchangeAmount -creditVoucherAmount - redimValue - couponsAmount-adjusted-giftVoucherAmount))
                                    {
                                        Refund = upi + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount - billValue;
                                        BalanceTotal = 0;
                                    }
                                    else if ((upi + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount) < billValue)
                                    {
                                        Refund = 0;
                                        BalanceTotal = billValue - (upi + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount + adjusted + giftVoucherAmount);
                                    }
                                }
                                else
                                {
                                    // The credits already exceed the bill, so the whole UPI amount
                                    // is returned as Refund.
                                    Refund = upi;
                                    BalanceTotal = 0;
                                }
                            }
                        }
                        else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                        {
                            // The scheme lookup runs only when charges or deductions are
                            // positive. Setting both back to zero only recomputes BillValue.
                            if (charges > 0 || deductions > 0)
                            {
                                // Picking the scheme tier may set BillDiscRate, and that runs its
                                // own spread and rounding. The call below then rounds again from
                                // the updated bill discount.
                                CalculateBillWiseDiscRateBasedonApplicableValue();
                                RoundoffCalculationUsingRoundoffType();
                            }
                            else
                            {
                                RoundoffCalculationUsingRoundoffType();
                            }
                        }
                        else if (propertyName == "Inclusive")
                        {
                            // Switching between inclusive and exclusive pricing changes each row's
                            // tax split. Rates and inclusive fields are rederived for every row
                            // that has a product; rows with no product, or a product Id of 0 or
                            // less, are left alone.
                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                            {
                                // Only rows whose product is set and has a positive Id are
                                // touched. Rows are visited in list order.
                                foreach (var row in _viewModel._bodyDataSource)
                                {
                                    if (row.Product != null && row.Product.Id > 0)
                                    {
                                        // Each row's rates are set before its inclusive fields.
                                        row.SetTaxRates();
                                        row.SetInclFields();
                                    }
                                }
                            }
                            // Row gross values may have moved, so a fixed total bill discount is
                            // spread again.
                            if (_viewModel._summaryData != null && _viewModel._summaryData.ApplyTotalBillDisc == 1 && _viewModel._summaryData.TotalBillDisc > 0)
                            {
                                // The summary is reached through the view model, and the spread
                                // uses the Inclusive value just stored.
                                _viewModel._summaryData.ApplyTotalBillDiscount();
                            }
                        }
                        else if (propertyName == ("Net"))
                        {
                            // Order matters. The scheme tier is picked from the new net, BillDisc
                            // follows from the rate, the amount is spread over rows, and only then
                            // is the bill value rounded, since rounding subtracts billDisc.
                            // Setting BillDisc also runs its own branch, which back-derives the
                            // rate, spreads and rounds once before this method continues.
                            CalculateBillWiseDiscRateBasedonApplicableValue();
                            // Net 2000 at the rate now held gives, at 5%, a BillDisc of 100. It is
                            // recomputed even when the scheme step has already set it, so the
                            // amount always matches the current rate.
                            BillDisc = net * billDiscRate /100;
                            // Row shares are each row's net over the new net. Rounding runs
                            // afterwards, so it subtracts the discount just spread.
                            ApplyBillDiscAfterNetRowWise();
                            RoundoffCalculationUsingRoundoffType();
                        }
                        else if (propertyName == "RedimValue" ||
                            propertyName == "ExchangeAmount" ||
                            propertyName == "CreditVoucherAmount" ||
                            propertyName == "CouponsAmount" ||
                            propertyName == "Adjusted" ||
                            propertyName == "GiftVoucherAmount"
                            )
                        {
                            // TotalValue is what tenders must still cover, never below zero.
                            if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount > 0)
                                TotalValue = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount;
                            else
                                TotalValue = 0;
                            // When any credit is present, the remainder goes entirely on the
                            // checked card or UPI tender, otherwise on cash. Bill 1000, exchange
                            // 300, nothing checked: Card 0, Cash 700.
                            if (creditVoucherAmount > 0 || exchangeAmount > 0 || redimValue > 0 || couponsAmount > 0 || adjusted > 0 || giftVoucherAmount > 0)
                            {
                                // The same remainder as the TotalValue test. Only a positive
                                // remainder is placed on a tender.
                                if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount > 0)
                                {
                                    if (CardChecked)
                                    {
                                        // The Card setter runs the Card branch, which clears cash
                                        // and UPI for a checked card and recomputes Refund and
                                        // BalanceTotal.
                                        Card = billValue - creditVoucherAmount - redimValue - exchangeAmount - adjusted - couponsAmount - giftVoucherAmount;
                                    }
                                    else if (UPIChecked)
                                        UPI = billValue - creditVoucherAmount - redimValue - exchangeAmount - adjusted - couponsAmount - giftVoucherAmount;
                                    else
                                    {
                                        // Card is cleared first, so subtracting Card below takes
                                        // off zero.
                                        Card = 0;
                                        // Bill 1000, coupon 150, nothing checked: Card is cleared,
                                        // which runs the Card branch, and then Cash becomes 850.
                                        Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount - Card;
                                    }

                                }
                                else
                                {
                                    // Each reset runs its tender branch. Refund is then
                                    // overwritten only on a refund bill whose voucher or exchange
                                    // exceeds the bill.
                                    Cash = 0;
                                    Card = 0;
                                    UPI = 0;
                                    // Credits cover the bill, so all tenders are cleared. On a
                                    // refund bill, the excess of credit voucher or exchange over
                                    // the bill becomes Refund. The exchange check runs second, so
                                    // its value stands when both exceed the bill.
                                    if (isRefund == 1 && creditVoucherAmount > billValue) Refund = creditVoucherAmount - billValue;
                                    // On a refund bill of 100 with exchange 250 and a voucher of
                                    // 180, Refund ends at 150.
                                    if (isRefund == 1 && exchangeAmount > billValue) Refund = exchangeAmount - billValue;
                                }

                            }
                            else
                            {
                                // Reached only when no credit is positive. If this remainder is
                                // not positive, the tenders are left as they are.
                                if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount
                                    - giftVoucherAmount > 0)
                                {
                                    // Adjusted is left out of this remainder. This branch is
                                    // reached only when no credit is positive.
                                    if (CardChecked)
                                    {
                                        Card = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount
                                            - giftVoucherAmount;
                                    }
                                    else if (UPIChecked)
                                        UPI = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount;
                                    else
                                    {
                                        // Unlike the credit path above, UPI is also cleared before
                                        // cash takes the remainder.
                                        Card = 0;
                                        UPI = 0;
                                        Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - giftVoucherAmount - Card;
                                    }

                                }
                            }
                        }
                        else if (propertyName == ("BillValue"))
                        {
                            // Voucher consumption is rebuilt against the new bill value first,
                            // because it resets and re-sums CreditVoucherAmount, which every
                            // remainder below subtracts.
                            if (_viewModel._summaryData.AllowCVPartialConsumption == 1)
                            {
                                // Each voucher total raised here runs the credit branch, which
                                // re-seeds tenders with partial totals. The re-seeding below
                                // settles them on the final credit.
                                PreparingCreditVucherAdjustments();
                            }
                            // The same remainder as in the credit branch, measured against the
                            // bill value just stored.
                            if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount > 0)
                                TotalValue = billValue - creditVoucherAmount - redimValue - exchangeAmount-couponsAmount-adjusted-giftVoucherAmount;
                            else
                                TotalValue = 0;
                            {
                                if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount > 0)
                                {
                                    if (CardChecked)
                                    {
                                        // Setting Card here runs the Card branch for a checked
                                        // card. That branch clears cash and UPI and sets Refund 0
                                        // and BalanceTotal 0.
                                        Card = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount;
                                    }
                                    else if (UPIChecked)
                                        UPI = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount;
                                    else
                                    {
                                        Card = 0;
                                        UPI = 0;
                                        // Bill 1000, exchange 200, nothing checked: Cash 800, with
                                        // card and UPI zeroed first.
                                        Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount;
                                    }

                                }
                                else
                                {
                                    Cash = 0;
                                    Card = 0;
                                    UPI = 0;
                                    // Credits cover the bill. All tenders are zeroed, and on a
                                    // refund bill the larger-tested excess becomes Refund.
                                    if (isRefund == 1 && creditVoucherAmount > billValue) Refund = creditVoucherAmount - billValue;
                                    if (isRefund == 1 && exchangeAmount > billValue) Refund = exchangeAmount - billValue;
                                }

                            }
                            // Points earned scale with the bill: Points 1 per AmountValue 100 on a
                            // bill of 450 gives 4.5, not rounded. A zero AmountValue leaves
                            // LoyalityPoints as it was rather than dividing by zero.
                            if (TalleTor.Constants.LoginUserOptions.EnableLoyalityPoints)
                            {
                                // Points are computed from the rounded field billValue, so they
                                // follow the rounding mode.
                                if (_viewModel._loyalityPointsDefData.AmountValue > 0)
                                    LoyalityPoints = (billValue * _viewModel._loyalityPointsDefData.Points) / _viewModel._loyalityPointsDefData.AmountValue;

                                if (_viewModel._summaryData.RedimLoyalityPoints > 0)
                                {
                                    // Redemption cannot exceed the bill. With 200 points redeemed
                                    // for 300 on a bill of 240, the value per point is 1.5, so 240
                                    // and 160 points are recorded.
                                    if (_viewModel._summaryData.RedimValue > billValue)
                                    {
                                        RevRedeemValue = billValue;
                                        // This is the value of one redeemed point. It is safe to
                                        // divide here because RedimLoyalityPoints was checked to
                                        // be above zero.
                                        decimal cRH = RedimValue / RedimLoyalityPoints;
                                        RevRedeemLoyalityPoints = billValue / cRH;
                                    }
                                    else
                                    {
                                        // The bill covers the whole redemption, so points and
                                        // value are recorded as entered.
                                        RevRedeemLoyalityPoints = RedimLoyalityPoints;
                                        RevRedeemValue = RedimValue;
                                    }

                                }
                            }
                        }
                        else if (propertyName == ("CreditBill"))
                        {
                            // A credit bill leaves the tender split untouched. Any other value
                            // re-seeds it from the remainder, as in the other branches.
                            if (CreditBill == 1)
                            {
                            }
                            else
                            {
                                    // Re-seeding follows the same rules as the BillValue branch,
                                    // using the current bill value and credits.
                                    if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount > 0)
                                    {
                                        if (CardChecked)
                                        {
                                            Card = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount;
                                        }
                                        else if (UPIChecked)
                                            UPI = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount;
                                        else
                                        {
                                            Card = 0;
                                            UPI = 0;
                                            Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount;
                                        }

                                    }
                                    else
                                    {
                                        Cash = 0;
                                        Card = 0;
                                        UPI = 0;
                                        if (isRefund == 1 && creditVoucherAmount > billValue) Refund = creditVoucherAmount - billValue;
                                        if (isRefund == 1 && exchangeAmount > billValue) Refund = exchangeAmount - billValue;
                                    }
                            }
                        }
                        else if (propertyName == ("RoundoffType"))
                        {
                            // A null type is replaced with an empty instance. That assignment
                            // re-enters this branch and rounds once, and the check below rounds
                            // again with the same result.
                            if (RoundoffType == null)
                            {
                                // Assigning the empty instance re-enters the dispatcher. That
                                // inner call rounds to the nearest rupee before this branch
                                // continues.
                                RoundoffType = new PrivoLia.MstType();
                            }
                            if (RoundoffType != null)
                            {
                                RoundoffCalculationUsingRoundoffType();
                            }
                        }
                        else if (propertyName == ("BillDiscRate") && hitDisc ==false)
                        {
                            // A net of 2000 at rate 5 gives BillDisc 100. The guard keeps the
                            // BillDisc change from deriving the rate back.
                            hitDisc = true;
                            // Setting BillDisc does not run the BillDisc branch here, because
                            // hitDisc is already true.
                            BillDisc = net * billDiscRate / 100;
                            ApplyBillDiscAfterNetRowWise();
                            RoundoffCalculationUsingRoundoffType();
                            // The converted per-row amounts just spread are totalled into the
                            // summary.
                            _viewModel._summaryData.BillDiscAfterNetInCC = _viewModel._bodyDataSource.Sum(x => x.BillDiscAfterNetInCC);
                            // The guard is lowered only after spreading and rounding finish. Until
                            // then, a BillDiscRate or BillDisc change matches no branch.
                            hitDisc = false;
                        }
                        else if (propertyName == ("BillDisc") && hitDisc == false)
                        {
                            hitDisc = true;
                            // The rate is back-derived only for a positive net: 150 off a net of
                            // 2000 is 7.5. With a net of zero the old rate stays.
                            if (net > 0)
                                BillDiscRate =(100* billDisc)/net;
                            // Setting BillDiscRate above does not run its own branch, because
                            // hitDisc is true. The spread and rounding happen only here.
                            ApplyBillDiscAfterNetRowWise();
                            RoundoffCalculationUsingRoundoffType();
                            hitDisc = false;
                        }
                        else if (propertyName.Equals("TotalBillDisc"))
                        {
                            // Acts only when the total bill discount is enabled. A total of zero
                            // or less clears every row's bill discount.
                            if (ApplyTotalBillDisc == 1)
                            {
                                if (TotalBillDisc > 0)
                                {
                                    ApplyTotalBillDiscount();
                                }
                                else
                                {
                                    // Every row's bill discount is set to 0, including rows
                                    // without a product.
                                    foreach (var item in _viewModel._bodyDataSource)
                                    {
                                        item.BillDisc = 0;
                                    }
                                }
                            }
                        }
                        else if (propertyName == "IsRefund")
                        {
                            // Re-seeds the tenders so the refund rule for credits above the bill
                            // applies at once.
                            if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount > 0)
                            {
                                // This re-seeding matches the BillValue and CreditBill branches,
                                // so a refund flag change shows the excess credit as Refund at
                                // once.
                                if (CardChecked)
                                {
                                    Card = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount;
                                }
                                else if (UPIChecked)
                                    UPI = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount;
                                else
                                {
                                    Card = 0;
                                    UPI = 0;
                                    Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted - giftVoucherAmount;
                                }

                            }
                            else
                            {
                                // All three resets run their branches before the refund test. When
                                // exchange and voucher both exceed the bill, the exchange excess
                                // stands.
                                Cash = 0;
                                Card = 0;
                                UPI = 0;
                                if (isRefund == 1 && creditVoucherAmount > billValue) Refund = creditVoucherAmount - billValue;
                                if (isRefund == 1 && exchangeAmount > billValue) Refund = exchangeAmount - billValue;
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Spreads TotalBillDisc over the rows. Inclusive bills weigh rows by Gross: rows of 300
        /// and 700 with 50 off get 15 and 35. Exclusive bills first rebuild each row's
        /// GrossPlusTaxes and weigh by that. A total weight of zero leaves row discounts as they
        /// were.
        /// </summary>
        public void ApplyTotalBillDiscount()
        {
            {
                // Reads this instance's Inclusive, but takes TotalBillDisc from the view model's
                // summary object.
                if (Inclusive)
                {
                    // The total is taken once before the loop. It stays fixed while the row
                    // discounts are written.
                    Decimal totalGross = _viewModel._bodyDataSource.Sum(x => x.Gross);
                    foreach (AccountingPOSBodyData item in _viewModel._bodyDataSource)
                    {
                        if (totalGross > 0)
                            item.BillDisc = (item.Gross) / totalGross * _viewModel._summaryData.TotalBillDisc;
                    }
                }
                else
                {
                    // The first pass writes GrossPlusTaxes for every row, so the total below sums
                    // the fresh values.
                    foreach (AccountingPOSBodyData item in _viewModel._bodyDataSource)
                    {
                        // Taxable value is Gross − Disc. The two cess rates apply to the ST
                        // amount, and VAT and CST to the taxable value. Gross 1000, Disc 100, ST
                        // 10%, cesses 2% and 1%, VAT 5%, CST 0: 900 + 90 + 1.8 + 0.9 + 45 =
                        // 1037.7.
                        decimal stAmount = ((item.Gross-item.Disc) * item.STRate / 100);
                        item.GrossPlusTaxes = (item.Gross-item.Disc) + (stAmount + (stAmount * item.EdCessRate / 100) + (stAmount * item.SHEdCessRate / 100) + ((item.Gross - item.Disc) * item.VATRate / 100) + ((item.Gross - item.Disc) * item.CSTRate / 100));
                    }
                    // This sums the with-tax values just written. A total of zero or less skips
                    // every row.
                    decimal totalGross = _viewModel._bodyDataSource.Sum(x => x.GrossPlusTaxes);
                    // Each row is divided by the same total. Rows with zero Gross − Disc get zero.
                    foreach (AccountingPOSBodyData item in _viewModel._bodyDataSource)
                    {
                        // Each row's share is its pre-tax value (Gross − Disc) over the bill's
                        // total GrossPlusTaxes.
                        if(totalGross >0)
                       item.BillDisc = (item.Gross-item.Disc) / totalGross * _viewModel._summaryData.TotalBillDisc;
                    }
                }
            }
        }
        /// <summary>
        /// Spreads billDisc over rows by their share of net and converts each share with the header
        /// exchange rate. Only the POS sales invoice, POS exchange and sales order menus do this;
        /// other menus leave the row amounts as they are.
        /// </summary>
        public void ApplyBillDiscAfterNetRowWise()
        {
            // The check compares the view model's menu id with three enum values converted to int.
            // Any other menu skips the spread entirely.
            if (_viewModel!=null && (_viewModel._baseMenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.POSSalesInvoice) || _viewModel._baseMenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.POSExchange)
                || _viewModel._baseMenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesOrder)))
            {
                // Every row is written, including those given zero, so stale shares from an
                // earlier spread are cleared.
                foreach (var item in _viewModel._bodyDataSource)
                {
                    // A net of 2000, a row net of 500 and billDisc 100 give that row 25. Rows with
                    // a net of zero or less get no share.
                    if (item.Net > 0)
                    {
                        item.BillDiscAfterNet = item.Net / net * billDisc;
                        // The converted amount is the row share times the header exchange rate. A
                        // share of 25 at a rate of 0.5 gives 12.5.
                        item.BillDiscAfterNetInCC = item.BillDiscAfterNet * _viewModel._headerData.ExchangeRate;
                    }
                    else
                    {
                        item.BillDiscAfterNet = 0;
                        item.BillDiscAfterNetInCC = 0;
                    }
                }
            }
        }
        /// <summary>
        /// The bill is net plus charges, less deductions and bill discount, rounded by the chosen
        /// mode; Roundoff is the signed difference. Setting BillValue runs the BillValue branch, so
        /// every rounding also re-seeds tenders, voucher consumption and loyalty points.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // Example: net 1000, charges 50, deductions 20, bill discount 30 gives 1000 before
            // rounding.
            decimal _billValue = net + charges - deductions - billDisc;
            // This is the amount passed to the five-rupee rounding. The other modes work from the
            // unrounded value above.
            decimal nearFiveBillValue = ((net + charges - deductions - billDisc) /5) *5;
            // Mode names are compared exactly and with case. Any difference in spelling falls
            // through to nearest-rupee rounding.
            if (RoundoffType.Name == ("Nearest Rupee"))
            {
                // 1234.50 becomes 1235 with Roundoff +0.50; a midpoint always moves away from
                // zero.
                BillValue = decimal.Round(_billValue, 0, MidpointRounding.AwayFromZero);
                // BillValue is set before Roundoff. The BillValue branch therefore runs first, and
                // Roundoff is computed from the field it leaves.
                Roundoff = billValue - _billValue;
            }
            else if (RoundoffType.Name == ("Nearest Next Rupee"))
            {
                // 1234.20 becomes 1235 with Roundoff +0.80.
                BillValue = Math.Ceiling(_billValue);
                Roundoff = billValue - _billValue;
            }
            else if (RoundoffType.Name == ("Lowest Rupee"))
            {
                // 1234.80 becomes 1234 with Roundoff −0.80.
                BillValue = Math.Floor(_billValue);
                Roundoff = billValue - _billValue;
            }
            else if (RoundoffType.Name == ("None"))
            {
                // With no rounding, Roundoff is reset to 0 rather than computed.
                BillValue = _billValue; ;
                Roundoff = 0;
            }
            else if (RoundoffType.Name == ("Nearest 5 Rupee"))
            {
                // The snap to a multiple of 5 is done by NearestFiveRupees, and Roundoff is
                // measured from the value passed in.
                BillValue = NearestFiveRupees(nearFiveBillValue);
                // Net 1232 and nothing else: BillValue 1235, Roundoff +3. An amount of −10 gives
                // BillValue 0 and Roundoff +10.
                Roundoff = billValue - nearFiveBillValue;
            }
            else
            {
                // Any name not matched above rounds like Nearest Rupee.
                BillValue = decimal.Round(_billValue, 0, MidpointRounding.AwayFromZero);
                // Any other name, including the empty name of a fresh MstType, lands here.
                Roundoff = billValue - _billValue;
            }
        }

        /// <summary>
        /// Positive amounts up to 5 become 5. Above that, a remainder under 2 rounds down to a
        /// multiple of 5, otherwise up: 1231.99 gives 1230 and 1232 gives 1235. Zero, negative
        /// amounts and any exception give 0.
        /// </summary>
        private decimal NearestFiveRupees(decimal billAmt)
        {
            try
            {
                if (billAmt > 0)
                {
                    // An amount just above zero, such as 0.40, still becomes 5.
                    if (billAmt <= 5)
                    {
                        return 5;
                    }
                    // For 7 the remainder is 2, so the ceiling branch gives 10. For 6 the
                    // remainder is 1, so the floor branch gives 5.
                    decimal remainderVal = billAmt % 5;
                    if (remainderVal < 2)
                    {
                        // 1231.99 / 5 = 246.398, which floors to 246 and gives 1230.
                        decimal divVal = Math.Floor(billAmt / 5);
                        decimal mulVal = divVal * 5;
                        return mulVal;
                    }
                    else
                    {
                        // 1232 / 5 = 246.4, which rises to 247 and gives 1235.
                        decimal divVal = Math.Ceiling(billAmt / 5);
                        decimal mulVal = divVal * 5;
                        return mulVal;
                    }
                }
            }
            catch
            {
            }
            // This is reached for zero and negative amounts, and after any exception caught above.
            return 0;
        }
        /// <summary>
        /// With schemes on and party-wise discounts off, picks the highest scheme ApplicableValue
        /// not above net and takes its DiscRate. Tiers of 1000 at 5% and 5000 at 10% on a net of
        /// 3200 give 5%. A net under every tier clears both rate and applicable value; an empty
        /// scheme list leaves them unchanged. In the other cases BillDisc is recomputed from the
        /// current rate.
        /// </summary>
        public void CalculateBillWiseDiscRateBasedonApplicableValue()
        {
            // The tier search compares against this copy of net. Setting BillDiscRate below can
            // change other fields, but it does not change net.
            decimal _net = net;
            // With schemes off, or with party-wise discounts on, no tier is picked, and BillDisc
            // is rebuilt from the current rate.
            if (TalleTor.Constants.LoginUserOptions.EnableSchemes)
            {
                if (!TalleTor.Constants.LoginUserOptions.EnablePartyWiseBillDiscounts)
                {
                    // An empty list leaves the rate, BillDisc and the applicable value untouched.
                    if (_viewModel.ResultBillwiseApplicableSchemeList.Count > 0)
                    {
                        // Sorted high to low, so the first tier not above net is the best one.
                        // Every scheme element needs ApplicableValue and DiscRate attributes
                        // readable as decimals.
                        List<decimal> applicableValuesList = _viewModel.ResultBillwiseApplicableSchemeList.OrderByDescending(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value)).Select(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value)).ToList();
                        if (applicableValuesList != null && applicableValuesList.Count > 0)
                        {
                            // _flag records whether any tier was reached, so that a net under
                            // every threshold clears the rate.
                            bool _flag = false;
                            // Net 3200 against sorted thresholds 5000 and 1000 skips 5000 and
                            // stops at 1000.
                            for (int valueCount = 0; valueCount < applicableValuesList.Count; valueCount++)
                            {
                                if (_net >= Convert.ToDecimal(applicableValuesList[valueCount]))
                                {
                                    // Tiers with an equal ApplicableValue resolve to the first in
                                    // list order.
                                    var _applicableValue = _viewModel.ResultBillwiseApplicableSchemeList.Where(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value).Equals(Convert.ToDecimal(applicableValuesList[valueCount]))).Select(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value)).ToList();
                                    // This re-queries the scheme list for the matching threshold
                                    // and keeps the first element's value.
                                    BillwiseSchemeApplicableValue = _applicableValue[0];
                                    var _discRate = _viewModel.ResultBillwiseApplicableSchemeList.Where(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value).Equals(Convert.ToDecimal(applicableValuesList[valueCount]))).Select(x => Convert.ToDecimal(x.Attribute("DiscRate").Value)).ToList();
                                    // Setting the rate runs the BillDiscRate branch, which
                                    // recomputes BillDisc, spreads it and rounds.
                                    BillDiscRate = _discRate[0];
                                    // Only one tier is applied. The loop stops at the highest
                                    // threshold not above net.
                                    _flag = true;
                                    break;
                                }
                            }
                            if (!_flag)
                            {
                                // Clearing the rate runs the BillDiscRate branch, which sets
                                // BillDisc to 0, spreads it and rounds.
                                BillwiseSchemeApplicableValue = 0;
                                BillDiscRate = 0;
                            }
                        }
                    }
                }
                else
                {
                    // Net 2000 at 7.5% gives BillDisc 150. The BillDisc branch then derives the
                    // rate back, spreads and rounds.
                    BillDisc = net * billDiscRate / 100;
                }

            }
            else
            {
                BillDisc = net * billDiscRate / 100;
            }

        }
        /// <summary>
        /// Rebuilds credit voucher consumption from BillValue. Totals are cleared, then vouchers
        /// are used in list order, each up to its pending balance, until the bill is covered.
        /// Pending balances of 300 and 500 on a bill of 600 consume 300 and 300. A bill of zero or
        /// less consumes nothing and leaves all totals at zero.
        /// </summary>
        public void PreparingCreditVucherAdjustments()
        {
            // Each reset goes through its setter. Clearing CreditVoucherAmount runs the credit
            // branch, which re-seeds the tenders with no voucher credit.
            CreditVoucherNo = string.Empty;
            CreditVoucherAmount = 0;
            CVAcualAmount = 0;
            CVAvlBalance = 0;
            CVTotalRemBalance = 0;
            // With no voucher list, or an empty one, all totals stay at zero.
            if (_viewModel._creditVoucherDataSource != null && _viewModel._creditVoucherDataSource.Count > 0)
            {
                // Every voucher is cleared first, so one not reached this time keeps no earlier
                // amount. Select with ToList runs only for its effect on each item.
                _viewModel._creditVoucherDataSource.Select(x => { x.CurrentConsuming = 0; return x; }).ToList();
                // The bill value is read through the property, which returns the rounded field.
                if (BillValue > 0)
                {
                    // This running remainder shrinks as each voucher is consumed, and it stops
                    // consumption once it reaches zero.
                    decimal updatedBillValue = BillValue;
                    // The lambda updates updatedBillValue as it goes, so list order decides which
                    // vouchers are used up; ToList forces the pass to run now.
                    _viewModel._creditVoucherDataSource.Select(y =>
                    {
                        if (updatedBillValue > 0)
                        {
                            // A voucher whose balance fits inside the remainder is used in full.
                            if (y.PendingBalance <= updatedBillValue)
                            {
                                y.CurrentConsuming = y.PendingBalance;
                                updatedBillValue -= y.PendingBalance;
                            }
                            else
                            {
                                // This voucher covers the rest of the bill and is only partly
                                // consumed. Balance 500 with 300 left consumes 300.
                                y.CurrentConsuming = updatedBillValue;
                                updatedBillValue = 0;
                            }
                        }
                        return y;
                    }).ToList();
                }
                // Only vouchers with something consumed are listed and totalled.
                List<TransactionsModel.AccountingCreditVoucherData> consumedList =
                    _viewModel._creditVoucherDataSource.Where(x => x.CurrentConsuming > 0).ToList();
                // Vouchers with nothing consumed are left out, so they add nothing to the number
                // list or the totals.
                if (consumedList != null && consumedList.Count>0)
                {
                    // i counts vouchers as they are joined, so the last one gets no trailing
                    // comma.
                    int i = 0;
                    // Numbers are joined with commas, none after the last, so two vouchers give
                    // "A,B". Each += goes through a setter, so CreditVoucherAmount fires the
                    // credit branch once per voucher with a partial total until the last.
                    consumedList.Select(y =>
                    {
                        i++;
                        if (i < consumedList.Count)
                        {
                            CreditVoucherNo = CreditVoucherNo + y.CreditVoucher + ",";
                        }
                        else
                        {
                            CreditVoucherNo += y.CreditVoucher;
                        }
                        // Pending balances of 300 and 500 on a bill of 600 raise
                        // CreditVoucherAmount to 300 and then 600, each step running the credit
                        // branch.
                        CreditVoucherAmount += y.CurrentConsuming;
                        // CVAcualAmount and CVAvlBalance sum each consumed voucher's own amount
                        // and pending balance, not what was consumed.
                        CVAcualAmount += y.CreditVoucherAmount;
                        CVAvlBalance += y.PendingBalance;
                        CVTotalRemBalance += y.RemBalance;
                        return y;
                    }).ToList();
                }


            }

        }
        /// <summary>
        /// With product-wise schemes on and party-wise discounts off, finds scheme elements three
        /// levels below the root whose FromValue ≤ net &lt; ToValue. The first match carrying
        /// IsBillWiseProduct clears the current rate and, when that flag is "0", takes
        /// DiscPercentage as the new rate. No element in range clears the rate.
        /// </summary>
        private void ApplyBillsWiseScheme()
        {
                // The method acts only when net is positive, product-wise schemes are on and
                // party-wise discounts are off.
                if (TalleTor.Constants.LoginUserOptions.EnableProductWiseSchemes && 
                    !TalleTor.Constants.LoginUserOptions.EnablePartyWiseBillDiscounts &&  net>0)
                {
                    // Without scheme text, nothing is parsed and the rate is left unchanged.
                    if (!string.IsNullOrEmpty(_viewModel.billValueSchemeData) && Net > 0)
                    {
                        // The stored text is parsed anew on each call. The text must be
                        // well-formed XML or the parse throws.
                        XElement _billValueData = XElement.Parse(_viewModel.billValueSchemeData);
                        List<XElement> BillwiseProductList = new List<XElement>();
                        // Only elements exactly three levels below the root are checked as
                        // candidate schemes.
                        List<XElement> schemelist = _billValueData.Elements().Elements().Elements().ToList();
                        if (schemelist != null && schemelist.Count > 0)
                        {
                            // Each range includes its lower bound and excludes its upper bound.
                            // Net 1000 matches 1000 to 2000 but not 500 to 1000.
                            List<XElement> result = schemelist.Where(x => x.Attribute("FromValue") != null && x.Attribute("ToValue") != null && Convert.ToDecimal(x.Attribute("FromValue").Value) <= net && Convert.ToDecimal(x.Attribute("ToValue").Value) > (net)).ToList();
                            if (result != null && result.Count > 0)
                            {
                                for (int i = 0; i < result.Count(); i++)
                                {
                                    // Matches without IsBillWiseProduct are skipped, and the next
                                    // match in the list is tried.
                                    if (result[i].Attribute("IsBillWiseProduct") != null)
                                    {
                                        // Clearing first means a flag other than "0", or a missing
                                        // DiscPercentage, leaves the rate at zero.
                                        RemoveApplicableScheme();
                                        // Setting the rate runs the BillDiscRate branch a second
                                        // time, after the clear above, and that branch spreads and
                                        // rounds again.
                                        if (result[i].Attribute("IsBillWiseProduct").Value.Equals("0"))
                                        {
                                            if (result[i].Attribute("DiscPercentage") != null)
                                                BillDiscRate = Convert.ToDecimal(result[i].Attribute("DiscPercentage").Value);
                                        }
                                        else
                                        {
                                        }
                                        // Only the first match with the flag is used. Later
                                        // matches are ignored.
                                        break;
                                    }
                                }

                            }
                            else
                            {
                                // A net outside every range clears the rate. This also zeroes
                                // BillDisc through the BillDiscRate branch.
                                RemoveApplicableScheme();
                            }
                        }
                    }
                }
        }
        /// <summary>
        /// Clearing the rate through the setter runs the BillDiscRate branch when hitDisc is false.
        /// That branch zeroes BillDisc, spreads the zero and rounds.
        /// </summary>
        private void RemoveApplicableScheme()
        {
            // Skipping the set when the rate is already zero avoids running the BillDiscRate
            // branch for nothing.
            if (BillDiscRate != 0)
            {
                BillDiscRate = 0;
                
            }

        }
    }
}
