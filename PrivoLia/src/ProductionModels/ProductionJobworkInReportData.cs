/*
 * Holds one row of report data as a flat set of bindable values: strings start empty, decimals and
 * ids start at zero, the two DateTime bounds start at the moment the object is built, and Products
 * starts as a fresh CommonMstData. Most setters store the value and then call FireProperyChanged
 * with the property's name, which raises PropertyChanged only while a handler is attached. A later
 * block of setters, and RNo, store the value without raising anything. No property computes or
 * checks another, so totals, duties and closing quantities hold whatever the caller last assigned.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Implements INotifyPropertyChanged so a binding engine can subscribe to PropertyChanged; only
    /// properties whose setters call FireProperyChanged notify subscribers.
    /// </summary>
    public class ProductionJobworkInReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start as empty strings and zero rather than null, so a freshly built row
        /// reads as blank text and zero amounts until a caller assigns something else, including an
        /// explicit null.
        /// </summary>
        private string adhocBin = string.Empty;
        private decimal weight = default(decimal);
        private string productGroup = string.Empty;
        private string party = string.Empty;
        private long pendingId = 0;
        private string sizeSet = string.Empty;
        private string size = string.Empty;
        private string color = string.Empty;
        private decimal warehouseId = default(decimal);
        private decimal customsDuty = default(decimal);
        private decimal openQty = default(decimal);
        private decimal mfgQty = default(decimal);
        private decimal hcQty = default(decimal);
        private decimal hcValue = default(decimal);
        private decimal eucQty = default(decimal);
        private decimal eucValue = default(decimal);
        private decimal eubQty = default(decimal);
        private decimal eubValue = default(decimal);
        private decimal ofQty = default(decimal);
        private decimal ofValue = default(decimal);
        private decimal bED = default(decimal);
        private decimal edCess = default(decimal);
        private decimal shEdCess = default(decimal);
        private decimal others = default(decimal);
        private decimal totalDuty = default(decimal);
        private decimal closeQty = default(decimal);
        /// <summary>
        /// Products is created eagerly, so reading Products on a new row returns an object rather
        /// than null; its setter accepts any value, null included.
        /// </summary>
        private CommonMstData products = new CommonMstData();
        private string scrapProduct = string.Empty;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private decimal damagedQty = default(decimal);
        private decimal scrapQty = default(decimal);
        private string grade = string.Empty;
        private decimal grossInCC = default(decimal);
        private decimal raisedQty = default(decimal);
        private decimal lrNo = default(decimal);
        private decimal weifghtOfProduct = default(decimal);
        private string lrDate = string.Empty;
        private string againestVoucherNo = string.Empty;
        private string againestVoucherDate = string.Empty;
        /// <summary>
        /// Each property in this run follows one pattern: assign the field, then raise
        /// PropertyChanged with the literal property name. Nothing compares the old and new values,
        /// so assigning the current value again still raises the event.
        /// </summary>
        public string AdhocBin
        {
            get { return adhocBin; }
            set { adhocBin = value; FireProperyChanged("AdhocBin"); }
        }
        public decimal Weight
        {
            get { return weight; }
            set { weight = value; FireProperyChanged("Weight"); }
        }
        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FireProperyChanged("ProductGroup"); }
        }
        public string Party
        {
            get { return party; }
            set { party = value; FireProperyChanged("Party"); }
        }
        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FireProperyChanged("PendingId"); }
        }
        public string SizeSet
        {
            get { return sizeSet; }
            set { sizeSet = value; FireProperyChanged("SizeSet"); }
        }
        public string Size
        {
            get { return size; }
            set { size = value; FireProperyChanged("Size"); }
        }
        public string Color
        {
            get { return color; }
            set { color = value; FireProperyChanged("Color"); }
        }
        public decimal WarehouseId
        {
            get { return warehouseId; }
            set { warehouseId = value; FireProperyChanged("WarehouseId"); }
        }
        public decimal CustomsDuty
        {
            get { return customsDuty; }
            set { customsDuty = value; FireProperyChanged("CustomsDuty"); }
        }
        public decimal OpenQty
        {
            get { return openQty; }
            set { openQty = value; FireProperyChanged("OpenQty"); }
        }
        public decimal MFGQty
        {
            get { return mfgQty; }
            set { mfgQty = value; FireProperyChanged("MFGQty"); }
        }
        /// <summary>
        /// The quantity and value pairs for HC, EUC, EUB and OF are independent fields; nothing
        /// here ties a value to its quantity or to Rate.
        /// </summary>
        public decimal HCQty
        {
            get { return hcQty; }
            set { hcQty = value; FireProperyChanged("HCQty"); }
        }
        public decimal HCValue
        {
            get { return hcValue; }
            set { hcValue = value; FireProperyChanged("HCValue"); }
        }
        public decimal EUCQty
        {
            get { return eucQty; }
            set { eucQty = value; FireProperyChanged("EUCQty"); }
        }
        public decimal EUCValue
        {
            get { return eucValue; }
            set { eucValue = value; FireProperyChanged("EUCValue"); }
        }
        public decimal EUBQty
        {
            get { return eubQty; }
            set { eubQty = value; FireProperyChanged("EUBQty"); }
        }
        public decimal EUBValue
        {
            get { return eubValue; }
            set { eubValue = value; FireProperyChanged("EUBValue"); }
        }
        public decimal OFQty
        {
            get { return ofQty; }
            set { ofQty = value; FireProperyChanged("OFQty"); }
        }
        public decimal OFValue
        {
            get { return ofValue; }
            set { ofValue = value; FireProperyChanged("OFValue"); }
        }
        /// <summary>
        /// BED, EdCess, SHEdCess and Others are stored separately from TotalDuty, and TotalDuty is
        /// not recomputed when they change, so a caller that edits one of them must also set
        /// TotalDuty to keep the row consistent.
        /// </summary>
        public decimal BED
        {
            get { return bED; }
            set { bED = value; FireProperyChanged("BED"); }
        }
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FireProperyChanged("EdCess"); }
        }
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FireProperyChanged("SHEdCess"); }
        }
        public decimal Others
        {
            get { return others; }
            set { others = value; FireProperyChanged("Others"); }
        }
        public decimal TotalDuty
        {
            get { return totalDuty; }
            set { totalDuty = value; FireProperyChanged("TotalDuty"); }
        }
        /// <summary>
        /// CloseQty is stored as assigned; no arithmetic from OpenQty, MFGQty, DamagedQty or the
        /// other quantities happens in this class.
        /// </summary>
        public decimal CloseQty
        {
            get { return closeQty; }
            set { closeQty = value; FireProperyChanged("CloseQty"); }
        }
        public CommonMstData Products
        {
            get { return products; }
            set { products = value; FireProperyChanged("Products"); }
        }
        public string ScrapProduct
        {
            get { return scrapProduct; }
            set { scrapProduct = value; FireProperyChanged("ScrapProduct"); }
        }
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; FireProperyChanged("Formula1"); }
        }
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; FireProperyChanged("Formula2"); }
        }
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; FireProperyChanged("Formula3"); }
        }
        public decimal DamagedQty
        {
            get { return damagedQty; }
            set { damagedQty = value; FireProperyChanged("DamagedQty"); }
        }
        public decimal ScrapQty
        {
            get { return scrapQty; }
            set { scrapQty = value; FireProperyChanged("ScrapQty"); }
        }
        public string Grade
        {
            get { return grade; }
            set { grade = value; FireProperyChanged("Grade"); }
        }
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FireProperyChanged("GrossInCC"); }
        }
        public decimal RaisedQty
        {
            get { return raisedQty; }
            set { raisedQty = value; FireProperyChanged("RaisedQty"); }
        }
        /// <summary>
        /// LRNo is held as a decimal while LRDate is a string, so any parsing or formatting of
        /// LRDate happens outside this class.
        /// </summary>
        public decimal LRNo
        {
            get { return lrNo; }
            set { lrNo = value; FireProperyChanged("LRNo"); }
        }
        /// <summary>
        /// The notification name passed here matches the property name exactly as spelled, which is
        /// the name a binding path must use.
        /// </summary>
        public decimal WeifghtOfProduct
        {
            get { return weifghtOfProduct; }
            set { weifghtOfProduct = value; FireProperyChanged("WeifghtOfProduct"); }
        }
        public string LRDate
        {
            get { return lrDate; }
            set { lrDate = value; FireProperyChanged("LRDate"); }
        }
        /// <summary>
        /// As with WeifghtOfProduct, the raised name is the property's own spelling, so subscribers
        /// filtering on names must match it character for character.
        /// </summary>
        public string AgainestVoucherNo
        {
            get { return againestVoucherNo; }
            set { againestVoucherNo = value; FireProperyChanged("AgainestVoucherNo"); }
        }
        public string AgainestVoucherDate
        {
            get { return againestVoucherDate; }
            set { againestVoucherDate = value; FireProperyChanged("AgainestVoucherDate"); }
        }

        /// <summary>
        /// Formats FromDate on each read as a four-digit year, a two-digit month and a two-digit
        /// day joined by hyphens, using the current culture's calendar. Because the value is
        /// computed, it always reflects the current FromDate. However, setting FromDate raises only
        /// "FromDate", so a binding on this property is not told to refresh.
        /// </summary>
        public string FromDateAsyyyyMMdd => FromDate.ToString("yyyy-MM-dd");

        /// <summary>
        /// Works like FromDateAsyyyyMMdd but reads ToDate, and it likewise gets no change
        /// notification of its own.
        /// </summary>
        public string ToDateAsyyyyMMdd => ToDate.ToString("yyyy-MM-dd");
        /// <summary>
        /// Field initializers run in declaration order, so toDate reads the clock before fromDate,
        /// and a new row can have FromDate a few ticks later than ToDate. Both keep the time of
        /// day, and their formatted strings differ only if midnight passes between the two reads.
        /// </summary>
        private DateTime toDate = DateTime.Now;
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FireProperyChanged("ToDate"); }
        }
        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FireProperyChanged("FromDate"); }
        }

        /// <summary>
        /// RNo is an auto-property with no notification and starts at zero.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// CostPerUnit, TotalCost and AddCost notify on change but are not linked, so TotalCost is
        /// not derived here from CostPerUnit, AddCost or Qty. Listing the setter before the getter
        /// has no effect.
        /// </summary>
        private decimal costPerUnit = default(decimal);
        public decimal CostPerUnit
        {
            set
            {
                costPerUnit = value;
                FireProperyChanged("CostPerUnit");
            }
            get { return costPerUnit; }
        }
        private decimal totalCost = default(decimal);

        public decimal TotalCost
        {
            set
            {
                totalCost = value;
                FireProperyChanged("TotalCost");
            }
            get { return totalCost; }
        }
        private decimal addCost = default(decimal);
        public decimal AddCost
        {
            set
            {
                addCost = value;
                FireProperyChanged("AddCost");
            }
            get { return addCost; }
        }
        /// <summary>
        /// From here through Date, apart from Gross, Qty and PendingQty, setters only store the
        /// value and raise no PropertyChanged. A view bound to these members therefore shows the
        /// value it first read and does not update on later assignments made from code.
        /// </summary>
        private string refBillDate = string.Empty;
        public string RefBillDate
        {
            set
            {
                refBillDate = value;
            }
            get { return refBillDate; }
        }
        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            set
            {
                refBillNo = value;
            }
            get { return refBillNo; }
        }
        private string executive = string.Empty;
        public string Executive
        {
            set
            {
                executive = value;
            }
            get { return executive; }
        }
        private string voucherType = string.Empty;
        public string VoucherType
        {
            set
            {
                voucherType = value;
            }
            get { return voucherType; }
        }
        /// <summary>
        /// ExchangeRate defaults to zero and is not applied to any amount in this class; converting
        /// Gross or the costs by it is left to callers.
        /// </summary>
        private decimal exchangeRate = default(decimal);
        public decimal ExchangeRate
        {
            set
            {
                exchangeRate = value;
            }
            get { return exchangeRate; }
        }
        private string exchangeRateType = string.Empty;

        public string ExchangeRateType
        {
            set
            {
                exchangeRateType = value;
            }
            get { return exchangeRateType; }
        }
        private string currency = string.Empty;
        public string Currency
        {
            set
            {
                currency = value;
            }
            get { return currency; }
        }
        private string lineInfo = string.Empty;
        public string LineInfo
        {
            set
            {
                lineInfo = value;
            }
            get { return lineInfo; }
        }

        /// <summary>
        /// Gross is one of the three members in this later block whose setter raises
        /// PropertyChanged; Qty and PendingQty are the others.
        /// </summary>
        private decimal gross = default(decimal);
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FireProperyChanged("Gross");
            }
        }
        /// <summary>
        /// Rate does not notify, unlike Gross and Qty around it, and nothing here multiplies it by
        /// Qty to produce Gross.
        /// </summary>
        private decimal rate = default(decimal);
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
            }
        }
        private decimal qty = default(decimal);
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FireProperyChanged("Qty");
            }
        }
        /// <summary>
        /// PendingQty is stored independently of Qty and PendingId, and no subtraction or range
        /// check happens on assignment, so a negative value is accepted as given.
        /// </summary>
        private decimal pendingQty = default(decimal);
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FireProperyChanged("PendingQty");
            }
        }
        private string unit = string.Empty;
        public string Unit
        {
            get { return unit; }
            set
            {
                unit = value;
            }
        }
        private string product = string.Empty;
        public string Product
        {
            get { return product; }
            set
            {
                product = value;
            }
        }
        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
            }
        }
        private string priceList = string.Empty;
        public string PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
            }
        }
        /// <summary>
        /// FinishedProductQty and FinishedProduct are plain stored values with no link to Qty,
        /// Product or Products.
        /// </summary>
        private decimal finishedProductQty = default(decimal);
        public decimal FinishedProductQty
        {
            get { return finishedProductQty; }
            set
            {
                finishedProductQty = value;
            }
        }
        private string finishedProduct = string.Empty;
        public string FinishedProduct
        {
            get { return finishedProduct; }
            set
            {
                finishedProduct = value;
            }
        }
        private string location = string.Empty;
        public string Location
        {
            get { return location; }
            set
            {
                location = value;
            }
        }
        /// <summary>
        /// AdhocBin, StorageBin, ToStorageBin, DamagedBin and ScrapBin are separate strings;
        /// nothing here checks that they differ, or that DamagedQty and ScrapQty correspond to
        /// them.
        /// </summary>
        private string storageBin = string.Empty;
        public string StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
            }
        }
        private string toStorageBin = string.Empty;
        public string ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;
            }
        }
        private string damagedBin = string.Empty;
        public string DamagedBin
        {
            get { return damagedBin; }
            set
            {
                damagedBin = value;
            }
        }
        private string scrapBin = string.Empty;
        public string ScrapBin
        {
            get { return scrapBin; }
            set
            {
                scrapBin = value;
            }
        }
        private string plant = string.Empty;
        public string Plant
        {
            get { return plant; }
            set
            {
                plant = value;
            }
        }
        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
            }
        }
        private string branch = string.Empty;
        public string Branch
        {
            get { return branch; }
            set
            {
                branch = value;
            }
        }
        /// <summary>
        /// Date is text kept apart from the DateTime FromDate and ToDate, and it is not parsed or
        /// validated on assignment.
        /// </summary>
        private string date = string.Empty;
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
            }
        }

        /// <summary>
        /// Subscribers attach here; while none are attached the event is null and
        /// FireProperyChanged does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread with this row as sender, so
        /// handlers run inside the property setter before it returns. A handler that throws
        /// propagates out of the setter after the field has already been changed.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // Skips raising the event when no handler is attached, as happens for rows built and
            // filled before any binding subscribes.
            if (PropertyChanged != null)
            {
                // A null or empty name is dropped rather than raised. In the standard interface an
                // empty name means every property changed, so this method cannot be used to signal
                // a full refresh.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
