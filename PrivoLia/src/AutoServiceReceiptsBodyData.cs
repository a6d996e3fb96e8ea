/*
 * Holds one line item of a service receipt and keeps its amounts consistent by recalculating
 * whenever a property is assigned. Each notifying setter stores the value and calls
 * FirePropertyChanged, which raises PropertyChanged and then runs the next step chosen by the
 * property name. One assignment therefore cascades: Qty or Rate gives Gross and Disc, then
 * GrossMinusDisc, then the tax rate via SetTaxRates, then AssVal, and finally VAT, Net and the
 * owning view model's summary. Choosing a Product pulls code, description, balance, price,
 * discount rate, tax rate, executive and, when the view model lists one, the issue type named Paid
 * from product data and the view model's header. Header settings such as Inclusive, Date,
 * TaxClass, PriceList, Branch, Location and StorageBin are read through the view model during the
 * calculations, and an issue type named Warranty zeroes the line's amounts.
 */
using System;
using System.Linq;
using System.ComponentModel;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using TalleTor.Constants;
using TalleTor.DataModel;

namespace PrivoLia
{
    /// <summary>
    /// Change notification also triggers the calculation. Listeners hear of a change before the
    /// values that depend on it are recomputed, and then hear of each recomputed value separately
    /// as its own setter fires.
    /// </summary>
    public class AutoServiceReceiptsBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model. Its _headerData supplies the receipt-level settings the calculations
        /// read, and UpdateSummaryData is called on it after amounts change. Only
        /// UpdateAssValChange tests it for null; the other paths dereference it directly, so they
        /// need it set.
        /// </summary>
        AutoServiceReceiptsViewModel _viewModel;
        /// <summary>
        /// Starts with an empty handler, so raising the event works with no subscribers and the
        /// null test in FirePropertyChanged passes even when nothing is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public AutoServiceReceiptsBodyData(AutoServiceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        /// <summary>
        /// Raises PropertyChanged for the name and then dispatches on it. Derived setters call back
        /// into this method, so the dispatch recurses: setting DiscRate sets Disc, whose branch
        /// sets GrossMinusDisc, whose branch calls SetTaxRates, which sets VATRate, whose branch
        /// sets AssVal, whose branch updates VAT and Net. Names without a branch, such as Gross or
        /// Net, only raise the event. A null or empty name raises nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the dependent values below are recomputed;
                    // each recomputed value raises its own notification when assigned.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Unrounded assessable value; AssVal is given this rounded to two places.
                    decimal AVal = 0m;

                    if (propertyName.Equals("Product"))
                    {
                        // A null product is replaced with an empty one. That assignment re-enters
                        // this method for Product, so the refresh runs in the nested call and then
                        // again here.
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }

