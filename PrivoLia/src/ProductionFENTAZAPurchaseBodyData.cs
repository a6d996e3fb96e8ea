/*
 * Holds one body row of a purchase voucher and keeps its derived amounts consistent as the user
 * edits it. Each notifying property setter stores its value and calls FirePropertyChanged. That
 * method raises PropertyChanged and then recomputes the values that depend on the changed name.
 * Those assignments fire their own branches in turn, so one edit such as Qty cascades through
 * Gross, Disc, AddlDisc, AssVal, taxes and Net. Choosing a Product pulls units, price-list rates,
 * taxes, stock balance and attributes through MasterPropertiesHelper and the session lists. The
 * row reads the header, footer and sibling rows through the shared view model and calls back into
 * it to refresh footer and landed-cost totals.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Resources;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    /// <summary>
    /// Setters never compare the old and new values, so assigning an unchanged value still reruns
    /// its recalculation branch and notifies bindings again. Several branches depend on this,
    /// reassigning AssVal only to force the tax recalculation.
    /// </summary>
    public class ProductionFENTAZAPurchaseBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// The constructor does not check this for null. Nearly every branch dereferences its
        /// header, footer, body rows or lookup lists, so a row cannot work without a live view
        /// model.
        /// </summary>
        private ProductionFENTAZAPurchaseViewModel _viewModel;
        /// <summary>
        /// Source of the per-product master data: base unit, alternative units, preferences, rates,
        /// taxes, attributes, photo and stock balance, each looked up by product Id.
        /// </summary>
        private MasterPropertiesHelper _mph;
        private ListHelper lh;

        /// <summary>
        /// The view model is stored as given, and the two helpers are created once per row and
        /// reused by every recalculation.
        /// </summary>
        public ProductionFENTAZAPurchaseBodyData(ProductionFENTAZAPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
            lh = new ListHelper();
        }

        /// <summary>
        /// Starts with an empty handler, so invoking the event works even when no binding has
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Central dispatcher for every notifying setter. It raises PropertyChanged for the name,
        /// then runs the recalculation branch for that name, if one exists. Assignments inside a
        /// branch call back into this method before the branch goes on, so recursion is normal. The
        /// isProduct and isProductAlias flags stop Product and ProductAlias from endlessly setting
        /// each other. A null or empty name raises nothing and recalculates nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The changed property is announced before any derived value is touched, and
                    // each derived property announces itself as it is assigned below.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // This local shadows the assVal field inside this method. The branches that
                    // read it therefore use the unrounded result of GetAssessableValue, while the
                    // AssVal property receives the value rounded to 2 places.
                    decimal assVal = 0;

                    if (propertyName.Equals("Product"))
                    {
                        // An empty master replaces null so that Product.Id reads later on give 0.
                        // The assignment re-enters this method with "Product" and runs the whole
                        // branch for the empty product before this outer call continues.
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }

                        if (Product != null)
                        {
                            // Base-unit data supplies the barcode mode, base unit, unit weight and
                            // non-inventory flag used further down this branch.
                            var baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                            if (LoginUserOptions.EnableRMA)
                            {
                                // Any RMA entries of the previous product are dropped. The
                                // ManualBarcode and IsUnique assignments below also fire their own
                                // branch, which swaps in a new RMA collection and clears LineInfo.
                                RMADataSource.Clear();

                                // Barcode modes map to flags this way: serial gives ManualBarcode
                                // 0 and IsUnique 1; manual gives ManualBarcode 1, with IsUnique 1
                                // only when duplicate barcodes are not allowed; duplicate and any
                                // other value give 0 for both.
                                if (baseUnitData.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.serial))
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 1;
                                }
                                else if (baseUnitData.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.manual))
                                {
                                    if (LoginUserOptions.DoNotAllowDuplicateBarcode)
                                    {
                                        ManualBarcode = 1;
                                        IsUnique = 1;
                                    }
                                    else
                                    {
                                        ManualBarcode = 1;
                                        IsUnique = 0;
                                    }
                                }
                                else if (baseUnitData.IsSerialNoProduct.Equals((long)PrivoLia.BarcodeTypeId.duplicate))
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 0;
                                }
                                else
                                {
                                    ManualBarcode = 0;
                                    IsUnique = 0;
                                }
                            }

                            var preferencesData = _mph.GetMstPreferencesDataByGivenId(Product.Id);

                            // Setting ContraAccount here fires its branch, which reloads tax rates
                            // and, for nonzero rates, points the tax account ids at the chosen
                            // purchase account.
                            if (LoginUserOptions.EnableProductWisePurchaseAccounts)
                            {
                                SetPurchaseAccountWhenProductChanged(preferencesData);
                            }

                            ImagePath = _mph.GetMstPhotoDataByGivenId(Product.Id);

                            // Reads the backing field product, which holds the same object as
                            // Product at this point.
                            Code = product.Code;
                            Description = product.Description;
                            UnitWeight = baseUnitData.Weight;

                            long binId = 0;

                            // A positive AcceptedBin on the header takes precedence. Otherwise the
                            // header StorageBin is used, and a bin Id of 0 makes the balance
                            // lookup return 0.
                            if (_viewModel._headerData.AcceptedBin.Id > 0) binId = _viewModel._headerData.AcceptedBin.Id;
                            else binId = _viewModel._headerData.StorageBin.Id;

                            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, binId, Product);

                            // The product's group and attribute names are copied into the display
                            // strings ProductGroup to ProductVariant.
                            SetProductAttributes();

                            // The preferred purchase unit wins when it is set, and otherwise the
                            // base unit is used. Assigning Unit fires its branch, which sets CF
                            // and looks up the price-list rate before FreeUnit is assigned.
                            if (preferencesData.PurchaseUnit.Id > 0)
                            {
                                Unit = preferencesData.PurchaseUnit;
                                FreeUnit = preferencesData.PurchaseUnit;
                            }
                            else
                            {
                                Unit = baseUnitData.BaseUnit;
                                FreeUnit = baseUnitData.BaseUnit;
                            }

                            // Reruns the rate lookup for the unit now in place, then loads tax
                            // rates. Each rate assignment fires its branch and recomputes AssVal.
                            // The footer costs are then reallocated, and the view model recomputes
                            // its totals and landed cost per unit.
                            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                            SetTaxRates();
                            GetLineWiseOtherCosts();
                            _viewModel.GetTotalValuesOfOtherCostsAndLandedCostPerUnit();

                            // Writes the backing field directly, so no IsNonInventory notification
                            // is raised for this change.
                            isNonInventory = Convert.ToBoolean(baseUnitData.IsNonInventory);
                            IsSerialNoProduct = baseUnitData.IsSerialNoProduct;
                        }
                        else
                        {
                            Unit = new CommonMstData();
                            CF = 0;
                            Qty = 0;
                            FreeUnit = new CommonMstData();
                            FreeCF = 0;
                            FreeQty = 0;
                            MRP = 0;
                            Rate = 0;
                            DiscRate = 0;
                            Disc = 0;
                            VATRate = 0;
                        }

                        // Keeps the alias picker in step with the product. While isProduct is
                        // true, the ProductAlias branch does not write back to Product, which
                        // would otherwise recurse without end.
                        if (LoginUserOptions.EnableMasterAlias && !isProductAlias)
                        {
                            isProduct = true;
                            var alias = lh.GetMasterAliasDataFromDataBaseUsingMstId(product.Id.ToString());

                            // If no alias row is found, or its Id is not positive, the alias is
                            // set to null. The ProductAlias branch then replaces that null with an
                            // empty master.
                            if (alias != null && alias.Id > 0)
                                ProductAlias = lh.ValidateWithGivenIdAndList(alias, _viewModel.ProductAliasList);
                            else
                                ProductAlias = null;
                            isProduct = false;
                        }
                    }
                    else if (propertyName.Equals("ProductAlias"))
                    {
                        // Null is turned into an empty master before the sync below reads
                        // ProductAlias.Id. The assignment re-enters this method for the same name
                        // first.
                        if (ProductAlias == null)
                        {
                            ProductAlias = new CommonMstData();
                        }

                        // Mirror of the product-to-alias sync. The isProductAlias flag makes the
                        // Product branch skip its own alias lookup during this assignment.
                        if (LoginUserOptions.EnableMasterAlias && !isProduct)
                        {
                            isProductAlias = true;
                            if (ProductAlias.Id > 0)
                            {
                                var id = lh.GetMasterDataFromDataBaseUsingMstId(ProductAlias.Id.ToString());
                                // A positive alias Id resolves to its master product, which is
                                // matched against the view model's ProductList before it becomes
                                // the row's Product. Any other alias clears Product, and the
                                // Product branch turns that null into an empty master.
                                Product = lh.ValidateWithGivenIdAndList(id, _viewModel.ProductList);
                            }
                            else
                                Product = null;

                            isProductAlias = false;
                        }
                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        // As with the other master-data fields below, null is replaced by an empty
                        // master so bindings and Id reads never see null. The assignment raises
                        // the event once more for the same name.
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
                    else if (propertyName.Equals("Color"))
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Vendor"))
                    {
                        if (Vendor == null)
                        {
                            Vendor = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ProCategory"))
                    {
                        if (ProCategory == null)
                        {
                            ProCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                        {
                            Party = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Unit"))
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                        // CF is the number of base units in one of the selected unit. It is 1 for
                        // the base unit and otherwise comes from the first matching alternative
                        // unit. With no match, CF stays 0. Setting CF fires "CF",
                        // which updates QtyInBase.
                        var baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        if (baseUnitData.BaseUnit.Id == Unit.Id)
                        {
                            CF = 1;
                        }
                        else
                        {
                            var unitContainer = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                            CF = 0;
                            foreach (var listItem in unitContainer)
                            {
                                if (listItem.AlternativeUnit.Id == Unit.Id)
                                {
                                    CF = listItem.ConversionFactor;
                                    break;
                                }
                            }
                        }

                        // A unit change can select a different price-list row, because the rate
                        // lookup filters on the current unit.
                        SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                    }
                    else if (propertyName.Equals("FreeUnit"))
                    {
                        if (FreeUnit == null)
                        {
                            FreeUnit = new CommonMstData();
                        }
                        // This is the same lookup as for Unit, applied to the free quantity's
                        // unit. With no matching alternative unit, FreeCF stays 0.
                        var baseUnitData = _mph.GetMstBaseUnitDataByGivenId(Product.Id);

                        if (baseUnitData.BaseUnit.Id == FreeUnit.Id)
                        {
                            FreeCF = 1;
                        }
                        else
                        {
                            var unitContainer = _mph.GetMstAlternativeUnitsDataListByGivenId(Product.Id);
                            FreeCF = 0;
                            foreach (var listItem in unitContainer)
                            {
                                if (listItem.AlternativeUnit.Id == FreeUnit.Id)
                                {
                                    FreeCF = listItem.ConversionFactor;
                                    break;
                                }
                            }
                        }
                    }
                    else if (propertyName.Equals("CF"))
                    {
                        // Only QtyInBase follows a CF change. For example, Qty 3 with CF 12 gives
                        // 36. Gross is rebuilt only when Qty or Rate change.
                        QtyInBase = Qty * CF;
                    }
                    else if (propertyName.Equals("FreeCF"))
                    {

                    }
                    else if (propertyName.Equals("FreeQty"))
                    {
                        // The footer free quantity is the sum of FreeQty over every row in the
                        // view model's body data source, so one row's edit refreshes the total for
                        // all rows.
                        _viewModel._footerData.FreeQty = _viewModel._bodyDataSource.Sum(x => x.FreeQty);
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // A line tied to an invoice quantity cannot exceed what is left to return.
                        // With InvQty 10 and ReturnQty 4, 6 remain, so entering 8 resets Qty to 0.
                        // That reset re-enters this branch with 0 before the calculation below
                        // runs.
                        if (InvQty > 0)
                        {
                            decimal remainingQty = invQty - ReturnQty;
                            if (remainingQty < Qty)
                            {
                                Qty = 0;
                            }
                        }

                        if (LoginUserOptions.EnableRMA)
                        {
                            // Outside the cash-purchase RMA menu, the purchase rate follows Rate.
                            // PRate fires its branch, which pulls the cost ratios and recomputes
                            // the sales rate.
                            if (!_viewModel._menuItemId.Equals((int)TalleTor.LandevelEnums.MenuItemId.PRODUCTION_CASH_PURCHASE_RMA))
                            {
                                PRate = Rate;
                            }
                        }

                        // The full chain for a Qty or Rate change runs in this order: base
                        // quantity, MRP amount, gross, discounts, taxable value, exchange-rate
                        // columns, weight and inclusive fields. Then come quantity validation and
                        // cost allocation.
                        QtyInBase = Qty * CF;
                        MRPAmount = Qty * MRP;
                        Gross = GetGross();
                        // Assigning Disc fires its branch, which refreshes AddlDiscBase to Gross
                        // minus Disc. The additional-discount line below therefore works on the
                        // updated base.
                        Disc = Math.Round(Gross * DiscRate / 100, 2);
                        AddlDisc = AddlDiscBase * AddlDiscRate / 100;
                        TotalDisc = Disc + AddlDisc;
                        GrossMinusDisc = Gross - TotalDisc;
                        GMDInCC = GrossMinusDisc * _viewModel._headerData.ExchangeRate;
                        // AssVal fires its branch, which recomputes every tax, Net and the footer.
                        // It runs once more through each nested Disc and AddlDisc assignment
                        // above.
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        SetCCColumnsValues();
                        TotalWeight = QtyInBase * UnitWeight;
                        SetInclFields();
                        // May reset Qty to 0 when the line is tied to an imported pending balance
                        // and Qty exceeds it. The reset re-enters this branch.
                        ValidationForQty();
                        GetLineWiseOtherCosts();
                        _viewModel.GetTotalValuesOfOtherCostsAndLandedCostPerUnit();
                    }
                    else if (propertyName.Equals("PRate"))
                    {
                        // In the cash-purchase RMA menu, purchase rate changes leave the sales
                        // rate alone.
                        if (_viewModel._menuItemId.Equals((int)TalleTor.LandevelEnums.MenuItemId.PRODUCTION_CASH_PURCHASE_RMA)) { }
                        else
                        {
                            // Ratios are taken from the view model's allocated-cost summary each
                            // time PRate changes. Assigning RatioWithVAT already fires
                            // SetSalesRate once, and the call below repeats it with both ratios in
                            // place.
                            RatioWithVAT = _viewModel._allocatedCostsSummaryData.RatioWithVAT;
                            RatioWithoutVAT = _viewModel._allocatedCostsSummaryData.RatioWithoutVAT;
                            SetSalesRate();
                        }
                    }
                    else if (propertyName.Equals("ProfitPerc") || propertyName.Equals("RatioWithVAT"))
                    {

                        if (_viewModel._menuItemId.Equals((int)TalleTor.LandevelEnums.MenuItemId.PRODUCTION_CASH_PURCHASE_RMA)) { }
                        else
                        {
                            SetSalesRate();
                        }
                    }
                    else if (propertyName.Equals("SalesRate"))
                    {
                        // The InCC value is the sales rate times the header exchange rate.
                        SalesRateInCC = SalesRate * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A zero rate clears both the discount and its InCC column. Otherwise the
                        // discount is rounded to 2 places, for example Gross 1250 at 7.5 percent
                        // gives 93.75.
                        if (DiscRate != 0)
                        {
                            Disc = Math.Round(Gross * DiscRate / 100, 2);
                            DiscInCC = Disc * _viewModel._headerData.ExchangeRate;
                        }
                        else
                        {
                            Disc = 0;
                            DiscInCC = 0;
                        }
                        _viewModel.GetTotalValuesOfOtherCostsAndLandedCostPerUnit();
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // The additional discount applies to what is left after the line discount:
                        // Gross 1000 with Disc 100 leaves a base of 900. AddlDisc itself is not
                        // recomputed here, only when AddlDiscRate changes or through the Qty and
                        // Rate chain.
                        AddlDiscBase = Gross - Disc;
                        DiscInCC = Disc * _viewModel._headerData.ExchangeRate;
                        TotalDisc = Disc + AddlDisc;
                        GrossMinusDisc = Gross - TotalDisc;
                        GMDInCC = GrossMinusDisc * _viewModel._headerData.ExchangeRate;
                        SetInclFields();
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        AssValInCC = AssVal * _viewModel._headerData.ExchangeRate;
                        _viewModel.GetTotalValuesOfOtherCostsAndLandedCostPerUnit();

                    }
                    else if (propertyName.Equals("MRP"))
                    {
                        // MRP affects tax through MRPAmount when the tax rate is on MRP.
                        // Reassigning AssVal reruns the tax branch with the new amount.
                        MRPAmount = Qty * MRP;
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        AssValInCC = AssVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("AddlDiscRate"))
                    {
                        // Fires AddlDisc, whose branch rebuilds the totals and taxable value.
                        SetAddlDisc();
                    }
                    else if (propertyName.Equals("AddlDisc"))
                    {
                        // Total discount is the line discount plus the additional discount, and
                        // the taxable value follows from the new gross-minus-discount.
                        TotalDisc = Disc + AddlDisc;
                        GrossMinusDisc = Gross - TotalDisc;
                        GMDInCC = GrossMinusDisc * _viewModel._headerData.ExchangeRate;
                        SetInclFields();
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        AssValInCC = AssVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // In inclusive mode GetAssessableValue divides by the tax rates, so a rate
                        // change can alter AssVal itself. The reassignment also reruns the AssVal
                        // branch so each tax amount uses the new rate. The same holds for the CST,
                        // ST, BED and cess rate branches below.
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        AssValInCC = AssVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("CSTRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        AssValInCC = AssVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        AssValInCC = AssVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("BEDRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        AssValInCC = AssVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        AssValInCC = AssVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        assVal = GetAssessableValue();
                        AssVal = Math.Round(assVal, 2);
                        AssValInCC = AssVal * _viewModel._headerData.ExchangeRate;
                    }
                    else if (propertyName.Equals("NoOfDaysStockToConsider"))
                    {
                        // Suggested reorder level is average daily sales times the days of stock
                        // to cover. For example, 2.5 per day over 10 days gives 25. A zero or
                        // negative result becomes a ReOrderLevel of 0.
                        ComputerReOrderLevel = AvgSalesPerDay * NoOfDaysStockToConsider;

                        if (computerReOrderLevel < 0 || computerReOrderLevel == 0)
                        {
                            ReOrderLevel = 0;
                        }
                        else
                        {
                            ReOrderLevel = ComputerReOrderLevel;
                        }
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // The local unrounded value is the base for all taxes here. BED and ST are
                        // percentages of it, and both cesses are percentages of ST plus BED. For
                        // example, 1000 at BED 10 gives BED 100, with EdCess 2 percent of that
                        // giving 2.
                        assVal = GetAssessableValue();

                        BED = Math.Round(((assVal) * BEDRate / 100), 2);
                        ST = Math.Round(((assVal) * STRate / 100), 2);
                        EdCess = Math.Round(((ST + BED) * EdCessRate / 100), 2);
                        SHEdCess = Math.Round(((ST + BED) * SHEdCessRate / 100), 2);
                        // In exclusive mode with excise present, VAT and CST are charged on the
                        // taxable value plus total excise. For example, 1000 plus excise 103 at
                        // VAT 5 gives VAT 55.15.
                        if (!_viewModel._headerData.Inclusive && BEDRate > 0)
                        {
                            TotalExise = BED + EdCess + SHEdCess;
                            VAT = Math.Round(((assVal + TotalExise) * VATRate / 100), 2);
                            CST = Math.Round(((assVal + TotalExise) * CSTRate / 100), 2);
                        }
                        else
                        {
                            // When the tax rate is on MRP, VAT and CST are based on MRPAmount
                            // rather than the taxable value.
                            if (OnMRP)
                            {
                                if (_viewModel._headerData.Inclusive)
                                {
                                    // The rate is checked before it is used, and a zero rate
                                    // gives a zero tax.
                                    if (VATRate != 0)
                                        VAT = mrpAmount * 100 / (100 + VATRate + CSTRate) * VATRate / 100;
                                    else
                                        VAT = 0;

                                    if (CSTRate != 0)
                                        CST = mrpAmount * 100 / (100 + VATRate + CSTRate) * CSTRate / 100;
                                    else
                                        CST = 0;
                                }
                                else
                                {
                                    // In exclusive mode, MRPAmount 1000 at VAT 5 gives VAT 50.00.
                                    VAT = Math.Round((mrpAmount * VATRate / 100), 2);
                                    CST = Math.Round((mrpAmount * CSTRate / 100), 2);
                                }
                            }
                            else
                            {
                                // This is the plain case: each tax is a rounded percentage of the
                                // taxable value.
                                VAT = Math.Round((assVal * VATRate / 100), 2);
                                CST = Math.Round((assVal * CSTRate / 100), 2);
                            }
                        }

                        // Net is the taxable value plus every tax, rounded to 2 places. In the
                        // inclusive MRP case VAT and CST are not rounded before this sum.
                        Net = Math.Round((assVal + ST + BED + EdCess + SHEdCess + VAT + CST), 2);
                        VATInCC = VAT * _viewModel._headerData.ExchangeRate;
                        NetInCC = Net * _viewModel._headerData.ExchangeRate;
                        // The footer is refreshed after every tax recalculation, so it reflects
                        // this row's new Net and taxes.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("ST") || propertyName.Equals("EdCess") || propertyName.Equals("SHEdCess"))
                    {
                        // TotalST is recomputed whenever any of its three parts is assigned.
                        TotalST = ST + EdCess + SHEdCess;
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Reason")
                    {
                        if (Reason == null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }

                        // Changing the purchase account reloads tax rates. For nonzero rates,
                        // SetProductTaxes may point the tax account ids at this account's Id.
                        SetTaxRates();
                    }
                    else if (propertyName == "POQty")
                    {
                        // A positive pending requisition quantity caps the order quantity.
                        // Entering more resets POQty to 0. A pending quantity of 0 imposes no cap.
                        if (PendingPRQty > 0)
                        {
                            if (POQty > PendingPRQty)
                            {
                                POQty = 0;
                            }
                        }
                    }
                    else if (propertyName == "AcceptedQty" || propertyName == "RejectedQty")
                    {
                        // Qty is kept as accepted plus rejected, and the assignment runs the full
                        // Qty recalculation chain.
                        Qty = acceptedQty + rejectedQty;
                    }
                    else if (propertyName.Equals("ManualBarcode") || propertyName.Equals("IsUnique"))
                    {
                        // A change of barcode mode invalidates any RMA entries collected so far.
                        // The list is replaced by a new empty collection, which raises no
                        // notification, and LineInfo is cleared.
                        RMADataSource = new ObservableCollection<RMAData>();
                        LineInfo = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Rounds the cost up to a whole number, then applies the profit percent plus 15 percent of
        /// that percent. For example, PRate 100 and ratio 1.05 give 105. A ProfitPerc of 20 gives a
        /// factor of 0.2 + 0.03 + 1 = 1.23, so SalesRate is 129.15. Setting SalesRate fires its
        /// branch and updates SalesRateInCC.
        /// </summary>
        private void SetSalesRate()
        {
            SalesRate = Math.Ceiling((PRate * RatioWithVAT)) * ((ProfitPerc / 100) + (ProfitPerc / 100 * 15 / 100) + 1);
        }

        /// <summary>
        /// Only rows with a selected product (Id above 0) count, so blank rows do not dilute the
        /// allocation shares.
        /// </summary>
        private decimal GetTotalQtyOfDataSource()
        {
            decimal totalQty = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Qty);

            return totalQty;
        }

        private decimal GetTotalGrossOfDataSource()
        {
            decimal totalGross = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Sum(x => x.Gross);

            return totalGross;
        }

        /// <summary>
        /// Splits the footer charges, deductions and other costs across rows, either by this row's
        /// share of total quantity or by its share of total gross. For example, charges of 300 with
        /// Qty 10 of a total 30 give 100, and by gross, 500 of 2000 gives 75. When the total
        /// quantity is 0, all allocations are zeroed. A row without a product keeps its previous
        /// values.
        /// </summary>
        public void GetLineWiseOtherCosts()
        {
            decimal totalQty = GetTotalQtyOfDataSource();
            decimal totalGross = GetTotalGrossOfDataSource();

            if (totalQty > 0)
            {
                if (Product.Id > 0)
                {
                    // ByQty equal to 1 on the charges and deductions header selects quantity
                    // shares. Any other value selects gross shares, which fall back to zero when
                    // the total gross is not positive.
                    if (_viewModel._chargesDeductionHeaderData.ByQty.Equals(1))
                    {
                        AllocatedCharges = _viewModel._footerData.Charges * Qty / totalQty;
                        AllocatedChargesInCC = _viewModel._headerData.ExchangeRate * AllocatedCharges;
                        AllocatedDeduction = _viewModel._footerData.Deductions * Qty / totalQty;
                        AllocatedDeductionInCC = _viewModel._headerData.ExchangeRate * AllocatedDeduction;
                    }
                    else
                    {
                        if (totalGross > 0)
                        {
                            AllocatedCharges = _viewModel._footerData.Charges * Gross / totalGross;
                            AllocatedChargesInCC = _viewModel._headerData.ExchangeRate * AllocatedCharges;
                            AllocatedDeduction = _viewModel._footerData.Deductions * Gross / totalGross;
                            AllocatedDeductionInCC = _viewModel._headerData.ExchangeRate * AllocatedDeduction;
                        }
                        else
                        {
                            AllocatedCharges = 0;
                            AllocatedChargesInCC = 0;
                            AllocatedDeduction = 0;
                            AllocatedDeductionInCC = 0;
                        }
                    }

                    // Other costs carry their own ByQty switch, independent of the charges and
                    // deductions header.
                    if (_viewModel._otherCostsHeaderData.ByQty.Equals(1))
                    {
                        AllocatedOtherCost = _viewModel._footerData.OtherCosts * Qty / totalQty;
                        AllocatedOtherCostInCC = _viewModel._headerData.ExchangeRate * AllocatedOtherCost;
                    }
                    else
                    {
                        if (totalGross > 0)
                        {
                            AllocatedOtherCost = _viewModel._footerData.OtherCosts * Gross / totalGross;
                            AllocatedOtherCostInCC = _viewModel._headerData.ExchangeRate * AllocatedOtherCost;
                        }
                        else
                        {
                            AllocatedOtherCost = 0;
                            AllocatedOtherCostInCC = 0;
                        }
                    }

                    // Tax allocation runs only after the cost shares, and only for a row with a
                    // product and a positive total quantity.
                    OtherCostsTaxesCalculation();
                }
            }
            else
            {
                AllocatedCharges = 0;
                AllocatedChargesInCC = 0;
                AllocatedDeduction = 0;
                AllocatedDeductionInCC = 0;
                AllocatedOtherCost = 0;
                AllocatedOtherCostInCC = 0;
            }

            // Runs on every path, so the footer reflects the new allocation or the zeroing.
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Computes this row's allocated tax from its own VAT times its share of the total quantity
        /// or gross. The tax type's AddToCost flag chooses which share is used. When the total
        /// quantity is 0, the previous allocation is left unchanged, and only the footer is
        /// refreshed.
        /// </summary>
        public void OtherCostsTaxesCalculation()
        {
            decimal totalQty = GetTotalQtyOfDataSource();
            decimal totalGross = GetTotalGrossOfDataSource();

            if (totalQty > 0)
            {
                // An AddToCost value of 1 selects quantity shares. Any other value, including 0
                // when no tax type is found, selects gross shares.
                int informationType = GetAddToCostOfATaxType(Product);
                if (informationType == 1)
                {
                    // For example, VAT 50 with Qty 5 of a total 20 allocates 12.5.
                    AllocatedTaxes = VAT * Qty / totalQty;
                    AllocatedTaxesInCC = _viewModel._headerData.ExchangeRate * AllocatedTaxes;
                }
                else
                {
                    if (totalGross > 0)
                    {
                        AllocatedTaxes = VAT * Gross / totalGross;
                        AllocatedTaxesInCC = _viewModel._headerData.ExchangeRate * AllocatedTaxes;
                    }
                    else
                    {
                        AllocatedTaxes = 0;
                        AllocatedTaxesInCC = 0;
                    }
                }
            }

            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Follows the first tax row of the product to the first matching session tax rate, then to
        /// the first matching add-to-cost tax type. It returns that type's AddToCost value. Any
        /// empty lookup along the way gives 0.
        /// </summary>
        private int GetAddToCostOfATaxType(CommonMstData PRODUCT)
        {
            int addToCost = 0;

            var productTaxDataList = _mph.GetMstTaxesDataByGivenId(PRODUCT.Id);

            if (productTaxDataList != null && productTaxDataList.Count > 0)
            {
                var taxRatesData = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(productTaxDataList[0].TaxRates.Id)).ToList();

                if (taxRatesData != null && taxRatesData.Count > 0)
                {
                    var onlyAddToCostTaxTypeList = LoginUserSession._AddToCostTaxTypesList.Where(x => x.Id.Equals(taxRatesData[0].TaxTypeId)).ToList();

                    if (onlyAddToCostTaxTypeList != null && onlyAddToCostTaxTypeList.Count > 0)
                    {
                        addToCost = onlyAddToCostTaxTypeList[0].AddToCost;
                    }
                }
            }

            return addToCost;
        }

        /// <summary>
        /// Every InCC column is its base value times the header exchange rate. For example, Gross
        /// 200 at rate 1.5 gives 300.
        /// </summary>
        private void SetCCColumnsValues()
        {
            GrossInCC = Gross * _viewModel._headerData.ExchangeRate;
            DiscInCC = Disc * _viewModel._headerData.ExchangeRate;
            GMDInCC = GrossMinusDisc * _viewModel._headerData.ExchangeRate;
            AssValInCC = AssVal * _viewModel._headerData.ExchangeRate;
        }

        /// <summary>
        /// Loads the line's tax rates for the header date and tax class. A header tax class with Id
        /// above 0 uses the product's own tax rows. Otherwise, if group-wise taxes are enabled, the
        /// rows of the product's parent are tried. Every path that finds nothing zeroes all six
        /// rates. Each rate assignment reruns the AssVal tax branch.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;

            var taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.Id);

            if (taxClass.Id > 0)
            {
                SetProductTaxes(headerDate, taxClass, taxesDataSource);
            }
            else
            {
                #region in case tax class is empty, check if the preference calculateproductgroupwisetaxes is there
                // Group-wise lookup uses the product's ParentId as the id for the tax rows. The
                // same empty header tax class is still passed on for filtering.
                if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                {
                    taxesDataSource = _mph.GetMstTaxesDataByGivenId(Product.ParentId);
                    if (taxesDataSource != null && taxesDataSource.Count > 0)
                    {
                        SetProductTaxes(headerDate, taxClass, taxesDataSource);
                    }
                    else
                    {
                        VATRate = 0; CSTRate = 0; STRate = 0; BEDRate = 0; EdCessRate = 0; SHEdCessRate = 0;
                    }
                }
                else
                {
                    VATRate = 0; CSTRate = 0; STRate = 0; BEDRate = 0; EdCessRate = 0; SHEdCessRate = 0;
                }
                #endregion
            }
        }

        /// <summary>
        /// Picks the tax row of the given class with the latest EffectiveFrom on or before the
        /// header date, then reads the matching session tax rate. A row dated after the header date
        /// is ignored even if it is the newest.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource)
        {
            var taxDataUsingTaxClass = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
                .Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));

            var taxList = taxDataUsingTaxClass.ToList();

            // Both lists must be non-empty. With no matching row, or an empty session tax-rate
            // list, every rate and OnMRP are reset.
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                //fetch the taxrate based on the tax reference from taxratedatasourceset
                var taxesData = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();

                //match the item tax reference with taxrate reference and get the other columns of taxrate - egs vatrate etc
                if (taxesData != null && taxesData.Count > 0)
                {
                    var td = taxesData[0];
                    OnMRP = td.OnMRP;
                    VATRate = td.VATRate;
                    CSTRate = td.CSTRate;
                    STRate = td.STRate;
                    BEDRate = td.BEDRate;
                    EdCessRate = td.EdCessRate;
                    SHEdCessRate = td.SHEdCessRate;

                    // When the tax rate does not post to the purchase account, each tax goes to
                    // its own purchase-side account. Otherwise every tax with a nonzero rate posts
                    // to the row's contra account, and a tax with a zero rate keeps whatever
                    // account id it already had.
                    if (td.DoesNotPostToPurchaseAccount)
                    {
                        BEDAccountId = td.BEDAccountIdForPurchase;
                        STAccountId = td.ServiceTaxAccountIdForPurchase;
                        EdCessAccountId = td.EdCessAccountIdForPurchase;
                        SHEdCessAccountId = td.SHEdCessAccountIdForPurchase;
                        VATAccountId = td.VATAccountIdForPurchase;
                        CSTAccountId = td.CSTAccountIdForPurchase;
                    }
                    else
                    {
                        if (BEDRate > 0) BEDAccountId = contraAccount.Id;
                        if (STRate > 0) STAccountId = contraAccount.Id;
                        if (EdCessRate > 0) EdCessAccountId = contraAccount.Id;
                        if (SHEdCessRate > 0) SHEdCessAccountId = contraAccount.Id;
                        if (VATRate > 0) VATAccountId = contraAccount.Id;
                        if (CSTRate > 0) CSTAccountId = contraAccount.Id;
                    }
                }
                else
                {
                    VATRate = 0; CSTRate = 0; STRate = 0; BEDRate = 0; EdCessRate = 0; SHEdCessRate = 0; OnMRP = false;
                }
            }
            else
            {
                VATRate = 0; CSTRate = 0; STRate = 0; BEDRate = 0; EdCessRate = 0; SHEdCessRate = 0; OnMRP = false;
            }
        }

        /// <summary>
        /// Returns the stock balance of the first record matching branch, location and bin for the
        /// product. All four ids must be positive, and any miss returns 0.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0 && branchId > 0 && locationId > 0)
            {
                var productBalanceDataCollection = _mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);

                if (productBalanceDataCollection != null && productBalanceDataCollection.Count > 0)
                {
                    var balData = productBalanceDataCollection.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();

                    if (balData != null && balData.Count > 0)
                    {
                        return balData[0].Balance;
                    }
                }
                else
                    return 0;
            }
            return 0;
        }

        /// <summary>
        /// Selects the row's purchase account from the product's preferred purchase account. It
        /// must appear in the view model's ContraAccountList with an Id above 0. Otherwise the
        /// header contra account is reloaded from the database, and when the header has none, an
        /// empty master is used. Each assignment of ContraAccount reloads tax rates.
        /// </summary>
        public void SetPurchaseAccountWhenProductChanged(ItemPreferencesData preferencesData)
        {
            var contraAccData = _viewModel.ContraAccountList.Where(x => x.Id.Equals(preferencesData.PurchaseAccount.BaseData.Id)).ToList();

            if (contraAccData != null && contraAccData.Count > 0)
            {
                // Every match has the same Id, because the list was filtered on it. The first
                // match is taken whenever that Id is positive.
                foreach (var item in contraAccData)
                {
                    if (item.Id > 0)
                    {
                        ContraAccount = contraAccData[0];
                    }
                    else
                    {
                        if (_viewModel._headerData.ContraAccount.Id > 0)
                        {
                            ContraAccount = new ListHelper().GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                        }
                        else
                        {
                            // The null assignment fires the ContraAccount branch, which already
                            // installs an empty master and reloads taxes before the next line
                            // assigns another empty master.
                            ContraAccount = null;
                            ContraAccount = new CommonMstData();
                        }
                    }
                }
            }
            else
            {
                if (_viewModel._headerData.ContraAccount.Id > 0)
                {
                    ContraAccount = new ListHelper().GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                }
                else
                {
                    ContraAccount = null;
                    ContraAccount = new CommonMstData();
                }
            }
        }

        /// <summary>
        /// Uses the header's stock days instead of the row's NoOfDaysStockToConsider. It rounds to
        /// a whole number with halves away from zero: 2.5 per day over 3 days gives 7.5, which
        /// becomes 8. A zero or negative level becomes a ReOrderLevel of 0.
        /// </summary>
        public void SetComputerReOrderLevel()
        {
            ComputerReOrderLevel = Math.Round((AvgSalesPerDay * _viewModel._headerData.StockDays), 0, MidpointRounding.AwayFromZero);

            if (computerReOrderLevel < 0 || computerReOrderLevel == 0)
            {
                ReOrderLevel = 0;
            }
            else
            {
                ReOrderLevel = ComputerReOrderLevel;
            }
        }

        /// <summary>
        /// Looks up MRP, Rate and DiscRate from the header price list for the product and current
        /// unit. It uses the latest rate effective on or before the header date. Without a price
        /// list, rate rows or a match, MRP and Rate become 0. Each assignment fires its branch, and
        /// Rate triggers the full Qty and Rate chain.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (headerPriceListId > 0)
            {
                List<ItemRatesData> ratesDataList = new List<ItemRatesData>();

                ratesDataList = _mph.GetMstRatesDataByGivenId(Product.Id);

                if (ratesDataList.Count > 0)
                {
                    // Rates are matched on the backing field unit, so the Unit branch must have
                    // run first for a unit change to select the right row.
                    var ratesDataUsingPriceListAndProduct = ratesDataList.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate)
                        .Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(unit.Id));
                    var ratesList = ratesDataUsingPriceListAndProduct.ToList();

                    if (ratesList.Count > 0)
                    {
                        MRP = ratesList[0].MRP;
                        Rate = ratesList[0].Rate;

                        // When row-wise bill discounting is enabled, the footer's bill discount
                        // rate overrides the price-list discount on every path, including when no
                        // rate is found.
                        if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                        {
                            DiscRate = _viewModel._footerData.BillDiscRate;
                        }
                        else
                        {
                            DiscRate = ratesList[0].DiscRate;
                        }
                    }
                    else
                    {
                        MRP = 0;
                        Rate = 0;

                        if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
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
                    MRP = 0;
                    Rate = 0;

                    if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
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
                MRP = 0;
                Rate = 0;

                if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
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
        /// With rates on base quantity, 2 boxes of CF 12 at Rate 5 give 24 × 5 = 120. Otherwise the
        /// result is 2 × 5 = 10.
        /// </summary>
        private decimal GetGross()
        {
            if (LoginUserOptions.CalculateRateOnBaseQtyInPurchase)
            {
                return QtyInBase * Rate;
            }
            else
                return Qty * Rate;
        }

        /// <summary>
        /// Returns the taxable value. On-MRP rates use gross minus discounts as is. Inclusive
        /// prices have the tax share removed, so 1050 at VAT 5 gives 1000. Exclusive prices use
        /// gross minus discounts.
        /// </summary>
        private decimal GetAssessableValue()
        {
            if (OnMRP)
            {
                return Gross - TotalDisc;
            }
            else
            {
                if (_viewModel._headerData.Inclusive)
                {
                    // When excise or service tax applies, the cesses on that tax are in the
                    // divisor too. ST 0, BED 10, cesses 2 and 1, and VAT 5 give 100 + 10 + 0.3 + 5
                    // = 115.3.
                    if (BEDRate > 0 || STRate > 0)
                        return (Gross - TotalDisc) * 100 / (100 + STRate + BEDRate + (STRate + BEDRate) * (EdCessRate + SHEdCessRate) / 100 + VATRate + CSTRate);
                    else
                        return (Gross - TotalDisc) * 100 / (100 + VATRate + CSTRate);
                }
                else
                {
                    return (Gross - TotalDisc);
                }
            }
        }

        /// <summary>
        /// Requires the attribute record and each of its named parts to be present. The group name
        /// comes from the product itself, not from the attribute data.
        /// </summary>
        private void SetProductAttributes()
        {
            var attributesData = _mph.GetMstAttributesDataByGivenId(Product.Id);

            ProductGroup = product.Group.Name;
            ProductBrand = attributesData.Brand.Name;
            ProductCategory = attributesData.Category.Name;
            ProductSubCategory = attributesData.SubCategory.Name;
            ProductType = attributesData.Type.Name;
            ProductSubType = attributesData.SubType.Name;
            ProductStyle = attributesData.Style.Name;
            ProductVariant = attributesData.Variant.Name;
        }

        /// <summary>
        /// Only applies to lines taken from an imported pending balance with a positive pending
        /// quantity, pending Id and balance. Any Qty above the balance is reset to 0, which
        /// re-enters the Qty branch.
        /// </summary>
        private void ValidationForQty()
        {
            if (PendingQty > 0 && PendingId > 0)
            {
                if (PendingTypeId.Equals((int)TalleTor.LandevelEnums.PendingType.ImportBalQty))
                {
                    if (pendingBalanceQty > 0)
                    {
                        if (PendingBalanceQty < Qty)
                        {
                            Qty = 0;
                        }
                    }
                }
            }
        }        

        /// <summary>
        /// Fills the Incl fields with prices stripped of tax in inclusive mode, or copies the plain
        /// values in exclusive mode. In inclusive mode a Qty of 0 or less leaves the previous Incl
        /// values untouched.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
                if (Qty > 0)
                {
                    #region formula have to be retained even for vatrate 0/cstrate 0/edcess 0/shedcess 0
                    // ST takes precedence over BED in the divisor, and with neither, the cess term
                    // drops out. For example, Gross 1120 at VAT 12 and no other tax gives
                    // InclGross 1000.
                    if (STRate > 0)
                        InclGross = Gross * 100 / (100 + STRate + STRate * (EdCessRate + SHEdCessRate) / 100 + VATRate + CSTRate);
                    else if (BEDRate > 0)
                        InclGross = Gross * 100 / (100 + BEDRate + BEDRate * (EdCessRate + SHEdCessRate) / 100 + VATRate + CSTRate);
                    else
                        InclGross = Gross * 100 / (100 + 0 * (EdCessRate + SHEdCessRate) / 100 + VATRate + CSTRate);
                    #endregion
                    if (Qty > 0)
                    {
                        InclRate = InclGross / Qty;
                    }
                    else
                    {
                        InclRate = Rate;
                    }                    
                    // The inclusive total discount is the stripped gross less the rounded taxable
                    // value.
                    InclTotalDisc = InclGross - AssVal; 
                    if (Gross > 0)
                    {
                        // Discounts are scaled by the same ratio as the gross. Disc 112 on Gross
                        // 1120 with InclGross 1000 gives InclDisc 100, and a Gross of 0 keeps the
                        // raw discount.
                        InclDisc = InclGross * Disc / Gross;
                    }
                    else
                    {
                        InclDisc = Disc;
                    }
                    InclAddlDiscBase = InclGross - InclDisc;

                    // The additional discount is scaled the same way against its base, and a zero
                    // or negative base keeps the raw value.
                    if (AddlDiscBase > 0)
                    {
                        InclAddlDisc = InclAddlDiscBase * AddlDisc / AddlDiscBase;
                    }
                    else
                        InclAddlDisc = AddlDisc;
                }
            }
            else
            {
                InclGross = Gross;
                InclRate = Rate;
                InclTotalDisc = TotalDisc;
                InclDisc = Disc;
                InclAddlDiscBase = AddlDiscBase;
                InclAddlDisc = AddlDisc;
            }
        }

        /// <summary>
        /// Assigning AddlDisc fires its branch, which updates the discount totals, inclusive fields
        /// and taxable value.
        /// </summary>
        private void SetAddlDisc()
        {
            if (AddlDiscRate != 0)
            {
                AddlDisc = AddlDiscBase * AddlDiscRate / 100;
            }
            else
            {
                AddlDisc = 0;
            }
        }

        /// <summary>
        /// Re-entrancy guards for the two-way Product and ProductAlias sync. Each is true only
        /// while its own branch is assigning the other property.
        /// </summary>
        private bool isProductAlias = false;
        private bool isProduct = false;
        private CommonMstData productAlias = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        
        /// <summary>
        /// Holds the barcode image. Its setter raises no notification, so bindings are not told of
        /// a new image.
        /// </summary>
        private Image barcodeImage = new Image();
        private string barcodeNumber = string.Empty;
        private string imagePath = string.Empty;
        private string description = string.Empty;
        private decimal balance = 0;
        private CommonMstData color = new CommonMstData();
        private CommonMstData size = new CommonMstData();
        
        private string productGroup = string.Empty;
        private string code = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private string pendingVNo = string.Empty;
        private string pendingDate = string.Empty;
        private string pendingRefBillNo = string.Empty;
        private string pendingRefBillDate = string.Empty;
        private decimal pendingQty = 0;
        private decimal pendingBalanceQty = 0;
        /// <summary>
        /// This date and the other DateTime fields below start at the moment the row is created
        /// until they are assigned.
        /// </summary>
        private DateTime pendingVDate = DateTime.Now;
        private decimal qty = 0;
        /// <summary>
        /// Starts at 0, so QtyInBase stays 0 until a Unit change sets CF.
        /// </summary>
        private decimal cf = 0;
        private decimal qtyInBase = 0;
        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData reason = new CommonMstData();
        private string rma = string.Empty;
        private CommonMstData freeUnit = new CommonMstData();
        private decimal freeCF = 0;
        private decimal freeQty = 0;
        private decimal mrp = 0;
        private decimal mrpAmount = 0;
        private decimal rate = 0;
        private decimal inclRate = 0;
        private decimal gross = 0;
        private decimal inclGross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal inclDisc = 0;
        private decimal addlDiscBase = 0;
        private decimal inclAddlDiscBase = 0;
        private decimal addlDiscRate = 0;
        private decimal addlDisc = 0;
        private decimal inclAddlDisc = 0;
        private decimal totalDisc = 0;
        private decimal inclTotalDisc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal stRate = 0;
        private decimal st = 0;
        private decimal edCessRate = 0;
        private decimal edCess = 0;
        private decimal shEdCessRate = 0;
        private decimal shEdCess = 0;
        private decimal totalST = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal cstRate = 0;
        private decimal cst = 0;
        private decimal net = 0;
        private CommonMstData location = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private string lineInfo = string.Empty;
        private string mrnNo = string.Empty;
        private DateTime mrnDate = DateTime.Now;
        private CommonMstData branch = new CommonMstData();
        private decimal requisitionQty = 0;
        private string requisitionNo = string.Empty;
        private CommonMstData proCategory = new CommonMstData();
        private DateTime dueDate = DateTime.Now;
        private decimal pendingPOQty = 0;
        private decimal pendingPRQty = 0;
        private decimal pendingSOQty = 0;
        private decimal reorderQty = 0;
        private decimal totalAvailableQty = 0;
        private decimal totalRequiremnetQty = 0;
        private decimal deficitQty = 0;
        private decimal poQty = 0;
        private CommonMstData zone = new CommonMstData();
        private int leadTime = 0;
        private DateTime reqDate = DateTime.Now;
        private decimal avgSalesPerDay = 0;
        private decimal minLevel = 0;
        private decimal maxLevel = 0;
        public ObservableCollection<ProductionFENTAZAPurchaseHeaderData> _vendorDataSource = new ObservableCollection<ProductionFENTAZAPurchaseHeaderData>();
        private ObservableCollection<RMAData> rmaDataSource = new ObservableCollection<RMAData>();
        public List<CommonMstData> vendorList = new List<CommonMstData>();
        public CommonMstData vendor = new CommonMstData();
        private decimal acceptedQty = 0;
        private decimal rejectedQty = 0;
        private CommonMstData transitBin = new CommonMstData();
        private CommonMstData transferedLocation = new CommonMstData();
        private decimal unitWeight = 0;
        private decimal totalWeight = 0;
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData voucherType = new CommonMstData();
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
        private int manualBarcode = 0;
        private int isUnique = 0;
        private decimal addlCommissionRate = 0;
        private string narration1 = string.Empty;
        private string consignmentNo = string.Empty;
        private string partNo2 = string.Empty;
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData subCategory = new CommonMstData();
        private long againstRNo = 0;
        private decimal invQty = 0;
        private decimal returnQty = 0;
        private decimal pRate = 0;
        private decimal ratioWithVAT = 0;
        private decimal ratioWithoutVAT = 0;
        private decimal profitPerc = 0;
        private decimal salesRate = 0;
        private decimal salesRateInCC = 0;
        private int add = 0;
        private decimal sRate = 0;
        private decimal availableQty = 0;
        /// <summary>
        /// Issued quantity starts at 1 rather than 0.
        /// </summary>
        private decimal qtyIssued = 1;
        private bool isBarcodeEditable = true;
        private bool isNonInventory = false;
        private long isSerialNoProduct = 0;
        private decimal bEDRate = 0;
        private decimal bED = 0;
        private decimal totalExise = 0;
        private bool onMRP = false;
        private long currencyId = 0;
        private decimal exchangeRate = 0;
        private CommonMstData sizeSet = new CommonMstData();
        private decimal grossInCC = 0;
        private decimal discInCC = 0;
        private decimal vatInCC = 0;
        private decimal netInCC = 0;
        private decimal gmdInCC = 0;
        private decimal assValInCC = 0;
        private decimal incRate = 0;
        /// <summary>
        /// Posting account ids for each tax, written by SetProductTaxes. As public fields they
        /// raise no notifications.
        /// </summary>
        public long VATAccountId = 0;
        public long CSTAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;
        public long BEDAccountId = 0;
        private decimal allocatedTaxes = 0;
        private decimal allocatedTaxesInCC = 0;
        private decimal allocatedCharges = 0;
        private decimal allocatedChargesInCC = 0;
        private decimal allocatedDeduction = 0;
        private decimal allocatedDeductionInCC = 0;
        private decimal allocatedOtherCost = 0;
        private decimal allocatedOtherCostInCC = 0;
        private decimal totalValue = 0;
        private decimal totalValueInCC = 0;
        private decimal landedCostPerUnit = 0;
        private decimal landedCostPerUnitInCC = 0;

        public CommonMstData SizeSet
        {
            get
            {
                return sizeSet;
            }
            set
            {
                sizeSet = value;
                FirePropertyChanged("SizeSet");
            }
        }

        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        public long CurrencyId
        {
            get
            {
                return currencyId;
            }
            set
            {
                currencyId = value;
                FirePropertyChanged("CurrencyId");
            }
        }

        /// <summary>
        /// Assigning OnMRP only notifies. The tax basis switches the next time AssVal is assigned.
        /// </summary>
        public bool OnMRP
        {
            get
            {
                return onMRP;
            }
            set
            {
                onMRP = value;
                FirePropertyChanged("OnMRP");
            }
        }

        public decimal TotalExise
        {
            get
            {
                return totalExise;
            }
            set
            {
                totalExise = value;
                FirePropertyChanged("TotalExise");
            }
        }

        /// <summary>
        /// Fires the BEDRate branch, which reassigns AssVal and recomputes all taxes. The other
        /// rate properties behave the same way.
        /// </summary>
        public decimal BEDRate
        {
            get
            {
                return bEDRate;
            }
            set
            {
                bEDRate = value;
                FirePropertyChanged("BEDRate");
            }
        }

        public decimal BED
        {
            get
            {
                return bED;
            }
            set
            {
                bED = value;
                FirePropertyChanged("BED");
            }
        }

        /// <summary>
        /// Also written directly through its field when a product is chosen, in which case no
        /// notification is sent.
        /// </summary>
        public bool IsNonInventory
        {
            get
            {
                return isNonInventory;
            }
            set
            {
                isNonInventory = value;
                FirePropertyChanged("IsNonInventory");
            }
        }

        public long IsSerialNoProduct
        {
            get
            {
                return isSerialNoProduct;
            }
            set
            {
                isSerialNoProduct = value;
                FirePropertyChanged("IsSerialNoProduct");
            }
        }

        public bool IsBarcodeEditable
        {
            get
            {
                return isBarcodeEditable;
            }
            set
            {
                isBarcodeEditable = value;
                FirePropertyChanged("IsBarcodeEditable");
            }
        }

        public decimal QtyIssued
        {
            get
            {
                return qtyIssued;
            }
            set
            {
                qtyIssued = value;
                FirePropertyChanged("QtyIssued");
            }
        }

        public decimal AvailableQty
        {
            get
            {
                return availableQty;
            }
            set
            {
                availableQty = value;
                FirePropertyChanged("AvailableQty");
            }
        }

        public decimal SRate
        {
            get
            {
                return sRate;
            }
            set
            {
                sRate = value;
                FirePropertyChanged("SRate");
            }
        }

        public int Add
        {
            get
            {
                return add;
            }
            set
            {
                add = value;
                FirePropertyChanged("Add");
            }
        }

        /// <summary>
        /// Fires a branch that keeps SalesRateInCC in step at the header exchange rate.
        /// </summary>
        public decimal SalesRate
        {
            get
            {
                return salesRate;
            }
            set
            {
                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }

        public decimal SalesRateInCC
        {
            get
            {
                return salesRateInCC;
            }
            set
            {
                salesRateInCC = value;
                FirePropertyChanged("SalesRateInCC");
            }
        }

        /// <summary>
        /// Fires SetSalesRate unless the view model is in the cash-purchase RMA menu.
        /// </summary>
        public decimal ProfitPerc
        {
            get
            {
                return profitPerc;
            }
            set
            {
                profitPerc = value;
                FirePropertyChanged("ProfitPerc");
            }
        }

        public decimal RatioWithoutVAT
        {
            get
            {
                return ratioWithoutVAT;
            }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanged("RatioWithoutVAT");
            }
        }

        /// <summary>
        /// Like ProfitPerc, a change reruns the sales-rate formula outside the RMA menu.
        /// </summary>
        public decimal RatioWithVAT
        {
            get
            {
                return ratioWithVAT;
            }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanged("RatioWithVAT");
            }
        }

        /// <summary>
        /// Usually copied from Rate when RMA is enabled. A change pulls fresh cost ratios from the
        /// view model and reprices the sales rate.
        /// </summary>
        public decimal PRate
        {
            get
            {
                return pRate;
            }
            set
            {
                pRate = value;
                FirePropertyChanged("PRate");
            }
        }

        public long AgainstRNo
        {
            get
            {
                return againstRNo;
            }
            set
            {
                againstRNo = value;
                FirePropertyChanged("AgainstRNo");
            }
        }

        /// <summary>
        /// A positive value caps Qty at InvQty minus ReturnQty in the Qty and Rate branch.
        /// </summary>
        public decimal InvQty
        {
            get
            {
                return invQty;
            }
            set
            {
                invQty = value;
                FirePropertyChanged("InvQty");
            }
        }

        public decimal ReturnQty
        {
            get
            {
                return returnQty;
            }
            set
            {
                returnQty = value;
                FirePropertyChanged("ReturnQty");
            }
        }

        public string ConsignmentNo
        {
            get
            {
                return consignmentNo;
            }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }

        public string PartNo2
        {
            get
            {
                return partNo2;
            }
            set
            {
                partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }

        public CommonMstData Brand
        {
            get
            {
                return brand;
            }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }

        public CommonMstData Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }

        public CommonMstData SubCategory
        {
            get
            {
                return subCategory;
            }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }

        public string Narration1
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        /// <summary>
        /// Fires a branch that sets FreeCF from the base or alternative units, with 0 when the unit
        /// is not found. The branch dereferences Product.Id, so Product must not be null.
        /// </summary>
        public CommonMstData FreeUnit
        {
            get
            {
                return freeUnit;
            }
            set
            {
                freeUnit = value;
                FirePropertyChanged("FreeUnit");
            }
        }

        public decimal FreeCF
        {
            get
            {
                return freeCF;
            }
            set
            {
                freeCF = value;
                FirePropertyChanged("FreeCF");
            }
        }

        /// <summary>
        /// Each change re-sums FreeQty over all body rows into the footer.
        /// </summary>
        public decimal FreeQty
        {
            get
            {
                return freeQty;
            }
            set
            {
                freeQty = value;
                FirePropertyChanged("FreeQty");
            }
        }

        public decimal AddlCommissionRate
        {
            get
            {
                return addlCommissionRate;
            }
            set
            {
                addlCommissionRate = value;
                FirePropertyChanged("AddlCommissionRate");
            }
        }

        /// <summary>
        /// The setter raises no notification. Bindings holding the old collection are not told when
        /// the barcode-mode branch swaps in a new one.
        /// </summary>
        public ObservableCollection<RMAData> RMADataSource
        {
            get
            {
                return rmaDataSource;
            }
            set
            {
                rmaDataSource = value;
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }

        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }
        }

        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }

        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
                FirePropertyChanged("Waybill");
            }
        }

        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }

        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
                FirePropertyChanged("LRDate");
            }
        }

        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }

        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }

        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Fixed year-month-day text of Date, independent of the current culture's date format.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }

        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string RefBillDateAsddMMyyyy
        {
            get
            {
                return refBillDate.ToString("dd-MM-yyyy");
            }
        }

        public string RefBillDateAsMMddyyyy
        {
            get
            {
                return refBillDate.ToString("MM-dd-yyyy");
            }
        }

        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }

        public CommonMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanged("Party");
            }
        }

        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }

        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
        }

        public decimal UnitWeight
        {
            get
            {
                return unitWeight;
            }
            set
            {
                unitWeight = value;
                FirePropertyChanged("UnitWeight");
            }
        }

        public decimal TotalWeight
        {
            get
            {
                return totalWeight;
            }
            set
            {
                totalWeight = value;
                FirePropertyChanged("TotalWeight");
            }
        }

        public CommonMstData TransferedLocation
        {
            get
            {
                return transferedLocation;
            }
            set
            {
                transferedLocation = value;
                FirePropertyChanged("TransferedLocation");
            }
        }

        public CommonMstData TransitBin
        {
            get
            {
                return transitBin;
            }
            set
            {
                transitBin = value;
                FirePropertyChanged("TransitBin");
            }
        }

        public decimal RejectedQty
        {
            get
            {
                return rejectedQty;
            }
            set
            {
                rejectedQty = value;
                FirePropertyChanged("RejectedQty");
            }
        }

        /// <summary>
        /// Accepted and rejected quantities together drive Qty, and each change reruns the full Qty
        /// chain.
        /// </summary>
        public decimal AcceptedQty
        {
            get
            {
                return acceptedQty;
            }
            set
            {
                acceptedQty = value;
                FirePropertyChanged("AcceptedQty");
            }
        }

        public CommonMstData Vendor
        {
            get
            {
                return vendor;
            }
            set
            {
                vendor = value;
                FirePropertyChanged("Vendor");
            }
        }

        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }

        public CommonMstData Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
                FirePropertyChanged("Reason");
            }
        }

        public List<CommonMstData> VendorList
        {
            get
            {
                return vendorList;
            }
            set
            {
                vendorList = value;
                FirePropertyChanged("VendorList");
            }
        }

        public decimal AvgSalesPerDay
        {
            get
            {
                return avgSalesPerDay;
            }
            set
            {
                avgSalesPerDay = value;
                FirePropertyChanged("AvgSalesPerDay");
            }
        }

        public decimal MinLevel
        {
            get
            {
                return minLevel;
            }
            set
            {
                minLevel = value;
                FirePropertyChanged("MinLevel");
            }
        }

        public decimal MaxLevel
        {
            get
            {
                return maxLevel;
            }
            set
            {
                maxLevel = value;
                FirePropertyChanged("MaxLevel");
            }
        }

        private int noOfDaysStockToConsider;

        /// <summary>
        /// Fires a branch that recomputes the suggested and actual reorder levels from
        /// AvgSalesPerDay times this many days.
        /// </summary>
        public int NoOfDaysStockToConsider
        {
            get
            {
                return noOfDaysStockToConsider;
            }
            set
            {
                noOfDaysStockToConsider = value;
                FirePropertyChanged("NoOfDaysStockToConsider");
            }
        }

        private decimal computerReOrderLevel = 0;
        /// <summary>
        /// Its reset to 0 is decided by the caller, not by this property. Both reorder calculations
        /// read it back through the backing field.
        /// </summary>
        public decimal ComputerReOrderLevel
        {
            get
            {
                return computerReOrderLevel;
            }
            set
            {
                computerReOrderLevel = value;
                FirePropertyChanged("ComputerReOrderLevel");
            }
        }

        private decimal reOrderLevel = 0;
        public decimal ReOrderLevel
        {
            get
            {
                return reOrderLevel;
            }
            set
            {
                reOrderLevel = value;
                FirePropertyChanged("ReOrderLevel");
            }
        }

        public DateTime ReqDate
        {
            get
            {
                return reqDate;
            }
            set
            {
                reqDate = value;
                FirePropertyChanged("ReqDate");
            }
        }

        public int LeadTime
        {
            get
            {
                return leadTime;
            }
            set
            {
                leadTime = value;
                FirePropertyChanged("LeadTime");
            }
        }

        public decimal TotalAvailableQty
        {
            get
            {
                return totalAvailableQty;
            }
            set
            {
                totalAvailableQty = value;
                FirePropertyChanged("TotalAvailableQty");
            }
        }

        public decimal TotalRequirementQty
        {
            get
            {
                return totalRequiremnetQty;
            }
            set
            {
                totalRequiremnetQty = value;
                FirePropertyChanged("TotalRequirementQty");
            }
        }

        public decimal DeficitQty
        {
            get
            {
                return deficitQty;
            }
            set
            {
                deficitQty = value;
                FirePropertyChanged("DeficitQty");
            }
        }

        /// <summary>
        /// Reset to 0 by its branch when it exceeds a positive PendingPRQty.
        /// </summary>
        public decimal POQty
        {
            get
            {
                return poQty;
            }
            set
            {
                poQty = value;
                FirePropertyChanged("POQty");
            }
        }

        public CommonMstData Zone
        {
            get
            {
                return zone;
            }
            set
            {
                zone = value;
                FirePropertyChanged("Zone");
            }
        }

        public decimal PendingPOQty
        {
            get
            {
                return pendingPOQty;
            }
            set
            {
                pendingPOQty = value;
                FirePropertyChanged("PendingPOQty");
            }
        }

        public decimal PendingPRQty
        {
            get
            {
                return pendingPRQty;
            }
            set
            {
                pendingPRQty = value;
                FirePropertyChanged("PendingPRQty");
            }
        }

        public decimal PendingSOQty
        {
            get
            {
                return pendingSOQty;
            }
            set
            {
                pendingSOQty = value;
                FirePropertyChanged("PendingSOQty");
            }
        }

        public decimal ReorderQty
        {
            get
            {
                return reorderQty;
            }
            set
            {
                reorderQty = value;
                FirePropertyChanged("ReorderQty");
            }
        }

        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                FirePropertyChanged("DueDate");
            }
        }

        public string DueDateAsString
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }

        public string DueDateAsddMMyyyy
        {
            get
            {
                return dueDate.ToString("dd-MM-yyyy");
            }
        }

        public string DueDateAsMMddyyyy
        {
            get
            {
                return dueDate.ToString("MM-dd-yyyy");
            }
        }

        public CommonMstData ProCategory
        {
            get
            {
                return proCategory;
            }
            set
            {
                proCategory = value;
                FirePropertyChanged("ProCategory");
            }
        }

        public string RequisitionNo
        {
            get
            {
                return requisitionNo;
            }
            set
            {
                requisitionNo = value;
                FirePropertyChanged("RequisitionNo");
            }
        }

        public decimal RequisitionQty
        {
            get
            {
                return requisitionQty;
            }
            set
            {
                requisitionQty = value;
                FirePropertyChanged("RequisitionQty");
            }
        }

        public CommonMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public string MRNNo
        {
            get
            {
                return mrnNo;
            }
            set
            {
                mrnNo = value;
                FirePropertyChanged("MRNNo");
            }
        }

        public DateTime MRNDate
        {
            get
            {
                return mrnDate;
            }
            set
            {
                mrnDate = value;
                FirePropertyChanged("MRNDate");
            }
        }

        public string MRNDateAsString
        {
            get
            {
                return mrnDate.ToString("yyyy-MM-dd");
            }
        }

        public DateTime PendingVDate
        {
            get
            {
                return pendingVDate;
            }
            set
            {
                pendingVDate = value;
                FirePropertyChanged("PendingVDate");
            }
        }

        public string PendingVDateAsString
        {
            get
            {
                return pendingVDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Plain auto-property: it raises no notification and triggers no recalculation.
        /// </summary>
        public int RNo { get; set; }

        public decimal GrossInCC
        {
            get
            {
                return grossInCC;
            }
            set
            {
                grossInCC = value;
                FirePropertyChanged("GrossInCC");
            }
        }

        public decimal DiscInCC
        {
            get
            {
                return discInCC;
            }
            set
            {
                discInCC = value;
                FirePropertyChanged("DiscInCC");
            }
        }

        public decimal VATInCC
        {
            get
            {
                return vatInCC;
            }
            set
            {
                vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        public decimal NetInCC
        {
            get
            {
                return netInCC;
            }
            set
            {
                netInCC = value;
                FirePropertyChanged("NetInCC");
            }
        }

        public decimal GMDInCC
        {
            get
            {
                return gmdInCC;
            }
            set
            {
                gmdInCC = value;
                FirePropertyChanged("GMDInCC");
            }
        }

        public decimal AssValInCC
        {
            get
            {
                return assValInCC;
            }
            set
            {
                assValInCC = value;
                FirePropertyChanged("AssValInCC");
            }
        }

        public decimal IncRate
        {
            get
            {
                return incRate;
            }
            set
            {
                incRate = value;
                FirePropertyChanged("IncRate");
            }
        }

        /// <summary>
        /// Fires the alias-to-product sync when master aliases are enabled and the change did not
        /// come from the Product branch.
        /// </summary>
        public CommonMstData ProductAlias
        {
            get
            {
                return productAlias;
            }
            set
            {
                productAlias = value;
                FirePropertyChanged("ProductAlias");
            }
        }

        /// <summary>
        /// Entry point for selecting an item. Its branch loads units, barcode flags, accounts,
        /// balance, attributes, rates and taxes, then reallocates footer costs.
        /// </summary>
        public CommonMstData Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        public string BarcodeNumber
        {
            get
            {
                return barcodeNumber;
            }
            set
            {
                barcodeNumber = value;
                FirePropertyChanged("BarcodeNumber");
            }
        }

        /// <summary>
        /// As with RMADataSource, this setter stores the value without notifying bindings.
        /// </summary>
        public Image BarcodeImage
        {
            get
            {
                return barcodeImage;
            }

            set
            {
                barcodeImage = value;
            }
        }

        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
                FirePropertyChanged("ImagePath");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }

        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        public CommonMstData Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }

        public CommonMstData Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
                FirePropertyChanged("Size");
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
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }

        public string ProductBrand
        {
            get
            {
                return productBrand;
            }
            set
            {
                productBrand = value;
                FirePropertyChanged("ProductBrand");
            }
        }

        public string ProductCategory
        {
            get
            {
                return productCategory;
            }
            set
            {
                productCategory = value;
                FirePropertyChanged("ProductCategory");
            }
        }

        public string ProductSubCategory
        {
            get
            {
                return productSubCategory;
            }
            set
            {
                productSubCategory = value;
                FirePropertyChanged("ProductSubCategory");
            }
        }

        public string ProductType
        {
            get
            {
                return productType;
            }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }

        public string ProductSubType
        {
            get
            {
                return productSubType;
            }
            set
            {
                productSubType = value;
                FirePropertyChanged("ProductSubType");
            }
        }

        public string ProductStyle
        {
            get
            {
                return productStyle;
            }
            set
            {
                productStyle = value;
                FirePropertyChanged("ProductStyle");
            }
        }

        public string ProductVariant
        {
            get
            {
                return productVariant;
            }
            set
            {
                productVariant = value;
                FirePropertyChanged("ProductVariant");
            }
        }

        /// <summary>
        /// Each change reloads tax rates, which may remap the tax account ids onto this account's
        /// Id.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }

        /// <summary>
        /// Fires the CF lookup and the price-list rate lookup for the new unit. Both dereference
        /// Product.Id, so Product must not be null.
        /// </summary>
        public CommonMstData Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        private int pendingTypeId;
        public int PendingTypeId
        {
            get
            {
                return pendingTypeId;
            }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }

        public string PendingVNo
        {
            get
            {
                return pendingVNo;
            }
            set
            {
                pendingVNo = value;
                FirePropertyChanged("PendingVNo");
            }
        }

        public string PendingDate
        {
            get
            {
                return pendingDate;
            }
            set
            {
                pendingDate = value;
                FirePropertyChanged("PendingDate");
            }
        }

        public string PendingRefBillNo
        {
            get
            {
                return pendingRefBillNo;
            }
            set
            {
                pendingRefBillNo = value;
                FirePropertyChanged("PendingRefBillNo");
            }
        }

        public string PendingRefBillDate
        {
            get
            {
                return pendingRefBillDate;
            }
            set
            {
                pendingRefBillDate = value;
                FirePropertyChanged("PendingRefBillDate");
            }
        }

        private long pendingId;
        public long PendingId
        {
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            set
            {
                pendingQty = value;
                FirePropertyChanged("PendingQty");
            }
        }

        public decimal PendingBalanceQty
        {
            get
            {
                return pendingBalanceQty;
            }
            set
            {
                pendingBalanceQty = value;
                FirePropertyChanged("PendingBalanceQty");
            }
        }

        /// <summary>
        /// Fires a branch that only updates QtyInBase to Qty times CF.
        /// </summary>
        public decimal CF
        {
            get
            {
                return cf;
            }
            set
            {
                cf = value;
                FirePropertyChanged("CF");
            }
        }

        /// <summary>
        /// Main driver of the row: a change reruns gross, discounts, taxes, weight, inclusive
        /// fields and cost allocation. It may reset itself to 0 when it exceeds a remaining invoice
        /// or pending balance.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return qty;
            }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        public decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            set
            {
                qtyInBase = value;
                FirePropertyChanged("QtyInBase");
            }
        }

        public string RMA
        {
            get
            {
                return rma;
            }
            set
            {
                rma = value;
                FirePropertyChanged("RMA");
            }
        }

        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }

        public decimal MRPAmount
        {
            get
            {
                return mrpAmount;
            }
            set
            {
                mrpAmount = value;
                FirePropertyChanged("MRPAmount");
            }
        }

        /// <summary>
        /// Shares the Qty recalculation branch, and with RMA enabled it is also copied into PRate.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        public decimal InclRate
        {
            get
            {
                return inclRate;
            }
            set
            {
                inclRate = value;
                FirePropertyChanged("InclRate");
            }
        }

        public decimal Gross
        {
            get
            {
                return gross;
            }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }

        public decimal InclGross
        {
            get
            {
                return inclGross;
            }
            set
            {
                inclGross = value;
                FirePropertyChanged("InclGross");
            }
        }

        /// <summary>
        /// Fires a branch that recomputes Disc, rounded to 2 places, and refreshes the view model
        /// totals.
        /// </summary>
        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        /// <summary>
        /// Fires the branch that rebuilds AddlDiscBase, total discount, gross-minus-discount,
        /// inclusive fields and the taxable value.
        /// </summary>
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public decimal InclDisc
        {
            get
            {
                return inclDisc;
            }
            set
            {
                inclDisc = value;
                FirePropertyChanged("InclDisc");
            }
        }

        public decimal AddlDiscBase
        {
            get
            {
                return addlDiscBase;
            }
            set
            {
                addlDiscBase = value;
                FirePropertyChanged("AddlDiscBase");
            }
        }

        public decimal InclAddlDiscBase
        {
            get
            {
                return inclAddlDiscBase;
            }
            set
            {
                inclAddlDiscBase = value;
                FirePropertyChanged("InclAddlDiscBase");
            }
        }

        /// <summary>
        /// Fires SetAddlDisc, which applies the rate to AddlDiscBase and so reaches the taxable
        /// value.
        /// </summary>
        public decimal AddlDiscRate
        {
            get
            {
                return addlDiscRate;
            }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }

        /// <summary>
        /// Fires the branch that rebuilds total discount and the taxable value, without changing
        /// AddlDiscBase.
        /// </summary>
        public decimal AddlDisc
        {
            get
            {
                return addlDisc;
            }
            set
            {
                addlDisc = value;
                FirePropertyChanged("AddlDisc");
            }
        }

        public decimal InclAddlDisc
        {
            get
            {
                return inclAddlDisc;
            }
            set
            {
                inclAddlDisc = value;
                FirePropertyChanged("InclAddlDisc");
            }
        }

        public decimal TotalDisc
        {
            get
            {
                return totalDisc;
            }
            set
            {
                totalDisc = value;
                FirePropertyChanged("TotalDisc");
            }
        }

        public decimal InclTotalDisc
        {
            get
            {
                return inclTotalDisc;
            }
            set
            {
                inclTotalDisc = value;
                FirePropertyChanged("InclTotalDisc");
            }
        }

        public decimal GrossMinusDisc
        {
            get
            {
                return grossMinusDisc;
            }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        /// <summary>
        /// Fires the tax branch, which computes excise, cesses, VAT, CST and Net from the unrounded
        /// assessable value, then refreshes the footer.
        /// </summary>
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }

        public decimal STRate
        {
            get
            {
                return stRate;
            }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        /// <summary>
        /// Like EdCess and SHEdCess, a change refreshes TotalST as the sum of the three.
        /// </summary>
        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        public decimal EdCessRate
        {
            get
            {
                return edCessRate;
            }
            set
            {
                edCessRate = value;
                FirePropertyChanged("EdCessRate");
            }
        }

        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FirePropertyChanged("EdCess");
            }
        }

        public decimal SHEdCessRate
        {
            get
            {
                return shEdCessRate;
            }
            set
            {
                shEdCessRate = value;
                FirePropertyChanged("SHEdCessRate");
            }
        }

        public decimal SHEdCess
        {
            get
            {
                return shEdCess;
            }
            set
            {
                shEdCess = value;
                FirePropertyChanged("SHEdCess");
            }
        }

        public decimal TotalST
        {
            get
            {
                return totalST;
            }
            set
            {
                totalST = value;
                FirePropertyChanged("TotalST");
            }
        }

        /// <summary>
        /// A change reassigns AssVal. In inclusive mode that can alter AssVal itself, because the
        /// rate appears in the divisor.
        /// </summary>
        public decimal VATRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }

        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal CSTRate
        {
            get
            {
                return cstRate;
            }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }

        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        /// <summary>
        /// Set only by the tax branch as the rounded sum of the taxable value and all taxes.
        /// </summary>
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FirePropertyChanged("Net");
            }
        }

        /// <summary>
        /// Written by OtherCostsTaxesCalculation from this row's VAT share. It is left unchanged
        /// there when the total quantity is 0.
        /// </summary>
        public decimal AllocatedTaxes
        {
            get
            {
                return allocatedTaxes;
            }
            set
            {
                allocatedTaxes = value;
                FirePropertyChanged("AllocatedTaxes");
            }
        }

        public decimal AllocatedTaxesInCC
        {
            get
            {
                return allocatedTaxesInCC;
            }
            set
            {
                allocatedTaxesInCC = value;
                FirePropertyChanged("AllocatedTaxesInCC");
            }
        }

        /// <summary>
        /// Written by GetLineWiseOtherCosts from the footer charges by quantity or gross share.
        /// Together with the deduction and other-cost allocations below, it is zeroed when the
        /// total quantity is 0.
        /// </summary>
        public decimal AllocatedCharges
        {
            get
            {
                return allocatedCharges;
            }
            set
            {
                allocatedCharges = value;
                FirePropertyChanged("AllocatedCharges");
            }
        }

        public decimal AllocatedChargesInCC
        {
            get
            {
                return allocatedChargesInCC;
            }
            set
            {
                allocatedChargesInCC = value;
                FirePropertyChanged("AllocatedChargesInCC");
            }
        }

        public decimal AllocatedDeduction
        {
            get
            {
                return allocatedDeduction;
            }
            set
            {
                allocatedDeduction = value;
                FirePropertyChanged("AllocatedDeduction");
            }
        }

        public decimal AllocatedDeductionInCC
        {
            get
            {
                return allocatedDeductionInCC;
            }
            set
            {
                allocatedDeductionInCC = value;
                FirePropertyChanged("AllocatedDeductionInCC");
            }
        }

        public decimal AllocatedOtherCost
        {
            get
            {
                return allocatedOtherCost;
            }
            set
            {
                allocatedOtherCost = value;
                FirePropertyChanged("AllocatedOtherCost");
            }
        }

        public decimal AllocatedOtherCostInCC
        {
            get
            {
                return allocatedOtherCostInCC;
            }
            set
            {
                allocatedOtherCostInCC = value;
                FirePropertyChanged("AllocatedOtherCostInCC");
            }
        }

        /// <summary>
        /// Its setter only notifies. No recalculation branch reacts to this name, and the same
        /// holds for the landed-cost properties below.
        /// </summary>
        public decimal TotalValue
        {
            get
            {
                return totalValue;
            }
            set
            {
                totalValue = value;
                FirePropertyChanged("TotalValue");
            }
        }

        public decimal TotalValueInCC
        {
            get
            {
                return totalValueInCC;
            }
            set
            {
                totalValueInCC = value;
                FirePropertyChanged("TotalValueInCC");
            }
        }

        public decimal LandedCostPerUnit
        {
            get
            {
                return landedCostPerUnit;
            }
            set
            {
                landedCostPerUnit = value;
                FirePropertyChanged("LandedCostPerUnit");
            }
        }

        public decimal LandedCostPerUnitInCC
        {
            get
            {
                return landedCostPerUnitInCC;
            }
            set
            {
                landedCostPerUnitInCC = value;
                FirePropertyChanged("LandedCostPerUnitInCC");
            }
        }

        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        /// <summary>
        /// With IsUnique, a change discards the RMA entries and clears LineInfo.
        /// </summary>
        public int ManualBarcode
        {
            get
            {
                return manualBarcode;
            }
            set
            {
                manualBarcode = value;
                FirePropertyChanged("ManualBarcode");
            }
        }

        /// <summary>
        /// Set together with ManualBarcode when a product is chosen with RMA enabled. Each
        /// assignment resets the RMA entries once more.
        /// </summary>
        public int IsUnique
        {
            get
            {
                return isUnique;
            }
            set
            {
                isUnique = value;
                FirePropertyChanged("IsUnique");
            }
        }
    }
}
