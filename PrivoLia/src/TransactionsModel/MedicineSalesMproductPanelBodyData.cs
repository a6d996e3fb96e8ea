/*
 * Holds one editable product line for a sales panel and keeps its unit, conversion factor,
 * quantities and rates consistent through change notifications. Each notifying setter stores its
 * value and then calls FirePropertyChanged, which raises PropertyChanged and runs a reaction for
 * that property name. Choosing a product picks a default unit from the master helper, and the unit
 * fixes CF. CF feeds Qty and QtyInBase, and a Qty change recomputes ConversionRate and, from it,
 * Rate. Reactions assign other properties through their setters, so one assignment can cascade
 * through several branches in a fixed order within the same call.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    public class MedicineSalesMproductPanelBodyData : INotifyPropertyChanged
    {
        private ListHelper lh;

        /// <summary>
        /// Master-data lookup helper used by the MProduct and Unit reactions. It is created in the
        /// constructor, so it exists before any setter can run a lookup.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Field initializers like this one bypass the setter, so no unit lookup happens during
        /// construction.
        /// </summary>
        private ItemMstData mProduct = new ItemMstData();
        public ItemMstData MProduct
        {
            get { return mProduct; }
            set { mProduct = value; FirePropertyChanged("MProduct"); }
        }

        private CommonMstData type = new CommonMstData();
        public CommonMstData Type
        {
            get { return type; }
            set { type = value; FirePropertyChanged("Type"); }
        }

        private string barcode = string.Empty;
        /// <summary>
        /// Barcode and RNo set their fields without raising PropertyChanged, so bound views are not
        /// told of changes and no reaction runs for them.
        /// </summary>
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; }
        }

        private string consignmentNo = string.Empty;
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }

        private CommonMstData brand = new CommonMstData();
        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
        }

        private CommonMstData category = new CommonMstData();
        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }

        private CommonMstData subCategory = new CommonMstData();
        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }

        private CommonMstData subType = new CommonMstData();
        public CommonMstData SubType
        {
            get { return subType; }
            set { subType = value; FirePropertyChanged("SubType"); }
        }

        private CommonMstData style = new CommonMstData();
        public CommonMstData Style
        {
            get { return style; }
            set { style = value; FirePropertyChanged("Style"); }
        }

        private CommonMstData variant = new CommonMstData();
        public CommonMstData Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanged("Variant"); }
        }

        private string partNo2 = string.Empty;
        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }

        private string styleNo = string.Empty;
        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; FirePropertyChanged("StyleNo"); }
        }

        private decimal mrp = 0.00M;
        public decimal Mrp
        {
            get { return mrp; }
            set { mrp = value; FirePropertyChanged("Mrp"); }
        }

        private decimal saleDiscPercentage = 0.00M;
        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set { saleDiscPercentage = value; FirePropertyChanged("SaleDiscPercentage"); }
        }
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

       private CommonMstData rack = new CommonMstData();
        public CommonMstData Rack
        {
            get { return rack; }
            set { rack = value; FirePropertyChanged("Rack"); }
        }


        /// <summary>
        /// Setting Unit starts the CF lookup in FirePropertyChanged. The MProduct reaction also
        /// sets it, so a new product resets CF and every quantity derived from it.
        /// </summary>
        private CommonMstData unit = new CommonMstData();
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value; FirePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Qty is normally derived as ConversionQty times CF. Assigning it directly still
        /// recomputes QtyInBase and ConversionRate from ConversionQty, CF and Rate, not from the
        /// new Qty.
        /// </summary>
        private decimal qty = 0.00M;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        /// <summary>
        /// Factor found for the selected unit: 1 when it is the product's base unit, otherwise the
        /// matching alternative unit's ConversionFactor. It stays at its last value if no entry
        /// matches.
        /// </summary>
        private decimal cF = 0.00M;
        public decimal CF
        {
            get { return cF; }
            set { cF = value; FirePropertyChanged("CF"); }
        }

        private decimal qtyInBase = 0.00M;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }


        /// <summary>
        /// Quantity entered in the selected unit. With CF 12, a ConversionQty of 2 gives Qty 24.
        /// </summary>
        private decimal conversionQty = 0.00M;
        public decimal ConversionQty
        {
            get { return conversionQty; }
            set
            {
                conversionQty = value;
                FirePropertyChanged("ConversionQty");
            }
        }

        /// <summary>
        /// Assigning ConversionRate sets Rate to ConversionRate / CF when CF is nonzero, so 60 with
        /// CF 12 gives Rate 5. When CF is 0, Rate is left alone.
        /// </summary>
        private decimal conversionRate = 0.00M;
        public decimal ConversionRate
        {
            get { return conversionRate; }
            set { conversionRate = value; FirePropertyChanged("ConversionRate"); }
        }

        /// <summary>
        /// No reaction runs for Rate, so ConversionRate is refreshed from it only when Qty is next
        /// set.
        /// </summary>
        private decimal rate = 0.00M;
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");

            }
        }

        private decimal pRate = 0.00M;
        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; FirePropertyChanged("PRate"); }
        }

        private decimal salesRate = 0.00M;
        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }


        private decimal marginRate = 0.00M;
        public decimal MarginRate
        {
            get { return marginRate; }
            set { marginRate = value; FirePropertyChanged("MarginRate"); }
        }

        private decimal sRate = 0.00M;
        public decimal SRate
        {
            get { return sRate; }
            set { sRate = value; FirePropertyChanged("SRate"); }
        }

        private decimal availableQty = 0.00M;
        public decimal AvailableQty
        {
            get { return availableQty; }
            set { availableQty = value; FirePropertyChanged("AvailableQty"); }
        }

        private int rNo = 0;
        public int RNo
        {
            get { return rNo; }
            set { rNo = value; }
        }

        private Boolean selected = false;
        public Boolean Selected
        {
            get { return selected; }
            set { selected = value; FirePropertyChanged("Selected"); }
        }

        /// <summary>
        /// Starts at the session's default date. ExpiryDateString is a separate field and is not
        /// derived from this value.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanged("ExpiryDate"); }
        }

        private string expiryDateString = string.Empty;
        public string ExpiryDateString
        {
            get { return expiryDateString; }
            set { expiryDateString = value; FirePropertyChanged("ExpiryDateString"); }
        }

        /// <summary>
        /// Formatted from the backing field on each read. Setting ExpiryDate raises no notification
        /// under this name, so bindings to it refresh only when re-read.
        /// </summary>
        public string ExpiryDateAsddMMyyyy
        {
            get { return expiryDate.ToString("dd-MM-yyyy"); }
        }

        private Boolean isSelect = false;
        public bool IsSelect
        {
            get { return isSelect; }
            set { isSelect = value; FirePropertyChanged("IsSelect"); }
        }

        /// <summary>
        /// Initialized with an empty handler, so PropertyChanged is non-null and the reactions in
        /// FirePropertyChanged run even when no view has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public MedicineSalesMproductPanelBodyData()
        {
          _mph = new MasterPropertiesHelper();
        }
        /// <summary>
        /// Raises the change event first, so subscribers see the assigned value before any reaction
        /// replaces a null or recomputes dependents; an empty name does nothing. Each reaction
        /// assigns through setters and re-enters this method, so the cascade runs depth-first. For
        /// example, setting Unit runs the Unit branch, which sets CF, whose branch sets Qty, whose
        /// branch sets QtyInBase and ConversionRate, which sets Rate, all before the original Unit
        /// call returns.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("MProduct"))
                    {
                        // A null product is replaced by an empty one. That assignment re-enters
                        // this branch, so the unit lookup runs for the new empty product and then
                        // runs again here when the inner call returns.
                        if (MProduct == null)
                        {
                            MProduct = new ItemMstData();
                        }
                        // set the default selling unit
                        if (MProduct != null)
                        {
                            var baseUnit = _mph.GetMstBaseUnitDataByGivenId(MProduct.Id);

                            var preferences = _mph.GetMstPreferencesDataByGivenId(MProduct.Id);
                            // A preferred sales unit with Id above 0 wins; an Id of 0 or less
                            // falls back to the base unit. Either assignment triggers the Unit
                            // reaction and its CF cascade.
                            if (preferences.SalesUnit.Id > 0)
                            {
                                Unit = preferences.SalesUnit;
                            }
                            else
                            {
                                Unit = baseUnit.BaseUnit;
                            }

                        }
                    }

                    else if (propertyName.Equals("Brand"))
                    {
                        // Null assignments to the master-data references are replaced with empty
                        // objects, so code reading their Id finds an instance after any
                        // assignment. The replacement re-enters this method once and stops because
                        // the value is no longer null.
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("Category"))
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("SubCategory"))
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Type")
                    {
                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }

                    else if (propertyName == "SubType")
                    {
                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Style")
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }

                    else if (propertyName == "Variant")
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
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

                    else if (propertyName == "Rack")
                    {
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }

                    else if (propertyName.Equals("Unit"))
                    {
                        // Same null replacement as the other references, so Unit.Id below can be
                        // read.
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }

                        // Both lookups use the current product's Id. MProduct is non-null here
                        // because its own reaction replaces null.
                        var prod = _mph.GetMstBaseUnitDataByGivenId(MProduct.Id);
                        var alternativeUnits = _mph.GetMstAlternativeUnitsDataListByGivenId(MProduct.Id);

                            // The base unit gives CF 1. Otherwise the first alternative unit with
                            // the same Id supplies CF and the loop stops there. With no match, CF
                            // keeps its previous value and no CF cascade fires.
                            if (prod.BaseUnit.Id == Unit.Id)
                            {
                                CF = 1;
                            }
                            else
                            {
                                foreach (var alt in alternativeUnits)
                                {
                                    if (alt.AlternativeUnit.Id == Unit.Id)
                                    {
                                        CF = alt.ConversionFactor;
                                        break;
                                    }
                                }
                            }
                    }

                    else if (propertyName.Equals("CF"))
                    {
                        // Both quantities are recomputed from ConversionQty: with ConversionQty 3
                        // and CF 10, Qty and QtyInBase become 30. Setting Qty first also runs the
                        // Qty reaction, which sets QtyInBase and refreshes ConversionRate.
                        Qty = ConversionQty * CF;
                        QtyInBase = ConversionQty * CF;
                    }

                    else if (propertyName.Equals("ConversionQty"))
                    {
                        // Only Qty is set here; its reaction then fills QtyInBase and
                        // ConversionRate.
                        Qty = ConversionQty * CF;
                    }

                    else if (propertyName.Equals("Qty"))
                    {
                        QtyInBase = ConversionQty * CF;
                        // ConversionRate is CF times Rate, and its reaction divides back. With
                        // Rate 2 and CF 10, ConversionRate is 20 and Rate stays 2.
                        ConversionRate = CF * Rate;
                    }

                    else if (propertyName.Equals("ConversionRate"))
                    {
                        // The CF check avoids the DivideByZeroException that decimal division by
                        // zero throws.
                        if (CF != 0)
                            Rate = ConversionRate / CF;
                    }

                }
            }
        }
    }
}
