/*
 * Holds one local item record: its identity and unit, group, pricing, codes, expiry, image paths
 * and flags, plus a set of observable child collections. Scalar and record setters raise
 * PropertyChanged through one private notifier, while the collection and nested-settings setters
 * swap the instance silently. The notifier also replaces a null BaseUnit, GroupData, SerialNoType
 * or ShortDesc with a fresh object and copies SerialNoType's Id into IsSerialNoProduct. As a
 * result, those four properties stay non-null after any assignment through their setters.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia
{
    public class LocalItemMstData : INotifyPropertyChanged
    {
        /// <summary>
        /// Because the event starts with an empty handler, it is never null here, so the notifier's
        /// null replacements below run even before any binding subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        private CommonMstData baseData;
        private CommonMstData baseUnit = new CommonMstData();
        private decimal weight = 0;
        private decimal eDMRate = 0.0M;
        private bool isNonInventory = false;
        /// <summary>
        /// Kept as a long because the notifier fills it with SerialNoType's Id whenever
        /// SerialNoType is assigned; setting it directly does not change SerialNoType.
        /// </summary>
        private long isSerialNoProduct = 0;
        private MstType groupData = new MstType();
        private string alias = string.Empty;
        private string imagePath = string.Empty;
        private string imagePath2 = string.Empty;
        private string imagePath3 = string.Empty;
        private string imagePath4 = string.Empty;
        private ItemPreferencesData preferencesData = new ItemPreferencesData();
        private ItemAttributesData attributesData = new ItemAttributesData();
        private ItemStagesData stagesData = new ItemStagesData();
        private string hSN = string.Empty;
        private string plu = string.Empty;
        /// <summary>
        /// The collection initializers give every instance empty collections, so callers can add
        /// rows without null checks unless a setter has stored null.
        /// </summary>
        private ObservableCollection<ProductRatesData> ratesDataSource = new ObservableCollection<ProductRatesData>();
        private ObservableCollection<ProductTaxesData> taxesDataSource = new ObservableCollection<ProductTaxesData>();
        private ObservableCollection<ProductAlternativeUnitsData> alternativeUnitsDataSource = new ObservableCollection<ProductAlternativeUnitsData>();
        private ObservableCollection<ProductReorderData> reorderDataSource = new ObservableCollection<ProductReorderData>();
        private ObservableCollection<ItemIngradientsData> ingradientDataSource = new ObservableCollection<ItemIngradientsData>();
        private ObservableCollection<ItemAdhocCostData> adhocCostDataSource = new ObservableCollection<ItemAdhocCostData>();
        private ObservableCollection<ItemStagesData> stagesDataSource = new ObservableCollection<ItemStagesData>();
        private ObservableCollection<VehicleModelColorData> colorsDataSource = new ObservableCollection<VehicleModelColorData>();
        private ObservableCollection<SizeSetMstData> sizeSetsDataSource = new ObservableCollection<SizeSetMstData>();
        private string ean = string.Empty;
        private decimal pRate = 0;
        private decimal salesRate = 0;
        private decimal mRP = 0;
        private string originalEAN = string.Empty;
        private string originalPLU = string.Empty;
        private string consgmtNo = string.Empty;
        private string styleNo = string.Empty;
        /// <summary>
        /// Starts from the shared default date held by LoginUserSession rather than being left
        /// unset.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        private CommonMstData shortDesc = new CommonMstData();

        /// <summary>
        /// Margin and child count raise notifications like the other scalars. Nothing in this class
        /// computes either value from the rates, so callers must set them.
        /// </summary>
        private decimal marginPercentage = 0;
        private int childCount = 0;


        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set { marginPercentage = value; FirePropertyChanged("MarginPercentage"); }
        }

        public CommonMstData ShortDesc
        {
            get { return shortDesc; }
            set { shortDesc = value; FirePropertyChanged("ShortDesc"); }
        }

        public string ConsgmtNo
        {
            get { return consgmtNo; }
            set { consgmtNo = value; FirePropertyChanged("ConsgmtNo"); }
        }

        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; FirePropertyChanged("StyleNo"); }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanged("ExpiryDate"); }
        }

        /// <summary>
        /// The three read-only formats render the same expiry date with fixed hyphen separators and
        /// a two-digit day and month. They raise no notification of their own, so a binding to one
        /// of them is not told when ExpiryDate changes.
        /// </summary>
        public string ExpiryDateAsyyyyMMdd
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }

        public string ExpiryDateAsddMMyyyy
        {
            get { return expiryDate.ToString("dd-MM-yyyy"); }
        }

        public string ExpiryDateAsMMddyyyy
        {
            get { return expiryDate.ToString("MM-dd-yyyy"); }
        }

        public string OriginalPLU
        {
            get { return originalPLU; }
            set { originalPLU = value; FirePropertyChanged("OriginalPLU"); }
        }

        public string OriginalEAN
        {
            get { return originalEAN; }
            set { originalEAN = value; FirePropertyChanged("OriginalEAN"); }
        }

        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; FirePropertyChanged("PRate"); }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }

        public decimal MRP
        {
            get { return mRP; }
            set { mRP = value; FirePropertyChanged("MRP"); }
        }

        public string EAN
        {
            get { return ean; }
            set { ean = value; FirePropertyChanged("EAN"); }
        }

        public string PLU
        {
            get { return plu; }
            set { plu = value; FirePropertyChanged("PLU"); }
        }

        public string HSN
        {
            get { return hSN; }
            set { hSN = value; FirePropertyChanged("HSN"); }
        }

        public string ImagePath4
        {
            get { return imagePath4; }
            set { imagePath4 = value; FirePropertyChanged("ImagePath4"); }
        }

        public string ImagePath3
        {
            get { return imagePath3; }
            set { imagePath3 = value; FirePropertyChanged("ImagePath3"); }
        }

        public string ImagePath2
        {
            get { return imagePath2; }
            set { imagePath2 = value; FirePropertyChanged("ImagePath2"); }
        }

        /// <summary>
        /// Like every collection property here, replacing the instance raises no notification and
        /// accepts null; listeners see only changes made inside the collection they already hold.
        /// </summary>
        public ObservableCollection<VehicleModelColorData> ColorsDataSource
        {
            get { return colorsDataSource; }
            set { colorsDataSource = value; }
        }

        public ObservableCollection<SizeSetMstData> SizeSetsDataSource
        {
            get { return sizeSetsDataSource; }
            set { sizeSetsDataSource = value; }
        }

        public string Alias
        {
            get { return alias; }
            set { alias = value; FirePropertyChanged("Alias"); }
        }

        public decimal EDMRate
        {
            get { return eDMRate; }
            set { eDMRate = value; FirePropertyChanged("EDMRate"); }
        }

        public int ChildCount
        {
            get { return childCount; }
            set { childCount = value; FirePropertyChanged("ChildCount"); }
        }

        /// <summary>
        /// Until SerialNoType is assigned, IsSerialNoProduct keeps its 0 default whatever this
        /// initial item's Id is, because the sync runs only in the notifier.
        /// </summary>
        private ItemMstData serialNoType = new ItemMstData();

        /// <summary>
        /// A single stage settings object, separate from StagesDataSource. Its setter stores the
        /// value without notifying, like the other nested settings objects.
        /// </summary>
        public ItemStagesData StagesData
        {
            get { return stagesData; }
            set { stagesData = value; }
        }

        /// <summary>
        /// Only BaseData depends on the constructor; every other field, including all the
        /// collections, is created by its initializer for both constructors.
        /// </summary>
        public LocalItemMstData()
        {
            baseData = new CommonMstData();
        }

        /// <summary>
        /// Builds the base record from the given id and name through CommonMstData's two-argument
        /// constructor.
        /// </summary>
        public LocalItemMstData(long id, string name)
        {
            baseData = new CommonMstData(id, name);
        }

        /// <summary>
        /// No null replacement applies to BaseData, so assigning null leaves it null, unlike
        /// BaseUnit and ShortDesc.
        /// </summary>
        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; FirePropertyChanged("BaseUnit"); }
        }

        public bool IsNonInventory
        {
            get { return isNonInventory; }
            set { isNonInventory = value; FirePropertyChanged("IsNonInventory"); }
        }

        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set { isSerialNoProduct = value; FirePropertyChanged("IsSerialNoProduct"); }
        }

        public MstType GroupData
        {
            get { return groupData; }
            set { groupData = value; FirePropertyChanged("GroupData"); }
        }

        public ItemMstData SerialNoType
        {
            get { return serialNoType; }
            set { serialNoType = value; FirePropertyChanged("SerialNoType"); }
        }

        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; FirePropertyChanged("ImagePath"); }
        }

        public decimal Weight
        {
            get { return weight; }
            set { weight = value; FirePropertyChanged("Weight"); }
        }

        /// <summary>
        /// The nested settings objects are swapped without notification, so listeners are not told
        /// when the object itself is replaced.
        /// </summary>
        public ItemPreferencesData PreferencesData
        {
            get { return preferencesData; }
            set { preferencesData = value; }
        }

        public ItemAttributesData AttributesData
        {
            get { return attributesData; }
            set { attributesData = value; }
        }

        public ObservableCollection<ProductRatesData> RatesDataSource
        {
            get { return ratesDataSource; }
            set { ratesDataSource = value; }
        }

        public ObservableCollection<ItemStagesData> StagesDataSource
        {
            get { return stagesDataSource; }
            set { stagesDataSource = value; }
        }

        public ObservableCollection<ProductTaxesData> TaxesDataSource
        {
            get { return taxesDataSource; }
            set { taxesDataSource = value; }
        }

        public ObservableCollection<ProductAlternativeUnitsData> AlternativeUnitsDataSource
        {
            get { return alternativeUnitsDataSource; }
            set { alternativeUnitsDataSource = value; }
        }

        public ObservableCollection<ProductReorderData> ReorderDataSource
        {
            get { return reorderDataSource; }
            set { reorderDataSource = value; }
        }

        public ObservableCollection<ItemIngradientsData> IngradientDataSource
        {
            get { return ingradientDataSource; }
            set { ingradientDataSource = value; }
        }

        public ObservableCollection<ItemAdhocCostData> AdhocCostDataSource
        {
            get { return adhocCostDataSource; }
            set { adhocCostDataSource = value; }
        }

        /// <summary>
        /// Raises the change and then applies per-property follow-ups. Each follow-up assignment
        /// re-enters the setter and this method, so a replaced property is announced twice, first
        /// with null and then with its new object.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Example: BaseUnit = null first notifies BaseUnit while the field is null.
                    // The nested set then stores a new CommonMstData and notifies again. On that
                    // inner pass the value is non-null, so the recursion stops after one level.
                    if (propertyName == "BaseUnit")
                    {
                        if (BaseUnit == null)
                        {
                            BaseUnit = new CommonMstData();
                        }
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (GroupData == null)
                        {
                            GroupData = new MstType();
                        }
                    }
                    else if (propertyName == "SerialNoType")
                    {
                        if (SerialNoType == null)
                        {
                            SerialNoType = new ItemMstData();
                        }

                        // This runs on every SerialNoType notification. Tracing SerialNoType =
                        // null: the outer pass notifies, then the inner replacement notifies
                        // SerialNoType again and sets IsSerialNoProduct from the new item's Id.
                        // The outer pass then resumes and sets it again from the same item, so
                        // listeners see SerialNoType twice and then IsSerialNoProduct twice.
                        IsSerialNoProduct = SerialNoType.Id;
                    }
                    else if (propertyName == "ShortDesc")
                    {
                        // ShortDesc gets the same one-level null replacement as BaseUnit, with no
                        // dependent property.
                        if (ShortDesc == null)
                            ShortDesc = new CommonMstData();
                    }
                }
            }
        }
    }
}
