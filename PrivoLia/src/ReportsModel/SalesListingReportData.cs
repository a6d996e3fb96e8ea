/*
 * Holds one row of sales listing report data as a flat set of properties. Each property is backed
 * by a private field that starts as an empty string, zero, the creation time or a fresh
 * PartyMstData, so a new instance hands out no null for these members until a caller assigns one.
 * Callers fill a row by plain property assignment, and the empty constructor adds nothing, so
 * every default comes from the field initializers. Many setters route through FirePropertyChanged
 * to raise INotifyPropertyChanged, while the rest only store the value, so listeners learn of
 * changes only for the notifying ones. Three read-only properties reformat stored dates as text on
 * every read, and FirePropertyChanged also puts back a PartyMstData in HBranch when HBranch is set
 * to null while a listener is attached.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// Implements INotifyPropertyChanged through its own PropertyChanged event. Each notifying
    /// setter assigns its field first and raises afterwards, so a handler that reads the property
    /// back sees the new value. No setter compares the old value with the new one, so assigning an
    /// unchanged value still raises an event. No setter checks, clamps or trims its input: negative
    /// amounts, zero rates and null strings are all stored as given.
    /// </summary>
    public class SalesListingReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Date and Month are stored as strings exactly as assigned. Nothing in this class parses
        /// them or links them to FromDate, ToDate or MonthNo, so they can disagree with those
        /// members unless the caller keeps them in step.
        /// </summary>
        public string Date { get => date; set => date = value; }
        public string Month { get => month; set => month = value; }
        /// <summary>
        /// FromDate and ToDate notify on change and are the sources for FromDateAsyyyyMMdd and
        /// ToDateAsyyyyMMdd. No check keeps FromDate at or before ToDate. A listener is told only
        /// "FromDate" or "ToDate", never the name of the formatted property, so anything bound to
        /// the text must re-read it on that event.
        /// </summary>
        public DateTime FromDate { get => fromDate; set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get => toDate; set { toDate = value; FirePropertyChanged("ToDate"); } }
        /// <summary>
        /// VS and VN raise change events under their own names. Every notifying setter passes its
        /// property name as a string literal, so renaming a property without editing the literal in
        /// its setter makes listeners hear the old name and miss the change.
        /// </summary>
        public string VS { get => vS; set { vS = value; FirePropertyChanged("VS"); } }
        public string VN { get => vN; set { vN = value; FirePropertyChanged("VN"); } }
        /// <summary>
        /// VoucherNo through Remarks store the patient, contact and address details without
        /// notifying. A view that has already read one of these values is not told when it is later
        /// reassigned.
        /// </summary>
        public string VoucherNo { get => voucherNo; set => voucherNo = value; }
        public string PatientName { get => patientName; set => patientName = value; }
        /// <summary>
        /// DOB starts at the moment the row was created rather than at an empty value, so an unset
        /// birth date cannot be told apart from one that was assigned. Age is a separate string and
        /// is never derived from DOB here.
        /// </summary>
        public DateTime DOB { get => dOB; set => dOB = value; }
        public string Gender { get => gender; set => gender = value; }
        public string Age { get => age; set => age = value; }
        public string ContactNo { get => contactNo; set => contactNo = value; }
        /// <summary>
        /// Height and Weight are decimals that start at zero, so reading back zero cannot
        /// distinguish an unset value from an explicit zero.
        /// </summary>
        public decimal Height { get => height; set => height = value; }
        public decimal Weight { get => weight; set => weight = value; }
        public string Sonof { get => sonof; set => sonof = value; }
        public string Bloodgroup { get => bloodgroup; set => bloodgroup = value; }
        public string Nationality { get => nationality; set => nationality = value; }
        public string Relation { get => relation; set => relation = value; }
        public string Casefile { get => casefile; set => casefile = value; }
        public string Address1 { get => address1; set => address1 = value; }
        public string Address2 { get => address2; set => address2 = value; }
        public string Address3 { get => address3; set => address3 = value; }
        public string City { get => city; set => city = value; }
        public string State { get => state; set => state = value; }
        public string Country { get => country; set => country = value; }
        public string Pincode { get => pincode; set => pincode = value; }
        public string Mobileno { get => mobileno; set => mobileno = value; }
        public string Email { get => email; set => email = value; }
        public string Occupation { get => occupation; set => occupation = value; }
        public string Maritalstatus { get => maritalstatus; set => maritalstatus = value; }
        /// <summary>
        /// RegId, IDNO and IdProof are plain strings with no format or length check.
        /// </summary>
        public string RegId { get => regId; set => regId = value; }
        public string IDNO { get => iDNO; set => iDNO = value; }
        public string IdProof { get => idProof; set => idProof = value; }
        public string Branch { get => branch; set => branch = value; }
        public string Account { get => account; set => account = value; }
        public string Executive { get => executive; set => executive = value; }
        public string Remarks { get => remarks; set => remarks = value; }
        public string Product { get => product; set => product = value; }
        public string StorageBin { get => storageBin; set => storageBin = value; }
        public string ReserveBin { get => reserveBin; set => reserveBin = value; }
        /// <summary>
        /// Qty and the three AU members notify. AUFinalValue is an int while AUValue and
        /// AUCalcValue are decimals, so moving a value from either of those into AUFinalValue needs
        /// an explicit conversion by the caller, which decides how any fraction is dropped.
        /// </summary>
        public decimal Qty { get => qty; set { qty = value; FirePropertyChanged("Qty"); } }
        public decimal AUValue { get => aUV; set { aUV = value; FirePropertyChanged("AUValue"); } }
        public decimal AUCalcValue { get => aUCV; set { aUCV = value; FirePropertyChanged("AUCalcValue"); } }
        public int AUFinalValue { get => aUFV; set { aUFV = value; FirePropertyChanged("AUFinalValue"); } }
        /// <summary>
        /// The rate members (Rate, DiscRate, VATRate) store without notifying, while the amounts
        /// Gross, Disc, VAT and Net notify. Nothing here computes one member from another. For
        /// example, setting Rate to 10 and Qty to 3 leaves Gross at 0 until a caller assigns 30 to
        /// it.
        /// </summary>
        public decimal Rate { get => rate; set => rate = value; }
        public decimal Gross { get => gross; set { gross = value; FirePropertyChanged("Gross"); } }
        public decimal DiscRate { get => discRate; set => discRate = value; }
        public decimal Disc { get => disc; set { disc = value; FirePropertyChanged("Disc"); } }
        public decimal VATRate { get => vATRate; set => vATRate = value; }
        public decimal VAT { get => vAT; set { vAT = value; FirePropertyChanged("VAT"); } }
        public decimal Net { get => net; set { net = value; FirePropertyChanged("Net"); } }
        /// <summary>
        /// Charges, Deductions, Roundoff and BillValue are independent stored amounts. The class
        /// never adds them up into BillValue, so keeping the total consistent is left to whoever
        /// fills the row.
        /// </summary>
        public decimal Charges { get => charges; set { charges = value; FirePropertyChanged("Charges"); } }
        public decimal Deductions { get => deductions; set { deductions = value; FirePropertyChanged("Deductions"); } }
        public decimal Roundoff { get => roundoff; set { roundoff = value; FirePropertyChanged("Roundoff"); } }
        public decimal BillValue { get => billValue; set { billValue = value; FirePropertyChanged("BillValue"); } }
        /// <summary>
        /// LineInfo through RefBillDate hold descriptive text. DueDate and RefBillDate are strings,
        /// unlike FromDate and ToDate, so neither the date formatting nor any validation applies to
        /// them.
        /// </summary>
        public string LineInfo { get => lineInfo; set => lineInfo = value; }
        public string BranchZone { get => branchZone; set => branchZone = value; }
        public string DueDate { get => dueDate; set => dueDate = value; }
        public string TaxClass { get => taxClass; set => taxClass = value; }
        public string PriceList { get => priceList; set => priceList = value; }
        public string VoucherType { get => voucherType; set => voucherType = value; }
        public string RefBillNo { get => refBillNo; set => refBillNo = value; }
        public string RefBillDate { get => refBillDate; set => refBillDate = value; }
        public string Color { get => color; set => color = value; }
        public string Size { get => size; set => size = value; }
        public string Unit { get => unit; set => unit = value; }
        /// <summary>
        /// CF and QtyInBase are stored separately, and only QtyInBase notifies. Changing Qty or CF
        /// does not recompute QtyInBase. For example, after Qty is set to 2 and CF to 12, QtyInBase
        /// keeps whatever was last assigned to it rather than becoming 24.
        /// </summary>
        public decimal CF { get => cF; set => cF = value; }
        public decimal QtyInBase { get => qtyInBase; set { qtyInBase = value; FirePropertyChanged("QtyInBase"); } }
        public decimal MRP { get => mRP; set => mRP = value; }
        public decimal CSTRate { get => cSTRate; set => cSTRate = value; }
        /// <summary>
        /// CST and the tax amounts ST, EdCess and SHEdCess below notify, while their rate members
        /// do not. Each amount is stored as assigned, never worked out from its rate.
        /// </summary>
        public decimal CST { get => cST; set { cST = value; FirePropertyChanged("CST"); } }
        public string Broker { get => broker; set => broker = value; }
        public string Waybill { get => waybill; set => waybill = value; }
        public string Vehicle { get => vehicle; set => vehicle = value; }
        public string Driver { get => driver; set => driver = value; }
        public string Agent { get => agent; set => agent = value; }
        public string Transporter { get => transporter; set => transporter = value; }
        public decimal STRate { get => sTRate; set => sTRate = value; }
        public decimal ST { get => sT; set { sT = value; FirePropertyChanged("ST"); } }
        public decimal EdCessRate { get => edCessRate; set => edCessRate = value; }
        public decimal EdCess { get => edCess; set { edCess = value; FirePropertyChanged("EdCess"); } }
        public decimal SHEdCessRate { get => sHEdCessRate; set => sHEdCessRate = value; }
        public decimal SHEdCess { get => sHEdCess; set { sHEdCess = value; FirePropertyChanged("SHEdCess"); } }
        /// <summary>
        /// Currency and ExchangeRateType are free text. ExchangeRate notifies and starts at zero,
        /// so any caller that multiplies by it before assigning it gets zero.
        /// </summary>
        public string Currency { get => currency; set => currency = value; }
        public string ExchangeRateType { get => exchangeRateType; set => exchangeRateType = value; }
        public decimal ExchangeRate { get => exchangeRate; set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public string Location { get => location; set => location = value; }
        public string Division { get => division; set => division = value; }
        public string ContraAccount { get => contraAccount; set => contraAccount = value; }
        public string Party { get => party; set => party = value; }
        /// <summary>
        /// RaisedQty and PendingQty notify independently. PendingQty is not derived from RaisedQty
        /// or Qty in this class.
        /// </summary>
        public decimal RaisedQty { get => raisedQty; set { raisedQty = value; FirePropertyChanged("RaisedQty"); } }
        public decimal PendingQty { get => pendingQty; set { pendingQty = value; FirePropertyChanged("PendingQty"); } }
        public string LRDate { get => lRDate; set => lRDate = value; }
        public string LRNo { get => lRNo; set => lRNo = value; }
        public string FreeUnit { get => freeUnit; set => freeUnit = value; }
        /// <summary>
        /// FreeCF is a string whereas CF is a decimal, so combining the two needs parsing by the
        /// caller. FreeQty, by contrast, is a notifying decimal.
        /// </summary>
        public string FreeCF { get => freeCF; set => freeCF = value; }
        public decimal FreeQty { get => freeQty; set { freeQty = value; FirePropertyChanged("FreeQty"); } }
        public decimal MRPAmt { get => mRPAmt; set { mRPAmt = value; FirePropertyChanged("MRPAmt"); } }
        /// <summary>
        /// ProductCode through ProductCategory are plain strings that do not notify. They are
        /// separate from the Brand, Category and SubCategory members further down, and nothing
        /// copies values between the two sets.
        /// </summary>
        public string ProductCode { get => productCode; set => productCode = value; }
        public string ProductDescription { get => productDescription; set => productDescription = value; }
        public string ProductGroup { get => productGroup; set => productGroup = value; }
        public string ProductBrand { get => productBrand; set => productBrand = value; }
        public string ProductCategory { get => productCategory; set => productCategory = value; }
        /// <summary>
        /// Diff, DiffAmt and Total notify, and each holds only what was last assigned to it.
        /// </summary>
        public decimal Diff { get => diff; set { diff = value; FirePropertyChanged("Diff"); } }
        public decimal DiffAmt { get => diffAmt; set { diffAmt = value; FirePropertyChanged("DiffAmt"); } }
        public string DamagedBin { get => damagedBin; set => damagedBin = value; }
        public decimal Total { get => total; set { total = value; FirePropertyChanged("Total"); } }
        public string Reason { get => reason; set => reason = value; }
        public string AcceptedBin { get => acceptedBin; set => acceptedBin = value; }
        public string RejectedBin { get => rejectedBin; set => rejectedBin = value; }
        /// <summary>
        /// AcceptedQty and RejectedQty notify. No rule here ties their sum to Qty.
        /// </summary>
        public decimal AcceptedQty { get => acceptedQty; set { acceptedQty = value; FirePropertyChanged("AcceptedQty"); } }
        public decimal RejectedQty { get => rejectedQty; set { rejectedQty = value; FirePropertyChanged("RejectedQty"); } }
        public string TransitBin { get => transitBin; set => transitBin = value; }
        public int MenuItemId { get => menuItemId; set => menuItemId = value; }
        /// <summary>
        /// The InCC amounts sit beside the base amounts but have their own fields. Setting Gross
        /// does not update GrossInCC, and no ExchangeRate conversion happens in this class, so each
        /// pair must be filled separately.
        /// </summary>
        public decimal GrossInCC { get => grossInCC; set { grossInCC = value; FirePropertyChanged("GrossInCC"); } }
        public decimal DiscInCC { get => discInCC; set { discInCC = value; FirePropertyChanged("DiscInCC"); } }
        public decimal VATInCC { get => vATInCC; set { vATInCC = value; FirePropertyChanged("VATInCC"); } }
        public decimal NetInCC { get => netInCC; set { netInCC = value; FirePropertyChanged("NetInCC"); } }
        public decimal CSTInCC { get => cstInCC; set { cstInCC = value; FirePropertyChanged("CSTInCC"); } }
        public decimal EdCessInCC { get => edCessInCC; set { edCessInCC = value; FirePropertyChanged("EdCessInCC"); } }
        public decimal SHEdCessInCC { get => shEdCessInCC; set { shEdCessInCC = value; FirePropertyChanged("SHEdCessInCC"); } }
        public decimal STInCC { get => stInCC; set { stInCC = value; FirePropertyChanged("STInCC"); } }
        public string Narration1 { get => narration1; set => narration1 = value; }
        public string CostCentre { get => costCentre; set => costCentre = value; }
        /// <summary>
        /// BEDRate, SHEdCessAccount, CustomsDutyRate, CustomsDuty, InclRate and InclDisc do not
        /// notify, while InclGross and Inclusive between them do.
        /// </summary>
        public decimal BEDRate { get => bEDRate; set => bEDRate = value; }
        public string SHEdCessAccount { get => sHEdCessAccount; set => sHEdCessAccount = value; }
        public decimal CustomsDutyRate { get => customsDutyRate; set => customsDutyRate = value; }
        public decimal CustomsDuty { get => customsDuty; set => customsDuty = value; }
        public decimal InclRate { get => inclRate; set => inclRate = value; }
        public decimal InclGross { get => inclGross; set { inclGross = value; FirePropertyChanged("InclGross"); } }
        public decimal InclDisc { get => inclDisc; set => inclDisc = value; }
        /// <summary>
        /// Inclusive is an int rather than a bool, so any integer is accepted. It starts at zero.
        /// </summary>
        public int Inclusive { get => inclusive; set { inclusive = value; FirePropertyChanged("Inclusive"); } }
        public string ConsignmentNo { get => consignmentNo; set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); } }
        public string PartNo2 { get => partNo2; set { partNo2 = value; FirePropertyChanged("PartNo2"); } }
        public string ProductSubCategory { get => productSubCategory; set => productSubCategory = value; }
        public string Brand { get => brand; set => brand = value; }
        public string Category { get => category; set => category = value; }
        public string SubCategory { get => subCategory; set => subCategory = value; }
        /// <summary>
        /// Formula1 to Formula5 store and announce strings. Nothing in this class evaluates or
        /// checks their content.
        /// </summary>
        public string Formula1 { get => formula1; set { formula1 = value; FirePropertyChanged("Formula1"); } }
        public string Formula2 { get => formula2; set { formula2 = value; FirePropertyChanged("Formula2"); } }
        public string Formula3 { get => formula3; set  { formula3 = value; FirePropertyChanged("Formula3"); } }
        public string Formula4 { get => formula4; set { formula4 = value; FirePropertyChanged("Formula4"); } }
        public string Formula5 { get => formula5; set { formula5 = value; FirePropertyChanged("Formula5"); } }
        /// <summary>
        /// The party members from PartyGroup to PartyPan notify, but PartyGST below them does not,
        /// so a listener sees edits to every party field here except the GST value.
        /// </summary>
        public string PartyGroup { get => partyGroup; set { partyGroup = value; FirePropertyChanged("PartyGroup"); } }
        public string PartyCode { get => partyCode; set { partyCode = value; FirePropertyChanged("PartyCode"); } }
        public string PartyDescription { get => partyDescription; set { partyDescription = value; FirePropertyChanged("PartyDescription"); } }
        public string PartyAddress1 { get => partyAddress1; set { partyAddress1 = value; FirePropertyChanged("PartyAddress1"); } }
        public string PartyAddress2 { get => partyAddress2; set { partyAddress2 = value; FirePropertyChanged("PartyAddress2"); } }
        public string PartyAddress3 { get => partyAddress3; set { partyAddress3 = value; FirePropertyChanged("PartyAddress3"); } }
        public string PartyMobile { get => partyMobile; set { partyMobile = value; FirePropertyChanged("PartyMobile"); } }
        public string PartyEmail { get => partyEmail; set { partyEmail = value; FirePropertyChanged("PartyEmail"); } }
        public string PartyTin { get => partyTin; set { partyTin = value; FirePropertyChanged("PartyTin"); } }
        public string PartyPan { get => partyPan; set { partyPan = value; FirePropertyChanged("PartyPan"); } }
        public string PartyGST { get => partyGST; set => partyGST = value; }
        public string PreExecutive { get => preExecutive; set => preExecutive = value; }
        public string Time { get => time; set => time = value; }
        /// <summary>
        /// Customer and MobileNo notify. Mobileno, spelt with a lower-case n, is a separate
        /// non-notifying property with its own field, so the two can hold different numbers. Email
        /// and CustEmail are likewise independent of each other.
        /// </summary>
        public string Customer { get => customer; set { customer = value; FirePropertyChanged("Customer"); } }
        public string MobileNo { get => mobileNo; set { mobileNo = value; FirePropertyChanged("MobileNo"); } }
        public decimal BillDisc { get => billDisc; set { billDisc = value; FirePropertyChanged("BillDisc"); } }
        public string AgainstInvNo { get => againstInvNo; set { againstInvNo = value; FirePropertyChanged("AgainstInvNo"); } }
        public string ExpiryDate { get => expiryDate; set => expiryDate = value; }
        public string CompanyCode { get => companyCode; set => companyCode = value; }
        /// <summary>
        /// MonthNo is an int with no range check: the default 0, or any other integer, is stored as
        /// given and announced.
        /// </summary>
        public int MonthNo { get => monthNo; set { monthNo = value; FirePropertyChanged("MonthNo"); } }
        public string TransactionStatus { get => transactionStatus; set { transactionStatus = value; FirePropertyChanged("TransactionStatus"); } }
        /// <summary>
        /// The additional discount members and the FinalNet pair notify. FinalNet is stored, not
        /// computed from Net and BillDiscAfterNet.
        /// </summary>
        public decimal AddlDiscRate { get => addlDiscRate; set { addlDiscRate = value; FirePropertyChanged("AddlDiscRate"); } }
        public decimal AddlDisc { get => addlDisc; set { addlDisc = value; FirePropertyChanged("AddlDisc"); } }
        public decimal BillDiscAfterNet { get => billDiscAfterNet; set { billDiscAfterNet = value; FirePropertyChanged("BillDiscAfterNet"); } }
        public decimal BillDiscAfterNetInCC { get => billDiscAfterNetInCC; set { billDiscAfterNetInCC = value; FirePropertyChanged("BillDiscAfterNetInCC"); } }
        public decimal FinalNet { get => finalNet; set { finalNet = value; FirePropertyChanged("FinalNet"); } }
        public decimal FinalNetInCC { get => finalNetInCC; set { finalNetInCC = value; FirePropertyChanged("FinalNetInCC"); } }
        public decimal MarginRate { get => marginRate; set { marginRate = value; FirePropertyChanged("MarginRate"); } }
        public decimal SDiscRate { get => sDiscRate; set { sDiscRate = value; FirePropertyChanged("SDiscRate"); } }
        /// <summary>
        /// Type, SubType, Style and Variant notify. The TType to TVariant members further down are
        /// separate, non-notifying copies, and the class keeps no link between them.
        /// </summary>
        public string Type { get => type; set { type = value; FirePropertyChanged("Type"); } }
        public string SubType { get => subType; set { subType = value; FirePropertyChanged("SubType"); } }
        public string Style { get => style; set { style = value; FirePropertyChanged("Style"); } }
        public string Variant { get => variant; set { variant = value; FirePropertyChanged("Variant"); } }
        public decimal AssVal { get => assVal; set { assVal = value; FirePropertyChanged("AssVal"); } }
        public decimal AssValInCC { get => assValInCC; set { assValInCC = value; FirePropertyChanged("AssValInCC"); } }
        /// <summary>
        /// Cash, Card and UPI notify and start at zero. UPI's backing field, upi, is declared near
        /// the end of the field list beside userName rather than next to cash and card.
        /// </summary>
        public decimal Cash { get => cash; set { cash = value; FirePropertyChanged("Cash"); } }
        public decimal Card { get => card; set { card = value; FirePropertyChanged("Card"); } }
        public decimal UPI { get => upi; set { upi = value; FirePropertyChanged("UPI"); } }
        public decimal UnitWeight { get => unitWeight; set { unitWeight = value; FirePropertyChanged("UnitWeight"); } }
        public string PSUser { get => psUser; set { psUser = value; FirePropertyChanged("PSUser"); } }
        /// <summary>
        /// HDate starts at the creation time and feeds HDateAsyyyyMMdd. HBranch is the only member
        /// typed as PartyMstData. Setting it to null is undone by FirePropertyChanged only when a
        /// listener is attached.
        /// </summary>
        public DateTime HDate { get => hDate; set { hDate = value; FirePropertyChanged("HDate"); } }
        public PartyMstData HBranch { get => hBranch; set { hBranch = value; FirePropertyChanged("HBranch"); } }
        public decimal ExchangeAmount { get => exchangeAmount; set { exchangeAmount = value; FirePropertyChanged("ExchangeAmount"); } }
        public decimal ExchangeQty { get => exchangeQty; set { exchangeQty = value; FirePropertyChanged("ExchangeQty"); } }
        /// <summary>
        /// Select is an int, not a bool, and notifies. PsaChecked further down is the bool flag.
        /// </summary>
        public int Select { get => select; set { select = value; FirePropertyChanged("Select"); } }
        public string Narration4 { get => narration4; set => narration4 = value; }
        public string Narration5 { get => narration5; set => narration5 = value; }
        public string ExchangeSalesAccount { get => exchangeSalesAccount; set => exchangeSalesAccount = value; }
        /// <summary>
        /// FromTime, ToTime, FromMin and ToMin are strings that begin as "16", "16", "00" and "00"
        /// rather than empty, so a fresh row already carries those values. They notify, but nothing
        /// combines them with FromDate or ToDate.
        /// </summary>
        public string FromTime { get => fromTime; set { fromTime = value; FirePropertyChanged("FromTime"); } }
        public string ToTime { get => toTime; set { toTime = value; FirePropertyChanged("ToTime"); } }
        public string FromMin { get => fromMin; set { fromMin = value; FirePropertyChanged("FromMin"); } }
        public string ToMin { get => toMin; set { toMin = value; FirePropertyChanged("ToMin"); } }
        /// <summary>
        /// CouponsAmount and the Chr amounts are plain stored decimals with no notification.
        /// </summary>
        public decimal CouponsAmount { get => couponsAmount; set => couponsAmount = value; }
        public decimal ChrVAT { get => chrVat; set => chrVat = value; }
        public decimal ChrST { get => chrST; set => chrST = value; }
        public decimal ChrCST { get => chrCST; set => chrCST = value; }
        public string ProductHSN { get => productHSN; set => productHSN = value; }
        public string Supplier { get => supplier; set => supplier = value; }
        public decimal PRate { get => pRate; set => pRate = value; }
        public decimal CreditAmount { get => creditAmount; set => creditAmount = value; }
        /// <summary>
        /// TBrand through TVariant are plain strings, independent of the Brand, Category and Type
        /// members of similar name.
        /// </summary>
        public string TBrand { get => tBrand; set => tBrand = value; }
        public string TCategory { get => tCategory; set => tCategory = value; }
        public string TSubCategory { get => tSubCategory; set => tSubCategory = value; }
        public string TType { get => tType; set => tType = value; }
        public string TSubType { get => tSubType; set => tSubType = value; }
        public string TStyle { get => tStyle; set => tStyle = value; }
        public string TVariant { get => tVariant; set => tVariant = value; }
        /// <summary>
        /// TransId is a long that starts at zero, so reading zero back does not show whether an id
        /// was ever assigned.
        /// </summary>
        public long TransId { get => transId; set => transId = value; }
        /// <summary>
        /// BarcodeSaleRate notifies, while SalesRate and PRate do not. None of them is derived from
        /// the others.
        /// </summary>
        public decimal BarcodeSaleRate { get => barcodeSaleRate; set { barcodeSaleRate = value; FirePropertyChanged("BarcodeSaleRate"); } }
        public string EditedUser { get => editedUser; set { editedUser = value; FirePropertyChanged("EditedUser"); } }
        public string PartyState { get => partyState; set { partyState = value; FirePropertyChanged("PartyState"); } }
        public decimal ChrEdCess { get => chrEdCess; set => chrEdCess = value; }
        /// <summary>
        /// BillsCount and BillsValue notify but are not counted or summed by this class. Each holds
        /// only what the caller assigned.
        /// </summary>
        public int BillsCount { get => billsCount; set { billsCount = value; FirePropertyChanged("BillsCount"); } }
        public decimal BillsValue { get => billsValue; set { billsValue = value; FirePropertyChanged("BillsValue"); } }
        public int SCB { get => sCB; set { sCB = value; FirePropertyChanged("SCB"); } }
        public string TransactionName { get => transactionName; set { transactionName = value; FirePropertyChanged("TransactionName"); } }
        public string PendingVoucherNo { get => pendingVoucherNo; set { pendingVoucherNo = value; FirePropertyChanged("PendingVoucherNo"); } }
        public string StyleNo { get => styleNo; set { styleNo = value; FirePropertyChanged("StyleNo"); } }
        /// <summary>
        /// Barcode through Commision are plain stored members. TotalQty is not worked out from
        /// SalesQty and SalesReturnsQty: setting those to 5 and 2 leaves TotalQty at 0 until it is
        /// assigned directly.
        /// </summary>
        public string Barcode { get => barcode; set => barcode = value; }
        public decimal SalesRate { get => salesRate; set => salesRate = value; }
        public decimal CommisionPer { get => commisionPer; set => commisionPer = value; }
        public decimal CommisionValue { get => commisionValue; set => commisionValue = value; }
        public decimal SalesQty { get => salesQty; set => salesQty = value; }
        public decimal SalesReturnsQty { get => salesReturnsQty; set => salesReturnsQty = value; }
        public decimal TotalQty { get => totalQty; set => totalQty = value; }
        public decimal TotalSales { get => totalSales; set => totalSales = value; }
        public decimal Commision { get => commision; set => commision = value; }
        public string DeliveryDate { get => deliveryDate; set => deliveryDate = value; }
        public string CashAccount { get => cashAccount; set => cashAccount = value; }
        public string CardAccount { get => cardAccount; set => cardAccount = value; }
        public decimal Refund { get => refund; set => refund = value; }
        /// <summary>
        /// ConversionQty, ConversionRate and GrossMinusDisc notify. GrossMinusDisc is not
        /// recomputed when Gross or Disc changes.
        /// </summary>
        public decimal ConversionQty { get => conversionQty; set { conversionQty = value; FirePropertyChanged("ConversionQty"); } }
        public decimal ConversionRate { get => conversionRate; set { conversionRate = value; FirePropertyChanged("ConversionRate"); } }
        public decimal GrossMinusDisc { get => grossMinusDisc; set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); } }
        /// <summary>
        /// PkgCF is a notifying decimal and PkgUnit a notifying string. Neither updates CF or Unit.
        /// </summary>
        public decimal PkgCF { get => pkgCf; set { pkgCf = value; FirePropertyChanged("PkgCF"); } }
        public string PkgUnit { get => pkgunit; set { pkgunit = value; FirePropertyChanged("PkgUnit"); } }
        public string AgainstVno { get => againstVno; set => againstVno = value; }
        /// <summary>
        /// PatientGroup notifies, while the nearby AgainstVno and InPatientNo do not.
        /// </summary>
        public string PatientGroup { get => patientGroup; set { patientGroup = value; FirePropertyChanged("PatientGroup"); } }
        public string InPatientNo { get => inPatientNo; set => inPatientNo = value; }
        /// <summary>
        /// BankAccount1 to BankAccount6 are decimal amounts, unlike CashAccount, CardAccount and
        /// UPIAccount, which are strings.
        /// </summary>
        public decimal BankAccount1 { get => bankAccount1; set => bankAccount1 = value; }
        public decimal BankAccount2 { get => bankAccount2; set => bankAccount2 = value; }
        public decimal BankAccount3 { get => bankAccount3; set => bankAccount3 = value; }
        public decimal BankAccount4 { get => bankAccount4; set => bankAccount4 = value; }
        public decimal BankAccount5 { get => bankAccount5; set => bankAccount5 = value; }
        public decimal BankAccount6 { get => bankAccount6; set => bankAccount6 = value; }
        /// <summary>
        /// RoundoffType is free text, independent of the Roundoff amount.
        /// </summary>
        public string RoundoffType { get => roundoffType; set => roundoffType = value; }
        public decimal Adjusted { get => adjusted; set => adjusted = value; }
        /// <summary>
        /// BillDiscRate notifies, while RedimValue and TotalBillDisc below it do not. TotalBillDisc
        /// is not summed from BillDisc and BillDiscAfterNet.
        /// </summary>
        public decimal BillDiscRate { get => billDiscRate; set { billDiscRate = value; FirePropertyChanged("BillDiscRate"); } }
        public decimal RedimValue { get => redimValue; set => redimValue = value; }
        public decimal TotalBillDisc { get => totalBillDisc; set => totalBillDisc = value; }
        public string Doctor { get => doctor; set => doctor = value; }
        public string RefDoctor { get => refDoctor; set => refDoctor = value; }
        public string CustEmail { get => custEmail; set => custEmail = value; }
        public string AgainstDate { get => againstDate; set => againstDate = value; }
        public string AgainstMenu { get => againstMenu; set => againstMenu = value; }
        public string AgainstUsername { get => againstUsername; set => againstUsername = value; }
        public string UPIAccount { get => upiAccount; set => upiAccount = value; }
        /// <summary>
        /// CopyVoucherId is a long that starts at zero. Payment is a plain decimal.
        /// </summary>
        public long CopyVoucherId { get => copyVoucherId; set => copyVoucherId = value; }
        public decimal Payment { get => payment; set => payment = value; }
        /// <summary>
        /// PsaChecked is the only bool member. It notifies and starts false.
        /// </summary>
        public bool PsaChecked { get => psaChecked; set { psaChecked = value; FirePropertyChanged("PsaChecked"); } }
        /// <summary>
        /// UserName is independent of PSUser and EditedUser, and all three hold only what was
        /// assigned to them.
        /// </summary>
        public string UserName { get => userName; set => userName = value; }

        /// <summary>
        /// These initializers run for every new instance before the constructor body. Since the
        /// constructor is empty, they are the effective defaults, and strings start empty rather
        /// than null.
        /// </summary>
        string date = string.Empty;
        string month = string.Empty;
        /// <summary>
        /// Each DateTime.Now here is evaluated on its own, so FromDate, ToDate, DOB and HDate on an
        /// untouched row may differ by a few ticks. An equality test between them is therefore not
        /// guaranteed to hold.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        string vS = string.Empty;
        string vN = string.Empty;
        string voucherNo = string.Empty;
        string patientName = string.Empty;
        DateTime dOB = DateTime.Now;
        string gender = string.Empty;
        string age = string.Empty;
        string contactNo = string.Empty;
        decimal height = 0M;
        decimal weight = 0M;
        string sonof = string.Empty;
        string bloodgroup = string.Empty;
        string nationality = string.Empty;
        string relation = string.Empty;
        string casefile = string.Empty;
        string address1 = string.Empty;
        string address2 = string.Empty;
        string address3 = string.Empty;
        string city = string.Empty;
        string state = string.Empty;
        string country = string.Empty;
        string pincode = string.Empty;
        string mobileno = string.Empty;
        string email = string.Empty;
        string occupation = string.Empty;
        string maritalstatus = string.Empty;
        string regId = string.Empty;
        string iDNO = string.Empty;
        string idProof = string.Empty;
        string branch = string.Empty;
        string account = string.Empty;
        string executive = string.Empty;
        string remarks = string.Empty;
        string product = string.Empty;
        string storageBin = string.Empty;
        string reserveBin = string.Empty;
        /// <summary>
        /// Every decimal and integer field starts at zero, so arithmetic on an unfilled row yields
        /// zero, not an error, except where a caller divides by one of these values.
        /// </summary>
        decimal qty = 0M;
        decimal aUV = 0M;
        decimal aUCV = 0M;
        int aUFV = 0;
        decimal rate = 0M;
        decimal gross = 0M;
        decimal discRate = 0M;
        decimal disc = 0M;
        decimal vATRate = 0M;
        decimal vAT = 0M;
        decimal net = 0M;
        decimal charges = 0M;
        decimal deductions = 0M;
        decimal roundoff = 0M;
        decimal billValue = 0M;
        string lineInfo = string.Empty;
        string branchZone = string.Empty;
        string dueDate = string.Empty;
        string taxClass = string.Empty;
        string priceList = string.Empty;
        string voucherType = string.Empty;
        string refBillNo = string.Empty;
        string refBillDate = string.Empty;
        string color = string.Empty;
        string size = string.Empty;
        string unit = string.Empty;
        decimal cF = 0M;
        decimal qtyInBase = 0M;
        decimal mRP = 0M;
        decimal cSTRate = 0M;
        decimal cST = 0M;
        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
        string agent = string.Empty;
        string transporter = string.Empty;
        decimal sTRate = 0M;
        decimal sT = 0M;
        decimal edCessRate = 0M;
        decimal edCess = 0M;
        decimal sHEdCessRate = 0M;
        decimal sHEdCess = 0M;
        string currency = string.Empty;
        string exchangeRateType = string.Empty;
        decimal exchangeRate = 0M;
        string location = string.Empty;
        string division = string.Empty;
        string contraAccount = string.Empty;
        string party = string.Empty;
        decimal raisedQty = 0M;
        decimal pendingQty = 0M;
        string lRDate = string.Empty;
        string lRNo = string.Empty;
        string freeUnit = string.Empty;
        string freeCF = string.Empty;
        decimal freeQty = 0M;
        decimal mRPAmt = 0M;
        string productCode = string.Empty;
        string productDescription = string.Empty;
        string productGroup = string.Empty;
        string productBrand = string.Empty;
        string productCategory = string.Empty;
        decimal diff = 0M;
        decimal diffAmt = 0M;
        string damagedBin = string.Empty;
        decimal total = 0M;
        string reason = string.Empty;
        string acceptedBin = string.Empty;
        string rejectedBin = string.Empty;
        decimal acceptedQty = 0M;
        decimal rejectedQty = 0M;
        string transitBin = string.Empty;
        int menuItemId = 0;
        decimal grossInCC = 0M;
        decimal discInCC = 0M;
        decimal vATInCC = 0M;
        decimal netInCC = 0M;
        decimal cstInCC = 0M;
        decimal edCessInCC = 0M;
        decimal shEdCessInCC = 0M;
        decimal stInCC = 0M;
        string narration1 = string.Empty;
        string costCentre = string.Empty;
        decimal bEDRate = 0M;
        string sHEdCessAccount = string.Empty;
        decimal customsDutyRate = 0M;
        decimal customsDuty = 0M;
        decimal inclRate = 0M;
        decimal inclGross = 0M;
        decimal inclDisc = 0M;
        int inclusive = 0;
        string consignmentNo = string.Empty;
        string partNo2 = string.Empty;
        string productSubCategory = string.Empty;
        string brand = string.Empty;
        string category = string.Empty;
        string subCategory = string.Empty;
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;
        string partyGroup = string.Empty;
        string partyCode = string.Empty;
        string partyDescription = string.Empty;
        string partyAddress1 = string.Empty;

        #region partyDetails
        string partyAddress2 = string.Empty;
        string partyAddress3 = string.Empty;
        string partyMobile = string.Empty;
        string partyEmail = string.Empty;
        string partyTin = string.Empty;
        string partyPan = string.Empty;
        string partyGST = string.Empty;
        string preExecutive = string.Empty;
        string time = string.Empty;
        string customer = string.Empty;
        string mobileNo = string.Empty;
        decimal billDisc = 0M;
        string againstInvNo = string.Empty;
        string expiryDate = string.Empty;
        string companyCode = string.Empty;
        int monthNo = 0;
        string transactionStatus = string.Empty;
        decimal addlDiscRate = 0M;
        decimal addlDisc = 0M;
        decimal billDiscAfterNet = 0M;
        decimal billDiscAfterNetInCC = 0M;
        decimal finalNet = 0M;
        decimal finalNetInCC = 0M;
        decimal marginRate = 0M;
        decimal sDiscRate = 0M;
        string type = string.Empty;
        string subType = string.Empty;
        string style = string.Empty;
        string variant = string.Empty;
        decimal assVal = 0M;
        decimal assValInCC = 0M;
        decimal cash = 0M;
        decimal card = 0M;
        decimal unitWeight = 0M;
        string psUser = string.Empty;
        DateTime hDate = DateTime.Now;
        /// <summary>
        /// A new PartyMstData is built for each row, so HBranch is never null on a fresh instance,
        /// and creating many rows creates as many PartyMstData objects.
        /// </summary>
        PartyMstData hBranch = new PartyMstData();
        decimal exchangeAmount = 0M;
        decimal exchangeQty = 0M;
        int select = 0;
        string narration4 = string.Empty;
        string narration5 = string.Empty;
        string exchangeSalesAccount = string.Empty;
        /// <summary>
        /// These two-digit strings are the only time members whose defaults are not empty.
        /// </summary>
        string fromTime = "16";
        string toTime = "16";
        string fromMin = "00";
        string toMin = "00";
        decimal couponsAmount = 0M;
        decimal chrVat = 0M;
        decimal chrST = 0M;
        decimal chrCST = 0M;
        string productHSN = string.Empty;
        string supplier = string.Empty;
        decimal pRate = 0M;
        decimal creditAmount = 0M;
        string tBrand = string.Empty;
        string tCategory = string.Empty;
        string tSubCategory = string.Empty;
        string tType = string.Empty;
        string tSubType = string.Empty;
        string tStyle = string.Empty;
        string tVariant = string.Empty;
        long transId = 0;
        decimal barcodeSaleRate = 0M;
        string editedUser = string.Empty;
        string partyState = string.Empty;
        decimal chrEdCess = 0M;
        int billsCount = 0;
        decimal billsValue = 0M;
        int sCB = 0;
        string transactionName = string.Empty;
        string pendingVoucherNo = string.Empty;
        string styleNo = string.Empty;
        string barcode = string.Empty;
        decimal salesRate = 0M;
        decimal commisionPer = 0M;
        decimal commisionValue = 0M;
        decimal salesQty = 0M;
        decimal salesReturnsQty = 0M;
        decimal totalQty = 0M;
        decimal totalSales = 0M;
        decimal commision = 0M;
        string deliveryDate = string.Empty;
        string cardAccount = string.Empty;
        string cashAccount = string.Empty;
        decimal refund = 0M;
        decimal conversionQty = 0M;
        decimal conversionRate = 0M;
        decimal grossMinusDisc = 0M;
        decimal pkgCf = 0M;
        string pkgunit = string.Empty;
        string againstVno = string.Empty;
        string patientGroup = string.Empty;
        string inPatientNo = string.Empty;
        decimal bankAccount1 = 0M;
        decimal bankAccount2 = 0M;
        decimal bankAccount3 = 0M;
        decimal bankAccount4 = 0M;
        decimal bankAccount5 = 0M;
        decimal bankAccount6 = 0M;
        string roundoffType = string.Empty;
        decimal adjusted = 0M;
        decimal billDiscRate = 0M;
        decimal redimValue = 0M;
        decimal totalBillDisc = 0M;
        string doctor = string.Empty;
        string refDoctor = string.Empty;
        string custEmail = string.Empty;
        string againstDate = string.Empty;
        string againstMenu = string.Empty;
        string againstUsername = string.Empty;
        string upiAccount = string.Empty;
        long copyVoucherId = 0;
        decimal payment = 0M;
        bool psaChecked = false;
        /// <summary>
        /// Backing field for UPI, which starts at zero like cash and card.
        /// </summary>
        decimal upi = 0M;
        string userName = string.Empty;

        /// <summary>
        /// Recomputed on every read with the custom "yyyy-MM-dd" pattern, so it always follows the
        /// current FromDate: a date on the fifth day of the third month gives a four-digit year,
        /// then "03", then "05", joined by hyphens. These getters raise no event of their own.
        /// </summary>
        public string FromDateAsyyyyMMdd => FromDate.ToString("yyyy-MM-dd");
        public string ToDateAsyyyyMMdd => ToDate.ToString("yyyy-MM-dd");
        public string HDateAsyyyyMMdd => HDate.ToString("yyyy-MM-dd");

        #endregion

        #region RegistrationFields
        /// <summary>
        /// RNo is an auto-property that starts at zero and never notifies.
        /// </summary>
        public int RNo { get; set; } = 0;
        #endregion
        /// <summary>
        /// Empty constructor: every starting value comes from the field initializers above.
        /// </summary>
        public SalesListingReportData()
        {

        }

        /// <summary>
        /// Stays null until a handler subscribes. FirePropertyChanged checks for that before
        /// invoking it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Shared by all notifying setters. It runs only after the setter has stored its value, and
        /// it returns without doing anything when there is no listener or no name.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            // With no subscriber the method returns at once, which also skips the HBranch handling
            // below. A row with no listener can therefore keep a null HBranch.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing. Every setter in this class passes a
                // non-empty literal, so this only matters for new callers.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raised before the HBranch check, so a handler reacting to HBranch being set
                    // to null still sees null at that moment.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Traced for a listener attached and HBranch set to null: the setter stores
                    // null and calls here, and the first event fires. The test then passes, so a
                    // new PartyMstData is assigned through the setter, which re-enters this method
                    // and fires a second event. That time HBranch is no longer null, so the
                    // recursion stops after one extra level.
                    if (propertyName == "HBranch" && HBranch == null)
                        HBranch = new PartyMstData();
                }
            }
        }
    }
}
