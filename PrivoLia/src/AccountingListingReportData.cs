/*
 * Holds one row of accounting listing report data as a flat set of string, decimal, int and
 * DateTime properties, each backed by a private field. Field initializers give the defaults: empty
 * strings, zero numbers, DateTime.Now for both dates, and fresh CommonMstData and MstType objects.
 * Eight setters raise PropertyChanged through FireProperyChanged: BranchZoneForOpeningStock,
 * CommisionPer, Commision, EffectiveFrom, EffectiveTo, NetSaleRate, CurrencyNew and Months. Every
 * other setter only stores its value. When a listener is attached, FireProperyChanged also
 * replaces a null CurrencyNew or Months with a new instance.
 */
using System;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged, but only the eight setters that call FireProperyChanged
    /// announce changes. A bound view refreshes only those properties when they are set in code, so
    /// a new property must call FireProperyChanged with its exact name if a binding has to follow
    /// it.
    /// </summary>
    public class AccountingListingReportData : System.ComponentModel.INotifyPropertyChanged
    {
        #region "Properties"
        /// <summary>
        /// The event is raised after the field is assigned, so a handler that reads the property
        /// sees the new value. The event fires on every set, even when the value is unchanged. The
        /// string passed must match the property name exactly, or bindings will ignore the
        /// notification.
        /// </summary>
        public string BranchZoneForOpeningStock { get { return branchZoneForOpeningStock; } set { branchZoneForOpeningStock = value; FireProperyChanged("BranchZoneForOpeningStock"); } }
        public decimal CommisionPer { get { return commisionPer; } set { commisionPer = value; FireProperyChanged("CommisionPer"); } }
        public decimal Commision { get { return commision; } set { commision = value; FireProperyChanged("Commision"); } }
        /// <summary>
        /// EffectiveFrom and EffectiveTo are plain strings rather than DateTime, so no date check
        /// or formatting happens here; whatever text the caller supplies is stored and shown as is.
        /// </summary>
        public String EffectiveFrom { get { return effectiveFrom; } set { effectiveFrom = value; FireProperyChanged("EffectiveFrom"); } }
        public String EffectiveTo { get { return effectiveTo; } set { effectiveTo = value; FireProperyChanged("EffectiveTo"); } }
        /// <summary>
        /// From here on, most setters assign the field without notification, so changing them after
        /// binding does not update a bound view until it is refreshed some other way.
        /// </summary>
        public string ProductAlias { get { return productAlias; } set { productAlias = value; } }
        public string UserName { get { return userName; } set { userName = value; } }
        public string StyleNo { get { return styleNo; } set { styleNo = value; } }
        public string Type { get { return type; } set { type = value; } }
        public string SubType { get { return subType; } set { subType = value; } }
        public string Style { get { return style; } set { style = value; } }
        public string Variant { get { return variant; } set { variant = value; } }
        /// <summary>
        /// MarginRate and SDiscRate are stored as given. No range check is applied, so negative or
        /// very large values are kept unchanged.
        /// </summary>
        public decimal MarginRate { get { return marginRate; } set { marginRate = value; } }
        public decimal SDiscRate { get { return sDiscRate; } set { sDiscRate = value; } }
        public string TransactionStatus { get { return transactionStatus; } set { transactionStatus = value; } }
        public string Barcode { get { return barcode; } set { barcode = value; } }
        public decimal PRate { get { return pRate; } set { pRate = value; } }
        public decimal OutputQty { get { return outputQty; } set { outputQty = value; } }
        public decimal InputQty { get { return inputQty; } set { inputQty = value; } }
        public decimal SalesRate { get { return salesRate; } set { salesRate = value; } }
        public decimal MRP { get { return mRP; } set { mRP = value; } }
        /// <summary>
        /// ExpiryDate, AgainstVDate and the other date-like text properties hold strings, so
        /// sorting or comparing them is textual unless the caller parses them.
        /// </summary>
        public String ExpiryDate { get { return expiryDate; } set { expiryDate = value; } }
        public String AgainstVDate { get { return againstVDate; } set { againstVDate = value; } }
        public String AgainstVNo { get { return againstVNo; } set { againstVNo = value; } }
        public string Time { get { return time; } set { time = value; } }
        public string ProductCode { get { return productCode; } set { productCode = value; } }
        public string ProductDescription { get { return productDescription; } set { productDescription = value; } }
        public int MenuItemId { get { return menuItemId; } set { menuItemId = value; } }
        /// <summary>
        /// VN and VS are plain string properties that default to empty and carry no logic of their
        /// own.
        /// </summary>
        public String VN { get { return vN; } set { vN = value; } }
        public String VS { get { return vS; } set { vS = value; } }
        public string ProductGroup { get { return productGroup; } set { productGroup = value; } }
        /// <summary>
        /// The InCC amounts, such as VATInCC and NetInCC, sit beside their plain counterparts (VAT,
        /// Net) as separate fields. This class never derives one from the other or from
        /// ExchangeRate, so callers must fill both.
        /// </summary>
        public decimal VATInCC { get { return vATInCC; } set { vATInCC = value; } }
        public decimal NetInCC { get { return netInCC; } set { netInCC = value; } }
        public decimal VAT { get { return vAT; } set { vAT = value; } }
        public decimal VATRate { get { return vATRate; } set { vATRate = value; } }
        public decimal Net { get { return net; } set { net = value; } }
        public string Formula1 { get { return formula1; } set { formula1 = value; } }
        public string Formula2 { get { return formula2; } set { formula2 = value; } }
        public string Formula3 { get { return formula3; } set { formula3 = value; } }
        public string Formula4 { get { return formula4; } set { formula4 = value; } }
        public string Formula5 { get { return formula5; } set { formula5 = value; } }
        public string PartNo2 { get { return partNo2; } set { partNo2 = value; } }
        public string ConsignmentNo { get { return consignmentNo; } set { consignmentNo = value; } }
        public string SubCategory { get { return subCategory; } set { subCategory = value; } }
        public string Category { get { return category; } set { category = value; } }
        public string Brand { get { return brand; } set { brand = value; } }
        public string CostCentre { get { return costCentre; } set { costCentre = value; } }
        public string Narration1 { get { return narration1; } set { narration1 = value; } }
        public string Narration4 { get { return narration4; } set { narration4 = value; } }
        public string Narration5 { get { return narration5; } set { narration5 = value; } }
        public decimal GrossInCC { get { return grossInCC; } set { grossInCC = value; } }
        public string LRDate { get { return lRDate; } set { lRDate = value; } }
        public string LRNo { get { return lRNo; } set { lRNo = value; } }
        public string TaxClass { get { return taxClass; } set { taxClass = value; } }
        public string ContraAccount { get { return contraAccount; } set { contraAccount = value; } }
        public string ToBranchZone { get { return toBranchZone; } set { toBranchZone = value; } }
        /// <summary>
        /// Read-only view of FromDate in the fixed "yyyy-MM-dd" pattern, with a four-digit year and
        /// a zero-padded month and day, so month 3 day 5 becomes "-03-05". The time of day is
        /// dropped. It has no backing field and raises no notification when FromDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// Same formatting as FromDateAsyyyyMMdd, applied to ToDate. The text is recomputed on
        /// every read.
        /// </summary>
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// ToDate and FromDate are the only DateTime properties. Both start at the instant the
        /// object was built, time of day included, so an unset range covers almost no time unless
        /// callers assign both ends.
        /// </summary>
        public DateTime ToDate { get { return toDate; } set { toDate = value; } }
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; } }
        /// <summary>
        /// RNo is the only auto-implemented property. It has no named backing field, defaults to 0,
        /// and does not notify.
        /// </summary>
        public int RNo { get; set; }
        public string DueDate { get { return dueDate; } set { dueDate = value; } }
        public decimal PendingQty { get { return pendingQty; } set { pendingQty = value; } }
        public decimal RaisedQty { get { return raisedQty; } set { raisedQty = value; } }
        public string ToStorageBin { get { return toStorageBin; } set { toStorageBin = value; } }
        public string ToBranch { get { return toBranch; } set { toBranch = value; } }
        public string ToLocation { get { return toLocation; } set { toLocation = value; } }
        public string FromLocation { get { return fromLocation; } set { fromLocation = value; } }
        public decimal ExchangeRate { get { return exchangeRate; } set { exchangeRate = value; } }
        public string ExchangeRateType { get { return exchangeRateType; } set { exchangeRateType = value; } }
        public string Currency { get { return currency; } set { currency = value; } }
        public string Driver { get { return driver; } set { driver = value; } }
        public string Vehicle { get { return vehicle; } set { vehicle = value; } }
        public string Waybill { get { return waybill; } set { waybill = value; } }
        public string Broker { get { return broker; } set { broker = value; } }
        public decimal QtyInBase { get { return qtyInBase; } set { qtyInBase = value; } }
        /// <summary>
        /// CF is a decimal, while FreeCF further down is a string. The two are separate values with
        /// different types and are not converted into each other here.
        /// </summary>
        public decimal CF { get { return cF; } set { cF = value; } }
        public string Unit { get { return unit; } set { unit = value; } }
        public string BaseUnit { get { return baseUnit; } set { baseUnit = value; } }
        public string Size { get { return size; } set { size = value; } }
        public string Color { get { return color; } set { color = value; } }
        public string RefBillDate { get { return refBillDate; } set { refBillDate = value; } }
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; } }
        public string VoucherType { get { return voucherType; } set { voucherType = value; } }
        public string PriceList { get { return priceList; } set { priceList = value; } }
        public string BranchZone { get { return branchZone; } set { branchZone = value; } }       
        public string LineInfo { get { return lineInfo; } set { lineInfo = value; } }
        public string Executive { get { return executive; } set { executive = value; } }
        public decimal Gross { get { return gross; } set { gross = value; } }
        public decimal Rate { get { return rate; } set { rate = value; } }
        /// <summary>
        /// Qty, Rate and Gross are stored separately. Gross is not computed from Qty times Rate in
        /// this class, so setting Qty alone leaves Gross unchanged.
        /// </summary>
        public decimal Qty { get { return qty; } set { qty = value; } }
        public string StorageBin { get { return storageBin; } set { storageBin = value; } }
        public string Product { get { return product; } set { product = value; } }
        public string Remarks { get { return remarks; } set { remarks = value; } }
        public string Location { get { return location; } set { location = value; } }
        public string Branch { get { return branch; } set { branch = value; } }
        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; } }
        public string Date { get { return date; } set { date = value; } }
        public string AsAtDate { get { return asAtDate; } set { asAtDate = value; } }
        /// <summary>
        /// NetSaleRate is one of the few notifying properties in the later part of the list. Its
        /// event name is "NetSaleRate".
        /// </summary>
        public decimal NetSaleRate { get { return netSaleRate;} set { netSaleRate= value; FireProperyChanged("NetSaleRate");} }
        /// <summary>
        /// AssValInCC through DeductionsInCC use fields that have no initializer. As decimals they
        /// still start at 0, the same as the explicitly zeroed fields.
        /// </summary>
        public decimal AssValInCC { get { return assValInCC; }set { assValInCC = value; }}
        public decimal BillValueInCC { get { return billValueInCC; }set { billValueInCC = value; }}
        public decimal BEDInCC { get { return bedInCC; }set { bedInCC= value; }}
        public decimal RoundoffInCC { get { return roundoffInCC; }set { roundoffInCC= value; }}
        public decimal ChargesInCC { get { return chargesInCC; }set { chargesInCC= value; }}
        public decimal DeductionsInCC { get { return deductionsInCC; }set { deductionsInCC= value; }}
        public decimal AssVal { get { return assVal; } set { assVal = value; } }
        public decimal NewExchangeRate { get { return newExchangeRate; } set { newExchangeRate = value; } }
        /// <summary>
        /// RatioWithVAT/RatioWithOutVAT and RatioWithVat/RatioWithOutVat (below) differ only in
        /// case. C# treats them as four independent properties with four fields, so writing one
        /// does not change its near-namesake.
        /// </summary>
        public decimal RatioWithVAT { get { return ratioWithVAT; } set { ratioWithVAT = value; } }
        public decimal RatioWithOutVAT { get { return ratioWithOutVAT; } set { ratioWithOutVAT = value; } }
        /// <summary>
        /// Setting CurrencyNew raises "CurrencyNew". If the value is null and a listener is
        /// attached, FireProperyChanged assigns a new CommonMstData through this same setter. That
        /// re-entry raises "CurrencyNew" a second time, now with a non-null value, and then stops.
        /// </summary>
        public CommonMstData CurrencyNew { get { return currencyNew; } set { currencyNew = value; FireProperyChanged("CurrencyNew"); } }  
        /// <summary>
        /// A0 through A100 are twenty-one decimal properties in steps of five, from A0 to A100.
        /// Each has its own field starting at 0, and none notifies.
        /// </summary>
        public decimal A0 { get { return a0; } set { a0 = value; } }
        public decimal A5 { get { return a5; } set { a5 = value; } }
        public decimal A10 { get { return a10; } set { a10 = value; } }
        public decimal A15 { get { return a15; } set { a15 = value; } }
        public decimal A20 { get { return a20; } set { a20 = value; } }
        public decimal A25 { get { return a25; } set { a25 = value; } }
        public decimal A30 { get { return a30; } set { a30 = value; } }
        public decimal A35 { get { return a35; } set { a35 = value; } }
        public decimal A40 { get { return a40; } set { a40 = value; } }
        public decimal A45 { get { return a45; } set { a45 = value; } }
        public decimal A50 { get { return a50; } set { a50 = value; } }
        public decimal A55 { get { return a55; } set { a55 = value; } }
        public decimal A60 { get { return a60; } set { a60 = value; } }
        public decimal A65 { get { return a65; } set { a65 = value; } }
        public decimal A70 { get { return a70; } set { a70 = value; } }
        public decimal A75 { get { return a75; } set { a75 = value; } }
        public decimal A80 { get { return a80; } set { a80 = value; } }
        public decimal A85 { get { return a85; } set { a85 = value; } }
        public decimal A90 { get { return a90; } set { a90 = value; } }
        public decimal A95 { get { return a95; } set { a95 = value; } }
        public decimal A100 { get { return a100; } set { a100 = value; } }
        /// <summary>
        /// Separate from RatioWithVAT above. See the note there on case-only name differences.
        /// </summary>
        public decimal RatioWithVat { get { return ratioWithVat; } set { ratioWithVat = value; } }
        public decimal RatioWithOutVat { get { return ratioWithOutVat; } set { ratioWithOutVat = value; } }
        /// <summary>
        /// AgainestVoucherNo/AgainestVoucherDate and AgainstVNo/AgainstVDate are independent pairs
        /// of strings. Filling one pair leaves the other empty.
        /// </summary>
        public string AgainestVoucherNo { get { return againestVoucherNo; } set { againestVoucherNo = value; } }
        public string AgainestVoucherDate { get { return againestVoucherDate; } set { againestVoucherDate = value; } }
        public decimal TransQty { get { return transQty; } set { transQty = value; } }
        public string PreExecutive { get { return preExecutive; } set { preExecutive = value; } }
        public decimal BEDRate { get { return bEDRate; } set { bEDRate = value; } }
        public decimal BED { get { return bED; } set { bED = value; } }
        public string AccountGroup { get { return accountGroup; } set { accountGroup = value; }}
        /// <summary>
        /// Inclusive is an int defaulting to 0. This class does not restrict it to particular
        /// values and does not adjust InclRate, InclGross or InclDisc based on it.
        /// </summary>
        public int Inclusive { get { return inclusive; } set { inclusive = value; }}
        public decimal InclDisc { get { return inclDisc; } set { inclDisc = value; }}
        public decimal InclGross { get { return inclGross; } set { inclGross = value; } }
        public decimal InclRate { get { return inclRate; } set { inclRate = value; } }
        public decimal CSTInCC { get { return cstInCC; } set { cstInCC= value; } }
        public decimal DiscInCC { get { return discInCC; } set { discInCC= value; } }
        public decimal EdCessInCC { get { return edCessInCC; } set { edCessInCC= value; } }
        public decimal SHEdCessInCC { get { return shEdCessInCC; } set { shEdCessInCC= value; } }
        public decimal STInCC { get { return stInCC; } set { stInCC= value; } }
        public string ProductVariant { get { return productVariant; } set { productVariant= value; } }
        public string ProductStyle { get { return productStyle; } set { productStyle= value; } }
        public string ProductSubType { get { return productSubType; } set { productSubType = value; } }
        public string ProductType { get { return productType; } set { productType = value; } }
        public string ProductSubCategory { get { return productSubCategory; } set { productSubCategory = value; } }
        public string ProductCategory { get { return productCategory; } set { productCategory = value; } }
        public string ProductBrand { get { return productBrand; } set { productBrand = value; } }
        public string SerialNo { get { return serialNo; } set { serialNo = value; } }
        public string PendingVNo { get { return pendingVNo; } set { pendingVNo = value; } }
        public string FromBranchZone { get { return fromBranchZone; } set { fromBranchZone = value; } }
        public string FromBranch { get { return fromBranch; } set { fromBranch = value; } }
        public string Reason { get { return reason; } set { reason = value; } }
        public decimal AddlDisc { get { return addlDisc; } set { addlDisc = value; } }
        public decimal AddlDiscRate { get { return addlDiscRate; } set { addlDiscRate = value; } }
        public decimal FreeQty { get { return freeQty; } set { freeQty = value; } }
        /// <summary>
        /// FreeCF and FreeUnit are strings, while FreeQty is a decimal. No unit conversion is done
        /// between them here.
        /// </summary>
        public string FreeCF { get { return freeCF; } set { freeCF = value; } }
        public string FreeUnit { get { return freeUnit; } set { freeUnit = value; } }
        public decimal RejectedQty { get { return rejectedQty; } set { rejectedQty = value; } }
        public decimal AcceptedQty { get { return acceptedQty; } set { acceptedQty = value; } }
        public string RejectedBin { get { return rejectedBin; } set { rejectedBin = value; } }
        public string AcceptedBin { get { return acceptedBin; } set { acceptedBin = value; } }
        public string Party { get { return party; } set { party = value; } }
        public string PartyCode { get { return partyCode; } set { partyCode = value; } }
        public string PartyDescription { get { return partyDescription; } set { partyDescription = value; } }
        public string PartyGroup { get { return partyGroup; } set { partyGroup = value; } }
        public string PartyAddress1 { get { return partyAddress1; } set { partyAddress1 = value; } }
        public string PartyAddress2 { get { return partyAddress2; } set { partyAddress2 = value; } }
        public string PartyMobile { get { return partyMobile; } set { partyMobile = value; } }
        public string PartyEmail { get { return partyEmail; } set { partyEmail = value; } }
        /// <summary>
        /// PartyPAN/PartyTIN and PartyPan/PartyTin (further down) are distinct properties with
        /// distinct fields, so a report reading one spelling does not see values written to the
        /// other.
        /// </summary>
        public string PartyPAN { get { return partyPAN; } set { partyPAN = value; } }
        public string PartyTIN { get { return partyTIN; } set { partyTIN = value; } }
        public decimal SHEdCess { get { return sHEdCess; } set { sHEdCess = value; } }
        public decimal SHEdCessRate { get { return sHEdCessRate; } set { sHEdCessRate = value; } }
        public decimal EdCess { get { return edCess; } set { edCess = value; } }
        public decimal EdCessRate { get { return edCessRate; } set { edCessRate = value; } }
        public decimal ST { get { return sT; } set { sT = value; } }
        public decimal STRate { get { return sTRate; } set { sTRate = value; } }
        public string Transporter { get { return transporter; } set { transporter = value; } }
        public string Agent { get { return agent; } set { agent = value; } }
        public decimal CST { get { return cST; } set { cST = value; } }
        public decimal CSTRate { get { return cSTRate; } set { cSTRate = value; } }
        public decimal Charges { get { return charges; } set { charges = value; } }
        public decimal Deductions { get { return deductions; } set { deductions = value; } }
        public decimal Roundoff { get { return roundoff; } set { roundoff = value; } }
        /// <summary>
        /// BillValue is stored as given. Charges, Deductions, Roundoff and Disc are not summed into
        /// it by this class.
        /// </summary>
        public decimal BillValue { get { return billValue; } set { billValue = value; } }
        public decimal Disc { get { return disc; } set { disc = value; } }
        public decimal DiscRate { get { return discRate; } set { discRate = value; } }
        public string Account { get { return account; } set { account = value; } }
        public string ProductHSN { get { return productHSN; } set { productHSN = value; } }
        public string PSUser { get { return psUser; } set { psUser = value; } }
        public decimal UnitWeight { get { return unitWeight; } set { unitWeight = value; } }
        public decimal Cash { get { return cash; } set { cash = value; } }
        public decimal Card { get { return card; } set { card = value; } }
        public decimal BillDiscAfterNet { get { return billDiscAfterNet; } set { billDiscAfterNet = value; } }
        public decimal BillDiscAfterNetInCC { get { return billDiscAfterNetInCC; } set { billDiscAfterNetInCC = value; } }
        /// <summary>
        /// FinalNet and FinalNetInCC are independent stored values, like the other paired InCC
        /// amounts.
        /// </summary>
        public decimal FinalNet { get { return finalNet; } set { finalNet = value; } }
        public decimal FinalNetInCC { get { return finalNetInCC; } set { finalNetInCC = value; } }
        /// <summary>
        /// MonthNo is an int defaulting to 0, and Month is a separate string, so the two are not
        /// kept consistent automatically.
        /// </summary>
        public int MonthNo { get { return monthNo; } set { monthNo = value; } }
        public string CompanyCode { get { return companyCode; } set { companyCode = value; } }
        public string AgainstInvNo { get { return againstInvNo; } set { againstInvNo = value; } }
        public decimal BillDisc { get { return billDisc; } set { billDisc = value; } }
        public string Customer { get { return customer; } set { customer = value; }}
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; }}
        public string Month { get { return month; } set { month = value; }}
        public string PartyAddress3 { get { return partyAddress3; } set { partyAddress3 = value; }}
        public string PartyTin { get { return partyTin; } set { partyTin = value; }}
        public string PartyPan { get { return partyPan; } set { partyPan = value; }}
        public decimal CustomsDutyRate { get { return customsDutyRate; } set { customsDutyRate = value; }}
        public decimal CustomsDuty { get { return customsDuty; } set { customsDuty = value; }}
        public string SHEdCessAccount { get { return sHEdCessAccount; } set { sHEdCessAccount = value; } }
        public string TransitBin { get { return transitBin; } set { transitBin = value; } }
        
        public decimal Total { get { return total; } set { total = value; } }
        public string DamagedBin { get { return damagedBin; } set { damagedBin = value; } }
        public decimal DiffAmt { get { return diffAmt; } set { diffAmt = value; } }
        public decimal Diff { get { return diff; } set { diff = value; } }
        public decimal MRPAmt { get { return mRPAmt; } set { mRPAmt = value; } }
        public string Division { get { return division; } set { division= value; } }
        /// <summary>
        /// Commission (double m) is separate from Commision (single m) above. It has its own field
        /// and does not notify, whereas Commision does.
        /// </summary>
        public decimal Commission{ get { return commission; } set { commission= value; } }
        /// <summary>
        /// ToValue and FromValue use fields without an initializer, so they start at decimal zero.
        /// </summary>
        public decimal ToValue { get { return toValue; } set { toValue = value; } }
        public decimal FromValue { get { return fromValue; } set { fromValue = value; } }
        public string User { get { return user; } set { user = value; } }
        public string Year { get { return year; } set { year = value; } }
        /// <summary>
        /// Setting Months raises "Months". A null assignment is replaced with a new MstType when a
        /// listener exists, through the same re-entrant path as CurrencyNew, which raises the event
        /// twice.
        /// </summary>
        public MstType Months { get { return months; } set { months = value;FireProperyChanged("Months"); } }       
        #endregion

        /// <summary>
        /// String fields start as string.Empty, so a fresh row renders blank text rather than null.
        /// A caller can still assign null through any setter, because no setter guards against it.
        /// </summary>
        private string asAtDate = string.Empty;        
        private string date = string.Empty;
        /// <summary>
        /// DateTime.Now is evaluated separately for each field and each instance, so fromDate and
        /// toDate can differ by the few ticks between the two initializers.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string location = string.Empty;
        private string remarks = string.Empty;
        private string product = string.Empty;
        private string storageBin = string.Empty;
        /// <summary>
        /// Decimal fields written as "= 0" hold the same value as those left without an
        /// initializer. The explicit zero changes nothing at run time.
        /// </summary>
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private string executive = string.Empty;
        private string lineInfo = string.Empty;
        private string branchZone = string.Empty;
        private string priceList = string.Empty;
        private string voucherType = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string color = string.Empty;
        private string size = string.Empty;
        private string baseUnit = string.Empty;
        private string unit = string.Empty;
        private decimal cF = 0;
        private decimal qtyInBase = 0;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string currency = string.Empty;
        private string exchangeRateType = string.Empty;
        private decimal exchangeRate = 0;
        private string fromLocation = string.Empty;
        private string toLocation = string.Empty;
        private string toBranch = string.Empty;
        private string toStorageBin = string.Empty;
        private decimal raisedQty = 0;
        private decimal pendingQty = 0;
        private string dueDate = string.Empty;
        private string toBranchZone = string.Empty;
        private string contraAccount = string.Empty;
        private string taxClass = string.Empty;
        private string lRNo = string.Empty;
        private string lRDate = string.Empty;
        private decimal grossInCC = 0;
        private string narration1 = string.Empty;
        private string costCentre = string.Empty;
        private string brand = string.Empty;
        private string category = string.Empty;
        private string subCategory = string.Empty;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        private decimal vAT=0;
        private decimal vATRate = 0;
        private decimal net = 0;
        private decimal vATInCC = 0;
        private decimal netInCC = 0;
        private string productGroup = string.Empty;
        private string vS = string.Empty;
        private string vN = string.Empty;
        /// <summary>
        /// menuItemId is an int defaulting to 0, so an unset MenuItemId cannot be told apart from
        /// an explicit zero.
        /// </summary>
        private int menuItemId = 0;
        private string productCode = string.Empty;
        private string productDescription = string.Empty;
        private string time = string.Empty;      
        private string againstVNo = string.Empty;
        private string againstVDate = string.Empty;
        private string expiryDate = string.Empty;
        private decimal mRP = 0;
        private decimal pRate = 0;
        private decimal salesRate = 0;
        private decimal inputQty = 0;
        private decimal outputQty = 0;
        private string barcode = string.Empty;
        private string transactionStatus = string.Empty;
        private string type = string.Empty;
        private string subType = string.Empty;
        private string style = string.Empty;
        private string variant = string.Empty;
        private decimal marginRate = 0;
        private decimal sDiscRate = 0;
        private string styleNo = string.Empty;
        private string userName = string.Empty;
        private string productAlias = string.Empty;
        private string effectiveFrom = string.Empty;
        private string effectiveTo = string.Empty;
        private decimal commisionPer = 0;
        private decimal commision = 0;
        private string branchZoneForOpeningStock = string.Empty;
        private string narration4 = string.Empty;
        private string narration5 = string.Empty;
        private string account = string.Empty;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal roundoff = 0;
        private decimal billValue = 0;
        private decimal cSTRate = 0;
        private decimal cST = 0;
        private string agent = string.Empty;
        private string transporter = string.Empty;
        private decimal sTRate = 0;
        private decimal sT = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal sHEdCessRate = 0;
        private decimal sHEdCess = 0;
        private string party = string.Empty;
        private string partyCode = string.Empty;
        private string partyDescription = string.Empty;
        private string partyGroup = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyMobile = string.Empty;
        private string partyEmail = string.Empty;
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        private string acceptedBin = string.Empty;
        private string rejectedBin = string.Empty;
        private decimal acceptedQty = 0;
        private decimal rejectedQty = 0;
        private string freeUnit = string.Empty;
        private string freeCF = string.Empty;
        private decimal freeQty = 0;
        private decimal addlDiscRate = 0;
        private decimal addlDisc = 0;
        private string reason = string.Empty;
        private string fromBranch = string.Empty;
        private string fromBranchZone = string.Empty;
        private string pendingVNo = string.Empty;
        private string serialNo = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private decimal discInCC = 0;
        private decimal cstInCC = 0;
        private decimal edCessInCC = 0;
        private decimal shEdCessInCC = 0;
        private decimal stInCC = 0;
        private decimal inclRate = 0;
        private decimal inclGross = 0;
        private decimal inclDisc = 0;
        private int inclusive = 0;
        private string accountGroup = string.Empty;
        private decimal bEDRate = 0;
        private decimal bED = 0;
        private string preExecutive = string.Empty;
        private decimal transQty = 0;
        private string againestVoucherNo = string.Empty;
        private string againestVoucherDate = string.Empty;
        /// <summary>
        /// Backing fields for RatioWithVat and RatioWithOutVat, kept apart from ratioWithVAT and
        /// ratioWithOutVAT further down.
        /// </summary>
        private decimal ratioWithVat;
        private decimal ratioWithOutVat;
        private decimal a0 = 0;
        private decimal a5 = 0;
        private decimal a10 = 0;
        private decimal a15 = 0;
        private decimal a20 = 0;
        private decimal a25 = 0;
        private decimal a30 = 0;
        private decimal a35 = 0;
        private decimal a40 = 0;
        private decimal a45 = 0;
        private decimal a50 = 0;
        private decimal a55 = 0;
        private decimal a60 = 0;
        private decimal a65 = 0;
        private decimal a70 = 0;
        private decimal a75 = 0;
        private decimal a80 = 0;
        private decimal a85 = 0;
        private decimal a90 = 0;
        private decimal a95 = 0;
        private decimal a100 = 0;
        /// <summary>
        /// Each instance gets its own CommonMstData, so rows never share this object unless a
        /// caller assigns the same reference to several rows.
        /// </summary>
        private CommonMstData currencyNew = new CommonMstData();
        /// <summary>
        /// Fields from here to netSaleRate have no initializer and default to decimal zero.
        /// </summary>
        private decimal  newExchangeRate;
        private decimal ratioWithVAT;
        private decimal ratioWithOutVAT;
        private decimal assVal;
        private decimal assValInCC;
        private decimal billValueInCC;
        private decimal bedInCC;
        private decimal roundoffInCC;
        private decimal chargesInCC;
        private decimal deductionsInCC;
        private decimal netSaleRate;
        private string month = string.Empty;
        private string division = string.Empty;
        private decimal mRPAmt = 0;
        private decimal diff = 0;
        private decimal diffAmt = 0;
        private string damagedBin = string.Empty;
        private decimal total = 0;
        private string transitBin = string.Empty;
        private string sHEdCessAccount = string.Empty;
        private decimal customsDutyRate = 0;
        private decimal customsDuty = 0;
        private string partyTin = string.Empty;
        private string partyAddress3 = string.Empty;
        private string partyPan = string.Empty;
        private string customer = string.Empty;
        private string mobileNo = string.Empty;
        private decimal billDisc = 0;
        private string againstInvNo = string.Empty;
        private string companyCode = string.Empty;
        private int monthNo = 0;
        private decimal billDiscAfterNet = 0;
        private decimal billDiscAfterNetInCC = 0;
        private decimal finalNet = 0;
        private decimal finalNetInCC = 0;
        private decimal cash = 0;
        private decimal card = 0;
        private decimal unitWeight = 0;
        private string psUser = string.Empty;
        private string productHSN = string.Empty;
        /// <summary>
        /// Each instance also gets its own MstType, so CurrencyNew and Months both start non-null.
        /// </summary>
        private MstType months = new MstType();
        private string year = string.Empty;
        private string user = string.Empty;
        private decimal fromValue;
        private decimal toValue;
        private decimal commission;


        /// <summary>
        /// Null while nothing has subscribed. FireProperyChanged checks for that before raising and
        /// before doing its null replacement.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing itself. All defaults come from the field initializers, which C# runs before
        /// this body, so a new instance already has its empty strings, zeros, current dates and
        /// fresh CommonMstData and MstType.
        /// </summary>
        public AccountingListingReportData()
        {
            
        }


        /// <summary>
        /// Central notifier for the properties that report changes. It is called from setters after
        /// the field is stored and passes this object as the sender.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscriber the method does nothing at all. In particular, a null CurrencyNew
            // or Months stays null on an unbound instance, and readers must allow for that.
            if (PropertyChanged != null)
            {
                // Skips raising for a null or empty name. Every caller in this class passes a
                // non-empty literal, so the event is raised on each call that reaches here.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers run synchronously on the calling thread before the setter returns,
                    // so slow handlers slow down every notifying assignment.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }

                // Runs after the event. Setting CurrencyNew to null with a listener attached works
                // like this: the first event reports null, the setter is re-entered with a new
                // CommonMstData, and a second event reports the new object. The repeat stops
                // because the value is then non-null. Months follows the same path with MstType,
                // and no other property name is affected.
                if (propertyName == "CurrencyNew") { if (CurrencyNew == null) { CurrencyNew = new CommonMstData(); } }
                else if (propertyName == "Months") { if (Months == null) { Months = new MstType(); } }
            }
        }

    }
      
       
       





}
