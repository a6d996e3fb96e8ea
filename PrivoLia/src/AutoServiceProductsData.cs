/*
 * Holds one line of an auto-service stock/billing transaction and keeps its amounts consistent as
 * the user edits it. Each property setter stores its value and calls FirePropertyChanged, which
 * raises PropertyChanged and then, depending on the property name, runs a recalculation that sets
 * further properties. Those setters fire again, so one edit cascades: Product fills rate, discount
 * rate, tax rate and executive; Qty or Rate rebuild Gross and Disc; Disc rebuilds AssVal; AssVal
 * rebuilds VAT and Net. The header data, price lists, tax classes and account lists all come from
 * the shared AutoServiceViewModel passed to the constructor.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged so a WPF grid row can bind to it. Because recalculation
    /// lives inside the notification method, every setter that calls FirePropertyChanged can start
    /// a chain of further property changes.
    /// </summary>
    public class AutoServiceProductsData : INotifyPropertyChanged
    {
        /// <summary>
        /// The owning view model supplies header values (branch, location, storage bin, date, price
        /// list, tax class, Inclusive flag, executives, contra account) and the IssueType and
        /// ContraAccount lists. Most calculation methods dereference it.
        /// </summary>
        private AutoServiceViewModel _viewModel;

        /// <summary>
        /// The view model must be non-null before Product, Qty, Rate or any tax-related property is
        /// set, because those cascades read _viewModel._headerData.
        /// </summary>
        public AutoServiceProductsData(AutoServiceViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        /// <summary>
        /// Quantity fields for pending, issued, returned and claimed stock. Only qty takes part in
        /// the amount calculations in this class.
        /// </summary>
        private decimal issuedQty = 0;
        private decimal alreadyRetutnedQty = 0;
        private decimal returnedQty = 0;
        private decimal claimQty = 0;
        private decimal pendingQty = 0;
        private decimal balQty = 0;
        private decimal qty = 0;
        private decimal rate = 0;
        private decimal inclRate = 0;
        /// <summary>
        /// Amount fields. gross is qty * rate, disc is the discount amount, grossMinusDisc is gross
        /// less the percentage discount, assVal is the taxable base, vat is tax on assVal, and net
        /// is assVal plus vat. The incl* fields hold the VAT-exclusive equivalents when the header
        /// is Inclusive.
        /// </summary>
        private decimal gross = 0;
        private decimal inclGross = 0;
        private decimal discRate = 0;
        private decimal disc = 0;
        private decimal inclDisc = 0;
        private decimal grossMinusDisc = 0;
        private decimal assVal = 0;
        private decimal vatRate = 0;
        private decimal vat = 0;
        private decimal net = 0;
        private string lineInfo = string.Empty;
        private string narration = string.Empty;
        private string jobcardNo = string.Empty;
        private Int64 jobcardTransId = 0;
        private string vehicle = string.Empty;
        private int send = 0;
        private int received = 0;
        /// <summary>
        /// Starts with an empty ItemMstData rather than null, so product.BaseData and the other
        /// sub-objects can be read before a real product is chosen.
        /// </summary>
        private ItemMstData product = new ItemMstData();
        private string code = string.Empty;
        private string description = string.Empty;
        private string productGroup = string.Empty;
        private string productBrand = string.Empty;
        private string productCategory = string.Empty;
        private string productSubCategory = string.Empty;
        private string productType = string.Empty;
        private string productSubType = string.Empty;
        private string productStyle = string.Empty;
        private string productVariant = string.Empty;
        private string imagePath = string.Empty;
        /// <summary>
        /// These CommonMstData references start as empty instances. The FirePropertyChanged
        /// handlers for ContraAccount, IssueType and Claim also replace a null assignment with a
        /// new instance, so code can read .Id and .Name without null checks.
        /// </summary>
        private CommonMstData executive = new CommonMstData();
        private CommonMstData claim = new CommonMstData();
        private CommonMstData issueType = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        private string barcode = string.Empty;
        private decimal balance = 0;
        private int pendingTypeId = 0;
        private int jiRno = 0;
        private Int64 jitransId = 0;
        private decimal totalST = 0;

        private decimal editedQty = 0;
        private decimal pendingBalanceQty = 0;
        private string pendingVNo = string.Empty;


        /// <summary>
        /// Ledger account ids for the tax postings of this line. SetTaxRates sets all four
        /// together, either from the matched tax rate's sales accounts or from the current contra
        /// account id.
        /// </summary>
        public Int64 VATAccountId = 0;
        public Int64 STAccountId = 0;
        public Int64 EdCessAccountId = 0;
        public Int64 SHEdCessAccountId = 0;


        /// <summary>
        /// isChecked is a plain public field with no notification, separate from the Select
        /// property that follows it on this line.
        /// </summary>
        public bool isChecked = false; private bool select = false;
        private Int32 sequence = 0;
        private string voucherNo = string.Empty;
        private string date = string.Empty;
        private string customer = string.Empty;
        private string customerGroup = string.Empty;
        private Int32 pendingType = 0;
        private Int64 pendingId = 0;

        
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;

        /// <summary>
        /// Initialised with a no-op handler, so the event always has at least one subscriber and
        /// raising it never needs listeners to be attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };
        
        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; FirePropertyChanged("PendingVNo"); }
        }
        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set { pendingBalanceQty = value; FirePropertyChanged("PendingBalanceQty"); }
        }
        public decimal EditedQty
        {
            get { return editedQty; }
            set { editedQty = value; FirePropertyChanged("EditedQty"); }
        }
        /// <summary>
        /// Setting Narration does not raise PropertyChanged, so a bound control is not told when it
        /// changes in code.
        /// </summary>
        public string Narration
        {
            get { return narration; }
            set
            {
                narration = value;
            }
        }
        public decimal TotalST
        {
            get { return totalST; }
            set { totalST = value; FirePropertyChanged("TotalST"); }
        }
        /// <summary>
        /// BalQty is stored without notification and is not used by any calculation in this class.
        /// </summary>
        public decimal BalQty
        {
            get { return balQty; }
            set
            {
                balQty = value;
            }
        }
        public Int64 JitransId
        {
            get { return jitransId; }
            set { jitransId = value; FirePropertyChanged("JitransId"); }
        }
        public Int32 JiRno
        {
            get { return jiRno; }
            set { jiRno = value; FirePropertyChanged("JiRno"); }
        }
        public Int32 PendingTypeId
        {
            get { return pendingTypeId; }
            set { pendingTypeId = value; FirePropertyChanged("PendingTypeId"); }
        }

        /// <summary>
        /// Raises PropertyChanged for the given name, then dispatches on that name to recompute
        /// dependent values. Callers may pass names that have no property here, such as STRate,
        /// EdCessRate, SHEdCessRate or LabourChargesRate, purely to trigger the matching
        /// recalculation. An empty or null name does nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        { 
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The notification is raised before the recalculation, so listeners see the
                    // new value first and then get a separate notification for each derived
                    // property that changes.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Product"))
                    {
                        // Assigning a fresh ItemMstData re-enters this method with "Product",
                        // which runs the whole product cascade for the empty item. The outer call
                        // then continues and runs the cascade a second time.
                        if (Product == null)
                        {
                            Product = new ItemMstData();
                        }
                        if (Product != null)
                        {
                            // Under the EnableProductWiseSalesAccounts option the contra account
                            // is set first. SetTaxRates, called later inside
                            // UpdateValuesByProductChange, copies contraAccount.Id into the tax
                            // account ids, so this order matters.
                            if(LoginUserOptions.EnableProductWiseSalesAccounts)
                                SetSalesAccountWhenProductChanged();
                            UpdateValuesByProductChange();
                            GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, Product);   
                        }
                    }
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Qty and Rate both feed Gross, so either one rebuilds the whole amount
                        // chain.
                        UpdateQtyRateChange();
                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Example: gross 300 and DiscRate 10 set Disc to Math.Round(30.0, 2) =
                        // 30.00. The Disc setter fires even when the value is unchanged, so the
                        // Disc branch below always runs after a DiscRate change.
                        if (DiscRate != 0)
                        {
                            Disc = Math.Round((gross * discRate / 100), 2);
                        }
                        else
                        {
                            Disc = 0;
                        }
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // A line whose IssueType is named "Warranty" is not charged: Gross,
                        // GrossMinusDisc, AssVal and Net are zeroed instead of recalculated.
                        // Setting AssVal to 0 also runs UpdateAssValChange, which zeroes VAT.
                        if (IssueType.Name.Equals("Warranty"))
                        {
                            Gross = 0;
                            GrossMinusDisc = 0;
                            AssVal = 0;
                            Net = 0;
                        }
                        else
                        {
                            // GrossMinusDisc is computed from the percentage discRate and is not
                            // rounded, while Disc is rounded to two places. Example: gross 333.33
                            // at 10% gives GrossMinusDisc 299.997 but Disc 33.33.
                            GrossMinusDisc = gross - ((gross * discRate) / 100);
                            // SetInclFields runs before AssVal is reassigned. The InclDisc value
                            // it keeps does not depend on assVal.
                            SetInclFields();
                            decimal calculatedAssVal = GetAssessableValue();
                            AssVal = Math.Round(calculatedAssVal, 2);
                        }
                    }
                    else if (propertyName.Equals("VATRate"))
                    {
                        // A new VAT rate changes AssVal only when the header is Inclusive, because
                        // only then is VAT stripped out of gross. Assigning AssVal then recomputes
                        // VAT and Net.
                        decimal calculatedAssVal = GetAssessableValue();
                        AssVal = Math.Round(calculatedAssVal, 2);
                    
                    }
                    else if (propertyName.Equals("STRate"))
                    {
                        decimal calculatedAssVal = GetAssessableValue();
                        AssVal = Math.Round(calculatedAssVal, 2);

                    }
                    else if (propertyName.Equals("EdCessRate"))
                    {
                        decimal calculatedAssVal = GetAssessableValue();
                        AssVal = Math.Round(calculatedAssVal, 2);

                    }
                    else if (propertyName.Equals("SHEdCessRate"))
                    {
                        decimal calculatedAssVal = GetAssessableValue();
                        AssVal = Math.Round(calculatedAssVal, 2);

                    }
                    else if (propertyName.Equals("AssVal"))
                    {
                        UpdateAssValChange();
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (ContraAccount == null)
                        {
                            ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("IssueType"))
                    {
                        if (IssueType == null)
                        {
                            IssueType = new CommonMstData();
                        }
                        if (IssueType != null)
                            AssignNetValue();
                    }
                    else if (propertyName.Equals("Claim"))
                    {
                        if (Claim == null)
                        {
                            Claim = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Send"))
                    {

                    }
                    else if (propertyName.Equals("LabourChargesRate"))
                    {
                        UpdateAssValChange();
                    }
                }
            }
            
        }
        /// <summary>
        /// Works from the unrounded assessable value rather than the rounded AssVal. Example,
        /// Inclusive with gross 300, disc 30 and vatRate 5: the base is 257.142857…, VAT is
        /// Math.Round(12.857…, 2) = 12.86, and Net is Math.Round(257.142857… + 12.86, 2) = 270.00.
        /// Non-inclusive, the same inputs give VAT 13.50 and Net 283.50.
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
                decimal calculatedAssVal = GetAssessableValue();
                VAT = Math.Round((calculatedAssVal * vatRate) / 100, 2);
                // Uses the vat field just set by the VAT setter, so Net always includes the
                // rounded VAT.
                Net = Math.Round(calculatedAssVal + vat, 2);
            }
        }
        /// <summary>
        /// Rebuilds the amounts from qty, rate and discRate. The order matters: Gross must be set
        /// before Disc, because the Disc cascade reads gross. Setting AssVal triggers
        /// UpdateAssValChange, so VAT and Net are refreshed too.
        /// </summary>
        public void UpdateQtyRateChange()
        {
            decimal calculatedAssVal = 0;
            if (IssueType.Name.Equals("Warranty"))
            {
                Gross = 0;
                GrossMinusDisc = 0;
                AssVal = 0;
                Net = 0;
            }
            else
            {
                Gross = GetGross();
                    // Setting Disc here already runs the Disc cascade, which sets GrossMinusDisc,
                    // the incl fields and AssVal. The following lines set the same values again
                    // from the same inputs.
                    Disc = Math.Round((gross * discRate / 100), 2);
                GrossMinusDisc = gross-((gross *discRate) / 100);
                calculatedAssVal = GetAssessableValue();
                AssVal = Math.Round(calculatedAssVal, 2);
                SetInclFields();
            }
        }
        /// <summary>
        /// Copies display data from the newly selected product, then sets rate and discount, tax
        /// rate and executive. Finally it forces IssueType to the "Paid" entry, whose notification
        /// reruns UpdateQtyRateChange with all the new rates in place.
        /// </summary>
        public void UpdateValuesByProductChange()
        {
            Code = product.BaseData.Code;
            ImagePath = product.ImagePath;
            Description = product.BaseData.Description;
            ProductGroup = product.BaseData.Group.Name;
            // Balance is taken for the header's branch, location and storage bin. It stays 0 when
            // the product has no Id or the header has no storage bin.
            Balance = GetBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, product);
            // Rates must be set before taxes and before IssueType. Each Rate, DiscRate and VATRate
            // assignment recalculates immediately, and the IssueType assignment below gives the
            // final consistent pass.
            SetRateMRPAndDiscRateByChangeOfProductOrUnit();
            SetTaxRates();
            // With category-wise revenue management, the executive comes from whichever header
            // service executive belongs to the product's category. Otherwise every line takes the
            // single header executive.
            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
            {
                UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange();
            }
            else
            {
                Executive = _viewModel._headerData.Executive;
            }
            // Only entries named exactly "Paid" match. If the list has none, IssueType keeps its
            // previous value, and no final AssignNetValue pass is triggered from here.
            List<CommonMstData> _stockReceiptIssueSelection = _viewModel.IssueTypeList.Where(x => x.Name.Equals("Paid")).ToList();
            if (_stockReceiptIssueSelection != null && _stockReceiptIssueSelection.Count > 0)
            {
                IssueType = _stockReceiptIssueSelection[0];
            }
            // Reads the same attribute names as the calls above, so AttributesData and its
            // sub-objects must be non-null for any product assigned to this line.
            SetProductAttributes(product);
        }
        /// <summary>
        /// Returns the Balance of the first row in givenProduct.BalanceData that matches all three
        /// ids. It returns 0 when the product Id or storage bin id is not positive, or when no row
        /// matches.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(Int64 branchId, Int64 locationId, Int64 storageBinId, ItemMstData givenProduct)
        {
            if (givenProduct.BaseData.Id > 0 && storageBinId > 0)
            {
                List<ItemBalanceData> balData = givenProduct.BalanceData.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId) && x.StorageBinId.Equals(storageBinId)).ToList();
                if (balData != null && balData.Count > 0)
                {
                    return balData[0].Balance;
                }
            }
            return 0;
        }
        /// <summary>
        /// Checks ServiceExecutive, then ServiceExecutive1 up to ServiceExecutive5, and takes the
        /// first whose GroupId equals the product's category Id. Example: if both ServiceExecutive2
        /// and ServiceExecutive3 have the category's GroupId, ServiceExecutive2 is used. If none
        /// match, Executive becomes an empty CommonMstData.
        /// </summary>
        public void UpdateCategoryWiseServiceExecutiveRevenueManagementByProductChange()
        {
            Int64 productCategoryId = product.AttributesData.Category.Id;
            CommonMstData executiveUser = new CommonMstData();
            if (_viewModel._headerData.ServiceExecutive.GroupId == productCategoryId)
            {
                executiveUser = _viewModel._headerData.ServiceExecutive;
            }
            else if (_viewModel._headerData.ServiceExecutive1.GroupId == productCategoryId)
            {
                executiveUser = _viewModel._headerData.ServiceExecutive1;
            }
            else if (_viewModel._headerData.ServiceExecutive2.GroupId == productCategoryId)
            {
                executiveUser = _viewModel._headerData.ServiceExecutive2;
            }
            else if (_viewModel._headerData.ServiceExecutive3.GroupId == productCategoryId)
            {
                executiveUser = _viewModel._headerData.ServiceExecutive3;
            }
            else if (_viewModel._headerData.ServiceExecutive4.GroupId == productCategoryId)
            {
                executiveUser = _viewModel._headerData.ServiceExecutive4;
            }
            else if (_viewModel._headerData.ServiceExecutive5.GroupId == productCategoryId)
            {
                executiveUser = _viewModel._headerData.ServiceExecutive5;
            }
            else
            {
                executiveUser = new CommonMstData();
            }
            Executive = executiveUser;
        }
        /// <summary>
        /// Unrounded product of quantity and rate, e.g. 2.5 × 120.40 = 301.000. Rounding happens
        /// only in the values derived from it.
        /// </summary>
        public decimal GetGross()
        {
            return qty * rate;
        }
        public decimal PendingQty
        {
            get { return pendingQty; }
            set { pendingQty = value; FirePropertyChanged("PendingQty"); }
        }
        public decimal IssuedQty
        {
            get { return issuedQty; }
            set { issuedQty = value; FirePropertyChanged("IssuedQty"); }
        }
        public decimal ReturnedQty
        {
            get { return returnedQty; }
            set { returnedQty = value; FirePropertyChanged("ReturnedQty"); }
        }
        public decimal AlreadyReturnedQty
        {
            get { return alreadyRetutnedQty; }
            set { alreadyRetutnedQty = value; FirePropertyChanged("AlreadyReturnedQty"); }
        }
        public decimal ClaimQty
        {
            get { return claimQty; }
            set { claimQty = value; FirePropertyChanged("ClaimQty"); }
        }
        /// <summary>
        /// Every Qty assignment, even with the same value, recalculates Gross, Disc, AssVal, VAT,
        /// Net and the incl fields.
        /// </summary>
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }
        public decimal InclRate
        {
            get { return inclRate; }
            set { inclRate = value; FirePropertyChanged("InclRate"); }
        }
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }
        public decimal InclGross
        {
            get { return inclGross; }
            set { inclGross = value; FirePropertyChanged("InclGross"); }
        }
        /// <summary>
        /// Assigning DiscRate recalculates Disc from the current gross. It does not rebuild Gross
        /// from qty and rate.
        /// </summary>
        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");

            }
        }
        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }
        public decimal InclDisc
        {
            get { return inclDisc; }
            set { inclDisc = value; FirePropertyChanged("InclDisc"); }
        }
        /// <summary>
        /// The setter does not round; callers in this class round to two places before assigning.
        /// </summary>
        public decimal AssVal
        {
            get { return assVal; }
            set
            {
                assVal = value;
                FirePropertyChanged("AssVal");
            }
        }
        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
        }
        public decimal VATRate
        {
            get { return vatRate; }
            set { vatRate = value; FirePropertyChanged("VATRate"); }
        }
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");

            }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }
        public string JobcardNo
        {
            get { return jobcardNo; }
            set
            {
                jobcardNo = value;
                FirePropertyChanged("JobcardNo");
            }
        }
        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }
        /// <summary>
        /// The handler has an empty branch for Send, so only listeners react to it.
        /// </summary>
        public Int32 Send
        {
            get { return send; }
            set
            {
                send = value;
                FirePropertyChanged("Send");
            }
        }
        public Int32 Received
        {
            get { return received; }
            set
            {
                received = value;
                FirePropertyChanged("Received");
            }
        }
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;

                FirePropertyChanged("ContraAccount");
            }
        }
        /// <summary>
        /// JobcardTransId, PendingType and PendingId are stored without raising PropertyChanged.
        /// </summary>
        public Int64 JobcardTransId
        {
            get { return jobcardTransId; }
            set
            {
                jobcardTransId = value;
            }
        }
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }
        public Int32 PendingType
        {
            get { return pendingType; }
            set
            {
                pendingType = value;

            }
        }
        public Int64 PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
              
            }
        }

        public bool Select
        {
            get { return select; }
            set
            {
                select = value;

                FirePropertyChanged("Select");
            }
        }
        public Int32 Sequence
        {
            get { return sequence; }
            set { sequence = value; FirePropertyChanged("Sequence"); }
        }
        /// <summary>
        /// RNo is an auto-property without notification.
        /// </summary>
        public Int32 RNo { get; set; }

        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        public string Customer
        {
            get { return customer; }
            set
            {
                customer = value;
                FirePropertyChanged("Customer");
            }
        }
        public string CustomerGroup
        {
            get { return customerGroup; }
            set
            {
                customerGroup = value;
                FirePropertyChanged("CustomerGroup");
            }
        }

        
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }
        public string RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");

            }
        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;

                FirePropertyChanged("Description");
            }
        }
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;

                FirePropertyChanged("Balance");
            }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;

                FirePropertyChanged("Executive");
            }
        }
        public CommonMstData IssueType
        {
            get { return issueType; }
            set
            {
                issueType = value;

                FirePropertyChanged("IssueType");
            }
        }
        public CommonMstData Claim
        {
            get { return claim; }
            set
            {
                claim = value;

                FirePropertyChanged("Claim");
            }
        }
        /// <summary>
        /// Assigning Product starts the largest cascade in this class, ending with IssueType and a
        /// full amount recalculation. A null value is replaced with an empty ItemMstData inside
        /// FirePropertyChanged.
        /// </summary>
        public ItemMstData Product
        {
            get { return product; }
            set
            {
                product = value;

                FirePropertyChanged("Product");
            }
        }
        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;

                FirePropertyChanged("ProductGroup");
            }
        }
        #region Product Attributes Additions

        public string ProductBrand
        {
            get { return productBrand; }
            set
            {
                productBrand = value;

                FirePropertyChanged("ProductBrand");
            }
        }
        public string ProductCategory
        {
            get { return productCategory; }
            set
            {
                productCategory = value;

                FirePropertyChanged("ProductCategory");
            }
        }
        /// <summary>
        /// The property name and the notified name use the same spelling, so bindings must use
        /// ProductSubCategroy as written.
        /// </summary>
        public string ProductSubCategroy
        {
            get { return productSubCategory; }
            set
            {
                productSubCategory = value;

                FirePropertyChanged("ProductSubCategroy");
            }
        }
        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;

                FirePropertyChanged("ProductType");
            }
        }
        public string ProductSubType
        {
            get { return productSubType; }
            set
            {
                productSubType = value;

                FirePropertyChanged("ProductSubType");
            }
        }
        public string ProductStyle
        {
            get { return productStyle; }
            set
            {
                productStyle = value;

                FirePropertyChanged("ProductStyle");
            }
        }
        public string ProductVariant
        {
            get { return productVariant; }
            set
            {
                productVariant = value;

                FirePropertyChanged("ProductVariant");
            }
        }

        #endregion

        #region New Changes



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
        /// Copies the group and the seven attribute names from the given product. Each assignment
        /// notifies the UI but triggers no recalculation.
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
        /// Overload that matches only branch and location, ignores the storage bin, and reads the
        /// current Product rather than a passed product. It returns the first matching row's
        /// Balance, or 0 when BalanceData is null, empty or has no match.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(Int32 branchId, Int32 locationId)
        {
            if (Product.BalanceData != null && Product.BalanceData.Count > 0)
            {
                List<ItemBalanceData> balData = Product.BalanceData.Where(x => x.BranchId.Equals(branchId) && x.LocationId.Equals(locationId)).ToList();
                if (balData != null && balData.Count > 0)
                {
                    return balData[0].Balance;
                }
            }
            return 0;
        }
        



        #endregion




        #region Functions

        /// <summary>
        /// In Inclusive mode the discounted gross already contains VAT, so VAT is stripped out.
        /// Example: (300 − 30) × 100 / (100 + 5) = 257.142857…. Otherwise the base is simply gross
        /// − disc = 270. The result is unrounded; callers round it.
        /// </summary>
        public decimal GetAssessableValue()
        {
            if (_viewModel._headerData.Inclusive)
            {
                return (gross - disc) * 100 / (100 + vatRate);
            }
            else
                return gross - disc;
            
        }

        /// <summary>
        /// Picks the product's tax entry for the header tax class that is effective on the header
        /// date. It then looks up that entry's rate in the session tax-rate list to set VATRate and
        /// the four tax account ids. Any failed step sets VATRate to 0 and leaves the account ids
        /// as they were.
        /// </summary>
        public void SetTaxRates()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            CommonMstData taxClass = _viewModel._headerData.TaxClass;
            if (Product.TaxesDataSource.Count > 0)
            {
                // Sorting descending by EffectiveFrom before filtering makes taxList[0] the most
                // recent entry not later than the header date. Example: entries from the 1st and
                // the 15th with a header date of the 10th select the one from the 1st.
                IEnumerable<ItemTaxesData> itemTaxesSelection = Product.TaxesDataSource.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));
                List<ItemTaxesData> taxList = itemTaxesSelection.ToList();
                if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
                {
                    List<TalleTor.DataModel.TaxRatesData> taxRateSelection = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                    if (taxRateSelection.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData taxRateData = taxRateSelection[0];
                        VATRate = taxRateData.VATRate;
                        // When the rate does not post to the sales account, each tax goes to the
                        // rate's own sales-side account. Otherwise all four taxes post to the
                        // line's contra account.
                        if (taxRateData.DoesNotPostToSalesAccount)
                        {
                            STAccountId = taxRateData.ServiceTaxAccountIdForSales;
                            EdCessAccountId = taxRateData.EdCessAccountIdForSales;
                            SHEdCessAccountId = taxRateData.SHEdCessAccountIdForSales;
                            VATAccountId = taxRateData.VATAccountIdForSales;
                        }
                        else
                        {
                            // Uses the contra account current at this moment, so a later
                            // ContraAccount change does not update these ids until SetTaxRates
                            // runs again.
                            STAccountId = contraAccount.Id;
                            EdCessAccountId = contraAccount.Id;
                            SHEdCessAccountId = contraAccount.Id;
                            VATAccountId = contraAccount.Id;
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
        /// For "Warranty" lines, the zeroing of Disc also runs the Disc cascade, which zeroes
        /// GrossMinusDisc and AssVal and, through AssVal, VAT. Qty and Rate are kept, so switching
        /// back to another issue type rebuilds the amounts from them.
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
        /// Chooses the latest rate row effective on or before the header date for the header price
        /// list and the product's base unit. Only Rate and DiscRate are set from it; with no match
        /// both become 0.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnit()
        {
            DateTime headerDate = _viewModel._headerData.Date;
            Int64 headerPriceListId = _viewModel._headerData.PriceList.Id;
            if (Product.RatesDataSource.Count > 0)
            {
                IEnumerable<ItemRatesData> ratesSelection =
                    Product.RatesDataSource
                    .OrderByDescending(rd => rd.EffectiveFrom)
                    .Where(rd => rd.EffectiveFrom <= headerDate)
                    .Where(rd => rd.PriceList.Id.Equals(headerPriceListId))
                    .Where(rd => rd.Unit.Id.Equals(Product.BaseUnit.Id));
                List<ItemRatesData> n = ratesSelection.ToList();
                if (n.Count > 0)
                {
                    // Rate is set before DiscRate. The Rate cascade first computes Disc with the
                    // old discRate, and the DiscRate cascade then corrects Disc, GrossMinusDisc,
                    // AssVal, VAT and Net.
                    Rate = n[0].Rate;
                    DiscRate = n[0].DiscRate;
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
        /// Sets ContraAccount to the view model's entry for the product's preferred sales account
        /// when that entry has a positive Id. Otherwise it falls back to the header's contra
        /// account, or to an empty account when the header has none.
        /// </summary>
        public void SetSalesAccountWhenProductChanged()
        {
            // Every match has the same Id, the product's sales account Id, so each pass through
            // the loop below takes the same branch and assigns the same value.
            List<CommonMstData> smn = _viewModel.ContraAccountList.Where(x => x.Id.Equals(product.PreferencesData.SalesAccount.BaseData.Id)).ToList();
            if (smn != null && smn.Count > 0)
            {
                foreach (CommonMstData cmd in smn)
                {
                    if (cmd.Id > 0)
                    {
                        ContraAccount = smn[0];
                    }
                    else
                    {

                        if (_viewModel._headerData.ContraAccount.Id > 0)
                        {
                            ContraAccount = _viewModel._headerData.ContraAccount;
                        }
                        else
                        {
                            // Assigning null first runs the ContraAccount null guard, which itself
                            // installs an empty instance; the next line then assigns another empty
                            // instance.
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
                    ContraAccount = _viewModel._headerData.ContraAccount;
                }
                else
                {
                    ContraAccount = null;
                    ContraAccount = new CommonMstData();
                }
            }
        }

        /// <summary>
        /// Fills InclGross, InclRate and InclDisc with VAT-exclusive figures in Inclusive mode, and
        /// with the plain gross, rate and disc otherwise. In Inclusive mode with qty zero or
        /// negative, the three fields keep their previous values.
        /// </summary>
        public void SetInclFields()
        {
            if (_viewModel._headerData.Inclusive)
            {
                if (qty > 0)
                {

                    // Example: gross 300 and vatRate 5 give InclGross 285.714…; with qty 2,
                    // InclRate is 142.857…. None of these values are rounded.
                    InclGross = (gross * 100) / (100 + vatRate);

                    InclRate = qty > 0 ? inclGross / qty : rate;
                    InclDisc = InclGross - assVal;
                    // This assignment replaces the one above it, scaling the discount by the same
                    // ratio as gross. Example: 285.714… × 30 / 300 = 28.571…. When gross is not
                    // positive, the discount is used unchanged.
                    InclDisc = gross > 0 ? ((inclGross * disc) / gross) : disc;
                }
            }
            else
            {
                // Without Inclusive pricing, the exclusive figures equal the entered ones.
                InclGross = gross;
                InclRate = rate;
                InclDisc = disc;
            }
        }

        #endregion
    }
}
