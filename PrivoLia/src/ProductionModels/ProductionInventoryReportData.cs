/*
 * Holds one row or filter set of a production inventory report as an object that can be bound to a
 * view: each value lives in a private field with a starting default and is exposed by a public
 * property. Some setters call FireProperyChanged, which raises PropertyChanged and then applies
 * follow-up rules. Those rules put a new CommonMstData back whenever null is assigned to one of
 * the five reference properties, and they recompute Gross from Qty and EditRate when EditRate
 * changes. The other setters only store the value. The two yyyy-MM-dd strings are worked out from
 * FromDate and ToDate on every read.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// PropertyChanged is raised synchronously inside each notifying setter, so a handler runs
    /// before that setter returns and before any follow-up rule for the same property.
    /// </summary>
    public class ProductionInventoryReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start as empty strings rather than null, except lastVNo, which starts
        /// null.
        /// </summary>
        private String asAtDate = String.Empty; 
        private String date = String.Empty;
        /// <summary>
        /// Both range bounds take the clock time when the instance is built, so a new object spans
        /// a single moment until a caller sets them. The time of day is kept here and is dropped
        /// only by the yyyy-MM-dd getters.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private String branch = String.Empty;
        private String currency = String.Empty;
        private String exchangeRateType = String.Empty;
        /// <summary>
        /// Decimal fields start at zero; nothing in this class checks their sign or range.
        /// </summary>
        private Decimal exchangeRate = default(Decimal);
        private String location = String.Empty;
        private String storageBin = String.Empty;
        private String priceList = String.Empty;
        private String voucherType = String.Empty;
        private String executive = String.Empty;
        private String refBillNo = String.Empty;
        private String refBillDate = String.Empty;
        private String copyVNo = String.Empty;
        private String broker = String.Empty;
        private String waybill = String.Empty;
        private String vehicle = String.Empty;
        private String driver = String.Empty;
        private String remarks = String.Empty;
        private String product = String.Empty;
        private String description = String.Empty;
        private String code = String.Empty;
        private Decimal balance = default(Decimal);
        private String group = String.Empty;
        private String brand = String.Empty;
        private String category = String.Empty;
        private String subCategory = String.Empty;
        private String color = String.Empty;
        private String size = String.Empty;
        private String baseUnit = String.Empty;
        private String unit = String.Empty;
        private Decimal cF = default(Decimal);
        private Decimal qty = default(Decimal);
        private Decimal qtyInBase = default(Decimal);
        private Decimal rate = default(Decimal);
        private Decimal gross = default(Decimal);
        private String lineInfo = String.Empty;
        private String toBranch = String.Empty;
        private String toLocation = String.Empty;
        private String toStorageBin = String.Empty;
        private String contraAccount = String.Empty;
        private String taxClass = String.Empty;
        private String lRNo = String.Empty;
        private String lRDate = String.Empty;
        private String voucherNo = String.Empty;
        private String branchZone = String.Empty;
        private String toBranchZone = String.Empty;
        private String fromLocation = String.Empty;
        private Decimal grossInCC = default(Decimal);
        private String formula1 = String.Empty;
        private String formula2 = String.Empty;
        private String formula3 = String.Empty;
        private String transitBin = String.Empty;
        private String productGroup = String.Empty;
        /// <summary>
        /// PendingQty is not derived from RaisedQty or Qty here; each value is set on its own.
        /// </summary>
        private Decimal raisedQty = default(Decimal);
        private Decimal pendingQty = default(Decimal);
        private String dueDate = String.Empty;
        /// <summary>
        /// These five references start as new instances, and the notification rules replace any
        /// null assigned later. After every setter call, each of them therefore holds an object.
        /// </summary>
        private CommonMstData cBranch = new CommonMstData();
        private CommonMstData cPriceList = new CommonMstData();
        private CommonMstData cProductGroup = new CommonMstData();
        private CommonMstData finishedGood = new CommonMstData();
        private CommonMstData cProduct = new CommonMstData();
        /// <summary>
        /// The string name and the FinishedGood object are stored separately; setting one does not
        /// update the other.
        /// </summary>
        private String strFinishedGood = String.Empty;
        /// <summary>
        /// The only field whose change triggers a calculation: see the EditRate property.
        /// </summary>
        private Decimal editRate = default(Decimal);
        private Int32 select = 0;
        private Decimal edmRate = default(Decimal);
        private Decimal weight = default(Decimal);
        private String rawMaterial = String.Empty;
        private Decimal rmQty = default(Decimal);
        private Decimal rmCost = default(Decimal);
        /// <summary>
        /// Closing is not computed from Opening, InputQty and OutputQty in this class; callers set
        /// all four values.
        /// </summary>
        private decimal opening = default(decimal);
        private decimal inputQty = default(decimal);
        private decimal outputQty = default(decimal);
        private decimal closing = default(decimal);
        private string type = string.Empty;
        private string subType = string.Empty;
        private string style = string.Empty;
        private string variant = string.Empty;
        /// <summary>
        /// Unlike the other strings, this one is null until assigned, so readers of LastVNo may get
        /// null.
        /// </summary>
        private string lastVNo;

        /// <summary>
        /// From here down to GrossInCC, every setter notifies under the property's own name, except
        /// the three Formula properties, which pass a lower-case name.
        /// </summary>
        public String Code { get { return code; } set { code = value; FireProperyChanged("Code"); } }
        public String Type { get { return type; } set { type = value; FireProperyChanged("Type"); } }
        public String SubType { get { return subType; } set { subType = value; FireProperyChanged("SubType"); } }
        public String Style { get { return style; } set { style = value; FireProperyChanged("Style"); } }
        public String Variant { get { return variant; } set { variant = value; FireProperyChanged("Variant"); } }


        /// <summary>
        /// These four quantities notify independently. Changing one does not recompute or announce
        /// the others.
        /// </summary>
        public  Decimal Opening { get { return opening; } set { opening = value; FireProperyChanged("Opening"); } }
        public  Decimal InputQty { get { return inputQty; } set { inputQty = value; FireProperyChanged("InputQty"); } }
        public  Decimal OutputQty { get { return outputQty; } set { outputQty = value; FireProperyChanged("OutputQty"); } }
        public  Decimal Closing { get { return closing; } set { closing = value; FireProperyChanged("Closing"); } }


        /// <summary>
        /// RMQty and RMCost are separate values; no raw-material total is derived from them here.
        /// </summary>
        public Decimal RMQty { get { return rmQty; } set { rmQty = value; FireProperyChanged("RMQty"); } }
        public Decimal RMCost { get { return rmCost; } set { rmCost = value; FireProperyChanged("RMCost"); } }
        public String RawMaterial { get { return rawMaterial; } set { rawMaterial = value; FireProperyChanged("RawMaterial"); } }



        public Decimal EDMRate { get { return edmRate; } set { edmRate = value; FireProperyChanged("EDMRate"); } }
        public Decimal Weight { get { return weight; } set { weight = value; FireProperyChanged("Weight"); } }

        /// <summary>
        /// Setting this also sets Gross to Qty times the new value. For example, Qty 4 and EditRate
        /// 2.5 give Gross 10, and Qty 0 gives Gross 0. Set Qty first, because a later change to Qty
        /// does not recompute Gross.
        /// </summary>
        public Decimal EditRate { get { return editRate; } set { editRate = value; FireProperyChanged("EditRate"); } }

        /// <summary>
        /// Assigning null is reported once with null visible, then the follow-up rule stores a new
        /// empty instance and reports again.
        /// </summary>
        public CommonMstData CProduct { get { return cProduct; } set { cProduct = value; FireProperyChanged("CProduct"); } }

        public String StrFinishedGood { get { return strFinishedGood; } set { strFinishedGood = value; FireProperyChanged("StrFinishedGood"); } }

        public Int32 Select { get { return select; } set { select = value; FireProperyChanged("Select"); } }

        /// <summary>
        /// FinishedGood follows the same null-replacement rule as CProduct, CProductGroup,
        /// CPriceList and CBranch.
        /// </summary>
        public CommonMstData FinishedGood { get { return finishedGood; } set { finishedGood = value; FireProperyChanged("FinishedGood"); } }
        public CommonMstData CProductGroup { get { return cProductGroup; } set { cProductGroup = value; FireProperyChanged("CProductGroup"); } }

        public CommonMstData CPriceList { get { return cPriceList; } set { cPriceList = value; FireProperyChanged("CPriceList"); } }


        /// <summary>
        /// Handlers that read CBranch during a null assignment see null on the first notification
        /// and a new instance on the second.
        /// </summary>
        public CommonMstData CBranch
        {
            get { return cBranch; }
            set { cBranch = value; FireProperyChanged("CBranch"); }
        }
        public String DueDate { get { return dueDate; } set { dueDate = value; FireProperyChanged("DueDate"); } }
        public Decimal RaisedQty { get { return raisedQty; } set { raisedQty = value; FireProperyChanged("RaisedQty"); } }
        public Decimal PendingQty { get { return pendingQty; } set { pendingQty = value; FireProperyChanged("PendingQty"); } }
        public String ProductGroup { get { return productGroup; } set { productGroup = value; FireProperyChanged("ProductGroup"); } }
        public String TransitBin { get { return transitBin; } set { transitBin = value; FireProperyChanged("TransitBin"); } }
        public String Formula1 { get { return formula1; } set { formula1 = value; FireProperyChanged("formula1"); } }
        public String Formula2 { get { return formula2; } set { formula2 = value; FireProperyChanged("formula2"); } }
        public String Formula3 { get { return formula3; } set { formula3 = value; FireProperyChanged("formula3"); } }
        /// <summary>
        /// GrossInCC is independent of Gross and is not updated by the EditRate rule.
        /// </summary>
        public Decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FireProperyChanged("GrossInCC"); }
        }

        /// <summary>
        /// From here on, most setters only store the value and raise no event; only LastVNo,
        /// ToDate, FromDate, Gross, QtyInBase and Qty notify. Changes made in code to the others
        /// are not pushed to bound views.
        /// </summary>
        public String FromLocation
        {
            get { return fromLocation; }
            set { fromLocation = value; }
        }

        public String ToBranchZone
        {
            get { return toBranchZone; }
            set { toBranchZone = value; }
        }
        public String BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }
        public String VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        /// <summary>
        /// Notifies on change, but its value may be null because the field has no initial value.
        /// </summary>
        public String LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value;FireProperyChanged("LastVNo"); }
        }
        /// <summary>
        /// Formats FromDate on each read as a four-digit year, two-digit month and two-digit day,
        /// joined by hyphens, with the time dropped. It has no notification of its own, so a change
        /// to FromDate announces only "FromDate".
        /// </summary>
        public String FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Built the same way from ToDate, with the same lack of a separate notification.
        /// </summary>
        public String ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value;FireProperyChanged("ToDate"); }
        }
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FireProperyChanged("FromDate"); }
        }

        /// <summary>
        /// Auto-property that starts at 0 and raises no event.
        /// </summary>
        public Int32 RNo { get; set; }
        public String LRDate
        {
            get { return lRDate; }
            set { lRDate = value; }
        }
        /// <summary>
        /// Date-like values such as this one are kept as plain strings; nothing here parses or
        /// checks their format.
        /// </summary>
        public String LRNo
        {
            get { return lRNo; }
            set { lRNo = value; }
        }
        public String TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; }
        }
        public String ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; }
        }
        public String ToStorageBin
        {
            get { return toStorageBin; }
            set { toStorageBin = value; }
        }
        public String ToLocation
        {
            get { return toLocation; }
            set { toLocation = value; }
        }
        public String ToBranch
        {
            get { return toBranch; }
            set { toBranch = value; }
        }
        public String LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }
        /// <summary>
        /// Gross can be written directly or through the EditRate rule. Whichever write happens last
        /// wins, and either one raises "Gross".
        /// </summary>
        public Decimal Gross
        {
            get { return gross; }
            set { gross = value;FireProperyChanged("Gross"); }
        }
        /// <summary>
        /// Rate plays no part in the Gross rule, which uses EditRate, and setting it raises no
        /// event.
        /// </summary>
        public Decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        /// <summary>
        /// QtyInBase is not derived from Qty and CF here; callers supply it, and it notifies on
        /// change.
        /// </summary>
        public Decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value;FireProperyChanged("QtyInBase"); }
        }
        /// <summary>
        /// Changing Qty notifies but leaves Gross as it was until EditRate is set again.
        /// </summary>
        public Decimal Qty
        {
            get { return qty; }
            set { qty = value; FireProperyChanged("Qty"); }
        }
        public Decimal CF
        {
            get { return cF; }
            set { cF = value; }
        }
        public String Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        public String BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; }
        }
        public String Size
        {
            get { return size; }
            set { size = value; }
        }
        public String Color
        {
            get { return color; }
            set { color = value; }
        }
        public String SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; }
        }
        public String Category
        {
            get { return category; }
            set { category = value; }
        }
        public String Brand
        {
            get { return brand; }
            set { brand = value; }
        }
        public String Group
        {
            get { return group; }
            set { group = value; }
        }
        /// <summary>
        /// Balance is stored as given and is not computed from the quantity fields.
        /// </summary>
        public Decimal Balance
        {
            get { return balance; }
            set { balance = value; }
        }
        public String Description
        {
            get { return description; }
            set { description = value; }
        }
        public String Product
        {
            get { return product; }
            set { product = value; }
        }
        public String Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        public String Driver
        {
            get { return driver; }
            set { driver = value; }
        }
        public String Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; }
        }
        public String Waybill
        {
            get { return waybill; }
            set { waybill = value; }
        }
        public String Broker
        {
            get { return broker; }
            set { broker = value; }
        }
        public String CopyVNo
        {
            get { return copyVNo; }
            set { copyVNo = value; }
        }
        public String RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }
        public String RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }
        public String Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        public String VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }
        public String PriceList
        {
            get { return priceList; }
            set { priceList = value; }
        }
        public String StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; }
        }
        public String Location
        {
            get { return location; }
            set { location = value; }
        }
        public Decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; }
        }
        public String ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; }
        }
        public String Currency
        {
            get { return currency; }
            set { currency = value; }
        }
        public String Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        /// <summary>
        /// Date and AsAtDate are stored as strings, separate from the DateTime range bounds, and
        /// raise no event.
        /// </summary>
        public String Date
        {
            get { return date; }
            set { date = value; }
        }
        public String AsAtDate
        {
            get { return asAtDate; }
            set { asAtDate = value; }
        }
        /// <summary>
        /// Raised only by the notifying setters, with the name they pass.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged when a handler is attached, then applies follow-up rules to a
        /// few properties. The rules run whether or not anything is subscribed.
        /// </summary>
        private void FireProperyChanged(String propertyName)
        {
            // Only the event needs a handler; the null replacement and the Gross update below run
            // without one.
            if (!String.IsNullOrEmpty(propertyName))
            {
                // The event fires before the rules below, so a handler for "EditRate" still reads
                // the old Gross and then gets a separate "Gross" notification.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                // Each replacement assigns through the property, which calls this method again
                // with the same name. The second pass finds a non-null value and stops, so there
                // is no deeper recursion.
                if (propertyName == "CBranch")
                {
                    if (CBranch == null)
                    {
                        CBranch = new CommonMstData();
                    }
                }
                else
                    if (propertyName == "CPriceList")
                {
                    if (CPriceList == null)
                    {
                        CPriceList = new CommonMstData();
                    }
                }
                else
                    if (propertyName == "CProductGroup")
                {
                    if (CProductGroup == null)
                    {
                        CProductGroup = new CommonMstData();
                    }
                }
                else
                    if (propertyName == "FinishedGood")
                {
                    if (FinishedGood == null)
                    {
                        FinishedGood = new CommonMstData();
                    }

                }
                else
                    if (propertyName == "CProduct")
                {
                    if (CProduct == null)
                    {
                        CProduct = new CommonMstData();
                    }
                }
                else
                    if (propertyName == "EditRate")
                {
                    // Assigning through Gross raises "Gross" in turn. A product beyond the decimal
                    // range would throw OverflowException out of the EditRate setter after
                    // EditRate is already stored.
                    Gross = Qty * EditRate;
                }
            }
        }
    }
}
