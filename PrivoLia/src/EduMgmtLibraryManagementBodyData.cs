/*
 * Holds one editable body row of a voucher-style grid and keeps its derived fields in step through
 * property-change notification. Every setter that notifies stores its value and calls
 * FirePropertyChanged, which raises PropertyChanged and then, for some names, reacts: it
 * recomputes QtyInBase, replaces null references with empty CommonMstData objects, looks up unit
 * conversion factors, or reloads product details and stock balances through the
 * MasterPropertiesHelper built in the constructor. Choosing a product cascades: it sets Unit,
 * whose branch sets CF, whose branch recomputes QtyInBase. Balance refreshes reach into the owning
 * view model and rewrite Balance on each row of its _bodyDataSource, using its header Branch,
 * Location and StorageBin.
 */
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound controls refresh when a row field changes; the
    /// same notification path also drives the row's own recalculations.
    /// </summary>
    public class EduMgmtLibraryManagementBodyData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model, used to reach its _bodyDataSource rows and _headerData for balance
        /// refreshes; those paths read _headerData.Branch.Id directly, so the header Branch must be
        /// non-null before a StorageBin or Product change reaches them.
        /// </summary>
        private EduMgmtLibraryManagementViewModel _viewModel;
        /// <summary>
        /// Lookup helper for master data keyed by product id (preferences, base and alternative
        /// units, attributes, photo, balances); each row creates its own instance.
        /// </summary>
        private PrivoLia.MasterPropertiesHelper _mph;

        /// <summary>
        /// Starts with an empty delegate, so the event always has at least one handler to invoke
        /// even when nothing has subscribed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Stores the owning view model and creates the helper; no fields are set here, so a new
        /// row keeps the initialisers below, such as CF of 1 and dates equal to construction time.
        /// </summary>
        public EduMgmtLibraryManagementBodyData(EduMgmtLibraryManagementViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new PrivoLia.MasterPropertiesHelper();
        }

        /// <summary>
        /// Raises PropertyChanged for the given name, then runs the reaction for that name.
        /// Subscribers hear of the change before any dependent property is updated, and each
        /// dependent update comes back through this method under its own name, so one assignment
        /// can cascade through several branches. A null or empty name does nothing, not even the
        /// event.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // Qty here and CF in the next branch both derive the base quantity as Qty
                    // times CF; for example Qty 3 with CF 12 gives QtyInBase 36. Setting QtyInBase
                    // fires its own name, which has no branch, so the recursion stops there.
                    if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        QtyInBase = Qty * CF;
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        QtyInBase = Qty * CF;
                    }

                    else if (propertyName == "BaseUnit")
                    {
                        // Assigning null to a reference property lands here and is replaced by an
                        // empty object; that assignment fires this method again with a non-null
                        // value, so the property does not stay null. The same pattern repeats for
                        // the reference properties below.
                        if (BaseUnit == null)
                        {
                            BaseUnit = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "FromLocation")
                    {
                        if (FromLocation == null)
                        {
                            FromLocation = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "ToLocation")
                    {
                        if (ToLocation == null)
                        {
                            ToLocation = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        // An emptied bin is replaced as above; a bin with Id above zero refreshes
                        // Balance for every row of the view model, not only this one.
                        if (StorageBin == null)
                        {
                            StorageBin = new PrivoLia.CommonMstData();
                        }
                        else if (StorageBin != null)
                        {
                            if (StorageBin.Id > 0)
                            {
                                // Runs when this row has a FromLocation; each row is then looked
                                // up with that row's own FromLocation and StorageBin under the
                                // header branch.
                                if (FromLocation != null && FromLocation.Id > 0)
                                {
                                    foreach (EduMgmtLibraryManagementBodyData row in _viewModel._bodyDataSource)
                                    {
                                        // Setting Balance fires its own name, which has no branch
                                        // here, so the loop does not recurse.
                                        row.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, row.FromLocation.Id, row.StorageBin.Id, row.Product); ;
                                    }
                                }
                                // Runs when the header has a Location; every row is looked up
                                // again with the header location and the row's own bin. This pass
                                // comes second, so where both conditions hold its results
                                // overwrite the first pass.
                                if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                                {
                                    foreach (EduMgmtLibraryManagementBodyData row in _viewModel._bodyDataSource)
                                    {
                                        row.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, row.StorageBin.Id, row.Product);
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "ToStorageBin")
                    {
                        if (ToStorageBin == null)
                        {
                            ToStorageBin = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                        {
                            Party = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new PrivoLia.CommonMstData();
                        }
                    }

                    else if (propertyName == "Color")
                    {
                        if (Color == null)
                        {
                            Color = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Size")
                    {
                        if (Size == null)
                        {
                            Size = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Brand")
                    {
                        if (Brand == null)
                        {
                            Brand = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "Category")
                    {
                        if (Category == null)
                        {
                            Category = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName == "SubCategory")
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new PrivoLia.CommonMstData();
                        }
                    }

                    else if (propertyName == "Product")
                    {
                        // A null product is replaced by an empty one first; that assignment
                        // re-enters this branch with the new object, so the lookups below run
                        // against its Id.
                        if (Product == null)
                        {
                            Product = new PrivoLia.CommonMstData();
                        }
                        // Preferences and base-unit records are fetched up front because both are
                        // used further down, the base unit even after the if/else below.
                        PrivoLia.ItemPreferencesData itemPreferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                        PrivoLia.MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        if (Product != null)
                        {
                            // Balances are refreshed for all rows in the same two passes as the
                            // StorageBin branch, except that the header pass uses the header
                            // StorageBin for every row instead of each row's own bin; the header
                            // pass again wins when both apply.
                            if (FromLocation != null && FromLocation.Id > 0)
                            {
                                foreach (EduMgmtLibraryManagementBodyData row in _viewModel._bodyDataSource)
                                {
                                    row.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, row.FromLocation.Id, row.StorageBin.Id, row.Product); ;
                                }
                            }
                            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                            {
                                foreach (EduMgmtLibraryManagementBodyData row in _viewModel._bodyDataSource)
                                {
                                    row.Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, row.Product);
                                }
                            }
                            // Display fields are copied from the product and its master records;
                            // each assignment raises its own notification.
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            Code = product.Code;
                            Description = product.Description;
                            ProductGroup = product.Group.Name;
                           
                            // Fills the group, brand, category, subcategory, type, subtype, style
                            // and variant text columns from the product's attribute record.
                            SetProductAttributes();
                            // The preferred sales unit is used when its Id is above zero,
                            // otherwise the base unit. Assigning Unit runs the Unit branch, which
                            // sets CF and through it QtyInBase, so a newly chosen product gets a
                            // matching conversion straight away.
                            if (itemPreferencesData.SalesUnit.Id > 0)
                            {
                                Unit = itemPreferencesData.SalesUnit;
                            }
                            else
                            {
                                Unit = mstBaseUnitData.BaseUnit;
                            }
                        }
                        else
                        {
                            // Reset path: empty unit, zero factor and zero quantity; with both Qty
                            // and CF at zero, QtyInBase also ends at zero.
                            Unit = new PrivoLia.CommonMstData();
                            CF = 0;
                            Qty = 0;
                        }
                        // BaseUnit is assigned last, after Unit and CF have already been resolved
                        // from the same base-unit record.
                        BaseUnit = mstBaseUnitData.BaseUnit;
                    }
                    else if (propertyName == "Unit")
                    {
                        // Resolves CF for the selected unit. A unit whose Id matches the product's
                        // base unit gives 1; otherwise the first alternative unit with the same Id
                        // supplies its ConversionFactor. For example, an alternative unit with
                        // factor 12 gives CF 12, and Qty 2 then becomes QtyInBase 24. If nothing
                        // matches, CF keeps its previous value.
                        if (Unit == null)
                        {
                            Unit = new PrivoLia.CommonMstData();
                        }
                        // The base unit is fetched again from Product.Id on each unit change, so
                        // the comparison follows the current product.
                        PrivoLia.MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);
                        if (mstBaseUnitData.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            System.Collections.Generic.List<PrivoLia.ItemAlternativeUnitsData> itemAlternativeUnitsDataList = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                            foreach (PrivoLia.ItemAlternativeUnitsData items in itemAlternativeUnitsDataList)
                            {
                                if (items.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = items.ConversionFactor;
                                    break;
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Copies the group name and the names of the product's attribute entries into string
        /// properties, each firing its own notification. Every attribute object is dereferenced, so
        /// the helper must return populated entries for the current product.
        /// </summary>
        private void SetProductAttributes()
        {
            PrivoLia.ItemAttributesData attrubutes = _mph.GetMstAttributesDataByGivenId(Product.Id);
            ProductGroup = product.Group.Name;
            ProductBrand = attrubutes.Brand.Name;
            ProductCategory = attrubutes.Category.Name;
            ProductSubCategory = attrubutes.SubCategory.Name;
            ProductType = attrubutes.Type.Name;
            ProductSubType = attrubutes.SubType.Name;
            ProductStyle = attrubutes.Style.Name;
            ProductVariant = attrubutes.Variant.Name;
        }

        /// <summary>
        /// Returns the stock balance of a product for one branch, location and bin. Any id of zero
        /// or below returns 0 without a lookup. Otherwise all balance records for the product are
        /// fetched, filtered on the three ids, and the first match's Balance is returned; no
        /// records or no match gives 0. Example: branch 3, location 5, bin 7 and product 12 fetch
        /// product 12's list and return the Balance of its first entry carrying those three ids.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, PrivoLia.CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                System.Collections.Generic.List<PrivoLia.ItemBalanceData> itemBalanceData = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);
                if (itemBalanceData != null && itemBalanceData.Count > 0)
                {
                    // Only the first matching record is used; any further matches are ignored.
                    System.Collections.Generic.List<PrivoLia.ItemBalanceData> filteredItemBalanceData = itemBalanceData.Where(x => x.BranchId.Equals(branchId)
                       && x.LocationId.Equals(locationId)
                       && x.StorageBinId.Equals(storageBinId)).ToList();
                    if (filteredItemBalanceData != null && filteredItemBalanceData.Count > 0)
                    {
                        return filteredItemBalanceData[0].Balance;
                    }
                }
                else
                    return 0;
            }
            return 0;
        }

        /// <summary>
        /// Backing field for the selected product; starts as an empty object so Product is not null
        /// before any selection.
        /// </summary>
        private PrivoLia.CommonMstData product = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Product
        {
            get { return product; }
            // Setting Product runs the product branch, which performs master lookups and rewrites
            // balances, unit, CF and display fields; assigning the same object again repeats all
            // of that, since there is no equality check.
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        /// <summary>
        /// From here on most properties are stored values whose setters only raise their own
        /// notification. The ones that trigger work are Product, Qty, CF, Unit, StorageBin, and the
        /// reference properties handled by the null-replacement branches.
        /// </summary>
        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        private string narration1 = string.Empty;
        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        /// <summary>
        /// Date fields default to the moment the row object is created.
        /// </summary>
        private System.DateTime expectedDate = System.DateTime.Now;
        public System.DateTime ExpectedDate
        {
            get { return expectedDate; }
            set
            {
                expectedDate = value;
                FirePropertyChanged("ExpectedDate");
            }
        }

        /// <summary>
        /// Changing Qty recomputes QtyInBase from the current CF.
        /// </summary>
        private decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        /// <summary>
        /// Holds Qty times CF; it can also be set directly, and a direct value stays until Qty or
        /// CF next changes.
        /// </summary>
        private decimal qtyInBase = 0;
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        /// <summary>
        /// Conversion factor from the chosen unit to the base unit; starts at 1 so QtyInBase equals
        /// Qty until a unit is chosen. Changing it recomputes QtyInBase.
        /// </summary>
        private decimal cf = 1;
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }

        /// <summary>
        /// Auto property without notification, so bound views are not told when it changes.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }

        /// <summary>
        /// Stock on hand for this row; rewritten on every row of the view model when any row's
        /// StorageBin or Product changes under the conditions above.
        /// </summary>
        private decimal balance = 0;
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        private PrivoLia.CommonMstData executive = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        /// <summary>
        /// Product's base unit, set from the master record at the end of the product branch; null
        /// is replaced by an empty object.
        /// </summary>
        private PrivoLia.CommonMstData baseUnit = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set
            {
                baseUnit = value;
                FirePropertyChanged("BaseUnit");
            }
        }

        /// <summary>
        /// Selected unit; changing it resolves CF through the Unit branch, which reads Product.Id.
        /// </summary>
        private PrivoLia.CommonMstData unit = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }
        /// <summary>
        /// Bin read by the balance refreshes; setting one with Id above zero triggers a refresh for
        /// all rows.
        /// </summary>
        private PrivoLia.CommonMstData storageBin = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }
        /// <summary>
        /// Its Id decides whether the first balance pass runs, and that pass reads each row's own
        /// FromLocation.
        /// </summary>
        private PrivoLia.CommonMstData fromLocation = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData FromLocation
        {
            get { return fromLocation; }
            set
            {
                fromLocation = value;
                FirePropertyChanged("FromLocation");
            }
        }

        private PrivoLia.CommonMstData toLocation = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData ToLocation
        {
            get { return toLocation; }
            set
            {
                toLocation = value;
                FirePropertyChanged("ToLocation");
            }
        }

        private PrivoLia.CommonMstData toStorageBin = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;
                FirePropertyChanged("ToStorageBin");
            }
        }

        /// <summary>
        /// Unlike the other reference properties, TransitBin has no branch in FirePropertyChanged,
        /// so a null assigned here stays null.
        /// </summary>
        private PrivoLia.CommonMstData transitBin = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData TransitBin
        {
            get { return transitBin; }
            set
            {
                transitBin = value;
                FirePropertyChanged("TransitBin");
            }
        }

        /// <summary>
        /// Stored and announced only; no calculation in this class reads it.
        /// </summary>
        private decimal unitCost = 0;
        public decimal UnitCost
        {
            get { return unitCost; }
            set
            {
                unitCost = value;
                FirePropertyChanged("UnitCost");
            }
        }

        private System.DateTime date = System.DateTime.Now;
        public System.DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        private System.DateTime refBillDate = System.DateTime.Now;
        public System.DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        private PrivoLia.CommonMstData voucherType = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }

        private string lrNo = string.Empty;
        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }
        private System.DateTime lrDate = System.DateTime.Now;
        public System.DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanged("LRDate");
            }
        }
        private string broker = string.Empty;
        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }
        private string waybill = string.Empty;
        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanged("Waybill");
            }
        }
        private string vehicle = string.Empty;
        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }
        private string driver = string.Empty;
        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }
        }

        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        /// <summary>
        /// Party, Agent and Transporter follow the null-replacement rule like the other reference
        /// properties.
        /// </summary>
        private PrivoLia.CommonMstData party = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }
        private PrivoLia.CommonMstData agent = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }
        private PrivoLia.CommonMstData transporter = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
        }

        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }


        private System.DateTime dueDate = System.DateTime.Now;
        public System.DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                FirePropertyChanged("DueDate");
            }
        }

        private int rowCount = 0;
        public int RowCount
        {
            get { return rowCount; }
            set
            {
                rowCount = value;
                FirePropertyChanged("RowCount");
            }
        }

        /// <summary>
        /// Color, Size, Brand, Category and SubCategory are selectable references with the
        /// null-replacement rule; they are separate from the Product text columns below, which come
        /// from the product's attributes.
        /// </summary>
        private PrivoLia.CommonMstData color = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }
        private PrivoLia.CommonMstData size = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        private PrivoLia.CommonMstData brand = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }
        private PrivoLia.CommonMstData category = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }
        private PrivoLia.CommonMstData subCategory = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }

        /// <summary>
        /// Text columns filled by SetProductAttributes when a product is chosen; editing them does
        /// not change the product or its master data.
        /// </summary>
        private string productBrand = string.Empty;
        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanged("ProductBrand");
            }
        }

        private string productCategory = string.Empty;
        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }

        private string productSubCategory = string.Empty;
        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategory");
            }
        }

        private string productType = string.Empty;
        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }

        private string productSubType = string.Empty;
        public string ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
                FirePropertyChanged("ProductSubType");
            }
        }

        private string productStyle = string.Empty;
        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanged("ProductStyle");
            }
        }

        private string productVariant = string.Empty;
        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanged("ProductVariant");
            }
        }

        private string consignmentNo = string.Empty;
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }
        private string partNo2 = string.Empty;
        public string PartNo2
        {
            get { return partNo2; }
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }
        /// <summary>
        /// Set from the helper's photo lookup for the chosen product.
        /// </summary>
        private string imagePath = string.Empty;
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }

        /// <summary>
        /// Copied from the product object whenever Product changes.
        /// </summary>
        private string code = string.Empty;
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        private string description = string.Empty;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }


        /// <summary>
        /// Set twice per product selection, once in the product branch and once in
        /// SetProductAttributes, both times from product.Group.Name.
        /// </summary>
        private string productGroup = string.Empty;
        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }
        /// <summary>
        /// Pending reference fields carry no logic here; they are stored and announced only.
        /// </summary>
        private string pendingVNo = string.Empty;
        public string PendingVNo
        {
            get { return pendingVNo; }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }
        }
        private long pendingId = 0;
        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        private decimal pendingQty = 0;
        public decimal PendingQty
        {
            get { return pendingQty; }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }

        private decimal pendingBalanceQty = 0;
        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }

        /// <summary>
        /// CurrencyId and ExchangeRate are stored values; neither QtyInBase nor Balance depends on
        /// them.
        /// </summary>
        private long currencyId = 0;
        public long CurrencyId
        {
            get { return currencyId; }
            set
            {
                currencyId = value;
                FirePropertyChanged("CurrencyId");
            }
        }

        private decimal exchangeRate = 0;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }
        /// <summary>
        /// Stored value with change notification only.
        /// </summary>
        private decimal mrp = 0;
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }
    }
}
