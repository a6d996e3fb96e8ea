/*
 * Holds one row of a production jobwork report as a mutable object. It carries header values
 * (voucher, branch, plant, dates, party), line values (product, unit, quantity, rate, gross,
 * costs), bin and damage/scrap figures, and a block of quantity, value and duty columns. Most
 * setters store the value and then call FireProperyChanged, which raises
 * INotifyPropertyChanged.PropertyChanged so bound views refresh. The header and several line
 * setters only store the value and raise nothing. The class computes nothing except two read-only
 * date strings, so totals and per-unit figures are kept exactly as callers assign them.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
   public class ProductionJobworkReportData : INotifyPropertyChanged
{
       /// <summary>
       /// Date is kept as free text, separate from the DateTime range below, and nothing converts
       /// between them; every string field starts as String.Empty, so its getter returns an empty
       /// string rather than null until a caller assigns null.
       /// </summary>
       private String date = String.Empty;
       /// <summary>
       /// fromDate and toDate both default to DateTime.Now when the object is built, local time
       /// with time of day included, so a fresh instance has a range that starts and ends at the
       /// same moment.
       /// </summary>
       private DateTime fromDate = DateTime.Now;
       private DateTime toDate = DateTime.Now;
       private String branch = String.Empty;
       private String voucherNo = String.Empty;
       private String location = String.Empty;
       private String plant = String.Empty;
       private String storageBin = String.Empty;
       private String finishedProduct = String.Empty;
       private decimal finishedProductQty = 0;
       private String priceList = String.Empty;
       private String remarks = String.Empty;
       private String product = String.Empty;
       private String unit = String.Empty;
       /// <summary>
       /// qty, rate and gross are independent fields: Gross is never derived from Qty times Rate
       /// here, so a caller that changes Qty must also set Gross if the two should agree.
       /// </summary>
       private decimal qty= 0;
       private decimal rate= 0;
       private decimal gross= 0;
       private String lineInfo = String.Empty;
       private String currency = String.Empty;
       private String exchangeRateType = String.Empty;
       private decimal exchangeRate= 0;
       private String voucherType = String.Empty;
       private String executive = String.Empty;
       private String refBillNo = String.Empty;
       private String refBillDate = String.Empty;
       /// <summary>
       /// addCost, totalCost and costPerUnit are stored as given; TotalCost is not summed from
       /// AddCost, and CostPerUnit is not divided out of anything, so callers keep them consistent.
       /// </summary>
       private decimal addCost= 0;
       private decimal totalCost= 0;
       private decimal costPerUnit= 0;
       private String againestVoucherNo = String.Empty;
       private String againestVoucherDate = String.Empty;
       /// <summary>
       /// pendingQty and raisedQty are plain decimals with no link to Qty; nothing stops a negative
       /// value or a pending figure larger than the quantity.
       /// </summary>
       private decimal pendingQty= 0;
        private decimal raisedQty = 0;
        private String lrDate = String.Empty;
        private decimal weifghtOfProduct = 0;
        /// <summary>
        /// lrNo is held as a decimal, not a string, so any leading zeros or letters in the source
        /// value cannot be kept here.
        /// </summary>
        private decimal lrNo = 0;
        private decimal grossInCC = 0;
        private String grade = String.Empty;
        private String toStorageBin = String.Empty;
        private String damagedBin = String.Empty;
        private String scrapBin = String.Empty;
        private decimal damagedQty = 0;
        private decimal scrapQty = 0;
        private String formula1 = String.Empty;
        private String formula2 = String.Empty;
        private String formula3 = String.Empty;
        private String scrapProduct = String.Empty;
        /// <summary>
        /// products starts as a new CommonMstData instance, so Products is non-null by default, but
        /// its setter accepts null and replaces the reference without a check.
        /// </summary>
        private CommonMstData products = new CommonMstData();
        /// <summary>
        /// The open, manufactured, closing and paired quantity/value columns are independent stored
        /// numbers; CloseQty is not worked out from OpenQty and the other quantities here.
        /// </summary>
        private decimal openQty = 0;
        private decimal mfgQty = 0;
        private decimal hcQty = 0;
        private decimal hcValue = 0;
        private decimal eucQty = 0;
        private decimal eucValue = 0;
        private decimal eubQty = 0;
        private decimal eubValue = 0;
        private decimal ofQty = 0;
        private decimal ofValue = 0;
        /// <summary>
        /// The duty columns are stored one by one, and TotalDuty is not summed from BED, EdCess,
        /// SHEdCess, Others or CustomsDuty, so a caller must set it alongside them.
        /// </summary>
        private decimal bED = 0;
        private decimal edCess = 0;
        private decimal shEdCess = 0;
        private decimal others = 0;
        private decimal totalDuty = 0;
        private decimal closeQty = 0;
        private decimal customsDuty = 0;
        /// <summary>
        /// warehouseId is a decimal and pendingId a long; both default to 0, which callers cannot
        /// tell apart from an explicit zero.
        /// </summary>
        private decimal warehouseId = 0;
        private String color = string.Empty;
        private String size = string.Empty;
        private String sizeSet = string.Empty;
        private long pendingId = 0;
        private String party = string.Empty;
        private String productGroup = string.Empty;


        /// <summary>
        /// Each notifying property follows this pattern: store the field, then raise
        /// PropertyChanged with the property's name. There is no equality check, so assigning the
        /// same value again still raises the event.
        /// </summary>
        public String ProductGroup
        {
            set
            {
                productGroup = value;
                FireProperyChanged("ProductGroup");
            }
            get
            {
                return productGroup;
            }
        }

        public String Party
        {
            set
            {
                party = value;
                FireProperyChanged("Party");
            }
            get
            {
                return party;
            }
        }

        /// <summary>
        /// Setting PendingId raises "PendingId"; the long type means values beyond the decimal
        /// fields' integer use are stored without rounding.
        /// </summary>
        public long PendingId
        {
            set
            {
                pendingId = value;
                FireProperyChanged("PendingId");
            }
            get
            {
                return pendingId;
            }
        }

        public String SizeSet
        {
            set
            {
                sizeSet = value;
                FireProperyChanged("SizeSet");
            }
            get
            {
                return sizeSet;
            }
        }

        public String Size
        {
            set
            {
                size = value;
                FireProperyChanged("Size");
            }
            get
            {
                return size;
            }
        }
        public String Color
        {
            set
            {
                color = value;
                FireProperyChanged("Color");
            }
            get
            {
                return color;
            }
        }
        public decimal WarehouseId
        {
            set
            {
                warehouseId = value;
                FireProperyChanged("WarehouseId");
            }
            get
            {
                return warehouseId;
            }
        }

        public decimal CustomsDuty
        {
            set
            {
                customsDuty = value;
                FireProperyChanged("CustomsDuty");
            }
            get
            {
                return customsDuty;
            }
        }

        public decimal OpenQty
        {
            set
            {
                openQty = value;
                FireProperyChanged("OpenQty");
            }
            get
            {
                return openQty;
            }
        }

        /// <summary>
        /// The string passed to FireProperyChanged must match the property name exactly, here
        /// "MFGQty" with its capitals; a mismatch compiles but leaves bound views stale.
        /// </summary>
        public decimal MFGQty
        {
            set
            {
                mfgQty = value;
                FireProperyChanged("MFGQty");
            }
            get
            {
                return mfgQty;
            }
        }

        public decimal HCQty
        {
            set
            {
                hcQty = value;
                FireProperyChanged("HCQty");
            }
            get
            {
                return hcQty;
            }
        }

        public decimal HCValue
        {
            set
            {
                hcValue = value;
                FireProperyChanged("HCValue");
            }
            get
            {
                return hcValue;
            }
        }

        public decimal EUCQty
        {
            set
            {
                eucQty = value;
                FireProperyChanged("EUCQty");
            }
            get
            {
                return eucQty;
            }
        }

        public decimal EUCValue
        {
            set
            {
                eucValue = value;
                FireProperyChanged("EUCValue");
            }
            get
            {
                return eucValue;
            }
        }

        public decimal EUBQty
        {
            set
            {
                eubQty = value;
                FireProperyChanged("EUBQty");
            }
            get
            {
                return eubQty;
            }
        }

        public decimal EUBValue
        {
            set
            {
                eubValue = value;
                FireProperyChanged("EUBValue");
            }
            get
            {
                return eubValue;
            }
        }

        public decimal OFQty
        {
            set
            {
                ofQty = value;
                FireProperyChanged("OFQty");
            }
            get
            {
                return ofQty;
            }
        }

        public decimal OFValue
        {
            set
            {
                ofValue = value;
                FireProperyChanged("OFValue");
            }
            get
            {
                return ofValue;
            }
        }

        /// <summary>
        /// BED and its field bED differ only in casing; the event name "BED" follows the property,
        /// not the field.
        /// </summary>
        public decimal BED
        {
            set
            {
                bED = value;
                FireProperyChanged("BED");
            }
            get
            {
                return bED;
            }
        }

        public decimal EdCess
        {
            set
            {
                edCess = value;
                FireProperyChanged("EdCess");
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
                shEdCess = value;
                FireProperyChanged("SHEdCess");
            }
            get
            {
                return shEdCess;
            }
        }

        public decimal Others
        {
            set
            {
                others = value;
                FireProperyChanged("Others");
            }
            get
            {
                return others;
            }
        }

        public decimal TotalDuty
        {
            set
            {
                totalDuty = value;
                FireProperyChanged("TotalDuty");
            }
            get
            {
                return totalDuty;
            }
        }
        public decimal CloseQty
        {
            set
            {
                closeQty = value;
                FireProperyChanged("CloseQty");
            }
            get
            {
                return closeQty;
            }
        }
        /// <summary>
        /// Replacing the Products reference raises "Products", but changes made inside the existing
        /// CommonMstData object raise nothing from this class.
        /// </summary>
        public CommonMstData Products
        {
            set
            {
                products = value;
                FireProperyChanged("Products");
            }
            get
            {
                return products;
            }
        }


        public String ScrapProduct
        {
            set
            {
                scrapProduct = value;
                FireProperyChanged("ScrapProduct");
            }
            get
            {
                return scrapProduct;
            }
        }

        public String Formula1
        {
            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");
            }
            get
            {
                return formula1;
            }
        }

        public String Formula2
        {
            set
            {
                formula2 = value;
                FireProperyChanged("Formula2");
            }
            get
            {
                return formula2;
            }
        }

        public String Formula3
        {
            set
            {
                formula3 = value;
                FireProperyChanged("Formula3");
            }
            get
            {
                return formula3;
            }
        }
    
        public decimal DamagedQty
        {
            set
            {
                damagedQty = value;
                FireProperyChanged("DamagedQty");
            }
            get
            {
                return damagedQty;
            }
        }
        public decimal ScrapQty
        {
            set
            {
                scrapQty = value;
                FireProperyChanged("ScrapQty");
            }
            get
            {
                return scrapQty;
            }
        }
        public String Grade
        {
            set
            {
                grade = value;
                FireProperyChanged("Grade");
            }
            get
            {
                return grade;
            }
        }
        public decimal GrossInCC
        {
            set
            {
                grossInCC = value;
                FireProperyChanged("GrossInCC");
            }
            get
            {
                return grossInCC;
            }
        }

        public decimal RaisedQty
        {
            set
            {
                raisedQty = value;
                FireProperyChanged("RaisedQty");
            }
            get
            {
                return raisedQty;
            }
        }
        public decimal LRNo
        {
            set
            {
                lrNo = value;
                FireProperyChanged("LRNo");
            }
            get
            {
                return lrNo;
            }
        }
        /// <summary>
        /// The property keeps the spelling of its field, and the event name "WeifghtOfProduct" must
        /// keep that same spelling for bindings to match.
        /// </summary>
        public decimal WeifghtOfProduct
        {
            set
            {
                weifghtOfProduct = value;
                FireProperyChanged("WeifghtOfProduct");
            }
            get
            {
                return weifghtOfProduct;
            }
        }
        public String LRDate
        {
            set
            {
                lrDate = value;
                FireProperyChanged("LRDate");
            }
            get
            {
                return lrDate;
            }
        }
        public String AgainestVoucherNo
        {
            set
            {
                againestVoucherNo = value;
                FireProperyChanged("AgainestVoucherNo");
            }
            get
            {
                return againestVoucherNo;
            }
        }
        public String AgainestVoucherDate
        {
            set
            {
                againestVoucherDate = value;
                FireProperyChanged("AgainestVoucherDate");
            }
            get
            {
                return againestVoucherDate;
            }
        }
        /// <summary>
        /// Built fresh from FromDate on each read, e.g. 5 March 2024 gives "2024-03-05". No event
        /// is raised for this name when FromDate changes, so a view bound to it is not told to
        /// refresh. DateTime.ToString with a format string uses the current culture's calendar for
        /// the digits.
        /// </summary>
        public String FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        
        /// <summary>
        /// Same conversion as FromDateAsyyyyMMdd, applied to ToDate, with the same lack of change
        /// notification.
        /// </summary>
        public String ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// The ToDate setter raises "ToDate" only; ToDateAsyyyyMMdd is read from it but gets no
        /// event of its own.
        /// </summary>
        public DateTime ToDate
        {
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
            get
            {
                return toDate;
            }
        }
        public DateTime FromDate
        {
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
            get
            {
                return fromDate;
            }
        }
        /// <summary>
        /// RNo is an auto-property with no backing field and no notification; it stays 0 unless
        /// set.
        /// </summary>
        public int RNo { get; set; }
        public decimal CostPerUnit
        {
            set
            {
                costPerUnit = value;
                FireProperyChanged("CostPerUnit");
            }
            get
            {
                return costPerUnit;
            }
        }
        public decimal TotalCost
        {
            set
            {
                totalCost = value;
                FireProperyChanged("TotalCost");
            }
            get
            {
                return totalCost;
            }
        }
        public decimal AddCost
        {
            set
            {
                addCost = value;
                FireProperyChanged("AddCost");
            }
            get
            {
                return addCost;
            }
        }
        /// <summary>
        /// From here on, most setters only assign the field and do not call FireProperyChanged. A
        /// bound view therefore shows a new value set from code only when it rereads the property
        /// for another reason. Gross, Qty and PendingQty are the exceptions below.
        /// </summary>
        public String RefBillDate
        {
            set
            {
                refBillDate = value;
        }
            get
            {
                return refBillDate;
            }
        }

        public String RefBillNo
        {
            set
            {
                refBillNo = value;
            }
            get
            {
                return refBillNo;
            }
        }

        public String Executive
        {
            set
            {
                executive = value;
            }
            get
            {
                return executive;
            }
        }

        public String VoucherType
        {
            set
            {
                voucherType = value;
            }
            get
            {
                return voucherType;
            }
        }

        /// <summary>
        /// ExchangeRate defaults to 0 and is not applied to any amount here; GrossInCC is a
        /// separate stored figure, not Gross multiplied by this rate.
        /// </summary>
        public decimal ExchangeRate
        {
            set
            {
                exchangeRate = value;
            }
            get
            {
                return exchangeRate;
            }
        }

        public String ExchangeRateType
        {
            set
            {
                exchangeRateType = value;
            }
            get
            {
                return exchangeRateType;
            }
        }

        public String Currency
        {
            set
            {
                currency = value;
            }
            get
            {
                return currency;
            }
        }
        public String LineInfo
        {
            set
            {
                lineInfo = value;
            }
            get
            {
                return lineInfo;
            }
        }
        /// <summary>
        /// Gross notifies but Rate, set just below, does not, so a view bound to Rate will not
        /// refresh when code changes it.
        /// </summary>
        public decimal Gross
        {
            set
            {
                gross = value;
                FireProperyChanged("Gross");
            }
            get
            {
                return gross;
            }
        }
        public decimal Rate
        {
            set
            {
                rate = value;
            }
            get
            {
                return rate;
            }
        }
        /// <summary>
        /// Qty raises "Qty" on every assignment; nothing else changes with it, so Gross and
        /// PendingQty keep their previous values.
        /// </summary>
        public decimal Qty
        {
            set
            {
                qty = value;
                FireProperyChanged("Qty");
            }
            get
            {
                return qty;
            }
        }

        public decimal PendingQty
        {
            set
            {
                pendingQty = value;
                FireProperyChanged("PendingQty");
            }
            get
            {
                return pendingQty;
            }
        }

        public String Unit
        {
            set
            {
                unit = value;
            }
            get
            {
                return unit;
            }
        }
        public String Product
        {
            set
            {
                product = value;
            }
            get
            {
                return product;
            }
        }
        public String Remarks
        {
            set
            {
                remarks = value;
            }
            get
            {
                return remarks;
            }
        }
        public String PriceList
        {
            set
            {
                priceList = value;
            }
            get
            {
                return priceList;
            }
        }

        /// <summary>
        /// FinishedProductQty and FinishedProduct store without notification, unlike the other
        /// quantity properties in this class.
        /// </summary>
        public decimal FinishedProductQty
        {
            set
            {
                finishedProductQty = value;
            }
            get
            {
                return finishedProductQty;
            }
        }
        public String FinishedProduct
        {
            set
            {
                finishedProduct = value;
            }
            get
            {
                return finishedProduct;
            }
        }
        public String Location
        {
            set
            {
                location = value;
            }
            get
            {
                return location;
            }
        }
        public String StorageBin
        {
            set
            {
                storageBin = value;
            }
            get
            {
                return storageBin;
            }
        }
        /// <summary>
        /// ToStorageBin, DamagedBin and ScrapBin are plain strings paired with DamagedQty and
        /// ScrapQty, but nothing checks that a bin is filled in when its quantity is non-zero.
        /// </summary>
        public String ToStorageBin
        {
            set
            {
                toStorageBin = value;
            }
            get
            {
                return toStorageBin;
            }
        }
        public String DamagedBin
        {
            set
            {
                damagedBin = value;
            }
            get
            {
                return damagedBin;
            }
        }
        public String ScrapBin
        {
            set
            {
                scrapBin = value;
            }
            get
            {
                return scrapBin;
            }
        }
        public String Plant
        {
            set
            {
                plant = value;
            }
            get
            {
                return plant;
            }
        }

        public String VoucherNo
        {
            set
            {
                voucherNo = value;
            }
            get
            {
                return voucherNo;
            }
        }

        public String Branch
        {
            set
            {
                branch = value;
            }
            get
            {
                return branch;
            }
        }

        /// <summary>
        /// Date is text, not parsed, and it is independent of FromDate and ToDate, so setting one
        /// never updates the others.
        /// </summary>
        public String Date
        {
            set
            {
                date = value;
            }
            get
            {
                return date;
            }
        }

        /// <summary>
        /// Stays null until a listener subscribes, which is why FireProperyChanged checks it before
        /// invoking.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached and the name is
        /// non-empty. An empty name would conventionally mean that every property changed, and this
        /// method never sends that signal. With no subscriber, calling it does nothing.
        /// </summary>
        private void FireProperyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The sender is this instance, and the name is the literal string from the
                    // calling setter; the compiler does not check these strings against the real
                    // property names.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

    }
}