                        if (Product != null)
                        {
                            UpdateValuesByProductChange();

                            GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Qty and Rate both feed Gross, so a change to either reruns the whole
                        // line calculation.
                        UpdateQtyRateChange();
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // A zero rate clears the discount. Otherwise the discount amount is the
                        // percentage of Gross rounded to two places, e.g. Gross 200.00 at 12.5
                        // gives Disc 25.00. Assigning Disc then runs the Disc branch.
                        if (DiscRate != 0m)
                            Disc = Math.Round(Gross * DiscRate / 100m, 2);
                        else
                            Disc = 0m;
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // Warranty lines carry no charge, so the amounts are zeroed and the
                        // summary refreshed instead of being derived from the discount.
                        if (IssueType.Name.Equals("Warranty"))
                        {
                            Gross = 0;
                            GrossMinusDisc = 0;
                            AssVal = 0;
                            Net = 0;
                            _viewModel.UpdateSummaryData();
                        }
                        else
                        {
                            // GrossMinusDisc is taken from the Disc amount, so an amount typed
                            // directly is honoured. For example, Gross 99.99 with Disc 15.00
                            // gives GrossMinusDisc 84.99.
                            GrossMinusDisc = Gross - Disc;
                            // Recomputes the inclusive-price fields from the new discount before
                            // AssVal is updated.
                            SetInclFields();
                            AVal = GetAssessableValue();
                            // Assigning AssVal runs its branch, which derives VAT and Net.
                            AssVal = Math.Round(AVal, 2);
                        }
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // With tax-inclusive pricing the tax rate is divided out of Gross minus
                        // Disc, so a new rate changes the assessable value.
                        AVal = GetAssessableValue();
                        AssVal = Math.Round(AVal, 2);
                    }
                    else if (propertyName.Equals("GrossMinusDisc"))
                    {
                        // The tax rate is looked up again whenever the discounted amount changes,
                        // because SetTaxRates passes GrossMinusDisc and Qty to the GST helper.
                        SetTaxRates();
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        // Each of these rate names recomputes AssVal with the same formula as
                        // VATRate.
                        AVal = GetAssessableValue();
                        AssVal = Math.Round(AVal, 2);
                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        AVal = GetAssessableValue();
                        AssVal = Math.Round(AVal, 2);
                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        AVal = GetAssessableValue();
                        AssVal = Math.Round(AVal, 2);
                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        // UpdateAssValChange does not read AssVal itself. It recomputes the
                        // assessable value, so VAT and Net follow Gross, Disc and VATRate.
                        UpdateAssValChange();
                    }
                    else if (propertyName.Equals("IssueType"))
                    {
                        // A null issue type is swapped for an empty record. The assignment
                        // re-enters this method, so AssignNetValue runs in the nested call as well
                        // as here.
                        if (IssueType == null)
                        {
                            IssueType = new CommonMstData();
                        }
                        if (IssueType != null)
                        {
                            // Switching to or from Warranty zeroes or restores the line's amounts.
                            AssignNetValue();
                        }
                    }
                    else if (propertyName.Equals("Claim"))
                    {
                        // Claim only needs a non-null value; no amount depends on it.
                        if (Claim == null)
                        {
                            Claim = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("LabourChargesRate"))
                    {
                        // Reuses the AssVal path to refresh VAT, Net and the summary.
                        UpdateAssValChange();
                    }
                }
            }
        }

        
        #region Variable Declarations and Properties

        /// <summary>
        /// Issued, returned, claimed and pending quantities are only stored and notified; no
        /// calculation in this class reads them.
        /// </summary>
        decimal issuedQty = 0;
        decimal alreadyRetutnedQty = 0;
        decimal returnedQty = 0;
        decimal claimQty = 0;
        decimal pendingQty = 0;
        /// <summary>
        /// Unlike the other quantities, BalQty raises no change notification, so a bound view does
        /// not refresh when it is assigned.
        /// </summary>
        public decimal BalQty
        {
            get { return balQty; }
            set
            {
                balQty = value;
            }
        }

        decimal balQty = 0;
        /// <summary>
        /// Every notifying setter fires even when the new value equals the old one, so reassigning
        /// the same Qty still reruns the full line calculation.
        /// </summary>
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        decimal qty = 0;
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }
        decimal rate = 0;
        /// <summary>
        /// The incl fields hold rate, gross and discount with tax divided out when the header is
        /// tax-inclusive, and plain copies otherwise; SetInclFields fills them.
        /// </summary>
        decimal inclRate = 0;
        decimal gross = 0;
        decimal inclGross = 0;
        decimal discRate = 0;
        decimal disc = 0;
        decimal inclDisc = 0;
        /// <summary>
        /// The Disc branch sets this from the rounded Disc, while UpdateQtyRateChange then stores
        /// the unrounded difference.
        /// </summary>
        decimal grossMinusDisc = 0;
        /// <summary>
        /// Assessable value rounded to two places; VAT is charged on the unrounded value behind it.
        /// </summary>
        decimal assVal = 0;
        decimal vatRate = 0;
        decimal vat = 0;
        decimal net = 0;
        string lineInfo = string.Empty;
        string narration = string.Empty;
        string jobcardNo = string.Empty;
        long jobcardTransId = 0;
        string vehicle = string.Empty;
        int send = 0;
        int received = 0;

        private ItemMstData product = new ItemMstData();

        string code = string.Empty;
        string description = string.Empty;
        string productGroup = string.Empty;
        string productBrand = string.Empty;
        string productCategory = string.Empty;
        string productSubCategory = string.Empty;
        string productType = string.Empty;
        string productSubType = string.Empty;
        string productStyle = string.Empty;
        string productVariant = string.Empty;

        string imagePath = string.Empty;

        /// <summary>
        /// The line starts with empty executive, claim and issue type records rather than null. The
        /// amount calculations read IssueType.Name.
        /// </summary>
        CommonMstData executive = new CommonMstData();
        CommonMstData claim = new CommonMstData();
        CommonMstData issueType = new CommonMstData();

        string barcode = string.Empty;


        public decimal IssuedQty { get { return issuedQty; } set { issuedQty = value; FirePropertyChanged("IssuedQty"); } }
        public decimal ReturnedQty { get { return returnedQty; } set { returnedQty = value; FirePropertyChanged("ReturnedQty"); } }
        public decimal AlreadyReturnedQty { get { return alreadyRetutnedQty; } set { alreadyRetutnedQty = value; FirePropertyChanged("AlreadyReturnedQty"); } }
        public decimal ClaimQty { get { return claimQty; } set { claimQty = value; FirePropertyChanged("ClaimQty"); } }
        public decimal PendingQty { get { return pendingQty; } set { pendingQty = value; FirePropertyChanged("PendingQty"); } }


        public string Code { get { return code; } set { code = value; FirePropertyChanged("Code"); } }
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }

        /// <summary>
        /// Narration, like PendingType, PendingId and JobcardTransId, stores its value without
        /// raising PropertyChanged.
        /// </summary>
        public string Narration { get { return narration; } set { narration = value; } }

        public decimal InclRate { get { return inclRate; } set { inclRate = value; FirePropertyChanged("InclRate"); } }
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }
        public decimal InclGross { get { return inclGross; } set { inclGross = value; FirePropertyChanged("InclGross"); } }

        public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanged("DiscRate"); } }

        /// <summary>
        /// Disc may be assigned directly. The Disc branch then builds GrossMinusDisc from this
        /// amount rather than from DiscRate, so the two can differ until Qty or Rate changes.
        /// </summary>
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        public decimal InclDisc { get { return inclDisc; } set { inclDisc = value; FirePropertyChanged("InclDisc"); } }

        public decimal AssVal { get { return assVal; } set { assVal = value; FirePropertyChanged("AssVal"); } }
        public decimal GrossMinusDisc { get { return grossMinusDisc; } set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); } }


        /// <summary>
        /// Assigning VATRate recomputes AssVal, and that in turn recomputes VAT and Net.
        /// </summary>
        public decimal VATRate { get { return vatRate; } set { vatRate = value; FirePropertyChanged("VATRate"); } }
        public decimal VAT { get { return vat; } set { vat = value; FirePropertyChanged("VAT"); } }

        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }

        public string LineInfo { get { return lineInfo; } set { lineInfo = value; FirePropertyChanged("LineInfo"); } }

        public string JobcardNo { get { return jobcardNo; } set { jobcardNo = value; FirePropertyChanged("JobcardNo"); } }
        public string Vehicle { get { return vehicle; } set { vehicle = value; FirePropertyChanged("Vehicle"); } }

        public int Send { get { return send; } set { send = value; FirePropertyChanged("Send"); } }
        public int Received { get { return received; } set { received = value; FirePropertyChanged("Received"); } }


        /// <summary>
        /// Assigning a product starts the product refresh in FirePropertyChanged.
        /// </summary>
        public ItemMstData Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }

        public string ProductGroup { get { return productGroup; } set { productGroup = value; FirePropertyChanged("ProductGroup"); } }
        public string ProductBrand { get { return productBrand; } set { productBrand = value; FirePropertyChanged("ProductBrand"); } }
        public string ProductCategory { get { return productCategory; } set { productCategory = value; FirePropertyChanged("ProductCategory"); } }
        /// <summary>
        /// The property name is also the notification name, so bindings must use it exactly as
        /// written.
        /// </summary>
        public string ProductSubCategroy { get { return productSubCategory; } set { productSubCategory = value; FirePropertyChanged("ProductSubCategroy"); } }
        public string ProductType { get { return productType; } set { productType = value; FirePropertyChanged("ProductType"); } }
        public string ProductSubType { get { return productSubType; } set { productSubType = value; FirePropertyChanged("ProductSubType"); } }
        public string ProductStyle { get { return productStyle; } set { productStyle = value; FirePropertyChanged("ProductStyle"); } }
        public string ProductVariant { get { return productVariant; } set { productVariant = value; FirePropertyChanged("ProductVariant"); } }

        public string ImagePath { get { return imagePath; } set { imagePath = value; FirePropertyChanged("ImagePath"); } }

        public CommonMstData Executive { get { return executive; } set { executive = value; FirePropertyChanged("Executive"); } }

        /// <summary>
        /// Assigning an issue type zeroes the amounts for Warranty and recalculates them for any
        /// other name.
        /// </summary>
        public CommonMstData IssueType { get { return issueType; } set { issueType = value; FirePropertyChanged("IssueType"); } }

        public CommonMstData Claim { get { return claim; } set { claim = value; FirePropertyChanged("Claim"); } }
        public string Barcode { get { return barcode; } set { barcode = value; FirePropertyChanged("Barcode"); } }

        decimal balance = 0m;
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }

        public int PendingType { get { return pendingType; } set { pendingType = value; } }
        public int PendingTypeId { get { return pendingTypeId; } set { pendingTypeId = value; FirePropertyChanged("PendingTypeId"); } }


        public long PendingId { get { return pendingId; } set { pendingId = value; } }

        /// <summary>
        /// RNo has no backing field and raises no notification.
        /// </summary>
        public int RNo { get; set; }
        public int JiRno { get { return jiRno; } set { jiRno = value; FirePropertyChanged("JiRno"); } }
        public long JitransId { get { return jitransId; } set { jitransId = value; FirePropertyChanged("JitransId"); } }

        int pendingTypeId = 0;
        int jiRno = 0;
        long jitransId = 0;

        decimal totalST = 0m;
        public decimal TotalST { get { return totalST; } set { totalST = value; FirePropertyChanged("TotalST"); } }

        decimal editedQty = 0m;
        public decimal EditedQty { get { return editedQty; } set { editedQty = value; FirePropertyChanged("EditedQty"); } }

        decimal pendingBalanceQty = 0m;
        public decimal PendingBalanceQty { get { return pendingBalanceQty; } set { pendingBalanceQty = value; FirePropertyChanged("PendingBalanceQty"); } }

        string pendingVNo = string.Empty;
        public string PendingVNo { get { return pendingVNo; } set { pendingVNo = value; FirePropertyChanged("PendingVNo"); } }

        string hSN = string.Empty;
        /// <summary>
        /// Ledger account ids that SetTaxRates copies from the tax rate record only when that
        /// record is flagged DoesNotPostToSalesAccount; otherwise they keep their earlier values.
        /// </summary>
        public long VATAccountId = 0;
        public long STAccountId = 0;
        public long EdCessAccountId = 0;
        public long SHEdCessAccountId = 0;

        public string HSN { get { return hSN; } set { hSN = value; FirePropertyChanged("HSN"); } }
        #endregion

        /// <summary>
        /// Derives VAT and Net from a freshly computed assessable value, e.g. 100.00 at VATRate 18
        /// gives VAT 18.00 and Net 118.00, then refreshes the view model summary. Warranty lines
        /// get zero VAT and Net.
        /// </summary>
        public void UpdateAssValChange()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                Net = 0;
                VAT = 0;
            }
            else
            {
                // This local hides the assVal field, so the stored AssVal is not read; the
                // unrounded value is used for both VAT and Net.
                decimal assVal = GetAssessableValue();
                VAT = Math.Round(assVal * vatRate / 100m, 2);
                // vat is the field the VAT setter just wrote, so Net adds the rounded tax.
                Net = Math.Round(assVal + vat, 2);
            }
            if (_viewModel != null)
                _viewModel.UpdateSummaryData();

        }
        
        /// <summary>
        /// Full recalculation after Qty or Rate changes. Each assignment below cascades through
        /// FirePropertyChanged, so by the time this returns the tax rate, AssVal, VAT and Net have
        /// been recomputed, some of them more than once.
        /// </summary>
        public void UpdateQtyRateChange()
        {
            decimal AVal = 0m;

            if (IssueType.Name.Equals("Warranty"))
            {
                Gross = 0;
                GrossMinusDisc = 0;
                AssVal = 0;
                Net = 0;
                _viewModel.UpdateSummaryData();
            }
            else
            {
                // Assigning Gross only raises its notification; nothing is dispatched for it.
                Gross = GetGross();
                // Disc is taken from DiscRate again, so a discount amount typed earlier is
                // replaced whenever Qty or Rate changes.
                Disc = Math.Round(Gross * DiscRate / 100m, 2);
                // Overwrites the value the Disc branch set with an unrounded difference, e.g. Qty
                // 3, Rate 33.33, DiscRate 10: Gross 99.99, Disc 10.00, GrossMinusDisc 89.991. The
                // assignment reruns SetTaxRates.
                GrossMinusDisc = Gross - ((Gross * DiscRate) / 100);
               
                AVal = GetAssessableValue();
                AssVal = Math.Round(AVal, 2);
                
                SetInclFields();
                // The summary is refreshed after AssVal and the inclusive fields are in place.
                _viewModel.UpdateSummaryData();
            }
        }


        #region Product Change Methods
        /// <summary>
        /// Rate and DiscRate are assigned before the issue type is switched to Paid, so the
        /// calculations they trigger still use the previous issue type. The IssueType assignment
        /// near the end then reruns the line calculation through AssignNetValue with the new price
        /// and tax rate.
        /// </summary>
        public void UpdateValuesByProductChange()
        {
            Code = Product.BaseData.Code;
            ImagePath = Product.ImagePath;
            Description = Product.BaseData.Description;
            HSN = Product.HSN;
            ProductGroup = Product.BaseData.Group.Name;


            // Balance for the header's branch, location and storage bin, or 0 when the product has
            // no positive id or the bin id is not positive.
            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);
            // Setting Rate and DiscRate here already cascades into Gross, Disc and the tax lookup.
            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
            SetTaxRates();

            // With category-wise management on, the executive comes from the header slot matching
            // the product category; otherwise the header's single executive applies.
            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
            {
                UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange();
            }
            else
            {
                Executive = _viewModel._headerData.Executive;
            }

            // Only the first issue type named Paid is used. If none exists, the line keeps its
            // current issue type and this final recalculation step does not happen.
            List<CommonMstData> tempStatusList = _viewModel.IssueTypeList.Where(x => x.Name.Equals("Paid")).ToList();
            if (tempStatusList != null && tempStatusList.Count > 0)
            {
                IssueType = tempStatusList[0];
            }

            // Sets ProductGroup a second time along with the other attribute names.
            SetProductAttributes(Product);
        }

        /// <summary>
        /// Returns the balance of the first BalanceData entry matching all three ids, or 0 when the
        /// product id or storage bin id is not positive or nothing matches. Multiple matches are
        /// not summed.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long branchId, long locationId, long storageBinId, ItemMstData givenProduct)
        {
            if (givenProduct.BaseData.Id > 0 && storageBinId > 0)
            {
                List<ItemBalanceData> tempBalList = givenProduct.BalanceData.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                if (tempBalList != null && tempBalList.Count > 0)
                {
                    return tempBalList[0].Balance;
                }
            }

            return 0m;
        }

        /// <summary>
        /// Picks the first of the six header service executives whose GroupId equals the product's
        /// category id, checked from ServiceExecutive through ServiceExecutive5. For example, if
        /// ServiceExecutive2 and ServiceExecutive4 both match, ServiceExecutive2 is used. With no
        /// match the line gets an empty record.
        /// </summary>
        public void UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange()
        {
            long proCategoryId = Product.AttributesData.Category.Id;
            CommonMstData tempCommonMstData = new CommonMstData();
            if (_viewModel._headerData.ServiceExecutive.GroupId == proCategoryId)
            {
                tempCommonMstData = _viewModel._headerData.ServiceExecutive;
            }
            else if (_viewModel._headerData.ServiceExecutive1.GroupId == proCategoryId)
            {
                tempCommonMstData = _viewModel._headerData.ServiceExecutive1;
            }
            else if (_viewModel._headerData.ServiceExecutive2.GroupId == proCategoryId)
            {
                tempCommonMstData = _viewModel._headerData.ServiceExecutive2;
            }
            else if (_viewModel._headerData.ServiceExecutive3.GroupId == proCategoryId)
            {
                tempCommonMstData = _viewModel._headerData.ServiceExecutive3;
            }
            else if (_viewModel._headerData.ServiceExecutive4.GroupId == proCategoryId)
            {
                tempCommonMstData = _viewModel._headerData.ServiceExecutive4;
            }
            else if (_viewModel._headerData.ServiceExecutive5.GroupId == proCategoryId)
            {
                tempCommonMstData = _viewModel._headerData.ServiceExecutive5;
            }
            else
            {
                tempCommonMstData = new CommonMstData();
            }
            Executive = tempCommonMstData;
        }

      
        /// <summary>
        /// Unrounded product of quantity and rate, e.g. 3 × 33.33 = 99.99.
        /// </summary>
        public decimal GetGross()
        {
            return Qty * Rate;
        }

        /// <summary>
        /// For tax-inclusive headers the tax is divided out of the discounted amount: Gross 118,
        /// Disc 0, VATRate 18 gives 11800 / 118 = 100. Otherwise the result is simply Gross minus
        /// Disc. The value is unrounded and callers round it.
        /// </summary>
        public decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return ((Gross - Disc) * 100) / (100 + VATRate);
            }
            else
                return Gross - Disc;

        }

        

        /// <summary>
        /// Finds the product's tax entry for the header's tax class that took effect most recently
        /// on or before the header date, looks up its rate record in the session's tax rate list,
        /// and sets VATRate from it. Each missing step (no tax entries, no entry in force, empty
        /// session list, no matching rate record) sets VATRate to 0. Every path assigns VATRate,
        /// which recomputes AssVal, VAT and Net.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData StrTaxClass = _viewModel._headerData.TaxClass;
            
            if (Product.TaxesDataSource.Count > 0)
            {
                // Sorted newest first, so after filtering the first entry is the one in force at
                // the header date. With one entry effective before the header date and one after
                // it, only the earlier entry passes the filter.
                var sortedResult = from vd
                                   in Product.TaxesDataSource
                                   orderby vd.EffectiveFrom descending
                                   select vd;

                IEnumerable<ItemTaxesData> taxRS = sortedResult.Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(StrTaxClass.Id));

                var taxList = taxRS.ToList();
                if (taxList != null && taxList.Count > 0)
                {
                    if (LoginUserSession._taxRatesDataList.Count > 0)
                    {
                        // Matches on the rate id referenced by the chosen entry; only the first
                        // match is used.
                        List<TalleTor.DataModel.TaxRatesData> taxRateList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList<TalleTor.DataModel.TaxRatesData>();
                        if (taxRateList.Count > 0)
                        {
                            TalleTor.DataModel.TaxRatesData tempTaxRatesData = taxRateList[0];
                            TalleTor.Helpers.GSTHelper gsth = new TalleTor.Helpers.GSTHelper();
                            // GST-type rates get VATRate from the helper, which is given the
                            // discounted amount and quantity; other rates use the stored VATRate.
                            if (gsth.IsGSTTaxTypeId(tempTaxRatesData))
                            {
                                VATRate = gsth.SetProductGSTTaxes(tempTaxRatesData, GrossMinusDisc, Qty);
                            }
                            else
                            {
                                VATRate = tempTaxRatesData.VATRate;
                            }

                            // The four account ids are copied only for rates with this flag; for
                            // other rates they keep whatever was set before.
                            if (tempTaxRatesData.DoesNotPostToSalesAccount)
                            {
                                STAccountId = tempTaxRatesData.ServiceTaxAccountIdForSales;
                                EdCessAccountId = tempTaxRatesData.EdCessAccountIdForSales;
                                SHEdCessAccountId = tempTaxRatesData.SHEdCessAccountIdForSales;
                                VATAccountId = tempTaxRatesData.VATAccountIdForSales;

                            }
                        }
                        else
                        {
                            VATRate = 0;
                        }
                    }
                    else
                    {
                        VATRate = 0;
                    }
                }
                else
                {
                    VATRate = 0;
                }
            }
            else
            {
                VATRate = 0;
            }
        }

        /// <summary>
        /// For Warranty, zeroes Gross, Net, VAT and Disc. The Disc assignment runs the Disc branch,
        /// which also zeroes GrossMinusDisc and AssVal and refreshes the summary. Any other issue
        /// type reruns the full Qty and Rate calculation.
        /// </summary>
        public void AssignNetValue()
        {
            if (IssueType.Name.Equals("Warranty"))
            {
                Gross = 0;
                Net = 0;
                VAT = 0;
                Disc = 0;
            }
            else
            {
                UpdateQtyRateChange();
            }

        }

        /// <summary>
        /// Takes the newest rate entry effective on or before the header date for the header price
        /// list and the product's base unit, and copies its Rate and DiscRate; with none, both
        /// become 0. Rate is assigned first, so Gross is recomputed with the old DiscRate before
        /// the DiscRate assignment recomputes Disc.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            long headerPriceListId = _viewModel._headerData.PriceList.Id;

            if (Product.RatesDataSource.Count > 0)
            {
                var rateRS = Product.RatesDataSource.OrderByDescending(rd => rd.EffectiveFrom).Where(rd => rd.EffectiveFrom <= headerDate)
                    .Where(rd => rd.PriceList.Id.Equals(headerPriceListId)).Where(rd => rd.Unit.Id.Equals(Product.BaseUnit.Id));

                var rateList = rateRS.ToList();
                if (rateList.Count > 0)
                {
                    Rate = rateList[0].Rate;
                    DiscRate = rateList[0].DiscRate;
                }
                else
                {
                    Rate = 0;
                    DiscRate = 0;
                }
            }
            else
            {
                Rate = 0;
                DiscRate = 0;
            }
        }

        /// <summary>
        /// Copies the names of the product's group and attribute records into display strings; each
        /// assignment raises its own notification.
        /// </summary>
        public void SetProductAttributes(ItemMstData productMst)
        {
            ProductGroup = productMst.BaseData.Group.Name;
            ProductBrand = productMst.AttributesData.Brand.Name;
            ProductCategory = productMst.AttributesData.Category.Name;
            ProductSubCategroy = productMst.AttributesData.SubCategory.Name;
            ProductType = productMst.AttributesData.Type.Name;
            ProductSubType = productMst.AttributesData.SubType.Name;
            ProductStyle = productMst.AttributesData.Style.Name;
            ProductVariant = productMst.AttributesData.Variant.Name;
        }

        /// <summary>
        /// Overload that matches only branch and location, with no storage bin or product id test.
        /// It reads the line's own Product and returns the first match's balance, or 0. The ids are
        /// widened to long for the comparison.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(int branchId, int locationId)
        {
            if (Product.BalanceData != null && Product.BalanceData.Count > 0)
            {
                List<ItemBalanceData> tempBalList = Product.BalanceData.Where(x => x.BranchId.Equals((long)branchId) && x.LocationId.Equals((long)locationId)).ToList();
                if (tempBalList != null && tempBalList.Count > 0)
                {
                    return tempBalList[0].Balance;
                }
            }

            return 0m;
        }

        /// <summary>
        /// Fills InclGross, InclRate and InclDisc. When the header is tax-inclusive and Qty is
        /// positive, the tax is divided out: Gross 236, VATRate 18, Qty 2 and Disc 23.60 give
        /// InclGross 200, InclRate 100 and InclDisc 200 × 23.60 / 236 = 20. With Qty 0 or less the
        /// fields keep their earlier values. Without inclusive pricing they copy Gross, Rate and
        /// Disc.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
                if (Qty > 0)
                {
                    InclGross = (Gross * 100) / (100 + VATRate);
                    if (Qty > 0)
                    {
                        InclRate = InclGross / Qty;
                    }
                    else
                    {
                        InclRate = Rate;
                    }
                    InclDisc = InclGross - AssVal;
                    // The discount is scaled by the same ratio as Gross. A Gross of 0 would divide
                    // by zero, so Disc is copied instead.
                    if (Gross > 0)
                    {
                        InclDisc = (InclGross * Disc) / Gross;
                    }
                    else
                    {
                        InclDisc = Disc;
                    }
                }
            }
            else
            {
                InclGross = Gross;
                InclRate = Rate;
                InclDisc = Disc;
            }

        }
        #endregion

        /// <summary>
        /// These properties only store and notify; none of them feed the amount calculations.
        /// </summary>
        public bool Select { get { return select; } set { select = value; FirePropertyChanged("Select"); } }
        public int Sequence { get { return sequence; } set { sequence = value; FirePropertyChanged("Sequence"); } }
        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        /// <summary>
        /// This Date is a string held on the line. It is not the header date that SetTaxRates and
        /// SetRateMRPAndDiscRateByChangeOfProductOrUnit read.
        /// </summary>
        public string Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        public string Customer { get { return customer; } set { customer = value; FirePropertyChanged("Customer"); } }
        public string CustomerGroup { get { return customerGroup; } set { customerGroup = value; FirePropertyChanged("CustomerGroup"); } }
        bool select = false;
        int sequence = 0;
        string voucherNo = string.Empty;
        string date = string.Empty;
        string customer = string.Empty;
        string customerGroup = string.Empty;

        int pendingType = 0;

        public long JobcardTransId { get { return jobcardTransId; } set { jobcardTransId = value; } }

        long pendingId = 0;

        public string RefBillNo { get { return refBillNo; } set { refBillNo = value; FirePropertyChanged("RefBillNo"); } }
        public string RefBillDate { get { return refBillDate; } set { refBillDate = value; FirePropertyChanged("RefBillDate"); } }
        string refBillNo = string.Empty;
        string refBillDate = string.Empty;

        /// <summary>
        /// Public field with no notification, so a bound view is not told when it changes.
        /// </summary>
        public bool isChecked = false;
    }
}
