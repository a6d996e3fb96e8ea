/*
 * Holds one body row of a vehicle sales voucher and keeps its derived amounts in step with edits.
 * Every property setter calls FirePropertyChanged, which raises PropertyChanged and then,
 * depending on the property name, recomputes dependent values. Those assignments fire again, so
 * one edit cascades: Qty/Rate, then Gross, discount, GrossMinusDisc, tax rates, CalcAssVal, and
 * finally VAT, CST, ST, Cess, AssVal and Net, ending in the owning view model's footer update.
 * Choosing a VehicleModel loads its body and axle attributes from the database, its price for the
 * header date and price list, and its tax rates for the header date and tax class. The print-only
 * chassis and CRM properties read the first entry of ChassisDataSource.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class AutoSalesBodyData : INotifyPropertyChanged
    {
        #region PRIVATE FIELDS
        /// <summary>
        /// Owning view model. The row reads header Date, PriceList, TaxClass, Inclusive and INT and
        /// the footer BillDiscRate from it, and calls it back for row charges and footer totals. It
        /// must be assigned before any property that reaches those branches is set.
        /// </summary>
        private AutoSalesViewModel _viewModel;
        /// <summary>
        /// Supplies the vehicle model's rate and tax lists used by
        /// SetRateMRPAndDiscRateByChangeOfProductOrUnit and SetTaxRates.
        /// </summary>
        private ListHelper lh;
        private decimal mrpMinusRate = 0;
        private decimal mrpAmountMinusGross = 0;
        private PartyMstData party = new PartyMstData();
        private DateTime date = DateTime.Now;
        private string remarks = string.Empty;
        private string refBillNo = string.Empty;
        private CommonMstData voucherType = new CommonMstData();
        private DateTime refBillDate = DateTime.Now;
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private DateTime dueDate = DateTime.Now;
        private CommonMstData division = new CommonMstData();
        private CommonMstData reason = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private string narration2 = string.Empty;
        private string narration3 = string.Empty;
        private PartyMstData financerAccount = new PartyMstData();
        private decimal cessRate = 0;
        private decimal cess = 0;
        /// <summary>
        /// Tax type of the tax rate record last matched by SetTaxRates. It is reset to 0 only when
        /// the model's tax entry finds no record in the session list; the other fallbacks leave it
        /// unchanged.
        /// </summary>
        public int taxTypeId = 0;
        private string hSN = string.Empty;
        private string pendingVNo = string.Empty;
        private decimal pendingQty = 0;
        private decimal pendingBalanceQty = 0;
        private decimal cf = 0;
        private decimal qty = 0;
        private decimal qtyInBase = 0;
        private decimal mrp = 0;
        private decimal mrpAmount = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private string description = string.Empty;
        private decimal balance = 0;
        private string productGroup = string.Empty;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private PartyMstData contraAccount = new PartyMstData();
        private CommonMstData location = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData vehicleModel = new CommonMstData();
        private string lineInfo = string.Empty;
        private string narration = string.Empty;
        private string code = string.Empty;
        private CommonMstData vehicleType = new CommonMstData();
        private decimal unladenWeight = 0;
        private string bodyType = string.Empty;
        private string frontA = string.Empty;
        private string rearA = string.Empty;
        private string otherAxle = string.Empty;
        private string tandemAxle = string.Empty;
        private decimal charges = 0;
        private decimal deductions = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal calcAssVal = 0;
        #endregion
        #region PRINTING FIELDS
        #region VEHICLE MODEL DATA
        public string HSN { get { return hSN; } set { hSN = value; FirePropertyChanged("HSN"); } }
        public decimal CessRate { get { return cessRate; } set { cessRate = value; FirePropertyChanged("CessRate"); } }
        public decimal Cess { get { return cess; } set { cess = value; FirePropertyChanged("Cess"); } }
        public PartyMstData FinancerAccount { get { return financerAccount; } set { financerAccount = value; FirePropertyChanged("FinancerAccount");}}
        public string Narration2 { get { return narration2; } set { narration2 = value; FirePropertyChanged("Narration2");}}
        public string Narration3 { get { return narration3; } set { narration3 = value; FirePropertyChanged("Narration3");} }
        public CommonMstData CostCentre { get { return costCentre; } set { costCentre = value; FirePropertyChanged("CostCentre");} }
        public CommonMstData Reason { get { return reason; } set { reason = value; FirePropertyChanged("Reason");} }
        public CommonMstData Division { get { return division; } set { division = value; FirePropertyChanged("Division"); } }
        public DateTime DueDate { get { return dueDate; } set { dueDate = value; FirePropertyChanged("DueDate"); } }
        /// <summary>
        /// Read-only yyyy-MM-dd text of DueDate for printing. It raises no notification of its own
        /// when DueDate changes; the same holds for the other AsString properties.
        /// </summary>
        public string DueDateAsString { get { return dueDate.ToString("yyyy-MM-dd"); } }
        public CommonMstData Agent { get { return agent; } set { agent = value; FirePropertyChanged("Agent"); } }
        public CommonMstData Transporter { get { return transporter; } set { transporter = value; FirePropertyChanged("Transporter"); } }
        public string Driver { get { return driver; } set { driver = value; FirePropertyChanged("Driver"); } }
        public string Vehicle { get { return vehicle; } set { vehicle = value; FirePropertyChanged("Vehicle"); } }
        public string Waybill { get { return waybill; } set { waybill = value; FirePropertyChanged("Waybill"); } }
        public string Broker { get { return broker; } set { broker = value; FirePropertyChanged("Broker"); } }
        public DateTime LRDate { get { return lrDate; } set { lrDate = value; FirePropertyChanged("LRDate"); } }
        public string LRDateAsString { get { return lrDate.ToString("yyyy-MM-dd"); } }
        public string LRNo { get { return lrNo; } set { lrNo = value; FirePropertyChanged("LRNo"); } }
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanged("RefBillDate"); } }
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public CommonMstData VoucherType { get { return voucherType; } set { voucherType = value; FirePropertyChanged("VoucherType"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        public PartyMstData Party { get { return party; } set { party = value; FirePropertyChanged("Party"); } }
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanged("RefBillNo"); } }
        private ItemMstData product = new ItemMstData();
        public ItemMstData Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }
        /// <summary>
        /// Written only by the Qty/Rate and MRP branches of FirePropertyChanged, as MRPAmount minus
        /// Gross. Example: qty 2 at MRP 500 and rate 450 gives 1000 - 900 = 100.
        /// </summary>
        public decimal MRPAmountMinusGross { get { return mrpAmountMinusGross; } set { mrpAmountMinusGross = value; FirePropertyChanged("MRPAmountMinusGross"); } }
        public decimal MRPMinusRate { get { return mrpMinusRate; } set { mrpMinusRate = value; FirePropertyChanged("MRPMinusRate"); } }
        /// <summary>
        /// Rounded assessable value. Assigning it, even to an unchanged value, runs the branch that
        /// computes taxes, AssVal and Net, so every path that needs fresh totals ends by setting
        /// this.
        /// </summary>
        public decimal CalcAssVal { get { return calcAssVal; } set { calcAssVal = value; FirePropertyChanged("CalcAssVal"); } }
        public decimal STRate { get { return stRate; } set { stRate = value; FirePropertyChanged("STRate"); } }
        public decimal ST { get { return st; } set { st = value; FirePropertyChanged("ST"); } }
        public decimal Charges { get { return charges; } set { charges = value; FirePropertyChanged("Charges"); } }
        public decimal Deductions { get { return deductions; } set { deductions = value; FirePropertyChanged("Deductions"); } }
        /// <summary>
        /// UnladenWeight and the four body/axle strings below are filled by SetVehicleProperties
        /// from the database result of the selected vehicle model.
        /// </summary>
        public decimal UnladenWeight { get { return unladenWeight; } set { unladenWeight = value; FirePropertyChanged("UnladenWeight"); } }        
        public string BodyType { get { return bodyType; } set { bodyType = value; FirePropertyChanged("BodyType"); } }
        public string FrontA { get { return frontA; } set { frontA = value; FirePropertyChanged("FrontA"); } }
        public string RearA { get { return rearA; } set { rearA = value; FirePropertyChanged("RearA"); } }
        public string OtherAxle { get { return otherAxle; } set { otherAxle = value; FirePropertyChanged("OtherAxle"); } }
        public string TandemAxle { get { return tandemAxle; } set { tandemAxle = value; FirePropertyChanged("TandemAxle"); } }
        #endregion
        #region CRM DATA
        /// <summary>
        /// The CRM properties read the CRMData of the first chassis row only. With no rows or a
        /// null CRMData they return 0, an empty string or decimal.Zero. They are computed on read
        /// and raise no change notification.
        /// </summary>
        public int NomineeAge { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.NomineeAge; } return 0; } }
        public string NomineeRelation { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.NomineeRelation; } return string.Empty; } }
        public string NomineeName { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.NomineeName; } return string.Empty; } }
        public string InsurancePolicyNo { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.InsurancePolicyNo; } return string.Empty; } }
        public string InsuranceInfo1 { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.InsuranceInfo1; } return string.Empty; } }
        public string InsuranceInfo2 { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.InsuranceInfo2; } return string.Empty; } }
        public decimal InsuranceValue { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.InsuranceValue; } return decimal.Zero; } }
        public decimal InsurancePremium { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.InsurancePremium; } return decimal.Zero; } }
        public int AvgConsumptionPerDay { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.AvgConsumptionPerDay; } return 0; } }
        /// <summary>
        /// Falls back to the session default date when there is no chassis row or CRM data. The
        /// next property formats the same value as yyyy-MM-dd.
        /// </summary>
        public DateTime InsuranceDueDate { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.InsuranceDueDate; } return LoginUserSession._defaultDate; } }
        public string InsuranceDueDateAsyyyyMMdd { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.InsuranceDueDate.ToString("yyyy-MM-dd"); } return LoginUserSession._defaultDate.ToString("yyyy-MM-dd"); } }
        public string InsuranceType { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.InsuranceType; } return string.Empty; } }
        public string InsuranceCompany { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0 && ChassisDataSource[0].CRMData != null) { return ChassisDataSource[0].CRMData.InsuranceCompany; } return string.Empty; } }
        #endregion
        #region CHASSIS DATA
        /// <summary>
        /// The chassis properties read element 0 of ChassisDataSource and return empty, 0 or the
        /// session default date when it is empty. VehicleDisc exposes ChassisData.Disc and is
        /// separate from the row's monetary Disc.
        /// </summary>
        public string TemporaryRegNo { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0) { return ChassisDataSource[0].TemporaryRegNo; } return string.Empty; } }
        public string NewChassisNo { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0) { return ChassisDataSource[0].NewChassisNo; } return string.Empty; } }
        public int VehicleDisc { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0) { return ChassisDataSource[0].Disc; } return 0; } }
        public int AutoStart { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0) { return ChassisDataSource[0].AutoStart; } return 0; } }
        public string KeyNo { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0) { return ChassisDataSource[0].KeyNo; } return string.Empty; } }
        public string WheelType { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0) { return ChassisDataSource[0].WheelType; } return string.Empty; } }
        public string BatteryNo { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0) { return ChassisDataSource[0].BatteryNo; } return string.Empty; } }
        public string BatteryMake { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0) { return ChassisDataSource[0].BatteryMake; } return string.Empty; } }
        public DateTime ManufacturingDate { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0) { return ChassisDataSource[0].ManufacturingDate; } return LoginUserSession._defaultDate; } }
        public string ManufacturingDateAsyyyyMMdd { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0) { return ChassisDataSource[0].ManufacturingDate.ToString("yyyy-MM-dd"); } return LoginUserSession._defaultDate.ToString("yyyy-MM-dd"); } }
        public string EngineNo { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0) { return ChassisDataSource[0].EngineNo; } return string.Empty; } }
        /// <summary>
        /// A public field rather than a notifying property. The VehicleModel branch clears it, so
        /// every chassis and CRM print property falls back to its default until rows are added
        /// again.
        /// </summary>
        public ObservableCollection<ChassisData> ChassisDataSource = new ObservableCollection<ChassisData>();
        public string ChassisNoForPrint { get { if (ChassisDataSource != null && ChassisDataSource.Count > 0){return ChassisDataSource[0].ChassisNo;} return string.Empty;} }
        #endregion
        public string Narration { get { return narration; } set { narration = value; FirePropertyChanged("Narration"); } }
        /// <summary>
        /// Plain auto-property: setting it raises no PropertyChanged and runs no recalculation.
        /// </summary>
        public int RNo { get; set; }
        public CommonMstData VehicleModel { get { return vehicleModel; } set { vehicleModel = value; FirePropertyChanged("VehicleModel"); } }
        public CommonMstData VehicleType { get { return vehicleType; } set { vehicleType = value; FirePropertyChanged("VehicleType"); } }
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        public CommonMstData Color { get { return color; } set { color = value; FirePropertyChanged("Color"); } }
        public CommonMstData Size { get { return size; } set { size = value; FirePropertyChanged("Size"); } }
        public string ProductGroup { get { return productGroup; } set { productGroup = value; FirePropertyChanged("ProductGroup"); } }
        public PartyMstData ContraAccount { get { return contraAccount; } set { contraAccount = value; FirePropertyChanged("ContraAccount"); } }
        public CommonMstData Unit { get { return unit; } set { unit = value; FirePropertyChanged("Unit"); } }
        private int pendingTypeId;
        public int PendingTypeId { get { return pendingTypeId; } set { pendingTypeId = value; FirePropertyChanged("PendingTypeId"); } }
        public string PendingVNo { get { return pendingVNo; } set { pendingVNo = value; FirePropertyChanged("PendingVNo"); } }
        private long pendingId;
        public long PendingId { get { return pendingId; } set { pendingId = value; FirePropertyChanged("PendingId"); } }
        public decimal PendingQty { get { return pendingQty; } set { pendingQty = value; FirePropertyChanged("PendingQty"); } }
        public decimal PendingBalanceQty { get { return pendingBalanceQty; } set { pendingBalanceQty = value; FirePropertyChanged("PendingBalanceQty"); } }
        public decimal CF { get { return cf; } set { cf = value; FirePropertyChanged("CF"); } }
        /// <summary>
        /// Setting Qty runs the Qty/Rate branch, which recomputes the whole row down to Net and the
        /// footer.
        /// </summary>
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        /// <summary>
        /// Overwritten with Qty whenever Qty or Rate changes, so any value set here directly lasts
        /// only until the next such edit.
        /// </summary>
        public decimal QtyInBase { get { return qtyInBase; } set { qtyInBase = value; FirePropertyChanged("QtyInBase"); } }
        public decimal MRP { get { return mrp; } set { mrp = value; FirePropertyChanged("MRP"); } }
        public decimal MRPAmount { get { return mrpAmount; } set { mrpAmount = value; FirePropertyChanged("MRPAmount"); } }
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }
        public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanged("DiscRate"); } }
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        public decimal GrossMinusDisc { get { return grossMinusDisc; } set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); } }
        public decimal AssVal { get { return assVal; } set { assVal = value; FirePropertyChanged("AssVal"); } }
        public decimal VATRate { get { return vatRate; } set { vatRate = value; FirePropertyChanged("VATRate"); } }
        public decimal VAT { get { return vat; } set { vat = value; FirePropertyChanged("VAT"); } }
        public decimal CSTRate { get { return cstRate; } set { cstRate = value; FirePropertyChanged("CSTRate"); } }
        public decimal CST { get { return cst; } set { cst = value; FirePropertyChanged("CST"); } }
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }
        public CommonMstData Location { get { return location; } set { location = value; FirePropertyChanged("Location"); } }
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanged("Executive"); } }
        public string LineInfo { get { return lineInfo; } set { lineInfo = value; FirePropertyChanged("LineInfo"); } }
        public string Code { get { return code; } set { code = value; FirePropertyChanged("Code"); } }
        /// <summary>
        /// The tax account ids are filled by SetTaxRates. They come either from the matched tax
        /// record's sales accounts or from ContraAccount's id. An id is assigned only in the cases
        /// SetTaxRates covers and otherwise keeps its earlier value.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long CessAccountId = 0;
        #endregion
        #region PUBLIC METHODS
        #region EVENT
        #region Implementation of INotifyPropertyChanged
        /// <summary>
        /// Starts with an empty handler, so the event has an invocation target even before anything
        /// subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (sender, e) =>
        {
        };
        #endregion
        /// <summary>
        /// Raises PropertyChanged first, then chooses one recalculation by property name.
        /// Assignments made inside re-enter this method, so a single edit can nest several levels
        /// deep. The VehicleModel, VehicleType and Party checks are separate ifs; from Party onward
        /// only one branch of the else-if chain runs per call.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and recalculates nothing.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Holds the unrounded assessable value for the branch that needs it.
                    decimal TaxValue = 0;
                    if (propertyName.Equals("VehicleModel"))
                    {
                        // A null model is replaced by an empty instance. That assignment re-enters
                        // this method and runs the whole branch for the empty model before this
                        // call continues with it.
                        if(VehicleModel==null)
                        {
                            VehicleModel = new CommonMstData();
                        }
                        // Clearing here makes the chassis and CRM print properties fall back to
                        // their defaults for the newly chosen model.
                        ChassisDataSource.Clear();
                        Code = VehicleModel.Code;
                        Description = VehicleModel.Description;
                        ProductGroup = VehicleModel.Group.Name;
                        // Order matters. SetRateMRPAndDiscRateByChangeOfProductOrUnit sets Rate,
                        // whose branch produces Gross and GrossMinusDisc. SetTaxRates then passes
                        // that grossMinusDisc to the GST helpers.
                        SetVehicleProperties(VehicleModel.Id);
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        SetTaxRates();
                        // HSN is taken from the base-unit master record looked up by the model's
                        // id.
                        if (VehicleModel != null) { var mstProduct = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(VehicleModel.Id); HSN = mstProduct.HSN; }
                    }
                    if (propertyName.Equals("VehicleType"))
                    {
                        // Replacing null with an empty instance keeps later reads of VehicleType
                        // members from meeting a null.
                        if (VehicleType == null)
                        {
                            VehicleType = new CommonMstData();
                        }
                    }
                    if (propertyName.Equals("Party"))
                    {
                        // The same null-to-empty replacement is used for each master-data property
                        // below. The new assignment fires a second notification carrying the
                        // non-null value.
                        if (Party == null)
                        {
                            Party = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Product"))
                    {
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("FinancerAccount"))
                    {
                        if (FinancerAccount == null)
                        {
                            FinancerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Reason"))
                    {
                        if (Reason == null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Division"))
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("CostCentre"))
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }
                        // Re-runs SetTaxRates because, when a tax posts to the sales account, the
                        // tax account ids are taken from ContraAccount.BaseData.Id.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Copying qty first means GetGross returns the same amount whether or not
                        // the base-quantity option is on.
                        QtyInBase = qty;
                        // Row-wise charges and deductions are refreshed through the view model
                        // before the amounts below are recomputed.
                        _viewModel.GetChargesAndDeductionsRowWise();
                        // Example: qty 2 at rate 450 gives Gross 900.
                        Gross = GetGross();
                        // Disc is only set here when DiscRate is positive; with 10% it becomes 90.
                        // That assignment also runs the Disc branch, which back-computes DiscRate.
                        if(DiscRate>decimal.Zero) Disc = (Gross * discRate) / 100M;
                        // Uses discRate rather than Disc, so 900 at 10% gives 810. Its branch
                        // re-runs SetTaxRates, whose rate assignments each recompute CalcAssVal.
                        GrossMinusDisc = Gross - (Gross * discRate) / 100M;
                        // Recomputed after the cascade above so CalcAssVal reflects the final
                        // rates and discount.
                        TaxValue = GetAssessableValue();
                        CalcAssVal = Math.Round(TaxValue, 2);
                        // Example: MRP 500, rate 450, qty 2 gives MRPMinusRate 50, MRPAmount 1000
                        // and MRPAmountMinusGross 100.
                        MRPMinusRate = mrp - rate;
                        MRPAmount = qty * mrp;
                        MRPAmountMinusGross = MRPAmount - Gross;
                    }
                    else if(propertyName.Equals("AddlDiscRate"))
                    {
                    }
                    else if (propertyName.Equals("AddlDisc"))
                    {
                        // Only refreshes the assessable value and the taxes and Net that follow
                        // from it.
                        TaxValue = GetAssessableValue();
                        CalcAssVal = Math.Round(TaxValue, 2);
                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        // An MRP change alters only the MRP comparison figures; Gross is not
                        // recomputed here.
                        MRPMinusRate = mrp - rate;
                        MRPAmount = qty * mrp;
                        MRPAmountMinusGross = MRPAmount - Gross;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A non-zero rate produces Disc rounded to 2 decimals, e.g. 1000 at 5%
                        // gives 50. A zero rate clears Disc only if it is not already zero.
                        // Setting Disc runs the Disc branch unless DiscData is in progress.
                        if (DiscRate != decimal.Zero)
                        { isDiscHit = true; Disc = Math.Round((Gross * discRate) / 100M, 2); }
                        else { if (Disc != decimal.Zero) Disc = decimal.Zero; }
                        isDiscHit = true;
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // isDiscRateHit is true only while DiscData runs. This stops the Disc and
                        // DiscRate branches from calling each other endlessly.
                        if (!isDiscRateHit)
                        {
                            // Unlike the Qty/Rate path, this uses the amount itself, so a typed
                            // discount of 50 on 1000 gives 950.
                            GrossMinusDisc = Gross - Disc;
                            TaxValue = GetAssessableValue();
                            CalcAssVal = Math.Round(TaxValue, 2);
                            // Back-computes DiscRate from the typed amount so both fields agree.
                            DiscData();
                        }
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // Each rate change recomputes the assessable value, which in inclusive
                        // mode depends on the sum of all rates. Each of SetTaxRates' four rate
                        // assignments passes through one of these branches.
                        TaxValue = GetAssessableValue();
                        CalcAssVal = Math.Round(TaxValue, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        TaxValue = GetAssessableValue();
                        CalcAssVal = Math.Round(TaxValue, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {                        
                        // Re-runs SetTaxRates because the GST helpers receive the current
                        // grossMinusDisc and qty.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        TaxValue = GetAssessableValue();
                        CalcAssVal = Math.Round(TaxValue, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        TaxValue = GetAssessableValue();
                        CalcAssVal = Math.Round(TaxValue, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        TaxValue = GetAssessableValue();
                        CalcAssVal = Math.Round(TaxValue, 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        TaxValue = GetAssessableValue();
                        CalcAssVal = Math.Round(TaxValue, 2);
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // Each tax below is rounded to 2 decimals on the unrounded TaxValue.
                        TaxValue = GetAssessableValue();
                        VAT = Math.Round((TaxValue * vatRate) / 100M, 2);
                        CST = Math.Round((TaxValue * cstRate) / 100M, 2);
                        ST = Math.Round((TaxValue * stRate) / 100M, 2);
                        Cess = Math.Round((TaxValue * cessRate) / 100M, 2);
                        // In inclusive mode the entered amount already contains tax, so AssVal
                        // absorbs the rounding remainder and Net equals grossMinusDisc.
                        if (_viewModel._headerData.Inclusive)
                        {
                            decimal roundingDiff;
                            // Example: 1000 with 9% VAT and 9% ST gives TaxValue 847.4576, VAT and
                            // ST 76.27 each, and a sum of 999.9976. The difference is 0.0024,
                            // AssVal becomes 847.46 and Net 1000.00.
                            roundingDiff = grossMinusDisc - (TaxValue + VAT + CST + ST + Cess);
                            AssVal = Math.Round(TaxValue + roundingDiff, 2);
                            Net = Math.Round(AssVal + VAT + CST + ST + Cess, 2);
                        }
                        else
                        {
                            // Exclusive example: TaxValue 1000 with 9% VAT and 9% ST gives 90 each
                            // and Net 1180.
                            AssVal = Math.Round(TaxValue, 2);
                            Net = Math.Round(TaxValue + VAT + CST + ST + Cess, 2);
                        }
                        // Totals are pushed to the footer only here, at the end of every cascade
                        // that sets CalcAssVal.
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }
        #endregion
        #region CONSTRUCTOR
        /// <summary>
        /// Builds a row bound to the given view model.
        /// </summary>
        public AutoSalesBodyData(AutoSalesViewModel viewModel)
        {
            // Both lh and _viewModel are assigned before Qty, because setting Qty runs a cascade
            // that uses both.
            lh = new ListHelper();
            _viewModel = viewModel;
            // When the header INT value is 1 the row starts with quantity 1. This runs the full
            // Qty cascade against the default empty vehicle model.
            if (_viewModel._headerData.INT == 1)
            {
                Qty = 1;
            }
        }
    #endregion
    #region OTHER FUNCTIONS
    /// <summary>
    /// Loads body and axle attributes of a vehicle model from a stored procedure into the row's
    /// print properties.
    /// </summary>
    public void SetVehicleProperties(long vehicleModelId)
    {
        DataConnHelper dc = new DataConnHelper();
        // Any exception, such as a missing attribute or a SubName value that Convert.ToDecimal
        // rejects, is swallowed. Properties assigned before the failure keep their new values.
        try
        {
            // Ids of 0 or less leave the properties unchanged.
            if (vehicleModelId > 0)
            {
                // Request shape: a Mst root holding one MstData element whose MstId attribute is
                // the model id.
                XElement _inputXml = new XElement("Mst",
                                                    new XElement("MstData",
                                                                new XAttribute("MstId", vehicleModelId)
                                                                )
                                                );
                // The procedure name and transaction type are passed as the names of their enum
                // members.
                string resultXml = dc.GetResultFromDataBase(SPName.spGetVehicleModelWiseMstData.ToString(), _inputXml, TransType.M.ToString());
                if (!string.IsNullOrEmpty(resultXml))
                {
                    XElement _resultXml = XElement.Parse(resultXml);
                    // Each returned element overwrites the same properties, so with several rows
                    // the last one wins.
                    foreach (var _item in _resultXml.Elements())
                    {
                        UnladenWeight = Convert.ToDecimal(_item.Attribute("SubName").Value);
                        BodyType = _item.Attribute("LocationOfRTA").Value;
                        FrontA = _item.Attribute("VehicleKey").Value;
                        RearA = _item.Attribute("Hypothecation").Value;
                        OtherAxle = _item.Attribute("CubicCapacity").Value;
                        TandemAxle = _item.Attribute("FuelUsed").Value;
                    }
                }
            }
        }
        catch { }
        }        
        /// <summary>
        /// Sets MRP, Rate and DiscRate from the rates of the selected vehicle model
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // Prices are chosen as of the voucher header's date, not the current date.
            var SeDate = _viewModel._headerData.Date;
            // Rates are looked up for the current VehicleModel, so that property must already hold
            // the model being priced.
            var rateList = lh.GetVehicleModelRatesListByVehicleModelId(VehicleModel.Id);
            if (rateList != null && rateList.Count > 0)
            {
                // Sorts newest first, then keeps entries effective on or before the header date
                // and for the header's price list. Element 0 is therefore the latest applicable
                // price. Example: entries effective from day 10 and day 20 with a header date of
                // day 15 select the day-10 entry.
                var _rateList = rateList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= SeDate).Where(rd => rd.PriceList.Id.Equals(_viewModel._headerData.PriceList.Id));
                var lstRateList = _rateList.ToList();
                if (lstRateList.Count > 0)
                {
                    // MRP is set before Rate. Setting Rate runs the Qty/Rate branch, so the MRP
                    // comparison figures use the new MRP.
                    MRP = lstRateList[0].MRP;
                    Rate = lstRateList[0].Rate;
                    // When this option is on, the row takes the footer's bill discount rate
                    // instead of the price entry's own rate.
                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                    {
                        DiscRate = _viewModel._footerData.BillDiscRate;
                    }
                    else
                    {
                        DiscRate = lstRateList[0].DiscRate;
                    }
                }
                else
                {
                    // No applicable price: MRP and Rate are zeroed, and the discount follows the
                    // same option as above.
                    MRP = 0;
                    Rate = 0;
                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                    {
                        DiscRate = _viewModel._footerData.BillDiscRate;
                    }
                    else
                    {
                        DiscRate = 0;
                    }
                }
            }
            else
            {
                // Same fallback when the model has no rate entries at all.
                MRP = 0;
                Rate = 0;
                if (LoginUserOptions.CalculateRowWiseBillDiscRateInSales)
                {
                    DiscRate = _viewModel._footerData.BillDiscRate;
                }
                else
                {
                    DiscRate = 0;
                }
            }            
        }
        /// <summary>
        /// Sets tax accounts and rates from the taxes of the selected vehicle model
        /// </summary>
        public void SetTaxRates()
        {
            // Taxes are chosen as of the voucher header's date and tax class.
            var SeDate = _viewModel._headerData.Date;
            var taxClassUId = _viewModel._headerData.TaxClass;
            TalleTor.DataModel.TaxRatesData resultantTax;
            var taxList = lh.GetVehicleModelTaxesListByVehicleModelId(VehicleModel.Id);
            if (taxList != null && taxList.Count > 0)
            {
                // Sorts newest first, then keeps entries effective by the header date and in the
                // header's tax class. Element 0 is the latest applicable tax.
                var _taxList = taxList.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= SeDate).Where(vd => vd.TaxClass.Id.Equals(taxClassUId.Id));
                var lstTaxList = _taxList.ToList();
                // Also needs the session's tax rate list to be non-empty, since the actual rates
                // are looked up there.
                if (lstTaxList != null && lstTaxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    // Finds the session tax rate record whose BaseData.Id matches the chosen tax
                    // entry's TaxRates id.
                    var _taxRates = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(lstTaxList[0].TaxRates.Id)).ToList();
                    if (_taxRates.Count > 0)
                    {
                        resultantTax = _taxRates[0];
                        // Remembers the tax type of the matched record.
                        taxTypeId = resultantTax.TaxTypeId;
                        TalleTor.Helpers.GSTHelper _gstHelper = new TalleTor.Helpers.GSTHelper();
                        if (_gstHelper.IsGSTTaxTypeId(resultantTax))
                        {
                            decimal _stRate;
                            // GST type: the helper returns the VAT rate and outputs the ST rate,
                            // and CST is zero. Cess takes the record's EdCessRate.
                            VATRate = _gstHelper.SetProductGSTTaxes(resultantTax, grossMinusDisc, qty, out _stRate);
                            STRate = _stRate;
                            CSTRate = 0;
                            CessRate = resultantTax.EdCessRate;
                        }
                        else if (_gstHelper.IsIGSTTaxType(resultantTax))
                        {
                            // IGST type: the helper's result goes into CSTRate, and VAT and ST are
                            // zero.
                            CSTRate = _gstHelper.SetProductIGSTTaxes(resultantTax, grossMinusDisc, qty);
                            VATRate = 0;
                            STRate = 0;
                            CessRate = resultantTax.EdCessRate;
                        }
                        else
                        {
                            // Other tax types copy the record's VAT, CST and ST rates directly and
                            // set no cess.
                            VATRate = resultantTax.VATRate;
                            CSTRate = resultantTax.CSTRate;
                            STRate = resultantTax.STRate;
                            CessRate = 0;
                        }
                        // When the tax does not post to the sales account, each tax account id
                        // comes from the record's sales-side accounts.
                        if (resultantTax.DoesNotPostToSalesAccount)
                        {
                            STAccountId = resultantTax.ServiceTaxAccountIdForSales;
                            VATAccountId = resultantTax.VATAccountIdForSales;
                            CSTAccountId = resultantTax.CSTAccountIdForSales;
                            CessAccountId = resultantTax.EdCessAccountIdForSales;
                        }
                        else
                        {
                            // Otherwise each tax with a positive rate posts to the contra
                            // account's id.
                            if (STRate > 0) STAccountId = contraAccount.BaseData.Id;
                            if (VATRate > 0) VATAccountId = contraAccount.BaseData.Id;
                            if (CSTRate > 0) CSTAccountId = contraAccount.BaseData.Id;
                            if (CessRate > 0) CessAccountId = contraAccount.BaseData.Id;
                        }
                    }
                    else
                    {
                        // No matching rate record: all rates and the tax type are zeroed.
                        VATRate = 0;
                        CSTRate = 0;
                        STRate = 0;
                        CessRate = 0;
                        taxTypeId = 0;
                    }
    }
                else
                {
                    // No tax entry applies for the date and class, or the session list is empty:
                    // rates are zeroed.
                    VATRate = 0;
                    CSTRate = 0;
                    STRate = 0;
                    CessRate = 0;
                }
            }
            else
            {
                // Same fallback when the model has no tax entries.
                VATRate = 0;
                CSTRate = 0;
                STRate = 0;
                CessRate = 0;
            }
        }
        /// <summary>
        /// Gets the assessable amount
        /// </summary>
        decimal GetAssessableValue()
        {
            // Inclusive mode extracts the pre-tax amount from the discounted total. It divides by
            // 100 plus the sum of all rates.
            if (_viewModel._headerData.Inclusive)
            {
                // Example: gross 1180, no discount, VAT 9 and ST 9 gives 1180 × 100 / 118 = 1000.
                return ((gross - (gross * discRate) / 100M) * 100) / (100 + vatRate + cstRate + stRate+ cessRate);
            }
            // Exclusive mode uses the gross less the discount amount directly.
            return Gross - Disc;
        }
        private bool isDiscHit = false;
        /// <summary>
        /// True only during DiscData. The Disc branch checks it to avoid re-entering the
        /// back-calculation.
        /// </summary>
        private bool isDiscRateHit = false;
        /// <summary>
        /// Derives DiscRate from the discount amount and gross, guarding against the DiscRate
        /// branch writing Disc back into this routine.
        /// </summary>
        public void DiscData()
        {
            if(!isDiscRateHit)
            {
            isDiscRateHit = true;
            // Example: disc 50 on gross 1000 gives DiscRate 5. The DiscRate branch then sets Disc
            // to round(1000 × 5 / 100, 2) = 50, skipping the Disc branch.
            if (disc > decimal.Zero && gross>decimal.Zero)
                {
                    DiscRate = (disc/gross) * 100M;
                }
                else
                {
                    // A zero or negative discount, or no gross, resets Disc to zero. DiscRate is
                    // cleared only when gross is positive.
                    Disc = decimal.Zero;
                    if (gross > decimal.Zero) DiscRate = decimal.Zero;
                }
            // Clearing the flag afterwards lets later user edits of Disc recompute again.
            isDiscRateHit = false;
            }
        }
        /// <summary>
        /// Gets the gross amount after checking the base unit setting
        /// </summary>
        decimal GetGross()
        {
            // The option chooses base quantity over entered quantity. On the Qty/Rate path the two
            // are equal, because QtyInBase is copied from qty first.
            if (LoginUserOptions.CalculateRateOnBaseQtyInSales)
            {
                return qtyInBase * rate;
            }
            else return qty * rate;
        }
        #endregion
        #endregion
    }
}
