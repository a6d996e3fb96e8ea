/*
 * Holds the running totals and tenders of one point-of-sale bill as bindable properties and keeps
 * them consistent as the operator edits them. Every setter stores its value and calls
 * FirePropertyChanged, which raises PropertyChanged and then, depending on which property changed,
 * recomputes dependent figures by assigning other properties, so one edit can cascade through
 * several handlers. The main chain runs from Net through the bill-wise discount slab and rate,
 * each row's share of that discount and the roundoff rule to BillValue, and from BillValue on to
 * TotalValue, the Cash or Card tender, Refund, BalanceTotal and loyalty points. Row data, the
 * header exchange rate, the scheme list and loyalty settings are read from the view model passed
 * to the constructor, and the discount handlers write back into its rows. The hitDisc flag stops
 * BillDisc and BillDiscRate from re-triggering each other while one of them is being applied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// Each property here is a plain stored value; the behaviour lives in FirePropertyChanged, so
    /// changing what a setter triggers means editing the matching branch there rather than the
    /// property.
    /// </summary>
    public class AccountingPOSSummaryDataNew : INotifyPropertyChanged
    {
        #region Private Declarations
        private decimal qty = decimal.Zero;
        private decimal cash = decimal.Zero;
        private decimal card = decimal.Zero;
        private decimal charges = decimal.Zero;
        private decimal deductions = decimal.Zero;
        private decimal gross = decimal.Zero;
        private decimal disc = decimal.Zero;
        private decimal discPercentage = decimal.Zero;
        private decimal discAmount = decimal.Zero;
        private decimal gMD = decimal.Zero;
        private decimal vat = decimal.Zero;
        private decimal cst = decimal.Zero;
        private decimal net = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal roundoff = decimal.Zero;
        private decimal afterRoundoff = decimal.Zero;
        private decimal billValue = decimal.Zero;
        private decimal refund = decimal.Zero;
        private string lastVNo = string.Empty;
        private string creditVoucherNo = string.Empty;
        private decimal creditVoucherAmount = decimal.Zero;
        private long pendingId = 0;
        private decimal exchangeAmount = decimal.Zero;
        private decimal redimValue = decimal.Zero;
        private bool cardChecked = false;
        private bool inclusive = false;
        private long amountReturn = 0;
        private int creditBill = 0;
        /// <summary>
        /// Starts as a fresh MstType, so unless its Name is later set to one of the names
        /// RoundoffCalculationUsingRoundoffType checks for, the bill is rounded by that method's
        /// default branch.
        /// </summary>
        private MstType roundoffType = new MstType();
        /// <summary>
        /// The fields with the InCC suffix are only stored and raised by this class; none of the
        /// recomputation branches reads or writes the summary-level ones.
        /// </summary>
        private decimal vatInCC = decimal.Zero;
        private decimal cstInCC = decimal.Zero;
        private decimal netInCC = decimal.Zero;
        private decimal gmdInCC = decimal.Zero;
        private decimal discInCC = decimal.Zero;
        private decimal assValInCC = decimal.Zero;
        private decimal availbleLoyalityPoints = decimal.Zero;
        private decimal redimLoyalityPoints = decimal.Zero;
        private decimal inclGross = decimal.Zero;
        private decimal mrpAmount = decimal.Zero;
        private decimal totalValue = decimal.Zero;
        private decimal billDiscRate = decimal.Zero;
        private decimal billDisc = decimal.Zero;
        private decimal billwiseSchemeApplicableValue = decimal.Zero;
        private decimal loyalityPoints = decimal.Zero;
        private int import = 0;
        private decimal grossInCC = decimal.Zero;
        private decimal couponsAmount = decimal.Zero;
        private int rowCount = 0;
        private decimal addlDisc = decimal.Zero;
        private decimal totalDisc = decimal.Zero;
        private decimal balanceTotal = decimal.Zero;
        private decimal totalBillDisc = decimal.Zero;
        private int applyTotalBillDisc = 0;
        private decimal rowBillDiscSum = decimal.Zero;
        private decimal billDiscAfterNet = decimal.Zero;
        private decimal finalNet = decimal.Zero;
        private decimal finalNetInCC = decimal.Zero;
        private decimal billDiscAfterNetInCC = decimal.Zero;
        private decimal st = decimal.Zero;
        private int isComplementary = 0;
        private decimal cess = decimal.Zero;
        private decimal adjusted = decimal.Zero;
        private decimal baPendingValue = decimal.Zero;
        private decimal baPendingBalalnce = decimal.Zero;
        private int fph = 0;
        private int fphForConfiguration = 0;
        private int isRefund = 0;
        private int isRefunfdForConfiguration = 0;
        private int fmir = 0;
        private decimal giftVoucherAmount = decimal.Zero;
        private decimal amountSaved = decimal.Zero;
        private int isZRA = 0;
        private int vMSR = 0;
        private int fBRCVNo = 0;
        private long footerPendingId = 0;
        private bool fIFO = false;
        /// <summary>
        /// Re-entry guard for the BillDiscRate and BillDisc branches: while true, a change to
        /// either of those two properties is raised to listeners but not recomputed, which keeps
        /// the pair from setting each other in a loop.
        /// </summary>
        private bool hitDisc = false;
        private decimal lastBillValue = decimal.Zero;
        private decimal lastTotalQty = decimal.Zero;
        private decimal lastBillRefund = decimal.Zero;

        /// <summary>
        /// Starts with an empty handler, so raising the event works even before any listener
        /// subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Source of the bill rows, header, scheme list and loyalty settings that the recomputation
        /// branches read and write; it is set only by the constructor that takes a view model.
        /// </summary>
        private AccountingPOSViewModelNew _viewModel;
        #endregion

        #region Constructors

        /// <summary>
        /// Use this constructor whenever the recomputation chain can run, because the handlers for
        /// Net, BillDisc, BillDiscRate, Inclusive and TotalBillDisc can read the view model's rows
        /// through the stored reference.
        /// </summary>
        public AccountingPOSSummaryDataNew(AccountingPOSViewModelNew viewModel)
        {
            _viewModel = viewModel;
        }
        /// <summary>
        /// Leaves the view model reference unset, so such an instance suits only edits whose
        /// handlers never reach the view model.
        /// </summary>
        public AccountingPOSSummaryDataNew()
        {

        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Total discount
        /// </summary>
        public decimal DiscAmount
        {
            get
            {
                return discAmount;
            }
            set
            {
                discAmount = value;
                FirePropertyChanged("DiscAmount");
            }
        }

        /// <summary>
        /// Total discount
        /// </summary>
        public decimal DiscPercentage
        {
            get
            {
                return discPercentage;
            }
            set
            {
                discPercentage = value;
                FirePropertyChanged("DiscPercentage");
            }
        }

        /// <summary>
        /// First In First Out
        /// </summary>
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

        /// <summary>
        /// Footer Category Wise Pending Detatils Id
        /// </summary>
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

        /// <summary>
        /// FBR bill sequence 
        /// </summary>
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

        /// <summary>
        /// VMSR
        /// </summary>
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

        /// <summary>
        /// Amount you saved today on Purchase
        /// </summary>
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
        /// To Tickfix Inv Trans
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
        /// FMIR Value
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

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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
        /// To Tickfix Inv Trans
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
        /// FPH Value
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

        /// <summary>
        /// FPH ForConfiguration
        /// </summary>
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

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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

        /// <summary>
        /// To get the balance amount from BA Pending bill
        /// </summary>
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
        /// old cc balance amount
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
        /// To Tickfix Inv Trans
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
        /// To Tickfix Inv Trans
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

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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
        /// To Enable ApplyTotalBillDisc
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
        /// To Tickfix Inv Trans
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
        /// To Tickfix Inv Trans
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
        /// To Tickfix Inv Trans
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

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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
        /// To Tickfix Inv Trans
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
        /// To Tickfix Inv Trans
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
        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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
        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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
        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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
        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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
        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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
        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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
        /// <summary>
        /// To Tickfix Inv Trans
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

        /// <summary>
        /// To Get the Loyality Points
        /// </summary>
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
        /// To Tickfix Inv Trans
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
        /// To Tickfix Inv Trans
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
        /// To Tickfix Inv Trans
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
        /// To Tickfix Inv Trans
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
        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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
        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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
        /// To Tickfix Inv Trans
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
        /// <summary>
        /// To Tickfix Set available loyality points
        /// </summary>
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
        /// Roundoff / actual value formatting
        /// </summary>
        public MstType RoundoffType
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
        /// Toggling this rebuilds each row's tax rates and inclusive fields and, when a total bill
        /// discount is active, spreads it again on the new basis.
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
        /// To Tickfix Inv Trans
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
        /// To Tickfix Inv Trans
        /// </summary>
        public long AmountReturn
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
        /// To maintain the status while changing the card screen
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
        /// Part of the offsets (with ExchangeAmount, CreditVoucherAmount, CouponsAmount, Adjusted
        /// and GiftVoucherAmount) subtracted from BillValue before the remainder is put on Cash or
        /// Card.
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

        /// <summary>
        /// To store credit voucher bills
        /// </summary>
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
        /// To calculate total balance after CV deductions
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
        /// Setting Cash recomputes Refund and BalanceTotal against BillValue, the offsets and the
        /// current Card amount.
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
        /// Setting Card either moves the remainder onto Cash or, when CardChecked is set, zeroes
        /// Cash and leaves any shortfall in BalanceTotal.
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
        /// Charges are added to Net in the roundoff total, so changing them changes BillValue.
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

        /// <summary>
        /// Deductions are subtracted from Net in the roundoff total, so changing them changes
        /// BillValue.
        /// </summary>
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

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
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

        /// <summary>
        /// Net is the starting point of the main chain: setting it reselects the discount slab,
        /// recomputes BillDisc and each row's share, and rounds a new BillValue.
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
        /// Setting this reruns the roundoff, which derives BillValue from Net, Charges, Deductions
        /// and BillDisc without reading this property's own value.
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
        /// Setting BillValue refreshes TotalValue, puts the remaining amount on Cash or Card, sets
        /// a refund when offsets exceed the bill, and recomputes loyalty points.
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
        /// To Tickfix Inv Trans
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
        /// To Tickfix Inv Trans
        /// </summary>
        public string LastVno
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVno");
            }
        }

        /// <summary>
        /// Stored and raised only; no recomputation branch reads it.
        /// </summary>
        public int IsComplementary
        {
            get
            {
                return isComplementary;
            }
            set
            {
                isComplementary = value;
                FirePropertyChanged("IsComplementary");
            }
        }

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
        public decimal LastBillValue
        {
            get
            {
                return lastBillValue;
            }
            set
            {
                lastBillValue = value;
                FirePropertyChanged("LastBillValue");
            }
        }

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
        public decimal LastTotalQty
        {
            get
            {
                return lastTotalQty;
            }
            set
            {
                lastTotalQty = value;
                FirePropertyChanged("LastTotalQty");
            }
        }

        /// <summary>
        /// To Tickfix Inv Trans
        /// </summary>
        public decimal LastBillRefund
        {
            get
            {
                return lastBillRefund;
            }
            set
            {
                lastBillRefund = value;
                FirePropertyChanged("LastBillRefund");
            }
        }
        #endregion

        /// <summary>
        /// Dispatches on the changed property's name to a single branch of an if-else chain;
        /// branches assign other properties through their setters, so this method re-enters itself
        /// and later branches see values already updated by earlier ones. Property names must match
        /// the string literals below exactly, since a misspelt name raises the event but recomputes
        /// nothing.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // An empty or null name neither raises the event nor runs any recomputation.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised before recomputation, so listeners see the new value
                    // first and then receive separate events for each dependent property that
                    // changes.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    //Apply RoundoffType-9.4.2017-Start
                    if (propertyName.Equals("AfterRoundoff") || propertyName.Equals("BillDiscount"))
                    {
                        // Rerounds the bill from the current Net, Charges, Deductions and BillDisc
                        // fields.
                        RoundoffCalculationUsingRoundoffType();
                    }
                    //Apply RoundoffType-9.4.2017-End

                    //SRP Refund Logic for cash and card payment 12-09-2017
                    //for cash payment
                    else if (propertyName.Equals("Cash"))
                    {
                        // The amount still due is BillValue minus all six offsets; only when that
                        // is not negative are the cash tender and the card amount compared against
                        // it.
                        if (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount -
                            adjusted - giftVoucherAmount >= 0)
                        {
                            // This test and the one below are complements (cash plus offsets plus
                            // card against BillValue), so exactly one of them runs. Example:
                            // BillValue 500, ExchangeAmount 100, Card 0 and Cash 450 gives Refund
                            // 450 + 100 - 500 = 50; Cash 300 gives Refund 0 and BalanceTotal 500 -
                            // 400 = 100.
                            if (cash >= billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount -
                                adjusted - giftVoucherAmount - card)
                            {
                                Refund = cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount +
                                    adjusted + giftVoucherAmount + card - billValue;
                                BalanceTotal = 0;
                            }
                            else if (cash + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount +
                                adjusted + giftVoucherAmount + card < billValue)
                            {
                                Refund = 0;
                                BalanceTotal = (billValue) - (cash + creditVoucherAmount + exchangeAmount + redimValue
                                    + couponsAmount + adjusted + giftVoucherAmount + card);
                            }
                        }
                        else
                        {
                            // The offsets alone already exceed the bill, so every unit of cash
                            // tendered is handed back.
                            Refund = cash;
                            BalanceTotal = 0;
                        }
                    }
                    //for card payment
                    else if (propertyName.Equals("Card"))
                    {
                        //To set the Card grid's amount to zero
                        if (!CardChecked)
                        {
                            // Card not checked: the card amount is applied first and cash is set
                            // to cover whatever remains, so BalanceTotal ends at zero on this
                            // path.
                            if (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount -
                            adjusted - giftVoucherAmount >= 0)
                            {
                                if (card >= billValue - exchangeAmount - creditVoucherAmount - redimValue -
                                couponsAmount - adjusted - giftVoucherAmount)
                                {
                                    // Assigning Cash re-enters this method through the Cash
                                    // branch, which computes Refund from the same figures before
                                    // the line below sets it again.
                                    Cash = 0;
                                    Refund = card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount +
                                        adjusted + giftVoucherAmount - billValue;
                                    BalanceTotal = 0;
                                }
                                else if (card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount +
                                    adjusted + giftVoucherAmount < billValue)
                                {
                                    // Cash takes the exact remainder, for example BillValue 500,
                                    // Card 200 and no offsets gives Cash 300; the Cash branch
                                    // triggered by this then finds nothing to refund and no
                                    // balance.
                                    Cash = billValue - card - creditVoucherAmount - exchangeAmount -
                                        redimValue - couponsAmount - adjusted - giftVoucherAmount;
                                    Refund = 0;
                                    BalanceTotal = 0;
                                }
                            }
                            else
                            {
                                // With offsets above the bill, the whole card amount is returned
                                // as the refund and cash is cleared.
                                Cash = 0;
                                Refund = card;
                                BalanceTotal = 0;
                            }
                        }
                        else
                        {
                            // Card checked: cash is zeroed first and is not used to fill a gap, so
                            // any shortfall after card and offsets is left in BalanceTotal
                            // instead.
                            Cash = 0;
                            if (billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount - adjusted
                                - giftVoucherAmount >= 0)
                            {
                                if (card >= billValue - exchangeAmount - creditVoucherAmount - redimValue - couponsAmount
                                    - adjusted - giftVoucherAmount)
                                {
                                    Refund = card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount +
                                        adjusted + giftVoucherAmount - billValue;
                                    BalanceTotal = 0;
                                }
                                else if (card + creditVoucherAmount + exchangeAmount + redimValue + couponsAmount +
                                    adjusted + giftVoucherAmount < billValue)
                                {
                                    Refund = 0;
                                    // Example: BillValue 500, Card 350 and CreditVoucherAmount 100
                                    // leaves BalanceTotal 50 and Refund 0.
                                    BalanceTotal = billValue - (card + creditVoucherAmount + exchangeAmount + redimValue
                                        + couponsAmount + adjusted + giftVoucherAmount);
                                }
                            }
                            else
                            {
                                // Offsets already exceed the bill, so the card amount itself is
                                // reported as the refund.
                                Refund = card;
                                BalanceTotal = 0;
                            }
                        }
                    }

                    //to get Charges and Deductions 
                    else if (propertyName.Equals("Charges") || propertyName.Equals("Deductions"))
                    {
                        // The discount slab is redone only while charges or deductions are
                        // positive. Setting both back to zero only recomputes BillValue.
                        if (charges > 0 || deductions > 0)
                        {
                            // Reselects the slab against Net first so that the rate used by the
                            // roundoff's BillDisc is current.
                            CalculateBillWiseDiscRateBasedonApplicableValue();
                            RoundoffCalculationUsingRoundoffType();
                        }
                        else
                        {
                            // Still rerounded so that BillValue drops charges or deductions that
                            // were cleared to zero.
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    #region Inclusive properties
                    else if (propertyName == "Inclusive")
                    {
                        //set rowwise taxrate and incl fileds when toggled Inventory inclsive
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                            // Rows without a product, or with a product Id of zero or less, are
                            // left untouched.
                            foreach (AccountingPOSBodyDataNew pos in _viewModel._bodyDataSource)
                            {
                                if (pos.Product != null && pos.Product.Id > 0)
                                {
                                    // Tax rates are refreshed before the inclusive fields, which
                                    // are set from them.
                                    pos.SetTaxRates();
                                    pos.SetInclFields();
                                }
                            }
                        }
                        //if inclusive toggled and TotalBillDisc has value reapply Total Bill discount
                        if (_viewModel._summaryData != null && _viewModel._summaryData.ApplyTotalBillDisc == 1
                            && _viewModel._summaryData.TotalBillDisc > 0)
                        {
                            // Reapplied because the total bill discount is spread over gross when
                            // Inclusive is set and over gross-plus-taxes otherwise, so each row's
                            // share changes with the toggle.
                            _viewModel._summaryData.ApplyTotalBillDiscount();
                        }
                    }
                    #endregion

                    //To get billwise discount
                    else if (propertyName == "Net")
                    {
                        // The order matters: the slab may update BillDiscRate, BillDisc is then
                        // derived from that rate, the row shares are split from BillDisc, and the
                        // roundoff subtracts BillDisc; assigning BillDisc and BillDiscRate here
                        // also re-enters their own branches, which repeat the row split and
                        // roundoff with the same fields.
                        CalculateBillWiseDiscRateBasedonApplicableValue();
                        // Example: Net 2000 at a rate of 5 gives BillDisc 100.
                        BillDisc = net * billDiscRate / 100;
                        ApplyBillDiscAfterNetRowWise();
                        RoundoffCalculationUsingRoundoffType();
                    }
                    //To get the billvalue based on return summary
                    else if (propertyName == "RedimValue" || propertyName == "ExchangeAmount" ||
                        propertyName == "CreditVoucherAmount" || propertyName == "CouponsAmount" ||
                        propertyName == "Adjusted" || propertyName == "GiftVoucherAmount")
                    {
                        // TotalValue is the amount left after all offsets, clamped at zero;
                        // BillValue 500 with GiftVoucherAmount 600 gives TotalValue 0.
                        if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted
                            - giftVoucherAmount > 0)
                            TotalValue = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount -
                                adjusted - giftVoucherAmount;
                        else
                            TotalValue = 0;

                        //To get the balance balue based on return summary
                        if (creditVoucherAmount > 0 || exchangeAmount > 0 || redimValue > 0 || couponsAmount > 0
                            || adjusted > 0 || giftVoucherAmount > 0)
                        {
                            // With any offset present, the remaining amount goes entirely to Cash
                            // when CardChecked is clear, or entirely to Card when it is set.
                            if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted
                                - giftVoucherAmount > 0)
                            {
                                if (!CardChecked)
                                {
                                    // Card is cleared first so the Cash formula below, which
                                    // subtracts Card, uses zero.
                                    Card = 0;
                                    Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount -
                                        adjusted - giftVoucherAmount - Card;
                                }
                                else
                                    Card = billValue - creditVoucherAmount - redimValue - exchangeAmount - adjusted -
                                        couponsAmount - giftVoucherAmount;
                            }
                            else
                            {
                                // Offsets cover the whole bill, so both tenders are cleared and a
                                // refund is set only when IsRefund is 1.
                                Cash = 0;
                                Card = 0;
                                // When both this and the exchange test below hold, the exchange
                                // refund is the one kept because it is assigned last. Example:
                                // BillValue 200 and ExchangeAmount 250 gives Refund 50.
                                if (isRefund == 1 && creditVoucherAmount > billValue)    //For Refund
                                    Refund = creditVoucherAmount - billValue;
                                if (isRefund == 1 && exchangeAmount > billValue) //For Refund
                                    Refund = exchangeAmount - billValue;
                            }
                        }
                        else
                        {
                            // With no offset above zero, this remainder leaves Adjusted out and
                            // reassigns a tender only when something is still due; otherwise the
                            // tenders keep their previous values.
                            if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount -
                                giftVoucherAmount > 0)
                            {
                                if (!CardChecked)
                                {
                                    Card = 0;
                                    Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount
                                        - giftVoucherAmount - Card;
                                }
                                else
                                    Card = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount
                                        - giftVoucherAmount;
                            }
                        }
                    }
                    //For all flows
                    //To get the balance balue based on return summary
                    else if (propertyName == "BillValue")
                    {
                        // Same clamped remainder as in the offsets branch, recomputed because
                        // BillValue itself moved.
                        if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted -
                            giftVoucherAmount > 0)
                            TotalValue = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount -
                                adjusted - giftVoucherAmount;
                        else
                            TotalValue = 0;

                        // The new remainder replaces whatever tender was entered before, on Cash
                        // or on Card depending on CardChecked.
                        if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted -
                            giftVoucherAmount > 0)
                        {
                            if (!CardChecked)
                            {
                                Card = 0;
                                Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount -
                                    adjusted - giftVoucherAmount;
                            }
                            else
                                Card = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount -
                                    adjusted - giftVoucherAmount;
                        }
                        else
                        {
                            // Bill fully covered by offsets: tenders are cleared and a refund is
                            // set only in refund mode.
                            Cash = 0;
                            Card = 0;
                            if (isRefund == 1 && creditVoucherAmount > billValue)    //For Refund
                                Refund = creditVoucherAmount - billValue;
                            if (isRefund == 1 && exchangeAmount > billValue) //For Refund
                                Refund = exchangeAmount - billValue;
                        }

                        //Loyality Points
                        if (TalleTor.Constants.LoginUserOptions.EnableLoyalityPoints)
                        {
                            // Points scale linearly with the bill; the guard on AmountValue avoids
                            // a division by zero. Example: 1 point per 100 of AmountValue on a
                            // BillValue of 550 gives 5.5 points.
                            if (_viewModel._loyalityPointsDefData.AmountValue > 0)
                                LoyalityPoints = billValue * _viewModel._loyalityPointsDefData.Points / _viewModel._loyalityPointsDefData.AmountValue;
                        }
                    }
                    //for Credit
                    else if (propertyName == "CreditBill")
                    {
                        // A CreditBill value of 1 leaves the tenders as they are; any other value
                        // redistributes the remainder as for BillValue.
                        if (CreditBill == 1)
                        {
                        }
                        else
                        {
                            //New balance calculation after return
                            if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount - adjusted
                                - giftVoucherAmount > 0)
                            {
                                if (!CardChecked)
                                {
                                    Card = 0;
                                    Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount -
                                        adjusted - giftVoucherAmount;
                                }
                                else
                                    Card = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount -
                                        adjusted - giftVoucherAmount;
                            }
                            else
                            {
                                Cash = 0;
                                Card = 0;
                                if (isRefund == 1 && creditVoucherAmount > billValue)    //For Refund
                                    Refund = creditVoucherAmount - billValue;
                                if (isRefund == 1 && exchangeAmount > billValue) //For Refund
                                    Refund = exchangeAmount - billValue;
                            }
                        }
                    }
                    //Apply RoundoffType-9.4.2017-Start
                    else if (propertyName == "RoundoffType")
                    {
                        // A null type is replaced by a new MstType, whose assignment re-enters
                        // this branch and rounds once; the check below then passes and rounds
                        // again with the same fields.
                        if (RoundoffType == null)
                        {
                            RoundoffType = new MstType();
                        }
                        if (RoundoffType != null)
                        {
                            RoundoffCalculationUsingRoundoffType();
                        }
                    }
                    else if (propertyName == "BillDiscRate" && hitDisc == false)
                    {
                        // The guard is raised before BillDisc is assigned so that the BillDisc
                        // branch does not convert the amount back into a rate; it is lowered after
                        // the roundoff so later edits recompute again. Example: Net 1000 at rate
                        // 10 gives BillDisc 100.
                        hitDisc = true;
                        BillDisc = net * billDiscRate / 100;
                        ApplyBillDiscAfterNetRowWise();
                        RoundoffCalculationUsingRoundoffType();
                        hitDisc = false;
                    }
                    else if (propertyName == "BillDisc" && hitDisc == false)
                    {
                        // Symmetric to the rate branch: the amount is the input and the rate is
                        // derived from it, with the guard stopping the rate branch from
                        // recomputing the amount.
                        hitDisc = true;
                        // Example: Net 1000 and BillDisc 50 gives BillDiscRate 5; when Net is zero
                        // or less the rate keeps its previous value while the amount is still
                        // split and rounded.
                        if (net > 0)
                            BillDiscRate = 100 * billDisc / net;
                        ApplyBillDiscAfterNetRowWise();
                        RoundoffCalculationUsingRoundoffType();
                        hitDisc = false;
                    }
                    //Apply RoundoffType-9.4.2017-End
                    else if (propertyName.Equals("TotalBillDisc"))
                    {
                        // Only acts when ApplyTotalBillDisc is 1; otherwise a new TotalBillDisc is
                        // stored and raised but not spread over rows.
                        if (ApplyTotalBillDisc == 1)
                        {
                            // A positive total is spread over the rows; zero or a negative total
                            // clears every row's bill discount instead.
                            if (TotalBillDisc > 0)
                            {
                                ApplyTotalBillDiscount();
                            }
                            else
                            {
                                foreach (AccountingPOSBodyDataNew pos in _viewModel._bodyDataSource)
                                {
                                    pos.BillDisc = 0;
                                }
                            }
                        }
                    }
                    //SRP Refund Logic for refund toggle
                    else if (propertyName.Equals("IsRefund"))
                    {
                        // Toggling refund mode redistributes the remainder like the BillValue
                        // branch, but only the credit-voucher refund is checked when offsets cover
                        // the bill.
                        if (billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount -
                            adjusted - giftVoucherAmount > 0)
                        {
                            if (!CardChecked)
                            {
                                Card = 0;
                                Cash = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount -
                                    adjusted - giftVoucherAmount;
                            }
                            else
                                Card = billValue - creditVoucherAmount - redimValue - exchangeAmount - couponsAmount -
                                    adjusted - giftVoucherAmount;
                        }
                        else
                        {
                            Cash = 0;
                            Card = 0;
                            if (isRefund == 1 && creditVoucherAmount > billValue)    //For Refund
                                Refund = creditVoucherAmount - billValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Apply total bill discount
        /// </summary>
        public void ApplyTotalBillDiscount()
        {
            // Spreads TotalBillDisc over the view model's rows in proportion to each row's weight;
            // it reads TotalBillDisc from the view model's summary data, not from this instance's
            // own field.
            if (Inclusive)
            {
                // With Inclusive set, gross already includes tax, so each row's share is its gross
                // over the total gross. Example: rows of 300 and 700 with TotalBillDisc 50 get 15
                // and 35.
                decimal totalGross = _viewModel._bodyDataSource.Sum(x => x.Gross);
                foreach (AccountingPOSBodyDataNew pos in _viewModel._bodyDataSource)
                {
                    // When total gross is zero or less, the rows keep their previous bill
                    // discount.
                    if (totalGross > 0)
                        pos.BillDisc = pos.Gross / totalGross * _viewModel._summaryData.TotalBillDisc;
                }
            }
            else
            {
                foreach (AccountingPOSBodyDataNew pos in _viewModel._bodyDataSource)
                {
                    // Service tax on the discounted gross; the education cess rates below are
                    // percentages of that service tax, while VAT and CST are percentages of the
                    // discounted gross.
                    decimal stValue = ((pos.Gross - pos.Disc) * pos.STRate) / 100;
                    // GrossPlusTaxes is written back to each row first because the total below
                    // sums it across all rows.
                    pos.GrossPlusTaxes = (pos.Gross - pos.Disc) + (stValue + ((stValue * pos.EdCessRate) / 100) +
                        ((stValue * pos.SHEdCessRate) / 100) + (((pos.Gross - pos.Disc) * pos.VATRate) / 100) +
                        (((pos.Gross - pos.Disc) * pos.CSTRate) / 100));
                }

                // Total tax-inclusive base for the exclusive case, summed only after every row has
                // been refreshed.
                decimal totalGrossPlusTaxes = _viewModel._bodyDataSource.Sum(x => x.GrossPlusTaxes);
                foreach (AccountingPOSBodyDataNew pos in _viewModel._bodyDataSource)
                {
                    // The numerator is the row's pre-tax discounted gross while the denominator
                    // includes taxes, so with taxes present the row shares add up to less than
                    // TotalBillDisc. Example: one row of gross 100, no discount and 10% VAT gives
                    // GrossPlusTaxes 110, so a TotalBillDisc of 11 assigns 10 to that row.
                    if (totalGrossPlusTaxes > 0)
                        pos.BillDisc = (pos.Gross - pos.Disc) / totalGrossPlusTaxes * _viewModel._summaryData.TotalBillDisc;
                }
            }
        }

        /// <summary>
        /// To Tick Fix Inv Trans
        /// </summary>
        public void ApplyBillDiscAfterNetRowWise()
        {
            // Splits the current BillDisc over the rows by each row's share of Net and converts
            // each share with the header's exchange rate.
            foreach (AccountingPOSBodyDataNew pos in _viewModel._bodyDataSource)
            {
                // When Net is zero or less, no row is updated and each keeps its earlier share.
                if (net > 0)
                {
                    // Example: Net 1000, row Net 250 and BillDisc 40 give the row 10; with
                    // ExchangeRate 2 its InCC value becomes 20.
                    pos.BillDiscAfterNet = pos.Net / net * billDisc;
                    pos.BillDiscAfterNetInCC = pos.BillDiscAfterNet * _viewModel._headerData.ExchangeRate;
                }
            }
        }

        /// <summary>
        /// Sets BillValue and then Roundoff; Roundoff is assigned after the BillValue cascade has
        /// already run, so branches triggered by BillValue still see the previous Roundoff.
        /// </summary>
        private void RoundoffCalculationUsingRoundoffType()
        {
            // The bill before rounding is Net plus Charges minus Deductions minus BillDisc, all
            // read from fields, so callers must set those first.
            decimal totalsToApplyRoundoffType = net + charges - deductions - billDisc;

            // For a total of 1234.50 the branches give: nearest 1235 with Roundoff 0.50, next 1235
            // with 0.50, lowest 1234 with -0.50, none 1234.50 with 0; Roundoff is always BillValue
            // minus the unrounded total.
            if (RoundoffType.Name == "Nearest Rupee")
            {
                // AwayFromZero makes halves round outwards, so 2.5 becomes 3 and -2.5 becomes -3.
                BillValue = Math.Round(totalsToApplyRoundoffType, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - totalsToApplyRoundoffType;
            }
            else if (RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling moves toward positive infinity, so -2.5 becomes -2.
                BillValue = Math.Ceiling(totalsToApplyRoundoffType);
                Roundoff = billValue - totalsToApplyRoundoffType;
            }
            else if (RoundoffType.Name == "Lowest Rupee")
            {
                // Floor moves toward negative infinity, so -2.5 becomes -3.
                BillValue = Math.Floor(totalsToApplyRoundoffType);
                Roundoff = billValue - totalsToApplyRoundoffType;
            }
            else if (RoundoffType.Name == "None")
            {
                BillValue = totalsToApplyRoundoffType;
                Roundoff = 0;
            }
            else
            {
                // Any other name, including an unset one, rounds like the first branch.
                BillValue = Math.Round(totalsToApplyRoundoffType, 0, MidpointRounding.AwayFromZero);
                Roundoff = billValue - totalsToApplyRoundoffType;
            }
        }

        /// <summary>
        /// To Calculate Billwise discpercentage based on NetAmount
        /// </summary>
        public void CalculateBillWiseDiscRateBasedonApplicableValue()
        {
            // Only Net is compared with the slabs; charges and deductions play no part in choosing
            // the rate.
            decimal totalsToApplyRoundoffType = net;
            // With schemes enabled and party-wise discounts off, the rate comes from the slab
            // table; in the two other cases the current rate is kept and only BillDisc is
            // recomputed from it.
            if (TalleTor.Constants.LoginUserOptions.EnableSchemes)
            {
                if (!TalleTor.Constants.LoginUserOptions.EnablePartyWiseBillDiscounts)
                {
                    // An empty scheme list changes neither the rate nor BillDisc, so both keep
                    // their previous values.
                    if (_viewModel.ResultBillwiseApplicableSchemeList.Count > 0)
                    {
                        // Thresholds are read from each scheme's ApplicableValue attribute and
                        // sorted from highest to lowest so the first match found is the largest
                        // slab that Net reaches.
                        List<decimal> applicableValuesList = _viewModel.ResultBillwiseApplicableSchemeList
                            .OrderByDescending(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value))
                            .Select(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value)).ToList();

                        if (applicableValuesList != null && applicableValuesList.Count > 0)
                        {
                            bool foundInSchemeApplicableValue = false;
                            for (int i = 0; i < applicableValuesList.Count; i++)
                            {
                                // Example: slabs of 1000 at 5% and 500 at 2% with Net 750 select
                                // the 500 slab and rate 2; Net 400 matches none.
                                if (totalsToApplyRoundoffType >= Convert.ToDecimal(applicableValuesList[i]))
                                {
                                    // Filters the scheme list again for entries at the matched
                                    // threshold; the value taken is the threshold itself, so
                                    // BillwiseSchemeApplicableValue equals
                                    // applicableValuesList[i].
                                    List<decimal> ApplicableValueList = _viewModel.ResultBillwiseApplicableSchemeList
                                        .Where(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value)
                                            .Equals(Convert.ToDecimal(applicableValuesList[i])))
                                            .Select(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value))
                                            .ToList();

                                    BillwiseSchemeApplicableValue = ApplicableValueList[0];


                                    // When several schemes share the matched threshold, the
                                    // DiscRate of the first in list order is used.
                                    List<decimal> DiscRateList = _viewModel.ResultBillwiseApplicableSchemeList
                                        .Where(x => Convert.ToDecimal(x.Attribute("ApplicableValue").Value)
                                            .Equals(Convert.ToDecimal(applicableValuesList[i])))
                                            .Select(x => Convert.ToDecimal(x.Attribute("DiscRate").Value)).ToList();

                                    // Assigning the rate re-enters FirePropertyChanged; when
                                    // hitDisc is clear this immediately recomputes BillDisc, the
                                    // row shares and the roundoff.
                                    BillDiscRate = DiscRateList[0];
                                    foundInSchemeApplicableValue = true;
                                    break;
                                }
                            }

                            // Net below every slab resets both the threshold and the rate to zero,
                            // which in turn drives BillDisc to zero through the rate branch.
                            if (!foundInSchemeApplicableValue)
                            {
                                BillwiseSchemeApplicableValue = 0;
                                BillDiscRate = 0;
                            }
                        }
                    }
                }
                else
                {
                    // Party-wise discounts keep the rate already set elsewhere and only rescale
                    // the amount to the current Net.
                    BillDisc = net * billDiscRate / 100;
                }
            }
            else
            {
                // Schemes disabled: the rate is left as entered and the amount is rescaled to Net,
                // for example Net 800 at rate 5 gives BillDisc 40.
                BillDisc = net * billDiscRate / 100;
            }
        }
    }
}
