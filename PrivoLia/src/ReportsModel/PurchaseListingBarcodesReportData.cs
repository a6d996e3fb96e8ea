/*
 * Carries a flat record of voucher, party, product, pricing and barcode values, plus a date range,
 * as a mutable object with one public property over each private backing field. Callers fill it by
 * setting properties in any order. No setter validates, converts or derives another value, so each
 * field keeps exactly what was last assigned, null included. Part of the setters pass their
 * property name to FireProperyChanged, which raises PropertyChanged when a handler is attached;
 * the other setters only store. FromDateAsyyyyMMdd and ToDateAsyyyyMMdd are read-only strings
 * computed from FromDate and ToDate on every read.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged so listeners can observe changes, but only setters that
    /// call FireProperyChanged take part. The event always carries this instance as sender, so one
    /// handler can watch many rows and tell them apart.
    /// </summary>
    public class PurchaseListingBarcodesReportData: INotifyPropertyChanged
    {
        /// <summary>
        /// Set from the clock when the instance is created, so it holds the current time of day as
        /// well as the date. FromDate and ToDate read the clock in their own initializers, so the
        /// three starting values can differ by a few ticks.
        /// </summary>
        private DateTime asAtDate = System.DateTime.Now;
        /// <summary>
        /// The setter stores the value without raising PropertyChanged, so a handler on this
        /// instance is not told when AsAtDate changes. Unlike FromDate and ToDate, it has no
        /// formatted companion property.
        /// </summary>
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set
            {
                asAtDate = value;
            }
        }

        /// <summary>
        /// Defaults to the creation time, so an object that is never given a range has FromDate and
        /// ToDate at almost the same instant, a range of roughly zero length.
        /// </summary>
        private DateTime fromDate = System.DateTime.Now;
        /// <summary>
        /// Raises "FromDate" on every assignment, even when the new value equals the old one,
        /// because the setter does not compare before raising. Nothing keeps FromDate at or before
        /// ToDate; a caller that needs that order must keep it.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// Uses the same clock default as fromDate. Setting FromDate never adjusts this field, and
        /// setting ToDate never adjusts fromDate.
        /// </summary>
        private DateTime toDate = System.DateTime.Now;
        /// <summary>
        /// Raises "ToDate" after storing. The stored value keeps its time-of-day part, which only
        /// the formatted view below drops.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }

        /// <summary>
        /// Computed on each read from the current FromDate, so it always matches it. The custom
        /// pattern keeps only year, month and day, zero-padded and joined by literal hyphens, so
        /// the fifth day of the third month ends in "-03-05". FromDate's setter raises only
        /// "FromDate", so no event ever names this property.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Works like FromDateAsyyyyMMdd but reads ToDate. Any time of day is discarded, so a
        /// ToDate late in the evening and one at midnight on the same day give the same string.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Date is held as free text, unlike the DateTime range above. Nothing here parses or
        /// checks its format, and it starts as an empty string rather than null.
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
        /// VoucherNo is one of three voucher-number strings, with PurchaseVoucherNo and
        /// VoucherSeriesNo. Each has its own field, and setting one never fills another.
        /// </summary>
        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
            }
        }

        /// <summary>
        /// RNo is an int that starts at 0. Its setter accepts any value, negative included, and
        /// raises no notification.
        /// </summary>
        private int rNo = 0;
        public int RNo
        {
            get { return rNo; }
            set
            {
                rNo = value;
            }
        }

        /// <summary>
        /// Branch, BranchZone and Location are separate strings with no check that they belong
        /// together. Each starts empty.
        /// </summary>
        private string branch = string.Empty;
        public string Branch
        {
            get { return branch; }
            set
            {
                branch = value;
            }
        }

        private string branchZone = string.Empty;
        public string BranchZone
        {
            get { return branchZone; }
            set
            {
                branchZone = value;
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
        /// Currency is text only; no lookup or conversion happens in this class.
        /// </summary>
        private string currency = string.Empty;
        public string Currency
        {
            get { return currency; }
            set
            {
                currency = value;
            }
        }

        private string exchangeRateType = string.Empty;
        public string ExchangeRateType
        {
            get { return exchangeRateType; }
            set
            {
                exchangeRateType = value;
            }
        }

        /// <summary>
        /// ExchangeRate is stored as a string, not a number, so no arithmetic happens here. Any
        /// text is accepted as given, including an empty string or null.
        /// </summary>
        private string exchangeRate = string.Empty;
        public string ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
            }
        }

        /// <summary>
        /// Account and ContraAccount are independent strings. Setting one never mirrors or swaps
        /// the other.
        /// </summary>
        private string account = string.Empty;
        public string Account
        {
            get { return account; }
            set
            {
                account = value;
            }
        }

        /// <summary>
        /// DueDate is text, like the other date-named strings RefBillDate, LRDate and ExpiryDate.
        /// This class neither parses nor validates any of them.
        /// </summary>
        private string dueDate = string.Empty;
        public string DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
            }
        }

        private string contraAccount = string.Empty;
        public string ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
            }
        }

        /// <summary>
        /// TaxClass is a plain string. No tax figure in this class is computed from it.
        /// </summary>
        private string taxClass = string.Empty;
        public string TaxClass
        {
            get { return taxClass; }
            set
            {
                taxClass = value;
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
        /// Agent, Broker and Transporter are stored separately and raise no notifications.
        /// </summary>
        private string agent = string.Empty;
        public string Agent
        {
            get { return agent; }
            set
            {
                agent = value;
            }
        }

        private string transporter = string.Empty;
        public string Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
            }
        }

        private string voucherType = string.Empty;
        public string VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
            }
        }

        private string executive = string.Empty;
        public string Executive
        {
            get { return executive; }
            set
            {
                executive = value;
            }
        }

        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
            }
        }

        private string refBillDate = string.Empty;
        public string RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
            }
        }

        /// <summary>
        /// LRNo and LRDate are kept as a pair of strings, but no code ties them together; either
        /// can be set without the other.
        /// </summary>
        private string lRNo = string.Empty;
        public string LRNo
        {
            get { return lRNo; }
            set
            {
                lRNo = value;
            }
        }

        private string lRDate = string.Empty;
        public string LRDate
        {
            get { return lRDate; }
            set
            {
                lRDate = value;
            }
        }

        private string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
            }
        }

        /// <summary>
        /// Waybill, Vehicle and Driver are independent strings that each start empty.
        /// </summary>
        private string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
            }
        }

        private string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
            }
        }

        private string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
            }
        }

        /// <summary>
        /// Remarks, LineInfo and Narration1 are three separate free-text fields. None is built from
        /// the others.
        /// </summary>
        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
            }
        }

        /// <summary>
        /// Product is separate from ProductCode, ProductDescription, Code and Description further
        /// down. Setting one never fills any other.
        /// </summary>
        private string product = string.Empty;
        public string Product
        {
            get { return product; }
            set
            {
                product = value;
            }
        }

        /// <summary>
        /// ProductBrand is one of three brand fields, with TBrand and Brand. Each has its own
        /// backing field, and only Brand raises a notification.
        /// </summary>
        private string productBrand = string.Empty;
        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
            }
        }

        /// <summary>
        /// The Product-prefixed classification strings, from ProductCategory to ProductVariant, are
        /// all silent. The matching Category to Varient properties near the end notify.
        /// </summary>
        private string productCategory = string.Empty;
        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
            }
        }

        private string productSubCategory = string.Empty;
        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
            }
        }

        private string productType = string.Empty;
        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
            }
        }

        private string productSubType = string.Empty;
        public string ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
            }
        }

        private string productStyle = string.Empty;
        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
            }
        }

        private string productVariant = string.Empty;
        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
            }
        }

        /// <summary>
        /// Color and Size are plain strings with no list of allowed values.
        /// </summary>
        private string color = string.Empty;
        public string Color
        {
            get { return color; }
            set
            {
                color = value;
            }
        }

        private string size = string.Empty;
        public string Size
        {
            get { return size; }
            set
            {
                size = value;
            }
        }

        /// <summary>
        /// StorageBin, AcceptedBin and RejectedBin are three independent bin strings. Setting one
        /// never moves a value between them.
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

        /// <summary>
        /// Unit is text only. It plays no part in CF or QtyInBase, which are stored as given.
        /// </summary>
        private string unit = string.Empty;
        public string Unit
        {
            get { return unit; }
            set
            {
                unit = value;
            }
        }

        /// <summary>
        /// SerialNo is a string, so values with leading zeros or letters keep their exact form.
        /// </summary>
        private string serialNo = string.Empty;
        public string SerialNo
        {
            get { return serialNo; }
            set
            {
                serialNo = value;
            }
        }

        /// <summary>
        /// Qty, CF and QtyInBase are each stored as given; the class does not compute QtyInBase
        /// from Qty and CF. For example, setting Qty to 12 on a fresh object leaves QtyInBase at 0
        /// until a caller sets it.
        /// </summary>
        private decimal qty = 0;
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
        /// CF starts at 0 and raises "CF". Nothing here divides by it, so zero causes no error
        /// inside this class.
        /// </summary>
        private decimal cF = 0;
        public decimal CF
        {
            get { return cF; }
            set
            {
                cF = value;
                FireProperyChanged("CF");
            }
        }

        private decimal qtyInBase = 0;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FireProperyChanged("QtyInBase");
            }
        }

        /// <summary>
        /// MRP starts at 0 and raises "MRP". As a decimal it keeps exact base-10 amounts, so 0.1 is
        /// stored without binary rounding.
        /// </summary>
        private decimal mRP = 0;
        public decimal MRP
        {
            get { return mRP; }
            set
            {
                mRP = value;
                FireProperyChanged("MRP");
            }
        }

        /// <summary>
        /// Rate raises a notification, but SalesRate, PurchaseRate and NetSaleRate do not. Handlers
        /// see changes to this price and not to those.
        /// </summary>
        private decimal rate = 0;
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FireProperyChanged("Rate");
            }
        }

        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
            }
        }

        private string acceptedBin = string.Empty;
        public string AcceptedBin
        {
            get { return acceptedBin; }
            set
            {
                acceptedBin = value;
            }
        }

        private string rejectedBin = string.Empty;
        public string RejectedBin
        {
            get { return rejectedBin; }
            set
            {
                rejectedBin = value;
            }
        }

        /// <summary>
        /// BalanceQty is stored apart from Qty; no subtraction happens here, so each must be set on
        /// its own.
        /// </summary>
        private decimal balanceQty = 0;
        public decimal BalanceQty
        {
            get { return balanceQty; }
            set
            {
                balanceQty = value;
                FireProperyChanged("BalanceQty");
            }
        }

        /// <summary>
        /// SNo is an int with no notification. The class never numbers rows itself, so SNo stays 0
        /// until it is assigned.
        /// </summary>
        private int sNo = 0;
        public int SNo
        {
            get { return sNo; }
            set
            {
                sNo = value;
            }
        }

        private string narration1 = string.Empty;
        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
            }
        }

        /// <summary>
        /// BarcodeType is a free string with no link to Barcode's content.
        /// </summary>
        private string barcodeType = string.Empty;
        public string BarcodeType
        {
            get { return barcodeType; }
            set
            {
                barcodeType = value;
            }
        }

        /// <summary>
        /// ConsignmentNo and PartNo2 are plain strings that start empty.
        /// </summary>
        private string consignmentNo = string.Empty;
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
            }
        }

        private string partNo2 = string.Empty;
        public string PartNo2
        {
            get { return partNo2; }
            set
            {
                partNo2 = value;
            }
        }

        /// <summary>
        /// Barcode raises "Barcode". The setter accepts any string, including null or empty, with
        /// no check of length or characters.
        /// </summary>
        private string barcode = string.Empty;
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FireProperyChanged("Barcode");
            }
        }

        /// <summary>
        /// CostCentre and Supplier are silent strings that start empty.
        /// </summary>
        private string costCentre = string.Empty;
        public string CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
            }
        }

        private string supplier = string.Empty;
        public string Supplier
        {
            get { return supplier; }
            set
            {
                supplier = value;
            }
        }

        /// <summary>
        /// Formula1 to Formula5 are five independent strings, and each raises its own name. They
        /// are stored as text and never evaluated here.
        /// </summary>
        private string formula1 = string.Empty;
        public string Formula1
        {
            get { return formula1; }
            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");
            }
        }

        private string formula2 = string.Empty;
        public string Formula2
        {
            get { return formula2; }
            set
            {
                formula2 = value;
                FireProperyChanged("Formula2");
            }
        }

        private string formula3 = string.Empty;
        public string Formula3
        {
            get { return formula3; }
            set
            {
                formula3 = value;
                FireProperyChanged("Formula3");
            }
        }

        private string formula4 = string.Empty;
        public string Formula4
        {
            get { return formula4; }
            set
            {
                formula4 = value;
                FireProperyChanged("Formula4");
            }
        }

        private string formula5 = string.Empty;
        public string Formula5
        {
            get { return formula5; }
            set
            {
                formula5 = value;
                FireProperyChanged("Formula5");
            }
        }

        /// <summary>
        /// ProductGroup is silent, unlike the notifying classification fields further down.
        /// </summary>
        private string productGroup = string.Empty;
        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
            }
        }

        /// <summary>
        /// MenuItemId starts at 0 and raises "MenuItemId". It accepts any int a caller assigns.
        /// </summary>
        private int menuItemId = 0;
        public int MenuItemId
        {
            get { return menuItemId; }
            set
            {
                menuItemId = value;
                FireProperyChanged("MenuItemId");
            }
        }

        /// <summary>
        /// VN raises "VN" and stores a string that no other member of the class reads.
        /// </summary>
        private string vN = string.Empty;
        public string VN
        {
            get { return vN; }
            set
            {
                vN = value;
                FireProperyChanged("VN");
            }
        }

        /// <summary>
        /// VS, like VN, is a notifying string that no other member of the class reads.
        /// </summary>
        private string vS = string.Empty;
        public string VS
        {
            get { return vS; }
            set
            {
                vS = value;
                FireProperyChanged("VS");
            }
        }

        /// <summary>
        /// Time is a string separate from Date and from the DateTime fields, so a caller must fill
        /// it on its own.
        /// </summary>
        private string time = string.Empty;
        public string Time
        {
            get { return time; }
            set
            {
                time = value;
            }
        }

        /// <summary>
        /// SalesRate starts at 0 and is silent. It is not derived from PurchaseRate, MarginRate or
        /// any ratio field.
        /// </summary>
        private decimal salesRate = 0;
        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
            }
        }

        /// <summary>
        /// RatioWithVAT and RatioWithoutVAT are stored separately. Neither is computed from the
        /// other or from any rate here.
        /// </summary>
        private decimal ratioWithVAT = 0;
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {
                ratioWithVAT = value;
            }
        }

        private decimal ratioWithoutVAT = 0;
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
            }
        }

        /// <summary>
        /// PurchaseRate and PRate are two separate decimals. Setting one leaves the other
        /// unchanged, and only PRate notifies.
        /// </summary>
        private decimal purchaseRate = 0;
        public decimal PurchaseRate
        {
            get { return purchaseRate; }
            set
            {
                purchaseRate = value;
            }
        }

        /// <summary>
        /// Among the T-prefixed fields, TBrand, TCategory and TSubCategory are silent, while TType,
        /// TSubType, TStyle and TVariant notify.
        /// </summary>
        private string tBrand = string.Empty;
        public string TBrand
        {
            get { return tBrand; }
            set
            {
                tBrand = value;
            }
        }

        private string tSubcategory = string.Empty;
        public string TSubCategory
        {
            get { return tSubcategory; }
            set
            {
                tSubcategory = value;
            }
        }

        private string tCategory = string.Empty;
        public string TCategory
        {
            get { return tCategory; }
            set
            {
                tCategory = value;
            }
        }

        /// <summary>
        /// MPQZ is an int that starts at 0 and raises "MPQZ" on every set.
        /// </summary>
        private int mPQZ = 0;
        public int MPQZ
        {
            get { return mPQZ; }
            set
            {
                mPQZ = value;
                FireProperyChanged("MPQZ");
            }
        }

        /// <summary>
        /// MarginRate and MarginPercentage are independent. This class never converts between an
        /// amount and a percentage.
        /// </summary>
        private decimal marginRate = 0;
        public decimal MarginRate
        {
            get { return marginRate; }
            set
            {
                marginRate = value;
                FireProperyChanged("MarginRate");
            }
        }

        /// <summary>
        /// SDiscRate and SaleDiscPercentage are likewise stored apart, and both notify.
        /// </summary>
        private decimal sDiscRate = 0;
        public decimal SDiscRate
        {
            get { return sDiscRate; }
            set
            {
                sDiscRate = value;
                FireProperyChanged("SDiscRate");
            }
        }

        /// <summary>
        /// TType raises "TType". Its value is unrelated to ProductType and Type.
        /// </summary>
        private string tType = string.Empty;
        public string TType
        {
            get { return tType; }
            set
            {
                tType = value;
                FireProperyChanged("TType");
            }
        }

        private string tSubType = string.Empty;
        public string TSubType
        {
            get { return tSubType; }
            set
            {
                tSubType = value;
                FireProperyChanged("TSubType");
            }
        }

        private string tStyle = string.Empty;
        public string TStyle
        {
            get { return tStyle; }
            set
            {
                tStyle = value;
                FireProperyChanged("TStyle");
            }
        }

        private string tVariant = string.Empty;
        public string TVariant
        {
            get { return tVariant; }
            set
            {
                tVariant = value;
                FireProperyChanged("TVariant");
            }
        }

        /// <summary>
        /// ProductCode and ProductDescription notify. Code and Description below are separate
        /// silent fields, so writing one pair leaves the other pair empty.
        /// </summary>
        private string productCode = string.Empty;
        public string ProductCode
        {
            get { return productCode; }
            set
            {
                productCode = value;
                FireProperyChanged("ProductCode");
            }
        }

        private string productDescription = string.Empty;
        public string ProductDescription
        {
            get { return productDescription; }
            set
            {
                productDescription = value;
                FireProperyChanged("ProductDescription");
            }
        }

        private string code = string.Empty;
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
            }
        }


        private string description = string.Empty;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// PartyCode, PartyGST and PartyDescription are independent strings. None is checked
        /// against the others.
        /// </summary>
        private string partyCode = string.Empty;
        public string PartyCode
        {
            get { return partyCode; }
            set
            {
                partyCode = value;
            }
        }

        private string partyGST = string.Empty;
        public string PartyGST
        {
            get { return partyGST; }
            set
            {
                partyGST = value;
            }
        }

        /// <summary>
        /// ProductHSN and StyleNo are silent strings kept exactly as given.
        /// </summary>
        private string productHSN = string.Empty;
        public string ProductHSN
        {
            get { return productHSN; }
            set
            {
                productHSN = value;
            }
        }

        private string styleNo = string.Empty;
        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
            }
        }

        private string purchaseVoucherNo = string.Empty;
        public string PurchaseVoucherNo
        {
            get { return purchaseVoucherNo; }
            set
            {
                purchaseVoucherNo = value;
            }
        }

        /// <summary>
        /// WOMR is an int that raises "WOMR" and defaults to 0.
        /// </summary>
        private int wOMR = 0;
        public int WOMR
        {
            get { return wOMR; }
            set
            {
                wOMR = value;
                FireProperyChanged("WOMR");
            }
        }

        /// <summary>
        /// ExpiryDate is one of the few text fields that notify. It still stays unparsed text.
        /// </summary>
        private string expiryDate = string.Empty;
        public string ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FireProperyChanged("ExpiryDate");
            }
        }

        /// <summary>
        /// Rack is separate from StorageBin and the other bin fields.
        /// </summary>
        private string rack = string.Empty;
        public string Rack
        {
            get { return rack; }
            set
            {
                rack = value;
            }
        }

        /// <summary>
        /// BCPrint is held as a string, not a bool, so any text can be stored.
        /// </summary>
        private string bCPrint = string.Empty;
        public string BCPrint
        {
            get { return bCPrint; }
            set
            {
                bCPrint = value;
            }
        }

        /// <summary>
        /// NetSaleRate is silent and not derived from SalesRate or the discount fields.
        /// </summary>
        private decimal netSaleRate = 0;
        public decimal NetSaleRate
        {
            get { return netSaleRate; }
            set
            {
                netSaleRate = value;
            }
        }

        /// <summary>
        /// VoucherSeriesNo notifies, unlike VoucherNo and PurchaseVoucherNo.
        /// </summary>
        private string voucherSeriesNo = string.Empty;
        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set
            {
                voucherSeriesNo = value;
                FireProperyChanged("VoucherSeriesNo");
            }
        }

        /// <summary>
        /// Brand to Style each raise their own property name after storing, so a handler can tell
        /// which one changed.
        /// </summary>
        private string brand = string.Empty;
        public string Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FireProperyChanged("Brand");
            }
        }

        private string category = string.Empty;
        public string Category
        {
            get { return category; }
            set
            {
                category = value;
                FireProperyChanged("Category");
            }
        }

        private string subCategory = string.Empty;
        public string SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FireProperyChanged("SubCategory");
            }
        }

        private string type = string.Empty;
        public string Type
        {
            get { return type; }
            set
            {
                type = value;
                FireProperyChanged("Type");
            }
        }

        private string subType = string.Empty;
        public string SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FireProperyChanged("SubType");
            }
        }

        private string style = string.Empty;
        public string Style
        {
            get { return style; }
            set
            {
                style = value;
                FireProperyChanged("Style");
            }
        }

        /// <summary>
        /// Varient keeps its own value, separate from ProductVariant and TVariant.
        /// </summary>
        private string varient = string.Empty;
        public string Varient
        {
            get { return varient; }
            set
            {
                varient = value;
                FireProperyChanged("Variant");
            }
        }

        /// <summary>
        /// QtyToPrint is a decimal, so fractional counts are stored as given. It starts at 0.
        /// </summary>
        private decimal qtyToPrint = 0;
        public decimal QtyToPrint
        {
            get { return qtyToPrint; }
            set
            {
                qtyToPrint = value;
                FireProperyChanged("QtyToPrint");
            }
        }

        private decimal pRate = 0;
        public decimal PRate
        {
            get { return pRate; }
            set
            {
                pRate = value;
                FireProperyChanged("PRate");
            }
        }

        /// <summary>
        /// MarginPercentage raises its own name. No range check keeps it within 0 to 100.
        /// </summary>
        private decimal marginPercentage = 0;
        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set
            {
                marginPercentage = value;
                FireProperyChanged("MarginPercentage");
            }
        }

        private decimal saleDiscPercentage = 0;
        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set
            {
                saleDiscPercentage = value;
                FireProperyChanged("SaleDiscPercentage");
            }
        }
        /// <summary>
        /// PartyDescription and UserName are silent strings that start empty.
        /// </summary>
        private string partyDescription = string.Empty;
        public string PartyDescription
        {
            get { return partyDescription; }
            set
            {
                partyDescription = value;
            }
        }

        private string userName = string.Empty;
        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
            }
        }

        /// <summary>
        /// A field-like event: it is null until a handler is attached. Handlers run synchronously
        /// inside the setter that raised them, before the setter returns.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks for an attached handler first, so a setter on an object nobody listens to only
        /// stores its value. It then skips null or empty names, so this helper never sends the
        /// empty-name notice that INotifyPropertyChanged uses to mean every property changed. For
        /// example, assigning Qty = 5 with one handler attached calls it once with this object and
        /// a new args object whose PropertyName is "Qty".
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Each setter in this class passes a non-empty literal, so this test only screens
                // out a null or empty name.
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The body is empty; all starting values come from the field initializers, which run
        /// before it. A fresh instance therefore has empty strings, zeros and three clock-based
        /// dates.
        /// </summary>
        public PurchaseListingBarcodesReportData()
        {
        }
    }
}
