/*
 * Holds one product's master-data selections, quantities and flags as a bindable object that
 * raises PropertyChanged from every setter. FirePropertyChanges also reacts to some properties.
 * Assigning Product looks up base-unit data through MasterPropertiesHelper and can fill Unit, IsMB
 * and IsSerialNoProduct from it. Assigning null to any CommonMstData or SizeSetMstDataNew property
 * is undone by storing a fresh empty instance, which runs the setter again and notifies a second
 * time.
 */
using TalleTor.Helpers;
using System;
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class OpeningStockAdvanceProductDetailsData : INotifyPropertyChanged
    {
        /// <summary>
        /// Every master-data field starts as an empty instance, so on a new object these getters
        /// return non-null references until null is assigned.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private CommonMstData type = new CommonMstData();
        private CommonMstData subType = new CommonMstData();
        private CommonMstData style = new CommonMstData();
        private CommonMstData variant = new CommonMstData();
        private CommonMstData color = new CommonMstData();
        private CommonMstData fromSize = new CommonMstData();
        private CommonMstData toSize = new CommonMstData();
        private SizeSetMstDataNew sizeSet = new SizeSetMstDataNew();
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private decimal totalQty = 0;
        /// <summary>
        /// Takes the clock time when the object is constructed, not when it is first bound or
        /// saved.
        /// </summary>
        private DateTime date = DateTime.Now;
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private int isMB = 0;
        private int isMBProduct = 0;
        private long isSerialNoProduct = 0;
        private bool amltsr = false;
        private bool sMarkUp = false;
        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanges passes on a fresh
        /// instance even before any listener subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        MasterPropertiesHelper _mph;


        /// <summary>
        /// The helper is created here because the Product branch of FirePropertyChanges uses it for
        /// the base-unit lookup.
        /// </summary>
        public OpeningStockAdvanceProductDetailsData()
        {
            _mph = new MasterPropertiesHelper();
        }

        public bool SMarkUp
        {
            get { return sMarkUp; }
            // No setter compares the old and new values, so assigning the same value again still
            // raises PropertyChanged.
            set { sMarkUp = value; FirePropertyChanges("SMarkUp"); }
        }

        public bool AMLTSR
        {
            get { return amltsr; }
            set { amltsr = value; FirePropertyChanges("AMLTSR"); }
        }

        /// <summary>
        /// Filled from the base-unit lookup when Product is set with a positive base unit id, and
        /// compared there against the IMEI barcode type id to derive IsMB.
        /// </summary>
        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set { isSerialNoProduct = value; FirePropertyChanges("IsSerialNoProduct"); }
        }

        public int IsMBProduct
        {
            get { return isMBProduct; }
            set { isMBProduct = value; FirePropertyChanges("IsMBProduct"); }
        }

        public int IsMB
        {
            get { return isMB; }
            set { isMB = value; FirePropertyChanges("IsMB"); }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanges("Date"); }
        }


        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanges("PriceList"); }
        }

        
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanges("Product"); }
        }

        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanges("Unit"); }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanges("Brand"); }
        }

        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanges("Category"); }
        }

        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanges("SubCategory"); }
        }

        public CommonMstData Type
        {
            get { return type; }
            set { type = value; FirePropertyChanges("Type"); }
        }

        public CommonMstData SubType
        {
            get { return subType; }
            set { subType = value; FirePropertyChanges("SubType"); }
        }

        public CommonMstData Style
        {
            get { return style; }
            set { style = value; FirePropertyChanges("Style"); }
        }

        public CommonMstData Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanges("Variant"); }
        }

        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanges("Color"); }
        }


        public CommonMstData FromSize
        {
            get { return fromSize; }
            set { fromSize = value; FirePropertyChanges("FromSize"); }
        }

        public CommonMstData ToSize
        {
            get { return toSize; }
            set { toSize = value; FirePropertyChanges("ToSize"); }
        }

        public SizeSetMstDataNew SizeSet
        {
            get { return sizeSet; }
            set { sizeSet = value; FirePropertyChanges("SizeSet"); }
        }

        public decimal TotalQty
        {
            get { return totalQty; }
            set { totalQty = value; FirePropertyChanges("TotalQty"); }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanges("ConsignmentNo"); }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanges("PartNo2"); }
        }


        /// <summary>
        /// Central notifier for every setter: it raises the event first, then applies the
        /// per-property follow-up below, so listeners always see the raw assigned value before any
        /// replacement or derived update.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            // Notify Property Changed specified property.
            if (PropertyChanged != null)
            {
                // An empty or null name skips both the event and the follow-up logic.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));


                    // Product is the only property whose change sets other properties. Any
                    // listener on Unit, IsMB or IsSerialNoProduct is notified from inside this
                    // call.
                    if (propertyName == "Product")
                    {
                        // Assigning null re-enters this method through the setter with a new empty
                        // instance, so the lookup below runs in that nested call and again when
                        // control returns here, both using the empty instance's Id.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        // Fetches base-unit data for the chosen product id; everything below
                        // depends on its BaseUnit being non-null.
                        var mstBaseUnit = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        // A base unit id of zero or less leaves Unit, IsMB and IsSerialNoProduct
                        // unchanged from the previous product, so a product without a base unit
                        // does not clear them.
                        if (mstBaseUnit.BaseUnit.Id > 0)
                        {
                            // Goes through the Unit setter, so the Unit branch below also runs and
                            // a null BaseUnit would still end as an empty instance.
                            Unit = mstBaseUnit.BaseUnit;

                            // IsMB becomes 1 only when the looked-up value equals the IMEI barcode
                            // type id converted to long; any other value, including zero, gives 0.
                            if (mstBaseUnit.IsSerialNoProduct.Equals(Convert.ToInt64
                    (PrivoLia.BarcodeTypeId.IMEI)))
                                IsMB = 1;
                            else
                                IsMB = 0;

                            // Stored after IsMB, so a listener reacting to IsMB still reads the
                            // previous IsSerialNoProduct at that moment.
                            IsSerialNoProduct = mstBaseUnit.IsSerialNoProduct;
                        }
                    }
                    else if (propertyName == "Brand")
                    {
                        // Each of these branches only guards against null: the replacement
                        // assignment fires a second PropertyChanged, and in that nested call the
                        // property is non-null, so the recursion stops after one level.
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PriceList"))
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubCategory"))
                    {

                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Type"))
                    {

                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubType"))
                    {

                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Style"))
                    {

                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Variant"))
                    {

                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {

                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("FromSize"))
                    {

                        if (FromSize == null)
                        {
                            FromSize = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ToSize"))
                    {

                        if (ToSize == null)
                        {
                            ToSize = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SizeSet"))
                    {

                        // SizeSet uses its own type, SizeSetMstDataNew, for the replacement.
                        // String, number, date and flag properties have no branch, so null strings
                        // stay null.
                        if (SizeSet == null)
                        {
                            SizeSet = new SizeSetMstDataNew();
                        }
                    }
                }
            }
        }
    }
}
