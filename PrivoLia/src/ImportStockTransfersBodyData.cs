/*
 * Holds one line of an import stock transfer (product, unit, quantity, rates, amounts, destination
 * branch, location and storage bin) as notifying properties for data binding. Every setter stores
 * its field and calls FirePropertyChanges, which raises PropertyChanged and then recomputes
 * dependent values, so one edit can cascade. Choosing a product loads its master data and picks a
 * unit. The unit fixes the conversion factor and rates, and quantity or rate changes refresh
 * gross, assessable value, net and the view model's footer. Destination lookups call stored
 * procedures and resolve their XML replies into master records.
 */
using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Helpers = TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Binding row whose setters and FirePropertyChanges form a dependency chain, so the order in
    /// which properties are assigned decides which derived values get recomputed.
    /// </summary>
    public class ImportStockTransfersBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. Its _headerData supplies branch, location, storage bin, date, price
        /// list and exchange rate, its BranchList resolves branch codes, and its UpdateFooterData
        /// is called after amount changes. It must be set before any property with a cascade is
        /// assigned.
        /// </summary>
        private ImportStockTransfersViewModel _viewModel;

        /// <summary>
        /// Master-data lookups keyed by product id: preferences, base unit, alternative units,
        /// rates, balances, photo and attributes.
        /// </summary>
        private PrivoLia.MasterPropertiesHelper _mph;
        /// <summary>
        /// Turns MstId values returned by the database into CommonMstData records.
        /// </summary>
        private TalleTor.Helpers.ListHelper lh;
        /// <summary>
        /// Runs a named stored procedure with an XML header and returns the reply as an XML string.
        /// </summary>
        private TalleTor.Helpers.DataConnHelper dch;

        /// <summary>
        /// Only stores the view model and creates the helpers. No cascade runs here, so field
        /// defaults (Qty 1, CF 0, empty master records) stay until a property is set.
        /// </summary>
        public ImportStockTransfersBodyData(ImportStockTransfersViewModel viewModel)
        {
            this._viewModel = viewModel;

            _mph = new PrivoLia.MasterPropertiesHelper();
            lh = new TalleTor.Helpers.ListHelper();
            dch = new TalleTor.Helpers.DataConnHelper();
        }

        // To Notifiy ItemValue
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        // Notify any property change by invoking event
        public void FirePropertyChanges(string propertyName)
        {
            // Raises PropertyChanged first, so bound controls see the new value, then runs the
            // follow-up work for that property name. Many branches assign other properties, whose
            // setters call back into this method, so changes chain: Product sets Unit, Unit sets
            // CF and the rates, Rate reaches Gross and AssVal, and AssVal reaches Net. Names
            // without a branch below only raise the event.
            if (PropertyChanged is not null)
            {
                // A null or empty name raises nothing and triggers no cascade.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Scratch value holding the unrounded assessable amount for the Qty/Rate and
                    // AssVal branches.
                    decimal dm = new decimal();
                    if (propertyName.Equals("Product"))
                    {
                        // A null product is replaced with an empty record. That assignment
                        // re-enters this method through the setter, so the lookups below run once
                        // in the nested call and again when it returns.
                        if (Product is null)
                        {
                            Product = new CommonMstData();
                        }

                        // Preferences supply the sales unit. Base-unit data supplies the weight,
                        // the inventory and serial-number flags, and the base unit.
                        ItemPreferencesData mpd = _mph.GetMstPreferencesDataByGivenId(Product.Id);
                        MstBaseUnitData mbu = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        if (Product is not null)
                        {
                            Description = product.Description;
                            UnitWeight = mbu.Weight;
                            // Writes the field directly, so no IsNonInventory change notification
                            // is raised here.
                            isNonInventory = Convert.ToBoolean(mbu.IsNonInventory);
                            IsSerialNoProduct = mbu.IsSerialNoProduct;
                            // Stock on hand at the header's source branch, location and storage
                            // bin. It is 0 when the product id or bin id is not positive or when
                            // no balance row matches.
                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product.Id);
                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);
                            // Fills the group, brand, category and other attribute texts for the
                            // row from the product's attribute master.
                            SetProductAttributes();

                            // The preferred sales unit wins when its id is positive; otherwise the
                            // base unit is used. Assigning Unit runs the Unit branch, which sets
                            // CF and loads rates for that unit.
                            if (mpd.SalesUnit.Id > 0)
                            {
                                Unit = mpd.SalesUnit;
                            }
                            else
                            {
                                Unit = mbu.BaseUnit;
                            }

                            // Rates are looked up again after Unit has been assigned, so they
                            // match the final unit.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                        }

                        // Assigned last, after unit and rates. The Unit branch does not depend on
                        // it because it reads the base unit from master data itself.
                        BaseUnit = mbu.BaseUnit;
                    }
                    else if (propertyName.Equals("Color"))
                    {
                        // Reference properties such as Color, Size, Party and the others handled
                        // below never stay null. A null is swapped for an empty CommonMstData so
                        // readers can use .Id without a null check.
                        if (Color is null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size is null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType is null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VehicleType")
                    {
                        if (VehicleType is null)
                        {
                            VehicleType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VehicleModel")
                    {
                        if (VehicleModel is null)
                        {
                            VehicleModel = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party is null)
                        {
                            Party = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent is null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter is null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        // A null unit becomes an empty record. That nested call reaches the else
                        // branch and sets CF for the empty unit before this call continues.
                        if (Unit is null)
                        {
                            Unit = new CommonMstData();
                        }
                        else if(Unit is not null)
                        {
                            // Set CF
                            MstBaseUnitData mbu = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            // CF is how many base units one chosen unit holds: 1 for the base unit
                            // itself, otherwise the ConversionFactor of the matching alternative
                            // unit. If no alternative unit matches, CF keeps its previous value.
                            if (Unit.Id == mbu.BaseUnit.Id)
                            {
                                CF = 1;
                            }
                            else
                            {
                                // Search in alternative units
                                List<ItemAlternativeUnitsData> miaus = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);

                                // The first matching alternative unit wins. With Qty 3 in a unit
                                // whose factor is 12, the CF branch then gives QtyInBase 36.
                                foreach (ItemAlternativeUnitsData mau in miaus)
                                {
                                    if (mau.AlternativeUnit.Id == unit.Id)
                                    {
                                        CF = mau.ConversionFactor;
                                        break;
                                    }
                                }
                            }
                        }

                        // Runs on every Unit change, including the null-to-empty replacement, so
                        // MRP and Rate follow the current unit.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Quantity in base units: Qty 2 with CF 6 gives 12. Because cf starts at
                        // 0, QtyInBase stays 0 until a unit has set CF.
                        QtyInBase = qty * cf;
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Qty and Rate share this recomputation. Example: Qty 2, Rate 10.555 and
                        // exchange rate 3 give Gross 21.11 and GrossInCC 63.33, and with Disc 1
                        // AssVal becomes 20.11. Setting AssVal runs the AssVal branch before this
                        // one continues, so the footer is refreshed there and again here.
                        QtyInBase = qty * cf;
                        Gross = qty * rate;
                        GrossInCC = gross * _viewModel._headerData.ExchangeRate;
                        dm = GetAssessableValue();
                        // AssVal is rounded to 2 decimal places, and assigning it triggers the Net
                        // calculation in the next branch.
                        AssVal = Math.Round(dm, 2);
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // Net uses the unrounded gross minus discount plus VAT, not the rounded
                        // AssVal. Gross 21.11, disc 1 and VAT 2.5 give Net 22.61; CST is not
                        // added.
                        dm = GetAssessableValue();
                        Net = Math.Round(dm + vat, 2);
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("Disc") || propertyName.Equals("VAT") || propertyName.Equals("CST"))
                    {
                        // Changing Disc, VAT or CST only refreshes the footer. AssVal and Net are
                        // recomputed only when Qty, Rate or AssVal are set.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "MRP")
                    {
                        // MRPAmount follows MRP changes only; a later Qty change does not
                        // recompute it.
                        MRPAmount = qty * mrp;
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive is null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BaseUnit")
                    {
                        if (BaseUnit is null)
                        {
                            BaseUnit = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division is null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre is null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToBranch")
                    {
                        if (ToBranch is null)
                        {
                            ToBranch = new CommonMstData();
                        }

                        // Get Locations List
                        if (ToBranch.Id > 0)
                        {
                            // Picks the first location of the chosen branch as the destination.
                            // Assigning ToLocation then cascades to its first transit bin; an
                            // empty list leaves ToLocation unchanged.
                            List<CommonMstData> locationsList = GetLocationsListToARequiredBranch(ToBranch.Id);

                            if (locationsList is not null && locationsList.Count > 0)
                            {
                                ToLocation = locationsList[0];
                            }
                        }
                        else
                        {
                            // Clears the destination when no branch is selected. The null is first
                            // swapped for an empty record by the ToLocation branch, and that
                            // nested call goes on to the storage-bin step before the second empty
                            // record is assigned here.
                            ToLocation = null;
                            ToLocation = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToLocation")
                    {
                        if (ToLocation is null)
                        {
                            ToLocation = new CommonMstData();
                        }

                        // Get Storage Bins List
                        if (ToLocation.Id > 0)
                        {
                            // Only transit bins of the chosen location are fetched, and the first
                            // becomes the destination bin. An empty list leaves ToStorageBin
                            // unchanged.
                            List<CommonMstData> storageBinsList = GetStorageBinsListToARequiredBranchAndLocation(ToLocation.Id);

                            if (storageBinsList is not null && storageBinsList.Count > 0)
                            {
                                ToStorageBin = storageBinsList[0];
                            }
                        }
                        else
                        {
                            // Resets the bin. The null is replaced in the nested ToStorageBin call
                            // before the explicit empty record is assigned.
                            ToStorageBin = null;
                            ToStorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ToStorageBin")
                    {
                        if (ToStorageBin is null)
                        {
                            ToStorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Make")
                    {
                        if (Make is null)
                        {
                            // Make is a PartyMstData, so its empty placeholder is of that type.
                            Make = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Reason")
                    {
                        if (Reason is null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Currency"))
                    {
                        if (Currency is null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName == "BranchCode")
                    {
                        // A branch code selects ToBranch only when it matches exactly one branch.
                        // Zero or several matches reset ToBranch to an empty record, and an empty
                        // code changes nothing. Setting ToBranch then cascades to location and
                        // bin.
                        if (!string.IsNullOrEmpty(BranchCode))
                        {
                            List<CommonMstData> bLlist = new List<CommonMstData>();
                            bLlist = GetBranchesBasedonCode(BranchCode);

                            if (bLlist is not null && bLlist.Count == 1)
                            {
                                ToBranch = bLlist[0];
                            }
                            else
                            {
                                ToBranch = null;
                                ToBranch = new CommonMstData();
                            }                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the database for branches with the given code (TypeId is the branch master type)
        /// and resolves each returned MstId against the view model's BranchList. An empty reply
        /// gives an empty list. Unlike the location and bin lookups there is no try/catch, so a
        /// malformed reply or a missing MstId attribute throws to the caller.
        /// </summary>
        private List<CommonMstData> GetBranchesBasedonCode(string BranchCode)
        {
            List<CommonMstData> mcds = new List<CommonMstData>();

            List<XElement> xEles = new List<XElement>();
            XElement hel = new XElement("Header",
                               new XElement("HeaderData",
                                   new XAttribute("BranchCode", BranchCode),
                                   new XAttribute("TypeId", (int)MstTypeId.Branch)
                                   ));

            // The reply is an XML string; an empty or null string means no match and leaves xEles
            // empty.
            string res = dch.GetResultFromDataBase(SPName.LandevelWGetMstAdvVchIdByCode.ToString(), hel, TransType.SelectMstAdvVchIdByCode.ToString());

            if (!string.IsNullOrEmpty(res))
            {
                // Desearlize
                XElement element = XElement.Parse(res);

                // Each child element of the reply root is one match; its MstId attribute is read
                // below.
                xEles = element.Elements().ToList();
            }

            foreach (XElement ele in xEles)
            {
                // Resolved against branches already loaded in the view model rather than by a
                // fresh lookup.
                CommonMstData item = lh.GetCommonMstDataByGivenList( ele.Attribute("MstId").Value, _viewModel.BranchList);
                mcds.Add(item);
            }

            return mcds;
        }

        /// <summary>
        /// Returns a branch's locations as master records, built from the MstId of each child
        /// element of the stored procedure's XML reply. Any exception is swallowed and the records
        /// gathered so far are returned, so a failure shows up as an empty or short list rather
        /// than an error.
        /// </summary>
        public List<CommonMstData> GetLocationsListToARequiredBranch(long branchId)
        {
            List<CommonMstData> mcds = new List<CommonMstData>();

            try
            {
                List<XElement> xEles = new List<XElement>();
                XElement hel = new XElement("Header",
                                   new XElement("HeaderData",
                                       new XAttribute("BranchId", branchId)
                                       ));

                string res = dch.GetResultFromDataBase(SPName.LandevelWGetMstAdvVchIdListByGivenBranch.ToString(), hel, TransType.SelectMstAdvVchIdListByGivenBranch.ToString());

                if (!string.IsNullOrEmpty(res))
                {
                    // Desearlize
                    XElement element = XElement.Parse(res);

                    xEles = element.Elements().ToList();
                }

                foreach (XElement ele in xEles)
                {
                    CommonMstData item = lh.GetCommonMstData(ele.Attribute("MstId").Value);
                    mcds.Add(item);
                }
            }
            catch
            {

            }

            return mcds;
        }     

        /// <summary>
        /// Gross minus discount, unrounded; callers round it. Gross 100 with disc 15 gives 85.
        /// </summary>
        private decimal GetAssessableValue()
        {
            return gross - disc;
        }

        /// <summary>
        /// Same request and parsing pattern as the location lookup, limited to bins whose type is
        /// Transit Bin. Errors are swallowed, and the records read so far are returned.
        /// </summary>
        public List<CommonMstData> GetStorageBinsListToARequiredBranchAndLocation(long locationId)
        {
            List<CommonMstData> mcds = new List<CommonMstData>();

            try
            {
                List<XElement> xEles = new List<XElement>();
                XElement hel = new XElement("Header",
                                   new XElement("HeaderData",
                                       new XAttribute("LocationId", locationId),
                                       new XAttribute("BinTypeId", "Transit Bin")
                                       ));

                string res = dch.GetResultFromDataBase(SPName.LandevelWGetSettingsAdvVchIdListByGivenBranchAndLocationDetailsCommon.ToString(), hel, TransType.SelectSettingsAdvVchIdListByGivenBranchAndLocationDetailsCommon.ToString());

                if (!string.IsNullOrEmpty(res))
                {
                    // Desearlize
                    XElement element = XElement.Parse(res);

                    xEles = element.Elements().ToList();
                }

                foreach (XElement ele in xEles)
                {
                    CommonMstData item = lh.GetCommonMstData(ele.Attribute("MstId").Value);
                    mcds.Add(item);
                }
            }
            catch
            {

            }

            return mcds;
        }

        /// <summary>
        /// Returns 0 unless both the product id and the storage bin id are positive. Otherwise it
        /// filters the product's balance rows on branch, location and bin together and returns the
        /// first match. For example, rows for bins 4 and 7 with storageBinId 7 return the bin-7
        /// balance. No match, or no rows at all, also yields 0.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId,long givenProductId)
        {
            if (givenProductId > 0 && storageBinId > 0)
            {
                List<ItemBalanceData> mbds = _mph.GetProductMstBalanceDataByGivenId(givenProductId);

                if (mbds is not null && mbds.Count > 0)
                {
                    List<ItemBalanceData> mbdss = mbds.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();

                    if (mbdss is not null && mbdss.Count > 0)
                    {
                        return mbdss[0].Balance;
                    }
                }
                else
                    return 0;

            }
            

            return 0;
        }

        /* Considers Date, PriceList and Unit to Set Rates */
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            // Rates apply only when the header has a price list with a positive id; otherwise MRP
            // and Rate are zeroed. Assigning MRP recomputes MRPAmount, and assigning Rate
            // recomputes Gross, AssVal, Net and the footer, so every call ends in an amount
            // refresh.
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (headerPriceListId > 0)
            {
                List<ItemRatesData> mrdsConsiderDatePriceListUnit = new();

                // Get Rates by Date,Price List and Unit
                mrdsConsiderDatePriceListUnit = _mph.GetMstRatesDataByGivenId(Product.Id);

                // If the product has no rate rows at all, MRP and Rate are zeroed.
                if (mrdsConsiderDatePriceListUnit.Count > 0)
                {
                    // Get those Rates which are immediately less than equal to current Date and Load the First One
                    IEnumerable<ItemRatesData> cHL = mrdsConsiderDatePriceListUnit.OrderByDescending(rd => rd.EffectiveFrom)
                   .Where(rd => rd.EffectiveFrom <= headerDate).Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                    // The query keeps rows effective on or before the header date, for the
                    // header's price list and the current unit, newest first, so the first row is
                    // the rate in force. With rows from day 1 (Rate 10) and day 40 (Rate 12) and a
                    // header on day 30, only the day-1 row remains and Rate becomes 10.
                    List<ItemRatesData> mrdsConsiderDate = cHL.ToList();

                    if (mrdsConsiderDate.Count > 0)
                    {
                        // MRP is assigned before Rate, so MRPAmount is updated before the
                        // Rate-driven amount chain runs.
                        MRP = mrdsConsiderDate[0].MRP;
                        Rate = mrdsConsiderDate[0].Rate;
                    }
                    else
                    {
                        MRP = 0;
                        Rate = 0;
                    }
                }
                else
                {
                    MRP = 0;
                    Rate = 0;
                }
            }
            else
            {
                MRP = 0;
                Rate = 0;
            }
        }

        /// <summary>
        /// Copies display names from the product's attribute master. Group comes from the product
        /// record itself and the rest from the attributes data, so the product's Group and each
        /// attribute reference must be present.
        /// </summary>
        private void SetProductAttributes()
        {
            ItemAttributesData mad = _mph.GetMstAttributesDataByGivenId(Product.Id);
            this.ProductGroup = this.product.Group.Name;
            this.ProductBrand = mad.Brand.Name;
            this.ProductCategory = mad.Category.Name;
            this.ProductSubCategory = mad.SubCategory.Name;
            this.ProductType = mad.Type.Name;
            this.ProductSubType = mad.SubType.Name;
            this.ProductStyle = mad.Style.Name;
            this.ProductVariant = mad.Variant.Name;
        }

        #region GetInformation
        /// <summary>
        /// Entering a branch code selects ToBranch when exactly one branch has that code.
        /// </summary>
        public string BranchCode
        {
            get { return branchCode; }
            set
            {
                branchCode = value;
                FirePropertyChanges("BranchCode");
            }
        }

        /// <summary>
        /// Set from Qty or Rate changes as gross minus discount, rounded to 2 places. Setting it
        /// recomputes Net and refreshes the footer.
        /// </summary>
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanges("AssVal");
            }
        }

        /// <summary>
        /// Changing the destination branch picks its first location, which in turn picks that
        /// location's first transit bin.
        /// </summary>
        public CommonMstData ToBranch
        {
            get { return toBranch; }
            set
            {
                toBranch = value;
                FirePropertyChanges("ToBranch");
            }
        }

        /// <summary>
        /// Changing the destination location picks its first transit bin; a non-positive id resets
        /// ToStorageBin.
        /// </summary>
        public CommonMstData ToLocation
        {
            get { return toLocation; }
            set
            {
                toLocation = value;
                FirePropertyChanges("ToLocation");
            }
        }

        public CommonMstData VehicleType
        {
            get { return vehicleType; }
            set
            {
                vehicleType = value;
                FirePropertyChanges("VehicleType");
            }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanges("ErrorLabel");
            }
        }

        public string Narration
        {
            get { return narration; }
            set
            {
                narration = value;
                FirePropertyChanges("Narration");
            }
        }

        public string Narration2
        {
            get { return narration2; }
            set
            {
                narration2 = value;
                FirePropertyChanges("Narration2");
            }
        }

        public string Narration3
        {
            get { return narration3; }
            set
            {
                narration3 = value;
                FirePropertyChanges("Narration3");
            }
        }

        /// <summary>
        /// Disc enters AssVal only at the next Qty or Rate change; setting it alone just refreshes
        /// the footer.
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanges("Disc");
            }
        }

        /// <summary>
        /// Gross minus discount plus VAT, rounded to 2 places, and assigned only from the AssVal
        /// branch.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanges("Net");
            }
        }

        public decimal CST
        {
            get { return cst; }
            set
            {
                cst = value;
                FirePropertyChanges("CST");
            }
        }

        public decimal VAT
        {
            get { return vat; }
            set
            {
                vat = value;
                FirePropertyChanges("VAT");
            }
        }

        public PartyMstData Make
        {
            get { return make; }
            set
            {
                make = value;
                FirePropertyChanges("Make");
            }
        }

        public ObservableCollection<ImportChassisData> ChassisDataSource
        {
            get { return chassisDataSource; }
            set { chassisDataSource = value; } // Do Not Call FirePropertyChanges("ChassisDataSource") here
        }

        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }

        public CommonMstData Reason
        {
            get { return reason; }
            set
            {
                reason = value;
                FirePropertyChanges("Reason");
            }
        }

        public CommonMstData Division
        {
            get { return division; }
            set
            {
                division = value;
                FirePropertyChanges("Division");
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanges("ToolTip");
            }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                expiryDate = value;
                FirePropertyChanges("ExpiryDate");
            }
        }

        /// <summary>
        /// Uses the same yyyy-MM-dd pattern as ExpiryDateAsyyyyMMdd. The two properties after it
        /// give the day-first and month-first orders of the same date.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }
        public string ExpiryDateAsMMddyyyy
        {
            get
            {
                return expiryDate.ToString("MM-dd-yyyy");
            }
        }
        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanges("ExchangeRate");
            }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }

        /// <summary>
        /// The Product branch writes the field directly, which skips this setter's notification.
        /// </summary>
        public bool IsNonInventory
        {
            get { return isNonInventory; }
            set
            {
                isNonInventory = value;
                FirePropertyChanges("IsNonInventory");
            }
        }

        /// <summary>
        /// Held as a long and copied from the base-unit master when a product is chosen.
        /// </summary>
        public long IsSerialNoProduct
        {
            get { return isSerialNoProduct; }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanges("IsSerialNoProduct");
            }
        }

        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanges("ConsignmentNo");
            }
        }

        public string PartNo2
        {
            get { return partNo2; }
            set
            {
                partNo2 = value;
                FirePropertyChanges("PartNo2");
            }
        }

        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
                FirePropertyChanges("SalesRate");
            }
        }

        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanges("RatioWithoutVAT");
            }
        }

        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanges("RatioWithVAT");
            }
        }

        public decimal PRate
        {
            get { return pRate; }
            set
            {
                pRate = value;
                FirePropertyChanges("PRate");
            }
        }

        /// <summary>
        /// The setter raises no change notification, so bound controls are not told when Narration1
        /// changes.
        /// </summary>
        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
            }
        }

        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }

        public string DueDateAsString
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }

        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }

        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        public CommonMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }

        /// <summary>
        /// Filled from the base-unit master on product change. TotalWeight is not derived from it
        /// in this class.
        /// </summary>
        public decimal UnitWeight
        {
            get { return unitWeight; }
            set
            {
                unitWeight = value;
                FirePropertyChanges("UnitWeight");
            }
        }

        public decimal TotalWeight
        {
            get { return totalWeight; }
            set
            {
                totalWeight = value;
                FirePropertyChanges("TotalWeight");
            }
        }

        /// <summary>
        /// Plain auto-property with no notification and no cascade.
        /// </summary>
        public int RNo
        {
            get;
            set;
        }

        /// <summary>
        /// Row-level source bin. The balance lookup uses the header's storage bin instead.
        /// </summary>
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        public CommonMstData ToStorageBin
        {
            get { return toStorageBin; }
            set
            {
                toStorageBin = value;
                FirePropertyChanges("ToStorageBin");
            }
        }

        /// <summary>
        /// Gross multiplied by the header exchange rate, recomputed only on Qty or Rate changes.
        /// </summary>
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set
            {
                grossInCC = value;
                FirePropertyChanges("GrossInCC");
            }
        }

        public CommonMstData VehicleModel
        {
            get { return vehicleModel; }
            set
            {
                vehicleModel = value;
                FirePropertyChanges("VehicleModel");
            }
        }

        /// <summary>
        /// Selecting a product drives the largest cascade, refreshing master data, balance, image,
        /// attributes, unit, conversion factor and rates.
        /// </summary>
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }

        /// <summary>
        /// Stock of the chosen product at the header's branch, location and bin, refreshed only
        /// when Product changes.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }

        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanges("Color");
            }
        }

        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanges("Size");
            }
        }

        /// <summary>
        /// Assigned last in the Product branch; a null value is replaced with an empty record.
        /// </summary>
        public CommonMstData BaseUnit
        {
            get { return baseUnit; }
            set
            {
                baseUnit = value;
                FirePropertyChanges("BaseUnit");
            }
        }

        /// <summary>
        /// Setting Unit recalculates CF and reloads MRP and Rate for that unit.
        /// </summary>
        public CommonMstData Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                FirePropertyChanges("Unit");
            }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        /// <summary>
        /// Base units per chosen unit; setting it recomputes QtyInBase.
        /// </summary>
        public decimal CF
        {
            get { return cf; }
            set
            {
                cf = value;
                FirePropertyChanges("CF");
            }
        }

        /// <summary>
        /// Setting Qty recomputes QtyInBase, Gross, GrossInCC, AssVal and Net and refreshes the
        /// footer, but does not recompute MRPAmount.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        /// <summary>
        /// Derived value; a direct assignment is overwritten at the next Qty, Rate or CF change.
        /// </summary>
        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set
            {
                qtyInBase = value;
                FirePropertyChanges("QtyInBase");
            }
        }

        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanges("MRP");
            }
        }

        public decimal MRPAmount
        {
            get { return mrpAmount; }
            set
            {
                mrpAmount = value;
                FirePropertyChanges("MRPAmount");
            }
        }

        /// <summary>
        /// Rate shares the Qty recomputation path.
        /// </summary>
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanges("Rate");
            }
        }

        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanges("Gross");
            }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanges("LineInfo");
            }
        }
        /// <summary>
        /// Filled from the product's photo master on product change.
        /// </summary>
        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                FirePropertyChanges("ImagePath");
            }
        }
        /// <summary>
        /// ProductGroup through ProductVariant are display texts filled by SetProductAttributes
        /// when a product is chosen.
        /// </summary>
        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanges("ProductGroup");
            }
        }
        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;
                FirePropertyChanges("ProductBrand");
            }
        }
        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;
                FirePropertyChanges("ProductCategory");
            }
        }
        public string ProductSubCategory
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;
                FirePropertyChanges("ProductSubCategory");
            }
        }
        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanges("ProductType");
            }
        }
        public string ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;
                FirePropertyChanges("ProductSubType");
            }
        }
        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;
                FirePropertyChanges("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;
                FirePropertyChanges("ProductVariant");
            }
        }
        #endregion

        /// <summary>
        /// Quantity starts at 1 while cf starts at 0, so QtyInBase stays 0 until a unit has set the
        /// factor.
        /// </summary>
        private decimal qty = 1;
        private decimal cf = 0;
        private decimal qtyInBase = 0;
        private decimal mrp = 0;
        private decimal mrpAmount = 0;
        private decimal rate = 0;
        private decimal gross = 0;
        private string lineInfo = string.Empty;
        private string imagePath =string.Empty;
        /// <summary>
        /// Reference fields start as empty records, so the cascades can read .Id without a null
        /// check before any selection.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private string description =string.Empty;
        private decimal balance = 0;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        private CommonMstData baseUnit = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string productGroup =string.Empty;
        private string productBrand =string.Empty;
        private string productCategory =string.Empty;
        private string productSubCategory =string.Empty;
        private string productType =string.Empty;
        private string productSubType =string.Empty;
        private string productStyle =string.Empty;
        private string productVariant =string.Empty;
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData toStorageBin = new CommonMstData();
        private decimal unitWeight = 0;
        private decimal totalWeight = 0;
        /// <summary>
        /// Date fields default to the moment the row is created; expiryDate instead uses the
        /// session's default date.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData voucherType =new CommonMstData();
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string remarks = string.Empty;
        private CommonMstData party = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private string refBillNo = string.Empty;
        private DateTime dueDate = DateTime.Now;
        private string narration1 = string.Empty;
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private decimal pRate = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithoutVAT = 0;
        private decimal salesRate = 0;
        private bool isNonInventory = false;
        private long isSerialNoProduct = 0;
        private decimal exchangeRate = 0;
        private CommonMstData currency = new CommonMstData();
        private DateTime expiryDate = LoginUserSession._defaultDate;
        private string toolTip =string.Empty;
        private CommonMstData division =new CommonMstData();
        private CommonMstData reason = new CommonMstData();
        private CommonMstData costCentre =new CommonMstData();
        private CommonMstData vehicleModel = new CommonMstData();
        /// <summary>
        /// Created once here. Its setter raises no notification, so replacing the collection is not
        /// reported to bindings.
        /// </summary>
        private ObservableCollection<ImportChassisData> chassisDataSource = new ObservableCollection<ImportChassisData>();
        private PartyMstData make = new PartyMstData();
        private decimal disc = 0;
        private decimal vat = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private string narration2 =string.Empty;
        private string narration3 =string.Empty;
        private string narration =string.Empty;
        private string errorLabel = string.Empty;
        private CommonMstData vehicleType = new CommonMstData();
        private CommonMstData toBranch = new CommonMstData();
        private decimal assVal = 0;
        private CommonMstData toLocation = new CommonMstData();
        private string branchCode = string.Empty;
        private decimal grossInCC = 0;
    }    
}
