/*
 * Holds the header fields of one production replanning stage execution as bindable state for a
 * data-binding view. Each notifying property stores into a private field and then calls one shared
 * notifier with its own name. When a listener is attached, that notifier also puts a fresh empty
 * instance back into a reference property that was set to null, so bound code keeps an object to
 * read. The field initializers supply every default, so a new instance needs no setup calls before
 * binding.
 */
using System;
using System.Collections.Generic;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary> For Production For Replanning Stages Execution Header Data</summary>
    public class ProductionFENTAZAStagesExecutionHeaderData : INotifyPropertyChanged
    {
        #region --Constructor--
        /// <summary>
        /// Empty because the field initializers below already set every default, and they run
        /// before this body.
        /// </summary>
        public ProductionFENTAZAStagesExecutionHeaderData()
        {

        }
        #endregion --Constructor--

		#region -- class members --
        /// <summary>
        /// Both integer settings start at 0 and raise a change with their own name on every set,
        /// even when the value is unchanged.
        /// </summary>
        public int ReplanningAutoGenerationForConfiguration { get { return replanningAutoGenerationForConfiguration; } set { replanningAutoGenerationForConfiguration = value; FirePropertyChanges("ReplanningAutoGenerationForConfiguration"); } }
        public int ReplanningAutoGeneration { get { return replanningAutoGeneration; } set { replanningAutoGeneration = value; FirePropertyChanges("ReplanningAutoGeneration"); } }
        public CommonMstData Color { get { return color; } set { color = value; FirePropertyChanges("Color"); } }
        public BarcodePolicyMstData BarcodePolicy { get { return barcodePolicy; } set { barcodePolicy = value; FirePropertyChanges("BarcodePolicy"); } }
        public CommonMstData SizeSet { get { return sizeSet; } set { sizeSet = value; FirePropertyChanges("SizeSet"); } }
        public string PlanningVNo { get { return planningVNo; } set { planningVNo = value; FirePropertyChanges("PlanningVNo"); } }
        /// <summary>
        /// Public field, not a property: replacing the list or changing its items raises no
        /// PropertyChanged, so a bound view must be refreshed by other means.
        /// </summary>
        public List<ProductsSizeWiseQtyData> SizesDataSource = new List<ProductsSizeWiseQtyData>();
        public List<decimal> RejectedQtyList = new List<decimal>();
        public CommonMstData Product { get { return product; } set { product = value; FirePropertyChanges("Product"); } }
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanges("Qty"); } }
        /// <summary>
        /// Formats the same date field that Date sets. For a day 5 in month 3, dd gives 05 and MM
        /// gives 03, so these forms differ only in the order of year, month and day. Setting Date
        /// raises only "Date", so these derived strings are not announced by name.
        /// </summary>
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }
        /// <summary>
        /// Produces the same yyyy-MM-dd text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        public string VoucherSeries { get { return voucherSeries; } set { voucherSeries = value; FirePropertyChanges("VoucherSeries"); } }
        public int VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanges("VoucherNo"); } }
        /// <summary>
        /// Plain auto-property, so unlike its neighbours it raises no change event.
        /// </summary>
        public string VoucherSeriesNo { get; set; }
        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanges("RefBillNo"); } }
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanges("Date"); } }
        public string Broker { get { return broker; } set { broker = value; FirePropertyChanges("Broker"); } }
        public string Waybill { get { return waybill; } set { waybill = value; FirePropertyChanges("Waybill"); } }
        public string Vehicle { get { return vehicle; } set { vehicle = value; FirePropertyChanges("Vehicle"); } }
        public string Driver { get { return driver; } set { driver = value; FirePropertyChanges("Driver"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanges("Remarks"); } }
        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanges("LastVNo"); } }
        public string PendingId { get { return pendingId; } set { pendingId = value; FirePropertyChanges("PendingId"); } }
        public CommonMstData Branch { get { return branch; } set { branch = value; FirePropertyChanges("Branch"); } }
        public CommonMstData Location { get { return location; } set { location = value; FirePropertyChanges("Location"); } }
        public CommonMstData VoucherType { get { return voucherType; } set { voucherType = value; FirePropertyChanges("VoucherType"); } }
        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanges("Executive"); } }
        public DateTime RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanges("RefBillDate"); } }
        /// <summary>
        /// Read-only view of refBillDate; it is not announced when RefBillDate changes.
        /// </summary>
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanges("Currency"); } }
        #endregion -- class members --

        #region -- class private members --
        /// <summary>
        /// Both dates take the clock time at the moment the instance is created, not when it is
        /// later shown or saved.
        /// </summary>
        DateTime date = DateTime.Now;
        DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// Each instance gets its own empty master objects, so these properties start non-null even
        /// before any listener attaches.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        CommonMstData location = new CommonMstData();
        CommonMstData voucherType = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        CommonMstData currency = new CommonMstData();
        CommonMstData product = new CommonMstData();
        CommonMstData sizeSet = new CommonMstData();
        string refBillNo = string.Empty;
        string remarks = string.Empty;
        string broker = string.Empty;
        string waybill = string.Empty;
        string vehicle = string.Empty;
        string driver = string.Empty;
        string pendingId = string.Empty;
        string lastVNo = string.Empty;
        string voucherSeries = string.Empty;
        int voucherNo = 0;
        decimal qty = 0;
        string planningVNo = string.Empty;
        BarcodePolicyMstData barcodePolicy = new BarcodePolicyMstData();
        CommonMstData color = new CommonMstData();
        int replanningAutoGeneration = 0;
        int replanningAutoGenerationForConfiguration = 0;
        #endregion -- class private members --

        #region - property changed -
        /// <summary>
        /// Raised by FirePropertyChanges with the exact property name, which a binding matches
        /// against its path.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event first and then applies the null check, so listeners see the null value
        /// briefly. Setting the property again from inside this method re-enters it once, and that
        /// nested call stops because the value is no longer null.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber the method returns at once, so a property set to null stays null
            // until a listener exists.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Covers Branch, BarcodePolicy, SizeSet, Location, Executive, VoucherType,
                    // Currency and Product. Color is not in this chain, so Color can stay null.
                    // With a listener, setting Branch to null raises "Branch" twice: once for null
                    // and once for the new empty instance.
                    if (propertyName.ToString() == "Branch") { if (Branch == null) { Branch = new CommonMstData(); } }
                    else if (propertyName.ToString() == "BarcodePolicy") { if (BarcodePolicy == null) { BarcodePolicy = new BarcodePolicyMstData(); } }
                    else if (propertyName.ToString() == "SizeSet") { if (SizeSet == null) { SizeSet = new CommonMstData(); } }
                    else if (propertyName.ToString() == "Location") { if (Location == null) { Location = new CommonMstData(); } }
                    else if (propertyName.ToString() == "Executive") { if (Executive == null) { Executive = new CommonMstData(); } }
                    else if (propertyName.ToString() == "VoucherType") { if (VoucherType == null) { VoucherType = new CommonMstData(); } }
                    else if (propertyName.ToString() == "Currency") { if (Currency == null) { Currency = new CommonMstData(); } }
                    else if (propertyName.ToString() == "Product") { if (Product == null) { Product = new CommonMstData(); } }
                }
            }
        }
        #endregion - property changed -
    }
}
