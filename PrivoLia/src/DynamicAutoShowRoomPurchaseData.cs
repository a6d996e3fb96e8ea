/*
 * Carries one vehicle purchase record as a bindable object, in three groups of fields. The header
 * holds the voucher, branch, party, transport and reference papers; the line holds the model,
 * chassis, battery, engine, quantities and rates; the bill holds gross, taxes, discounts, charges,
 * net and payments. Values are stored exactly as given, and nothing here computes one amount from
 * another, so Net, Gross and the tax amounts stay at whatever the caller last set. Gross, Disc,
 * VAT, Net, the bill totals, Qty, the date range and a few text fields raise PropertyChanged. Most
 * reference text and most rates store silently.
 */
using TalleTor;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    #region DynamicAutoShowRoomPurchaseData

    /// <summary>
    /// Implements INotifyPropertyChanged by hand through FireProperyChanged, which is declared at
    /// the end of the class.
    /// </summary>
    public class DynamicAutoShowRoomPurchaseData : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Date is free text, like DueDate, RefBillDate, LRDate, ManufacturingDate and
        /// AgainstVDate. Only FromDate and ToDate are typed DateTime, so no date outside the range
        /// is validated or formatted here.
        /// </summary>
        string date = string.Empty;
        /// <summary>
        /// Each end of the range reads DateTime.Now once when the object is built. Once formatted,
        /// a fresh object therefore shows today for both ends, unless construction straddles
        /// midnight.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        string voucherNo = string.Empty;
        string branch = string.Empty;
        string taxClass = string.Empty;
        string priceList = string.Empty;
        string location = string.Empty;
        string party = string.Empty;
        /// <summary>
        /// Money and quantity fields are decimal and start at 0, so an unset total reads as zero
        /// rather than as missing. Decimal also keeps amounts such as 0.1 exact, which double would
        /// not.
        /// </summary>
        decimal vat = 0;
        decimal discRate = 0;
        decimal disc = 0;
        decimal vatRate = 0;
        decimal net = 0;
        string remarks = string.Empty;
        decimal gross = 0;
        decimal rate = 0;
        /// <summary>
        /// Qty is decimal here, which allows fractional quantities, whereas ChassisData.Qty is an
        /// int.
        /// </summary>
        decimal qty = 0;
        string color = string.Empty;
        string purchaseAccount = string.Empty;
        string vehicleModel = string.Empty;
        string narration = string.Empty;
        decimal qtyInBase = 0;
        string make = string.Empty;
        string vehicleType = string.Empty;
        decimal balance = 0;
        string code = string.Empty;
        string description = string.Empty;
        string storageBin = string.Empty;
        string executive = string.Empty;
        string voucherType = string.Empty;
        string refBillNo = string.Empty;
        string refBillDate = string.Empty;
        string lrNo = string.Empty;
        string lrDate = string.Empty;
        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
        string agent = string.Empty;
        string transporter = string.Empty;
        decimal cstRate = 0;
        decimal cst = 0;
        string size = string.Empty;
        string narration1 = string.Empty;
        decimal sTRate = 0;
        decimal sT = 0;
        decimal edCessRate = 0;
        decimal edCess = 0;
        decimal sHEdCessRate = 0;
        decimal sHEdCess = 0;
        decimal mRP = 0;
        string unit = string.Empty;
        string dueDate = string.Empty;
        string chassisNo = string.Empty;
        string batteryNo = string.Empty;
        string engNo = string.Empty;
        string keyNo = string.Empty;
        string wheelType = string.Empty;
        string batteryMake = string.Empty;
        /// <summary>
        /// AutoStart and CDisc are held as text here, while ChassisData keeps AutoStart and Disc as
        /// int, so moving values between the two classes needs a conversion supplied by the caller.
        /// </summary>
        string autoStart = string.Empty;
        string cDisc = string.Empty;
        /// <summary>
        /// ManufacturingDate is a string here, unlike the DateTime property of the same name in
        /// ChassisData.
        /// </summary>
        string manufacturingDate = string.Empty;
        decimal raisedQty = 0;
        decimal pendingQty = 0;
        decimal billValue = 0;
        decimal charges = 0;
        decimal deductions = 0;
        decimal roundoff = 0;
        decimal billDisc = 0;
        decimal adjusted = 0;
        decimal payment = 0;
        string vatAccount = string.Empty;
        string financer = string.Empty;
        decimal financerAmount = 0;
        string salesAccount = string.Empty;
        string narration2 = string.Empty;
        string narration3 = string.Empty;
        string transitBin = string.Empty;
        string division = string.Empty;
        string reason = string.Empty;
        string costCentre = string.Empty;
        string chassisNarration = string.Empty;
        decimal inputQty = 0;
        decimal outputQty = 0;
        string transactionStatus = string.Empty;
        string toBranch = string.Empty;
        string againstVNo = string.Empty; 
        string againstVDate = string.Empty;
        decimal cess = 0;
        decimal cessRate = 0;
        string hsn = string.Empty;
        /// <summary>
        /// Zero until assigned; its setter notifies under "MenuItemId".
        /// </summary>
        int menuItemId = 0;

        /// <summary>
        /// Backed by the lowercase field hsn; the setter raises nothing.
        /// </summary>
        public string HSN
        {
            get
            {
                return hsn;
            }
            set
            {
                hsn = value;
            }
        }	
        /// <summary>
        /// Cess and CessRate are independent stores. Setting the rate does not recalculate the
        /// amount, and neither of them raises PropertyChanged.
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
            }
        }
        public decimal CessRate
        {
            get
            {
                return cessRate;
            }
            set
            {
                cessRate = value;
            }
        }
        public string AgainstVDate
        {
            get
            {
                return againstVDate;
            }
            set
            {
                againstVDate = value;
            }
        }
        public string AgainstVNo
        {
            get
            {
                return againstVNo;
            }
            set
            {
                againstVNo = value;
            }
        }
        /// <summary>
        /// ToBranch notifies while Branch does not, so only ToBranch refreshes listeners when it is
        /// assigned.
        /// </summary>
        public string ToBranch
        {
            get
            {
                return toBranch;
            }
            set
            {
                toBranch = value;
                FireProperyChanged("ToBranch");
            }
        }
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
                FireProperyChanged("MenuItemId");
            }
        }
        /// <summary>
        /// Stored as plain text, with no set of allowed status values enforced here.
        /// </summary>
        public string TransactionStatus
        {
            get
            {
                return transactionStatus;
            }
            set
            {
                transactionStatus = value;
                FireProperyChanged("TransactionStatus");
            }
        }
        /// <summary>
        /// InputQty and OutputQty are separate decimals. The class keeps no relation between them,
        /// or between either of them and Qty.
        /// </summary>
        public decimal InputQty
        {
            get
            {
                return inputQty;
            }
            set
            {
                inputQty = value;
            }
        }
        public decimal OutputQty
        {
            get
            {
                return outputQty;
            }
            set
            {
                outputQty = value;
            }
        }
        public string ChassisNarration
        {
            get
            {
                return chassisNarration;
            }
            set
            {
                chassisNarration = value;
            }
        } 
        public string BatteryNo
        {
            get
            {
                return batteryNo;
            }
            set
            {
                batteryNo = value;
            }
        }
        public string EngNo
        {
            get
            {
                return engNo;
            }
            set
            {
                engNo = value;
            }
        }
        public string KeyNo
        {
            get
            {
                return keyNo;
            }
            set
            {
                keyNo = value;
            }
        }
        public string WheelType
        {
            get
            {
                return wheelType;
            }
            set
            {
                wheelType = value;
            }
        }
        public string BatteryMake
        {
            get
            {
                return batteryMake;
            }
            set
            {
                batteryMake = value;
            }
        }
        public string CDisc
        {
            get
            {
                return cDisc;
            }
            set
            {
                cDisc = value;
            }
        }
        public string AutoStart
        {
            get
            {
                return autoStart;
            }
            set
            {
                autoStart = value;
            }
        }
        public string ManufacturingDate
        {
            get
            {
                return manufacturingDate;
            }
            set
            {
                manufacturingDate = value;
            }
        }
        public string Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
            }
        }   
        
        public string Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
            }
        }

        public string CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
            }
        }
        public string TransitBin
        {
            get
            {
                return transitBin;
            }
            set
            {
                transitBin = value;
            }
        }
        public string Narration2
        {
            get
            {
                return narration2;
            }
            set
            {
                narration2 = value;
            }
        }
        public string Narration3
        {
            get
            {
                return narration3;
            }
            set
            {
                narration3 = value;
            }
        }        
        public string SalesAccount
        {
            get
            {
                return salesAccount;
            }
            set
            {
                salesAccount = value;
            }
        }
        public string Financer
        {
            get
            {
                return financer;
            }
            set
            {
                financer = value;
            }
        }
        /// <summary>
        /// FinancerAmount notifies, while Financer, the name stored with it, does not.
        /// </summary>
        public decimal FinancerAmount
        {
            get
            {
                return financerAmount;
            }
            set
            {
                financerAmount = value;
                FireProperyChanged("FinancerAmount");
            }
        }
        /// <summary>
        /// The bill-level totals from here through BillValue all notify, so a bound view updates as
        /// soon as each one is assigned. None is derived from the others, so the caller must set
        /// each one separately.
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
                FireProperyChanged("BillDisc");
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
                FireProperyChanged("Adjusted");
            }
        }
        public decimal Payment
        {
            get
            {
                return payment;
            }
            set
            {
                payment = value;
                FireProperyChanged("Payment");
            }
        }
        /// <summary>
        /// Roundoff accepts any sign or size; the class applies no range check and adds it to
        /// nothing.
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
                FireProperyChanged("Roundoff");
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
                FireProperyChanged("Charges");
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
                FireProperyChanged("Deductions");
            }
        }
        public decimal BillValue
        {
            get
            {
                return billValue;
            }
            set
            {
                billValue = value;
                FireProperyChanged("BillValue");
            }
        }
        /// <summary>
        /// PendingQty and RaisedQty are stored independently. Nothing keeps PendingQty equal to Qty
        /// minus RaisedQty, or in any other relation to them.
        /// </summary>
        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FireProperyChanged("PendingQty");
            }
        }
        public decimal RaisedQty
        {
            get
            {
                return raisedQty;
            }
            set
            {
                raisedQty = value;
                FireProperyChanged("RaisedQty");
            }
        }
        /// <summary>
        /// ChassisNo notifies here, unlike the other unit details such as EngNo, BatteryNo and
        /// KeyNo, which store silently.
        /// </summary>
        public string ChassisNo
        {
            get
            {
                return chassisNo;
            }
            set
            {
                chassisNo = value;
                FireProperyChanged("ChassisNo");
            }
        }
        public string DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
            }
        }
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }
        /// <summary>
        /// MRP is a plain decimal with no link to Rate or to any of the totals.
        /// </summary>
        public decimal MRP
        {
            get
            {
                return mRP;
            }
            set
            {
                mRP = value;
            }
        }
        /// <summary>
        /// SHEdCess, EdCess and ST raise PropertyChanged, but their rate counterparts store
        /// silently. Assigning one of those rates therefore neither updates the matching amount nor
        /// notifies listeners.
        /// </summary>
        public decimal SHEdCess
        {
            get
            {
                return sHEdCess;
            }
            set
            {
                sHEdCess = value;
                FireProperyChanged("SHEdCess");
            }
        }
        public decimal SHEdCessRate
        {
            get
            {
                return sHEdCessRate;
            }
            set
            {
                sHEdCessRate = value;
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
                FireProperyChanged("EdCess");
            }
        }
        public decimal EdCessRate
        {
            get
            {
                return edCessRate;
            }
            set
            {
                edCessRate = value;
            }
        }
        /// <summary>
        /// The backing field is sT, but the name passed on change is "ST", which matches the
        /// property rather than the field.
        /// </summary>
        public decimal ST
        {
            get
            {
                return sT;
            }
            set
            {
                sT = value;
                FireProperyChanged("ST");
            }
        }
        public decimal STRate
        {
            get
            {
                return sTRate;
            }
            set
            {
                sTRate = value;
            }
        }
        public string VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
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
            }
        }
        public string Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
            }
        }
        public string RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
            }
        }
        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
            }
        }
        public string LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
            }
        }
        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
            }
        }
        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
            }
        }
        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
            }
        }
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
            }
        }
        public string Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
            }
        }
        public string Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
            }
        }
        /// <summary>
        /// CSTRate is the only rate in this class that notifies on change, together with its
        /// amount, CST.
        /// </summary>
        public decimal CSTRate
        {
            get
            {
                return cstRate;
            }
            set
            {
                cstRate = value;
                FireProperyChanged("CSTRate");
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
                FireProperyChanged("CST");
            }
        }
        public string StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
            }
        }
        public string Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
            }
        }
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
        
        /// <summary>
        /// Balance notifies. Like the other totals, it is never computed from charges, payments or
        /// adjustments here.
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
                FireProperyChanged("Balance");
            }
        }
        /// <summary>
        /// VehicleType and Make notify, whereas VehicleModel and Color further down store silently.
        /// </summary>
        public string VehicleType
        {
            get
            {
                return vehicleType;
            }
            set
            {
                vehicleType=value;
                FireProperyChanged("VehicleType");
            }
        }
        public string Make
        {
            get
            {
                return make;
            }
            set
            {
                make = value;
                FireProperyChanged("Make");
            }
        }
        /// <summary>
        /// QtyInBase is a separately stored value; no unit conversion from Qty takes place here.
        /// </summary>
        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                qtyInBase = value;
                FireProperyChanged("QtyInBase");
            }
        }
        /// <summary>
        /// Recomputed from FromDate on each read, dropping the time of day and using the current
        /// culture. When FromDate changes, only "FromDate" is raised, with no event under this
        /// name.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Raises "ToDate" even when the value is unchanged, and accepts a ToDate earlier than
        /// FromDate.
        /// </summary>
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }
        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }
        public string Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
            }
        }	
        public string TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
            }
        }
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
            }
        }
        public string PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
            }
        }
        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }
        public string Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
            }
        }
        /// <summary>
        /// Qty notifies but Rate does not, and Gross is never recalculated from Qty times Rate. For
        /// example, setting Qty 2 and Rate 500 leaves Gross at whatever was last assigned, which is
        /// 0 on a fresh object.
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
                FireProperyChanged("Qty");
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
                FireProperyChanged("Gross");
            }
        }
        /// <summary>
        /// DiscRate stores silently and does not change Disc, which has its own notifying setter
        /// below.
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
                FireProperyChanged("Disc");
            }
        }
        /// <summary>
        /// VATRate and VAT follow the same split as the other tax pairs: the rate is silent, the
        /// amount notifies, and neither is calculated from the other.
        /// </summary>
        public decimal VATRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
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
                FireProperyChanged("VAT");
            }
        }
        /// <summary>
        /// Net is stored as given. It equals Gross minus Disc plus VAT only if the caller sets it
        /// that way.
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
                FireProperyChanged("Net");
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
            }
        }
        public string PurchaseAccount
        {
            get
            {
                return purchaseAccount;
            }
            set
            {
                purchaseAccount = value;
            }
        }
        /// <summary>
        /// Account names are plain text, with no lookup or validation here.
        /// </summary>
        public string VATAccount
        {
            get
            {
                return vatAccount;
            }
            set
            {
                vatAccount = value;
            }
        }
        public string VehicleModel
        {
            get
            {
                return vehicleModel;
            }
            set
            {
                vehicleModel = value;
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
            }
        }
        #endregion

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Skips raising when nobody listens or when the name is null or empty. Each notifying
        /// setter passes a literal that must match its property name exactly for listeners to pick
        /// it up.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The sender is this instance, and listeners read the new value back through
                    // the getter named in the args.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }

    #endregion
}
