/*
 * Holds one flat row of report values in plain types: names such as product, machine and location
 * as strings, production and power figures as decimals, and a date range as DateTime. Most setters
 * write their field and call FirePropertyChanges, which raises PropertyChanged with the property
 * name when a handler is attached. The setters from ScrapBin to Remarks, except WarehouseId, store
 * their value without notifying. FromDateAsyyyyMMdd and ToDateAsyyyyMMdd are read-only text forms
 * of FromDate and ToDate.
 */
using System;
using TalleTor.Constants;
using System.ComponentModel;
namespace PrivoLia
{
    /// <summary>
    /// Master data arrives here as strings, not CommonMstData references, so no null replacement
    /// takes place and a null string stays null.
    /// </summary>
    public class ProductionPowerConsumptionReportData : INotifyPropertyChanged
    {
        public string Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }
        /// <summary>
        /// ProQtyKg and Weight are separate stored values, and nothing here relates them to Qty or
        /// to UnitsPerKG.
        /// </summary>
        public decimal ProQtyKg
        {
            get
            {
                return proQtyKg;
            }
            set
            {
                proQtyKg = value;
                FirePropertyChanges("ProQtyKg");

            }
        }
        public decimal Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
                FirePropertyChanges("Weight");
            }
        }
        public string Machine
        {
            get
            {
                return machine;
            }
            set
            {
                machine = value;
                FirePropertyChanges("Machine");
            }
        }
        /// <summary>
        /// Month and Time are free text, not derived from FromDate, ToDate, FromTime or ToTime.
        /// </summary>
        public string Month
        {
            get
            {
                return month;
            }
            set
            {
                month = value;
                FirePropertyChanges("Month");
            }
        }
        
        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
                FirePropertyChanges("Time");
            }
        }
        public string VS
        {
            get
            {
                return vs;
            }
            set
            {
                vs = value;
                this.FirePropertyChanges("VS");
            }
        }
        public int VN
        {
            get
            {
                return vn;
            }
            set
            {
                vn = value;
                this.FirePropertyChanges("VN");
            }
      
    }
        /// <summary>
        /// This setter raises no event, and neither do the location, voucher, reference and remark
        /// setters down to Remarks. A bound view keeps showing the old value until it reads the
        /// property again. WarehouseId, which sits in this range, is the one that notifies.
        /// </summary>
        public string ScrapBin
        {
            get
            {
                return this.scrapBin;
            }
                       set
            {
                this.scrapBin = value;
            }
        }
        public string Plant
        {
            get
            {
                return this.plant;
            }
            set
            {
                this.plant = value;
            }
        }
        public string VoucherNo
        {
            get
            {
                return this.voucherNo;
            }
            set
            {
                this.voucherNo = value;
            }
        }
        public string Branch
        {
            get
            {
                return this.branch;
            }
            set
            {
                this.branch = value;
            }
        }
        /// <summary>
        /// Date is text unrelated to FromDate and ToDate, and setting it raises no event.
        /// </summary>
        public string Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
            }
        }

        public string Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
            }
        }

        public string StorageBin
        {
            get
            {
                return this.storageBin;
            }
            set
            {
                this.storageBin = value;
            }
        }

        public string ToStorageBin
        {
            get
            {
                return this.toStorageBin;
            }
            set
            {
                this.toStorageBin = value;
            }
        }
        
        /// <summary>
        /// WarehouseId is stored as a decimal and, unlike its neighbours, announced on every set.
        /// </summary>
        public decimal WarehouseId
        {
            get
            {
                return warehouseId;
            }
            set
            {
                this.warehouseId = value;
                FirePropertyChanges("WarehouseId");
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

        public string Remarks
        {
            get
            {
                return remarks; 
            }
            set
            {
                this.remarks = value;
            }
        }

        
        /// <summary>
        /// Formula1 to Formula3 are plain strings that are stored and announced. Nothing here
        /// parses or evaluates them.
        /// </summary>
        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
                this.FirePropertyChanges("Formula1");
            }
        }

        public string Formula2
        {
            get
            {
                return this.formula2;
            }
            set
            {
                formula2 = value;
                FirePropertyChanges("Formula2");
            }
        }

        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
                FirePropertyChanges("Formula3");

            }
        }
        /// <summary>
        /// Computed on each read from FromDate with the custom pattern yyyy-MM-dd: a four-digit
        /// year, a two-digit month and a two-digit day joined by hyphens, with the time of day
        /// dropped. No event is raised under this name, so setting FromDate notifies only FromDate
        /// and a binding to this property does not refresh by itself.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Works like FromDateAsyyyyMMdd but for ToDate. No check keeps ToDate on or after
        /// FromDate.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FirePropertyChanges("ToDate");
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
                FirePropertyChanges("FromDate");
            }
        }
        /// <summary>
        /// FromTime and ToTime are free strings, independent of the time parts held in FromDate and
        /// ToDate.
        /// </summary>
        public string FromTime
        {
            get
            {
                return fromTime;
            }
            set
            {
                fromTime = value;
                FirePropertyChanges("FromTime");
            }
        }
        public string ToTime
        {
            get
            {
                return toTime;
            }
            set
            {
                toTime = value;
                FirePropertyChanges("ToTime");
            }
        }
        public decimal AvgWeight
        {
            get
            {
                return avgWeight;
            }
            set
            {
                avgWeight = value;
                FirePropertyChanges("AvgWeight");
            }
        }
        public decimal TotalRawMaterialsUsed
        {
            get
            {
                return totalRawMaterialsUsed;
            }
            set
            {
                totalRawMaterialsUsed = value;
                FirePropertyChanges("TotalRawMaterialsUsed");
            }
        }
        public decimal AcceptedQty
        {
            get
            {
                return acceptedQty;
            }
            set
            {
                acceptedQty = value;
                FirePropertyChanges("AcceptedQty");
            }
        }
        public decimal RejectedQty
        {
            get
            {
                return rejectedQty;
            }
            set
            {
                rejectedQty = value;
                FirePropertyChanges("RejectedQty");
            }
        }
        public decimal AcceptedWeight
        {
            get
            {
                return acceptedWeight;
            }
            set
            {
                acceptedWeight = value;
                FirePropertyChanges("AcceptedWeight");
            }
        }
        public decimal RejectedWeight
        {
            get
            {
                return rejectedWeight;
            }
            set
            {
                rejectedWeight = value;
                FirePropertyChanges("RejectedWeight");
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
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                FirePropertyChanges("Narration");
            }
        }
        public decimal UnitsConsumed
        {
            get
            {
                return this.unitsConsumed;
            }
            set
            {
                this.unitsConsumed = value;
                FirePropertyChanges("UnitsConsumed");
            }
        }
        public decimal KWH
        {
            get
            {
                return this.kwh;
            }
            set
            {
                this.kwh = value;
                FirePropertyChanges("KWH");
            }
        }
        public decimal KVAH
        {
            get
            {
                return this.kvah;
            }
            set
            {
                this.kvah = value;
                FirePropertyChanges("KVAH");
            }
        }
        public decimal KVA
        {
            get
            {
                return this.kva;
            }
            set
            {
                this.kva = value;
                this.FirePropertyChanges("KVA");
            }
        }
        /// <summary>
        /// UnitsPerKG and PF are stored as set. Nothing here derives them from UnitsConsumed, KWH,
        /// KVAH, KVA or any quantity, so a caller that changes those must update these too.
        /// </summary>
        public decimal UnitsPerKG
        {
            get
            {
                return unitsPerKG;
            }
            set
            {
                unitsPerKG = value;
                this.FirePropertyChanges("UnitsPerKG");
            }
        }
        public decimal PF
        {
            get
            {
                return pf;
            }
            set
            {
                pf = value;
                this.FirePropertyChanges("PF");
            }
        }
       
        /// <summary>
        /// Numbers start at zero and strings start empty, so a new row shows blanks and zeros
        /// rather than nulls.
        /// </summary>
        decimal unitsConsumed = 0;
        decimal kwh = 0;
        decimal kvah = 0;
        decimal kva = 0;
        decimal unitsPerKG = 0;
        decimal pf = 0;
        string machine = string.Empty;
        string narration = string.Empty;
        decimal qty = 0;
        decimal avgWeight = 0;
        decimal totalRawMaterialsUsed = 0;
        decimal acceptedQty = 0;
        decimal rejectedQty = 0;
        decimal acceptedWeight = 0;
        decimal rejectedWeight = 0;
        string fromTime = string.Empty;
        string toTime = string.Empty;
        /// <summary>
        /// Both dates default to the construction moment from DateTime.Now, in local time and
        /// including the time of day. Rows built at different moments therefore start with
        /// different ranges.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        string date = string.Empty;
        string vs = string.Empty;
        int vn = 0;
        string month = string.Empty;
        string time = string.Empty;
        string branch = string.Empty;
        string voucherNo = string.Empty;
        string location = string.Empty;
        string plant = string.Empty;
        string storageBin = string.Empty;        
        string toStorageBin = string.Empty;
        string scrapBin = string.Empty;
        decimal warehouseId = 0;
        string voucherType = string.Empty;
        string executive = string.Empty;
        string refBillNo = string.Empty;
        string refBillDate = string.Empty;
        string remarks = string.Empty;
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        decimal weight = 0;
        decimal proQtyKg = 0;
        string product = string.Empty;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is not null or
        /// empty. It has no special cases, so it never changes a field.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
