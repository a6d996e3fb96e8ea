/*
 * Holds one editable line of an imported auto purchase and exposes its item, party, vehicle, tax
 * and pending values as change-notifying properties for binding. Most setters route through
 * FirePropertyChanged. That method raises PropertyChanged and then acts on the property name: it
 * replaces null master-data objects with empty instances, pulls item, party and vehicle details
 * from master lookups, and recomputes Gross, GrossMinusDisc, AssVal and Net. Calls cascade because
 * each computed assignment goes back through its own setter. A Qty change, for example, ends by
 * recomputing Net and refreshing the owning view model's footer twice. The view model passed to
 * the constructor supplies the inclusive-tax flag and the header contra account.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Xml.Linq;

using BrivaVio;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class ImportAutoPurchaseBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. It is read for the header's Inclusive flag and ContraAccount, and it
        /// is told to refresh its footer after quantity, rate and amount changes.
        /// </summary>
        private ImportAutoPurchaseViewModel _viewModel;

        private ListHelper lh;
        /// <summary>
        /// Master lookup helper used for item preferences and base unit when Product changes. The
        /// party lookups in SetPartyAddressAndRegistrationInfo create their own helper instances
        /// instead.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Backing fields for PendingTypeId and PendingId further down. They start at zero and
        /// change only through those setters.
        /// </summary>
        int pendingTypeId = 0;

        long pendingId = 0;

        /// <summary>
        /// Row number. It is an auto-property, so unlike most values here it raises no change
        /// notification.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }

        private string description = string.Empty;
        /// <summary>
        /// Description is also overwritten by Product and Party selection, so it holds whichever of
        /// those was set last unless it is edited afterwards.
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        private string productGroup = string.Empty;
        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }

        private string productSubCategory = string.Empty;
        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set { productSubCategory = value; FirePropertyChanged("ProductSubCategory"); }
        }

        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        private string productBrand = string.Empty;
        public string ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; FirePropertyChanged("ProductBrand"); }
        }

        private string productCategory = string.Empty;
        public string ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; FirePropertyChanged("ProductCategory"); }
        }

        private string narration1 = string.Empty;
        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; FirePropertyChanged("Narration1"); }
        }

        private string imagePath = string.Empty;
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanged("ImagePath"); }
        }

        /// <summary>
        /// Master-data references start as empty instances rather than null. Field initializers
        /// bypass the setters, so construction raises no notifications. A later null assignment is
        /// turned back into an empty instance by FirePropertyChanged.
        /// </summary>
        private CommonMstData color = new CommonMstData();
        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }

        private CommonMstData size = new CommonMstData();
        public CommonMstData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        private CommonMstData location = new CommonMstData();
        public CommonMstData Location
        {
            get { return location; }
            set { location = value; FirePropertyChanged("Location"); }
        }

        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        private CommonMstData unit = new CommonMstData();
        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanged("Unit"); }
        }

        /// <summary>
        /// Setting VehicleModel loads UnladenWeight, BodyType and the axle fields from the database
        /// through SetVehicleProperties.
        /// </summary>
        private CommonMstData vehicleModel = new CommonMstData();
        public CommonMstData VehicleModel
        {
            get { return vehicleModel; }
            set { vehicleModel = value; FirePropertyChanged("VehicleModel"); }
        }

        /// <summary>
        /// Contra account for the line, normally copied from the header by
        /// SetPurchaseAccountWhenAccountChanged.
        /// </summary>
        private PartyMstData contraAccount = new PartyMstData();
        public PartyMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanged("ContraAccount"); }
        }

        /// <summary>
        /// Tax account ids are plain public fields, so assigning them raises no notification and
        /// triggers no recalculation.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;

        /// <summary>
        /// Quantity defaults to 1, so a fresh line computes Gross equal to Rate as soon as Rate is
        /// set.
        /// </summary>
        private decimal qty = 1;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        /// <summary>
        /// CF plays no part in QtyInBase here, because the Qty branch copies Qty straight into
        /// QtyInBase.
        /// </summary>
        private decimal cf = 0;
        public decimal CF
        {
            get { return cf; }
            set { cf = value; FirePropertyChanged("CF"); }
        }

        private decimal qtyInBase = 0;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }

        private decimal mrp = 0;
        public decimal MRP
        {
            get { return mrp; }
            set { mrp = value; FirePropertyChanged("MRP"); }
        }

        private decimal rate = 0;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        /// <summary>
        /// Gross is derived as Qty times Rate whenever Qty or Rate changes. Setting it directly
        /// recomputes nothing, since FirePropertyChanged has no branch for Gross.
        /// </summary>
        private decimal gross = 0;
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        /// <summary>
        /// DiscRate feeds only the inclusive assessable-value formula. Changing it alone does not
        /// recompute AssVal until Qty, Rate, Disc, VAT, CST or AssVal is next set.
        /// </summary>
        private decimal discRate = 0;
        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        /// <summary>
        /// Flat discount amount, used by the exclusive formula and by GrossMinusDisc.
        /// </summary>
        private decimal disc = 0;
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        private decimal balance = 0;
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        private decimal stRate = 0;
        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }

        private decimal st = 0;
        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }

        private decimal edCessRate = 0;
        public decimal EdCessRate
        {
            get { return edCessRate; }
            set { edCessRate = value; FirePropertyChanged("EdCessRate"); }
        }

        private decimal edCess = 0;
        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }

        private decimal shEdCessRate = 0;
        public decimal SHEdCessRate
        {
            get { return shEdCessRate; }
            set { shEdCessRate = value; FirePropertyChanged("SHEdCessRate"); }
        }

        private decimal shEdCess = 0;
        public decimal SHEdCess
        {
            get { return shEdCess; }
            set { shEdCess = value; FirePropertyChanged("SHEdCess"); }
        }

        /// <summary>
        /// VATRate and CSTRate enter only the inclusive divisor in GetAssessableValue. The VAT and
        /// CST amounts are instead added on top of the assessable value to form Net.
        /// </summary>
        private decimal vatRate = 0;
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }

        private decimal vat = 0;
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }

        private decimal cstRate = 0;
        public decimal CSTRate
        {
            get { return cstRate; }
            set { cstRate = value; FirePropertyChanged("CSTRate"); }
        }

        private decimal cst = 0;
        public decimal CST
        {
            get { return cst; }
            set { cst = value; FirePropertyChanged("CST"); }
        }

        /// <summary>
        /// Net is rounded to two decimals and is set only from the AssVal branch.
        /// </summary>
        private decimal net = 0;
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        /// <summary>
        /// Reads and writes the pendingTypeId field declared at the top of the class.
        /// </summary>
        public int PendingTypeId
        {
            get { return pendingTypeId; }
            set { pendingTypeId = value; FirePropertyChanged("PendingTypeId"); }
        }

        private string pendingVNo = string.Empty;
        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; FirePropertyChanged("PendingVNo"); }
        }

        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanged("PendingId"); }
        }

        private decimal pendingQty = 0;
        public decimal PendingQty
        {
            get { return pendingQty; }
            set { pendingQty = value; FirePropertyChanged("PendingQty"); }
        }

        private decimal pendingBalanceQty = 0;
        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set { pendingBalanceQty = value; FirePropertyChanged("PendingBalanceQty"); }
        }

        private decimal grossMinusDisc = 0;
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
        }

        /// <summary>
        /// Setting AssVal recomputes Net and refreshes the footer even when the value is unchanged,
        /// because the setters never compare old and new values.
        /// </summary>
        private decimal assVal = 0;
        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        private decimal totalST = 0;
        public decimal TotalST
        {
            get { return totalST; }
            set { totalST = value; FirePropertyChanged("TotalST"); }
        }

        private CommonMstData vehicleType = new CommonMstData();
        public CommonMstData VehicleType
        {
            get { return vehicleType; }
            set { vehicleType = value; FirePropertyChanged("VehicleType"); }
        }

        private PartyMstData make = new PartyMstData();
        public PartyMstData Make
        {
            get { return make; }
            set { make = value; FirePropertyChanged("Make"); }
        }

        private string pendingDate = string.Empty;
        public string PendingDate
        {
            get { return pendingDate; }
            set { pendingDate = value; FirePropertyChanged("PendingDate"); }
        }

        private string pendingRefBillNo = string.Empty;
        public string PendingRefBillNo
        {
            get { return pendingRefBillNo; }
            set { pendingRefBillNo = value; FirePropertyChanged("PendingRefBillNo"); }
        }

        private string pendingRefBillDate = string.Empty;
        public string PendingRefBillDate
        {
            get { return pendingRefBillDate; }
            set { pendingRefBillDate = value; FirePropertyChanged("PendingRefBillDate"); }
        }

        /// <summary>
        /// Date, RefBillDate, LRDate and DueDate each default to the moment the line is
        /// constructed.
        /// </summary>
        private DateTime date = DateTime.Now;
        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        /// <summary>
        /// Computed text views of Date, both in yyyy-MM-dd format. Changing Date raises only the
        /// Date notification, not these names, so bound readers must query again to see the new
        /// text.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }

        private PartyMstData party = new PartyMstData();
        public PartyMstData Party
        {
            get { return party; }
            set { party = value; FirePropertyChanged("Party"); }
        }

        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        private CommonMstData voucherType = new CommonMstData();
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        private DateTime refBillDate = DateTime.Now;
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        /// <summary>
        /// Same yyyy-MM-dd text form for RefBillDate. It is not notified separately when
        /// RefBillDate changes.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }

        private string lrNo = string.Empty;
        public string LRNo
        {
            get { return lrNo; }
            set { lrNo = value; FirePropertyChanged("LRNo"); }
        }

        private DateTime lrDate = DateTime.Now;
        public DateTime LRDate
        {
            get { return lrDate; }
            set { lrDate = value; FirePropertyChanged("LRDate"); }
        }

        public string LRDateAsString
        {
            get { return lrDate.ToString("yyyy-MM-dd"); }
        }

        private string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanged("Broker"); }
        }

        private string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanged("Waybill"); }
        }

        private string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanged("Vehicle"); }
        }

        private string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanged("Driver"); }
        }

        private CommonMstData agent = new CommonMstData();
        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanged("Agent"); }
        }

        private CommonMstData transporter = new CommonMstData();
        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value; FirePropertyChanged("Transporter"); }
        }

        private DateTime dueDate = DateTime.Now;
        public DateTime DueDate
        {
            get { return dueDate; }
            set { dueDate = value; FirePropertyChanged("DueDate"); }
        }

        public string DueDateAsString
        {
            get { return dueDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Vehicle details filled by SetVehicleProperties from the model's master record. They keep
        /// their previous values when the model id is zero or below or when the lookup fails.
        /// </summary>
        private decimal unladenWeight = 0;
        public decimal UnladenWeight
        {
            get { return unladenWeight; }
            set { unladenWeight = value; FirePropertyChanged("UnladenWeight"); }
        }

        private string bodyType = string.Empty;
        public string BodyType
        {
            get { return bodyType; }
            set { bodyType = value; FirePropertyChanged("BodyType"); }
        }

        private string frontA = string.Empty;
        public string FrontA
        {
            get { return frontA; }
            set { frontA = value; FirePropertyChanged("FrontA"); }
        }

        private string rearA = string.Empty;
        public string RearA
        {
            get { return rearA; }
            set { rearA = value; FirePropertyChanged("RearA"); }
        }

        private string otherAxle = string.Empty;
        public string OtherAxle
        {
            get { return otherAxle; }
            set { otherAxle = value; FirePropertyChanged("OtherAxle"); }
        }

        private string tandemAxle = string.Empty;
        public string TandemAxle
        {
            get { return tandemAxle; }
            set { tandemAxle = value; FirePropertyChanged("TandemAxle"); }
        }

        private CommonMstData division = new CommonMstData();
        public CommonMstData Division
        {
            get { return division; }
            set { division = value; FirePropertyChanged("Division"); }
        }

        private CommonMstData reason = new CommonMstData();
        public CommonMstData Reason
        {
            get { return reason; }
            set { reason = value; FirePropertyChanged("Reason"); }
        }

        private CommonMstData costCentre = new CommonMstData();
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; FirePropertyChanged("CostCentre"); }
        }

        private string narration2 = string.Empty;
        public string Narration2
        {
            get { return narration2; }
            set { narration2 = value; FirePropertyChanged("Narration2"); }
        }

        private string narration3 = string.Empty;
        public string Narration3
        {
            get { return narration3; }
            set { narration3 = value; FirePropertyChanged("Narration3"); }
        }

        /// <summary>
        /// Primary party address fields, filled from the party's master address when Party changes.
        /// </summary>
        private string partyName = string.Empty;
        public string PartyName
        {
            get { return partyName; }
            set { partyName = value; FirePropertyChanged("PartyName"); }
        }

        private string partyAddress1 = string.Empty;
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set { partyAddress1 = value; FirePropertyChanged("PartyAddress1"); }
        }

        private string partyAddress2 = string.Empty;
        public string PartyAddress2
        {
            get { return partyAddress2; }
            set { partyAddress2 = value; FirePropertyChanged("PartyAddress2"); }
        }

        private string partyAddress3 = string.Empty;
        public string PartyAddress3
        {
            get { return partyAddress3; }
            set { partyAddress3 = value; FirePropertyChanged("PartyAddress3"); }
        }

        private string partyCity = string.Empty;
        public string PartyCity
        {
            get { return partyCity; }
            set { partyCity = value; FirePropertyChanged("PartyCity"); }
        }

        private string partyState = string.Empty;
        public string PartyState
        {
            get { return partyState; }
            set { partyState = value; FirePropertyChanged("PartyState"); }
        }

        private string partyCountry = string.Empty;
        public string PartyCountry
        {
            get { return partyCountry; }
            set { partyCountry = value; FirePropertyChanged("PartyCountry"); }
        }

        private string partyPIN = string.Empty;
        public string PartyPIN
        {
            get { return partyPIN; }
            set { partyPIN = value; FirePropertyChanged("PartyPIN"); }
        }

        private string partyMobileNo = string.Empty;
        public string PartyMobileNo
        {
            get { return partyMobileNo; }
            set { partyMobileNo = value; FirePropertyChanged("PartyMobileNo"); }
        }

        private string partyAltMobileNo = string.Empty;
        public string PartyAltMobileNo
        {
            get { return partyAltMobileNo; }
            set { partyAltMobileNo = value; FirePropertyChanged("PartyAltMobileNo"); }
        }

        private string partyOfficeNo = string.Empty;
        public string PartyOfficeNo
        {
            get { return partyOfficeNo; }
            set { partyOfficeNo = value; FirePropertyChanged("PartyOfficeNo"); }
        }

        private string partyResidenceNo = string.Empty;
        public string PartyResidenceNo
        {
            get { return partyResidenceNo; }
            set { partyResidenceNo = value; FirePropertyChanged("PartyResidenceNo"); }
        }

        private string partyContactPerson = string.Empty;
        public string PartyContactPerson
        {
            get { return partyContactPerson; }
            set { partyContactPerson = value; FirePropertyChanged("PartyContactPerson"); }
        }

        private string partyEmail = string.Empty;
        public string PartyEmail
        {
            get { return partyEmail; }
            set { partyEmail = value; FirePropertyChanged("PartyEmail"); }
        }

        private string partyAltEmail = string.Empty;
        public string PartyAltEmail
        {
            get { return partyAltEmail; }
            set { partyAltEmail = value; FirePropertyChanged("PartyAltEmail"); }
        }

        /// <summary>
        /// Secondary address fields, filled from the party's delivery address lookup.
        /// </summary>
        private string partySecAddress1 = string.Empty;
        public string PartySecAddress1
        {
            get { return partySecAddress1; }
            set { partySecAddress1 = value; FirePropertyChanged("PartySecAddress1"); }
        }

        private string partySecAddress2 = string.Empty;
        public string PartySecAddress2
        {
            get { return partySecAddress2; }
            set { partySecAddress2 = value; FirePropertyChanged("PartySecAddress2"); }
        }

        private string partySecAddress3 = string.Empty;
        public string PartySecAddress3
        {
            get { return partySecAddress3; }
            set { partySecAddress3 = value; FirePropertyChanged("PartySecAddress3"); }
        }

        private string partySecCity = string.Empty;
        public string PartySecCity
        {
            get { return partySecCity; }
            set { partySecCity = value; FirePropertyChanged("PartySecCity"); }
        }

        private string partySecState = string.Empty;
        public string PartySecState
        {
            get { return partySecState; }
            set { partySecState = value; FirePropertyChanged("PartySecState"); }
        }

        private string partySecCountry = string.Empty;
        public string PartySecCountry
        {
            get { return partySecCountry; }
            set { partySecCountry = value; FirePropertyChanged("PartySecCountry"); }
        }

        private string partySecPIN = string.Empty;
        public string PartySecPIN
        {
            get { return partySecPIN; }
            set { partySecPIN = value; FirePropertyChanged("PartySecPIN"); }
        }

        private string partySecMobileNo = string.Empty;
        public string PartySecMobileNo
        {
            get { return partySecMobileNo; }
            set { partySecMobileNo = value; FirePropertyChanged("PartySecMobileNo"); }
        }

        private string partySecAltMobileNo = string.Empty;
        public string PartySecAltMobileNo
        {
            get { return partySecAltMobileNo; }
            set { partySecAltMobileNo = value; FirePropertyChanged("PartySecAltMobileNo"); }
        }

        private string partySecOfficeNo = string.Empty;
        public string PartySecOfficeNo
        {
            get { return partySecOfficeNo; }
            set { partySecOfficeNo = value; FirePropertyChanged("PartySecOfficeNo"); }
        }

        private string partySecResidenceNo = string.Empty;
        public string PartySecResidenceNo
        {
            get { return partySecResidenceNo; }
            set { partySecResidenceNo = value; FirePropertyChanged("PartySecResidenceNo"); }
        }

        private string partySecContactPerson = string.Empty;
        public string PartySecContactPerson
        {
            get { return partySecContactPerson; }
            set { partySecContactPerson = value; FirePropertyChanged("PartySecContactPerson"); }
        }

        private string partySecEmail = string.Empty;
        public string PartySecEmail
        {
            get { return partySecEmail; }
            set { partySecEmail = value; FirePropertyChanged("PartySecEmail"); }
        }

        private string partySecAltEmail = string.Empty;
        public string PartySecAltEmail
        {
            get { return partySecAltEmail; }
            set { partySecAltEmail = value; FirePropertyChanged("PartySecAltEmail"); }
        }

        /// <summary>
        /// Registration numbers copied from the party's registration record.
        /// </summary>
        private string partyPAN = string.Empty;
        public string PartyPAN
        {
            get { return partyPAN; }
            set { partyPAN = value; FirePropertyChanged("PartyPAN"); }
        }

        private string partyTIN = string.Empty;
        public string PartyTIN
        {
            get { return partyTIN; }
            set { partyTIN = value; FirePropertyChanged("PartyTIN"); }
        }

        private string partyGST = string.Empty;
        public string PartyGST
        {
            get { return partyGST; }
            set { partyGST = value; FirePropertyChanged("PartyGST"); }
        }

        private string partyCST = string.Empty;
        public string PartyCST
        {
            get { return partyCST; }
            set { partyCST = value; FirePropertyChanged("PartyCST"); }
        }

        private string partyLicenceNo = string.Empty;
        public string PartyLicenceNo
        {
            get { return partyLicenceNo; }
            set { partyLicenceNo = value; FirePropertyChanged("PartyLicenceNo"); }
        }

        private string partyCENo = string.Empty;
        public string PartyCENo
        {
            get { return partyCENo; }
            set { partyCENo = value; FirePropertyChanged("PartyCENo"); }
        }

        private string partyCEDivision = string.Empty;
        public string PartyCEDivision
        {
            get { return partyCEDivision; }
            set { partyCEDivision = value; FirePropertyChanged("PartyCEDivision"); }
        }

        private string partyGroup = string.Empty;
        public string PartyGroup
        {
            get { return partyGroup; }
            set { partyGroup = value; FirePropertyChanged("PartyGroup"); }
        }

        /// <summary>
        /// Contact summary fields filled from the party master. Code is also written by Product
        /// selection, so it holds whichever selection happened last.
        /// </summary>
        private string mobileNo = string.Empty;
        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanged("MobileNo"); }
        }

        private string code = string.Empty;
        public string Code
        {
            get { return code; }
            set { code = value; FirePropertyChanged("Code"); }
        }

        private string jbDescription = string.Empty;
        public string JbDescription
        {
            get { return jbDescription; }
            set { jbDescription = value; FirePropertyChanged("JbDescription"); }
        }

        private string address = string.Empty;
        public string Address
        {
            get { return address; }
            set { address = value; FirePropertyChanged("Address"); }
        }

        private string phoneNo = string.Empty;
        public string PhoneNo
        {
            get { return phoneNo; }
            set { phoneNo = value; FirePropertyChanged("PhoneNo"); }
        }

        private string email = string.Empty;
        public string Email
        {
            get { return email; }
            set { email = value; FirePropertyChanged("Email"); }
        }

        /// <summary>
        /// Selecting a product fills Code, Description and Unit from item master data.
        /// </summary>
        private ItemMstData product = new ItemMstData();
        public ItemMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        private decimal addlDisc = 0;
        public decimal AddlDisc
        {
            get { return addlDisc; }
            set { addlDisc = value; FirePropertyChanged("AddlDisc"); }
        }

        private string errorLabel = string.Empty;
        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        private string toolTip = string.Empty;
        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        private PartyMstData financerAccount = new PartyMstData();
        public PartyMstData FinancerAccount
        {
            get { return financerAccount; }
            set { financerAccount = value; FirePropertyChanged("FinancerAccount"); }
        }

        /// <summary>
        /// Charges, Deductions and RoundOffAmount do not enter the Net calculation in this class.
        /// </summary>
        private decimal charges = 0;
        public decimal Charges
        {
            get { return charges; }
            set { charges = value; FirePropertyChanged("Charges"); }
        }

        private decimal deductions = 0;
        public decimal Deductions
        {
            get { return deductions; }
            set { deductions = value; FirePropertyChanged("Deductions"); }
        }

        private decimal roundOffAmount = 0;
        public decimal RoundOffAmount
        {
            get { return roundOffAmount; }
            set { roundOffAmount = value; FirePropertyChanged("RoundOffAmount"); }
        }

        /// <summary>
        /// Chassis rows for this line. The setter raises no notification, so replacing the
        /// collection is not seen by existing bindings. Adding or removing items notifies through
        /// ObservableCollection itself.
        /// </summary>
        ObservableCollection<ImportChassisData> chassisDataSource = new ObservableCollection<ImportChassisData>();
        public ObservableCollection<ImportChassisData> ChassisDataSource
        {
            get { return chassisDataSource; }
            set { chassisDataSource = value; }
        }

        /// <summary>
        /// Stores the owning view model and creates the helpers. The view model must be non-null,
        /// because the Qty, Rate and AssVal branches, GetAssessableValue and
        /// SetPurchaseAccountWhenAccountChanged all dereference it.
        /// </summary>
        public ImportAutoPurchaseBodyData(ImportAutoPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Initialised with an empty delegate, so the event is non-null even with no subscribers
        /// and raising it never fails for lack of handlers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Raises PropertyChanged for the given name and then dispatches on that name to keep
        /// dependent values consistent. Object-valued names get null replaced by an empty instance,
        /// which re-enters this method. Product, Party and VehicleModel additionally pull master
        /// data. Qty, Rate, Disc, VAT and CST recompute the assessable value into AssVal, and
        /// AssVal in turn recomputes Net. Names with no branch, such as Gross or DiscRate, only
        /// notify.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // An empty or null name raises nothing and triggers no recalculation.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Subscribers are told first. For a null assignment they therefore briefly see
                    // null before the branch below substitutes an empty instance and raises a
                    // second notification.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Scratch holder for the unrounded assessable value, shared by the arithmetic
                    // branches below.
                    decimal assValue = 0;

                    if (propertyName.Equals("VehicleModel"))
                    {
                        // A null model is replaced with an empty one. That assignment re-enters
                        // this method, which calls SetVehicleProperties with the empty instance's
                        // id before control returns here.
                        if (VehicleModel == null)
                        {
                            VehicleModel = new CommonMstData();
                        }

                        // Runs after the null guard, so a model object is in place to read Id
                        // from.
                        SetVehicleProperties(VehicleModel.Id);
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Location"))
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Product"))
                    {
                        // The replacement assignment re-enters this method, so the lookups below
                        // run for the new empty item and then run again when control returns here.
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }

                        if (Product != null)
                        {
                            // Item preferences decide the unit. A sales unit with a positive Id
                            // wins; otherwise the base unit from the base-unit lookup is used.
                            ItemPreferencesData mstPreferences = _mph.GetMstPreferencesDataByGivenId(Product.Id);

                            // Reads the backing field, which at this point refers to the same
                            // object as Product.
                            Code = product.Code;
                            Description = product.Description;

                            MstBaseUnitData mst = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            // Example: preferences naming a sales unit with Id 4 put that unit on
                            // the line, while a sales unit with Id 0 falls back to mst.BaseUnit.
                            // Either assignment re-enters through the Unit branch.
                            if (mstPreferences.SalesUnit.Id > 0)
                            {
                                Unit = mstPreferences.SalesUnit;
                            }
                            else
                            {
                                Unit = mst.BaseUnit;
                            }
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            MRP = 0;
                            Rate = 0;
                            DiscRate = 0;
                            Disc = 0;
                            VATRate = 0;
                        }
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("VehicleType"))
                    {
                        if (VehicleType == null)
                        {
                            VehicleType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Make"))
                    {
                        if (Make == null)
                        {
                            Make = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        // A null party is replaced with an empty one and re-enters this method, so
                        // the master lookups also run for the empty party's id.
                        if (Party == null)
                        {
                            Party = new PartyMstData();
                        }

                        if (Party != null)
                        {
                            // Fills the address, delivery address and registration fields from the
                            // party master.
                            SetPartyAddressAndRegistrationInfo();
                        }
                    }
                    else if (propertyName.Equals("VoucherType"))
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Division"))
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Reason"))
                    {
                        if (Reason == null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CostCentre"))
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("FinancerAccount"))
                    {
                        if (FinancerAccount == null)
                        {
                            FinancerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Quantity in base units is taken as Qty, with no conversion through CF.
                        QtyInBase = Qty;
                        // The footer is refreshed here, before Gross and AssVal change. It is
                        // refreshed again from the AssVal branch once Net has been recomputed.
                        _viewModel.UpdateFooterData();

                        // Order matters: Gross must be updated first, because GrossMinusDisc and
                        // the assessable value both read the gross field.
                        Gross = GetGross();
                        GrossMinusDisc = gross - disc;

                        // Assigning AssVal re-enters this method through the AssVal branch, which
                        // recomputes Net. Example: Qty 2, Rate 500 and Disc 100 with an exclusive
                        // header give Gross 1000, GrossMinusDisc 900 and AssVal 900.
                        assValue = GetAssessableValue();
                        AssVal = Math.Round(assValue, 2);
                    }
                    else if (propertyName.Equals("VAT"))
                    {
                        // A tax amount change does not alter the exclusive assessable value.
                        // Reassigning AssVal is what drives the Net recalculation.
                        assValue = GetAssessableValue();
                        AssVal = Math.Round(assValue, 2);
                    }
                    else if (propertyName.Equals("CST"))
                    {
                        assValue = GetAssessableValue();
                        AssVal = Math.Round(assValue, 2);
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // In exclusive mode Disc changes the assessable value directly. In
                        // inclusive mode the formula uses DiscRate instead, so only GrossMinusDisc
                        // moves with Disc.
                        GrossMinusDisc = gross - disc;
                        assValue = GetAssessableValue();
                        AssVal = Math.Round(assValue, 2);
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // Net uses a freshly computed, unrounded assessable value rather than the
                        // rounded AssVal. Example: assessable value 900, VAT 112.50 and CST 0 give
                        // Net 1012.50.
                        assValue = GetAssessableValue();
                        Net = Math.Round(assValue + vat + cst, 2);

                        // Footer totals are refreshed after Net so that they include the new
                        // amount.
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the selected party's master data onto this line, using three separate lookups
        /// keyed by Party.BaseData.Id: main address, delivery address and registration info. Each
        /// block runs only when its lookup returns a record, so a missing record leaves those
        /// fields holding values from an earlier party. Every assignment goes through a notifying
        /// setter, so one notification is raised per field.
        /// </summary>
        private void SetPartyAddressAndRegistrationInfo()
        {
            AccountAddressData partyAddr = new MasterPropertiesHelper().GetMstAddressDataByGivenId(Party.BaseData.Id);

            if (partyAddr != null)
            {
                Address = partyAddr.Address1;
                PhoneNo = partyAddr.OfficeNo;
                Email = partyAddr.Email;

                // Code and Description here overwrite any values set by an earlier Product
                // selection.
                Code = party.BaseData.Code;
                JbDescription = party.BaseData.Description;

                MobileNo = partyAddr.MobileNo;

                // Requires BaseData.Group to be set, since its Name is read without a check.
                PartyGroup = party.BaseData.Group.Name;
                Description = party.BaseData.Description;

                PartyName = party.BaseData.Name;
                PartyAddress1 = partyAddr.Address1;
                PartyAddress2 = partyAddr.Address2;
                PartyAddress3 = partyAddr.Address3;
                PartyCity = partyAddr.City;
                PartyState = partyAddr.State;
                PartyCountry = partyAddr.Country;
                PartyMobileNo = partyAddr.MobileNo;
                PartyAltMobileNo = partyAddr.AltMobileNo;
                PartyPIN = partyAddr.PIN;
                PartyOfficeNo = partyAddr.OfficeNo;
                PartyResidenceNo = partyAddr.ResidenceNo;
                PartyContactPerson = partyAddr.ContactPerson;
                PartyEmail = partyAddr.Email;
                PartyAltEmail = partyAddr.AltEmail;
            }

            // The delivery address goes into the Sec fields and is looked up independently of the
            // main address.
            AccountAddressData secpartyAddr = new MasterPropertiesHelper().GetMstDeliveryAddressDataByGivenId(Party.BaseData.Id);

            if (secpartyAddr != null)
            {
                PartySecAddress1 = secpartyAddr.Address1;
                PartySecAddress2 = secpartyAddr.Address2;
                PartySecAddress3 = secpartyAddr.Address3;
                PartySecCity = secpartyAddr.City;
                PartySecState = secpartyAddr.State;
                PartySecCountry = secpartyAddr.Country;
                PartySecMobileNo = secpartyAddr.MobileNo;
                PartySecAltMobileNo = secpartyAddr.AltMobileNo;
                PartySecPIN = secpartyAddr.PIN;
                PartySecOfficeNo = secpartyAddr.OfficeNo;
                PartySecResidenceNo = secpartyAddr.ResidenceNo;
                PartySecContactPerson = secpartyAddr.ContactPerson;
                PartySecEmail = secpartyAddr.Email;
                PartySecAltEmail = secpartyAddr.AltEmail;
            }

            // Registration numbers are fetched separately, so they update even when neither
            // address record exists.
            AccountRegistrationInfoData partyReg = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(Party.BaseData.Id);

            if (partyReg != null)
            {
                PartyPAN = partyReg.PAN;
                PartyTIN = partyReg.TIN;
                PartyGST = partyReg.GST;
                PartyCST = partyReg.CST;
                PartyLicenceNo = partyReg.LicenceNo;
                PartyCENo = partyReg.CENo;
                PartyCEDivision = partyReg.CEDivision;
            }
        }

        /// <summary>
        /// Mirrors the header's contra account onto this line when the header has one with a
        /// positive Id. Otherwise the line gets an empty PartyMstData. Call it after the header
        /// account changes so every line agrees with the header.
        /// </summary>
        public void SetPurchaseAccountWhenAccountChanged()
        {
            if (_viewModel._headerData.ContraAccount != null && _viewModel._headerData.ContraAccount.BaseData.Id > 0)
            {
                ContraAccount = _viewModel._headerData.ContraAccount;
            }
            else
            {
                // Setting null first raises a ContraAccount notification, whose branch already
                // substitutes an empty instance. The next line then assigns another empty
                // instance.
                ContraAccount = null;
                ContraAccount = new PartyMstData();
            }
        }

        /// <summary>
        /// Example: Qty 2 and Rate 150000 give 300000. No rounding is applied here.
        /// </summary>
        private decimal GetGross()
        {
            return (qty * rate);
        }

        /// <summary>
        /// In inclusive mode the price is treated as already containing VAT and CST. DiscRate
        /// percent is taken off gross, and the remainder is scaled by 100 over 100 plus the
        /// combined rates. Example: Gross 1125, DiscRate 0, VATRate 12.5 and CSTRate 0 give 1125 *
        /// 100 / 112.5 = 1000. In exclusive mode the result is simply Gross minus the flat Disc.
        /// The result is unrounded, and the callers round it for AssVal.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return (((gross - gross * discRate / 100) * 100) / (100 + vatRate + cstRate));
            }
            else
                return (gross - disc);
        }

        /// <summary>
        /// Loads vehicle attributes for the given model through the common master stored procedure
        /// and copies them into UnladenWeight, BodyType and the four axle fields. Ids of zero or
        /// below skip the call. The reply is parsed as XML and each child element is read in turn,
        /// so with several rows the last one's values remain. Any exception is caught and
        /// discarded, leaving fields set before the failure changed and the rest untouched.
        /// </summary>
        public void SetVehicleProperties(long vehicleModelId)
        {
            DataConnHelper conn = new DataConnHelper();

            try
            {
                if (vehicleModelId > 0)
                {
                    // The request is an Mst element holding one MstData element whose MstId
                    // attribute carries the model id.
                    XElement inputParams = new XElement("Mst",
                      new XElement("MstData",
                          new XAttribute("MstId", vehicleModelId)));

                    // The stored-procedure name and transaction type come from enum names through
                    // ToString. A null or empty reply leaves the vehicle fields unchanged.
                    string result = conn.GetResultFromDataBase(SPName.OperationsUsp_GetCommonMstData.ToString(), inputParams, TransType.SELECT_CommonMasters.ToString());

                    if (!string.IsNullOrEmpty(result))
                    {
                        // XElement.Parse throws on malformed text, and the surrounding catch
                        // swallows that exception.
                        XElement resultData = XElement.Parse(result);

                        foreach (var xe in resultData.Elements())
                        {
                            // Attribute names are mapped as the master record stores them. SubName
                            // is converted with the current culture's number format. A missing
                            // attribute or a non-numeric SubName throws and ends the loop early.
                            UnladenWeight = Convert.ToDecimal(xe.Attribute("SubName").Value);
                            BodyType = xe.Attribute("LocationOfRTA").Value;
                            FrontA = xe.Attribute("VehicleKey").Value;
                            RearA = xe.Attribute("Hypothecation").Value;
                            OtherAxle = xe.Attribute("CubicCapacity").Value;
                            TandemAxle = xe.Attribute("FuelUsed").Value;
                        }
                    }
                }
            }
            catch { }
        }
    }
}
