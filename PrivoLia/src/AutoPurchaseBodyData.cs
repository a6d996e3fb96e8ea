/*
 * Holds one line of a vehicle purchase entry as a bindable object: item details, quantities,
 * prices, tax rates and amounts, plus header-style fields such as dates, transport details and
 * vehicle specs. Every property setter stores its value and calls FirePropertyChanged, which
 * raises PropertyChanged and then, keyed on the property name, either replaces a null master
 * reference with an empty one or recomputes the values that depend on it. Choosing a vehicle model
 * loads its specs, tax rates, price and HSN. A quantity or price change flows through Gross, Disc
 * and GrossMinusDisc to the tax rates and CalcAssVal, and ends by computing tax amounts, AssVal
 * and Net and asking the owning AutoPurchaseViewModel to update its footer. The view model's
 * header data supplies the date, tax class, price list, inclusive flag and contra account, so it
 * must be in place before any of these properties change.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Each instance is tied to the view model given to its constructor, because almost every
    /// recalculation reads that view model's header settings or writes lists back to it.
    /// </summary>
    public class AutoPurchaseBodyData : INotifyPropertyChanged
    {
        #region Header UI Properties
        /// <summary>
        /// Starts with an empty handler that outside code cannot remove, so the null check in
        /// FirePropertyChanged always passes and the dependency logic runs even when nothing is
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Unlike the other properties, RNo raises no change notification and starts no
        /// recalculation.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// The text properties start as empty strings rather than null; most only raise change
        /// notification and feed no calculation.
        /// </summary>
        private string description = string.Empty;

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
        private string productCategory = string.Empty;

        public string ProductCategory
        {
            get { return productCategory; }
            set { productCategory = value; FirePropertyChanged("ProductCategory"); }
        }
        private string productBrand = string.Empty;

        public string ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; FirePropertyChanged("ProductBrand"); }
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
        /// Master references start as empty instances. Setting Color to null is undone in
        /// FirePropertyChanged, which assigns a fresh CommonMstData and so raises a second
        /// notification under the same name.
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
        /// Setting this is the entry point for loading a model: FirePropertyChanged then fetches
        /// its specs, tax rates, price and HSN. Set Unit first, because the price lookup only
        /// matches rates recorded for the current unit.
        /// </summary>
        private CommonMstData vehicleModel = new CommonMstData();

        public CommonMstData VehicleModel
        {
            get { return vehicleModel; }
            set { vehicleModel = value; FirePropertyChanged("VehicleModel"); }
        }
        /// <summary>
        /// Changing it reruns SetModelTaxes, because tax account ids can be taken from this
        /// account's BaseData.Id.
        /// </summary>
        private PartyMstData contraAccount = new PartyMstData();

        public PartyMstData ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; FirePropertyChanged("ContraAccount"); }
        }

        /// <summary>
        /// Changing Qty or Rate recomputes Gross as Qty times Rate and then the discount, taxable
        /// base and totals; with Qty 2 and Rate 500, Gross becomes 1000.
        /// </summary>
        private decimal qty = 0;

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        private decimal cf = 0;

        public decimal CF
        {
            get { return cf; }
            set { cf = value; FirePropertyChanged("CF"); }
        }

        /// <summary>
        /// Set equal to Qty by the Qty and Rate branch of FirePropertyChanged.
        /// </summary>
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
        /// Derived by the Qty and Rate branch; FirePropertyChanged has no branch for Gross, so
        /// setting it directly starts no recalculation.
        /// </summary>
        private decimal gross = 0;

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        /// <summary>
        /// Changing it sets Disc to Gross times DiscRate over 100, rounded to two places: Gross
        /// 1000 at 5 gives 50. A zero rate sets Disc to exactly zero.
        /// </summary>
        private decimal discRate = 0;

        public decimal DiscRate
        {
            get { return discRate; }
            set { discRate = value; FirePropertyChanged("DiscRate"); }
        }

        /// <summary>
        /// Any Disc change, derived or typed, sets GrossMinusDisc to Gross minus Disc and
        /// recomputes CalcAssVal, so a typed amount stands until DiscRate, Qty or Rate changes
        /// again.
        /// </summary>
        private decimal disc = 0;

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        /// <summary>
        /// Each change to STRate, VATRate, CSTRate or CessRate recomputes CalcAssVal, because in
        /// inclusive mode these rates form the divisor of the taxable base.
        /// </summary>
        private decimal stRate = 0;

        public decimal STRate
        {
            get { return stRate; }
            set { stRate = value; FirePropertyChanged("STRate"); }
        }

        /// <summary>
        /// Computed in the CalcAssVal branch as the unrounded taxable base times STRate over 100,
        /// rounded to two places; VAT, CST and Cess follow the same pattern with their own rates.
        /// </summary>
        private decimal st = 0;

        public decimal ST
        {
            get { return st; }
            set { st = value; FirePropertyChanged("ST"); }
        }

        /// <summary>
        /// FirePropertyChanged has no branch for EdCessRate or SHEdCessRate and neither rate enters
        /// GetAssessableValue; only the EdCess and SHEdCess amounts are added into Net.
        /// </summary>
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
        /// Rounded to two places; in inclusive mode it is AssVal plus all tax amounts, otherwise
        /// the unrounded taxable base plus all tax amounts.
        /// </summary>
        private decimal net = 0;

        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

        /// <summary>
        /// The pending-reference properties only store values and notify; no branch of
        /// FirePropertyChanged reacts to them.
        /// </summary>
        private int pendingTypeId;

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
        private long pendingId;
        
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

        #region Hidden UI Properties
        /// <summary>
        /// Setting it reruns SetModelTaxes, because the GST and IGST helpers receive the discounted
        /// amount and the quantity when they produce the rates.
        /// </summary>
        private decimal grossMinusDisc = 0;

        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
        }
        
        /// <summary>
        /// Holds the taxable base rounded to two places. Setting it is the last step of every
        /// recalculation chain: it computes the tax amounts, AssVal and Net and refreshes the
        /// footer.
        /// </summary>
        private decimal calcAssVal = 0;

        public decimal CalcAssVal
        {
            get { return calcAssVal; }
            set { calcAssVal = value; FirePropertyChanged("CalcAssVal"); }
        }

        private decimal totalST = 0;

        public decimal TotalST
        {
            get { return totalST; }
            set { totalST = value; FirePropertyChanged("TotalST"); }
        }
        
        #endregion
        #endregion

        #region Header Data Sources

        /// <summary>
        /// A null VehicleType is replaced with an empty CommonMstData by FirePropertyChanged.
        /// </summary>
        private CommonMstData vehicleType = new CommonMstData();
        public CommonMstData VehicleType
        {
            get { return vehicleType; }
            set { vehicleType = value; FirePropertyChanged("VehicleType"); }
        }
        /// <summary>
        /// A null Make is replaced with an empty PartyMstData by FirePropertyChanged.
        /// </summary>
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
        /// Defaults to the moment of construction. The tax and rate lookups read the header's Date,
        /// not this one.
        /// </summary>
        private DateTime date = DateTime.Now;

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }
        /// <summary>
        /// The custom format has literal hyphens, so the text does not depend on the current
        /// culture's date separator; the other AsString properties use the same format.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString(@"yyyy-MM-dd"); }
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
        /// <summary>
        /// A null VoucherType is replaced with an empty CommonMstData by FirePropertyChanged.
        /// </summary>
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
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString(@"yyyy-MM-dd"); }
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
            get { return lrDate.ToString(@"yyyy-MM-dd"); }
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
        
        /// <summary>
        /// Agent and Transporter have no null replacement branch in FirePropertyChanged, unlike the
        /// other master references.
        /// </summary>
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
            get { return dueDate.ToString(@"yyyy-MM-dd"); }
        }

        /// <summary>
        /// UnladenWeight and the body and axle fields below are filled by SetVehicleProperties from
        /// the model's info record when the model changes.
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
        /// <summary>
        /// Division, Reason and CostCentre each get an empty CommonMstData in place of null.
        /// </summary>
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

        private decimal cessRate=0;

        public decimal CessRate
        {
            get { return cessRate; }
            set { cessRate = value; FirePropertyChanged("CessRate"); }
        }

        private decimal cess=0;

        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess"); }
        }

        /// <summary>
        /// Set by SetModelTaxes from the matched tax rate record. It is reset to zero only when the
        /// session list has no record with the matching id; the other fallback paths leave it
        /// unchanged.
        /// </summary>
        public int taxTypeId = 0;

        /// <summary>
        /// Filled by SetModelTaxes: from the rate record's purchase accounts when that record does
        /// not post to the purchase account, otherwise from the contra account's id for each
        /// positive rate. Nothing here clears them, so ids from an earlier model remain when rates
        /// drop to zero.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long CessAccountId = 0;
        
        /// <summary>
        /// Final taxable value set in the CalcAssVal branch; in inclusive mode it is adjusted so
        /// that AssVal plus the tax amounts comes back to the discounted gross.
        /// </summary>
        private decimal assVal = 0;

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        /// <summary>
        /// Set from the base unit record that shares the vehicle model's id.
        /// </summary>
        private string hSN = string.Empty;

        public string HSN
        {
            get { return hSN; }
            set { hSN = value; FirePropertyChanged("HSN"); }
        }
        
        /// <summary>
        /// Replacing the collection through this setter raises no change notification, so listeners
        /// are only told about changes made inside the existing collection.
        /// </summary>
        private ObservableCollection<ChassisData> chassisDataSource = new ObservableCollection<ChassisData>();

        public ObservableCollection<ChassisData> ChassisDataSource
        {
            get { return chassisDataSource; }
            set { chassisDataSource = value; }
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Owning view model: read for header settings (Date, TaxClass, PriceList, Inclusive,
        /// ContraAccount), given the fetched tax and rate lists, and told to update its footer
        /// after each recalculation.
        /// </summary>
        AutoPurchaseViewModel _viewModel;
        /// <summary>
        /// viewModel must be non-null with its _headerData set before any recalculating property
        /// changes, because those paths dereference it without checks.
        /// </summary>
        public AutoPurchaseBodyData(AutoPurchaseViewModel viewModel) 
        {
            _viewModel = viewModel;
            lh = new ListHelper();
        }

        /// <summary>
        /// ListHelper created once in the constructor and used to fetch the vehicle model's tax and
        /// rate lists.
        /// </summary>
        ListHelper lh;

        #endregion

        #region Fire Property Changed

        /// <summary>
        /// Subscribers are notified first and derived values are updated afterwards. Every setter
        /// calls this even when the value is unchanged, and derived setters call it again, so one
        /// edit cascades: a Qty change reaches SetModelTaxes and the CalcAssVal branch several
        /// times before it returns. Calling it from outside with a property name forces the same
        /// recalculation.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Unrounded base, local to this call and shadowing the field; branches store
                    // it into CalcAssVal rounded to two places.
                    decimal calcAssVal = 0;
                    if (propertyName.Equals("VehicleModel"))
                    {
                        // Replacing a null model re-enters this method and runs the whole model
                        // branch for the empty instance; the outer call then continues and runs it
                        // again.
                        if (this.VehicleModel == null)
                            this.VehicleModel = new CommonMstData();
                        // Specs come first, then tax rates, then price. Setting Rate and DiscRate
                        // triggers the Qty/Rate and DiscRate branches, which reach GrossMinusDisc
                        // and rerun SetModelTaxes with the new discounted amount.
                        SetVehicleProperties(VehicleModel.Id);
                        SetModelTaxes();
                        SetRateAndDiscRateByChangeOfModel();
                        if (VehicleModel != null)
                        {
                            // A new helper is created on every model change to read the base unit
                            // record with the model's id.
                            MstBaseUnitData unitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(VehicleModel.Id);
                            HSN = unitData.HSN;
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (this.Unit == null)
                            this.Unit = new CommonMstData();
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        if (this.Color == null)
                            this.Color = new CommonMstData();
                    }
                    else if (propertyName.Equals("Location"))
                    {
                        if (this.Location == null)
                            this.Location = new CommonMstData();
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (this.Executive == null)
                            this.Executive = new CommonMstData();
                    }
                    else if (propertyName.Equals("VehicleType"))
                    {
                        if (this.VehicleType == null)
                            this.VehicleType = new CommonMstData();
                    }
                    else if (propertyName.Equals("Make"))
                    {
                        if (this.Make == null)
                            this.Make = new PartyMstData();
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (this.Size == null)
                            this.Size = new CommonMstData();
                    }
                    else if (propertyName.Equals("ContraAccount"))
                    {
                        if (this.ContraAccount == null)
                            this.ContraAccount = new PartyMstData();
                        SetModelTaxes();
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (this.Party == null)
                            this.Party = new PartyMstData();
                    }
                    else if (propertyName.Equals("VoucherType"))
                    {
                        if (this.VoucherType == null)
                            this.VoucherType = new CommonMstData();
                    }
                    else if (propertyName.Equals("Division"))
                    {
                        if (this.Division == null)
                            this.Division = new CommonMstData();
                    }
                    else if (propertyName.Equals("Reason"))
                    {
                        if (this.Reason == null)
                            this.Reason = new CommonMstData();
                    }
                    else if (propertyName.Equals("CostCentre"))
                    {
                        if (this.CostCentre == null)
                            this.CostCentre = new CommonMstData();
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Disc is rounded, and its setter sets GrossMinusDisc from that rounded
                        // value; this branch then assigns GrossMinusDisc again from the unrounded
                        // discount. Gross 999 at 2.5 gives Disc 24.98 but GrossMinusDisc 974.025.
                        // Math.Round without a mode rounds midpoints to even, so 0.125 becomes
                        // 0.12.
                        QtyInBase = Qty;
                        Gross = GetGross();
                        Disc = Math.Round(gross * discRate / 100, 2);
                        GrossMinusDisc = gross - ((gross * discRate) / 100);
                        calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A zero rate assigns exactly zero instead of computing it; either way the
                        // Disc branch then runs.
                        if (DiscRate != decimal.Zero)
                        {
                            Disc = Math.Round(gross * discRate / 100, 2);
                        }
                        else
                        {
                            Disc = decimal.Zero;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // Uses the rounded Disc amount directly, unlike the Qty and Rate branch.
                        GrossMinusDisc = gross - disc;
                        calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        // The four rate branches are identical: a new rate changes the inclusive
                        // divisor, so the base is recomputed.
                        calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);
                    }
                    else if (propertyName.Equals("CessRate"))
                    {
                        calcAssVal = GetAssessableValue();
                        CalcAssVal = Math.Round(calcAssVal, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // The discounted amount is an input to the GST and IGST rate helpers, so
                        // rates are refreshed whenever it changes.
                        SetModelTaxes();
                    }
                    else if (propertyName.Equals("CalcAssVal"))
                    {
                        // Recomputes the unrounded base instead of reading the rounded CalcAssVal,
                        // so tax amounts are taken at full precision. Exclusive example: base 1000
                        // with VATRate 9 and STRate 9 gives VAT 90, ST 90, AssVal 1000 and Net
                        // 1180.
                        calcAssVal = GetAssessableValue();
                        VAT = Math.Round(calcAssVal * VATRate / 100, 2);
                        CST = Math.Round(calcAssVal * CSTRate / 100, 2);
                        ST = Math.Round(calcAssVal * STRate / 100, 2);
                        Cess = Math.Round(calcAssVal * CessRate / 100, 2);
                        if (_viewModel._headerData.Inclusive)
                        {
                            // m is the gap between the discounted gross and the unrounded base
                            // plus rounded taxes; adding it makes AssVal absorb the rounding.
                            // GrossMinusDisc 100 with VAT and ST at 9 gives base 84.7458, VAT and
                            // ST 7.63 each, m about -0.0058, AssVal 84.74 and Net 100.00.
                            decimal m = GrossMinusDisc - (calcAssVal + ST + EdCess + SHEdCess + VAT + CST + Cess);
                            AssVal = Math.Round(calcAssVal + m, 2);
                            Net = Math.Round(AssVal + ST + EdCess + SHEdCess + VAT + CST + Cess, 2);
                        }
                        else
                        {
                            // Exclusive mode: taxes sit on top of the base, so Net exceeds the
                            // discounted gross by the tax amounts.
                            AssVal = Math.Round(calcAssVal, 2);
                            Net = Math.Round(calcAssVal + ST + EdCess + SHEdCess + VAT + CST + Cess, 2);
                        }

                        // Runs after every CalcAssVal change, so the footer is refreshed once per
                        // step of a cascade.
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Shares the header's contra account with this line when it has a positive id. Otherwise
        /// it assigns null, which FirePropertyChanged immediately replaces with an empty
        /// PartyMstData, and then assigns another empty instance; SetModelTaxes runs after each of
        /// these assignments.
        /// </summary>
        public void SetPurchaseAccountWhenAccountChanged()
        {
            if (this._viewModel._headerData.ContraAccount != null && this._viewModel._headerData.ContraAccount.BaseData.Id > 0)
            {
                this.ContraAccount = _viewModel._headerData.ContraAccount;
            }
            else
            {
                this.ContraAccount = null;
                this.ContraAccount = new PartyMstData();
            }
        }

        /// <summary>
        /// Plain product with no rounding: 2.5 units at 399.99 gives 999.975.
        /// </summary>
        private decimal GetGross()
        {
            return Qty * Rate;
        }

        /// <summary>
        /// The inclusive base is gross minus the Disc amount, divided by 100 plus the sum of all
        /// tax rates. The exclusive base is gross minus the Disc amount.
        /// With all rates at zero, the inclusive divisor is 100 and the base equals the discounted
        /// gross.
        /// </summary>
        private decimal GetAssessableValue()
        {
            // Reads the gross and disc fields, so Gross and Disc must already be current. Example:
            // gross 1180, Disc 0, VATRate 9 and STRate 9 give 1180 times 100 over 118, which is
            // 1000.
            if (_viewModel._headerData.Inclusive)
                return (gross - disc) * 100 / (100 + VATRate + CSTRate + STRate + CessRate);
            else
                return (gross - disc);
        }
        
        #region Mapping MstData
        /// <summary>
        /// Picks the most recent tax entry for the vehicle model that is effective on or before the
        /// header date and matches the header tax class, looks up its rate record in the session
        /// list by id, and sets the four rates and the tax account ids from it.
        /// </summary>
        public void SetModelTaxes()
        {
            DateTime headerDate = this._viewModel._headerData.Date;
            long taxClassId = this._viewModel._headerData.TaxClass.Id;
            // Reads VehicleModel.Id, so VehicleModel must be non-null; the fetched list replaces
            // any earlier one on the view model.
            this._viewModel.modelTaxesDataSource = lh.GetVehicleModelTaxesListByVehicleModelId(this.VehicleModel.Id);
            if (this._viewModel.modelTaxesDataSource != null && this._viewModel.modelTaxesDataSource.Count > 0)
            {
                // Sorting newest first before filtering leaves the latest qualifying entry at
                // index 0; entries effective after the header date are excluded.
                var collectionOfTaxes = this._viewModel.modelTaxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).
                    Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClassId));
                List<ItemTaxesData> taxList = collectionOfTaxes.ToList();
                if (taxList != null && taxList.Count > 0)
                {
                    if (LoginUserSession._taxRatesDataList.Count > 0)
                    {
                        // Only the first session record whose BaseData.Id matches the chosen
                        // entry's TaxRates.Id is used.
                        List<TalleTor.DataModel.TaxRatesData> taxRatesList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                        if (taxRatesList != null && taxRatesList.Count > 0)
                        {
                            TalleTor.DataModel.TaxRatesData taxRatesList1 = taxRatesList[0];
                            this.taxTypeId = taxRatesList1.TaxTypeId;
                            TalleTor.Helpers.GSTHelper gstHelper = new TalleTor.Helpers.GSTHelper();
                            // GST path: the helper receives the rate record, discounted amount and
                            // quantity, returning VATRate and giving STRate through its out value;
                            // CSTRate is zeroed and CessRate copies the record's EdCessRate.
                            if (gstHelper.IsGSTTaxTypeId(taxRatesList1))
                            {
                                decimal stAmt;
                                this.VATRate = gstHelper.SetProductGSTTaxes(taxRatesList1, this.grossMinusDisc, this.qty, out stAmt);
                                this.STRate = stAmt;
                                this.CSTRate = decimal.Zero;
                                this.CessRate = taxRatesList1.EdCessRate;
                            }
                            else if (gstHelper.IsIGSTTaxType(taxRatesList1))
                            {
                                // IGST path: the whole rate goes into CSTRate with VATRate and
                                // STRate zeroed; CessRate again comes from EdCessRate.
                                this.CSTRate = gstHelper.SetProductIGSTTaxes(taxRatesList1, this.grossMinusDisc, this.qty);
                                this.VATRate = decimal.Zero;
                                this.STRate = decimal.Zero;
                                this.CessRate = taxRatesList1.EdCessRate;
                            }
                            else
                            {
                                // Any other tax type copies the record's own VAT, ST and CST rates
                                // and sets no cess.
                                this.VATRate = taxRatesList1.VATRate;
                                this.STRate = taxRatesList1.STRate;
                                this.CSTRate = taxRatesList1.CSTRate;
                                this.CessRate = 0;
                            }
                            // Records that do not post to the purchase account name a purchase
                            // account for each tax; otherwise taxes post to the line's contra
                            // account.
                            if (taxRatesList1.DoesNotPostToPurchaseAccount)
                            {
                                this.VATAccountId = taxRatesList1.VATAccountIdForPurchase;
                                this.CSTAccountId = taxRatesList1.CSTAccountIdForPurchase;
                                this.STAccountId = taxRatesList1.ServiceTaxAccountIdForPurchase;
                                this.CessAccountId = taxRatesList1.EdCessAccountIdForPurchase;
                            }
                            else
                            {
                                // Only accounts whose rate is positive are updated; the others
                                // keep their earlier ids.
                                if (this.VATRate > 0)
                                    this.VATAccountId = contraAccount.BaseData.Id;
                                if (this.CSTRate > 0)
                                    this.CSTAccountId = contraAccount.BaseData.Id;
                                if (this.STRate > 0)
                                    this.STAccountId = contraAccount.BaseData.Id;
                                if (this.cessRate > 0)
                                    this.CessAccountId = contraAccount.BaseData.Id;
                            }
                        }
                        else
                        {
                            // Every fallback zeroes all four rates, and each assignment fires a
                            // CalcAssVal recalculation, so the totals drop the taxes; only this
                            // fallback also resets taxTypeId.
                            this.VATRate = decimal.Zero;
                            this.STRate = decimal.Zero;
                            this.CSTRate = decimal.Zero;
                            this.CessRate = decimal.Zero;
                            this.taxTypeId = 0;
                        }
                    }
                    else
                    {
                        // Reached when the session holds no tax rate records at all.
                        this.VATRate = decimal.Zero;
                        this.STRate = decimal.Zero;
                        this.CSTRate = decimal.Zero;
                        this.CessRate = decimal.Zero;
                    }
                }
                else
                {
                    // Reached when no entry for the model is effective by the header date within
                    // the header tax class.
                    this.VATRate = decimal.Zero;
                    this.STRate = decimal.Zero;
                    this.CSTRate = decimal.Zero;
                    this.CessRate = decimal.Zero;
                }
            }
            else
            {
                // Reached when the model has no tax entries or the lookup returned null.
                this.VATRate = decimal.Zero;
                this.STRate = decimal.Zero;
                this.CSTRate = decimal.Zero;
                this.CessRate = decimal.Zero;
            }
        }

        /// <summary>
        /// Same newest-first pattern as SetModelTaxes, filtered by the header price list and this
        /// line's Unit; without a match both Rate and DiscRate fall to zero.
        /// </summary>
        public void SetRateAndDiscRateByChangeOfModel()
        {
            DateTime headerDate = this._viewModel._headerData.Date;
            long headerPriceListId = this._viewModel._headerData.PriceList.Id;
            // Reads VehicleModel.Id and stores the fetched list on the view model, replacing any
            // earlier one.
            this._viewModel.modelRatesDataSource = lh.GetVehicleModelRatesListByVehicleModelId(this.VehicleModel.Id);
            if (this._viewModel.modelRatesDataSource != null && this._viewModel.modelRatesDataSource.Count > 0)
            {
                var collectionOfRates = this._viewModel.modelRatesDataSource.OrderByDescending(rd => rd.EffectiveFrom)
                    .Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                    .Where(rd => rd.Unit.Id.Equals(this.unit.Id));
                List<ItemRatesData> ratesList = collectionOfRates.ToList();
                if (ratesList.Count > 0)
                {
                    // Rate is set before DiscRate, so the first cascade still uses the old
                    // DiscRate; the DiscRate branch then recomputes Disc from the new one.
                    this.Rate = ratesList[0].Rate;
                    this.DiscRate = ratesList[0].DiscRate;
                }
                else
                {
                    this.Rate = decimal.Zero;
                    this.DiscRate = decimal.Zero;
                }
            }
            else
            {
                this.Rate = decimal.Zero;
                this.DiscRate = decimal.Zero;
            }
        }
        
        /// <summary>
        /// Fetches the model's info record by id through a stored procedure and copies six of its
        /// attributes onto this line; a non-positive id skips the call and leaves these values
        /// unchanged.
        /// </summary>
        public void SetVehicleProperties(long vehicleModelId)
        {
            DataConnHelper _dh = new DataConnHelper();
            try
            {
                if (vehicleModelId > 0)
                {
                    // The request has a Mst root holding one MstData element whose MstId attribute
                    // carries the model id.
                    XElement xmlData = new XElement("Mst",
                    new XElement("MstData", new XAttribute("MstId", vehicleModelId)));
                    string resultData = _dh.GetResultFromDataBase(SPName.ERPMST_VehicleModelInfoMstDataGetAllData.ToString(),
                        xmlData, TransType.MstModelInfo.ToString());
                    if (!string.IsNullOrEmpty(resultData))
                    {
                        XElement unitXML = XElement.Parse(resultData);
                        // Each child element is copied in turn, so with several rows the last
                        // one's values remain.
                        foreach (var item in unitXML.Elements())
                        {
                            // Convert.ToDecimal parses with the current culture. A missing
                            // attribute or unparsable number throws, and the empty catch ends the
                            // loop silently, keeping whatever was already assigned.
                            this.UnladenWeight = Convert.ToDecimal(item.Attribute("SubName").Value);
                            this.BodyType = item.Attribute("LocationOfRTA").Value;
                            this.FrontA = item.Attribute("VehicleKey").Value;
                            this.RearA = item.Attribute("Hypothecation").Value;
                            this.OtherAxle = item.Attribute("CubicCapacity").Value;
                            this.TandemAxle = item.Attribute("FuelUsed").Value;
                        }
                    }
                }
            }
            catch 
            { }
        }
        #endregion
    }
}
