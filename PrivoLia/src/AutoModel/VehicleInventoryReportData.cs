/*
 * A bindable data holder for vehicle inventory figures: each value lives in a private field with a
 * default, and most setters store the new value and then call FireProperyChanged with the
 * property's own name, so INotifyPropertyChanged listeners such as data bindings see the update.
 * The defaults are the current local time for the three DateTime members, a new CommonMstData
 * instance for each of the three lookup members, empty strings for text and zero for decimals.
 * Apart from three read-only properties that format FromDate, ToDate and AsAtDate as
 * year-month-day text, nothing is calculated from other members. Quantities, rates, values,
 * balances and profit are kept exactly as the caller assigns them, so any agreement between them
 * must be kept by the code that fills the object. A few setters raise no notification, so a bound
 * view sees changes to those only when it reads them again.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.AutoModel
{
    /// <summary>
    /// Setters raise PropertyChanged even when the assigned value equals the current one, so a
    /// handler can run for an assignment that changes nothing.
    /// </summary>
    public class VehicleInventoryReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Read from the local clock once per instance, with time of day included; FromDate, ToDate
        /// and AsAtDate each call DateTime.Now on their own, so their defaults can differ by a few
        /// ticks.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                // The field is written before the event fires, so a handler that reads FromDate
                // inside its callback already sees the new value.
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// Computed on every read and never cached; the FromDate setter announces only "FromDate",
        /// so a binding to this text is not told to refresh when the date changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                // The time of day is dropped and month and day are zero-padded, so month 1 and day
                // 9 appear as 01 and 09; the dashes are literal characters in the custom pattern,
                // so they do not follow the culture's date separator.
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Like fromDate, this starts at the time the object is created, so an unset range runs
        /// from that moment to that same moment.
        /// </summary>
        DateTime toDate = DateTime.Now;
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

        /// <summary>
        /// Same formatting as FromDateAsyyyyMMdd, and likewise not announced when ToDate changes.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Starts as its own new CommonMstData rather than null, so code reading members of Product
        /// works before anything is assigned; every instance gets separate objects for Product,
        /// VehicleModel and Branch1.
        /// </summary>
        CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                // Only replacing the whole object raises "Product"; changes made inside the
                // current CommonMstData do not pass through this setter and raise nothing here.
                product = value;
                FireProperyChanged("Product");
            }
        }

        /// <summary>
        /// Same pattern as Product: a fresh instance by default, with notification only when the
        /// reference is replaced.
        /// </summary>
        CommonMstData vehicleModel = new CommonMstData();
        public CommonMstData VehicleModel
        {
            get
            {
                return vehicleModel;
            }
            set
            {
                vehicleModel = value;
                FireProperyChanged("VehicleModel");
            }
        }

        /// <summary>
        /// Branch1 holds a CommonMstData object, while Branch below holds plain text; the two are
        /// stored separately and notify under their own names.
        /// </summary>
        CommonMstData branch1 = new CommonMstData();
        public CommonMstData Branch1
        {
            get
            {
                return branch1;
            }
            set
            {
                branch1 = value;
                FireProperyChanged("Branch1");
            }
        }

        /// <summary>
        /// Date holds text rather than a DateTime, and its setter raises no PropertyChanged, so a
        /// view bound to it does not refresh on assignment; VoucherNo below behaves the same.
        /// </summary>
        string date = string.Empty;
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
            }
        }

        /// <summary>
        /// Notifies under the name "Branch"; the string passed must match the property name
        /// exactly, otherwise bindings ignore the event.
        /// </summary>
        string branch = string.Empty;
        public string Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FireProperyChanged("Branch");
            }
        }

        /// <summary>
        /// Location is stored without raising PropertyChanged.
        /// </summary>
        string location = string.Empty;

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


        /// <summary>
        /// Decimal members start at zero instead of being nullable, so totals over many rows can be
        /// added up without null checks, but an unset figure cannot be told apart from a real zero.
        /// </summary>
        decimal receivedQty = 0;

        public decimal ReceivedQty
        {
            get
            {
                return receivedQty;
            }
            set
            {
                receivedQty = value;
                FireProperyChanged("ReceivedQty");
            }
        }

        decimal receivedValue = 0;

        public decimal ReceivedValue
        {
            get
            {
                return receivedValue;
            }
            set
            {
                receivedValue = value;
                FireProperyChanged("ReceivedValue");
            }
        }

        decimal issuedQty = 0;

        public decimal IssuedQty
        {
            get
            {
                return issuedQty;
            }
            set
            {
                issuedQty = value;
                FireProperyChanged("IssuedQty");
            }
        }

        decimal issuedValue = 0;

        public decimal IssuedValue
        {
            get
            {
                return issuedValue;
            }
            set
            {
                issuedValue = value;
                FireProperyChanged("IssuedValue");
            }
        }

        /// <summary>
        /// Backs BalanceQty, which is declared further down after BaseUnit.
        /// </summary>
        decimal balanceQty = 0;

        /// <summary>
        /// BaseUnit is stored without raising PropertyChanged.
        /// </summary>
        string baseUnit = string.Empty;
        public string BaseUnit
        {
            get
            {
                return baseUnit;
            }
            set
            {
                baseUnit = value;
            }
        }

        public decimal BalanceQty
        {
            get
            {
                return balanceQty;
            }
            set
            {
                balanceQty = value;
                FireProperyChanged("BalanceQty");
            }
        }

        /// <summary>
        /// Formula1 to Formula3 are plain strings stored as given; nothing in this class parses or
        /// evaluates them.
        /// </summary>
        string formula1 = string.Empty;

        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");
            }
        }

        string formula2 = string.Empty;

        public string Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
                FireProperyChanged("Formula2");
            }
        }

        string formula3 = string.Empty;

        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
                FireProperyChanged("Formula3");
            }
        }

        /// <summary>
        /// The raised name "RMA" keeps the property's exact capitalisation, which a name-based
        /// binding lookup needs in order to match.
        /// </summary>
        string rma = string.Empty;
        public string RMA
        {
            get
            {
                return rma;
            }
            set
            {
                rma = value;
                FireProperyChanged("RMA");
            }
        }

        string storageBin = string.Empty;

        public string StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FireProperyChanged("StorageBin");
            }
        }

        /// <summary>
        /// BranchZone is stored without raising PropertyChanged.
        /// </summary>
        string branchZone = string.Empty;
        public string BranchZone
        {
            get
            {
                return branchZone;
            }
            set
            {
                branchZone = value;
            }
        }

        string refBillNo = string.Empty;
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FireProperyChanged("RefBillNo");
            }
        }

        /// <summary>
        /// VoucherType is stored without raising PropertyChanged.
        /// </summary>
        string voucherType = string.Empty;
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

        string color = string.Empty;
        public string Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                FireProperyChanged("Color");
            }
        }

        string size = string.Empty;
        public string Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
                FireProperyChanged("Size");
            }
        }

        /// <summary>
        /// Kept as text; no parsing or checking happens here, so any format the caller supplies is
        /// stored unchanged.
        /// </summary>
        string refBillDate = string.Empty;
        public string RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FireProperyChanged("RefBillDate");
            }
        }


        /// <summary>
        /// An auto-property with no change notification; it defaults to 0.
        /// </summary>
        public int RNo { get; set; }


        string vehicleGroup = string.Empty;
        public string VehicleGroup
        {
            get
            {
                return vehicleGroup;
            }
            set
            {
                vehicleGroup = value;
                FireProperyChanged("VehicleGroup");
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
                FireProperyChanged("Code");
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
                FireProperyChanged("Description");
            }
        }

        string vehicleType = string.Empty;
        public string VehicleType
        {
            get
            {
                return vehicleType;
            }
            set
            {
                vehicleType = value;
                FireProperyChanged("VehicleType");
            }
        }

        string vehicle = string.Empty;
        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                FireProperyChanged("Vehicle");
            }
        }

        /// <summary>
        /// AsAtDate follows the same defaults and notification rules as FromDate and ToDate.
        /// </summary>
        DateTime asAtDate = DateTime.Now;
        public DateTime AsAtDate
        {
            get
            {
                return asAtDate;
            }
            set
            {
                asAtDate = value;
                FireProperyChanged("AsAtDate");
            }
        }

        /// <summary>
        /// Rebuilt from AsAtDate on every read; the AsAtDate setter raises only "AsAtDate", so
        /// bindings to this text are not told of the change.
        /// </summary>
        public string AsAtDateAsyyyyMMdd
        {
            get
            {
                return AsAtDate.ToString("yyyy-MM-dd");
            }
        }

        decimal balance = 0;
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

        decimal unitCost = 0;
        public decimal UnitCost
        {
            get
            {
                return unitCost;
            }
            set
            {
                unitCost = value;
                FireProperyChanged("UnitCost");
            }
        }

        /// <summary>
        /// The field shares the name value with the setter's implicit parameter, so the getter and
        /// setter must use this.value to reach the field; a bare value inside the setter means the
        /// incoming argument.
        /// </summary>
        decimal value = 0;
        public decimal Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
                FireProperyChanged("Value");
            }
        }



        /// <summary>
        /// UnitCostInCC and ValueInCC are stored apart from UnitCost, Value and ExchangeRate; no
        /// conversion between them happens in this class.
        /// </summary>
        decimal unitCostInCC = 0;

        public decimal UnitCostInCC
        {
            get
            {
                return unitCostInCC;
            }
            set
            {
                unitCostInCC = value;
                FireProperyChanged("UnitCostInCC");
            }
        }

        decimal valueInCC = 0;

        public decimal ValueInCC
        {
            get
            {
                return valueInCC;
            }
            set
            {
                valueInCC = value;
                FireProperyChanged("ValueInCC");
            }
        }

        /// <summary>
        /// Input and output quantities, rates and values are independent fields; InputValue is not
        /// InputQty times InputRate unless the caller sets it that way.
        /// </summary>
        decimal inputQty = 0;

        public decimal InputQty
        {
            get
            {
                return inputQty;
            }
            set
            {
                inputQty = value;
                FireProperyChanged("InputQty");
            }
        }

        decimal inputValue = 0;

        public decimal InputValue
        {
            get
            {
                return inputValue;
            }
            set
            {
                inputValue = value;
                FireProperyChanged("InputValue");
            }
        }

        decimal outputQty = 0;
        public decimal OutputQty
        {
            get
            {
                return outputQty;
            }
            set
            {
                outputQty = value;
                FireProperyChanged("OutputQty");
            }
        }

        /// <summary>
        /// Stays 0 until assigned, so decimal division by it before assignment would throw
        /// DivideByZeroException.
        /// </summary>
        decimal exchangeRate = 0;

        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
                FireProperyChanged("ExchangeRate");
            }
        }

        /// <summary>
        /// Opening figures are stored, not derived; OpeningValue does not follow from OpeningQty
        /// and OpeningRate.
        /// </summary>
        decimal openingQty = 0;

        public decimal OpeningQty
        {
            get
            {
                return openingQty;
            }
            set
            {
                openingQty = value;
                FireProperyChanged("OpeningQty");
            }
        }

        decimal openingRate = 0;

        public decimal OpeningRate
        {
            get
            {
                return openingRate;
            }
            set
            {
                openingRate = value;
                FireProperyChanged("OpeningRate");
            }
        }

        decimal openingValue = 0;

        public decimal OpeningValue
        {
            get
            {
                return openingValue;
            }
            set
            {
                openingValue = value;
                FireProperyChanged("OpeningValue");
            }
        }

        decimal inputRate = 0;

        public decimal InputRate
        {
            get
            {
                return inputRate;
            }
            set
            {
                inputRate = value;
                FireProperyChanged("InputRate");
            }
        }

        decimal outputRate = 0;

        public decimal OutputRate
        {
            get
            {
                return outputRate;
            }
            set
            {
                outputRate = value;
                FireProperyChanged("OutputRate");
            }
        }

        decimal outputValue = 0;

        public decimal OutputValue
        {
            get
            {
                return outputValue;
            }
            set
            {
                outputValue = value;
                FireProperyChanged("OutputValue");
            }
        }

        /// <summary>
        /// ClosingQty is not derived: with OpeningQty 10, InputQty 4 and OutputQty 3 it still reads
        /// 0 until a caller assigns 11.
        /// </summary>
        decimal closingQty = 0;

        public decimal ClosingQty
        {
            get
            {
                return closingQty;
            }
            set
            {
                closingQty = value;
                FireProperyChanged("ClosingQty");
            }
        }

        decimal closingRate = 0;

        public decimal ClosingRate
        {
            get
            {
                return closingRate;
            }
            set
            {
                closingRate = value;
                FireProperyChanged("ClosingRate");
            }
        }

        /// <summary>
        /// ClosingValue and ClosingRate are likewise only what the caller assigns, with no check
        /// against the quantities.
        /// </summary>
        decimal closingValue = 0;

        public decimal ClosingValue
        {
            get
            {
                return closingValue;
            }
            set
            {
                closingValue = value;
                FireProperyChanged("ClosingValue");
            }
        }

        /// <summary>
        /// OpeningInputValue and OpeningInputQty are separate from the Opening and Input fields and
        /// are not added up from them.
        /// </summary>
        decimal openingInputValue = 0;

        public decimal OpeningInputValue
        {
            get
            {
                return openingInputValue;
            }
            set
            {
                openingInputValue = value;
                FireProperyChanged("OpeningInputValue");
            }
        }

        decimal openingInputQty = 0;

        public decimal OpeningInputQty
        {
            get
            {
                return openingInputQty;
            }
            set
            {
                openingInputQty = value;
                FireProperyChanged("OpeningInputQty");
            }
        }

        /// <summary>
        /// OpeningBalance and ClosingBalance are separate fields from Balance, and no balance is
        /// calculated here.
        /// </summary>
        decimal openingBalance = 0;

        public decimal OpeningBalance
        {
            get
            {
                return openingBalance;
            }
            set
            {
                openingBalance = value;
                FireProperyChanged("OpeningBalance");
            }
        }

        decimal closingBalance = 0;

        public decimal ClosingBalance
        {
            get
            {
                return closingBalance;
            }
            set
            {
                closingBalance = value;
                FireProperyChanged("ClosingBalance");
            }
        }

        /// <summary>
        /// Vehicle identifiers such as ChassisNo, EngNo and KeyNo are free text with no format
        /// check; each setter notifies under its own name.
        /// </summary>
        string chassisNo = string.Empty;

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

        string engNo = string.Empty;

        public string EngNo
        {
            get
            {
                return engNo;
            }
            set
            {
                engNo = value;
                FireProperyChanged("EngNo");
            }
        }

        /// <summary>
        /// Kept as a string, unlike FromDate and ToDate, so it has no formatted counterpart and no
        /// date validation.
        /// </summary>
        string manufacturingDate = string.Empty;

        public string ManufacturingDate
        {
            get
            {
                return manufacturingDate;
            }
            set
            {
                manufacturingDate = value;
                FireProperyChanged("ManufacturingDate");
            }
        }

        string keyNo = string.Empty;

        public string KeyNo
        {
            get
            {
                return keyNo;
            }
            set
            {
                keyNo = value;
                FireProperyChanged("KeyNo");
            }
        }

        string wheelType = string.Empty;

        public string WheelType
        {
            get
            {
                return wheelType;
            }
            set
            {
                wheelType = value;
                FireProperyChanged("WheelType");
            }
        }

        string batteryNo = string.Empty;

        public string BatteryNo
        {
            get
            {
                return batteryNo;
            }
            set
            {
                batteryNo = value;
                FireProperyChanged("BatteryNo");
            }
        }

        string batteryMake = string.Empty;

        public string BatteryMake
        {
            get
            {
                return batteryMake;
            }
            set
            {
                batteryMake = value;
                FireProperyChanged("BatteryMake");
            }
        }

        string disc = string.Empty;

        public string Disc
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
        /// Autostart is a string, not a bool, so any text the caller supplies is kept.
        /// </summary>
        string autostart = string.Empty;

        public string Autostart
        {
            get
            {
                return autostart;
            }
            set
            {
                autostart = value;
                FireProperyChanged("Autostart");
            }
        }

        /// <summary>
        /// OpeningUnitCost is stored separately from OpeningRate; the class does not keep the two
        /// in line.
        /// </summary>
        decimal openingUnitCost = 0;

        public decimal OpeningUnitCost
        {
            get
            {
                return openingUnitCost;
            }
            set
            {
                openingUnitCost = value;
                FireProperyChanged("OpeningUnitCost");
            }
        }

        decimal purchaseQty = 0;

        public decimal PurchaseQty
        {
            get
            {
                return purchaseQty;
            }
            set
            {
                purchaseQty = value;
                FireProperyChanged("PurchaseQty");
            }
        }

        decimal purchaseValue = 0;

        public decimal PurchaseValue
        {
            get
            {
                return purchaseValue;
            }
            set
            {
                purchaseValue = value;
                FireProperyChanged("PurchaseValue");
            }
        }

        /// <summary>
        /// Not computed: with PurchaseValue 500 and PurchaseQty 2, PurchaseUnitCost stays 0 until
        /// 250 is assigned.
        /// </summary>
        decimal purchaseUnitCost = 0;

        public decimal PurchaseUnitCost
        {
            get
            {
                return purchaseUnitCost;
            }
            set
            {
                purchaseUnitCost = value;
                FireProperyChanged("PurchaseUnitCost");
            }
        }

        /// <summary>
        /// SaleDate is text like RefBillDate and is stored without parsing.
        /// </summary>
        string saleDate = string.Empty;

        public string SaleDate
        {
            get
            {
                return saleDate;
            }
            set
            {
                saleDate = value;
                FireProperyChanged("SaleDate");
            }
        }

        /// <summary>
        /// Profit is stored as assigned and is not worked out from SaleValue and the purchase or
        /// cost figures.
        /// </summary>
        decimal profit = 0;

        public decimal Profit
        {
            get
            {
                return profit;
            }
            set
            {
                profit = value;
                FireProperyChanged("Profit");
            }
        }

        decimal saleValue = 0;

        public decimal SaleValue
        {
            get
            {
                return saleValue;
            }
            set
            {
                saleValue = value;
                FireProperyChanged("SaleValue");
            }
        }

        string saleVoucherNo = string.Empty;

        public string SaleVoucherNo
        {
            get
            {
                return saleVoucherNo;
            }
            set
            {
                saleVoucherNo = value;
                FireProperyChanged("SaleVoucherNo");
            }
        }

        /// <summary>
        /// Null until a listener subscribes; FireProperyChanged relies on that null to tell that
        /// nobody is listening.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every notifying setter in this class routes through this helper, passing its own
        /// property name as a literal.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // Invoking the delegate with no subscribers would throw NullReferenceException, so the
            // call is skipped in that case.
            if (PropertyChanged != null)
            {
                // By INotifyPropertyChanged convention, an empty or null name means every property
                // changed, so this check stops the helper from ever sending that signal; each
                // caller here passes a non-empty literal anyway.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The sender is this object, so one handler attached to many rows can tell
                    // which row changed.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
