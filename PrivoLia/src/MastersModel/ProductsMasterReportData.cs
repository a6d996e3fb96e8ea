/*
 * Holds one row of a products master report as a bindable object. It carries identity and
 * classification strings, rate and quantity decimals, stock levels and formula strings, plus three
 * object-valued fields that are created at construction. Each property stores its value, and many
 * setters then call FireProperyChanged with their name. That call raises PropertyChanged and, for
 * PriceList1 and Taxes, replaces a null just stored with a new CommonMstData. The two date-string
 * properties are computed on read from the stored DateTimes rather than kept as text.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// Quantities, levels and rates are independent stored values; AvlQty, for example, is not
    /// computed from BalanceQty, POQty or SOQty here.
    /// </summary>
    public class ProductsMasterReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start as string.Empty, so a new row prints blanks rather than null, though
        /// setters accept null.
        /// </summary>
        string product = string.Empty;
        string code = string.Empty;
        string productGroup = string.Empty;
        string baseUnit = string.Empty;
        string description = string.Empty;
        string brand = string.Empty;
        string category = string.Empty;
        string subCategory = string.Empty;
        string type = string.Empty;
        string subType = string.Empty;
        string style = string.Empty;
        string variant = string.Empty;
        string effectiveFrom = string.Empty;
        string priceList = string.Empty;
        string unit = string.Empty;
        /// <summary>
        /// Numeric fields are decimal and start at zero, so rate and quantity arithmetic done by
        /// callers stays exact in base ten.
        /// </summary>
        decimal nLC = 0;
        decimal minRate = 0;
        decimal maxRate = 0;
        decimal rate = 0;
        decimal mRP = 0;
        decimal discRate = 0;
        decimal balanceQty = 0;
        decimal qty = 0;

        /// <summary>
        /// Created eagerly so that PriceList1 is non-null on a new instance, and callers can read
        /// its members without a null check.
        /// </summary>
        CommonMstData priceList1 = new CommonMstData();

        PartyMstData headerBranch = new PartyMstData();
        /// <summary>
        /// date and asAtDate are each set from DateTime.Now at construction, time of day included,
        /// until a caller assigns them.
        /// </summary>
        DateTime date = DateTime.Now;
        string name = string.Empty;
        string taxesEffectiveFrom = string.Empty;
        CommonMstData taxes = new CommonMstData();
        /// <summary>
        /// taxClass and taxRate are strings, so no rate arithmetic or numeric validation happens
        /// here.
        /// </summary>
        string taxClass = string.Empty;
        string taxRate = string.Empty;

        string branch = string.Empty;
        string location = string.Empty;
        decimal reorderLevel = 0;
        decimal minLevel = 0;
        decimal maxLevel = 0;
        decimal avlQty = 0;
        DateTime asAtDate = DateTime.Now;

        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;
        decimal poQty = 0;
        decimal soQty = 0;

        /// <summary>
        /// An int starting at zero; its setter raises no event.
        /// </summary>
        int rNo = 0;
        string hSN = string.Empty;
        string barcodeType = string.Empty;
        string pLU = string.Empty;
        string consgmtNo = string.Empty;
        string styleNo = string.Empty;
        string expiryDate = string.Empty;
        decimal pRate = 0;
        decimal salesRate = 0;
        string eAN = string.Empty;
        /// <summary>
        /// EAN, PRate, SalesRate, ExpiryDate and HSN store without raising PropertyChanged, so a
        /// view bound to them refreshes only when it re-reads them.
        /// </summary>
        public string EAN {
            get {
                return this.eAN;
            }
            set {
                this.eAN = value;
            }
        }

        public decimal PRate {
            get {
                return this.pRate;
            }
            set {
                this.pRate = value;
            }
        }

        public decimal SalesRate {
            get {
                return this.salesRate;
            }
            set {
                this.salesRate = value;
            }
        }

        /// <summary>
        /// ExpiryDate is a string, so no date parsing, comparison or formatting happens on
        /// assignment.
        /// </summary>
        public string ExpiryDate {
            get {
                return this.expiryDate;
            }
            set {
                this.expiryDate = value;
            }
        }

        /// <summary>
        /// From here on, ConsgmtNo, StyleNo, PLU and BarcodeType notify listeners, unlike EAN and
        /// HSN.
        /// </summary>
        public string ConsgmtNo {
            get {
                return this.consgmtNo;
            }
            set {
                this.consgmtNo = value;
                this.FireProperyChanged("ConsgmtNo");
            }
        }

        public string StyleNo {
            get {
                return this.styleNo;
            }
            set {
                this.styleNo = value;
                this.FireProperyChanged("StyleNo");
            }
        }
        public string PLU {
            get {
                return this.pLU;
            }
            set {
                this.pLU = value;
                this.FireProperyChanged("PLU");
            }
        }
        public string BarcodeType {
            get {
                return this.barcodeType;
            }
            set {
                this.barcodeType = value;
                this.FireProperyChanged("BarcodeType");
            }
        }
        public string HSN {
            get {
                return this.hSN;
            }
            set {
                this.hSN = value;
            }
        }
        /// <summary>
        /// Formula1 to Formula5 are strings stored verbatim; nothing here parses or evaluates them.
        /// </summary>
        public string Formula1 {
            get {
                return this.formula1;
            }
            set {
                this.formula1 = value;
                this.FireProperyChanged("Formula1");
            }
        }

        public string Formula2 {
            get {
                return this.formula2;
            }
            set {
                this.formula2 = value;
                this.FireProperyChanged("Formula2");
            }
        }

        public string Formula3 {
            get {
                return this.formula3;
            }
            set {
                this.formula3 = value;
                this.FireProperyChanged("Formula3");
            }
        }

        public string Formula4 {
            get {
                return this.formula4;
            }
            set {
                this.formula4 = value;
                this.FireProperyChanged("Formula4");
            }
        }

        public string Formula5 {
            get {
                return this.formula5;
            }
            set {
                this.formula5 = value;
                this.FireProperyChanged("Formula5");
            }
        }
        /// <summary>
        /// Set independently of BalanceQty and Qty; a negative value is accepted as is.
        /// </summary>
        public decimal AvlQty {
            get {
                return this.avlQty;
            }
            set {
                this.avlQty = value;
                this.FireProperyChanged("AvlQty");
            }
        }

        public decimal POQty {
            get {
                return this.poQty;
            }
            set {
                this.poQty = value;
                this.FireProperyChanged("POQty");
            }
        }

        public decimal SOQty {
            get {
                return this.soQty;
            }
            set {
                this.soQty = value;
                this.FireProperyChanged("SOQty");
            }
        }
        /// <summary>
        /// Branch and Location are plain strings that notify, separate from the HeaderBranch
        /// object.
        /// </summary>
        public string Branch
        {
            get
            {                
                return this.branch;
            }
            set
            {
                this.branch = value;
                this.FireProperyChanged("Branch");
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
                this.FireProperyChanged("Location");
            }
        }

        /// <summary>
        /// Notifies only under the name AsAtDate. A view bound to AsAtDateAsyyyyMMdd is not told
        /// when AsAtDate changes.
        /// </summary>
        public DateTime AsAtDate
        {
            get
            {
                return asAtDate;
            }
            set
            {
                asAtDate = value;
                this.FireProperyChanged("AsAtDate");
            }
        }
        /// <summary>
        /// Reads through the AsAtDate property and applies the custom pattern yyyy-MM-dd with the
        /// time dropped; month 11, day 9 gives a string ending in -11-09.
        /// </summary>
        public string AsAtDateAsyyyyMMdd
        {
            get
            {
                return AsAtDate.ToString("yyyy-MM-dd");

            }
        }

        /// <summary>
        /// ReorderLevel, MinLevel and MaxLevel are independent; nothing keeps MinLevel at or below
        /// MaxLevel.
        /// </summary>
        public decimal ReorderLevel
        {
            get
            {
                return this.reorderLevel;
            }
            set
            {
                this.reorderLevel = value;
                this.FireProperyChanged("ReorderLevel");
            }
        }

        public decimal MinLevel
        {
            get
            {
                return this.minLevel;
            }
            set
            {
                this.minLevel = value;
                this.FireProperyChanged("MinLevel");
            }
        }

        public decimal MaxLevel
        {
            get
            {
                return this.maxLevel;
            }
            set
            {
                this.maxLevel = value;
                this.FireProperyChanged("MaxLevel");
            }
        }

        /// <summary>
        /// Raises no event, so neither Date nor DateAsyyyyMMdd refreshes in a bound view when it
        /// changes.
        /// </summary>
        public DateTime Date {
            get {
                return this.date;
            }
            set {
                this.date = value;
            }
        }

        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }

        /// <summary>
        /// Formats the date field directly on each read, in the same yyyy-MM-dd form as
        /// AsAtDateAsyyyyMMdd.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");

            }
        }

        public string TaxesEffectiveFrom {
            get {
                return taxesEffectiveFrom;
            }
            set {
                taxesEffectiveFrom = value;
                FireProperyChanged("TaxesEffectiveFrom");
            }
        }

        /// <summary>
        /// Created eagerly like PriceList1, but this setter stores whatever it is given, null
        /// included, and raises no event.
        /// </summary>
        public PartyMstData HeaderBranch {
            get {
                return this.headerBranch;
            }
            set {
                this.headerBranch = value;
            }
        }

        /// <summary>
        /// Storing null here with a subscriber attached leads to a second assignment.
        /// FireProperyChanged first announces PriceList1 with the null value, then sets a new
        /// CommonMstData through this setter, which announces PriceList1 again. With no
        /// subscribers, the null is kept.
        /// </summary>
        public CommonMstData PriceList1 {
            get {
                return this.priceList1;
            }
            set {
                this.priceList1 = value;
                this.FireProperyChanged("PriceList1");
            }
        }


        /// <summary>
        /// Same null handling as PriceList1: with a subscriber attached, a null assignment ends
        /// with a fresh CommonMstData after two notifications.
        /// </summary>
        public CommonMstData Taxes {
            get {
                return this.taxes;
            }
            set {
                this.taxes = value;
                this.FireProperyChanged("Taxes");
            }
        }

        /// <summary>
        /// A plain int with no notification; any value, negative included, is kept.
        /// </summary>
        public int RNo
        {
            get
            {
                return rNo;
            }
            set
            {
                rNo = value;
            }
        }
        /// <summary>
        /// Any decimal is accepted, and the setter neither rounds nor relates it to BalanceQty.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set {
                this.qty = value;
                FireProperyChanged("Qty");
            }
        }

        public decimal BalanceQty
        {
            get
            {
                return balanceQty;
            }
            set {
                this.balanceQty = value;
                FireProperyChanged("BalanceQty");
            }
        }

        /// <summary>
        /// DiscRate, MinRate, MaxRate, MRP, NLC and Rate are independent; nothing keeps Rate
        /// between MinRate and MaxRate.
        /// </summary>
        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                this.discRate = value;
                FireProperyChanged("DiscRate");
            }
        }
        public decimal MinRate
        {
            get
            {
                return minRate;
            }
            set
            {
                this.minRate = value;
                FireProperyChanged("MinRate");
            }
        }
        public string ProductGroup
        {
            get
            {
                return productGroup;
            }
            set
            {
                this.productGroup = value;
                FireProperyChanged("ProductGroup");
            }
        }
        public decimal MaxRate
        {
            get
            {
                return this.maxRate;
            }
            set
            {
                this.maxRate = value;
                this.FireProperyChanged("MaxRate");
            }
        }
        public decimal MRP
        {
            get
            {
                return this.mRP;
            }
            set
            {
                this.mRP = value;
                this.FireProperyChanged("MRP");
            }
        }
        public decimal NLC
        {
            get
            {
                return this.nLC;
            }
            set
            {
                this.nLC = value;
                this.FireProperyChanged("NLC");
            }
        }
        public decimal Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
                this.FireProperyChanged("Rate");
            }
        }
        /// <summary>
        /// Unit and BaseUnit are separate strings, and only Unit notifies.
        /// </summary>
        public string Unit
        {
            get
            {
                return this.unit;
            }
            set
            {
                unit = value;
                this.FireProperyChanged("Unit");
            }
        }
        /// <summary>
        /// A silent string, distinct from the PriceList1 object; setting one leaves the other
        /// unchanged.
        /// </summary>
        public string PriceList
        {
            get
            {
                return this.priceList;
            }
            set
            {
                this.priceList = value;
            }
        }
        public string EffectiveFrom
        {
            get
            {
                return this.effectiveFrom;
            }
            set
            {
                this.effectiveFrom = value;
            }
        }
        public string Variant
        {
            get
            {
                return this.variant;
            }
            set
            {
                this.variant = value;
            }
        }
        /// <summary>
        /// Style and StyleNo are separate fields, and only StyleNo notifies.
        /// </summary>
        public string Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
            }
        }
        public string SubType
        {
            get
            {
                return this.subType;
            }
            set
            {
                this.subType = value;
            }
        }
        /// <summary>
        /// The classification strings from Variant down to Product store silently and are not
        /// cross-checked.
        /// </summary>
        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        public string SubCategory
        {
            get
            {
                return this.subCategory;
            }
            set
            {
                this.subCategory = value;
            }
        }
        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
            }
        }
        public string Brand
        {
            get
            {
                return this.brand;
            }
            set
            {
                this.brand = value;
            }
        }
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }
        public string BaseUnit
        {
            get
            {
                return this.baseUnit;
            }
            set
            {
                this.baseUnit = value;
            }
        }
        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }
        public string Product
        {
            get
            {
                return this.product;
            }
            set
            {
                this.product = value;
            }
        }

        public string TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                this.taxClass = value;
            }
        }
        /// <summary>
        /// TaxRate notifies but TaxClass does not, so a bound view sees TaxRate changes only.
        /// </summary>
        public string TaxRate
        {
            get
            {
                return taxRate;
            }
            set
            {
                this.taxRate = value;
                FireProperyChanged("TaxRate");
            }
        }

        #region INotifyPropertyChanged
        /// <summary>
        /// Null until a handler subscribes, so the helper below checks it before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event first and only then replaces a null PriceList1 or Taxes, so handlers of
        /// the first notification see the null value.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // Everything below, including the null replacement, runs only while at least one
            // handler is attached.
            if (PropertyChanged != null)
            {
                // A null or empty name is skipped, which also keeps the Equals calls below from
                // running on null.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers run synchronously; an exception from one leaves the field already
                    // stored and skips the null replacement.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The replacement goes through the public setter, which re-enters this method
                    // with the same name. The nested call finds a non-null value and stops, so the
                    // recursion is one level deep.
                    if (propertyName.Equals("PriceList1"))
                    {
                        if (this.PriceList1 == null)
                        {
                            this.PriceList1 = new CommonMstData();
                        }
                    }
                    // For example, setting Taxes to null with one subscriber gives two Taxes
                    // notifications, the first carrying null, and leaves a fresh empty
                    // CommonMstData in place.
                    if (propertyName.Equals("Taxes"))
                    {
                        if (this.Taxes == null)
                        {
                            this.Taxes = new CommonMstData();
                        }
                    }

                    if (propertyName.Equals("HeaderBranch"))
                    {
                        if (this.HeaderBranch == null)
                        {
                            this.HeaderBranch = new PartyMstData();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
